/*
 * Domain event that carries the target path, file name, page and job for an export.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities;

namespace Falcon.Core.Events
{
    public class AbstractExportFile : IDomainEvent
    {
        public string Path { get; set; }
        public string FileName { get; set; }

        public JobPage Page { get; set; }
        public JobData Job { get; set; }
    }
}
