/*
 * Starts an external application by name, optionally from the current directory.
 */
namespace Falcon.Core.Interfaces
{
    public interface ILaunchExternalApplication
    {
        void LaunchFromCurrentDirectory(string application);

        void Launch(string application);
    }
}
