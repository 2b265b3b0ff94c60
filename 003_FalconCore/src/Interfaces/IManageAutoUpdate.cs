/*
 * Checks whether an update exists, runs it, reports the available version, and installs and
 * restarts.
 */
namespace Falcon.Core.Interfaces
{
    public interface IManageAutoUpdate
    {
        bool AutoUpdateExists();
        void AutoUpdate();
        string GetAvailableVersion();
        void InstallAndRestart();
    }
}
