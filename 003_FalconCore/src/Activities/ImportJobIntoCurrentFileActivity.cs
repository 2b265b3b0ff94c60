/*
 * Appends the pages of a job file chosen by the user to the job already open. OnPerform asks for a
 * file starting in the template folder, validates and deserializes it, and renumbers its pages to
 * follow the existing ones. It then merges in the pages, any layers not yet present and, only if
 * the current job has none, the images from the file's folder. Finally it marks the job dirty,
 * moves the current page to the first imported page, adds one history page per imported page and
 * raises JobDataSet and CurrentPageChanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Raven.Abstractions.Extensions;
using Newtonsoft.Json;
using File = System.IO.File;

namespace Falcon.Core.Activities
{
    /// <summary>
    ///   This class imports the pages of another Falcon Job file and appends them to the current job
    /// </summary>
    public class ImportJobIntoCurrentFileActivity : ButtonActivity
    {
        private readonly IProvideJobData _jobDataProvider;
        private readonly IGetFileName _fileNameGetter;
        private readonly IDirectoryPaths _directoryPaths;
        private readonly IJobHistoryProvider _jobHistoryProvider;
        private readonly IDisplayUserMessage _displayUserMessage;

        public ImportJobIntoCurrentFileActivity(IProvideJobData jobDataProvider, IGetFileName fileNameGetter, IJobHistoryProvider jobHistoryProvider, IDirectoryPaths directoryPaths, IDisplayUserMessage displayUserMessage)
        {
            _jobDataProvider = jobDataProvider;
            _fileNameGetter = fileNameGetter;
            _jobHistoryProvider = jobHistoryProvider;
            _directoryPaths = directoryPaths;
            _displayUserMessage = displayUserMessage;

            Category = ActivityCategory.Common.File;
            Name = "Job Into Current Job";
            Weight = 150;
            DisplayInToolBox = false;
            Perform = OnPerform;
                
            ParentActivity  = typeof(ImportActivity);
        }

        private void OnPerform()
        {
            var defaultOpenCadDirectory = _directoryPaths.TemplateProFolder();
            var result = _fileNameGetter.GetFileNameForOpen(FileType.Job, defaultOpenCadDirectory);

            if (result.Result)
            {
                JobData jobData;
                var fileInfo = new System.IO.FileInfo(result.FileName);
                string currentPageId;

                try
                {
                    // Validation runs inside the try. Any exception it throws is reported with the
                    // same warning as an unreadable file.
                    _directoryPaths.IfJobNameValid(fileInfo.FullName);

                    JsonSerializer js = JsonExtensions.CreateDefaultJsonSerializer();
                    // Auto type-name handling together with the job binder rebuilds members stored
                    // with type names in the file as their concrete types.
                    js.TypeNameHandling = TypeNameHandling.Auto;
                    js.Binder = new DirectoryPaths.JobTypeBinder();
                    js.Formatting = Formatting.Indented;
                    jobData = js.Deserialize<JobData>(new JsonTextReader(new System.IO.StreamReader(result.FileName)));
                }
                catch
                {
                    // Any failure in validation or deserialization ends here. A warning is shown
                    // and the method returns without touching the current job or raising
                    // UserSettingsChanged.
                    _displayUserMessage.DisplayStandardMessage("File", $"Job file \"{fileInfo.Name}\" cannot be opened.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

               
                if (jobData.Pages.Count > 0)
                {
                    // The existing page count equals the Id that the first imported page receives
                    // below, so 3 existing pages give "3". When there is nothing to import, the
                    // current page id becomes "0".
                    currentPageId = _jobDataProvider.GetJobData().Pages.Count.ToString();
                }
                else
                {
                    currentPageId = "0";
                }

                for (var i = 0; i < jobData.Pages.Count; i++)
                {
                    // Pages are renamed and re-Id'd before they are appended, so the count read
                    // here stays fixed during the loop. With 3 existing pages, two imported pages
                    // become Page 4 with Id "3" and Page 5 with Id "4".
                    jobData.Pages[i].Name = $"Page {_jobDataProvider.GetJobData().Pages.Count + 1 + i}";
                    jobData.Pages[i].Id = (_jobDataProvider.GetJobData().Pages.Count + i).ToString();
                }

                var currentJob = _jobDataProvider.GetJobData();
                currentJob.Pages.AddRange(jobData.Pages);

                // Images from the imported file's folder are added only when the current job has
                // no images yet.
                if (currentJob.Images.Count == 0)
                {
                    currentJob.Images.AddRange(_directoryPaths.GetImages(fileInfo.DirectoryName));
                }

                // Only layers whose Id is not already in the current job are added. On a clash,
                // the current job's layer is kept.
                currentJob.Layers.AddRange(jobData.Layers.Where(x => currentJob.Layers.All(y => y.Id != x.Id)));
                currentJob.IsDirty = true;
                currentJob.CurrentPageId = currentPageId;

                for (int j = 0; j < jobData.Pages.Count; j++)
                {
                    // One history page is added for each imported page, keeping history in step
                    // with the new page count.
                    _jobHistoryProvider.AddHistoryPage();
                }

                DomainEvents.Raise(new JobDataSet());
                DomainEvents.Raise(new CurrentPageChanged());
            }

            // Raised whether or not the user picked a file. It is not raised after a failed load,
            // because that path returns earlier.
            DomainEvents.Raise(new UserSettingsChanged());
        }
    }
}
