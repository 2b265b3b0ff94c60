/*
 * Creates a directory, optionally clearing an existing one.
 */
namespace Falcon.Core.Interfaces
{
    public interface IManageFileSystem
    {
        void CreateDirectory(string path);
        void CreateDirectory(string path, bool clearExisting);
    }
}
