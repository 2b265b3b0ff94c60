/*
 * Domain event carrying an export request for this mode: the destination path and file name,
 * together with the page and job data to write. The constructor sets all four.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using System;

namespace Falcon.Core.ORD
{
    public class ExportMicrovellumFile : IDomainEvent
    {
        public String Path { get; set; }

        public String FileName { get; set; }

        public JobPage Page { get; set; }

        public JobData JobData { get; set; }

        public ExportMicrovellumFile(String path, String fileName, JobPage page, JobData jobData)
        {
            Path = path;
            FileName = fileName;
            Page = page;
            JobData = jobData;
        }
    }
}
