/*
 * Extracts a zip file's contents into an output directory.
 */
namespace Falcon.Core.Interfaces
{
    public interface IZipUtility
    {
        void UnzipFiles(string zipFile, string outputDirectory);
    }
}
