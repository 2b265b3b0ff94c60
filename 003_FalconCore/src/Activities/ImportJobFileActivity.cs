/*
 * Defines a file-category button, hidden from the toolbox, that asks the user for a job file,
 * reads it as JSON and makes it the current job. When performed, a cancelled file dialog does
 * nothing. Otherwise the deserialized JobData is handed to the job data provider and then saved as
 * the auto-save job.
 */
using System.IO;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Interfaces;
using Raven.Abstractions.Extensions;
using Newtonsoft.Json;

namespace Falcon.Core.Activities
{
    public class ImportJobFileActivity : ButtonActivity
    {
        private readonly IProvideJobData _jobDataProvider;
        private readonly IGetFileName _fileNameGetter;
        private readonly IPersistJobData _jobDataPersister;

        public ImportJobFileActivity(IProvideJobData jobDataProvider, IGetFileName fileNameGetter,
                                     IPersistJobData jobDataPersister)
        {
            _jobDataProvider = jobDataProvider;
            _fileNameGetter = fileNameGetter;
            _jobDataPersister = jobDataPersister;
            Category = ActivityCategory.Common.File;
            Name = "Import Job";
            Weight = 210;
            DisplayInToolBox = false;
            Perform = OnPerform;
        }

        private void OnPerform()
        {
            var options = _fileNameGetter.GetFileNameForOpen(FileType.Job, null);

            if (options.Result)
            {

                var js = JsonExtensions.CreateDefaultJsonSerializer();
                // With Auto type-name handling, any $type entries in the file choose concrete
                // types, and the job type binder maps those names to types.
                js.TypeNameHandling = TypeNameHandling.Auto;
                js.Binder = new DirectoryPaths.JobTypeBinder();
                js.Formatting = Formatting.Indented;

                JobData jobData;
                using (var reader = new JsonTextReader(new StreamReader(options.FileName)))
                {
                    jobData = js.Deserialize<JobData>(reader);
                }

                // The job is loaded before the auto-save copy is written, so the auto-save always
                // holds the job just imported.
                _jobDataProvider.LoadJobData(jobData);

                _jobDataPersister.SaveAutoSaveJob(jobData);
            }
        }
    }
}
