/*
 * Fetches text, downloads a file into a folder, and pings a domain.
 */
namespace Falcon.Core.Interfaces
{
    public interface IWebUtility
    {
        string GetText(string url);
        bool DownloadFile(string url, string folder, string fileName);
        bool SendPing(string pingDomain);
    }
}
