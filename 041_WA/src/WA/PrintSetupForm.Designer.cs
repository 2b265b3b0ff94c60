using System.Windows.Forms;

namespace WA
{
    partial class PrintSetupForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tpOverheads = new DevExpress.XtraTab.XtraTabPage();
            this.gcOverFonts = new DevExpress.XtraEditors.GroupControl();
            this.beOverCopy = new DevExpress.XtraEditors.ButtonEdit();
            this.beOverLyrics = new DevExpress.XtraEditors.ButtonEdit();
            this.beOverTitle = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.ceOverLeftJustifyTitle = new DevExpress.XtraEditors.CheckEdit();
            this.ceOverAuthorOnTop = new DevExpress.XtraEditors.CheckEdit();
            this.ceOverDividerLines = new DevExpress.XtraEditors.CheckEdit();
            this.ceOverCenterLyrics = new DevExpress.XtraEditors.CheckEdit();
            this.ceOverIncludeNumbers = new DevExpress.XtraEditors.CheckEdit();
            this.ceOverTitleInCaps = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.rgOverOrientation = new DevExpress.XtraEditors.RadioGroup();
            this.gcOverMargins = new DevExpress.XtraEditors.GroupControl();
            this.teOverBMargin = new DevExpress.XtraEditors.TextEdit();
            this.teOverTMargin = new DevExpress.XtraEditors.TextEdit();
            this.teOverRMargin = new DevExpress.XtraEditors.TextEdit();
            this.teOverLMargin = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.tpLeadSheets = new DevExpress.XtraTab.XtraTabPage();
            this.teLeadColumns = new DevExpress.XtraEditors.TextEdit();
            this.teLeadGutter = new DevExpress.XtraEditors.TextEdit();
            this.labelControl71 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl72 = new DevExpress.XtraEditors.LabelControl();
            this.ceLeadIncludeChordCharts = new DevExpress.XtraEditors.CheckEdit();
            this.ceLeadIncludeComments = new DevExpress.XtraEditors.CheckEdit();
            this.ceLeadIncludeRoadmap = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.beLeadCopy = new DevExpress.XtraEditors.ButtonEdit();
            this.beLeadLyrics = new DevExpress.XtraEditors.ButtonEdit();
            this.beLeadChords = new DevExpress.XtraEditors.ButtonEdit();
            this.beLeadTitle = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl64 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.ceLeadLeftJustifyTitle = new DevExpress.XtraEditors.CheckEdit();
            this.ceLeadAuthorOnTop = new DevExpress.XtraEditors.CheckEdit();
            this.ceLeadDividerLines = new DevExpress.XtraEditors.CheckEdit();
            this.ceLeadIncludeNumbers = new DevExpress.XtraEditors.CheckEdit();
            this.ceLeadIncludeSongNotes = new DevExpress.XtraEditors.CheckEdit();
            this.ceLeadTitleInCaps = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.rgLeadOrientation = new DevExpress.XtraEditors.RadioGroup();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.teLeadBMargin = new DevExpress.XtraEditors.TextEdit();
            this.teLeadTMargin = new DevExpress.XtraEditors.TextEdit();
            this.teLeadRMargin = new DevExpress.XtraEditors.TextEdit();
            this.teLeadLMargin = new DevExpress.XtraEditors.TextEdit();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.tpSetLists = new DevExpress.XtraTab.XtraTabPage();
            this.teSetCopiesPage = new DevExpress.XtraEditors.TextEdit();
            this.labelControl57 = new DevExpress.XtraEditors.LabelControl();
            this.ceSetIncludeNotes = new DevExpress.XtraEditors.CheckEdit();
            this.ceSetPrintColumnHeaders = new DevExpress.XtraEditors.CheckEdit();
            this.ceSetIncludeComments = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.beSetComments = new DevExpress.XtraEditors.ButtonEdit();
            this.beSetSongItems = new DevExpress.XtraEditors.ButtonEdit();
            this.beSetNonSongItems = new DevExpress.XtraEditors.ButtonEdit();
            this.beSetHeader = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl65 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl66 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl67 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl68 = new DevExpress.XtraEditors.LabelControl();
            this.ceSetIncludeNumbers = new DevExpress.XtraEditors.CheckEdit();
            this.ceSetIncludeKey = new DevExpress.XtraEditors.CheckEdit();
            this.ceSetIncludeTime = new DevExpress.XtraEditors.CheckEdit();
            this.ceSetIncludeRoadmap = new DevExpress.XtraEditors.CheckEdit();
            this.ceSetIncludeMembers = new DevExpress.XtraEditors.CheckEdit();
            this.ceSetIncludeLeader = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.rgSetOrientation = new DevExpress.XtraEditors.RadioGroup();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.teSetBMargin = new DevExpress.XtraEditors.TextEdit();
            this.teSetTMargin = new DevExpress.XtraEditors.TextEdit();
            this.teSetRMargin = new DevExpress.XtraEditors.TextEdit();
            this.teSetLMargin = new DevExpress.XtraEditors.TextEdit();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl23 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.tpSongSheets = new DevExpress.XtraTab.XtraTabPage();
            this.labelControl70 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl69 = new DevExpress.XtraEditors.LabelControl();
            this.teSongSColumns = new DevExpress.XtraEditors.TextEdit();
            this.teSongSGutter = new DevExpress.XtraEditors.TextEdit();
            this.labelControl40 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.rgSongSTakeLyricsFrom = new DevExpress.XtraEditors.RadioGroup();
            this.rgSongSSortOrder = new DevExpress.XtraEditors.RadioGroup();
            this.ceSongSIncludeMarkers = new DevExpress.XtraEditors.CheckEdit();
            this.ceSongSOneSongColumn = new DevExpress.XtraEditors.CheckEdit();
            this.ceSongSIncludeComments = new DevExpress.XtraEditors.CheckEdit();
            this.ceSongSIncludeRoadmap = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
            this.beSongSFooter = new DevExpress.XtraEditors.ButtonEdit();
            this.beSongSCopy = new DevExpress.XtraEditors.ButtonEdit();
            this.beSongSLyrics = new DevExpress.XtraEditors.ButtonEdit();
            this.beSongSChords = new DevExpress.XtraEditors.ButtonEdit();
            this.beSongSTitle = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl28 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl33 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl34 = new DevExpress.XtraEditors.LabelControl();
            this.ceSongSKeepTogetherPage = new DevExpress.XtraEditors.CheckEdit();
            this.ceSongSStaggerMargins = new DevExpress.XtraEditors.CheckEdit();
            this.ceSongSIncludeChords = new DevExpress.XtraEditors.CheckEdit();
            this.ceSongSIncludeNumbers = new DevExpress.XtraEditors.CheckEdit();
            this.ceSongSExcludeTitles = new DevExpress.XtraEditors.CheckEdit();
            this.ceSongSKeepTogetherColumn = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl35 = new DevExpress.XtraEditors.LabelControl();
            this.rgSongSOrientation = new DevExpress.XtraEditors.RadioGroup();
            this.groupControl6 = new DevExpress.XtraEditors.GroupControl();
            this.teSongSBMargin = new DevExpress.XtraEditors.TextEdit();
            this.teSongSTMargin = new DevExpress.XtraEditors.TextEdit();
            this.teSongSRMargin = new DevExpress.XtraEditors.TextEdit();
            this.teSongSLMargin = new DevExpress.XtraEditors.TextEdit();
            this.labelControl36 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl37 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl38 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl39 = new DevExpress.XtraEditors.LabelControl();
            this.tpSongReports = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl7 = new DevExpress.XtraEditors.GroupControl();
            this.beSongRCaption = new DevExpress.XtraEditors.ButtonEdit();
            this.beSongRItems = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl41 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl42 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl43 = new DevExpress.XtraEditors.LabelControl();
            this.rgSongROrientation = new DevExpress.XtraEditors.RadioGroup();
            this.groupControl8 = new DevExpress.XtraEditors.GroupControl();
            this.teSongRBMargin = new DevExpress.XtraEditors.TextEdit();
            this.teSongRTMargin = new DevExpress.XtraEditors.TextEdit();
            this.teSongRRMargin = new DevExpress.XtraEditors.TextEdit();
            this.teSongRLMargin = new DevExpress.XtraEditors.TextEdit();
            this.labelControl44 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl45 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl46 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl47 = new DevExpress.XtraEditors.LabelControl();
            this.tpTeamReports = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl9 = new DevExpress.XtraEditors.GroupControl();
            this.beTeamItems = new DevExpress.XtraEditors.ButtonEdit();
            this.beTeamCaption = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl49 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl50 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl51 = new DevExpress.XtraEditors.LabelControl();
            this.rgTeamOrientation = new DevExpress.XtraEditors.RadioGroup();
            this.groupControl10 = new DevExpress.XtraEditors.GroupControl();
            this.teTeamBMargin = new DevExpress.XtraEditors.TextEdit();
            this.teTeamTMargin = new DevExpress.XtraEditors.TextEdit();
            this.teTeamRMargin = new DevExpress.XtraEditors.TextEdit();
            this.teTeamLMargin = new DevExpress.XtraEditors.TextEdit();
            this.labelControl52 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl53 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl54 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl55 = new DevExpress.XtraEditors.LabelControl();
            this.tpCCLIReports = new DevExpress.XtraTab.XtraTabPage();
            this.labelControl56 = new DevExpress.XtraEditors.LabelControl();
            this.deCCLIEndDate = new DevExpress.XtraEditors.DateEdit();
            this.deCCLIBeginDate = new DevExpress.XtraEditors.DateEdit();
            this.labelControl48 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl11 = new DevExpress.XtraEditors.GroupControl();
            this.beCCLIItems = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl58 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl59 = new DevExpress.XtraEditors.LabelControl();
            this.rgCCLIOrientation = new DevExpress.XtraEditors.RadioGroup();
            this.gcCCLIMargins = new DevExpress.XtraEditors.GroupControl();
            this.teCCLIBMargin = new DevExpress.XtraEditors.TextEdit();
            this.teCCLITMargin = new DevExpress.XtraEditors.TextEdit();
            this.teCCLIRMargin = new DevExpress.XtraEditors.TextEdit();
            this.teCCLILMargin = new DevExpress.XtraEditors.TextEdit();
            this.labelControl60 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl61 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl62 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl63 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnHelp = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl25 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit18 = new DevExpress.XtraEditors.TextEdit();
            this.textEdit19 = new DevExpress.XtraEditors.TextEdit();
            this.textEdit20 = new DevExpress.XtraEditors.TextEdit();
            this.textEdit21 = new DevExpress.XtraEditors.TextEdit();
            this.textEdit22 = new DevExpress.XtraEditors.TextEdit();
            this.textEdit23 = new DevExpress.XtraEditors.TextEdit();
            this.textEdit24 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl29 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl30 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl31 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl32 = new DevExpress.XtraEditors.LabelControl();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tpOverheads.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcOverFonts)).BeginInit();
            this.gcOverFonts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beOverCopy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beOverLyrics.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beOverTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOverLeftJustifyTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOverAuthorOnTop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOverDividerLines.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOverCenterLyrics.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOverIncludeNumbers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOverTitleInCaps.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgOverOrientation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOverMargins)).BeginInit();
            this.gcOverMargins.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teOverBMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teOverTMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teOverRMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teOverLMargin.Properties)).BeginInit();
            this.tpLeadSheets.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teLeadColumns.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teLeadGutter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLeadIncludeChordCharts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLeadIncludeComments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLeadIncludeRoadmap.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beLeadCopy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beLeadLyrics.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beLeadChords.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beLeadTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLeadLeftJustifyTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLeadAuthorOnTop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLeadDividerLines.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLeadIncludeNumbers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLeadIncludeSongNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLeadTitleInCaps.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgLeadOrientation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teLeadBMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teLeadTMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teLeadRMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teLeadLMargin.Properties)).BeginInit();
            this.tpSetLists.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teSetCopiesPage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSetIncludeNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSetPrintColumnHeaders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSetIncludeComments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beSetComments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beSetSongItems.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beSetNonSongItems.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beSetHeader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSetIncludeNumbers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSetIncludeKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSetIncludeTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSetIncludeRoadmap.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSetIncludeMembers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSetIncludeLeader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSetOrientation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teSetBMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSetTMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSetRMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSetLMargin.Properties)).BeginInit();
            this.tpSongSheets.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teSongSColumns.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSongSGutter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSongSTakeLyricsFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSongSSortOrder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSIncludeMarkers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSOneSongColumn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSIncludeComments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSIncludeRoadmap.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
            this.groupControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beSongSFooter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beSongSCopy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beSongSLyrics.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beSongSChords.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beSongSTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSKeepTogetherPage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSStaggerMargins.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSIncludeChords.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSIncludeNumbers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSExcludeTitles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSKeepTogetherColumn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSongSOrientation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl6)).BeginInit();
            this.groupControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teSongSBMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSongSTMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSongSRMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSongSLMargin.Properties)).BeginInit();
            this.tpSongReports.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl7)).BeginInit();
            this.groupControl7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beSongRCaption.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beSongRItems.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSongROrientation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl8)).BeginInit();
            this.groupControl8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teSongRBMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSongRTMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSongRRMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSongRLMargin.Properties)).BeginInit();
            this.tpTeamReports.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl9)).BeginInit();
            this.groupControl9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beTeamItems.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beTeamCaption.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgTeamOrientation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl10)).BeginInit();
            this.groupControl10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teTeamBMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTeamTMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTeamRMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTeamLMargin.Properties)).BeginInit();
            this.tpCCLIReports.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deCCLIEndDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deCCLIEndDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deCCLIBeginDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deCCLIBeginDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl11)).BeginInit();
            this.groupControl11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beCCLIItems.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgCCLIOrientation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcCCLIMargins)).BeginInit();
            this.gcCCLIMargins.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teCCLIBMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teCCLITMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teCCLIRMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teCCLILMargin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit18.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit19.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit20.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit21.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit22.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit23.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit24.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tpOverheads;
            this.tabControl.Size = new System.Drawing.Size(635, 354);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tpOverheads,
            this.tpLeadSheets,
            this.tpSetLists,
            this.tpSongSheets,
            this.tpSongReports,
            this.tpTeamReports,
            this.tpCCLIReports});
            this.tabControl.SelectedPageChanging += new DevExpress.XtraTab.TabPageChangingEventHandler(this.tabControl_SelectedPageChanging);
            // 
            // tpOverheads
            // 
            this.tpOverheads.Controls.Add(this.gcOverFonts);
            this.tpOverheads.Controls.Add(this.ceOverLeftJustifyTitle);
            this.tpOverheads.Controls.Add(this.ceOverAuthorOnTop);
            this.tpOverheads.Controls.Add(this.ceOverDividerLines);
            this.tpOverheads.Controls.Add(this.ceOverCenterLyrics);
            this.tpOverheads.Controls.Add(this.ceOverIncludeNumbers);
            this.tpOverheads.Controls.Add(this.ceOverTitleInCaps);
            this.tpOverheads.Controls.Add(this.labelControl5);
            this.tpOverheads.Controls.Add(this.rgOverOrientation);
            this.tpOverheads.Controls.Add(this.gcOverMargins);
            this.tpOverheads.Name = "tpOverheads";
            this.tpOverheads.Size = new System.Drawing.Size(629, 326);
            this.tpOverheads.Text = "Overheads";
            // 
            // gcOverFonts
            // 
            this.gcOverFonts.Controls.Add(this.beOverCopy);
            this.gcOverFonts.Controls.Add(this.beOverLyrics);
            this.gcOverFonts.Controls.Add(this.beOverTitle);
            this.gcOverFonts.Controls.Add(this.labelControl8);
            this.gcOverFonts.Controls.Add(this.labelControl7);
            this.gcOverFonts.Controls.Add(this.labelControl6);
            this.gcOverFonts.Location = new System.Drawing.Point(136, 20);
            this.gcOverFonts.Name = "gcOverFonts";
            this.gcOverFonts.Size = new System.Drawing.Size(290, 145);
            this.gcOverFonts.TabIndex = 3;
            this.gcOverFonts.Text = "Fonts";
            // 
            // beOverCopy
            // 
            this.beOverCopy.Location = new System.Drawing.Point(110, 96);
            this.beOverCopy.Name = "beOverCopy";
            this.beOverCopy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beOverCopy.Size = new System.Drawing.Size(170, 20);
            this.beOverCopy.TabIndex = 5;
            // 
            // beOverLyrics
            // 
            this.beOverLyrics.Location = new System.Drawing.Point(110, 66);
            this.beOverLyrics.Name = "beOverLyrics";
            this.beOverLyrics.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beOverLyrics.Size = new System.Drawing.Size(170, 20);
            this.beOverLyrics.TabIndex = 3;
            // 
            // beOverTitle
            // 
            this.beOverTitle.Location = new System.Drawing.Point(110, 36);
            this.beOverTitle.Name = "beOverTitle";
            this.beOverTitle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beOverTitle.Size = new System.Drawing.Size(170, 20);
            this.beOverTitle.TabIndex = 1;
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(8, 99);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(84, 13);
            this.labelControl8.TabIndex = 4;
            this.labelControl8.Text = "Author/Copyright";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(8, 69);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(27, 13);
            this.labelControl7.TabIndex = 2;
            this.labelControl7.Text = "Lyrics";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(8, 39);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(20, 13);
            this.labelControl6.TabIndex = 0;
            this.labelControl6.Text = "Title";
            // 
            // ceOverLeftJustifyTitle
            // 
            this.ceOverLeftJustifyTitle.Location = new System.Drawing.Point(438, 65);
            this.ceOverLeftJustifyTitle.Name = "ceOverLeftJustifyTitle";
            this.ceOverLeftJustifyTitle.Properties.Caption = "Left justify title";
            this.ceOverLeftJustifyTitle.Size = new System.Drawing.Size(177, 19);
            this.ceOverLeftJustifyTitle.TabIndex = 5;
            // 
            // ceOverAuthorOnTop
            // 
            this.ceOverAuthorOnTop.Location = new System.Drawing.Point(438, 95);
            this.ceOverAuthorOnTop.Name = "ceOverAuthorOnTop";
            this.ceOverAuthorOnTop.Properties.Caption = "Author on top";
            this.ceOverAuthorOnTop.Size = new System.Drawing.Size(177, 19);
            this.ceOverAuthorOnTop.TabIndex = 6;
            // 
            // ceOverDividerLines
            // 
            this.ceOverDividerLines.Location = new System.Drawing.Point(438, 125);
            this.ceOverDividerLines.Name = "ceOverDividerLines";
            this.ceOverDividerLines.Properties.Caption = "Divider lines";
            this.ceOverDividerLines.Size = new System.Drawing.Size(177, 19);
            this.ceOverDividerLines.TabIndex = 7;
            // 
            // ceOverCenterLyrics
            // 
            this.ceOverCenterLyrics.Location = new System.Drawing.Point(438, 155);
            this.ceOverCenterLyrics.Name = "ceOverCenterLyrics";
            this.ceOverCenterLyrics.Properties.Caption = "Center lyrics";
            this.ceOverCenterLyrics.Size = new System.Drawing.Size(177, 19);
            this.ceOverCenterLyrics.TabIndex = 8;
            // 
            // ceOverIncludeNumbers
            // 
            this.ceOverIncludeNumbers.Location = new System.Drawing.Point(438, 185);
            this.ceOverIncludeNumbers.Name = "ceOverIncludeNumbers";
            this.ceOverIncludeNumbers.Properties.Caption = "Include song numbers";
            this.ceOverIncludeNumbers.Size = new System.Drawing.Size(177, 19);
            this.ceOverIncludeNumbers.TabIndex = 9;
            // 
            // ceOverTitleInCaps
            // 
            this.ceOverTitleInCaps.Location = new System.Drawing.Point(438, 35);
            this.ceOverTitleInCaps.Name = "ceOverTitleInCaps";
            this.ceOverTitleInCaps.Properties.Caption = "Title in caps";
            this.ceOverTitleInCaps.Size = new System.Drawing.Size(177, 19);
            this.ceOverTitleInCaps.TabIndex = 4;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(8, 177);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(54, 13);
            this.labelControl5.TabIndex = 1;
            this.labelControl5.Text = "Orientation";
            //
            // rgOverOrientation
            // 
            this.rgOverOrientation.Location = new System.Drawing.Point(8, 196);
            this.rgOverOrientation.Name = "rgOverOrientation";
            this.rgOverOrientation.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Portrait"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Landscape")});
            this.rgOverOrientation.Size = new System.Drawing.Size(121, 54);
            this.rgOverOrientation.TabIndex = 2;
            // 
            // gcOverMargins
            // 
            this.gcOverMargins.Controls.Add(this.teOverBMargin);
            this.gcOverMargins.Controls.Add(this.teOverTMargin);
            this.gcOverMargins.Controls.Add(this.teOverRMargin);
            this.gcOverMargins.Controls.Add(this.teOverLMargin);
            this.gcOverMargins.Controls.Add(this.labelControl4);
            this.gcOverMargins.Controls.Add(this.labelControl3);
            this.gcOverMargins.Controls.Add(this.labelControl2);
            this.gcOverMargins.Controls.Add(this.labelControl1);
            this.gcOverMargins.Location = new System.Drawing.Point(8, 20);
            this.gcOverMargins.Name = "gcOverMargins";
            this.gcOverMargins.Size = new System.Drawing.Size(121, 145);
            this.gcOverMargins.TabIndex = 0;
            this.gcOverMargins.Text = "&Margins";
            // 
            // teOverBMargin
            // 
            this.teOverBMargin.Location = new System.Drawing.Point(62, 107);
            this.teOverBMargin.Name = "teOverBMargin";
            this.teOverBMargin.Size = new System.Drawing.Size(45, 20);
            this.teOverBMargin.TabIndex = 7;
            // 
            // teOverTMargin
            // 
            this.teOverTMargin.Location = new System.Drawing.Point(62, 81);
            this.teOverTMargin.Name = "teOverTMargin";
            this.teOverTMargin.Size = new System.Drawing.Size(45, 20);
            this.teOverTMargin.TabIndex = 5;
            // 
            // teOverRMargin
            // 
            this.teOverRMargin.Location = new System.Drawing.Point(62, 55);
            this.teOverRMargin.Name = "teOverRMargin";
            this.teOverRMargin.Size = new System.Drawing.Size(45, 20);
            this.teOverRMargin.TabIndex = 3;
            // 
            // teOverLMargin
            // 
            this.teOverLMargin.Location = new System.Drawing.Point(62, 29);
            this.teOverLMargin.Name = "teOverLMargin";
            this.teOverLMargin.Size = new System.Drawing.Size(45, 20);
            this.teOverLMargin.TabIndex = 1;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(11, 110);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(34, 13);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "Bottom";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(11, 84);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(18, 13);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "Top";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(11, 58);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(25, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Right";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(11, 32);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(19, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Left";
            // 
            // tpLeadSheets
            // 
            this.tpLeadSheets.Controls.Add(this.teLeadColumns);
            this.tpLeadSheets.Controls.Add(this.teLeadGutter);
            this.tpLeadSheets.Controls.Add(this.labelControl71);
            this.tpLeadSheets.Controls.Add(this.labelControl72);
            this.tpLeadSheets.Controls.Add(this.ceLeadIncludeChordCharts);
            this.tpLeadSheets.Controls.Add(this.ceLeadIncludeComments);
            this.tpLeadSheets.Controls.Add(this.ceLeadIncludeRoadmap);
            this.tpLeadSheets.Controls.Add(this.groupControl1);
            this.tpLeadSheets.Controls.Add(this.ceLeadLeftJustifyTitle);
            this.tpLeadSheets.Controls.Add(this.ceLeadAuthorOnTop);
            this.tpLeadSheets.Controls.Add(this.ceLeadDividerLines);
            this.tpLeadSheets.Controls.Add(this.ceLeadIncludeNumbers);
            this.tpLeadSheets.Controls.Add(this.ceLeadIncludeSongNotes);
            this.tpLeadSheets.Controls.Add(this.ceLeadTitleInCaps);
            this.tpLeadSheets.Controls.Add(this.labelControl12);
            this.tpLeadSheets.Controls.Add(this.rgLeadOrientation);
            this.tpLeadSheets.Controls.Add(this.groupControl2);
            this.tpLeadSheets.Name = "tpLeadSheets";
            this.tpLeadSheets.Size = new System.Drawing.Size(629, 326);
            this.tpLeadSheets.Text = "Lead Sheets";
            // 
            // teLeadColumns
            // 
            this.teLeadColumns.Location = new System.Drawing.Point(207, 193);
            this.teLeadColumns.Name = "teLeadColumns";
            this.teLeadColumns.Size = new System.Drawing.Size(54, 20);
            this.teLeadColumns.TabIndex = 7;
            // 
            // teLeadGutter
            // 
            this.teLeadGutter.Location = new System.Drawing.Point(207, 219);
            this.teLeadGutter.Name = "teLeadGutter";
            this.teLeadGutter.Size = new System.Drawing.Size(54, 20);
            this.teLeadGutter.TabIndex = 5;
            this.teLeadGutter.Visible = false;
            // 
            // labelControl71
            // 
            this.labelControl71.Location = new System.Drawing.Point(147, 196);
            this.labelControl71.Name = "labelControl71";
            this.labelControl71.Size = new System.Drawing.Size(40, 13);
            this.labelControl71.TabIndex = 6;
            this.labelControl71.Text = "Columns";
            // 
            // labelControl72
            // 
            this.labelControl72.Location = new System.Drawing.Point(147, 222);
            this.labelControl72.Name = "labelControl72";
            this.labelControl72.Size = new System.Drawing.Size(31, 13);
            this.labelControl72.TabIndex = 4;
            this.labelControl72.Text = "Gutter";
            this.labelControl72.Visible = false;
            // 
            // ceLeadIncludeChordCharts
            // 
            this.ceLeadIncludeChordCharts.Location = new System.Drawing.Point(438, 209);
            this.ceLeadIncludeChordCharts.Name = "ceLeadIncludeChordCharts";
            this.ceLeadIncludeChordCharts.Properties.Caption = "Include chord charts";
            this.ceLeadIncludeChordCharts.Size = new System.Drawing.Size(177, 19);
            this.ceLeadIncludeChordCharts.TabIndex = 14;
            // 
            // ceLeadIncludeComments
            // 
            this.ceLeadIncludeComments.Location = new System.Drawing.Point(438, 238);
            this.ceLeadIncludeComments.Name = "ceLeadIncludeComments";
            this.ceLeadIncludeComments.Properties.Caption = "Include comments";
            this.ceLeadIncludeComments.Size = new System.Drawing.Size(177, 19);
            this.ceLeadIncludeComments.TabIndex = 15;
            // 
            // ceLeadIncludeRoadmap
            // 
            this.ceLeadIncludeRoadmap.Location = new System.Drawing.Point(438, 267);
            this.ceLeadIncludeRoadmap.Name = "ceLeadIncludeRoadmap";
            this.ceLeadIncludeRoadmap.Properties.Caption = "Include roadmap";
            this.ceLeadIncludeRoadmap.Size = new System.Drawing.Size(177, 19);
            this.ceLeadIncludeRoadmap.TabIndex = 16;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.beLeadCopy);
            this.groupControl1.Controls.Add(this.beLeadLyrics);
            this.groupControl1.Controls.Add(this.beLeadChords);
            this.groupControl1.Controls.Add(this.beLeadTitle);
            this.groupControl1.Controls.Add(this.labelControl64);
            this.groupControl1.Controls.Add(this.labelControl9);
            this.groupControl1.Controls.Add(this.labelControl10);
            this.groupControl1.Controls.Add(this.labelControl11);
            this.groupControl1.Location = new System.Drawing.Point(136, 20);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(290, 145);
            this.groupControl1.TabIndex = 3;
            this.groupControl1.Text = "Fonts";
            // 
            // beLeadCopy
            // 
            this.beLeadCopy.Location = new System.Drawing.Point(110, 118);
            this.beLeadCopy.Name = "beLeadCopy";
            this.beLeadCopy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beLeadCopy.Size = new System.Drawing.Size(170, 20);
            this.beLeadCopy.TabIndex = 7;
            // 
            // beLeadLyrics
            // 
            this.beLeadLyrics.Location = new System.Drawing.Point(110, 58);
            this.beLeadLyrics.Name = "beLeadLyrics";
            this.beLeadLyrics.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beLeadLyrics.Size = new System.Drawing.Size(170, 20);
            this.beLeadLyrics.TabIndex = 3;
            // 
            // beLeadChords
            // 
            this.beLeadChords.Location = new System.Drawing.Point(110, 88);
            this.beLeadChords.Name = "beLeadChords";
            this.beLeadChords.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beLeadChords.Size = new System.Drawing.Size(170, 20);
            this.beLeadChords.TabIndex = 5;
            // 
            // beLeadTitle
            // 
            this.beLeadTitle.Location = new System.Drawing.Point(110, 28);
            this.beLeadTitle.Name = "beLeadTitle";
            this.beLeadTitle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beLeadTitle.Size = new System.Drawing.Size(170, 20);
            this.beLeadTitle.TabIndex = 1;
            // 
            // labelControl64
            // 
            this.labelControl64.Location = new System.Drawing.Point(8, 121);
            this.labelControl64.Name = "labelControl64";
            this.labelControl64.Size = new System.Drawing.Size(84, 13);
            this.labelControl64.TabIndex = 6;
            this.labelControl64.Text = "Author/Copyright";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(8, 91);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(34, 13);
            this.labelControl9.TabIndex = 4;
            this.labelControl9.Text = "Chords";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(8, 61);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(27, 13);
            this.labelControl10.TabIndex = 2;
            this.labelControl10.Text = "Lyrics";
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(8, 31);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(20, 13);
            this.labelControl11.TabIndex = 0;
            this.labelControl11.Text = "Title";
            // 
            // ceLeadLeftJustifyTitle
            // 
            this.ceLeadLeftJustifyTitle.Location = new System.Drawing.Point(438, 64);
            this.ceLeadLeftJustifyTitle.Name = "ceLeadLeftJustifyTitle";
            this.ceLeadLeftJustifyTitle.Properties.Caption = "Left justify title";
            this.ceLeadLeftJustifyTitle.Size = new System.Drawing.Size(177, 19);
            this.ceLeadLeftJustifyTitle.TabIndex = 9;
            // 
            // ceLeadAuthorOnTop
            // 
            this.ceLeadAuthorOnTop.Location = new System.Drawing.Point(438, 93);
            this.ceLeadAuthorOnTop.Name = "ceLeadAuthorOnTop";
            this.ceLeadAuthorOnTop.Properties.Caption = "Author on top";
            this.ceLeadAuthorOnTop.Size = new System.Drawing.Size(177, 19);
            this.ceLeadAuthorOnTop.TabIndex = 10;
            // 
            // ceLeadDividerLines
            // 
            this.ceLeadDividerLines.Location = new System.Drawing.Point(438, 122);
            this.ceLeadDividerLines.Name = "ceLeadDividerLines";
            this.ceLeadDividerLines.Properties.Caption = "Divider lines";
            this.ceLeadDividerLines.Size = new System.Drawing.Size(177, 19);
            this.ceLeadDividerLines.TabIndex = 11;
            // 
            // ceLeadIncludeNumbers
            // 
            this.ceLeadIncludeNumbers.Location = new System.Drawing.Point(438, 151);
            this.ceLeadIncludeNumbers.Name = "ceLeadIncludeNumbers";
            this.ceLeadIncludeNumbers.Properties.Caption = "Include song numbers";
            this.ceLeadIncludeNumbers.Size = new System.Drawing.Size(177, 19);
            this.ceLeadIncludeNumbers.TabIndex = 12;
            // 
            // ceLeadIncludeSongNotes
            // 
            this.ceLeadIncludeSongNotes.Location = new System.Drawing.Point(438, 180);
            this.ceLeadIncludeSongNotes.Name = "ceLeadIncludeSongNotes";
            this.ceLeadIncludeSongNotes.Properties.Caption = "Include song notes";
            this.ceLeadIncludeSongNotes.Size = new System.Drawing.Size(177, 19);
            this.ceLeadIncludeSongNotes.TabIndex = 13;
            // 
            // ceLeadTitleInCaps
            // 
            this.ceLeadTitleInCaps.Location = new System.Drawing.Point(438, 35);
            this.ceLeadTitleInCaps.Name = "ceLeadTitleInCaps";
            this.ceLeadTitleInCaps.Properties.Caption = "Title in caps";
            this.ceLeadTitleInCaps.Size = new System.Drawing.Size(177, 19);
            this.ceLeadTitleInCaps.TabIndex = 8;
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(8, 177);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(54, 13);
            this.labelControl12.TabIndex = 1;
            this.labelControl12.Text = "Orientation";
            // 
            // rgLeadOrientation
            // 
            this.rgLeadOrientation.Location = new System.Drawing.Point(8, 196);
            this.rgLeadOrientation.Name = "rgLeadOrientation";
            this.rgLeadOrientation.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Portrait"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Landscape")});
            this.rgLeadOrientation.Size = new System.Drawing.Size(121, 54);
            this.rgLeadOrientation.TabIndex = 2;
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.teLeadBMargin);
            this.groupControl2.Controls.Add(this.teLeadTMargin);
            this.groupControl2.Controls.Add(this.teLeadRMargin);
            this.groupControl2.Controls.Add(this.teLeadLMargin);
            this.groupControl2.Controls.Add(this.labelControl13);
            this.groupControl2.Controls.Add(this.labelControl14);
            this.groupControl2.Controls.Add(this.labelControl15);
            this.groupControl2.Controls.Add(this.labelControl16);
            this.groupControl2.Location = new System.Drawing.Point(8, 20);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(121, 145);
            this.groupControl2.TabIndex = 0;
            this.groupControl2.Text = "&Margins";
            // 
            // teLeadBMargin
            // 
            this.teLeadBMargin.Location = new System.Drawing.Point(62, 107);
            this.teLeadBMargin.Name = "teLeadBMargin";
            this.teLeadBMargin.Size = new System.Drawing.Size(45, 20);
            this.teLeadBMargin.TabIndex = 7;
            // 
            // teLeadTMargin
            // 
            this.teLeadTMargin.Location = new System.Drawing.Point(62, 81);
            this.teLeadTMargin.Name = "teLeadTMargin";
            this.teLeadTMargin.Size = new System.Drawing.Size(45, 20);
            this.teLeadTMargin.TabIndex = 5;
            // 
            // teLeadRMargin
            // 
            this.teLeadRMargin.Location = new System.Drawing.Point(62, 55);
            this.teLeadRMargin.Name = "teLeadRMargin";
            this.teLeadRMargin.Size = new System.Drawing.Size(45, 20);
            this.teLeadRMargin.TabIndex = 3;
            // 
            // teLeadLMargin
            // 
            this.teLeadLMargin.Location = new System.Drawing.Point(62, 29);
            this.teLeadLMargin.Name = "teLeadLMargin";
            this.teLeadLMargin.Size = new System.Drawing.Size(45, 20);
            this.teLeadLMargin.TabIndex = 1;
            // 
            // labelControl13
            // 
            this.labelControl13.Location = new System.Drawing.Point(11, 110);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(34, 13);
            this.labelControl13.TabIndex = 6;
            this.labelControl13.Text = "Bottom";
            // 
            // labelControl14
            // 
            this.labelControl14.Location = new System.Drawing.Point(11, 84);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(18, 13);
            this.labelControl14.TabIndex = 4;
            this.labelControl14.Text = "Top";
            // 
            // labelControl15
            // 
            this.labelControl15.Location = new System.Drawing.Point(11, 58);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(25, 13);
            this.labelControl15.TabIndex = 2;
            this.labelControl15.Text = "Right";
            // 
            // labelControl16
            // 
            this.labelControl16.Location = new System.Drawing.Point(11, 32);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(19, 13);
            this.labelControl16.TabIndex = 0;
            this.labelControl16.Text = "Left";
            // 
            // tpSetLists
            // 
            this.tpSetLists.Controls.Add(this.teSetCopiesPage);
            this.tpSetLists.Controls.Add(this.labelControl57);
            this.tpSetLists.Controls.Add(this.ceSetIncludeNotes);
            this.tpSetLists.Controls.Add(this.ceSetPrintColumnHeaders);
            this.tpSetLists.Controls.Add(this.ceSetIncludeComments);
            this.tpSetLists.Controls.Add(this.groupControl3);
            this.tpSetLists.Controls.Add(this.ceSetIncludeNumbers);
            this.tpSetLists.Controls.Add(this.ceSetIncludeKey);
            this.tpSetLists.Controls.Add(this.ceSetIncludeTime);
            this.tpSetLists.Controls.Add(this.ceSetIncludeRoadmap);
            this.tpSetLists.Controls.Add(this.ceSetIncludeMembers);
            this.tpSetLists.Controls.Add(this.ceSetIncludeLeader);
            this.tpSetLists.Controls.Add(this.labelControl20);
            this.tpSetLists.Controls.Add(this.rgSetOrientation);
            this.tpSetLists.Controls.Add(this.groupControl4);
            this.tpSetLists.Name = "tpSetLists";
            this.tpSetLists.Size = new System.Drawing.Size(629, 326);
            this.tpSetLists.Text = "Set Lists";
            // 
            // teSetCopiesPage
            // 
            this.teSetCopiesPage.Location = new System.Drawing.Point(535, 33);
            this.teSetCopiesPage.Name = "teSetCopiesPage";
            this.teSetCopiesPage.Size = new System.Drawing.Size(63, 20);
            this.teSetCopiesPage.TabIndex = 5;
            // 
            // labelControl57
            // 
            this.labelControl57.Location = new System.Drawing.Point(438, 36);
            this.labelControl57.Name = "labelControl57";
            this.labelControl57.Size = new System.Drawing.Size(78, 13);
            this.labelControl57.TabIndex = 4;
            this.labelControl57.Text = "Copies per page";
            // 
            // ceSetIncludeNotes
            // 
            this.ceSetIncludeNotes.Location = new System.Drawing.Point(434, 223);
            this.ceSetIncludeNotes.Name = "ceSetIncludeNotes";
            this.ceSetIncludeNotes.Properties.Caption = "Include notes";
            this.ceSetIncludeNotes.Size = new System.Drawing.Size(177, 19);
            this.ceSetIncludeNotes.TabIndex = 12;
            // 
            // ceSetPrintColumnHeaders
            // 
            this.ceSetPrintColumnHeaders.Location = new System.Drawing.Point(434, 249);
            this.ceSetPrintColumnHeaders.Name = "ceSetPrintColumnHeaders";
            this.ceSetPrintColumnHeaders.Properties.Caption = "Print column headers";
            this.ceSetPrintColumnHeaders.Size = new System.Drawing.Size(177, 19);
            this.ceSetPrintColumnHeaders.TabIndex = 13;
            // 
            // ceSetIncludeComments
            // 
            this.ceSetIncludeComments.Location = new System.Drawing.Point(434, 275);
            this.ceSetIncludeComments.Name = "ceSetIncludeComments";
            this.ceSetIncludeComments.Properties.Caption = "Include item comments";
            this.ceSetIncludeComments.Size = new System.Drawing.Size(177, 19);
            this.ceSetIncludeComments.TabIndex = 14;
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.beSetComments);
            this.groupControl3.Controls.Add(this.beSetSongItems);
            this.groupControl3.Controls.Add(this.beSetNonSongItems);
            this.groupControl3.Controls.Add(this.beSetHeader);
            this.groupControl3.Controls.Add(this.labelControl65);
            this.groupControl3.Controls.Add(this.labelControl66);
            this.groupControl3.Controls.Add(this.labelControl67);
            this.groupControl3.Controls.Add(this.labelControl68);
            this.groupControl3.Location = new System.Drawing.Point(136, 20);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Size = new System.Drawing.Size(290, 145);
            this.groupControl3.TabIndex = 3;
            this.groupControl3.Text = "Fonts";
            // 
            // beSetComments
            // 
            this.beSetComments.Location = new System.Drawing.Point(110, 118);
            this.beSetComments.Name = "beSetComments";
            this.beSetComments.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beSetComments.Size = new System.Drawing.Size(170, 20);
            this.beSetComments.TabIndex = 7;
            // 
            // beSetSongItems
            // 
            this.beSetSongItems.Location = new System.Drawing.Point(110, 58);
            this.beSetSongItems.Name = "beSetSongItems";
            this.beSetSongItems.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beSetSongItems.Size = new System.Drawing.Size(170, 20);
            this.beSetSongItems.TabIndex = 3;
            // 
            // beSetNonSongItems
            // 
            this.beSetNonSongItems.Location = new System.Drawing.Point(110, 88);
            this.beSetNonSongItems.Name = "beSetNonSongItems";
            this.beSetNonSongItems.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beSetNonSongItems.Size = new System.Drawing.Size(170, 20);
            this.beSetNonSongItems.TabIndex = 5;
            // 
            // beSetHeader
            // 
            this.beSetHeader.Location = new System.Drawing.Point(110, 28);
            this.beSetHeader.Name = "beSetHeader";
            this.beSetHeader.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beSetHeader.Size = new System.Drawing.Size(170, 20);
            this.beSetHeader.TabIndex = 1;
            // 
            // labelControl65
            // 
            this.labelControl65.Location = new System.Drawing.Point(8, 121);
            this.labelControl65.Name = "labelControl65";
            this.labelControl65.Size = new System.Drawing.Size(82, 13);
            this.labelControl65.TabIndex = 6;
            this.labelControl65.Text = "Comments/Notes";
            // 
            // labelControl66
            // 
            this.labelControl66.Location = new System.Drawing.Point(8, 91);
            this.labelControl66.Name = "labelControl66";
            this.labelControl66.Size = new System.Drawing.Size(74, 13);
            this.labelControl66.TabIndex = 4;
            this.labelControl66.Text = "Non-song items";
            // 
            // labelControl67
            // 
            this.labelControl67.Location = new System.Drawing.Point(8, 61);
            this.labelControl67.Name = "labelControl67";
            this.labelControl67.Size = new System.Drawing.Size(54, 13);
            this.labelControl67.TabIndex = 2;
            this.labelControl67.Text = "Song Items";
            // 
            // labelControl68
            // 
            this.labelControl68.Location = new System.Drawing.Point(8, 31);
            this.labelControl68.Name = "labelControl68";
            this.labelControl68.Size = new System.Drawing.Size(35, 13);
            this.labelControl68.TabIndex = 0;
            this.labelControl68.Text = "Header";
            // 
            // ceSetIncludeNumbers
            // 
            this.ceSetIncludeNumbers.Location = new System.Drawing.Point(434, 93);
            this.ceSetIncludeNumbers.Name = "ceSetIncludeNumbers";
            this.ceSetIncludeNumbers.Properties.Caption = "Include song numbers";
            this.ceSetIncludeNumbers.Size = new System.Drawing.Size(177, 19);
            this.ceSetIncludeNumbers.TabIndex = 7;
            // 
            // ceSetIncludeKey
            // 
            this.ceSetIncludeKey.Location = new System.Drawing.Point(434, 119);
            this.ceSetIncludeKey.Name = "ceSetIncludeKey";
            this.ceSetIncludeKey.Properties.Caption = "Include key";
            this.ceSetIncludeKey.Size = new System.Drawing.Size(177, 19);
            this.ceSetIncludeKey.TabIndex = 8;
            // 
            // ceSetIncludeTime
            // 
            this.ceSetIncludeTime.Location = new System.Drawing.Point(434, 145);
            this.ceSetIncludeTime.Name = "ceSetIncludeTime";
            this.ceSetIncludeTime.Properties.Caption = "Include time signature";
            this.ceSetIncludeTime.Size = new System.Drawing.Size(177, 19);
            this.ceSetIncludeTime.TabIndex = 9;
            // 
            // ceSetIncludeRoadmap
            // 
            this.ceSetIncludeRoadmap.Location = new System.Drawing.Point(434, 171);
            this.ceSetIncludeRoadmap.Name = "ceSetIncludeRoadmap";
            this.ceSetIncludeRoadmap.Properties.Caption = "Include presenttion roadmap";
            this.ceSetIncludeRoadmap.Size = new System.Drawing.Size(177, 19);
            this.ceSetIncludeRoadmap.TabIndex = 10;
            // 
            // ceSetIncludeMembers
            // 
            this.ceSetIncludeMembers.Location = new System.Drawing.Point(434, 197);
            this.ceSetIncludeMembers.Name = "ceSetIncludeMembers";
            this.ceSetIncludeMembers.Properties.Caption = "Include worship team";
            this.ceSetIncludeMembers.Size = new System.Drawing.Size(177, 19);
            this.ceSetIncludeMembers.TabIndex = 11;
            // 
            // ceSetIncludeLeader
            // 
            this.ceSetIncludeLeader.Location = new System.Drawing.Point(434, 67);
            this.ceSetIncludeLeader.Name = "ceSetIncludeLeader";
            this.ceSetIncludeLeader.Properties.Caption = "Include leader";
            this.ceSetIncludeLeader.Size = new System.Drawing.Size(177, 19);
            this.ceSetIncludeLeader.TabIndex = 6;
            // 
            // labelControl20
            // 
            this.labelControl20.Location = new System.Drawing.Point(8, 177);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(54, 13);
            this.labelControl20.TabIndex = 1;
            this.labelControl20.Text = "Orientation";
            // 
            // rgSetOrientation
            // 
            this.rgSetOrientation.Location = new System.Drawing.Point(8, 196);
            this.rgSetOrientation.Name = "rgSetOrientation";
            this.rgSetOrientation.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Portrait"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Landscape")});
            this.rgSetOrientation.Size = new System.Drawing.Size(121, 54);
            this.rgSetOrientation.TabIndex = 2;
            // 
            // groupControl4
            // 
            this.groupControl4.Controls.Add(this.teSetBMargin);
            this.groupControl4.Controls.Add(this.teSetTMargin);
            this.groupControl4.Controls.Add(this.teSetRMargin);
            this.groupControl4.Controls.Add(this.teSetLMargin);
            this.groupControl4.Controls.Add(this.labelControl21);
            this.groupControl4.Controls.Add(this.labelControl22);
            this.groupControl4.Controls.Add(this.labelControl23);
            this.groupControl4.Controls.Add(this.labelControl24);
            this.groupControl4.Location = new System.Drawing.Point(8, 20);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(121, 145);
            this.groupControl4.TabIndex = 0;
            this.groupControl4.Text = "&Margins";
            // 
            // teSetBMargin
            // 
            this.teSetBMargin.Location = new System.Drawing.Point(62, 107);
            this.teSetBMargin.Name = "teSetBMargin";
            this.teSetBMargin.Size = new System.Drawing.Size(45, 20);
            this.teSetBMargin.TabIndex = 7;
            // 
            // teSetTMargin
            // 
            this.teSetTMargin.Location = new System.Drawing.Point(62, 81);
            this.teSetTMargin.Name = "teSetTMargin";
            this.teSetTMargin.Size = new System.Drawing.Size(45, 20);
            this.teSetTMargin.TabIndex = 5;
            // 
            // teSetRMargin
            // 
            this.teSetRMargin.Location = new System.Drawing.Point(62, 55);
            this.teSetRMargin.Name = "teSetRMargin";
            this.teSetRMargin.Size = new System.Drawing.Size(45, 20);
            this.teSetRMargin.TabIndex = 3;
            // 
            // teSetLMargin
            // 
            this.teSetLMargin.Location = new System.Drawing.Point(62, 29);
            this.teSetLMargin.Name = "teSetLMargin";
            this.teSetLMargin.Size = new System.Drawing.Size(45, 20);
            this.teSetLMargin.TabIndex = 1;
            // 
            // labelControl21
            // 
            this.labelControl21.Location = new System.Drawing.Point(11, 110);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(34, 13);
            this.labelControl21.TabIndex = 6;
            this.labelControl21.Text = "Bottom";
            // 
            // labelControl22
            // 
            this.labelControl22.Location = new System.Drawing.Point(11, 84);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(18, 13);
            this.labelControl22.TabIndex = 4;
            this.labelControl22.Text = "Top";
            // 
            // labelControl23
            // 
            this.labelControl23.Location = new System.Drawing.Point(11, 58);
            this.labelControl23.Name = "labelControl23";
            this.labelControl23.Size = new System.Drawing.Size(25, 13);
            this.labelControl23.TabIndex = 2;
            this.labelControl23.Text = "Right";
            // 
            // labelControl24
            // 
            this.labelControl24.Location = new System.Drawing.Point(11, 32);
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Size = new System.Drawing.Size(19, 13);
            this.labelControl24.TabIndex = 0;
            this.labelControl24.Text = "Left";
            // 
            // tpSongSheets
            // 
            this.tpSongSheets.Controls.Add(this.labelControl70);
            this.tpSongSheets.Controls.Add(this.labelControl69);
            this.tpSongSheets.Controls.Add(this.teSongSColumns);
            this.tpSongSheets.Controls.Add(this.teSongSGutter);
            this.tpSongSheets.Controls.Add(this.labelControl40);
            this.tpSongSheets.Controls.Add(this.labelControl19);
            this.tpSongSheets.Controls.Add(this.rgSongSTakeLyricsFrom);
            this.tpSongSheets.Controls.Add(this.rgSongSSortOrder);
            this.tpSongSheets.Controls.Add(this.ceSongSIncludeMarkers);
            this.tpSongSheets.Controls.Add(this.ceSongSOneSongColumn);
            this.tpSongSheets.Controls.Add(this.ceSongSIncludeComments);
            this.tpSongSheets.Controls.Add(this.ceSongSIncludeRoadmap);
            this.tpSongSheets.Controls.Add(this.groupControl5);
            this.tpSongSheets.Controls.Add(this.ceSongSKeepTogetherPage);
            this.tpSongSheets.Controls.Add(this.ceSongSStaggerMargins);
            this.tpSongSheets.Controls.Add(this.ceSongSIncludeChords);
            this.tpSongSheets.Controls.Add(this.ceSongSIncludeNumbers);
            this.tpSongSheets.Controls.Add(this.ceSongSExcludeTitles);
            this.tpSongSheets.Controls.Add(this.ceSongSKeepTogetherColumn);
            this.tpSongSheets.Controls.Add(this.labelControl35);
            this.tpSongSheets.Controls.Add(this.rgSongSOrientation);
            this.tpSongSheets.Controls.Add(this.groupControl6);
            this.tpSongSheets.Name = "tpSongSheets";
            this.tpSongSheets.Size = new System.Drawing.Size(629, 326);
            this.tpSongSheets.Text = "Song Sheets";
            // 
            // labelControl70
            // 
            this.labelControl70.Location = new System.Drawing.Point(254, 234);
            this.labelControl70.Name = "labelControl70";
            this.labelControl70.Size = new System.Drawing.Size(75, 13);
            this.labelControl70.TabIndex = 11;
            this.labelControl70.Text = "Take lyrics from";
            // 
            // labelControl69
            // 
            this.labelControl69.Location = new System.Drawing.Point(254, 171);
            this.labelControl69.Name = "labelControl69";
            this.labelControl69.Size = new System.Drawing.Size(98, 13);
            this.labelControl69.TabIndex = 8;
            this.labelControl69.Text = "Songbook sort order";
            // 
            // teSongSColumns
            // 
            this.teSongSColumns.Location = new System.Drawing.Point(190, 187);
            this.teSongSColumns.Name = "teSongSColumns";
            this.teSongSColumns.Size = new System.Drawing.Size(54, 20);
            this.teSongSColumns.TabIndex = 7;
            // 
            // teSongSGutter
            // 
            this.teSongSGutter.Location = new System.Drawing.Point(190, 213);
            this.teSongSGutter.Name = "teSongSGutter";
            this.teSongSGutter.Size = new System.Drawing.Size(54, 20);
            this.teSongSGutter.TabIndex = 5;
            this.teSongSGutter.Visible = false;
            // 
            // labelControl40
            // 
            this.labelControl40.Location = new System.Drawing.Point(135, 190);
            this.labelControl40.Name = "labelControl40";
            this.labelControl40.Size = new System.Drawing.Size(40, 13);
            this.labelControl40.TabIndex = 6;
            this.labelControl40.Text = "Columns";
            // 
            // labelControl19
            // 
            this.labelControl19.Location = new System.Drawing.Point(136, 216);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(31, 13);
            this.labelControl19.TabIndex = 4;
            this.labelControl19.Text = "Gutter";
            this.labelControl19.Visible = false;
            // 
            // rgSongSTakeLyricsFrom
            // 
            this.rgSongSTakeLyricsFrom.Location = new System.Drawing.Point(254, 249);
            this.rgSongSTakeLyricsFrom.Name = "rgSongSTakeLyricsFrom";
            this.rgSongSTakeLyricsFrom.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Lyrics/Chords"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Presentation")});
            this.rgSongSTakeLyricsFrom.Size = new System.Drawing.Size(172, 43);
            this.rgSongSTakeLyricsFrom.TabIndex = 12;
            // 
            // rgSongSSortOrder
            // 
            this.rgSongSSortOrder.Location = new System.Drawing.Point(254, 186);
            this.rgSongSSortOrder.Name = "rgSongSSortOrder";
            this.rgSongSSortOrder.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Title"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Song #")});
            this.rgSongSSortOrder.Size = new System.Drawing.Size(172, 43);
            this.rgSongSSortOrder.TabIndex = 9;
            // 
            // ceSongSIncludeMarkers
            // 
            this.ceSongSIncludeMarkers.Location = new System.Drawing.Point(438, 184);
            this.ceSongSIncludeMarkers.Name = "ceSongSIncludeMarkers";
            this.ceSongSIncludeMarkers.Properties.Caption = "Include presentation markers";
            this.ceSongSIncludeMarkers.Size = new System.Drawing.Size(177, 19);
            this.ceSongSIncludeMarkers.TabIndex = 19;
            // 
            // ceSongSOneSongColumn
            // 
            this.ceSongSOneSongColumn.Location = new System.Drawing.Point(438, 209);
            this.ceSongSOneSongColumn.Name = "ceSongSOneSongColumn";
            this.ceSongSOneSongColumn.Properties.Caption = "One song per column";
            this.ceSongSOneSongColumn.Size = new System.Drawing.Size(177, 19);
            this.ceSongSOneSongColumn.TabIndex = 20;
            // 
            // ceSongSIncludeComments
            // 
            this.ceSongSIncludeComments.Location = new System.Drawing.Point(438, 234);
            this.ceSongSIncludeComments.Name = "ceSongSIncludeComments";
            this.ceSongSIncludeComments.Properties.Caption = "Include comments";
            this.ceSongSIncludeComments.Size = new System.Drawing.Size(177, 19);
            this.ceSongSIncludeComments.TabIndex = 21;
            // 
            // ceSongSIncludeRoadmap
            // 
            this.ceSongSIncludeRoadmap.Location = new System.Drawing.Point(438, 259);
            this.ceSongSIncludeRoadmap.Name = "ceSongSIncludeRoadmap";
            this.ceSongSIncludeRoadmap.Properties.Caption = "Include roadmap";
            this.ceSongSIncludeRoadmap.Size = new System.Drawing.Size(177, 19);
            this.ceSongSIncludeRoadmap.TabIndex = 0;
            // 
            // groupControl5
            // 
            this.groupControl5.Controls.Add(this.beSongSFooter);
            this.groupControl5.Controls.Add(this.beSongSCopy);
            this.groupControl5.Controls.Add(this.beSongSLyrics);
            this.groupControl5.Controls.Add(this.beSongSChords);
            this.groupControl5.Controls.Add(this.beSongSTitle);
            this.groupControl5.Controls.Add(this.labelControl18);
            this.groupControl5.Controls.Add(this.labelControl17);
            this.groupControl5.Controls.Add(this.labelControl28);
            this.groupControl5.Controls.Add(this.labelControl33);
            this.groupControl5.Controls.Add(this.labelControl34);
            this.groupControl5.Location = new System.Drawing.Point(136, 20);
            this.groupControl5.Name = "groupControl5";
            this.groupControl5.Size = new System.Drawing.Size(290, 145);
            this.groupControl5.TabIndex = 3;
            this.groupControl5.Text = "Fonts";
            // 
            // beSongSFooter
            // 
            this.beSongSFooter.Location = new System.Drawing.Point(110, 119);
            this.beSongSFooter.Name = "beSongSFooter";
            this.beSongSFooter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beSongSFooter.Size = new System.Drawing.Size(170, 20);
            this.beSongSFooter.TabIndex = 9;
            // 
            // beSongSCopy
            // 
            this.beSongSCopy.Location = new System.Drawing.Point(110, 94);
            this.beSongSCopy.Name = "beSongSCopy";
            this.beSongSCopy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beSongSCopy.Size = new System.Drawing.Size(170, 20);
            this.beSongSCopy.TabIndex = 7;
            // 
            // beSongSLyrics
            // 
            this.beSongSLyrics.Location = new System.Drawing.Point(110, 44);
            this.beSongSLyrics.Name = "beSongSLyrics";
            this.beSongSLyrics.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beSongSLyrics.Size = new System.Drawing.Size(170, 20);
            this.beSongSLyrics.TabIndex = 3;
            // 
            // beSongSChords
            // 
            this.beSongSChords.Location = new System.Drawing.Point(110, 69);
            this.beSongSChords.Name = "beSongSChords";
            this.beSongSChords.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beSongSChords.Size = new System.Drawing.Size(170, 20);
            this.beSongSChords.TabIndex = 5;
            // 
            // beSongSTitle
            // 
            this.beSongSTitle.Location = new System.Drawing.Point(110, 19);
            this.beSongSTitle.Name = "beSongSTitle";
            this.beSongSTitle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beSongSTitle.Size = new System.Drawing.Size(170, 20);
            this.beSongSTitle.TabIndex = 1;
            // 
            // labelControl18
            // 
            this.labelControl18.Location = new System.Drawing.Point(8, 122);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(32, 13);
            this.labelControl18.TabIndex = 8;
            this.labelControl18.Text = "Footer";
            // 
            // labelControl17
            // 
            this.labelControl17.Location = new System.Drawing.Point(8, 97);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(84, 13);
            this.labelControl17.TabIndex = 6;
            this.labelControl17.Text = "Author/Copyright";
            // 
            // labelControl28
            // 
            this.labelControl28.Location = new System.Drawing.Point(8, 72);
            this.labelControl28.Name = "labelControl28";
            this.labelControl28.Size = new System.Drawing.Size(34, 13);
            this.labelControl28.TabIndex = 4;
            this.labelControl28.Text = "Chords";
            // 
            // labelControl33
            // 
            this.labelControl33.Location = new System.Drawing.Point(8, 47);
            this.labelControl33.Name = "labelControl33";
            this.labelControl33.Size = new System.Drawing.Size(27, 13);
            this.labelControl33.TabIndex = 2;
            this.labelControl33.Text = "Lyrics";
            // 
            // labelControl34
            // 
            this.labelControl34.Location = new System.Drawing.Point(8, 22);
            this.labelControl34.Name = "labelControl34";
            this.labelControl34.Size = new System.Drawing.Size(20, 13);
            this.labelControl34.TabIndex = 0;
            this.labelControl34.Text = "Title";
            // 
            // ceSongSKeepTogetherPage
            // 
            this.ceSongSKeepTogetherPage.Location = new System.Drawing.Point(438, 59);
            this.ceSongSKeepTogetherPage.Name = "ceSongSKeepTogetherPage";
            this.ceSongSKeepTogetherPage.Properties.Caption = "Keep songs together (page)";
            this.ceSongSKeepTogetherPage.Size = new System.Drawing.Size(177, 19);
            this.ceSongSKeepTogetherPage.TabIndex = 14;
            // 
            // ceSongSStaggerMargins
            // 
            this.ceSongSStaggerMargins.Location = new System.Drawing.Point(438, 84);
            this.ceSongSStaggerMargins.Name = "ceSongSStaggerMargins";
            this.ceSongSStaggerMargins.Properties.Caption = "Stagger margins";
            this.ceSongSStaggerMargins.Size = new System.Drawing.Size(177, 19);
            this.ceSongSStaggerMargins.TabIndex = 15;
            // 
            // ceSongSIncludeChords
            // 
            this.ceSongSIncludeChords.Location = new System.Drawing.Point(438, 109);
            this.ceSongSIncludeChords.Name = "ceSongSIncludeChords";
            this.ceSongSIncludeChords.Properties.Caption = "Include chords";
            this.ceSongSIncludeChords.Size = new System.Drawing.Size(177, 19);
            this.ceSongSIncludeChords.TabIndex = 16;
            // 
            // ceSongSIncludeNumbers
            // 
            this.ceSongSIncludeNumbers.Location = new System.Drawing.Point(438, 134);
            this.ceSongSIncludeNumbers.Name = "ceSongSIncludeNumbers";
            this.ceSongSIncludeNumbers.Properties.Caption = "Include song numbers";
            this.ceSongSIncludeNumbers.Size = new System.Drawing.Size(177, 19);
            this.ceSongSIncludeNumbers.TabIndex = 17;
            // 
            // ceSongSExcludeTitles
            // 
            this.ceSongSExcludeTitles.Location = new System.Drawing.Point(438, 159);
            this.ceSongSExcludeTitles.Name = "ceSongSExcludeTitles";
            this.ceSongSExcludeTitles.Properties.Caption = "Exclude titles";
            this.ceSongSExcludeTitles.Size = new System.Drawing.Size(177, 19);
            this.ceSongSExcludeTitles.TabIndex = 18;
            // 
            // ceSongSKeepTogetherColumn
            // 
            this.ceSongSKeepTogetherColumn.Location = new System.Drawing.Point(438, 34);
            this.ceSongSKeepTogetherColumn.Name = "ceSongSKeepTogetherColumn";
            this.ceSongSKeepTogetherColumn.Properties.Caption = "Keep songs together (column)";
            this.ceSongSKeepTogetherColumn.Size = new System.Drawing.Size(177, 19);
            this.ceSongSKeepTogetherColumn.TabIndex = 13;
            // 
            // labelControl35
            // 
            this.labelControl35.Location = new System.Drawing.Point(8, 177);
            this.labelControl35.Name = "labelControl35";
            this.labelControl35.Size = new System.Drawing.Size(54, 13);
            this.labelControl35.TabIndex = 1;
            this.labelControl35.Text = "Orientation";
            // 
            // rgSongSOrientation
            // 
            this.rgSongSOrientation.Location = new System.Drawing.Point(8, 196);
            this.rgSongSOrientation.Name = "rgSongSOrientation";
            this.rgSongSOrientation.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Portrait"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Landscape")});
            this.rgSongSOrientation.Size = new System.Drawing.Size(121, 54);
            this.rgSongSOrientation.TabIndex = 2;
            // 
            // groupControl6
            // 
            this.groupControl6.Controls.Add(this.teSongSBMargin);
            this.groupControl6.Controls.Add(this.teSongSTMargin);
            this.groupControl6.Controls.Add(this.teSongSRMargin);
            this.groupControl6.Controls.Add(this.teSongSLMargin);
            this.groupControl6.Controls.Add(this.labelControl36);
            this.groupControl6.Controls.Add(this.labelControl37);
            this.groupControl6.Controls.Add(this.labelControl38);
            this.groupControl6.Controls.Add(this.labelControl39);
            this.groupControl6.Location = new System.Drawing.Point(8, 20);
            this.groupControl6.Name = "groupControl6";
            this.groupControl6.Size = new System.Drawing.Size(121, 145);
            this.groupControl6.TabIndex = 0;
            this.groupControl6.Text = "&Margins";
            // 
            // teSongSBMargin
            // 
            this.teSongSBMargin.Location = new System.Drawing.Point(62, 107);
            this.teSongSBMargin.Name = "teSongSBMargin";
            this.teSongSBMargin.Size = new System.Drawing.Size(45, 20);
            this.teSongSBMargin.TabIndex = 7;
            // 
            // teSongSTMargin
            // 
            this.teSongSTMargin.Location = new System.Drawing.Point(62, 81);
            this.teSongSTMargin.Name = "teSongSTMargin";
            this.teSongSTMargin.Size = new System.Drawing.Size(45, 20);
            this.teSongSTMargin.TabIndex = 5;
            // 
            // teSongSRMargin
            // 
            this.teSongSRMargin.Location = new System.Drawing.Point(62, 55);
            this.teSongSRMargin.Name = "teSongSRMargin";
            this.teSongSRMargin.Size = new System.Drawing.Size(45, 20);
            this.teSongSRMargin.TabIndex = 3;
            // 
            // teSongSLMargin
            // 
            this.teSongSLMargin.Location = new System.Drawing.Point(62, 29);
            this.teSongSLMargin.Name = "teSongSLMargin";
            this.teSongSLMargin.Size = new System.Drawing.Size(45, 20);
            this.teSongSLMargin.TabIndex = 1;
            // 
            // labelControl36
            // 
            this.labelControl36.Location = new System.Drawing.Point(11, 110);
            this.labelControl36.Name = "labelControl36";
            this.labelControl36.Size = new System.Drawing.Size(34, 13);
            this.labelControl36.TabIndex = 6;
            this.labelControl36.Text = "Bottom";
            // 
            // labelControl37
            // 
            this.labelControl37.Location = new System.Drawing.Point(11, 84);
            this.labelControl37.Name = "labelControl37";
            this.labelControl37.Size = new System.Drawing.Size(18, 13);
            this.labelControl37.TabIndex = 4;
            this.labelControl37.Text = "Top";
            // 
            // labelControl38
            // 
            this.labelControl38.Location = new System.Drawing.Point(11, 58);
            this.labelControl38.Name = "labelControl38";
            this.labelControl38.Size = new System.Drawing.Size(25, 13);
            this.labelControl38.TabIndex = 2;
            this.labelControl38.Text = "Right";
            // 
            // labelControl39
            // 
            this.labelControl39.Location = new System.Drawing.Point(11, 32);
            this.labelControl39.Name = "labelControl39";
            this.labelControl39.Size = new System.Drawing.Size(19, 13);
            this.labelControl39.TabIndex = 0;
            this.labelControl39.Text = "Left";
            // 
            // tpSongReports
            // 
            this.tpSongReports.Controls.Add(this.groupControl7);
            this.tpSongReports.Controls.Add(this.labelControl43);
            this.tpSongReports.Controls.Add(this.rgSongROrientation);
            this.tpSongReports.Controls.Add(this.groupControl8);
            this.tpSongReports.Name = "tpSongReports";
            this.tpSongReports.Size = new System.Drawing.Size(629, 326);
            this.tpSongReports.Text = "Song Reports";
            // 
            // groupControl7
            // 
            this.groupControl7.Controls.Add(this.beSongRCaption);
            this.groupControl7.Controls.Add(this.beSongRItems);
            this.groupControl7.Controls.Add(this.labelControl41);
            this.groupControl7.Controls.Add(this.labelControl42);
            this.groupControl7.Location = new System.Drawing.Point(136, 20);
            this.groupControl7.Name = "groupControl7";
            this.groupControl7.Size = new System.Drawing.Size(290, 145);
            this.groupControl7.TabIndex = 3;
            this.groupControl7.Text = "Fonts";
            // 
            // beSongRCaption
            // 
            this.beSongRCaption.Location = new System.Drawing.Point(110, 36);
            this.beSongRCaption.Name = "beSongRCaption";
            this.beSongRCaption.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beSongRCaption.Size = new System.Drawing.Size(170, 20);
            this.beSongRCaption.TabIndex = 1;
            // 
            // beSongRItems
            // 
            this.beSongRItems.Location = new System.Drawing.Point(110, 66);
            this.beSongRItems.Name = "beSongRItems";
            this.beSongRItems.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beSongRItems.Size = new System.Drawing.Size(170, 20);
            this.beSongRItems.TabIndex = 3;
            // 
            // labelControl41
            // 
            this.labelControl41.Location = new System.Drawing.Point(19, 69);
            this.labelControl41.Name = "labelControl41";
            this.labelControl41.Size = new System.Drawing.Size(27, 13);
            this.labelControl41.TabIndex = 2;
            this.labelControl41.Text = "Items";
            // 
            // labelControl42
            // 
            this.labelControl42.Location = new System.Drawing.Point(19, 39);
            this.labelControl42.Name = "labelControl42";
            this.labelControl42.Size = new System.Drawing.Size(35, 13);
            this.labelControl42.TabIndex = 0;
            this.labelControl42.Text = "Header";
            // 
            // labelControl43
            // 
            this.labelControl43.Location = new System.Drawing.Point(8, 177);
            this.labelControl43.Name = "labelControl43";
            this.labelControl43.Size = new System.Drawing.Size(54, 13);
            this.labelControl43.TabIndex = 1;
            this.labelControl43.Text = "Orientation";
            this.labelControl43.Visible = false;
            // 
            // rgSongROrientation
            // 
            this.rgSongROrientation.Location = new System.Drawing.Point(8, 196);
            this.rgSongROrientation.Name = "rgSongROrientation";
            this.rgSongROrientation.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Portrait"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Landscape")});
            this.rgSongROrientation.Size = new System.Drawing.Size(121, 54);
            this.rgSongROrientation.TabIndex = 2;
            this.rgSongROrientation.Visible = false;
            // 
            // groupControl8
            // 
            this.groupControl8.Controls.Add(this.teSongRBMargin);
            this.groupControl8.Controls.Add(this.teSongRTMargin);
            this.groupControl8.Controls.Add(this.teSongRRMargin);
            this.groupControl8.Controls.Add(this.teSongRLMargin);
            this.groupControl8.Controls.Add(this.labelControl44);
            this.groupControl8.Controls.Add(this.labelControl45);
            this.groupControl8.Controls.Add(this.labelControl46);
            this.groupControl8.Controls.Add(this.labelControl47);
            this.groupControl8.Location = new System.Drawing.Point(8, 20);
            this.groupControl8.Name = "groupControl8";
            this.groupControl8.Size = new System.Drawing.Size(121, 145);
            this.groupControl8.TabIndex = 0;
            this.groupControl8.Text = "&Margins";
            // 
            // teSongRBMargin
            // 
            this.teSongRBMargin.Location = new System.Drawing.Point(62, 107);
            this.teSongRBMargin.Name = "teSongRBMargin";
            this.teSongRBMargin.Size = new System.Drawing.Size(45, 20);
            this.teSongRBMargin.TabIndex = 7;
            // 
            // teSongRTMargin
            // 
            this.teSongRTMargin.Location = new System.Drawing.Point(62, 81);
            this.teSongRTMargin.Name = "teSongRTMargin";
            this.teSongRTMargin.Size = new System.Drawing.Size(45, 20);
            this.teSongRTMargin.TabIndex = 5;
            // 
            // teSongRRMargin
            // 
            this.teSongRRMargin.Location = new System.Drawing.Point(62, 55);
            this.teSongRRMargin.Name = "teSongRRMargin";
            this.teSongRRMargin.Size = new System.Drawing.Size(45, 20);
            this.teSongRRMargin.TabIndex = 3;
            // 
            // teSongRLMargin
            // 
            this.teSongRLMargin.Location = new System.Drawing.Point(62, 29);
            this.teSongRLMargin.Name = "teSongRLMargin";
            this.teSongRLMargin.Size = new System.Drawing.Size(45, 20);
            this.teSongRLMargin.TabIndex = 1;
            // 
            // labelControl44
            // 
            this.labelControl44.Location = new System.Drawing.Point(11, 110);
            this.labelControl44.Name = "labelControl44";
            this.labelControl44.Size = new System.Drawing.Size(34, 13);
            this.labelControl44.TabIndex = 6;
            this.labelControl44.Text = "Bottom";
            // 
            // labelControl45
            // 
            this.labelControl45.Location = new System.Drawing.Point(11, 84);
            this.labelControl45.Name = "labelControl45";
            this.labelControl45.Size = new System.Drawing.Size(18, 13);
            this.labelControl45.TabIndex = 4;
            this.labelControl45.Text = "Top";
            // 
            // labelControl46
            // 
            this.labelControl46.Location = new System.Drawing.Point(11, 58);
            this.labelControl46.Name = "labelControl46";
            this.labelControl46.Size = new System.Drawing.Size(25, 13);
            this.labelControl46.TabIndex = 2;
            this.labelControl46.Text = "Right";
            // 
            // labelControl47
            // 
            this.labelControl47.Location = new System.Drawing.Point(11, 32);
            this.labelControl47.Name = "labelControl47";
            this.labelControl47.Size = new System.Drawing.Size(19, 13);
            this.labelControl47.TabIndex = 0;
            this.labelControl47.Text = "Left";
            // 
            // tpTeamReports
            // 
            this.tpTeamReports.Controls.Add(this.groupControl9);
            this.tpTeamReports.Controls.Add(this.labelControl51);
            this.tpTeamReports.Controls.Add(this.rgTeamOrientation);
            this.tpTeamReports.Controls.Add(this.groupControl10);
            this.tpTeamReports.Name = "tpTeamReports";
            this.tpTeamReports.Size = new System.Drawing.Size(629, 326);
            this.tpTeamReports.Text = "Team Reports";
            // 
            // groupControl9
            // 
            this.groupControl9.Controls.Add(this.beTeamItems);
            this.groupControl9.Controls.Add(this.beTeamCaption);
            this.groupControl9.Controls.Add(this.labelControl49);
            this.groupControl9.Controls.Add(this.labelControl50);
            this.groupControl9.Location = new System.Drawing.Point(136, 20);
            this.groupControl9.Name = "groupControl9";
            this.groupControl9.Size = new System.Drawing.Size(290, 145);
            this.groupControl9.TabIndex = 3;
            this.groupControl9.Text = "Fonts";
            // 
            // beTeamItems
            // 
            this.beTeamItems.Location = new System.Drawing.Point(110, 66);
            this.beTeamItems.Name = "beTeamItems";
            this.beTeamItems.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beTeamItems.Size = new System.Drawing.Size(170, 20);
            this.beTeamItems.TabIndex = 3;
            // 
            // beTeamCaption
            // 
            this.beTeamCaption.Location = new System.Drawing.Point(110, 36);
            this.beTeamCaption.Name = "beTeamCaption";
            this.beTeamCaption.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beTeamCaption.Size = new System.Drawing.Size(170, 20);
            this.beTeamCaption.TabIndex = 1;
            // 
            // labelControl49
            // 
            this.labelControl49.Location = new System.Drawing.Point(19, 69);
            this.labelControl49.Name = "labelControl49";
            this.labelControl49.Size = new System.Drawing.Size(27, 13);
            this.labelControl49.TabIndex = 2;
            this.labelControl49.Text = "Items";
            // 
            // labelControl50
            // 
            this.labelControl50.Location = new System.Drawing.Point(19, 39);
            this.labelControl50.Name = "labelControl50";
            this.labelControl50.Size = new System.Drawing.Size(35, 13);
            this.labelControl50.TabIndex = 0;
            this.labelControl50.Text = "Header";
            // 
            // labelControl51
            // 
            this.labelControl51.Location = new System.Drawing.Point(8, 177);
            this.labelControl51.Name = "labelControl51";
            this.labelControl51.Size = new System.Drawing.Size(54, 13);
            this.labelControl51.TabIndex = 1;
            this.labelControl51.Text = "Orientation";
            this.labelControl51.Visible = false;
            // 
            // rgTeamOrientation
            // 
            this.rgTeamOrientation.Location = new System.Drawing.Point(8, 196);
            this.rgTeamOrientation.Name = "rgTeamOrientation";
            this.rgTeamOrientation.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Portrait"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Landscape")});
            this.rgTeamOrientation.Size = new System.Drawing.Size(121, 54);
            this.rgTeamOrientation.TabIndex = 2;
            this.rgTeamOrientation.Visible = false;
            // 
            // groupControl10
            // 
            this.groupControl10.Controls.Add(this.teTeamBMargin);
            this.groupControl10.Controls.Add(this.teTeamTMargin);
            this.groupControl10.Controls.Add(this.teTeamRMargin);
            this.groupControl10.Controls.Add(this.teTeamLMargin);
            this.groupControl10.Controls.Add(this.labelControl52);
            this.groupControl10.Controls.Add(this.labelControl53);
            this.groupControl10.Controls.Add(this.labelControl54);
            this.groupControl10.Controls.Add(this.labelControl55);
            this.groupControl10.Location = new System.Drawing.Point(8, 20);
            this.groupControl10.Name = "groupControl10";
            this.groupControl10.Size = new System.Drawing.Size(121, 145);
            this.groupControl10.TabIndex = 0;
            this.groupControl10.Text = "&Margins";
            // 
            // teTeamBMargin
            // 
            this.teTeamBMargin.Location = new System.Drawing.Point(62, 107);
            this.teTeamBMargin.Name = "teTeamBMargin";
            this.teTeamBMargin.Size = new System.Drawing.Size(45, 20);
            this.teTeamBMargin.TabIndex = 7;
            // 
            // teTeamTMargin
            // 
            this.teTeamTMargin.Location = new System.Drawing.Point(62, 81);
            this.teTeamTMargin.Name = "teTeamTMargin";
            this.teTeamTMargin.Size = new System.Drawing.Size(45, 20);
            this.teTeamTMargin.TabIndex = 5;
            // 
            // teTeamRMargin
            // 
            this.teTeamRMargin.Location = new System.Drawing.Point(62, 55);
            this.teTeamRMargin.Name = "teTeamRMargin";
            this.teTeamRMargin.Size = new System.Drawing.Size(45, 20);
            this.teTeamRMargin.TabIndex = 3;
            // 
            // teTeamLMargin
            // 
            this.teTeamLMargin.Location = new System.Drawing.Point(62, 29);
            this.teTeamLMargin.Name = "teTeamLMargin";
            this.teTeamLMargin.Size = new System.Drawing.Size(45, 20);
            this.teTeamLMargin.TabIndex = 1;
            // 
            // labelControl52
            // 
            this.labelControl52.Location = new System.Drawing.Point(11, 110);
            this.labelControl52.Name = "labelControl52";
            this.labelControl52.Size = new System.Drawing.Size(34, 13);
            this.labelControl52.TabIndex = 6;
            this.labelControl52.Text = "Bottom";
            // 
            // labelControl53
            // 
            this.labelControl53.Location = new System.Drawing.Point(11, 84);
            this.labelControl53.Name = "labelControl53";
            this.labelControl53.Size = new System.Drawing.Size(18, 13);
            this.labelControl53.TabIndex = 4;
            this.labelControl53.Text = "Top";
            // 
            // labelControl54
            // 
            this.labelControl54.Location = new System.Drawing.Point(11, 58);
            this.labelControl54.Name = "labelControl54";
            this.labelControl54.Size = new System.Drawing.Size(25, 13);
            this.labelControl54.TabIndex = 2;
            this.labelControl54.Text = "Right";
            // 
            // labelControl55
            // 
            this.labelControl55.Location = new System.Drawing.Point(11, 32);
            this.labelControl55.Name = "labelControl55";
            this.labelControl55.Size = new System.Drawing.Size(19, 13);
            this.labelControl55.TabIndex = 0;
            this.labelControl55.Text = "Left";
            // 
            // tpCCLIReports
            // 
            this.tpCCLIReports.Controls.Add(this.labelControl56);
            this.tpCCLIReports.Controls.Add(this.deCCLIEndDate);
            this.tpCCLIReports.Controls.Add(this.deCCLIBeginDate);
            this.tpCCLIReports.Controls.Add(this.labelControl48);
            this.tpCCLIReports.Controls.Add(this.groupControl11);
            this.tpCCLIReports.Controls.Add(this.labelControl59);
            this.tpCCLIReports.Controls.Add(this.rgCCLIOrientation);
            this.tpCCLIReports.Controls.Add(this.gcCCLIMargins);
            this.tpCCLIReports.Name = "tpCCLIReports";
            this.tpCCLIReports.Size = new System.Drawing.Size(629, 326);
            this.tpCCLIReports.Text = "CCLI Reports";
            // 
            // labelControl56
            // 
            this.labelControl56.Location = new System.Drawing.Point(438, 70);
            this.labelControl56.Name = "labelControl56";
            this.labelControl56.Size = new System.Drawing.Size(43, 13);
            this.labelControl56.TabIndex = 6;
            this.labelControl56.Text = "End date";
            // 
            // deCCLIEndDate
            // 
            this.deCCLIEndDate.EditValue = null;
            this.deCCLIEndDate.Location = new System.Drawing.Point(506, 67);
            this.deCCLIEndDate.Name = "deCCLIEndDate";
            this.deCCLIEndDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deCCLIEndDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.deCCLIEndDate.Size = new System.Drawing.Size(100, 20);
            this.deCCLIEndDate.TabIndex = 7;
            // 
            // deCCLIBeginDate
            // 
            this.deCCLIBeginDate.EditValue = null;
            this.deCCLIBeginDate.Location = new System.Drawing.Point(506, 35);
            this.deCCLIBeginDate.Name = "deCCLIBeginDate";
            this.deCCLIBeginDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deCCLIBeginDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.deCCLIBeginDate.Size = new System.Drawing.Size(100, 20);
            this.deCCLIBeginDate.TabIndex = 5;
            // 
            // labelControl48
            // 
            this.labelControl48.Location = new System.Drawing.Point(438, 38);
            this.labelControl48.Name = "labelControl48";
            this.labelControl48.Size = new System.Drawing.Size(51, 13);
            this.labelControl48.TabIndex = 4;
            this.labelControl48.Text = "Begin date";
            // 
            // groupControl11
            // 
            this.groupControl11.Controls.Add(this.beCCLIItems);
            this.groupControl11.Controls.Add(this.labelControl58);
            this.groupControl11.Location = new System.Drawing.Point(136, 20);
            this.groupControl11.Name = "groupControl11";
            this.groupControl11.Size = new System.Drawing.Size(290, 145);
            this.groupControl11.TabIndex = 3;
            this.groupControl11.Text = "Fonts";
            // 
            // beCCLIItems
            // 
            this.beCCLIItems.Location = new System.Drawing.Point(110, 36);
            this.beCCLIItems.Name = "beCCLIItems";
            this.beCCLIItems.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.beCCLIItems.Size = new System.Drawing.Size(170, 20);
            this.beCCLIItems.TabIndex = 1;
            // 
            // labelControl58
            // 
            this.labelControl58.Location = new System.Drawing.Point(19, 39);
            this.labelControl58.Name = "labelControl58";
            this.labelControl58.Size = new System.Drawing.Size(27, 13);
            this.labelControl58.TabIndex = 0;
            this.labelControl58.Text = "Items";
            // 
            // labelControl59
            // 
            this.labelControl59.Location = new System.Drawing.Point(8, 177);
            this.labelControl59.Name = "labelControl59";
            this.labelControl59.Size = new System.Drawing.Size(54, 13);
            this.labelControl59.TabIndex = 1;
            this.labelControl59.Text = "Orientation";
            // 
            // rgCCLIOrientation
            // 
            this.rgCCLIOrientation.Location = new System.Drawing.Point(8, 196);
            this.rgCCLIOrientation.Name = "rgCCLIOrientation";
            this.rgCCLIOrientation.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Portrait"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Landscape")});
            this.rgCCLIOrientation.Size = new System.Drawing.Size(121, 54);
            this.rgCCLIOrientation.TabIndex = 2;
            // 
            // gcCCLIMargins
            // 
            this.gcCCLIMargins.Controls.Add(this.teCCLIBMargin);
            this.gcCCLIMargins.Controls.Add(this.teCCLITMargin);
            this.gcCCLIMargins.Controls.Add(this.teCCLIRMargin);
            this.gcCCLIMargins.Controls.Add(this.teCCLILMargin);
            this.gcCCLIMargins.Controls.Add(this.labelControl60);
            this.gcCCLIMargins.Controls.Add(this.labelControl61);
            this.gcCCLIMargins.Controls.Add(this.labelControl62);
            this.gcCCLIMargins.Controls.Add(this.labelControl63);
            this.gcCCLIMargins.Location = new System.Drawing.Point(8, 20);
            this.gcCCLIMargins.Name = "gcCCLIMargins";
            this.gcCCLIMargins.Size = new System.Drawing.Size(121, 145);
            this.gcCCLIMargins.TabIndex = 0;
            this.gcCCLIMargins.Text = "&Margins";
            // 
            // teCCLIBMargin
            // 
            this.teCCLIBMargin.Location = new System.Drawing.Point(62, 107);
            this.teCCLIBMargin.Name = "teCCLIBMargin";
            this.teCCLIBMargin.Size = new System.Drawing.Size(45, 20);
            this.teCCLIBMargin.TabIndex = 7;
            // 
            // teCCLITMargin
            // 
            this.teCCLITMargin.Location = new System.Drawing.Point(62, 81);
            this.teCCLITMargin.Name = "teCCLITMargin";
            this.teCCLITMargin.Size = new System.Drawing.Size(45, 20);
            this.teCCLITMargin.TabIndex = 5;
            // 
            // teCCLIRMargin
            // 
            this.teCCLIRMargin.Location = new System.Drawing.Point(62, 55);
            this.teCCLIRMargin.Name = "teCCLIRMargin";
            this.teCCLIRMargin.Size = new System.Drawing.Size(45, 20);
            this.teCCLIRMargin.TabIndex = 3;
            // 
            // teCCLILMargin
            // 
            this.teCCLILMargin.Location = new System.Drawing.Point(62, 29);
            this.teCCLILMargin.Name = "teCCLILMargin";
            this.teCCLILMargin.Size = new System.Drawing.Size(45, 20);
            this.teCCLILMargin.TabIndex = 1;
            // 
            // labelControl60
            // 
            this.labelControl60.Location = new System.Drawing.Point(11, 110);
            this.labelControl60.Name = "labelControl60";
            this.labelControl60.Size = new System.Drawing.Size(34, 13);
            this.labelControl60.TabIndex = 6;
            this.labelControl60.Text = "Bottom";
            // 
            // labelControl61
            // 
            this.labelControl61.Location = new System.Drawing.Point(11, 84);
            this.labelControl61.Name = "labelControl61";
            this.labelControl61.Size = new System.Drawing.Size(18, 13);
            this.labelControl61.TabIndex = 4;
            this.labelControl61.Text = "Top";
            // 
            // labelControl62
            // 
            this.labelControl62.Location = new System.Drawing.Point(11, 58);
            this.labelControl62.Name = "labelControl62";
            this.labelControl62.Size = new System.Drawing.Size(25, 13);
            this.labelControl62.TabIndex = 2;
            this.labelControl62.Text = "Right";
            // 
            // labelControl63
            // 
            this.labelControl63.Location = new System.Drawing.Point(11, 32);
            this.labelControl63.Name = "labelControl63";
            this.labelControl63.Size = new System.Drawing.Size(19, 13);
            this.labelControl63.TabIndex = 0;
            this.labelControl63.Text = "Left";
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnHelp);
            this.panelControl1.Controls.Add(this.btnClose);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 322);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(635, 32);
            this.panelControl1.TabIndex = 1;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(320, 5);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 1;
            this.btnHelp.Text = "&Help";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(239, 5);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // labelControl25
            // 
            this.labelControl25.Location = new System.Drawing.Point(19, 118);
            this.labelControl25.Name = "labelControl25";
            this.labelControl25.Size = new System.Drawing.Size(84, 13);
            this.labelControl25.TabIndex = 5;
            this.labelControl25.Text = "Author/Copyright";
            // 
            // labelControl26
            // 
            this.labelControl26.Location = new System.Drawing.Point(19, 74);
            this.labelControl26.Name = "labelControl26";
            this.labelControl26.Size = new System.Drawing.Size(27, 13);
            this.labelControl26.TabIndex = 4;
            this.labelControl26.Text = "Lyrics";
            // 
            // labelControl27
            // 
            this.labelControl27.Location = new System.Drawing.Point(19, 27);
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Size = new System.Drawing.Size(20, 13);
            this.labelControl27.TabIndex = 3;
            this.labelControl27.Text = "Title";
            // 
            // textEdit18
            // 
            this.textEdit18.Location = new System.Drawing.Point(125, 115);
            this.textEdit18.Name = "textEdit18";
            this.textEdit18.Size = new System.Drawing.Size(213, 20);
            this.textEdit18.TabIndex = 2;
            // 
            // textEdit19
            // 
            this.textEdit19.Location = new System.Drawing.Point(125, 69);
            this.textEdit19.Name = "textEdit19";
            this.textEdit19.Size = new System.Drawing.Size(213, 20);
            this.textEdit19.TabIndex = 1;
            // 
            // textEdit20
            // 
            this.textEdit20.Location = new System.Drawing.Point(125, 24);
            this.textEdit20.Name = "textEdit20";
            this.textEdit20.Size = new System.Drawing.Size(213, 20);
            this.textEdit20.TabIndex = 0;
            // 
            // textEdit21
            // 
            this.textEdit21.Location = new System.Drawing.Point(62, 107);
            this.textEdit21.Name = "textEdit21";
            this.textEdit21.Size = new System.Drawing.Size(45, 20);
            this.textEdit21.TabIndex = 7;
            // 
            // textEdit22
            // 
            this.textEdit22.Location = new System.Drawing.Point(62, 81);
            this.textEdit22.Name = "textEdit22";
            this.textEdit22.Size = new System.Drawing.Size(45, 20);
            this.textEdit22.TabIndex = 6;
            // 
            // textEdit23
            // 
            this.textEdit23.Location = new System.Drawing.Point(62, 55);
            this.textEdit23.Name = "textEdit23";
            this.textEdit23.Size = new System.Drawing.Size(45, 20);
            this.textEdit23.TabIndex = 5;
            // 
            // textEdit24
            // 
            this.textEdit24.Location = new System.Drawing.Point(62, 29);
            this.textEdit24.Name = "textEdit24";
            this.textEdit24.Size = new System.Drawing.Size(45, 20);
            this.textEdit24.TabIndex = 4;
            // 
            // labelControl29
            // 
            this.labelControl29.Location = new System.Drawing.Point(11, 110);
            this.labelControl29.Name = "labelControl29";
            this.labelControl29.Size = new System.Drawing.Size(34, 13);
            this.labelControl29.TabIndex = 3;
            this.labelControl29.Text = "Bottom";
            // 
            // labelControl30
            // 
            this.labelControl30.Location = new System.Drawing.Point(11, 84);
            this.labelControl30.Name = "labelControl30";
            this.labelControl30.Size = new System.Drawing.Size(18, 13);
            this.labelControl30.TabIndex = 2;
            this.labelControl30.Text = "Top";
            // 
            // labelControl31
            // 
            this.labelControl31.Location = new System.Drawing.Point(11, 58);
            this.labelControl31.Name = "labelControl31";
            this.labelControl31.Size = new System.Drawing.Size(25, 13);
            this.labelControl31.TabIndex = 1;
            this.labelControl31.Text = "Right";
            // 
            // labelControl32
            // 
            this.labelControl32.Location = new System.Drawing.Point(11, 32);
            this.labelControl32.Name = "labelControl32";
            this.labelControl32.Size = new System.Drawing.Size(19, 13);
            this.labelControl32.TabIndex = 0;
            this.labelControl32.Text = "Left";
            // 
            // PrintSetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(635, 354);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintSetupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Print Setup";
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tpOverheads.ResumeLayout(false);
            this.tpOverheads.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcOverFonts)).EndInit();
            this.gcOverFonts.ResumeLayout(false);
            this.gcOverFonts.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beOverCopy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beOverLyrics.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beOverTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOverLeftJustifyTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOverAuthorOnTop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOverDividerLines.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOverCenterLyrics.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOverIncludeNumbers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOverTitleInCaps.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgOverOrientation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOverMargins)).EndInit();
            this.gcOverMargins.ResumeLayout(false);
            this.gcOverMargins.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teOverBMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teOverTMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teOverRMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teOverLMargin.Properties)).EndInit();
            this.tpLeadSheets.ResumeLayout(false);
            this.tpLeadSheets.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teLeadColumns.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teLeadGutter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLeadIncludeChordCharts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLeadIncludeComments.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLeadIncludeRoadmap.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beLeadCopy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beLeadLyrics.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beLeadChords.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beLeadTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLeadLeftJustifyTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLeadAuthorOnTop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLeadDividerLines.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLeadIncludeNumbers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLeadIncludeSongNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceLeadTitleInCaps.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgLeadOrientation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teLeadBMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teLeadTMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teLeadRMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teLeadLMargin.Properties)).EndInit();
            this.tpSetLists.ResumeLayout(false);
            this.tpSetLists.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teSetCopiesPage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSetIncludeNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSetPrintColumnHeaders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSetIncludeComments.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            this.groupControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beSetComments.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beSetSongItems.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beSetNonSongItems.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beSetHeader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSetIncludeNumbers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSetIncludeKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSetIncludeTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSetIncludeRoadmap.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSetIncludeMembers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSetIncludeLeader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSetOrientation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            this.groupControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teSetBMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSetTMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSetRMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSetLMargin.Properties)).EndInit();
            this.tpSongSheets.ResumeLayout(false);
            this.tpSongSheets.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teSongSColumns.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSongSGutter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSongSTakeLyricsFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSongSSortOrder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSIncludeMarkers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSOneSongColumn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSIncludeComments.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSIncludeRoadmap.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).EndInit();
            this.groupControl5.ResumeLayout(false);
            this.groupControl5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beSongSFooter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beSongSCopy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beSongSLyrics.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beSongSChords.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beSongSTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSKeepTogetherPage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSStaggerMargins.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSIncludeChords.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSIncludeNumbers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSExcludeTitles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSongSKeepTogetherColumn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSongSOrientation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl6)).EndInit();
            this.groupControl6.ResumeLayout(false);
            this.groupControl6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teSongSBMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSongSTMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSongSRMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSongSLMargin.Properties)).EndInit();
            this.tpSongReports.ResumeLayout(false);
            this.tpSongReports.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl7)).EndInit();
            this.groupControl7.ResumeLayout(false);
            this.groupControl7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beSongRCaption.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beSongRItems.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSongROrientation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl8)).EndInit();
            this.groupControl8.ResumeLayout(false);
            this.groupControl8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teSongRBMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSongRTMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSongRRMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSongRLMargin.Properties)).EndInit();
            this.tpTeamReports.ResumeLayout(false);
            this.tpTeamReports.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl9)).EndInit();
            this.groupControl9.ResumeLayout(false);
            this.groupControl9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beTeamItems.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beTeamCaption.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgTeamOrientation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl10)).EndInit();
            this.groupControl10.ResumeLayout(false);
            this.groupControl10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teTeamBMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTeamTMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTeamRMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTeamLMargin.Properties)).EndInit();
            this.tpCCLIReports.ResumeLayout(false);
            this.tpCCLIReports.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deCCLIEndDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deCCLIEndDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deCCLIBeginDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deCCLIBeginDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl11)).EndInit();
            this.groupControl11.ResumeLayout(false);
            this.groupControl11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beCCLIItems.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgCCLIOrientation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcCCLIMargins)).EndInit();
            this.gcCCLIMargins.ResumeLayout(false);
            this.gcCCLIMargins.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teCCLIBMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teCCLITMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teCCLIRMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teCCLILMargin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textEdit18.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit19.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit20.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit21.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit22.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit23.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit24.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
