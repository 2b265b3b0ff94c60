/*
 * Base class for Import dropdown entries that read a chosen file and add its entities to the
 * current page. OnPerform asks for a file of the subclass's type in the template folder. It then
 * raises an ImportDXFFile event and reads import.Result once Raise returns. If entities came back,
 * it adds them all inside one UpdateJob call. Whenever a file was chosen, it then renumbers every
 * page Id and raises AddHistoryPoint.
 */
using System;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public abstract class AbstractImportFileActivity : ButtonActivity
    {
        private readonly IManageCurrentPage _currentPage;
        private readonly IGetFileName _fileNameGetter;
        private readonly IDirectoryPaths _directoryPaths;

        public abstract FileType GetFileType();

        public abstract string GetName();

        public abstract int GetWeight();

        /// <summary>
        /// GetName and GetWeight are called here, before the subclass constructor body runs, so
        /// their overrides must not depend on subclass fields.
        /// </summary>
        protected AbstractImportFileActivity(IManageCurrentPage currentPage, IGetFileName fileNameGetter, IDirectoryPaths directoryPaths)
        {
            _currentPage = currentPage;
            _fileNameGetter = fileNameGetter;
            _directoryPaths = directoryPaths;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.File;
            Name = GetName();
            Weight = GetWeight();
            DisplayInToolBox = false;
            Perform = OnPerform;
            ParentActivity = typeof(ImportActivity);
        }

        private void OnPerform()
        {
            var selectedDirectory = _directoryPaths.TemplateProFolder();
            var result = _fileNameGetter.GetFileNameForOpen(GetFileType(), selectedDirectory);
            if (result.Result)
            {
                var import = new ImportDXFFile(result.FileName, String.Empty);
                DomainEvents.Raise(import);
                if (import.Result.Entities.Count > 0)
                {
                    _currentPage.UpdateJob(() =>
                    {
                        foreach (var entity in import.Result.Entities)
                        {
                            _currentPage.AddItem(entity);
                        }
                        return new UpdateJobResult(true, true);
                    });
                }

                // Page Ids are reset to their position as strings, so three pages become "0", "1"
                // and "2". This runs even when the import returned no entities.
                int i = 0;
                foreach (var page in _currentPage.GetJobData().Pages)
                {
                    page.Id = i.ToString();
                    i++;
                }
                DomainEvents.Raise(new AddHistoryPoint());
            }
        }
    }
}
