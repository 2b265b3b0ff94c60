/*
 * Version number and application directories, plus IsNewerVersion, which takes a version string
 * and returns a bool.
 */
namespace Falcon.Core.Interfaces
{
    public interface IProvideVersionInformation: IProvider
    {
        string VersionNumber { get; }

        string CurrentDirectory { get; }

        string UserDataDirectory { get; }
        string SecretDataDirectory { get; }

        string ToolingDirectory { get; }

        bool IsNewerVersion(string providedVersionNumber);
    }
}
