using Falcon.Core.Actions;
using Falcon.Core.Activities;
using Falcon.Core.Device;
using Falcon.Core.Diagnostics;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Core.Persistance;
using Falcon.Core.Presenters;
using Falcon.Core.Providers;
using Falcon.Core.UserOperations;

namespace Falcon.Core.IOC
{
    /// <summary>
    /// Registers the core's activities, actions, presenters, providers and user operations. Providers
    /// that hold the job, page, operation, device or settings state are singletons so every resolve
    /// sees the same state; the rest are transient.
    /// </summary>
    public class CoreInstaller : IContainerHostInstaller
    {
        public void Install(IContainerHostRegistry registry)
        {
            registry.RegisterActivities(GetType().Assembly);
            registry.RegisterContainSettings(GetType().Assembly);
            registry.RegisterContainJobDetails(GetType().Assembly);

            // engine, diagnostics and persistence
            registry.Register<IDiagnosticsLogger, DiagnosticsLogger>(DependencyLifecycle.Singleton);
            registry.Register<IViewLauncher, ViewLauncher>();
            registry.Register<IFalconDocumentStore, FalconDocumentStore>(DependencyLifecycle.Singleton);
            registry.Register<IAccessAutoSaveData, AccessAutoSaveData>();
            registry.Register<IPersistJobData, PersistJobData>();
            registry.Register<IAutoSaveManager, AutoSaveManager>(DependencyLifecycle.Singleton);
            registry.Register<IUpdateSplashScreenStatus, UpdateSplashScreenStatus>();
            registry.Register<IGetMachineCode, SetMachineCode>(DependencyLifecycle.Singleton);
            registry.Register<ILoadDefaultLayers, LoadDefaultLayers>();
            registry.Register<IDirectoryPaths, DirectoryPaths>();
            registry.Register<IManageAutoUpdate, ManageAutoUpdate>();
            registry.Register<IZipUtility, ZipUtility>();
            registry.Register<IProvideAvailableLasers, ProvideAvailableLasers>();

            // providers
            registry.Register<IProvideJobData, JobDataProvider>(DependencyLifecycle.Singleton);
            registry.Register<IManageCurrentPage, ManageCurrentPage>(DependencyLifecycle.Singleton);
            registry.Register<IManageCurrentUserOperation, ManageCurrentUserOperation>(DependencyLifecycle.Singleton);
            registry.Register<IProvideDevice, DeviceProvider>(DependencyLifecycle.Singleton);
            registry.Register<IProvideStatus, StatusProvider>(DependencyLifecycle.Singleton);
            registry.Register<IProvideApplicationDisplayAttributes, ApplicationDisplayAttributesProvider>(DependencyLifecycle.Singleton);
            registry.Register<IProvideHistory, HistoryProvider>(DependencyLifecycle.Singleton);
            registry.Register<IJobHistoryProvider, JobHistoryProvider>(DependencyLifecycle.Singleton);
            registry.Register<IProvideJobDetails, JobDetailsProvider>();
            registry.Register<ILaunchExternalApplication, LaunchExternalApplication>();
            registry.Register<IManageFileSystem, ManageFileSystem>();
            registry.Register<IProvideMenus, MenuProvider>();
            registry.Register<IOverrideMenus, OverrideMenus>();
            registry.Register<IUserSettingManager, UserSettingManager>(DependencyLifecycle.Singleton);
            registry.Register<IUserDetails, UserDetails>();
            registry.Register<IProvideSecurity, SecurityProvider>();
            registry.Register<ILicenseKeyUtility, LicenseKeyUtility>();
            registry.Register<IProvideDefaultLayers, DefaultLayersProvider>(DependencyLifecycle.Singleton);
            registry.Register<IProvideLayersForPresenter, ProvideLayersForPresenter>();
            registry.Register<IDiagnosticFiles, DiagnosticFiles>();
            registry.Register<ISendEmail, EmailSender>();
            registry.Register<IHandleQuededIssueReports, HandleQueuedIssueReports>();
            registry.Register<IPlaySound, PlaySoundPresenter>();
            registry.Register<ITextFileUtility, TextFileUtility>();
            registry.Register<IWebUtility, WebUtility>();
            registry.Register<IDistanceConverter, DistanceConverter>();
            registry.Register<IObjectInfoProvider, ObjectInfoProvider>();

            // presenters
            registry.Register<IPresenter<IMainView>, MainViewPresenter>();
            registry.Register<IPresenter<ISplashScreen>, SplashScreenPresenter>();
            registry.Register<IPresenter<IOptionsScreen>, OptionsScreenPresenter>();
            registry.Register<IPresenter<IUserOptionsView>, UserOptionsPresenter>();
            registry.Register<IPresenter<IJobDetailsView>, JobDetailsPresenter>();
            registry.Register<IPresenter<IPageDetails>, PageDetailsPresenter>();
            registry.Register<IPresenter<ILayerView>, LayersPresenter>();
            registry.Register<IPresenter<IOpenJobView>, OpenJobPresenter>();
            registry.Register<IPresenter<ISaveJobView>, SaveJobPresenter>();
            registry.Register<IPresenter<IExportFullJobView>, ExportFullJobPresenter>();
            registry.Register<IPresenter<IEmailFullJobView>, EmailFullJobPresenter>();
            registry.Register<IPresenter<ISetLicenseKeysView>, SetLicenseKeyViewPresenter>();
            registry.Register<IPresenter<ICreateLicenseKeysView>, CreateLicenseKeyViewPresenter>();
            registry.Register<IPresenter<ISetPlaneExample>, SetPlaneExamplePresenter>();
            registry.Register<IPresenter<ILaserControl>, LaserControlPresenter>();
            registry.Register<IPresenter<ILaserControlCameraDevice>, LaserCameraControlPresenter>();
            registry.Register<IPresenter<IConnectToLT3DLaserView>, ConnectToLT3DLaserViewPresenter>();
            registry.Register<IPresenter<IConnectToLT3DLELaserView>, ConnectToLT3DLELaserViewPresenter>();
            registry.Register<IPresenter<IConnectToS910LaserView>, ConnectToS910LaserViewPresenter>();
            registry.Register<IPresenter<IConnectToDirectDisto3DLaserView>, ConnectToDirectDisto3DLaserViewPresenter>();
            registry.Register<IPresentHostedView<ILayerView>, HostedViewPresenter<ILayerView>>();
            registry.Register<IPresentHostedView<IAddLayerView>, HostedViewPresenter<IAddLayerView>>();
            registry.Register<IPresentHostedView<IChooseColorView>, HostedViewPresenter<IChooseColorView>>();
            registry.Register<IPresentHostedView<IPageDetails>, HostedViewPresenter<IPageDetails>>();
            registry.Register<IPresentHostedView<IExportFullJobView>, HostedViewPresenter<IExportFullJobView>>();
            registry.Register<IPresentHostedView<IEmailFullJobView>, HostedViewPresenter<IEmailFullJobView>>();

            // user operations
            registry.Register<IAddTextUserOperation, AddTextUserOperation>();
            registry.Register<IChangePointUserOperation, ChangePointUserOperation>();
            registry.Register<ICombinePages, CombinePagesUserOperation>();
            registry.Register<IConnectPointToPlaneUserOperation, ConnectPointToPlaneUserOperation>();
            registry.Register<ICreateHeatMapOperation, CreateHeatMapOperation>();
            registry.Register<IDimensionUserOperation, DimensionUserOperation>();
            registry.Register<IDistanceUserOperation, DistanceUserOperation>();
            registry.Register<IDrawEntityUserOperation, DrawEntityUserOperation>();
            registry.Register<IEmailDeveloperUserOperation, EmailDeveloperUserOperation>();
            registry.Register<IEraseUserOperation, EraseUserOperation>();
            registry.Register<ISetPlaneUserOperation, SetPlaneUserOperation>();
            registry.Register<IExtendUserOperation, ExtendUserOperation>();
            registry.Register<IFilletUserOperation, FilletUserOperation>();
            registry.Register<IImportDXFUserOperation, ImportDXFUserOperation>();
            registry.Register<IIntersectPlaneOperation, InsersectPlaneOperation>();
            registry.Register<ILaserScanUserOperation, LaserScanUserOperation>();
            registry.Register<IMirrorDrawingUserOperation, MirrorDrawingUserOperation>();
            registry.Register<IObjectInfoUserOperation, ObjectInfoUserOperation>();
            registry.Register<IOffsetUserOperation, OffsetUserOperation>();
            registry.Register<IRepositionLaserUserOperation, RepositionLaserUserOperation>();
            registry.Register<IReviseLayerUserOperation, ReviseLayerUserOperation>();
            registry.Register<IRulerPointUserOperation, RulerPointUserOperation>();
            registry.Register<IScaleObjectsOperation, ScaleObjectsUserOperation>();
            registry.Register<ISplitUserOperation, SplitUserOperation>();
            registry.Register<ITrimUserOperation, TrimUserOperation>();

            // actions
            registry.RegisterHandler<Handles<BeforeAplicationStartup>, FalconDocumentStore.Initialize>();
            registry.RegisterHandler<Handles<ApplicationExitComplete>, FalconDocumentStore.Dispose>();
            registry.RegisterHandler<Handles<ApplicationStartup>, SetMachineCode.ApplicationStartupHandler>();
            registry.RegisterHandler<Handles<ApplicationStartup>, LoadUserSettings>();
            registry.RegisterHandler<Handles<ApplicationStartup>, EnsureLatestGattTool>();
            registry.RegisterHandler<Handles<ApplicationStartup>, LoadJobData>();
            registry.RegisterHandler<Handles<UserSettingsLoaded>, AutoConnectToLaser>();
            registry.RegisterHandler<Handles<UserSettingsLoaded>, CheckForBluetooth>();
            registry.RegisterHandler<Handles<UserSettingsLoaded>, LoadDefaultLayers>();
            registry.RegisterHandler<Handles<UserSettingsLoaded>, SendEnquedIssueReports>();
            registry.RegisterHandler<Handles<MainViewLoaded>, AutoSaveManager.StartUp>();
            registry.RegisterHandler<Handles<MainViewLoaded>, ReportIssueNotification>();
            registry.RegisterHandler<Handles<ApplicationExit>, AutoSaveManager.Teardown>();
            registry.RegisterHandler<Handles<ApplicationExit>, DisposeOfDeviceAction>();
            registry.RegisterHandler<Handles<ApplicationExit>, SaveDefaultLayers>();
            registry.RegisterHandler<Handles<ApplicationExit>, SaveUserSettings>();
            registry.RegisterHandler<Handles<ApplicationExit>, ViewportDisposal>();
            registry.RegisterHandler<Handles<CanCloseApplication>, JobDirtyAppClosingAction>();
            registry.RegisterHandler<Handles<BeforeActionProcessed>, BeforeMeasurementProcessedAction>();
            registry.RegisterHandler<Handles<CaptureModeChanged>, CaptureModeChangeAction>();
            registry.RegisterHandler<Handles<JobDataSet>, ClearHistoryAction>();
            registry.RegisterHandler<Handles<JobDataSet>, ApplicationDisplayAttributesProvider.RefreshOnJobDataSet>();
            registry.RegisterHandler<Handles<JobDataSet>, ManageCurrentUserOperation.JobDataSet>();
            registry.RegisterHandler<Handles<JobDataCreated>, DefaultJobData>();
            registry.RegisterHandler<Handles<ConnectToLaser>, ConnectToLaserAction>();
            registry.RegisterHandler<Handles<LaserConnected>, ApplicationDisplayAttributesLaserConnected>();
            registry.RegisterHandler<Handles<LaserDisconnected>, ApplicationDisplayAttributesLaserDisconnected>();
            registry.RegisterHandler<Handles<ExportDWGFile>, ExportDWGFileAction>();
            registry.RegisterHandler<Handles<ExportDXFFile>, ExportDXFFileAction>();
            registry.RegisterHandler<Handles<ExportJobFile>, ExportJobFileAction>();
            registry.RegisterHandler<Handles<ExportPNGFile>, ExportPNGFileAction>();
            registry.RegisterHandler<Handles<ImportDXFFile>, ImportDXFFileAction>();
            registry.RegisterHandler<Handles<PerformUpdateArgs>, PerformUpdate>();
            registry.RegisterHandler<Handles<PerformUpdateInstallArgs>, PerformUpdate>();
            registry.RegisterHandler<Handles<SkipUpdateArgs>, SkipUpdate>();
            registry.RegisterHandler<Handles<StartUserOperation>, ManageCurrentUserOperation.ManageStartUserOperation>();
            registry.RegisterHandler<Handles<CADEntitySelected>, ManageCurrentUserOperation.EntitySelected>();
            registry.RegisterHandler<Handles<CADEntitiesSelected>, ManageCurrentUserOperation.EntitiesSelected>();
            registry.RegisterHandler<Handles<MeasurementRecieved>, ManageCurrentUserOperation.MeasurementReceived>();
            registry.RegisterHandler<Handles<MeasurementRecieved>, MeasurementReciever>();
            registry.RegisterHandler<Handles<PreMeasurementRecieved>, RepositionLaserMeasurementReciever>();
            registry.RegisterHandler<Handles<TakeMeasurementEvent>, TakeMeasurement>();
            registry.RegisterHandler<Handles<PageAdded>, OrientLaserEvent>();
        }
    }
}
