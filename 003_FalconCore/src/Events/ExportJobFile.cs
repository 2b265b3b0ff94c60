/*
 * Domain event requesting export of a whole job. It carries a destination path, a file name and
 * the job data, with no page.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities;

namespace Falcon.Core.Events
{
    public class ExportJobFile : IDomainEvent
    {
        public string Path { get; set; }

        public string FileName { get; set; }

        public JobData Job { get; set; }

        public ExportJobFile(string path, string fileName, JobData job)
        {
            Path = path;
            FileName = fileName;
            Job = job;
        }
    }
}
