/*
 * Registers the EvneVan implementations with the container: branding and update details as
 * services, EvneVanAutoUpdate as the UserSettingsLoaded handler, and activities found in this
 * assembly.
 */
using System.Reflection;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.IOC;
using Falcon.EvneVan.Windows.Presenters;

namespace Falcon.EvneVan.Windows
{
    public class WindowsDependencyInstaller : IContainerHostInstaller
    {
        public void Install(IContainerHostRegistry registry)
        {
           registry.Register<IProvideWhiteLabeling, EvneVanWhiteLabeling>();
           registry.Register<IAutoUpdateDetails, EvneVanAutoUpdateDetails>();
           registry.RegisterHandler<Handles<UserSettingsLoaded>, EvneVanAutoUpdate>();
           registry.RegisterActivities(GetType().Assembly);
        }
    }
}
