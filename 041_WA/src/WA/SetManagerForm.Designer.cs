namespace WA
{
	partial class SetManagerForm
	{
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetManagerForm));
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling1 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling2 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			DevExpress.XtraSpellChecker.OptionsSpelling optionsSpelling3 = new DevExpress.XtraSpellChecker.OptionsSpelling();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.teUpdated = new DevExpress.XtraEditors.TextEdit();
			this.teSetID = new DevExpress.XtraEditors.TextEdit();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.ceCountUsage = new DevExpress.XtraEditors.CheckEdit();
			this.meDescription = new DevExpress.XtraEditors.MRUEdit();
			this.leWorshipLeader = new DevExpress.XtraEditors.LookUpEdit();
			this.deDate = new DevExpress.XtraEditors.DateEdit();
			this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
			this.tpSetBuilder = new DevExpress.XtraTab.XtraTabPage();
			this.splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
			this.gridAllSongs = new DevExpress.XtraGrid.GridControl();
			this.menuAllSongs = new System.Windows.Forms.ContextMenuStrip();
			this.miFilter = new System.Windows.Forms.ToolStripMenuItem();
			this.miAllSongs = new System.Windows.Forms.ToolStripMenuItem();
			this.miActiveSongs = new System.Windows.Forms.ToolStripMenuItem();
			this.miInactiveSongs = new System.Windows.Forms.ToolStripMenuItem();
			this.miViewSongManager = new System.Windows.Forms.ToolStripMenuItem();
			this.miViewPresentationLyrics = new System.Windows.Forms.ToolStripMenuItem();
			this.miResetColumns = new System.Windows.Forms.ToolStripMenuItem();
			this.gridAllSongsView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.btnAddVideo = new DevExpress.XtraEditors.SimpleButton();
			this.btnAddPowerPoint = new DevExpress.XtraEditors.SimpleButton();
			this.btnAddText = new DevExpress.XtraEditors.SimpleButton();
			this.btnAddSong = new DevExpress.XtraEditors.SimpleButton();
			this.gridSetItems = new DevExpress.XtraGrid.GridControl();
			this.menuSetItems = new System.Windows.Forms.ContextMenuStrip();
			this.miViewSongManager2 = new System.Windows.Forms.ToolStripMenuItem();
			this.miViewInPowerPoint = new System.Windows.Forms.ToolStripMenuItem();
			this.miViewPresentationLyrics2 = new System.Windows.Forms.ToolStripMenuItem();
			this.miViewDisplayText = new System.Windows.Forms.ToolStripMenuItem();
			this.miDisplayComments = new System.Windows.Forms.ToolStripMenuItem();
			this.gridSetItemsView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colListPos = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colItemType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.ricbItemType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.imageCollection2 = new DevExpress.Utils.ImageCollection();
			this.colTitle = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colKey = new DevExpress.XtraGrid.Columns.GridColumn();
			this.ricbKey = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.colBackground = new DevExpress.XtraGrid.Columns.GridColumn();
			this.ribeBackgroundMedia = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.colFont = new DevExpress.XtraGrid.Columns.GridColumn();
			this.ribeFont = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
			this.btnDeleteItem = new DevExpress.XtraEditors.SimpleButton();
			this.btnMoveItemDown = new DevExpress.XtraEditors.SimpleButton();
			this.btnMoveItemUp = new DevExpress.XtraEditors.SimpleButton();
			this.tpWorshipTeam = new DevExpress.XtraTab.XtraTabPage();
			this.gridSetMembers = new DevExpress.XtraGrid.GridControl();
			this.gridSetMembersView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colMemListPos = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colMemberID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.rileTeamMember = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.colRole = new DevExpress.XtraGrid.Columns.GridColumn();
			this.ricbRole = new DevExpress.XtraEditors.Repository.RepositoryItemMRUEdit();
			this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
			this.btnAddTeam = new DevExpress.XtraEditors.SimpleButton();
			this.btnDeleteMember = new DevExpress.XtraEditors.SimpleButton();
			this.btnMoveMemberUp = new DevExpress.XtraEditors.SimpleButton();
			this.btnMoveMemberDown = new DevExpress.XtraEditors.SimpleButton();
			this.btnAddMember = new DevExpress.XtraEditors.SimpleButton();
			this.tpCopyrightUsage = new DevExpress.XtraTab.XtraTabPage();
			this.gridUsage = new DevExpress.XtraGrid.GridControl();
			this.gridUsageView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colUsageListPos = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colTHETEXT = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colSINGLE = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colPROJECTION = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colPRINT = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colARRANGE = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colRECORDING = new DevExpress.XtraGrid.Columns.GridColumn();
			this.tpSetNotes = new DevExpress.XtraTab.XtraTabPage();
			this.meSetNotes = new DevExpress.XtraEditors.MemoEdit();
			this.panelControl5 = new DevExpress.XtraEditors.PanelControl();
			this.btnSpellCheck = new DevExpress.XtraEditors.SimpleButton();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.bbSetList = new DevExpress.XtraBars.BarButtonItem();
			this.bbSongsheet = new DevExpress.XtraBars.BarButtonItem();
			this.bbLeadSheets = new DevExpress.XtraBars.BarButtonItem();
			this.bbPrintOverhead = new DevExpress.XtraBars.BarButtonItem();
			this.spellChecker = new DevExpress.XtraSpellChecker.SpellChecker();
			this.bbDuplicate = new DevExpress.XtraBars.BarButtonItem();
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuPrint)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuTasks)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.teUpdated.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.teSetID.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceCountUsage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.meDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.leWorshipLeader.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.deDate.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.deDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
			this.xtraTabControl1.SuspendLayout();
			this.tpSetBuilder.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
			this.splitContainerControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridAllSongs)).BeginInit();
			this.menuAllSongs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridAllSongsView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridSetItems)).BeginInit();
			this.menuSetItems.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridSetItemsView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ricbItemType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ricbKey)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ribeBackgroundMedia)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ribeFont)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
			this.panelControl3.SuspendLayout();
			this.tpWorshipTeam.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridSetMembers)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridSetMembersView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rileTeamMember)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ricbRole)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
			this.panelControl4.SuspendLayout();
			this.tpCopyrightUsage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridUsage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridUsageView)).BeginInit();
			this.tpSetNotes.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.meSetNotes.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
			this.panelControl5.SuspendLayout();
			this.SuspendLayout();
			// 
			// popupMenuPrint
			// 
			this.popupMenuPrint.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo(this.bbSetList),
				new DevExpress.XtraBars.LinkPersistInfo(this.bbSongsheet),
				new DevExpress.XtraBars.LinkPersistInfo(this.bbLeadSheets),
				new DevExpress.XtraBars.LinkPersistInfo(this.bbPrintOverhead)});
			// 
			// popupMenuTasks
			// 
			this.popupMenuTasks.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo(this.bbDuplicate)});
			// 
			// imageCollection
			// 
			this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.teUpdated);
			this.panelControl1.Controls.Add(this.teSetID);
			this.panelControl1.Controls.Add(this.labelControl3);
			this.panelControl1.Controls.Add(this.labelControl2);
			this.panelControl1.Controls.Add(this.labelControl1);
			this.panelControl1.Controls.Add(this.ceCountUsage);
			this.panelControl1.Controls.Add(this.meDescription);
			this.panelControl1.Controls.Add(this.leWorshipLeader);
			this.panelControl1.Controls.Add(this.deDate);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControl1.Location = new System.Drawing.Point(0, 31);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(745, 80);
			this.panelControl1.TabIndex = 0;
			// 
			// teUpdated
			// 
			this.teUpdated.Location = new System.Drawing.Point(554, 39);
			this.teUpdated.Name = "teUpdated";
			this.spellChecker.SetShowSpellCheckMenu(this.teUpdated, true);
			this.teUpdated.Size = new System.Drawing.Size(183, 20);
			this.spellChecker.SetSpellCheckerOptions(this.teUpdated, optionsSpelling1);
			this.teUpdated.TabIndex = 8;
			this.teUpdated.Visible = false;
			// 
			// teSetID
			// 
			this.teSetID.Location = new System.Drawing.Point(554, 16);
			this.teSetID.Name = "teSetID";
			this.spellChecker.SetShowSpellCheckMenu(this.teSetID, true);
			this.teSetID.Size = new System.Drawing.Size(183, 20);
			this.spellChecker.SetSpellCheckerOptions(this.teSetID, optionsSpelling2);
			this.teSetID.TabIndex = 7;
			this.teSetID.Visible = false;
			// 
			// labelControl3
			// 
			this.labelControl3.Location = new System.Drawing.Point(244, 19);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(75, 13);
			this.labelControl3.TabIndex = 2;
			this.labelControl3.Text = "Worship Leader";
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new System.Drawing.Point(13, 46);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(53, 13);
			this.labelControl2.TabIndex = 4;
			this.labelControl2.Text = "Description";
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(13, 19);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(23, 13);
			this.labelControl1.TabIndex = 0;
			this.labelControl1.Text = "&Date";
			// 
			// ceCountUsage
			// 
			this.ceCountUsage.Location = new System.Drawing.Point(326, 46);
			this.ceCountUsage.Name = "ceCountUsage";
			this.ceCountUsage.Properties.Caption = "Count in usage";
			this.ceCountUsage.Size = new System.Drawing.Size(140, 19);
			this.ceCountUsage.TabIndex = 6;
			// 
			// meDescription
			// 
			this.meDescription.Location = new System.Drawing.Point(79, 43);
			this.meDescription.Name = "meDescription";
			this.meDescription.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.meDescription.Size = new System.Drawing.Size(205, 20);
			this.meDescription.TabIndex = 5;
			// 
			// leWorshipLeader
			// 
			this.leWorshipLeader.Location = new System.Drawing.Point(328, 16);
			this.leWorshipLeader.Name = "leWorshipLeader";
			this.leWorshipLeader.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			this.leWorshipLeader.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.leWorshipLeader.Properties.DisplayMember = "FullName";
			this.leWorshipLeader.Properties.NullText = "< No leader selected >";
			this.leWorshipLeader.Properties.ShowHeader = false;
			this.leWorshipLeader.Properties.ValueMember = "MemberID";
			this.leWorshipLeader.Properties.PopupFilter += new DevExpress.XtraEditors.Controls.PopupFilterEventHandler(this.leWorshipLeaderPopupFilter);
			this.leWorshipLeader.Size = new System.Drawing.Size(207, 20);
			this.leWorshipLeader.TabIndex = 3;
			// 
			// deDate
			// 
			this.deDate.EditValue = null;
			this.deDate.Location = new System.Drawing.Point(79, 16);
			this.deDate.Name = "deDate";
			this.deDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.deDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.deDate.Size = new System.Drawing.Size(100, 20);
			this.deDate.TabIndex = 1;
			// 
			// xtraTabControl1
			// 
			this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.xtraTabControl1.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Bottom;
			this.xtraTabControl1.Location = new System.Drawing.Point(0, 111);
			this.xtraTabControl1.Name = "xtraTabControl1";
			this.xtraTabControl1.SelectedTabPage = this.tpSetBuilder;
			this.xtraTabControl1.Size = new System.Drawing.Size(745, 400);
			this.xtraTabControl1.TabIndex = 0;
			this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
				this.tpSetBuilder,
				this.tpWorshipTeam,
				this.tpCopyrightUsage,
				this.tpSetNotes});
			// 
			// tpSetBuilder
			// 
			this.tpSetBuilder.Controls.Add(this.splitContainerControl);
			this.tpSetBuilder.Name = "tpSetBuilder";
			this.tpSetBuilder.Size = new System.Drawing.Size(739, 372);
			this.tpSetBuilder.Text = "Set Builder";
			// 
			// splitContainerControl
			// 
			this.splitContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerControl.Horizontal = false;
			this.splitContainerControl.Location = new System.Drawing.Point(0, 0);
			this.splitContainerControl.Name = "splitContainerControl";
			this.splitContainerControl.Panel1.Controls.Add(this.gridAllSongs);
			this.splitContainerControl.Panel1.Controls.Add(this.panelControl2);
			this.splitContainerControl.Panel1.Text = "Panel1";
			this.splitContainerControl.Panel2.Controls.Add(this.gridSetItems);
			this.splitContainerControl.Panel2.Controls.Add(this.panelControl3);
			this.splitContainerControl.Panel2.Text = "Panel2";
			this.splitContainerControl.Size = new System.Drawing.Size(739, 372);
			this.splitContainerControl.SplitterPosition = 158;
			this.splitContainerControl.TabIndex = 0;
			this.splitContainerControl.Text = "splitContainerControl";
			// 
			// gridAllSongs
			// 
			this.gridAllSongs.ContextMenuStrip = this.menuAllSongs;
			this.gridAllSongs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridAllSongs.Location = new System.Drawing.Point(0, 0);
			this.gridAllSongs.MainView = this.gridAllSongsView;
			this.gridAllSongs.Name = "gridAllSongs";
			this.gridAllSongs.Size = new System.Drawing.Size(619, 158);
			this.gridAllSongs.TabIndex = 0;
			this.gridAllSongs.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.gridAllSongsView});
			this.gridAllSongs.Enter += new System.EventHandler(this.gridAllSongsEnter);
			this.gridAllSongs.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gridAllSongsKeyPress);
			this.gridAllSongs.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridAllSongsMouseDown);
			this.gridAllSongs.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridAllSongsMouseMove);
			// 
			// menuAllSongs
			// 
			this.menuAllSongs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.miFilter,
				this.miViewSongManager,
				this.miViewPresentationLyrics,
				this.miResetColumns});
			this.menuAllSongs.Name = "menuAllSongs";
			this.menuAllSongs.Size = new System.Drawing.Size(226, 92);
			this.menuAllSongs.Text = "&Filter";
			// 
			// miFilter
			// 
			this.miFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.miAllSongs,
				this.miActiveSongs,
				this.miInactiveSongs});
			this.miFilter.Name = "miFilter";
			this.miFilter.Size = new System.Drawing.Size(225, 22);
			this.miFilter.Text = "&Filter";
			this.miFilter.DropDownOpening += new System.EventHandler(this.miFilterDropDownOpening);
			// 
			// miAllSongs
			// 
			this.miAllSongs.Checked = true;
			this.miAllSongs.CheckState = System.Windows.Forms.CheckState.Checked;
			this.miAllSongs.Name = "miAllSongs";
			this.miAllSongs.Size = new System.Drawing.Size(150, 22);
			this.miAllSongs.Text = "All &Songs";
			this.miAllSongs.Click += new System.EventHandler(this.miAllSongsClick);
			// 
			// miActiveSongs
			// 
			this.miActiveSongs.Name = "miActiveSongs";
			this.miActiveSongs.Size = new System.Drawing.Size(150, 22);
			this.miActiveSongs.Text = "&Active Songs";
			this.miActiveSongs.Click += new System.EventHandler(this.miActiveSongsClick);
			// 
			// miInactiveSongs
			// 
			this.miInactiveSongs.Name = "miInactiveSongs";
			this.miInactiveSongs.Size = new System.Drawing.Size(150, 22);
			this.miInactiveSongs.Text = "&Inactive Songs";
			this.miInactiveSongs.Click += new System.EventHandler(this.miInactiveSongsClick);
			// 
			// miViewSongManager
			// 
			this.miViewSongManager.Name = "miViewSongManager";
			this.miViewSongManager.Size = new System.Drawing.Size(225, 22);
			this.miViewSongManager.Text = "View in &Song Manager";
			this.miViewSongManager.Click += new System.EventHandler(this.miViewSongManagerClick);
			// 
			// miViewPresentationLyrics
			// 
			this.miViewPresentationLyrics.Name = "miViewPresentationLyrics";
			this.miViewPresentationLyrics.Size = new System.Drawing.Size(225, 22);
			this.miViewPresentationLyrics.Text = "View/Edit &Presentation Lyrics";
			this.miViewPresentationLyrics.Click += new System.EventHandler(this.miViewPresentationLyricsClick);
			// 
			// miResetColumns
			// 
			this.miResetColumns.Name = "miResetColumns";
			this.miResetColumns.Size = new System.Drawing.Size(225, 22);
			this.miResetColumns.Text = "&Reset All Columns";
			this.miResetColumns.Click += new System.EventHandler(this.miResetColumns_Click);
			// 
			// gridAllSongsView
			// 
			this.gridAllSongsView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.gridAllSongsView.GridControl = this.gridAllSongs;
			this.gridAllSongsView.Name = "gridAllSongsView";
			this.gridAllSongsView.OptionsBehavior.AllowIncrementalSearch = true;
			this.gridAllSongsView.OptionsBehavior.Editable = false;
			this.gridAllSongsView.OptionsCustomization.AllowGroup = false;
			this.gridAllSongsView.OptionsMenu.EnableColumnMenu = false;
			this.gridAllSongsView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridAllSongsView.OptionsView.ColumnAutoWidth = false;
			this.gridAllSongsView.OptionsView.ShowGroupPanel = false;
			this.gridAllSongsView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gridAllSongsViewKeyPress);
			this.gridAllSongsView.DoubleClick += new System.EventHandler(this.gridAllSongsViewDoubleClick);
			// 
			// panelControl2
			// 
			this.panelControl2.Controls.Add(this.btnAddVideo);
			this.panelControl2.Controls.Add(this.btnAddPowerPoint);
			this.panelControl2.Controls.Add(this.btnAddText);
			this.panelControl2.Controls.Add(this.btnAddSong);
			this.panelControl2.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelControl2.Location = new System.Drawing.Point(619, 0);
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(120, 158);
			this.panelControl2.TabIndex = 1;
			// 
			// btnAddVideo
			// 
			this.btnAddVideo.ImageOptions.ImageIndex = 27;
			this.btnAddVideo.ImageOptions.ImageList = this.imageCollection;
			this.btnAddVideo.Location = new System.Drawing.Point(10, 102);
			this.btnAddVideo.Name = "btnAddVideo";
			this.btnAddVideo.Size = new System.Drawing.Size(100, 23);
			this.btnAddVideo.TabIndex = 3;
			this.btnAddVideo.Text = "Add Video";
			this.btnAddVideo.ToolTip = "Add a video file to the current set.";
			this.btnAddVideo.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
			this.btnAddVideo.ToolTipTitle = "Add Video";
			this.btnAddVideo.Click += new System.EventHandler(this.btnAddVideoClick);
			// 
			// btnAddPowerPoint
			// 
			this.btnAddPowerPoint.ImageOptions.ImageIndex = 27;
			this.btnAddPowerPoint.ImageOptions.ImageList = this.imageCollection;
			this.btnAddPowerPoint.Location = new System.Drawing.Point(10, 73);
			this.btnAddPowerPoint.Name = "btnAddPowerPoint";
			this.btnAddPowerPoint.Size = new System.Drawing.Size(100, 23);
			this.btnAddPowerPoint.TabIndex = 2;
			this.btnAddPowerPoint.Text = "PowerPoint";
			this.btnAddPowerPoint.ToolTip = "Add a PowerPoint presentation to the current set.";
			this.btnAddPowerPoint.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
			this.btnAddPowerPoint.ToolTipTitle = "Add PowerPoint";
			this.btnAddPowerPoint.Click += new System.EventHandler(this.btnAddPowerPointClick);
			// 
			// btnAddText
			// 
			this.btnAddText.ImageOptions.ImageIndex = 27;
			this.btnAddText.ImageOptions.ImageList = this.imageCollection;
			this.btnAddText.Location = new System.Drawing.Point(10, 44);
			this.btnAddText.Name = "btnAddText";
			this.btnAddText.Size = new System.Drawing.Size(100, 23);
			this.btnAddText.TabIndex = 1;
			this.btnAddText.Text = "Free Text";
			this.btnAddText.ToolTip = "Add an entry to the current set that is either informational or contains custom display text.";
			this.btnAddText.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
			this.btnAddText.ToolTipTitle = "Add Free Text";
			this.btnAddText.Click += new System.EventHandler(this.btnAddTextClick);
			// 
			// btnAddSong
			// 
			this.btnAddSong.ImageOptions.ImageIndex = 27;
			this.btnAddSong.ImageOptions.ImageList = this.imageCollection;
			this.btnAddSong.Location = new System.Drawing.Point(10, 15);
			this.btnAddSong.Name = "btnAddSong";
			this.btnAddSong.Size = new System.Drawing.Size(100, 23);
			this.btnAddSong.TabIndex = 0;
			this.btnAddSong.Text = "Add Song";
			this.btnAddSong.ToolTip = "Add the selected song to the current set";
			this.btnAddSong.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
			this.btnAddSong.ToolTipTitle = "Add Song";
			this.btnAddSong.Click += new System.EventHandler(this.btnAddSongClick);
			// 
			// gridSetItems
			// 
			this.gridSetItems.AllowDrop = true;
			this.gridSetItems.ContextMenuStrip = this.menuSetItems;
			this.gridSetItems.DataMember = "Table";
			this.gridSetItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridSetItems.Location = new System.Drawing.Point(0, 0);
			this.gridSetItems.MainView = this.gridSetItemsView;
			this.gridSetItems.Name = "gridSetItems";
			this.gridSetItems.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				this.ribeBackgroundMedia,
				this.ribeFont,
				this.ricbKey,
				this.ricbItemType});
			this.gridSetItems.Size = new System.Drawing.Size(619, 209);
			this.gridSetItems.TabIndex = 0;
			this.gridSetItems.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.gridSetItemsView});
			this.gridSetItems.DragDrop += new System.Windows.Forms.DragEventHandler(this.SetItemsDragDrop);
			this.gridSetItems.DragOver += new System.Windows.Forms.DragEventHandler(this.SetItemsDragOver);
			this.gridSetItems.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridAllSongsMouseDown);
			this.gridSetItems.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridAllSongsMouseMove);
			// 
			// menuSetItems
			// 
			this.menuSetItems.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.miViewSongManager2,
				this.miViewInPowerPoint,
				this.miViewPresentationLyrics2,
				this.miViewDisplayText,
				this.miDisplayComments});
			this.menuSetItems.Name = "menuSetSongs";
			this.menuSetItems.Size = new System.Drawing.Size(226, 114);
			this.menuSetItems.Opening += new System.ComponentModel.CancelEventHandler(this.menuSetItemsOpening);
			// 
			// miViewSongManager2
			// 
			this.miViewSongManager2.Name = "miViewSongManager2";
			this.miViewSongManager2.Size = new System.Drawing.Size(225, 22);
			this.miViewSongManager2.Text = "View in &Song Manager";
			this.miViewSongManager2.Click += new System.EventHandler(this.miViewSongManagerClick);
			// 
			// miViewInPowerPoint
			// 
			this.miViewInPowerPoint.Name = "miViewInPowerPoint";
			this.miViewInPowerPoint.Size = new System.Drawing.Size(225, 22);
			this.miViewInPowerPoint.Text = "View in Po&werPoint";
			// 
			// miViewPresentationLyrics2
			// 
			this.miViewPresentationLyrics2.Name = "miViewPresentationLyrics2";
			this.miViewPresentationLyrics2.Size = new System.Drawing.Size(225, 22);
			this.miViewPresentationLyrics2.Text = "View/Edit &Presentation Lyrics";
			this.miViewPresentationLyrics2.Click += new System.EventHandler(this.miViewPresentationLyricsClick);
			// 
			// miViewDisplayText
			// 
			this.miViewDisplayText.Name = "miViewDisplayText";
			this.miViewDisplayText.Size = new System.Drawing.Size(225, 22);
			this.miViewDisplayText.Text = "View/Edit &Display Text";
			this.miViewDisplayText.Click += new System.EventHandler(this.miViewDisplayTextClick);
			// 
			// miDisplayComments
			// 
			this.miDisplayComments.Name = "miDisplayComments";
			this.miDisplayComments.Size = new System.Drawing.Size(225, 22);
			this.miDisplayComments.Text = "View/Edit &Comments";
			this.miDisplayComments.Click += new System.EventHandler(this.miViewCommentsClick);
			// 
			// gridSetItemsView
			// 
			this.gridSetItemsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				this.colListPos,
				this.colItemType,
				this.colTitle,
				this.colKey,
				this.colBackground,
				this.colFont});
			this.gridSetItemsView.GridControl = this.gridSetItems;
			this.gridSetItemsView.Name = "gridSetItemsView";
			this.gridSetItemsView.OptionsCustomization.AllowColumnMoving = false;
			this.gridSetItemsView.OptionsCustomization.AllowFilter = false;
			this.gridSetItemsView.OptionsCustomization.AllowGroup = false;
			this.gridSetItemsView.OptionsCustomization.AllowSort = false;
			this.gridSetItemsView.OptionsMenu.EnableColumnMenu = false;
			this.gridSetItemsView.OptionsView.ShowGroupPanel = false;
			this.gridSetItemsView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
				new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colListPos, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.gridSetItemsView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridSetItemsViewCustomDrawCell);
			this.gridSetItemsView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridSetItemsViewShowingEditor);
			this.gridSetItemsView.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.gridSetItemsViewRowUpdated);
			this.gridSetItemsView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridSetItemsViewCustomUnboundColumnData);
			// 
			// colListPos
			// 
			this.colListPos.Caption = "Pos";
			this.colListPos.FieldName = "ListPos";
			this.colListPos.Name = "colListPos";
			this.colListPos.OptionsColumn.AllowSize = false;
			this.colListPos.OptionsColumn.FixedWidth = true;
			this.colListPos.Width = 30;
			// 
			// colItemType
			// 
			this.colItemType.Caption = " ";
			this.colItemType.ColumnEdit = this.ricbItemType;
			this.colItemType.FieldName = "colItemType";
			this.colItemType.Name = "colItemType";
			this.colItemType.OptionsColumn.AllowEdit = false;
			this.colItemType.OptionsColumn.AllowFocus = false;
			this.colItemType.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
			this.colItemType.Visible = true;
			this.colItemType.VisibleIndex = 0;
			this.colItemType.Width = 30;
			// 
			// ricbItemType
			// 
			this.ricbItemType.AutoHeight = false;
			this.ricbItemType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.ricbItemType.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 0, 0),
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 1, 1),
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 2, 2),
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 3, 3),
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 4, 4),
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 5, 5)});
			this.ricbItemType.Name = "ricbItemType";
			this.ricbItemType.SmallImages = this.imageCollection2;
			this.ricbItemType.EditValueChanged += new System.EventHandler(this.EditValueChanged);
			// 
			// imageCollection2
			// 
			this.imageCollection2.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection2.ImageStream")));
			this.imageCollection2.InsertGalleryImage("textbox_16x16.png", "images/content/textbox_16x16.png", DevExpress.Images.ImageResourceCache.Default.GetImage("images/content/textbox_16x16.png"), 1);
			this.imageCollection2.Images.SetKeyName(1, "textbox_16x16.png");
			this.imageCollection2.Images.SetKeyName(4, "image_16x16.png");
			this.imageCollection2.Images.SetKeyName(5, "audiocontent_16x16.png");
			// 
			// colTitle
			// 
			this.colTitle.Caption = "Items in Current Set";
			this.colTitle.FieldName = "TheText";
			this.colTitle.Name = "colTitle";
			this.colTitle.Visible = true;
			this.colTitle.VisibleIndex = 1;
			this.colTitle.Width = 206;
			// 
			// colKey
			// 
			this.colKey.Caption = "Key";
			this.colKey.ColumnEdit = this.ricbKey;
			this.colKey.FieldName = "PriKey";
			this.colKey.Name = "colKey";
			this.colKey.Visible = true;
			this.colKey.VisibleIndex = 2;
			this.colKey.Width = 36;
			// 
			// ricbKey
			// 
			this.ricbKey.AutoHeight = false;
			this.ricbKey.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.ricbKey.Name = "ricbKey";
			this.ricbKey.EditValueChanged += new System.EventHandler(this.EditValueChanged);
			// 
			// colBackground
			// 
			this.colBackground.Caption = "Background/Media";
			this.colBackground.ColumnEdit = this.ribeBackgroundMedia;
			this.colBackground.FieldName = "Bitmap";
			this.colBackground.Name = "colBackground";
			this.colBackground.Visible = true;
			this.colBackground.VisibleIndex = 3;
			this.colBackground.Width = 153;
			// 
			// ribeBackgroundMedia
			// 
			this.ribeBackgroundMedia.AutoHeight = false;
			this.ribeBackgroundMedia.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(),
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			this.ribeBackgroundMedia.Name = "ribeBackgroundMedia";
			this.ribeBackgroundMedia.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribeBackgroundMediaButtonClick);
			this.ribeBackgroundMedia.EditValueChanged += new System.EventHandler(this.EditValueChanged);
			// 
			// colFont
			// 
			this.colFont.Caption = "Font";
			this.colFont.ColumnEdit = this.ribeFont;
			this.colFont.FieldName = "colFont";
			this.colFont.Name = "colFont";
			this.colFont.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.colFont.Visible = true;
			this.colFont.VisibleIndex = 4;
			this.colFont.Width = 166;
			// 
			// ribeFont
			// 
			this.ribeFont.AutoHeight = false;
			this.ribeFont.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(),
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			this.ribeFont.Name = "ribeFont";
			this.ribeFont.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.ribeFont.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribeFontButtonClick);
			// 
			// panelControl3
			// 
			this.panelControl3.Controls.Add(this.btnDeleteItem);
			this.panelControl3.Controls.Add(this.btnMoveItemDown);
			this.panelControl3.Controls.Add(this.btnMoveItemUp);
			this.panelControl3.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelControl3.Location = new System.Drawing.Point(619, 0);
			this.panelControl3.Name = "panelControl3";
			this.panelControl3.Size = new System.Drawing.Size(120, 209);
			this.panelControl3.TabIndex = 1;
			// 
			// btnDeleteItem
			// 
			this.btnDeleteItem.ImageOptions.ImageIndex = 28;
			this.btnDeleteItem.ImageOptions.ImageList = this.imageCollection;
			this.btnDeleteItem.Location = new System.Drawing.Point(10, 93);
			this.btnDeleteItem.Name = "btnDeleteItem";
			this.btnDeleteItem.Size = new System.Drawing.Size(100, 23);
			this.btnDeleteItem.TabIndex = 2;
			this.btnDeleteItem.Text = "Delete Item";
			this.btnDeleteItem.ToolTip = "Delete the currently selected item";
			this.btnDeleteItem.Click += new System.EventHandler(this.btnDeleteItemClick);
			// 
			// btnMoveItemDown
			// 
			this.btnMoveItemDown.ImageOptions.ImageIndex = 21;
			this.btnMoveItemDown.ImageOptions.ImageList = this.imageCollection;
			this.btnMoveItemDown.Location = new System.Drawing.Point(10, 45);
			this.btnMoveItemDown.Name = "btnMoveItemDown";
			this.btnMoveItemDown.Size = new System.Drawing.Size(100, 23);
			this.btnMoveItemDown.TabIndex = 1;
			this.btnMoveItemDown.Text = "Move Down";
			this.btnMoveItemDown.ToolTip = "Move the currently selected item down one position in the list";
			this.btnMoveItemDown.Click += new System.EventHandler(this.btnMoveItemDownClick);
			// 
			// btnMoveItemUp
			// 
			this.btnMoveItemUp.ImageOptions.ImageIndex = 24;
			this.btnMoveItemUp.ImageOptions.ImageList = this.imageCollection;
			this.btnMoveItemUp.Location = new System.Drawing.Point(10, 16);
			this.btnMoveItemUp.Name = "btnMoveItemUp";
			this.btnMoveItemUp.Size = new System.Drawing.Size(100, 23);
			this.btnMoveItemUp.TabIndex = 0;
			this.btnMoveItemUp.Text = "Move Up";
			this.btnMoveItemUp.ToolTip = "Move the currently selected item up one position in the list";
			this.btnMoveItemUp.Click += new System.EventHandler(this.btnMoveItemUpClick);
			// 
			// tpWorshipTeam
			// 
			this.tpWorshipTeam.Controls.Add(this.gridSetMembers);
			this.tpWorshipTeam.Controls.Add(this.panelControl4);
			this.tpWorshipTeam.Name = "tpWorshipTeam";
			this.tpWorshipTeam.Size = new System.Drawing.Size(739, 375);
			this.tpWorshipTeam.Text = "Worship Team";
			// 
			// gridSetMembers
			// 
			this.gridSetMembers.AllowDrop = true;
			this.gridSetMembers.DataMember = "Table";
			this.gridSetMembers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridSetMembers.Location = new System.Drawing.Point(0, 0);
			this.gridSetMembers.MainView = this.gridSetMembersView;
			this.gridSetMembers.Name = "gridSetMembers";
			this.gridSetMembers.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				this.rileTeamMember,
				this.ricbRole});
			this.gridSetMembers.Size = new System.Drawing.Size(619, 375);
			this.gridSetMembers.TabIndex = 0;
			this.gridSetMembers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.gridSetMembersView});
			this.gridSetMembers.DragDrop += new System.Windows.Forms.DragEventHandler(this.HandleGridDragDrop);
			this.gridSetMembers.DragOver += new System.Windows.Forms.DragEventHandler(this.HandleGridDragOver);
			this.gridSetMembers.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridAllSongsMouseDown);
			this.gridSetMembers.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridAllSongsMouseMove);
			// 
			// gridSetMembersView
			// 
			this.gridSetMembersView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				this.colMemListPos,
				this.colMemberID,
				this.colRole});
			this.gridSetMembersView.GridControl = this.gridSetMembers;
			this.gridSetMembersView.Name = "gridSetMembersView";
			this.gridSetMembersView.OptionsCustomization.AllowColumnMoving = false;
			this.gridSetMembersView.OptionsCustomization.AllowColumnResizing = false;
			this.gridSetMembersView.OptionsCustomization.AllowFilter = false;
			this.gridSetMembersView.OptionsCustomization.AllowGroup = false;
			this.gridSetMembersView.OptionsCustomization.AllowSort = false;
			this.gridSetMembersView.OptionsMenu.EnableColumnMenu = false;
			this.gridSetMembersView.OptionsView.ColumnAutoWidth = false;
			this.gridSetMembersView.OptionsView.ShowGroupPanel = false;
			this.gridSetMembersView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
				new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colMemListPos, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.gridSetMembersView.HiddenEditor += new System.EventHandler(this.gridSetMembersViewHiddenEditor);
			// 
			// colMemListPos
			// 
			this.colMemListPos.Caption = "Pos";
			this.colMemListPos.FieldName = "ListPos";
			this.colMemListPos.Name = "colMemListPos";
			// 
			// colMemberID
			// 
			this.colMemberID.Caption = "Name";
			this.colMemberID.ColumnEdit = this.rileTeamMember;
			this.colMemberID.FieldName = "MemberID";
			this.colMemberID.Name = "colMemberID";
			this.colMemberID.Visible = true;
			this.colMemberID.VisibleIndex = 0;
			this.colMemberID.Width = 200;
			// 
			// rileTeamMember
			// 
			this.rileTeamMember.AutoHeight = false;
			this.rileTeamMember.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.rileTeamMember.DisplayMember = "Table.FullName";
			this.rileTeamMember.Name = "rileTeamMember";
			this.rileTeamMember.NullText = "";
			this.rileTeamMember.ShowHeader = false;
			this.rileTeamMember.ValueMember = "Table.MemberID";
			this.rileTeamMember.PopupFilter += new DevExpress.XtraEditors.Controls.PopupFilterEventHandler(this.rileTeamMemberPopupFilter);
			this.rileTeamMember.EditValueChanged += new System.EventHandler(this.EditValueChanged);
			// 
			// colRole
			// 
			this.colRole.Caption = "Role";
			this.colRole.ColumnEdit = this.ricbRole;
			this.colRole.FieldName = "Role";
			this.colRole.Name = "colRole";
			this.colRole.Visible = true;
			this.colRole.VisibleIndex = 1;
			this.colRole.Width = 200;
			// 
			// ricbRole
			// 
			this.ricbRole.AutoHeight = false;
			this.ricbRole.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.ricbRole.Name = "ricbRole";
			// 
			// panelControl4
			// 
			this.panelControl4.Controls.Add(this.btnAddTeam);
			this.panelControl4.Controls.Add(this.btnDeleteMember);
			this.panelControl4.Controls.Add(this.btnMoveMemberUp);
			this.panelControl4.Controls.Add(this.btnMoveMemberDown);
			this.panelControl4.Controls.Add(this.btnAddMember);
			this.panelControl4.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelControl4.Location = new System.Drawing.Point(619, 0);
			this.panelControl4.Name = "panelControl4";
			this.panelControl4.Size = new System.Drawing.Size(120, 375);
			this.panelControl4.TabIndex = 1;
			// 
			// btnAddTeam
			// 
			this.btnAddTeam.ImageOptions.ImageIndex = 27;
			this.btnAddTeam.ImageOptions.ImageList = this.imageCollection;
			this.btnAddTeam.Location = new System.Drawing.Point(8, 58);
			this.btnAddTeam.Name = "btnAddTeam";
			this.btnAddTeam.Size = new System.Drawing.Size(104, 23);
			this.btnAddTeam.TabIndex = 1;
			this.btnAddTeam.Text = "Add Team";
			this.btnAddTeam.ToolTip = "Add all the members of a team to this set";
			this.btnAddTeam.Click += new System.EventHandler(this.btnAddTeamClick);
			// 
			// btnDeleteMember
			// 
			this.btnDeleteMember.ImageOptions.ImageIndex = 28;
			this.btnDeleteMember.ImageOptions.ImageList = this.imageCollection;
			this.btnDeleteMember.Location = new System.Drawing.Point(8, 87);
			this.btnDeleteMember.Name = "btnDeleteMember";
			this.btnDeleteMember.Size = new System.Drawing.Size(104, 23);
			this.btnDeleteMember.TabIndex = 2;
			this.btnDeleteMember.Text = "Delete Member";
			this.btnDeleteMember.ToolTip = "Delete the currently selected member from this set";
			this.btnDeleteMember.Click += new System.EventHandler(this.btnDeleteMemberClick);
			// 
			// btnMoveMemberUp
			// 
			this.btnMoveMemberUp.ImageOptions.ImageIndex = 24;
			this.btnMoveMemberUp.ImageOptions.ImageList = this.imageCollection;
			this.btnMoveMemberUp.Location = new System.Drawing.Point(8, 147);
			this.btnMoveMemberUp.Name = "btnMoveMemberUp";
			this.btnMoveMemberUp.Size = new System.Drawing.Size(104, 23);
			this.btnMoveMemberUp.TabIndex = 3;
			this.btnMoveMemberUp.Text = "Move Up";
			this.btnMoveMemberUp.ToolTip = "Move the currently selected member up one position in the list";
			this.btnMoveMemberUp.Click += new System.EventHandler(this.btnMoveMemberUpClick);
			// 
			// btnMoveMemberDown
			// 
			this.btnMoveMemberDown.ImageOptions.ImageIndex = 21;
			this.btnMoveMemberDown.ImageOptions.ImageList = this.imageCollection;
			this.btnMoveMemberDown.Location = new System.Drawing.Point(8, 176);
			this.btnMoveMemberDown.Name = "btnMoveMemberDown";
			this.btnMoveMemberDown.Size = new System.Drawing.Size(104, 23);
			this.btnMoveMemberDown.TabIndex = 4;
			this.btnMoveMemberDown.Text = "Move Down";
			this.btnMoveMemberDown.ToolTip = "Move the currently selected member down one position in the list";
			this.btnMoveMemberDown.Click += new System.EventHandler(this.btnMoveMemberDownClick);
			// 
			// btnAddMember
			// 
			this.btnAddMember.ImageOptions.ImageIndex = 27;
			this.btnAddMember.ImageOptions.ImageList = this.imageCollection;
			this.btnAddMember.Location = new System.Drawing.Point(8, 29);
			this.btnAddMember.Name = "btnAddMember";
			this.btnAddMember.Size = new System.Drawing.Size(104, 23);
			this.btnAddMember.TabIndex = 0;
			this.btnAddMember.Text = "Add Member";
			this.btnAddMember.ToolTip = "Add a new member to this set";
			this.btnAddMember.Click += new System.EventHandler(this.btnAddMemberClick);
			// 
			// tpCopyrightUsage
			// 
			this.tpCopyrightUsage.Controls.Add(this.gridUsage);
			this.tpCopyrightUsage.Name = "tpCopyrightUsage";
			this.tpCopyrightUsage.Size = new System.Drawing.Size(739, 375);
			this.tpCopyrightUsage.Text = "Copyright Usage";
			// 
			// gridUsage
			// 
			this.gridUsage.DataMember = "Table";
			this.gridUsage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridUsage.Location = new System.Drawing.Point(0, 0);
			this.gridUsage.MainView = this.gridUsageView;
			this.gridUsage.Name = "gridUsage";
			this.gridUsage.Size = new System.Drawing.Size(739, 375);
			this.gridUsage.TabIndex = 0;
			this.gridUsage.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.gridUsageView});
			// 
			// gridUsageView
			// 
			this.gridUsageView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				this.colUsageListPos,
				this.colTHETEXT,
				this.colSINGLE,
				this.colPROJECTION,
				this.colPRINT,
				this.colARRANGE,
				this.colRECORDING});
			this.gridUsageView.GridControl = this.gridUsage;
			this.gridUsageView.Name = "gridUsageView";
			this.gridUsageView.OptionsCustomization.AllowColumnMoving = false;
			this.gridUsageView.OptionsCustomization.AllowColumnResizing = false;
			this.gridUsageView.OptionsCustomization.AllowFilter = false;
			this.gridUsageView.OptionsCustomization.AllowGroup = false;
			this.gridUsageView.OptionsCustomization.AllowSort = false;
			this.gridUsageView.OptionsMenu.EnableColumnMenu = false;
			this.gridUsageView.OptionsView.ColumnAutoWidth = false;
			this.gridUsageView.OptionsView.ShowGroupPanel = false;
			this.gridUsageView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
				new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colUsageListPos, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.gridUsageView.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.gridUsageViewRowUpdated);
			// 
			// colUsageListPos
			// 
			this.colUsageListPos.Caption = "ListPos";
			this.colUsageListPos.FieldName = "ListPos";
			this.colUsageListPos.Name = "colUsageListPos";
			// 
			// colTHETEXT
			// 
			this.colTHETEXT.Caption = "Title";
			this.colTHETEXT.FieldName = "TheText";
			this.colTHETEXT.Name = "colTHETEXT";
			this.colTHETEXT.OptionsColumn.AllowEdit = false;
			this.colTHETEXT.Visible = true;
			this.colTHETEXT.VisibleIndex = 0;
			this.colTHETEXT.Width = 230;
			// 
			// colSINGLE
			// 
			this.colSINGLE.AppearanceHeader.Options.UseTextOptions = true;
			this.colSINGLE.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colSINGLE.Caption = "Single";
			this.colSINGLE.FieldName = "Single";
			this.colSINGLE.Name = "colSINGLE";
			this.colSINGLE.Visible = true;
			this.colSINGLE.VisibleIndex = 1;
			// 
			// colPROJECTION
			// 
			this.colPROJECTION.AppearanceHeader.Options.UseTextOptions = true;
			this.colPROJECTION.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colPROJECTION.Caption = "Projection";
			this.colPROJECTION.FieldName = "Projection";
			this.colPROJECTION.Name = "colPROJECTION";
			this.colPROJECTION.Visible = true;
			this.colPROJECTION.VisibleIndex = 2;
			// 
			// colPRINT
			// 
			this.colPRINT.AppearanceHeader.Options.UseTextOptions = true;
			this.colPRINT.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colPRINT.Caption = "Print";
			this.colPRINT.FieldName = "Print";
			this.colPRINT.Name = "colPRINT";
			this.colPRINT.Visible = true;
			this.colPRINT.VisibleIndex = 3;
			// 
			// colARRANGE
			// 
			this.colARRANGE.AppearanceHeader.Options.UseTextOptions = true;
			this.colARRANGE.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colARRANGE.Caption = "Arrange";
			this.colARRANGE.FieldName = "Arrange";
			this.colARRANGE.Name = "colARRANGE";
			this.colARRANGE.Visible = true;
			this.colARRANGE.VisibleIndex = 4;
			// 
			// colRECORDING
			// 
			this.colRECORDING.AppearanceHeader.Options.UseTextOptions = true;
			this.colRECORDING.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colRECORDING.Caption = "Recording";
			this.colRECORDING.FieldName = "Recording";
			this.colRECORDING.Name = "colRECORDING";
			this.colRECORDING.Visible = true;
			this.colRECORDING.VisibleIndex = 5;
			// 
			// tpSetNotes
			// 
			this.tpSetNotes.Controls.Add(this.meSetNotes);
			this.tpSetNotes.Controls.Add(this.panelControl5);
			this.tpSetNotes.Name = "tpSetNotes";
			this.tpSetNotes.Size = new System.Drawing.Size(739, 375);
			this.tpSetNotes.Text = "Set Notes";
			// 
			// meSetNotes
			// 
			this.meSetNotes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.meSetNotes.Location = new System.Drawing.Point(0, 0);
			this.meSetNotes.Name = "meSetNotes";
			this.spellChecker.SetShowSpellCheckMenu(this.meSetNotes, true);
			this.meSetNotes.Size = new System.Drawing.Size(619, 375);
			this.spellChecker.SetSpellCheckerOptions(this.meSetNotes, optionsSpelling3);
			this.meSetNotes.TabIndex = 0;
			// 
			// panelControl5
			// 
			this.panelControl5.Controls.Add(this.btnSpellCheck);
			this.panelControl5.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelControl5.Location = new System.Drawing.Point(619, 0);
			this.panelControl5.Name = "panelControl5";
			this.panelControl5.Size = new System.Drawing.Size(120, 375);
			this.panelControl5.TabIndex = 1;
			// 
			// btnSpellCheck
			// 
			this.btnSpellCheck.ImageOptions.ImageIndex = 26;
			this.btnSpellCheck.ImageOptions.ImageList = this.imageCollection;
			this.btnSpellCheck.Location = new System.Drawing.Point(10, 14);
			this.btnSpellCheck.Name = "btnSpellCheck";
			this.btnSpellCheck.Size = new System.Drawing.Size(100, 23);
			this.btnSpellCheck.TabIndex = 0;
			this.btnSpellCheck.Text = "Spelling";
			this.btnSpellCheck.ToolTip = "Check the spelling of the notes";
			this.btnSpellCheck.Click += new System.EventHandler(this.btnSpellCheckClick);
			// 
			// bbSetList
			// 
			this.bbSetList.Caption = "Print &Set List";
			this.bbSetList.Id = 18;
			this.bbSetList.Name = "bbSetList";
			this.bbSetList.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbSetListItemClick);
			// 
			// bbSongsheet
			// 
			this.bbSongsheet.Caption = "Print Son&gsheet";
			this.bbSongsheet.Id = 19;
			this.bbSongsheet.Name = "bbSongsheet";
			this.bbSongsheet.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbSongsheetItemClick);
			// 
			// bbLeadSheets
			// 
			this.bbLeadSheets.Caption = "Print &Lead Sheets";
			this.bbLeadSheets.Id = 20;
			this.bbLeadSheets.Name = "bbLeadSheets";
			this.bbLeadSheets.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbLeadSheetsItemClick);
			// 
			// bbPrintOverhead
			// 
			this.bbPrintOverhead.Caption = "Print &Overheads";
			this.bbPrintOverhead.Id = 21;
			this.bbPrintOverhead.Name = "bbPrintOverhead";
			this.bbPrintOverhead.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbPrintOverheadItemClick);
			// 
			// spellChecker
			// 
			this.spellChecker.Culture = new System.Globalization.CultureInfo("en-US");
			this.spellChecker.ParentContainer = null;
			// 
			// bbDuplicate
			// 
			this.bbDuplicate.Caption = "&Duplicate this Set";
			this.bbDuplicate.Id = 27;
			this.bbDuplicate.Name = "bbDuplicate";
			this.bbDuplicate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbDuplicateItemClick);
			// 
			// SetManagerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(745, 511);
			this.Controls.Add(this.xtraTabControl1);
			this.Controls.Add(this.panelControl1);
			this.MinimumSize = new System.Drawing.Size(350, 520);
			this.Name = "SetManagerForm";
			this.Text = "Set Manager";
			this.Controls.SetChildIndex(this.panelControl1, 0);
			this.Controls.SetChildIndex(this.xtraTabControl1, 0);
			((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuPrint)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuTasks)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.teUpdated.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.teSetID.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceCountUsage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.meDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.leWorshipLeader.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.deDate.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.deDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
			this.xtraTabControl1.ResumeLayout(false);
			this.tpSetBuilder.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
			this.splitContainerControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridAllSongs)).EndInit();
			this.menuAllSongs.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridAllSongsView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridSetItems)).EndInit();
			this.menuSetItems.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridSetItemsView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ricbItemType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ricbKey)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ribeBackgroundMedia)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ribeFont)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
			this.panelControl3.ResumeLayout(false);
			this.tpWorshipTeam.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridSetMembers)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridSetMembersView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rileTeamMember)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ricbRole)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
			this.panelControl4.ResumeLayout(false);
			this.tpCopyrightUsage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridUsage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridUsageView)).EndInit();
			this.tpSetNotes.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.meSetNotes.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
			this.panelControl5.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
		private DevExpress.XtraTab.XtraTabPage tpSetBuilder;
		private DevExpress.XtraTab.XtraTabPage tpWorshipTeam;
		private DevExpress.XtraTab.XtraTabPage tpCopyrightUsage;
		private DevExpress.XtraTab.XtraTabPage tpSetNotes;
		private DevExpress.XtraEditors.DateEdit deDate;
		private DevExpress.XtraEditors.SplitContainerControl splitContainerControl;
		private DevExpress.XtraGrid.GridControl gridAllSongs;
		private DevExpress.XtraGrid.Views.Grid.GridView gridAllSongsView;
		private DevExpress.XtraGrid.GridControl gridSetItems;
		private DevExpress.XtraGrid.Views.Grid.GridView gridSetItemsView;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.CheckEdit ceCountUsage;
		private DevExpress.XtraEditors.MRUEdit meDescription;
		private DevExpress.XtraEditors.LookUpEdit leWorshipLeader;
		private DevExpress.XtraGrid.Columns.GridColumn colListPos;
		private DevExpress.XtraGrid.Columns.GridColumn colTitle;
		private DevExpress.XtraGrid.Columns.GridColumn colKey;
		private DevExpress.XtraGrid.Columns.GridColumn colBackground;
		private DevExpress.XtraGrid.Columns.GridColumn colFont;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private DevExpress.XtraEditors.PanelControl panelControl3;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribeBackgroundMedia;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribeFont;
		private DevExpress.XtraEditors.SimpleButton btnAddPowerPoint;
		private DevExpress.XtraEditors.SimpleButton btnAddText;
		private DevExpress.XtraEditors.SimpleButton btnAddSong;
		private DevExpress.XtraEditors.SimpleButton btnDeleteItem;
		private DevExpress.XtraEditors.SimpleButton btnMoveItemDown;
		private DevExpress.XtraEditors.SimpleButton btnMoveItemUp;
		private DevExpress.XtraGrid.GridControl gridSetMembers;
		private DevExpress.XtraGrid.Views.Grid.GridView gridSetMembersView;
		private DevExpress.XtraEditors.PanelControl panelControl4;
		private DevExpress.XtraGrid.Columns.GridColumn colMemListPos;
		private DevExpress.XtraGrid.Columns.GridColumn colMemberID;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit rileTeamMember;
		private DevExpress.XtraGrid.Columns.GridColumn colRole;
		private DevExpress.XtraEditors.SimpleButton btnAddTeam;
		private DevExpress.XtraEditors.SimpleButton btnDeleteMember;
		private DevExpress.XtraEditors.SimpleButton btnMoveMemberUp;
		private DevExpress.XtraEditors.SimpleButton btnMoveMemberDown;
		private DevExpress.XtraEditors.SimpleButton btnAddMember;
		private DevExpress.XtraGrid.GridControl gridUsage;
		private DevExpress.XtraGrid.Views.Grid.GridView gridUsageView;
		private DevExpress.XtraGrid.Columns.GridColumn colUsageListPos;
		private DevExpress.XtraGrid.Columns.GridColumn colTHETEXT;
		private DevExpress.XtraGrid.Columns.GridColumn colSINGLE;
		private DevExpress.XtraGrid.Columns.GridColumn colPROJECTION;
		private DevExpress.XtraGrid.Columns.GridColumn colPRINT;
		private DevExpress.XtraGrid.Columns.GridColumn colARRANGE;
		private DevExpress.XtraGrid.Columns.GridColumn colRECORDING;
		private DevExpress.XtraEditors.MemoEdit meSetNotes;
		private DevExpress.XtraEditors.PanelControl panelControl5;
		private DevExpress.XtraEditors.SimpleButton btnSpellCheck;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ricbKey;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private DevExpress.XtraGrid.Columns.GridColumn colItemType;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox ricbItemType;
		private System.Windows.Forms.ContextMenuStrip menuAllSongs;
		private System.Windows.Forms.ToolStripMenuItem miFilter;
		private System.Windows.Forms.ToolStripMenuItem miAllSongs;
		private System.Windows.Forms.ToolStripMenuItem miActiveSongs;
		private System.Windows.Forms.ToolStripMenuItem miInactiveSongs;
		private System.Windows.Forms.ToolStripMenuItem miViewSongManager;
		private System.Windows.Forms.ToolStripMenuItem miViewPresentationLyrics;
		private System.Windows.Forms.ContextMenuStrip menuSetItems;
		private System.Windows.Forms.ToolStripMenuItem miViewSongManager2;
		private System.Windows.Forms.ToolStripMenuItem miViewInPowerPoint;
		private System.Windows.Forms.ToolStripMenuItem miViewPresentationLyrics2;
		private System.Windows.Forms.ToolStripMenuItem miViewDisplayText;
		private System.Windows.Forms.ToolStripMenuItem miDisplayComments;
		private DevExpress.XtraEditors.SimpleButton btnAddVideo;
		private DevExpress.Utils.ImageCollection imageCollection2;
		private DevExpress.XtraBars.BarButtonItem bbSetList;
		private DevExpress.XtraBars.BarButtonItem bbSongsheet;
		private DevExpress.XtraBars.BarButtonItem bbLeadSheets;
		private DevExpress.XtraBars.BarButtonItem bbPrintOverhead;
		private DevExpress.XtraSpellChecker.SpellChecker spellChecker;
		private System.Windows.Forms.ToolStripMenuItem miResetColumns;
		private DevExpress.XtraEditors.TextEdit teSetID;
		private DevExpress.XtraEditors.TextEdit teUpdated;
		private DevExpress.XtraBars.BarButtonItem bbDuplicate;
		private DevExpress.XtraEditors.Repository.RepositoryItemMRUEdit ricbRole;
	}
}
