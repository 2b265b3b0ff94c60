/*
 * Specializes the shared file-import activity for DXF by returning a fixed file type, display name
 * "DXF" and weight 105, passing every dependency to the base class.
 */
namespace Falcon.Core.Activities
{
    using Falcon.Core.Interfaces;

	public class ImportDxfFileActivity : AbstractImportFileActivity
	{
		/// <summary>
		/// Adds no state; the page, file-name and directory services are handed to the base
		/// constructor unchanged.
		/// </summary>
		public ImportDxfFileActivity(IManageCurrentPage currentPage, IGetFileName fileNameGetter, IDirectoryPaths directoryPaths)
			: base(currentPage, fileNameGetter, directoryPaths)
		{
		}

		public override FileType GetFileType()
		{
			return FileType.DXF;
		}

		public override string GetName()
		{
			return "DXF";
		}

		public override int GetWeight()
		{
			return 105;
		}
	}
}
