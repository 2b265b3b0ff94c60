namespace WA
{
	partial class PresentControlForm
	{
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PresentControlForm));
			this.treeList = new DevExpress.XtraTreeList.TreeList();
			this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.memoEdit = new DevExpress.XtraEditors.MemoEdit();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.btnClose = new DevExpress.XtraEditors.SimpleButton();
			this.btnHelp = new DevExpress.XtraEditors.SimpleButton();
			this.barManager = new DevExpress.XtraBars.BarManager(this.components);
			this.Toolbar = new DevExpress.XtraBars.Bar();
			this.bbPrevItem = new DevExpress.XtraBars.BarButtonItem();
			this.bbPrevSlide = new DevExpress.XtraBars.BarButtonItem();
			this.bbNextSlide = new DevExpress.XtraBars.BarButtonItem();
			this.bbNextItem = new DevExpress.XtraBars.BarButtonItem();
			this.bbCollapseTree = new DevExpress.XtraBars.BarButtonItem();
			this.bbExpandTree = new DevExpress.XtraBars.BarButtonItem();
			this.bbAddSong = new DevExpress.XtraBars.BarButtonItem();
			this.bbToggleLyrics = new DevExpress.XtraBars.BarButtonItem();
			this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
			this.bbVideoPlay = new DevExpress.XtraBars.BarButtonItem();
			this.bbVideoPause = new DevExpress.XtraBars.BarButtonItem();
			this.bbVideoStop = new DevExpress.XtraBars.BarButtonItem();
			this.bbAudioEnabled = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
			this.lblCurrentSong = new DevExpress.XtraEditors.LabelControl();
			this.lblCurrentSet = new DevExpress.XtraEditors.LabelControl();
			this.pictureEdit = new System.Windows.Forms.PictureBox();
			this.listBoxControl = new DevExpress.XtraEditors.ListBoxControl();
			((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.listBoxControl)).BeginInit();
			this.SuspendLayout();
			// 
			// treeList
			// 
			this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
			this.treeListColumn1});
			this.treeList.Location = new System.Drawing.Point(12, 58);
			this.treeList.Name = "treeList";
			this.treeList.OptionsBehavior.Editable = false;
			this.treeList.OptionsFind.ExpandNodesOnIncrementalSearch = true;
			this.treeList.OptionsView.ShowColumns = false;
			this.treeList.OptionsView.ShowHorzLines = false;
			this.treeList.OptionsView.ShowIndicator = false;
			this.treeList.Size = new System.Drawing.Size(300, 514);
			this.treeList.TabIndex = 0;
			this.treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeListFocusedNodeChanged);
			this.treeList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeListCustomDrawNodeCell);
			// 
			// treeListColumn1
			// 
			this.treeListColumn1.Caption = "treeListColumn1";
			this.treeListColumn1.FieldName = "treeListColumn1";
			this.treeListColumn1.Name = "treeListColumn1";
			this.treeListColumn1.Visible = true;
			this.treeListColumn1.VisibleIndex = 0;
			// 
			// memoEdit
			// 
			this.memoEdit.Location = new System.Drawing.Point(333, 58);
			this.memoEdit.Name = "memoEdit";
			this.memoEdit.Size = new System.Drawing.Size(300, 274);
			this.memoEdit.TabIndex = 2;
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.btnClose);
			this.panelControl1.Controls.Add(this.btnHelp);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControl1.Location = new System.Drawing.Point(0, 584);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(655, 42);
			this.panelControl1.TabIndex = 4;
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(464, 10);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnCloseClick);
			// 
			// btnHelp
			// 
			this.btnHelp.Location = new System.Drawing.Point(558, 10);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(75, 23);
			this.btnHelp.TabIndex = 0;
			this.btnHelp.Text = "Help";
			this.btnHelp.Click += new System.EventHandler(this.btnHelpClick);
			// 
			// barManager
			// 
			this.barManager.AllowCustomization = false;
			this.barManager.AllowQuickCustomization = false;
			this.barManager.AllowShowToolbarsPopup = false;
			this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
			this.Toolbar});
			this.barManager.DockControls.Add(this.barDockControlTop);
			this.barManager.DockControls.Add(this.barDockControlBottom);
			this.barManager.DockControls.Add(this.barDockControlLeft);
			this.barManager.DockControls.Add(this.barDockControlRight);
			this.barManager.Form = this;
			this.barManager.Images = this.imageCollection;
			this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
			this.bbPrevItem,
			this.bbPrevSlide,
			this.bbNextSlide,
			this.bbNextItem,
			this.bbCollapseTree,
			this.bbExpandTree,
			this.bbAddSong,
			this.bbToggleLyrics,
			this.barStaticItem1,
			this.bbVideoPlay,
			this.bbVideoPause,
			this.bbVideoStop,
			this.bbAudioEnabled});
			this.barManager.MaxItemId = 14;
			// 
			// Toolbar
			// 
			this.Toolbar.BarName = "Toolbar";
			this.Toolbar.DockCol = 0;
			this.Toolbar.DockRow = 0;
			this.Toolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.Toolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(this.bbPrevItem),
			new DevExpress.XtraBars.LinkPersistInfo(this.bbPrevSlide),
			new DevExpress.XtraBars.LinkPersistInfo(this.bbNextSlide),
			new DevExpress.XtraBars.LinkPersistInfo(this.bbNextItem),
			new DevExpress.XtraBars.LinkPersistInfo(this.bbCollapseTree, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.bbExpandTree),
			new DevExpress.XtraBars.LinkPersistInfo(this.bbAddSong),
			new DevExpress.XtraBars.LinkPersistInfo(this.bbToggleLyrics),
			new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem1, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.bbVideoPlay),
			new DevExpress.XtraBars.LinkPersistInfo(this.bbVideoPause),
			new DevExpress.XtraBars.LinkPersistInfo(this.bbVideoStop),
			new DevExpress.XtraBars.LinkPersistInfo(this.bbAudioEnabled, true)});
			this.Toolbar.OptionsBar.AllowQuickCustomization = false;
			this.Toolbar.OptionsBar.DisableCustomization = true;
			this.Toolbar.OptionsBar.DrawDragBorder = false;
			this.Toolbar.OptionsBar.UseWholeRow = true;
			this.Toolbar.Text = "Toolbar";
			// 
			// bbPrevItem
			// 
			this.bbPrevItem.Caption = "Prev Item";
			this.bbPrevItem.Hint = "Go to the previous item in set.";
			this.bbPrevItem.Id = 0;
			this.bbPrevItem.ImageOptions.ImageIndex = 8;
			this.bbPrevItem.Name = "bbPrevItem";
			toolTipTitleItem1.Text = "Previous Item";
			toolTipItem1.LeftIndent = 6;
			toolTipItem1.Text = "Go to the previous item in the set.";
			superToolTip1.Items.Add(toolTipTitleItem1);
			superToolTip1.Items.Add(toolTipItem1);
			this.bbPrevItem.SuperTip = superToolTip1;
			this.bbPrevItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbPrevItemItemClick);
			// 
			// bbPrevSlide
			// 
			this.bbPrevSlide.Caption = "Prev Slide";
			this.bbPrevSlide.Hint = "Go to the previous slide in current item.";
			this.bbPrevSlide.Id = 1;
			this.bbPrevSlide.ImageOptions.ImageIndex = 6;
			this.bbPrevSlide.Name = "bbPrevSlide";
			toolTipTitleItem2.Text = "Previous Slide";
			toolTipItem2.LeftIndent = 6;
			toolTipItem2.Text = "Go to the previous slide in the current item.";
			superToolTip2.Items.Add(toolTipTitleItem2);
			superToolTip2.Items.Add(toolTipItem2);
			this.bbPrevSlide.SuperTip = superToolTip2;
			this.bbPrevSlide.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbPrevSlideItemClick);
			// 
			// bbNextSlide
			// 
			this.bbNextSlide.Caption = "Next Slide";
			this.bbNextSlide.Hint = "Go to the next slide in the current item";
			this.bbNextSlide.Id = 2;
			this.bbNextSlide.ImageOptions.ImageIndex = 7;
			this.bbNextSlide.Name = "bbNextSlide";
			this.bbNextSlide.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbNextSlideItemClick);
			// 
			// bbNextItem
			// 
			this.bbNextItem.Caption = "Next Item";
			this.bbNextItem.Hint = "Go to the next item in the set.";
			this.bbNextItem.Id = 3;
			this.bbNextItem.ImageOptions.ImageIndex = 9;
			this.bbNextItem.Name = "bbNextItem";
			this.bbNextItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbNextItemItemClick);
			// 
			// bbCollapseTree
			// 
			this.bbCollapseTree.Caption = "Collapse";
			this.bbCollapseTree.Hint = "Collapse the list of items.";
			this.bbCollapseTree.Id = 4;
			this.bbCollapseTree.ImageOptions.ImageIndex = 10;
			this.bbCollapseTree.Name = "bbCollapseTree";
			this.bbCollapseTree.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbCollapseTreeItemClick);
			// 
			// bbExpandTree
			// 
			this.bbExpandTree.Caption = "Expand";
			this.bbExpandTree.Hint = "Expand the list of items.";
			this.bbExpandTree.Id = 5;
			this.bbExpandTree.ImageOptions.ImageIndex = 11;
			this.bbExpandTree.Name = "bbExpandTree";
			this.bbExpandTree.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbExpandTreeItemClick);
			// 
			// bbAddSong
			// 
			this.bbAddSong.Caption = "Add Song";
			this.bbAddSong.Hint = "Add a new song to the set.";
			this.bbAddSong.Id = 6;
			this.bbAddSong.ImageOptions.ImageIndex = 12;
			this.bbAddSong.Name = "bbAddSong";
			this.bbAddSong.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbAddSongItemClick);
			// 
			// bbToggleLyrics
			// 
			this.bbToggleLyrics.Caption = "Toggle Lyrics";
			this.bbToggleLyrics.Hint = "Toggle showing a blank screen (no lyrics).";
			this.bbToggleLyrics.Id = 7;
			this.bbToggleLyrics.ImageOptions.ImageIndex = 0;
			this.bbToggleLyrics.Name = "bbToggleLyrics";
			this.bbToggleLyrics.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbToggleLyricsItemClick);
			// 
			// barStaticItem1
			// 
			this.barStaticItem1.Caption = "Video";
			this.barStaticItem1.Id = 8;
			this.barStaticItem1.Name = "barStaticItem1";
			// 
			// bbVideoPlay
			// 
			this.bbVideoPlay.Caption = "Play";
			this.bbVideoPlay.Hint = "Play the current video.";
			this.bbVideoPlay.Id = 9;
			this.bbVideoPlay.ImageOptions.ImageIndex = 3;
			this.bbVideoPlay.Name = "bbVideoPlay";
			this.bbVideoPlay.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbVideoPlayItemClick);
			// 
			// bbVideoPause
			// 
			this.bbVideoPause.Caption = "Pause";
			this.bbVideoPause.Hint = "Pause the current video.";
			this.bbVideoPause.Id = 10;
			this.bbVideoPause.ImageOptions.ImageIndex = 2;
			this.bbVideoPause.Name = "bbVideoPause";
			this.bbVideoPause.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbVideoPauseItemClick);
			// 
			// bbVideoStop
			// 
			this.bbVideoStop.Caption = "Stop";
			this.bbVideoStop.Hint = "Stop the current video,";
			this.bbVideoStop.Id = 11;
			this.bbVideoStop.ImageOptions.ImageIndex = 4;
			this.bbVideoStop.Name = "bbVideoStop";
			this.bbVideoStop.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbVideoStopItemClick);
			// 
			// bbAudioEnabled
			// 
			this.bbAudioEnabled.Caption = "Audio Enabled";
			this.bbAudioEnabled.Id = 13;
			this.bbAudioEnabled.ImageOptions.ImageIndex = 13;
			this.bbAudioEnabled.Name = "bbAudioEnabled";
			this.bbAudioEnabled.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbAudioEnabledItemClick);
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.barDockControlTop.Manager = this.barManager;
			this.barDockControlTop.Size = new System.Drawing.Size(655, 30);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 626);
			this.barDockControlBottom.Manager = this.barManager;
			this.barDockControlBottom.Size = new System.Drawing.Size(655, 0);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 30);
			this.barDockControlLeft.Manager = this.barManager;
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 596);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(655, 30);
			this.barDockControlRight.Manager = this.barManager;
			this.barDockControlRight.Size = new System.Drawing.Size(0, 596);
			// 
			// imageCollection
			// 
			this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
			// 
			// lblCurrentSong
			// 
			this.lblCurrentSong.Location = new System.Drawing.Point(333, 39);
			this.lblCurrentSong.Name = "lblCurrentSong";
			this.lblCurrentSong.Size = new System.Drawing.Size(64, 13);
			this.lblCurrentSong.TabIndex = 5;
			this.lblCurrentSong.Text = "Current Song";
			// 
			// lblCurrentSet
			// 
			this.lblCurrentSet.Location = new System.Drawing.Point(12, 39);
			this.lblCurrentSet.Name = "lblCurrentSet";
			this.lblCurrentSet.Size = new System.Drawing.Size(56, 13);
			this.lblCurrentSet.TabIndex = 6;
			this.lblCurrentSet.Text = "Current Set";
			// 
			// pictureEdit
			// 
			this.pictureEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.pictureEdit.Location = new System.Drawing.Point(333, 347);
			this.pictureEdit.Name = "pictureEdit";
			this.pictureEdit.Size = new System.Drawing.Size(300, 225);
			this.pictureEdit.TabIndex = 7;
			this.pictureEdit.TabStop = false;
			// 
			// listBoxControl
			// 
			this.listBoxControl.Location = new System.Drawing.Point(333, 58);
			this.listBoxControl.Name = "listBoxControl";
			this.listBoxControl.Size = new System.Drawing.Size(310, 514);
			this.listBoxControl.TabIndex = 8;
			this.listBoxControl.Visible = false;
			this.listBoxControl.SelectedIndexChanged += new System.EventHandler(this.listBoxControlSelectedIndexChanged);
			this.listBoxControl.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.listBoxControlDrawItem);
			// 
			// PresentControlForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(655, 626);
			this.Controls.Add(this.pictureEdit);
			this.Controls.Add(this.lblCurrentSet);
			this.Controls.Add(this.lblCurrentSong);
			this.Controls.Add(this.panelControl1);
			this.Controls.Add(this.memoEdit);
			this.Controls.Add(this.treeList);
			this.Controls.Add(this.listBoxControl);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PresentControlForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Presentation Control Panel";
			((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.listBoxControl)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		public DevExpress.XtraTreeList.TreeList treeList;
		private DevExpress.XtraEditors.MemoEdit memoEdit;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.SimpleButton btnClose;
		private DevExpress.XtraEditors.SimpleButton btnHelp;
		private DevExpress.XtraBars.BarManager barManager;
		private DevExpress.XtraBars.Bar Toolbar;
		private DevExpress.XtraBars.BarButtonItem bbPrevItem;
		private DevExpress.XtraBars.BarButtonItem bbPrevSlide;
		private DevExpress.XtraBars.BarButtonItem bbNextSlide;
		private DevExpress.XtraBars.BarButtonItem bbNextItem;
		private DevExpress.XtraBars.BarButtonItem bbCollapseTree;
		private DevExpress.XtraBars.BarButtonItem bbExpandTree;
		private DevExpress.XtraBars.BarButtonItem bbAddSong;
		private DevExpress.XtraBars.BarButtonItem bbToggleLyrics;
		private DevExpress.XtraBars.BarStaticItem barStaticItem1;
		private DevExpress.XtraBars.BarButtonItem bbVideoPlay;
		private DevExpress.XtraBars.BarButtonItem bbVideoPause;
		private DevExpress.XtraBars.BarButtonItem bbVideoStop;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
		private DevExpress.XtraEditors.LabelControl lblCurrentSong;
		private DevExpress.XtraEditors.LabelControl lblCurrentSet;
		private DevExpress.Utils.ImageCollection imageCollection;
		private System.Windows.Forms.PictureBox pictureEdit;
		private DevExpress.XtraEditors.ListBoxControl listBoxControl;
		private DevExpress.XtraBars.BarButtonItem bbAudioEnabled;
	}
}
