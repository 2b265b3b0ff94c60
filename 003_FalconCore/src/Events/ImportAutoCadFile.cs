/*
 * ImportDXFFile names a file to import and carries a Result slot that starts as null.
 * ImportAutoCadResult holds the imported entities and layers, both starting as empty lists, and a
 * Success flag that defaults to false.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using System.Collections.Generic;

namespace Falcon.Core.Events
{
    public class ImportDXFFile : IDomainEvent
    {
        public ImportDXFFile(string path, string fileName)
        {
            Path = path;
            FileName = fileName;
        }

        public string FileName { get; set; }

        public string Path { get; set; }

        public ImportAutoCadResult Result { get; set; }
    }

    public class ImportAutoCadResult
    {
        public ImportAutoCadResult()
        {
            Entities = new List<CADEntity>();
            Layers = new List<CADLayer>();
        }
        public List<CADEntity> Entities { get; set; }

        public List<CADLayer> Layers { get; set; }

        public bool Success { get; set; }
    }
}
