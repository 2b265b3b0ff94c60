/*
 * Specialises the shared file-import base class for DWG files: the constructor passes its three
 * dependencies to the base unchanged, and the overrides return fixed values for file type, name
 * and weight.
 */
using Falcon.Core.Interfaces;
namespace Falcon.Core.Activities
{
    public class ImportDwgFileActivity : AbstractImportFileActivity
    {
        public ImportDwgFileActivity (IManageCurrentPage currentPage, IGetFileName fileNameGetter, IDirectoryPaths directoryPaths)
            :base(currentPage, fileNameGetter, directoryPaths)
        {
        }

        public override FileType GetFileType()
        {
            return FileType.DWG;
        }

        public override string GetName()
        {
            return "DWG";
        }

        public override int GetWeight()
        {
            return 120;
        }
    }
}
