/*
 * Export dropdown entry that writes the current page as DXF. It asks for a save file name starting
 * in the template folder. If a name is obtained, it raises ExportDXFFile with the name, current
 * page, job data and the RemoveControlPoints setting, then sets a success status.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class ExportDXFActivity : ButtonActivity
    {
        private readonly IProvideJobData _jobDataProvider;
        private readonly IGetFileName _fileNameGetter;
        private readonly IUserSettingManager _settings;
        private readonly IProvideStatus _displayUserMessage;
        private readonly IDirectoryPaths _directoryPaths;

        public ExportDXFActivity(IProvideJobData jobDataProvider, IGetFileName fileNameGetter, IUserSettingManager settings,
            IProvideStatus displayUserMessage, IDirectoryPaths directoryPaths)
        {
            _jobDataProvider = jobDataProvider;
            _fileNameGetter = fileNameGetter;
            _settings = settings;
            _displayUserMessage = displayUserMessage;
            _directoryPaths = directoryPaths;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.File;
            Name = "DXF";
            Weight = 0;
            DisplayInToolBox = false;
            Perform = OnPerform;
            ParentActivity = typeof(ExportActivity);
        }

        private void OnPerform()
        {
            var selectedDirectory = _directoryPaths.TemplateProFolder();
            var result = _fileNameGetter.GetFileNameForSave(FileType.DXF, selectedDirectory);
            if (result.Result)
            {
                // The RemoveControlPoints flag is read from user settings at the moment of export,
                // so a change in the options takes effect on the next run.
                DomainEvents.Raise(new ExportDXFFile(result.FileName, string.Empty,
                    _jobDataProvider.GetJobData().CurrentPage, _jobDataProvider.GetJobData(),
                    _settings.Settings.ExportOptions.RemoveControlPoints));
                _displayUserMessage.UpdateStatus("File successfully exported.");
            }
            else
            {
                // Reached whenever the dialog result is false; nothing is written and only the
                // failure status is set.
                _displayUserMessage.UpdateStatus("Exporting file failed.");
            }
        }
    }
}
