namespace WA {
    partial class MediaPlayer2 {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MediaPlayer2));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.ToolBar = new DevExpress.XtraBars.Bar();
            this.bbAddList = new DevExpress.XtraBars.BarButtonItem();
            this.bbRemoveList = new DevExpress.XtraBars.BarButtonItem();
            this.bbRewind = new DevExpress.XtraBars.BarButtonItem();
            this.bbPlay = new DevExpress.XtraBars.BarButtonItem();
            this.bbPause = new DevExpress.XtraBars.BarButtonItem();
            this.bbStop = new DevExpress.XtraBars.BarButtonItem();
            this.bbForward = new DevExpress.XtraBars.BarButtonItem();
            this.StatusBar = new DevExpress.XtraBars.Bar();
            this.bsVideoName = new DevExpress.XtraBars.BarStaticItem();
            this.bsVideoLength = new DevExpress.XtraBars.BarStaticItem();
            this.bsRemaining = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.repositoryItemTrackBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemTrackBar();
            this.updateTimer = new System.Windows.Forms.Timer(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.btnMute = new DevExpress.XtraEditors.SimpleButton();
            this.tbVolume = new DevExpress.XtraEditors.TrackBarControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.btnMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.ceFullScreen = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.listBoxControl = new DevExpress.XtraEditors.ListBoxControl();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.radioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.tbPosition = new DevExpress.XtraEditors.TrackBarControl();
            this.rgVideoRenderer = new DevExpress.XtraEditors.RadioGroup();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbVolume.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceFullScreen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPosition.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgVideoRenderer.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.ToolBar,
            this.StatusBar});
            this.barManager.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            new DevExpress.XtraBars.BarManagerCategory("Built-in Menus", new System.Guid("b60b5250-0262-48e6-9cb0-dc3832ebc793")),
            new DevExpress.XtraBars.BarManagerCategory("Commands", new System.Guid("674119de-863d-4430-a1f8-762e3e38f41d"))});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Images = this.imageCollection;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbAddList,
            this.bbRemoveList,
            this.bbRewind,
            this.bbPlay,
            this.bbPause,
            this.bbStop,
            this.bbForward,
            this.bsVideoName,
            this.bsVideoLength,
            this.bsRemaining});
            this.barManager.MaxItemId = 39;
            this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTrackBar1});
            this.barManager.StatusBar = this.StatusBar;
            // 
            // ToolBar
            // 
            this.ToolBar.BarName = "ToolBar";
            this.ToolBar.DockCol = 0;
            this.ToolBar.DockRow = 0;
            this.ToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.ToolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbAddList),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbRemoveList),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, false, this.bbRewind, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPlay),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPause),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbStop),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, false, this.bbForward, false)});
            this.ToolBar.OptionsBar.AllowQuickCustomization = false;
            this.ToolBar.OptionsBar.DisableCustomization = true;
            this.ToolBar.OptionsBar.DrawDragBorder = false;
            this.ToolBar.OptionsBar.UseWholeRow = true;
            this.ToolBar.Text = "ToolBar";
            // 
            // bbAddList
            // 
            this.bbAddList.Caption = "Add";
            this.bbAddList.Hint = "Add a video file to the playlist.";
            this.bbAddList.Id = 25;
            this.bbAddList.ImageOptions.ImageIndex = 2;
            this.bbAddList.Name = "bbAddList";
            this.bbAddList.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbAddListItemClick);
            // 
            // bbRemoveList
            // 
            this.bbRemoveList.Caption = "Remove";
            this.bbRemoveList.Hint = "Remove the currently selected video from the playlist.";
            this.bbRemoveList.Id = 26;
            this.bbRemoveList.ImageOptions.ImageIndex = 7;
            this.bbRemoveList.Name = "bbRemoveList";
            this.bbRemoveList.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbRemoveListItemClick);
            // 
            // bbRewind
            // 
            this.bbRewind.Caption = "Rewind";
            this.bbRewind.Id = 27;
            this.bbRewind.ImageOptions.ImageIndex = 8;
            this.bbRewind.Name = "bbRewind";
            // 
            // bbPlay
            // 
            this.bbPlay.Caption = "Play";
            this.bbPlay.Hint = "Play the selected video.";
            this.bbPlay.Id = 28;
            this.bbPlay.ImageOptions.ImageIndex = 6;
            this.bbPlay.Name = "bbPlay";
            this.bbPlay.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbPlayItemClick);
            // 
            // bbPause
            // 
            this.bbPause.Caption = "Pause";
            this.bbPause.Hint = "Pause the current video.";
            this.bbPause.Id = 29;
            this.bbPause.ImageOptions.ImageIndex = 5;
            this.bbPause.Name = "bbPause";
            this.bbPause.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbPauseClick);
            // 
            // bbStop
            // 
            this.bbStop.Caption = "Stop";
            this.bbStop.Hint = "Stop the current video.";
            this.bbStop.Id = 30;
            this.bbStop.ImageOptions.ImageIndex = 9;
            this.bbStop.Name = "bbStop";
            this.bbStop.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbStopClick);
            // 
            // bbForward
            // 
            this.bbForward.Caption = "Fast Forward";
            this.bbForward.Id = 31;
            this.bbForward.ImageOptions.ImageIndex = 3;
            this.bbForward.Name = "bbForward";
            // 
            // StatusBar
            // 
            this.StatusBar.BarName = "StatusBar";
            this.StatusBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.StatusBar.DockCol = 0;
            this.StatusBar.DockRow = 0;
            this.StatusBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.StatusBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bsVideoName),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsVideoLength),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsRemaining)});
            this.StatusBar.OptionsBar.AllowQuickCustomization = false;
            this.StatusBar.OptionsBar.DisableCustomization = true;
            this.StatusBar.OptionsBar.DrawDragBorder = false;
            this.StatusBar.OptionsBar.UseWholeRow = true;
            this.StatusBar.Text = "StatusBar";
            // 
            // bsVideoName
            // 
            this.bsVideoName.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            this.bsVideoName.Caption = "Video Name";
            this.bsVideoName.Id = 34;
            this.bsVideoName.Name = "bsVideoName";
            this.bsVideoName.Size = new System.Drawing.Size(300, 0);
            this.bsVideoName.Width = 300;
            // 
            // bsVideoLength
            // 
            this.bsVideoLength.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            this.bsVideoLength.Caption = "Video Length";
            this.bsVideoLength.Id = 35;
            this.bsVideoLength.Name = "bsVideoLength";
            this.bsVideoLength.Size = new System.Drawing.Size(125, 0);
            this.bsVideoLength.Width = 125;
            // 
            // bsRemaining
            // 
            this.bsRemaining.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            this.bsRemaining.Caption = "Remaining";
            this.bsRemaining.Id = 37;
            this.bsRemaining.Name = "bsRemaining";
            this.bsRemaining.Size = new System.Drawing.Size(125, 0);
            this.bsRemaining.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bsRemaining.Width = 125;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new System.Drawing.Size(734, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 361);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(734, 25);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 330);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(734, 31);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 330);
            // 
            // imageCollection
            // 
            this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
            // 
            // repositoryItemTrackBar1
            // 
            this.repositoryItemTrackBar1.Maximum = 10000;
            this.repositoryItemTrackBar1.Name = "repositoryItemTrackBar1";
            this.repositoryItemTrackBar1.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // updateTimer
            // 
            this.updateTimer.Interval = 500;
            this.updateTimer.Tick += new System.EventHandler(this.updateTimerTick);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "speaker16.png");
            this.imageList.Images.SetKeyName(1, "mute16.png");
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = resources.GetString("openFileDialog.Filter");
            // 
            // btnMute
            // 
            this.btnMute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMute.ImageOptions.ImageIndex = 0;
            this.btnMute.ImageOptions.ImageList = this.imageList;
            this.btnMute.Location = new System.Drawing.Point(529, 254);
            this.btnMute.Name = "btnMute";
            this.btnMute.Size = new System.Drawing.Size(25, 23);
            this.btnMute.TabIndex = 19;
            this.btnMute.Click += new System.EventHandler(this.btnMuteClick);
            // 
            // tbVolume
            // 
            this.tbVolume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbVolume.EditValue = 20;
            this.tbVolume.Location = new System.Drawing.Point(558, 251);
            this.tbVolume.Name = "tbVolume";
            this.tbVolume.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tbVolume.Properties.Maximum = 100;
            this.tbVolume.Properties.Minimum = 20;
            this.tbVolume.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbVolume.Size = new System.Drawing.Size(125, 45);
            this.tbVolume.TabIndex = 17;
            this.tbVolume.ToolTip = "Control the volume of the video.";
            this.tbVolume.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Hand;
            this.tbVolume.ToolTipTitle = "Volume";
            this.tbVolume.Value = 20;
            this.tbVolume.EditValueChanged += new System.EventHandler(this.tbVolumeEditValueChanged);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(12, 218);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(144, 13);
            this.labelControl2.TabIndex = 14;
            this.labelControl2.Text = "When a video is completed....";
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoveDown.ImageOptions.ImageIndex = 0;
            this.btnMoveDown.ImageOptions.ImageList = this.imageCollection;
            this.btnMoveDown.Location = new System.Drawing.Point(689, 89);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(33, 23);
            this.btnMoveDown.TabIndex = 13;
            this.btnMoveDown.ToolTip = "Move the currently selected video down in the play list.";
            this.btnMoveDown.ToolTipTitle = "Move Down";
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDownClick);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoveUp.ImageOptions.ImageIndex = 1;
            this.btnMoveUp.ImageOptions.ImageList = this.imageCollection;
            this.btnMoveUp.Location = new System.Drawing.Point(689, 60);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(33, 23);
            this.btnMoveUp.TabIndex = 12;
            this.btnMoveUp.ToolTip = "Move the currently selected video up in the play list.";
            this.btnMoveUp.ToolTipTitle = "Move Up";
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUpClick);
            // 
            // ceFullScreen
            // 
            this.ceFullScreen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ceFullScreen.Location = new System.Drawing.Point(575, 215);
            this.ceFullScreen.Name = "ceFullScreen";
            this.ceFullScreen.Properties.Caption = "Display full screen";
            this.ceFullScreen.Size = new System.Drawing.Size(108, 19);
            toolTipItem1.Text = "Display the video full screen.";
            superToolTip1.Items.Add(toolTipItem1);
            this.ceFullScreen.SuperTip = superToolTip1;
            this.ceFullScreen.TabIndex = 16;
            this.ceFullScreen.CheckedChanged += new System.EventHandler(this.ceFullScreenCheckedChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 41);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(39, 13);
            this.labelControl1.TabIndex = 10;
            this.labelControl1.Text = "Play List";
            // 
            // listBoxControl
            // 
            this.listBoxControl.AllowDrop = true;
            this.listBoxControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxControl.Cursor = System.Windows.Forms.Cursors.Default;
            this.listBoxControl.Location = new System.Drawing.Point(12, 60);
            this.listBoxControl.Name = "listBoxControl";
            this.listBoxControl.Size = new System.Drawing.Size(671, 140);
            this.listBoxControl.TabIndex = 11;
            this.listBoxControl.SelectedIndexChanged += new System.EventHandler(this.listBoxControlSelectedIndexChanged);
            this.listBoxControl.DragDrop += new System.Windows.Forms.DragEventHandler(this.HandleDragDrop);
            this.listBoxControl.DragEnter += new System.Windows.Forms.DragEventHandler(this.HandleDragEnter);
            this.listBoxControl.DragOver += new System.Windows.Forms.DragEventHandler(this.HandleDragOver);
            this.listBoxControl.DragLeave += new System.EventHandler(this.HandleDragLeave);
            this.listBoxControl.DoubleClick += new System.EventHandler(this.listBoxControlDoubleClick);
            // 
            // bar1
            // 
            this.bar1.BarName = "ToolBar";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbAddList),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbRemoveList),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, false, this.bbRewind, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPlay),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPause),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbStop),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, false, this.bbForward, false)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "ToolBar";
            // 
            // radioGroup
            // 
            this.radioGroup.Location = new System.Drawing.Point(12, 233);
            this.radioGroup.Name = "radioGroup";
            this.radioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Do nothing"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Repeat"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Go to next video in play list")});
            this.radioGroup.Size = new System.Drawing.Size(185, 63);
            this.radioGroup.TabIndex = 15;
            this.radioGroup.ToolTip = "Select the action to take when a video reaches its end.";
            // 
            // tbPosition
            // 
            this.tbPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPosition.EditValue = null;
            this.tbPosition.Location = new System.Drawing.Point(12, 318);
            this.tbPosition.Name = "tbPosition";
            this.tbPosition.Properties.AutoSize = false;
            this.tbPosition.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbPosition.Properties.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbPositionMouseDown);
            this.tbPosition.Properties.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbPositionMouseUp);
            this.tbPosition.Size = new System.Drawing.Size(710, 30);
            this.tbPosition.TabIndex = 18;
            this.tbPosition.ToolTip = "View or change the current location within the video.";
            this.tbPosition.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Hand;
            this.tbPosition.ToolTipTitle = "Progress";
            // 
            // rgVideoRenderer
            // 
            this.rgVideoRenderer.Location = new System.Drawing.Point(250, 233);
            this.rgVideoRenderer.Name = "rgVideoRenderer";
            this.rgVideoRenderer.Properties.Columns = 1;
            this.rgVideoRenderer.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "VRM7"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "VRM9"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "EVR"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "None")});
            this.rgVideoRenderer.Size = new System.Drawing.Size(149, 79);
            this.rgVideoRenderer.TabIndex = 20;
            this.rgVideoRenderer.Visible = false;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(250, 218);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(74, 13);
            this.labelControl3.TabIndex = 21;
            this.labelControl3.Text = "Video Renderer";
            this.labelControl3.Visible = false;
            // 
            // MediaPlayer2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(734, 386);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.rgVideoRenderer);
            this.Controls.Add(this.btnMute);
            this.Controls.Add(this.tbVolume);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.btnMoveDown);
            this.Controls.Add(this.btnMoveUp);
            this.Controls.Add(this.ceFullScreen);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.listBoxControl);
            this.Controls.Add(this.radioGroup);
            this.Controls.Add(this.tbPosition);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MediaPlayer2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Simple Media Player";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbVolume.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceFullScreen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPosition.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgVideoRenderer.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar ToolBar;
        private DevExpress.XtraBars.BarButtonItem bbAddList;
        private DevExpress.XtraBars.BarButtonItem bbRemoveList;
        private DevExpress.XtraBars.BarButtonItem bbRewind;
        private DevExpress.XtraBars.BarButtonItem bbPlay;
        private DevExpress.XtraBars.BarButtonItem bbPause;
        private DevExpress.XtraBars.BarButtonItem bbStop;
        private DevExpress.XtraBars.BarButtonItem bbForward;
        private DevExpress.XtraBars.Bar StatusBar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.Utils.ImageCollection imageCollection;
        private DevExpress.XtraEditors.Repository.RepositoryItemTrackBar repositoryItemTrackBar1;
        private System.Windows.Forms.Timer updateTimer;
        private System.Windows.Forms.ImageList imageList;
        private DevExpress.XtraBars.BarStaticItem bsVideoName;
        private DevExpress.XtraBars.BarStaticItem bsVideoLength;
        private DevExpress.XtraBars.BarStaticItem bsRemaining;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private DevExpress.XtraEditors.SimpleButton btnMute;
        private DevExpress.XtraEditors.TrackBarControl tbVolume;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SimpleButton btnMoveDown;
        private DevExpress.XtraEditors.SimpleButton btnMoveUp;
        private DevExpress.XtraEditors.CheckEdit ceFullScreen;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ListBoxControl listBoxControl;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraEditors.RadioGroup radioGroup;
        private DevExpress.XtraEditors.TrackBarControl tbPosition;
        private DevExpress.XtraEditors.RadioGroup rgVideoRenderer;
        private DevExpress.XtraEditors.LabelControl labelControl3;
    }
}
