/*
 * Handles ImportDXFFile by opening the DXF file at Path joined with FileName. The result is stored
 * on the event, so the code that raised it can read Result from the same object.
 */
using System.IO;
using Falcon.Core.Events;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Actions
{
    public class ImportDXFFileAction : Handles<ImportDXFFile> 
    {
        readonly IOpenFromAutoCad _openFromAutoCad;

        public ImportDXFFileAction(IOpenFromAutoCad openFromAutoCad)
        {
            _openFromAutoCad = openFromAutoCad;
        }

        public void Handle(ImportDXFFile args)
        {
            var result = _openFromAutoCad.OpenFromDxf(Path.Combine(args.Path, args.FileName));
            args.Result = result;
        }
    }
}
