/*
 * Auto-save store: save a JobData, open one by path, list existing auto-saves, and remove expired
 * ones.
 */
using System.Collections.Generic;
using Falcon.Core.Entities;

namespace Falcon.Core.Persistance
{
    public interface IAccessAutoSaveData
    {
        void SaveAutoSaveJob(JobData jobData);
        JobData OpenAutoSaveJob(string path);
        List<JobNameAndId> GetExistingAutoSaveJobs();

        void RemoveExpired();
    }
}
