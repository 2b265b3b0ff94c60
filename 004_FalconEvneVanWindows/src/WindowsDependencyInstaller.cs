using System.Windows.Forms;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.IOC;
using Falcon.Core.Presenters;
using Falcon.EvneVan.Windows.Presenters;
using Falcon.EvneVan.Windows.Properties;
using Falcon.Windows.Controls.Views;
using IWshRuntimeLibrary;

namespace Falcon.EvneVan.Windows
{
    public class WindowsDependencyInstaller : IContainerHostInstaller
    {
        public void Install(IContainerHostRegistry registry)
        {
            registry.Register<IProvideWhiteLabeling, EvneVanWhiteLabeling>();
            registry.Register<IAutoUpdateDetails, EvneVanAutoUpdateDetails>();
            registry.RegisterHandler<Handles<SplashScreenClosed>, EvneVanAutoUpdate>();
            registry.RegisterHandler<Handles<ApplicationStartup>, MoveMyDocumentsStartupHandler>();
            registry.RegisterHandler<Handles<UserSettingsLoaded>, UpdateLauncherFile>();
            registry.RegisterActivities(GetType().Assembly);
            registry.RegisterContainJobDetails(GetType().Assembly);
        }
    }
}
