/*
 * Runs the update check after user settings load. Handle starts a new thread and returns at once.
 * That thread asks the update manager whether an update exists and, if so, runs it with a
 * completion callback. Any exception on that thread is logged rather than escaping.
 */
using System;
using System.Threading;
using Falcon.Core.Diagnostics;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.EvneVan.Windows.Presenters
{
    public class EvneVanAutoUpdate : Handles<UserSettingsLoaded>
    {
        private IDiagnosticsLogger _logger;
        private readonly IManageAutoUpdate _autoUpdateManager;

        public EvneVanAutoUpdate(IManageAutoUpdate autoUpdateManager, IDiagnosticsLogger logger)
        {
            _logger = logger;
            _autoUpdateManager = autoUpdateManager;
        }

        public void Handle(UserSettingsLoaded args)
        {
            // The thread is new for each event and is a foreground thread, so the process stays
            // alive until the check ends.
            var threadedUpdateTask = new Thread(AutoUpdateImpl);
            threadedUpdateTask.Start();
        }

        private void AutoUpdateImpl()
        {
            try
            {
                if (_autoUpdateManager.AutoUpdateExists())
                {
                    // If this fails then it's never going to update itself, and we don't / can't do anything about it.
                    _autoUpdateManager.AutoUpdate(FinishedUpdate);
                }
            }
            catch (Exception ex)
            {
                _logger.WriteException(ex);
            }
        }

        private void FinishedUpdate(bool obj)
        {
        }
    } 
}
