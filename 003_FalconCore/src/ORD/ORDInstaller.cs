/*
 * Registers the ORD feature with the container. This covers the user operations for entering ORD
 * mode and for adding walls, windows, doors, outlets, switches, phone lines and pipes, as well as
 * the fixture DXF provider, one writer per export event and the fixture download listener.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.IOC;

namespace Falcon.Core.ORD
{
    public class ORDInstaller : IContainerHostInstaller
    {
        public void Install(IContainerHostRegistry registry)
        {
            // Each operation is registered with the Transient lifecycle rather than as a shared
            // instance.
            registry.Register<IEnterORDModeUserOperation, EnterORDModeUserOperation>(DependencyLifecycle.Transient);
            registry.Register<IAddWallsUserOperation, AddWallsUserOperation>(DependencyLifecycle.Transient);
            registry.Register<IContinueWallsUserOperation, ContinueWallsUserOperation>(DependencyLifecycle.Transient);
            registry.Register<IAddWindowsUserOperation, AddWindowsUserOperation>(DependencyLifecycle.Transient);
            registry.Register<IAddDoorsUserOperation, AddDoorsUserOperation>(DependencyLifecycle.Transient);
            registry.Register<IAddPowerOutletUserOperation, AddPowerOutletUserOperation>(DependencyLifecycle.Transient);
            registry.Register<IAddPowerSwitchUserOperation, AddPowerSwitchUserOperation>(DependencyLifecycle.Transient);
            registry.Register<IAddPhoneLineUserOperation, AddPhoneLineUserOperation>(DependencyLifecycle.Transient);
            registry.Register<IAddPipeLineLineUserOperation, AddPipeLineUserOperation>(DependencyLifecycle.Transient);

            registry.Register<IProvideFixtureDXFFiles, ProvideFixtureDXFFiles>(DependencyLifecycle.Transient);

            // Each export event has its own writer, and ExportORDFile goes to ORDFileWriter.
            registry.RegisterHandler<Handles<ExportORDFile>, ORDFileWriter>();
            registry.RegisterHandler<Handles<Export2020File>, a2020FileWriter>();
            registry.RegisterHandler<Handles<ExportMicrovellumFile>, MicrovellumFileWriter>();
            
            // The same listener type is registered for ApplicationStartup and for
            // UpdateFixturesEvent, so it runs on both events.
            registry.RegisterHandler<Handles<ApplicationStartup>, DownloadFixturesListener>();
            registry.RegisterHandler<Handles<UpdateFixturesEvent>, DownloadFixturesListener>();
        }
    }
}
