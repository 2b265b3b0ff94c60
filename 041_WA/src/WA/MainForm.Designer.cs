namespace WA
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
			this.barManager = new DevExpress.XtraBars.BarManager(this.components);
			this.Toolbar = new DevExpress.XtraBars.Bar();
			this.bbNewDataset = new DevExpress.XtraBars.BarButtonItem();
			this.bbOpenDataset = new DevExpress.XtraBars.BarButtonItem();
			this.bbBackup = new DevExpress.XtraBars.BarButtonItem();
			this.bbGeneralSetup = new DevExpress.XtraBars.BarButtonItem();
			this.bbPrintSetup = new DevExpress.XtraBars.BarButtonItem();
			this.bbPresentationSetup = new DevExpress.XtraBars.BarButtonItem();
			this.bbHelpContents = new DevExpress.XtraBars.BarButtonItem();
			this.MainMenu = new DevExpress.XtraBars.Bar();
			this.bsFile = new DevExpress.XtraBars.BarSubItem();
			this.bsOpenDataset = new DevExpress.XtraBars.BarSubItem();
			this.bbDefaultDataset = new DevExpress.XtraBars.BarButtonItem();
			this.bbSampleDataset = new DevExpress.XtraBars.BarButtonItem();
			this.bbSaveDatasetAs = new DevExpress.XtraBars.BarButtonItem();
			this.bbCloseDataset = new DevExpress.XtraBars.BarButtonItem();
			this.bbUpgradeVersion = new DevExpress.XtraBars.BarButtonItem();
			this.bbDowngradeVersion = new DevExpress.XtraBars.BarButtonItem();
			this.bbCalculateUsage = new DevExpress.XtraBars.BarButtonItem();
			this.bbCopyLyrics = new DevExpress.XtraBars.BarButtonItem();
			this.bbMergeSongs = new DevExpress.XtraBars.BarButtonItem();
			this.bbImportSongs = new DevExpress.XtraBars.BarButtonItem();
			this.bbExportSongs = new DevExpress.XtraBars.BarButtonItem();
			this.bbSyncOnline = new DevExpress.XtraBars.BarButtonItem();
			this.bbRebuildData = new DevExpress.XtraBars.BarButtonItem();
			this.bbRestore = new DevExpress.XtraBars.BarButtonItem();
			this.bbExit = new DevExpress.XtraBars.BarButtonItem();
			this.bsView = new DevExpress.XtraBars.BarSubItem();
			this.bbNavigationBar = new DevExpress.XtraBars.BarCheckItem();
			this.bcToolbar = new DevExpress.XtraBars.BarCheckItem();
			this.bcDarkTheme = new DevExpress.XtraBars.BarCheckItem();
			this.bbMediaPlayer = new DevExpress.XtraBars.BarButtonItem();
			this.bbMediaPlayer2 = new DevExpress.XtraBars.BarButtonItem();
			this.bbPowerPointViewer = new DevExpress.XtraBars.BarButtonItem();
			this.bbDVDPlayer = new DevExpress.XtraBars.BarButtonItem();
			this.bsReports = new DevExpress.XtraBars.BarSubItem();
			this.bbSongReports = new DevExpress.XtraBars.BarButtonItem();
			this.bbSongbook = new DevExpress.XtraBars.BarButtonItem();
			this.bsLeadSheets = new DevExpress.XtraBars.BarSubItem();
			this.bbLeadSheetsAll = new DevExpress.XtraBars.BarButtonItem();
			this.bbLeadSheetsActive = new DevExpress.XtraBars.BarButtonItem();
			this.bbWorshipTeamReport = new DevExpress.XtraBars.BarButtonItem();
			this.bbCCLIReport = new DevExpress.XtraBars.BarButtonItem();
			this.bsSetup = new DevExpress.XtraBars.BarSubItem();
			this.bbSelectionLists = new DevExpress.XtraBars.BarButtonItem();
			this.bsWindow = new DevExpress.XtraBars.BarSubItem();
			this.bbCascade = new DevExpress.XtraBars.BarButtonItem();
			this.bbTileVert = new DevExpress.XtraBars.BarButtonItem();
			this.bbTileHoriz = new DevExpress.XtraBars.BarButtonItem();
			this.bbCloseAll = new DevExpress.XtraBars.BarButtonItem();
			this.barMdiChildrenListItem = new DevExpress.XtraBars.BarMdiChildrenListItem();
			this.bsHelp = new DevExpress.XtraBars.BarSubItem();
			this.bbTutorial = new DevExpress.XtraBars.BarButtonItem();
			this.bbPurchase = new DevExpress.XtraBars.BarButtonItem();
			this.bbActivate = new DevExpress.XtraBars.BarButtonItem();
			this.bbCheckNewVersion = new DevExpress.XtraBars.BarButtonItem();
			this.bbVisitWebSite = new DevExpress.XtraBars.BarButtonItem();
			this.bsSupport = new DevExpress.XtraBars.BarSubItem();
			this.bbSubmitSupportRequest = new DevExpress.XtraBars.BarButtonItem();
			this.bbZipDataLogFiles = new DevExpress.XtraBars.BarButtonItem();
			this.bbOpenAppDataFolder = new DevExpress.XtraBars.BarButtonItem();
			this.bbAbout = new DevExpress.XtraBars.BarButtonItem();
			this.bsTest = new DevExpress.XtraBars.BarSubItem();
			this.bbCompareVersions = new DevExpress.XtraBars.BarButtonItem();
			this.bbCompareSimulator = new DevExpress.XtraBars.BarButtonItem();
			this.bsSkins = new DevExpress.XtraBars.BarSubItem();
			this.StatusBar = new DevExpress.XtraBars.Bar();
			this.bbCurrentDataset = new DevExpress.XtraBars.BarButtonItem();
			this.lblCurrentDataset = new DevExpress.XtraBars.BarStaticItem();
			this.lblProgramStatus = new DevExpress.XtraBars.BarStaticItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
			this.subImportSongs = new DevExpress.XtraBars.BarSubItem();
			this.blciNewVersion = new DevExpress.XtraBars.BarLinkContainerItem();
			this.bbToolBar = new DevExpress.XtraBars.BarButtonItem();
			this.navBarControl = new DevExpress.XtraNavBar.NavBarControl();
			this.nbgManagers = new DevExpress.XtraNavBar.NavBarGroup();
			this.nbgTasks = new DevExpress.XtraNavBar.NavBarGroup();
			this.nbiAddSong = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiAddSet = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiBackup = new DevExpress.XtraNavBar.NavBarItem();
			this.nbiSynchronize = new DevExpress.XtraNavBar.NavBarItem();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.navBarControl)).BeginInit();
			this.SuspendLayout();
			// 
			// defaultLookAndFeel
			// 
			this.defaultLookAndFeel.LookAndFeel.SkinName = "DevExpress Dark Style";
			// 
			// barManager
			// 
			this.barManager.AllowCustomization = false;
			this.barManager.AllowQuickCustomization = false;
			this.barManager.AllowShowToolbarsPopup = false;
			this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.Toolbar,
            this.MainMenu,
            this.StatusBar});
			this.barManager.DockControls.Add(this.barDockControlTop);
			this.barManager.DockControls.Add(this.barDockControlBottom);
			this.barManager.DockControls.Add(this.barDockControlLeft);
			this.barManager.DockControls.Add(this.barDockControlRight);
			this.barManager.Form = this;
			this.barManager.Images = this.imageCollection;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbCurrentDataset,
            this.lblCurrentDataset,
            this.bsFile,
            this.bsView,
            this.bsReports,
            this.bsSetup,
            this.bbNewDataset,
            this.bbOpenDataset,
            this.bbHelpContents,
            this.bsHelp,
            this.bbTutorial,
            this.bbPurchase,
            this.bbActivate,
            this.bbSubmitSupportRequest,
            this.bbGeneralSetup,
            this.bbPrintSetup,
            this.bbSelectionLists,
            this.bbPresentationSetup,
            this.bbSongReports,
            this.bbVisitWebSite,
            this.bbCheckNewVersion,
            this.bbOpenAppDataFolder,
            this.bbAbout,
            this.bsWindow,
            this.bbSongbook,
            this.bsLeadSheets,
            this.bbWorshipTeamReport,
            this.bbCCLIReport,
            this.bbDVDPlayer,
            this.bbMediaPlayer,
            this.bbPowerPointViewer,
            this.bbSaveDatasetAs,
            this.bbCloseDataset,
            this.bbUpgradeVersion,
            this.bbMergeSongs,
            this.bbCopyLyrics,
            this.bbCalculateUsage,
            this.bbExportSongs,
            this.subImportSongs,
            this.bbRebuildData,
            this.bbBackup,
            this.bbRestore,
            this.bbExit,
            this.bbSyncOnline,
            this.lblProgramStatus,
            this.bbNavigationBar,
            this.bbCascade,
            this.bbTileVert,
            this.bbTileHoriz,
            this.bbCloseAll,
            this.barMdiChildrenListItem,
            this.bbLeadSheetsAll,
            this.bbLeadSheetsActive,
            this.bbDowngradeVersion,
            this.bbImportSongs,
            this.bsOpenDataset,
            this.bbDefaultDataset,
            this.bbSampleDataset,
            this.blciNewVersion,
            this.bbToolBar,
            this.bcToolbar,
            this.bsTest,
            this.bbCompareVersions,
            this.bbMediaPlayer2,
            this.bbCompareSimulator,
            this.bsSkins,
            this.bcDarkTheme,
            this.bbZipDataLogFiles,
            this.bsSupport});
			this.barManager.MainMenu = this.MainMenu;
			this.barManager.MaxItemId = 94;
			this.barManager.ShowFullMenus = true;
			this.barManager.StatusBar = this.StatusBar;
			// 
			// Toolbar
			// 
			this.Toolbar.BarName = "Toolbar";
			this.Toolbar.DockCol = 0;
			this.Toolbar.DockRow = 1;
			this.Toolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.Toolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbNewDataset),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbOpenDataset),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbBackup),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbGeneralSetup, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPrintSetup),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPresentationSetup),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbHelpContents, true)});
			this.Toolbar.OptionsBar.AllowQuickCustomization = false;
			this.Toolbar.OptionsBar.DrawDragBorder = false;
			this.Toolbar.OptionsBar.UseWholeRow = true;
			this.Toolbar.Text = "Toolbar";
			// 
			// bbNewDataset
			// 
			this.bbNewDataset.Caption = "&New Dataset...";
			this.bbNewDataset.Hint = "Create a new dataset.";
			this.bbNewDataset.Id = 8;
			this.bbNewDataset.ImageOptions.ImageIndex = 8;
			this.bbNewDataset.Name = "bbNewDataset";
			this.bbNewDataset.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbNewDatasetItemClick);
			// 
			// bbOpenDataset
			// 
			this.bbOpenDataset.Caption = "&Choose Location...";
			this.bbOpenDataset.Hint = "Select the location of an existing dataset";
			this.bbOpenDataset.Id = 9;
			this.bbOpenDataset.ImageOptions.ImageIndex = 9;
			this.bbOpenDataset.Name = "bbOpenDataset";
			toolTipTitleItem1.Text = "Open Dataset";
			toolTipItem1.LeftIndent = 6;
			toolTipItem1.Text = "Open an existing dataset.";
			superToolTip1.Items.Add(toolTipTitleItem1);
			superToolTip1.Items.Add(toolTipItem1);
			this.bbOpenDataset.SuperTip = superToolTip1;
			this.bbOpenDataset.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbOpenDatasetItemClick);
			// 
			// bbBackup
			// 
			this.bbBackup.Caption = "&Backup...";
			this.bbBackup.Hint = "Backup the current dataset.";
			this.bbBackup.Id = 59;
			this.bbBackup.ImageOptions.ImageIndex = 10;
			this.bbBackup.Name = "bbBackup";
			this.bbBackup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbBackupItemClick);
			// 
			// bbGeneralSetup
			// 
			this.bbGeneralSetup.Caption = "&General Setup...";
			this.bbGeneralSetup.Hint = "Open the General Setup window.";
			this.bbGeneralSetup.Id = 26;
			this.bbGeneralSetup.ImageOptions.ImageIndex = 15;
			this.bbGeneralSetup.Name = "bbGeneralSetup";
			this.bbGeneralSetup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbGeneralSetupItemClick);
			// 
			// bbPrintSetup
			// 
			this.bbPrintSetup.Caption = "&Print Setup...";
			this.bbPrintSetup.Hint = "Open the Print Setup window.";
			this.bbPrintSetup.Id = 27;
			this.bbPrintSetup.ImageOptions.ImageIndex = 16;
			this.bbPrintSetup.Name = "bbPrintSetup";
			this.bbPrintSetup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbPrintSetupItemClick);
			// 
			// bbPresentationSetup
			// 
			this.bbPresentationSetup.Caption = "Presen&tation Setup...";
			this.bbPresentationSetup.Hint = "Open the Presentation Setup window.";
			this.bbPresentationSetup.Id = 31;
			this.bbPresentationSetup.ImageOptions.ImageIndex = 17;
			this.bbPresentationSetup.Name = "bbPresentationSetup";
			this.bbPresentationSetup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbPresentationSetupItemClick);
			// 
			// bbHelpContents
			// 
			this.bbHelpContents.Caption = "&Contents";
			this.bbHelpContents.Hint = "Display the help contents.";
			this.bbHelpContents.Id = 18;
			this.bbHelpContents.ImageOptions.ImageIndex = 4;
			this.bbHelpContents.Name = "bbHelpContents";
			this.bbHelpContents.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbHelpContentsItemClick);
			// 
			// MainMenu
			// 
			this.MainMenu.BarName = "MainMenu";
			this.MainMenu.DockCol = 0;
			this.MainMenu.DockRow = 0;
			this.MainMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.MainMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bsFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsView),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsReports),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsSetup),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsWindow),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsHelp),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsTest)});
			this.MainMenu.OptionsBar.AllowQuickCustomization = false;
			this.MainMenu.OptionsBar.DrawDragBorder = false;
			this.MainMenu.OptionsBar.MultiLine = true;
			this.MainMenu.OptionsBar.UseWholeRow = true;
			this.MainMenu.Text = "MainMenu";
			// 
			// bsFile
			// 
			this.bsFile.Caption = "&File";
			this.bsFile.Id = 2;
			this.bsFile.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbNewDataset),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsOpenDataset),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbSaveDatasetAs),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbCloseDataset),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbUpgradeVersion, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbDowngradeVersion),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbCalculateUsage, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbCopyLyrics),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbMergeSongs),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbImportSongs),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbExportSongs),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbSyncOnline),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbRebuildData, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbBackup),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbRestore),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbExit, true)});
			this.bsFile.Name = "bsFile";
			// 
			// bsOpenDataset
			// 
			this.bsOpenDataset.Caption = "&Open Dataset";
			this.bsOpenDataset.Hint = "Open an existing dataset";
			this.bsOpenDataset.Id = 77;
			this.bsOpenDataset.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbDefaultDataset),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbSampleDataset),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbOpenDataset)});
			this.bsOpenDataset.Name = "bsOpenDataset";
			// 
			// bbDefaultDataset
			// 
			this.bbDefaultDataset.Caption = "&Default Dataset";
			this.bbDefaultDataset.Hint = "Open the dataset in the default location";
			this.bbDefaultDataset.Id = 78;
			this.bbDefaultDataset.Name = "bbDefaultDataset";
			this.bbDefaultDataset.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbDefaultDatasetItemClick);
			// 
			// bbSampleDataset
			// 
			this.bbSampleDataset.Caption = "&Sample Dataset";
			this.bbSampleDataset.Hint = "Open the sample dataset";
			this.bbSampleDataset.Id = 79;
			this.bbSampleDataset.Name = "bbSampleDataset";
			this.bbSampleDataset.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbSampleDatasetItemClick);
			// 
			// bbSaveDatasetAs
			// 
			this.bbSaveDatasetAs.Caption = "&Save Dataset As...";
			this.bbSaveDatasetAs.Id = 47;
			this.bbSaveDatasetAs.Name = "bbSaveDatasetAs";
			this.bbSaveDatasetAs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbSaveDatasetAsItemClick);
			// 
			// bbCloseDataset
			// 
			this.bbCloseDataset.Caption = "&Close Dataset";
			this.bbCloseDataset.Id = 48;
			this.bbCloseDataset.Name = "bbCloseDataset";
			this.bbCloseDataset.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			this.bbCloseDataset.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbCloseDatasetItemClick);
			// 
			// bbUpgradeVersion
			// 
			this.bbUpgradeVersion.Caption = "Up&grade from Version 4";
			this.bbUpgradeVersion.Id = 49;
			this.bbUpgradeVersion.Name = "bbUpgradeVersion";
			this.bbUpgradeVersion.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbUpgradeItemClick);
			// 
			// bbDowngradeVersion
			// 
			this.bbDowngradeVersion.Caption = "&Downgrade to Version 4";
			this.bbDowngradeVersion.Id = 74;
			this.bbDowngradeVersion.Name = "bbDowngradeVersion";
			this.bbDowngradeVersion.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			this.bbDowngradeVersion.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbDowngradeItemClick);
			// 
			// bbCalculateUsage
			// 
			this.bbCalculateUsage.Caption = "Calculate &Usage...";
			this.bbCalculateUsage.Id = 52;
			this.bbCalculateUsage.Name = "bbCalculateUsage";
			this.bbCalculateUsage.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			this.bbCalculateUsage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbCalculateUsageItemClick);
			// 
			// bbCopyLyrics
			// 
			this.bbCopyLyrics.Caption = "Copy &Lyrics...";
			this.bbCopyLyrics.Id = 51;
			this.bbCopyLyrics.Name = "bbCopyLyrics";
			this.bbCopyLyrics.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbCopyLyricsItemClick);
			// 
			// bbMergeSongs
			// 
			this.bbMergeSongs.Caption = "&Merge Songs....";
			this.bbMergeSongs.Id = 50;
			this.bbMergeSongs.Name = "bbMergeSongs";
			this.bbMergeSongs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbMergeSongsItemClick);
			// 
			// bbImportSongs
			// 
			this.bbImportSongs.Caption = "&Import Songs...";
			this.bbImportSongs.Id = 76;
			this.bbImportSongs.ImageOptions.ImageIndex = 13;
			this.bbImportSongs.Name = "bbImportSongs";
			this.bbImportSongs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbImportTextItemClick);
			// 
			// bbExportSongs
			// 
			this.bbExportSongs.Caption = "&Export Songs...";
			this.bbExportSongs.Id = 53;
			this.bbExportSongs.ImageOptions.ImageIndex = 14;
			this.bbExportSongs.Name = "bbExportSongs";
			this.bbExportSongs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbExportSongsItemClick);
			// 
			// bbSyncOnline
			// 
			this.bbSyncOnline.Caption = "&Synchronize Online...";
			this.bbSyncOnline.Id = 62;
			this.bbSyncOnline.ImageOptions.ImageIndex = 12;
			this.bbSyncOnline.Name = "bbSyncOnline";
			this.bbSyncOnline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbSyncOnlineItemClick);
			// 
			// bbRebuildData
			// 
			this.bbRebuildData.Caption = "Rebuild &Data Files";
			this.bbRebuildData.Id = 58;
			this.bbRebuildData.Name = "bbRebuildData";
			this.bbRebuildData.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			this.bbRebuildData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbRebuildDataItemClick);
			// 
			// bbRestore
			// 
			this.bbRestore.Caption = "&Restore...";
			this.bbRestore.Id = 60;
			this.bbRestore.ImageOptions.ImageIndex = 11;
			this.bbRestore.Name = "bbRestore";
			this.bbRestore.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbRestoreItemClick);
			// 
			// bbExit
			// 
			this.bbExit.Caption = "E&xit";
			this.bbExit.Id = 61;
			this.bbExit.Name = "bbExit";
			this.bbExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbExitItemClick);
			// 
			// bsView
			// 
			this.bsView.Caption = "&View";
			this.bsView.Id = 4;
			this.bsView.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbMediaPlayer, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbNavigationBar, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bcToolbar),
            new DevExpress.XtraBars.LinkPersistInfo(this.bcDarkTheme),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, false, this.bbMediaPlayer2, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPowerPointViewer),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbDVDPlayer)});
			this.bsView.Name = "bsView";
			// 
			// bbNavigationBar
			// 
			this.bbNavigationBar.Caption = "&Navigation Bar";
			this.bbNavigationBar.Id = 64;
			this.bbNavigationBar.Name = "bbNavigationBar";
			this.bbNavigationBar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbNavigationBarItemClick);
			// 
			// bcToolbar
			// 
			this.bcToolbar.Caption = "Tool&bar";
			this.bcToolbar.Id = 84;
			this.bcToolbar.Name = "bcToolbar";
			this.bcToolbar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bcToolBarItemClick);
			// 
			// bcDarkTheme
			// 
			this.bcDarkTheme.Caption = "Dark Theme";
			this.bcDarkTheme.Id = 91;
			this.bcDarkTheme.Name = "bcDarkTheme";
			this.bcDarkTheme.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bcDarkThemeItemClick);
			// 
			// bbMediaPlayer
			// 
			this.bbMediaPlayer.Caption = "&Media Player...";
			this.bbMediaPlayer.Id = 45;
			this.bbMediaPlayer.Name = "bbMediaPlayer";
			this.bbMediaPlayer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbMediaPlayer2ItemClick);
			// 
			// bbMediaPlayer2
			// 
			this.bbMediaPlayer2.Caption = "Media Player 2...";
			this.bbMediaPlayer2.Id = 87;
			this.bbMediaPlayer2.Name = "bbMediaPlayer2";
			this.bbMediaPlayer2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbMediaPlayer2ItemClick);
			// 
			// bbPowerPointViewer
			// 
			this.bbPowerPointViewer.Caption = "&PowerPoint Viewer...";
			this.bbPowerPointViewer.Id = 46;
			this.bbPowerPointViewer.Name = "bbPowerPointViewer";
			this.bbPowerPointViewer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			this.bbPowerPointViewer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbPowerPointViewerItemClick);
			// 
			// bbDVDPlayer
			// 
			this.bbDVDPlayer.Caption = "&DVD Player...";
			this.bbDVDPlayer.Id = 44;
			this.bbDVDPlayer.Name = "bbDVDPlayer";
			this.bbDVDPlayer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			// 
			// bsReports
			// 
			this.bsReports.Caption = "&Reports";
			this.bsReports.Id = 5;
			this.bsReports.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbSongReports),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbSongbook),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsLeadSheets),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbWorshipTeamReport),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbCCLIReport)});
			this.bsReports.Name = "bsReports";
			// 
			// bbSongReports
			// 
			this.bbSongReports.Caption = "Song &Reports...";
			this.bbSongReports.Id = 32;
			this.bbSongReports.Name = "bbSongReports";
			this.bbSongReports.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbSongReports_ItemClick);
			// 
			// bbSongbook
			// 
			this.bbSongbook.Caption = "&Songbook...";
			this.bbSongbook.Id = 40;
			this.bbSongbook.Name = "bbSongbook";
			this.bbSongbook.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbSongbook_ItemClick);
			// 
			// bsLeadSheets
			// 
			this.bsLeadSheets.Caption = "&Lead Sheets";
			this.bsLeadSheets.Id = 41;
			this.bsLeadSheets.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbLeadSheetsAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbLeadSheetsActive)});
			this.bsLeadSheets.Name = "bsLeadSheets";
			// 
			// bbLeadSheetsAll
			// 
			this.bbLeadSheetsAll.Caption = "&All Songs";
			this.bbLeadSheetsAll.Id = 71;
			this.bbLeadSheetsAll.Name = "bbLeadSheetsAll";
			this.bbLeadSheetsAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbLeadSheetsAll_ItemClick);
			// 
			// bbLeadSheetsActive
			// 
			this.bbLeadSheetsActive.Caption = "Acti&ve Songs Only";
			this.bbLeadSheetsActive.Id = 72;
			this.bbLeadSheetsActive.Name = "bbLeadSheetsActive";
			this.bbLeadSheetsActive.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbLeadSheetsActive_ItemClick);
			// 
			// bbWorshipTeamReport
			// 
			this.bbWorshipTeamReport.Caption = "&Worship Team Reports...";
			this.bbWorshipTeamReport.Id = 42;
			this.bbWorshipTeamReport.Name = "bbWorshipTeamReport";
			this.bbWorshipTeamReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbWorshipTeamReport_ItemClick);
			// 
			// bbCCLIReport
			// 
			this.bbCCLIReport.Caption = "&CCLI Report...";
			this.bbCCLIReport.Id = 43;
			this.bbCCLIReport.Name = "bbCCLIReport";
			this.bbCCLIReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbCCLIReport_ItemClick);
			// 
			// bsSetup
			// 
			this.bsSetup.Caption = "&Setup";
			this.bsSetup.Id = 6;
			this.bsSetup.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbGeneralSetup),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPrintSetup),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbSelectionLists),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPresentationSetup)});
			this.bsSetup.Name = "bsSetup";
			// 
			// bbSelectionLists
			// 
			this.bbSelectionLists.Caption = "&Selection Lists...";
			this.bbSelectionLists.Id = 29;
			this.bbSelectionLists.Name = "bbSelectionLists";
			this.bbSelectionLists.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbSelectionListsItemClick);
			// 
			// bsWindow
			// 
			this.bsWindow.Caption = "&Window";
			this.bsWindow.Id = 39;
			this.bsWindow.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbCascade),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, false, this.bbTileVert, false),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, false, this.bbTileHoriz, false),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbCloseAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.barMdiChildrenListItem, true)});
			this.bsWindow.Name = "bsWindow";
			this.bsWindow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.subWindowItemClick);
			// 
			// bbCascade
			// 
			this.bbCascade.Caption = "&Cascade";
			this.bbCascade.Id = 66;
			this.bbCascade.Name = "bbCascade";
			this.bbCascade.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbCascadeItemClick);
			// 
			// bbTileVert
			// 
			this.bbTileVert.Caption = "Tile &Vertically";
			this.bbTileVert.Id = 67;
			this.bbTileVert.Name = "bbTileVert";
			// 
			// bbTileHoriz
			// 
			this.bbTileHoriz.Caption = "Tile Horizontally";
			this.bbTileHoriz.Id = 68;
			this.bbTileHoriz.Name = "bbTileHoriz";
			// 
			// bbCloseAll
			// 
			this.bbCloseAll.Caption = "Close &All";
			this.bbCloseAll.Id = 69;
			this.bbCloseAll.Name = "bbCloseAll";
			this.bbCloseAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbCloseAllItemClick);
			// 
			// barMdiChildrenListItem
			// 
			this.barMdiChildrenListItem.Caption = "barMdiChildrenListItem";
			this.barMdiChildrenListItem.Id = 70;
			this.barMdiChildrenListItem.Name = "barMdiChildrenListItem";
			// 
			// bsHelp
			// 
			this.bsHelp.Caption = "&Help";
			this.bsHelp.Id = 20;
			this.bsHelp.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbHelpContents),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbTutorial),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPurchase, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbActivate),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbCheckNewVersion),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbVisitWebSite),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsSupport, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbAbout, true)});
			this.bsHelp.Name = "bsHelp";
			// 
			// bbTutorial
			// 
			this.bbTutorial.Caption = "&Tutorial";
			this.bbTutorial.Id = 21;
			this.bbTutorial.Name = "bbTutorial";
			this.bbTutorial.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbTutorialItemClick);
			// 
			// bbPurchase
			// 
			this.bbPurchase.Caption = "&Purchase Worship Assistant";
			this.bbPurchase.Id = 23;
			this.bbPurchase.Name = "bbPurchase";
			this.bbPurchase.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbPurchaseItemClick);
			// 
			// bbActivate
			// 
			this.bbActivate.Caption = "Acti&vate Worship Assistant...";
			this.bbActivate.Id = 24;
			this.bbActivate.Name = "bbActivate";
			this.bbActivate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbActivateItemClick);
			// 
			// bbCheckNewVersion
			// 
			this.bbCheckNewVersion.Caption = "Check for &New Version";
			this.bbCheckNewVersion.Id = 35;
			this.bbCheckNewVersion.Name = "bbCheckNewVersion";
			this.bbCheckNewVersion.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbCheckNewVersionItemClick);
			// 
			// bbVisitWebSite
			// 
			this.bbVisitWebSite.Caption = "&Worship Assistant Web Site";
			this.bbVisitWebSite.Id = 34;
			this.bbVisitWebSite.Name = "bbVisitWebSite";
			this.bbVisitWebSite.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbVisitWebSiteItemClick);
			// 
			// bsSupport
			// 
			this.bsSupport.Caption = "&Support";
			this.bsSupport.Id = 93;
			this.bsSupport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbSubmitSupportRequest),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbZipDataLogFiles),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbOpenAppDataFolder)});
			this.bsSupport.Name = "bsSupport";
			// 
			// bbSubmitSupportRequest
			// 
			this.bbSubmitSupportRequest.Caption = "Sub&mit Support Ticket";
			this.bbSubmitSupportRequest.Id = 25;
			this.bbSubmitSupportRequest.Name = "bbSubmitSupportRequest";
			this.bbSubmitSupportRequest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbSubmitSupportRequestItemClick);
			// 
			// bbZipDataLogFiles
			// 
			this.bbZipDataLogFiles.Caption = "&Zip Data and Log Files to Desktop";
			this.bbZipDataLogFiles.Id = 92;
			this.bbZipDataLogFiles.Name = "bbZipDataLogFiles";
			this.bbZipDataLogFiles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbZipDataLogFilesItemClick);
			// 
			// bbOpenAppDataFolder
			// 
			this.bbOpenAppDataFolder.Caption = "&Open Application Data Folder...";
			this.bbOpenAppDataFolder.Id = 36;
			this.bbOpenAppDataFolder.Name = "bbOpenAppDataFolder";
			this.bbOpenAppDataFolder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbOpenAppDataFolderItemClick);
			// 
			// bbAbout
			// 
			this.bbAbout.Caption = "&About...";
			this.bbAbout.Id = 37;
			this.bbAbout.Name = "bbAbout";
			this.bbAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbAboutItemClick);
			// 
			// bsTest
			// 
			this.bsTest.Caption = "&Test";
			this.bsTest.Id = 85;
			this.bsTest.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbCompareVersions),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbCompareSimulator),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsSkins)});
			this.bsTest.Name = "bsTest";
			// 
			// bbCompareVersions
			// 
			this.bbCompareVersions.Caption = "Compare Versions";
			this.bbCompareVersions.Id = 86;
			this.bbCompareVersions.Name = "bbCompareVersions";
			this.bbCompareVersions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbCompareVersionsItemClick);
			// 
			// bbCompareSimulator
			// 
			this.bbCompareSimulator.Caption = "Compare Simulator";
			this.bbCompareSimulator.Id = 89;
			this.bbCompareSimulator.Name = "bbCompareSimulator";
			this.bbCompareSimulator.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbCompareSimulatorItemClick);
			// 
			// bsSkins
			// 
			this.bsSkins.Caption = "Skins";
			this.bsSkins.Id = 90;
			this.bsSkins.Name = "bsSkins";
			// 
			// StatusBar
			// 
			this.StatusBar.BarName = "StatusBar";
			this.StatusBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
			this.StatusBar.DockCol = 0;
			this.StatusBar.DockRow = 0;
			this.StatusBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
			this.StatusBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbCurrentDataset),
            new DevExpress.XtraBars.LinkPersistInfo(this.lblCurrentDataset),
            new DevExpress.XtraBars.LinkPersistInfo(this.lblProgramStatus)});
			this.StatusBar.OptionsBar.AllowQuickCustomization = false;
			this.StatusBar.OptionsBar.DrawDragBorder = false;
			this.StatusBar.OptionsBar.DrawSizeGrip = true;
			this.StatusBar.OptionsBar.UseWholeRow = true;
			this.StatusBar.Text = "StatusBar";
			// 
			// bbCurrentDataset
			// 
			this.bbCurrentDataset.Caption = "Current Dataset:";
			this.bbCurrentDataset.Id = 0;
			this.bbCurrentDataset.Name = "bbCurrentDataset";
			this.bbCurrentDataset.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbCurrentDatasetItemClick);
			// 
			// lblCurrentDataset
			// 
			this.lblCurrentDataset.Caption = "No dataset open";
			this.lblCurrentDataset.Id = 1;
			this.lblCurrentDataset.Name = "lblCurrentDataset";
			// 
			// lblProgramStatus
			// 
			this.lblProgramStatus.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
			this.lblProgramStatus.Caption = "Unregistered Version";
			this.lblProgramStatus.Id = 63;
			this.lblProgramStatus.Name = "lblProgramStatus";
			this.lblProgramStatus.Size = new System.Drawing.Size(32, 0);
			this.lblProgramStatus.TextAlignment = System.Drawing.StringAlignment.Far;
			this.lblProgramStatus.Width = 32;
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.barDockControlTop.Manager = this.barManager;
			this.barDockControlTop.Size = new System.Drawing.Size(884, 55);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 539);
			this.barDockControlBottom.Manager = this.barManager;
			this.barDockControlBottom.Size = new System.Drawing.Size(884, 25);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 55);
			this.barDockControlLeft.Manager = this.barManager;
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 484);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(884, 55);
			this.barDockControlRight.Manager = this.barManager;
			this.barDockControlRight.Size = new System.Drawing.Size(0, 484);
			// 
			// imageCollection
			// 
			this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
			this.imageCollection.TransparentColor = System.Drawing.Color.Magenta;
			this.imageCollection.Images.SetKeyName(4, "images_support_index_16x16.png");
			this.imageCollection.InsertGalleryImage("addnewdatasource_16x16.png", "images/data/addnewdatasource_16x16.png", DevExpress.Images.ImageResourceCache.Default.GetImage("images/data/addnewdatasource_16x16.png"), 8);
			this.imageCollection.Images.SetKeyName(8, "addnewdatasource_16x16.png");
			this.imageCollection.InsertGalleryImage("database_16x16.png", "images/data/database_16x16.png", DevExpress.Images.ImageResourceCache.Default.GetImage("images/data/database_16x16.png"), 9);
			this.imageCollection.Images.SetKeyName(9, "database_16x16.png");
			this.imageCollection.InsertGalleryImage("properties_16x16.png", "images/setup/properties_16x16.png", DevExpress.Images.ImageResourceCache.Default.GetImage("images/setup/properties_16x16.png"), 15);
			this.imageCollection.Images.SetKeyName(15, "properties_16x16.png");
			this.imageCollection.InsertGalleryImage("pagesetup_16x16.png", "images/setup/pagesetup_16x16.png", DevExpress.Images.ImageResourceCache.Default.GetImage("images/setup/pagesetup_16x16.png"), 16);
			this.imageCollection.Images.SetKeyName(16, "pagesetup_16x16.png");
			this.imageCollection.InsertGalleryImage("TeamMemberManager", "images/people/customer_16x16.png", DevExpress.Images.ImageResourceCache.Default.GetImage("images/people/customer_16x16.png"), 18);
			this.imageCollection.Images.SetKeyName(18, "TeamMemberManager");
			this.imageCollection.InsertGalleryImage("WorshipTeamManager", "images/people/usergroup_16x16.png", DevExpress.Images.ImageResourceCache.Default.GetImage("images/people/usergroup_16x16.png"), 19);
			this.imageCollection.Images.SetKeyName(19, "WorshipTeamManager");
			this.imageCollection.Images.SetKeyName(20, "SongManager");
			this.imageCollection.InsertGalleryImage("SetManager", "images/scheduling/calendar_16x16.png", DevExpress.Images.ImageResourceCache.Default.GetImage("images/scheduling/calendar_16x16.png"), 21);
			this.imageCollection.Images.SetKeyName(21, "SetManager");
			this.imageCollection.InsertGalleryImage("AddSet", "images/scheduling/weekend_16x16.png", DevExpress.Images.ImageResourceCache.Default.GetImage("images/scheduling/weekend_16x16.png"), 22);
			this.imageCollection.Images.SetKeyName(22, "AddSet");
			this.imageCollection.Images.SetKeyName(23, "AddSong");
			this.imageCollection.Images.SetKeyName(24, "ChordManager");
			// 
			// subImportSongs
			// 
			this.subImportSongs.Caption = "&Import Songs";
			this.subImportSongs.Id = 54;
			this.subImportSongs.Name = "subImportSongs";
			// 
			// blciNewVersion
			// 
			this.blciNewVersion.Caption = "New Version Available";
			this.blciNewVersion.Id = 81;
			this.blciNewVersion.Name = "blciNewVersion";
			// 
			// bbToolBar
			// 
			this.bbToolBar.Caption = "Tool&bar";
			this.bbToolBar.Id = 83;
			this.bbToolBar.Name = "bbToolBar";
			// 
			// navBarControl
			// 
			this.navBarControl.ActiveGroup = this.nbgManagers;
			this.navBarControl.Dock = System.Windows.Forms.DockStyle.Left;
			this.navBarControl.ExplorerBarShowGroupButtons = false;
			this.navBarControl.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.nbgManagers,
            this.nbgTasks});
			this.navBarControl.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.nbiAddSong,
            this.nbiAddSet,
            this.nbiBackup,
            this.nbiSynchronize});
			this.navBarControl.Location = new System.Drawing.Point(0, 55);
			this.navBarControl.Name = "navBarControl";
			this.navBarControl.OptionsNavPane.ExpandedWidth = 152;
			this.navBarControl.OptionsNavPane.ShowExpandButton = false;
			this.navBarControl.Size = new System.Drawing.Size(152, 484);
			this.navBarControl.SmallImages = this.imageCollection;
			this.navBarControl.StoreDefaultPaintStyleName = true;
			this.navBarControl.TabIndex = 5;
			this.navBarControl.Text = "navBarControl";
			// 
			// nbgManagers
			// 
			this.nbgManagers.Caption = "Managers";
			this.nbgManagers.Expanded = true;
			this.nbgManagers.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
			this.nbgManagers.Name = "nbgManagers";
			// 
			// nbgTasks
			// 
			this.nbgTasks.Caption = "Tasks";
			this.nbgTasks.Expanded = true;
			this.nbgTasks.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
			this.nbgTasks.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAddSong),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAddSet),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiBackup),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSynchronize)});
			this.nbgTasks.Name = "nbgTasks";
			// 
			// nbiAddSong
			// 
			this.nbiAddSong.Caption = "Add a New Song";
			this.nbiAddSong.Hint = "Open Song Manager to add a new song.";
			this.nbiAddSong.ImageOptions.SmallImageIndex = 20;
			this.nbiAddSong.Name = "nbiAddSong";
			this.nbiAddSong.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAddSongLinkClicked);
			// 
			// nbiAddSet
			// 
			this.nbiAddSet.Caption = "Add a New Set";
			this.nbiAddSet.Hint = "Open Set Manager to add a new set.";
			this.nbiAddSet.ImageOptions.SmallImageIndex = 21;
			this.nbiAddSet.Name = "nbiAddSet";
			this.nbiAddSet.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAddSetLinkClicked);
			// 
			// nbiBackup
			// 
			this.nbiBackup.Caption = "Backup Dataset";
			this.nbiBackup.Hint = "Backup the current dataset.";
			this.nbiBackup.ImageOptions.SmallImageIndex = 10;
			this.nbiBackup.Name = "nbiBackup";
			this.nbiBackup.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiBackupLinkClicked);
			// 
			// nbiSynchronize
			// 
			this.nbiSynchronize.Caption = "Synchronize";
			this.nbiSynchronize.ImageOptions.SmallImageIndex = 12;
			this.nbiSynchronize.Name = "nbiSynchronize";
			this.nbiSynchronize.Visible = false;
			this.nbiSynchronize.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSynchronizeLinkClicked);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(884, 564);
			this.Controls.Add(this.navBarControl);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Name = "MainForm";
			this.Text = "Worship Assistant 5";
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.navBarControl)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel;
		private DevExpress.XtraBars.BarManager barManager;
		private DevExpress.XtraBars.Bar Toolbar;
		private DevExpress.XtraBars.Bar MainMenu;
		private DevExpress.XtraBars.Bar StatusBar;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarButtonItem bbCurrentDataset;
		private DevExpress.XtraBars.BarStaticItem lblCurrentDataset;
		private DevExpress.Utils.ImageCollection imageCollection;
		private DevExpress.XtraBars.BarButtonItem bbNewDataset;
		private DevExpress.XtraBars.BarButtonItem bbOpenDataset;
		private DevExpress.XtraBars.BarButtonItem bbHelpContents;
		private DevExpress.XtraBars.BarSubItem bsFile;
		private DevExpress.XtraBars.BarSubItem bsView;
		private DevExpress.XtraBars.BarSubItem bsReports;
		private DevExpress.XtraBars.BarSubItem bsSetup;
		private DevExpress.XtraBars.BarSubItem bsHelp;
		private DevExpress.XtraBars.BarButtonItem bbTutorial;
		private DevExpress.XtraBars.BarButtonItem bbPurchase;
		private DevExpress.XtraBars.BarButtonItem bbActivate;
		private DevExpress.XtraBars.BarButtonItem bbSubmitSupportRequest;
		private DevExpress.XtraBars.BarButtonItem bbGeneralSetup;
		private DevExpress.XtraBars.BarButtonItem bbPrintSetup;
		private DevExpress.XtraBars.BarButtonItem bbSelectionLists;
		private DevExpress.XtraBars.BarButtonItem bbSongReports;
		private DevExpress.XtraBars.BarButtonItem bbPresentationSetup;
		private DevExpress.XtraBars.BarButtonItem bbVisitWebSite;
		private DevExpress.XtraBars.BarButtonItem bbCheckNewVersion;
		private DevExpress.XtraBars.BarButtonItem bbOpenAppDataFolder;
		private DevExpress.XtraBars.BarButtonItem bbAbout;
		private DevExpress.XtraBars.BarButtonItem bbSongbook;
		private DevExpress.XtraBars.BarSubItem bsLeadSheets;
		private DevExpress.XtraBars.BarButtonItem bbWorshipTeamReport;
		private DevExpress.XtraBars.BarButtonItem bbCCLIReport;
		private DevExpress.XtraBars.BarSubItem bsWindow;
		private DevExpress.XtraBars.BarButtonItem bbDVDPlayer;
		private DevExpress.XtraBars.BarButtonItem bbMediaPlayer;
		private DevExpress.XtraBars.BarButtonItem bbPowerPointViewer;
		private DevExpress.XtraBars.BarButtonItem bbSaveDatasetAs;
		private DevExpress.XtraBars.BarButtonItem bbCloseDataset;
		private DevExpress.XtraBars.BarButtonItem bbUpgradeVersion;
		private DevExpress.XtraBars.BarButtonItem bbMergeSongs;
		private DevExpress.XtraBars.BarButtonItem bbCopyLyrics;
		private DevExpress.XtraBars.BarButtonItem bbCalculateUsage;
		private DevExpress.XtraBars.BarSubItem subImportSongs;
		private DevExpress.XtraBars.BarButtonItem bbExportSongs;
		private DevExpress.XtraBars.BarButtonItem bbSyncOnline;
		private DevExpress.XtraBars.BarButtonItem bbRebuildData;
		private DevExpress.XtraBars.BarButtonItem bbBackup;
		private DevExpress.XtraBars.BarButtonItem bbRestore;
		private DevExpress.XtraBars.BarButtonItem bbExit;
		private DevExpress.XtraBars.BarStaticItem lblProgramStatus;
		private DevExpress.XtraNavBar.NavBarControl navBarControl;
		private DevExpress.XtraNavBar.NavBarGroup nbgManagers;
		private DevExpress.XtraBars.BarCheckItem bbNavigationBar;
		private DevExpress.XtraBars.BarButtonItem bbCascade;
		private DevExpress.XtraBars.BarButtonItem bbTileVert;
		private DevExpress.XtraBars.BarButtonItem bbTileHoriz;
		private DevExpress.XtraBars.BarButtonItem bbCloseAll;
		private DevExpress.XtraBars.BarMdiChildrenListItem barMdiChildrenListItem;
		private DevExpress.XtraBars.BarButtonItem bbLeadSheetsAll;
		private DevExpress.XtraBars.BarButtonItem bbLeadSheetsActive;
		private DevExpress.XtraNavBar.NavBarGroup nbgTasks;
		private DevExpress.XtraBars.BarButtonItem bbDowngradeVersion;
		private DevExpress.XtraBars.BarButtonItem bbImportSongs;
		private DevExpress.XtraBars.BarSubItem bsOpenDataset;
		private DevExpress.XtraBars.BarButtonItem bbDefaultDataset;
		private DevExpress.XtraBars.BarButtonItem bbSampleDataset;
		private DevExpress.XtraNavBar.NavBarItem nbiAddSong;
		private DevExpress.XtraNavBar.NavBarItem nbiAddSet;
		private DevExpress.XtraNavBar.NavBarItem nbiBackup;
		private DevExpress.XtraBars.BarLinkContainerItem blciNewVersion;
		private DevExpress.XtraBars.BarButtonItem bbToolBar;
		private DevExpress.XtraBars.BarCheckItem bcToolbar;
		private DevExpress.XtraBars.BarSubItem bsTest;
		private DevExpress.XtraBars.BarButtonItem bbCompareVersions;
		private DevExpress.XtraBars.BarButtonItem bbMediaPlayer2;
		private DevExpress.XtraBars.BarButtonItem bbCompareSimulator;
		private DevExpress.XtraNavBar.NavBarItem nbiSynchronize;
		private DevExpress.XtraBars.BarSubItem bsSkins;
		private DevExpress.XtraBars.BarCheckItem bcDarkTheme;
		private DevExpress.XtraBars.BarButtonItem bbZipDataLogFiles;
		private DevExpress.XtraBars.BarSubItem bsSupport;
	}
}
