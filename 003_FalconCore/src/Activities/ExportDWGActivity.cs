/*
 * Export dropdown entry that saves the current page as DWG. It asks for a save file name in the
 * template folder. If a name is obtained, it raises ExportDWGFile with that name, the current
 * page, the whole job data and the RemoveControlPoints export option, then reports success in the
 * status.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class ExportDWGActivity : ButtonActivity
    {
        private readonly IProvideJobData _jobDataProvider;
        private readonly IGetFileName _fileNameGetter;
        private readonly IUserSettingManager _userSettings;
        private readonly IProvideStatus _displayUserMessage;
        private readonly IDirectoryPaths _directoryPaths;

        public ExportDWGActivity(IProvideJobData jobDataProvider, IGetFileName fileNameGetter, IUserSettingManager userSettings, IProvideStatus displayUserMessage, IDirectoryPaths directoryPaths)
        {
            _jobDataProvider = jobDataProvider;
            _fileNameGetter = fileNameGetter;
            _userSettings = userSettings;
            _displayUserMessage = displayUserMessage;
            _directoryPaths = directoryPaths;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.File;
            Name = "DWG";
            Weight = 10;
            DisplayInToolBox = false;
            Perform = OnPerform;
            ParentActivity = typeof(ExportActivity);
        }

        private void OnPerform()
        {
            // The dialog starts in the folder returned by TemplateProFolder, the same folder the
            // import and the DXF and image export entries use.
            var selectedDirectory = _directoryPaths.TemplateProFolder();
            var result = _fileNameGetter.GetFileNameForSave(FileType.DWG, selectedDirectory);
            if (result.Result)
            {
                DomainEvents.Raise(new ExportDWGFile(result.FileName, string.Empty,
                    _jobDataProvider.GetJobData().CurrentPage, _jobDataProvider.GetJobData(),
                    _userSettings.Settings.ExportOptions.RemoveControlPoints));
                _displayUserMessage.UpdateStatus("File successfully exported.");
            }
            else
            {
                // When no file name is obtained, no event is raised and the status reports
                // failure.
                _displayUserMessage.UpdateStatus("Exporting file failed.");
            }
        }
    }
}
