using System;
using System.Threading;
using Falcon.Core.Diagnostics;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;
using Falcon.Core.Presenters;

namespace Falcon.EvneVan.Windows.Presenters
{
    public class EvneVanAutoUpdate : Handles<SplashScreenClosed>
    {
        private IDiagnosticsLogger _logger;
        private readonly IManageAutoUpdate _autoUpdateManager;

        public EvneVanAutoUpdate(IManageAutoUpdate autoUpdateManager, IDiagnosticsLogger logger)
        {
            _logger = logger;
            _autoUpdateManager = autoUpdateManager;
        }

        public void Handle(SplashScreenClosed args)
        {
            var t = new Thread(AutoUpdateImpl);
            t.Start();
        }

        private void AutoUpdateImpl()
        {
            try
            {
                Thread.Sleep(2000);
                if (_autoUpdateManager.AutoUpdateExists())
                {
                    DomainEvents.Raise(new UpdateAvailable(){UpdateVersionNumber = _autoUpdateManager.GetAvailableVersion()});                  
                }
            }
            catch (Exception e)
            {
                _logger.WriteException(e);
            }
        }

      
        private void FinishedUpdate(bool obj)
        {
            
        }
    }
}
