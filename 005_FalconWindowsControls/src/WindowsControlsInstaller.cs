using Falcon.Core.Activities;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Core.IOC;
using Falcon.Core.Presenters;
using Falcon.Windows.Controls.Presenters;
using Falcon.Windows.Controls.Views;

namespace Falcon.Windows.Controls
{
    /// <summary>
    /// Registers the WinForms views the presenters drive and the services that read and write files and
    /// pictures. The message display and the camera manager track an open window, so they are singletons.
    /// </summary>
    public class WindowsControlsInstaller : IContainerHostInstaller
    {
        public void Install(IContainerHostRegistry registry)
        {
            registry.RegisterActivities(GetType().Assembly);

            registry.Register<IMainView, MainForm>();
            registry.Register<ISplashScreen, SplashScreenForm>();
            registry.Register<IDisplayUserMessage, DisplayUserMessage>(DependencyLifecycle.Singleton);
            registry.Register<IHostView, HostViewForm>();
            registry.Register<IOptionsScreen, OptionsForm>();
            registry.Register<IUserOptionsView, UserOptionsView>();
            registry.Register<IJobDetailsView, JobDetailsView>();
            registry.Register<IPageDetails, PageDetailsView>();
            registry.Register<ILayerView, LayerView>();
            registry.Register<IAddLayerView, AddLayerView>();
            registry.Register<IChooseColorView, ChooseColorView>();
            registry.Register<IOpenJobView, OpenJobView>();
            registry.Register<ISaveJobView, SaveJobView>();
            registry.Register<IExportFullJobView, ExportFullJobView>();
            registry.Register<IEmailFullJobView, EmailFullJobView>();
            registry.Register<ISetLicenseKeysView, SetLicenseKeysView>();
            registry.Register<ICreateLicenseKeysView, CreateLicenseKeysView>();
            registry.Register<ISetPlaneExample, SetPlaneExampleForm>();
            registry.Register<IAboutScreen, AboutForm>();
            registry.Register<IChangeLogViewer, ChangeLogViewerForm>();
            registry.Register<ILaserControl, LaserControlForm>();
            registry.Register<ILaserControlCameraDevice, LaserCameraForm>();
            registry.Register<IConnectToLT3DLaserView, ConnectTo3DLaserView>();
            registry.Register<IConnectToLT3DLELaserView, ConnectTo3DLELaserView>();
            registry.Register<IConnectToDirectDisto3DLaserView, ConnectToDirectDisto3DLaserView>();
            registry.Register<IConnectToS910LaserView, ConnectToS910LaserView>();

            registry.Register<IGetFileName, FileNameGetter>();
            registry.Register<ISaveToAutoCad, SaveToAutoCad>();
            registry.Register<IOpenFromAutoCad, OpenFromAutoCad>();
            registry.Register<ISaveToImage, ImageSaver>();
            registry.Register<IProvideVersionInformation, VersionInformationProvider>();
            registry.Register<IProvideUserSettings, UserSettingsProvider>();
            registry.Register<ICameraInstanceManager, CameraInstanceManager>(DependencyLifecycle.Singleton);
        }
    }
}
