/*
 * Asks for a file name to save or open, for a FileType, starting from a default directory.
 */
namespace Falcon.Core.Interfaces
{
    public interface IGetFileName
    {
        FileNameResult GetFileNameForSave(FileType fileType, string defaultDirecotry);

        FileNameResult GetFileNameForOpen(FileType fileType, string defaultDirecotry);
    }
}
