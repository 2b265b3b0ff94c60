/*
 * Job storage: open, list and delete saved jobs by path, and save, open by job id, list and expire
 * auto-saved jobs.
 */
using System.Collections.Generic;
using Falcon.Core.Entities;

namespace Falcon.Core.Interfaces
{
    public interface IPersistJobData
    {
        JobData OpenJob(string path);
        List<JobNameAndId> GetExistingJobs();
        void DeleteJob(string path);
        void SaveAutoSaveJob(JobData jobData);
        JobData OpenAutoSaveJob(string jobId);
        List<JobNameAndId> GetExistingAutoSaveJobs();
        void RemoveExpiredAutoSavedFiles();
    }
}
