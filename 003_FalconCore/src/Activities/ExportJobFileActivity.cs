/*
 * Export dropdown entry that saves the whole job as a TemplatePro file and reports the outcome in
 * the status.
 */
using System;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class ExportJobFileActivity : ButtonActivity
    {
        private readonly IProvideJobData _jobDataProvider;
        private readonly IGetFileName _fileNameGetter;
        private readonly IProvideStatus _displayUserMessage;

        public ExportJobFileActivity(IProvideJobData jobDataProvider, IGetFileName fileNameGetter, IProvideStatus displayUserMessage)
        {
            _jobDataProvider = jobDataProvider;
            _fileNameGetter = fileNameGetter;
            _displayUserMessage = displayUserMessage;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.File;
            Name = "Job File";
            Weight = 10;
            DisplayInToolBox = false;
            Perform = OnPerform;
            ParentActivity = typeof(ExportActivity);
        }

        private void OnPerform()
        {
            // The start folder is the user's Personal folder followed by "\TemplatePro\". It does
            // not come from IDirectoryPaths as it does for the other file entries.
            var selectedDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\TemplatePro\\";
            var result = _fileNameGetter.GetFileNameForSave(FileType.TemplatePro, selectedDirectory);
            if (result.Result)
            {
                // Only the job data is passed, with no current page, so the export covers the job
                // rather than a single page.
                DomainEvents.Raise(new ExportJobFile(result.FileName, string.Empty, _jobDataProvider.GetJobData()));
                _displayUserMessage.UpdateStatus("File successfully saved.");
            }
            else
            {
                _displayUserMessage.UpdateStatus("Saving file failed.");
            }
        }
    }
}
