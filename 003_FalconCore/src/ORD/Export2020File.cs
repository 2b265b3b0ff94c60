/*
 * Domain event carrying an export request: the target path and file name, plus the page and job
 * data to export. The constructor sets all four, and each stays settable afterwards.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using System;

namespace Falcon.Core.ORD
{
    public class Export2020File : IDomainEvent
    {
        public String Path { get; set; }

        public String FileName { get; set; }

        public JobPage Page { get; set; }

        public JobData JobData { get; set; }

        public Export2020File(String path, String fileName, JobPage page, JobData jobData)
        {
            Path = path;
            FileName = fileName;
            Page = page;
            JobData = jobData;
        }
    }
}
