/*
 * Export dropdown entry that saves the current page as a PNG image. It asks for a save file name
 * in the template folder and raises ExportPNGFile with the name, current page and job data.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class ExportImageActivity : ButtonActivity
    {
        private readonly IProvideJobData _jobDataProvider;
        private readonly IGetFileName _fileNameGetter;
        private readonly IDirectoryPaths _directoryPaths;

        public ExportImageActivity(IProvideJobData jobDataProvider, IGetFileName fileNameGetter, IDirectoryPaths directoryPaths)
        {
            _jobDataProvider = jobDataProvider;
            _fileNameGetter = fileNameGetter;
            _directoryPaths = directoryPaths;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.File;
            Name = "Image";
            Weight = 99;
            DisplayInToolBox = false;
            Perform = OnPerform;
            ParentActivity = typeof(ExportActivity);
            // Uses UnatainableSecurityResource instead of the base default.
            SecurityResource = AbstractSecurityResource.Common.UnatainableSecurityResource;
        }

        private void OnPerform()
        {
            var selectedDirectory = _directoryPaths.TemplateProFolder();
            var result = _fileNameGetter.GetFileNameForSave(FileType.PNG, selectedDirectory);
            // Unlike the DXF and DWG entries, no status message follows either outcome. A missing
            // file name simply ends the action.
            if (result.Result)
            {
                DomainEvents.Raise(new ExportPNGFile(result.FileName, string.Empty, _jobDataProvider.GetJobData().CurrentPage, _jobDataProvider.GetJobData()));
            }
        }
    }
}
