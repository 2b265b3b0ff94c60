/*
 * Read-only update locations plus GetVersionNumberFromFileName, which turns a file name text into
 * a version string.
 */
namespace Falcon.Core.Interfaces
{
    public interface IAutoUpdateDetails
    {
        string PingDomain { get; }
        string BaseUrL { get; }
        string InternalVersionAddress { get; }
        string ClientVersionAddress { get; }
        string GetVersionNumberFromFileName(string text);
    }
}
