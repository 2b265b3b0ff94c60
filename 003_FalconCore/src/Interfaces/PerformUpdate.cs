/*
 * Routes two domain events to the update manager. PerformUpdateArgs starts a download through
 * AutoUpdate, and PerformUpdateInstallArgs unpacks and restarts through InstallAndRestart. Neither
 * event class carries data; only its type selects the handler.
 */
using Falcon.Core.Diagnostics;
using Falcon.Core.Engine;

namespace Falcon.Core.Interfaces
{
    public class PerformUpdate : Handles<PerformUpdateArgs>, Handles<PerformUpdateInstallArgs>
    {
        private readonly IManageAutoUpdate _autoUpdateManager;
        private readonly IDiagnosticsLogger _logger;

        public PerformUpdate(IManageAutoUpdate autoUpdateManager, IDiagnosticsLogger logger)
        {
            _autoUpdateManager = autoUpdateManager;
            _logger = logger;
        }

        public void Handle(PerformUpdateArgs args)
        {
            _autoUpdateManager.AutoUpdate();
        }

        public void Handle(PerformUpdateInstallArgs args)
        {
            _autoUpdateManager.InstallAndRestart();
        }
    }

    public class PerformUpdateArgs : IDomainEvent
    {
        
    }

    public class PerformUpdateInstallArgs : IDomainEvent
    {
        
    }
}
