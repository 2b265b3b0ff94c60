namespace WA
{
  partial class ReportViewer
  {
    /// <summary>
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private GrapeCity.ActiveReports.Viewer.Win.Viewer viewer;
    private GrapeCity.ActiveReports.Export.Pdf.Section.PdfExport pdfExport;
    private GrapeCity.ActiveReports.Export.Xml.Section.TextExport textExport;
    private GrapeCity.ActiveReports.Export.Excel.Section.XlsExport xlsExport;
    private DevExpress.XtraBars.BarManager barManager;
    private DevExpress.XtraBars.Bar bar1;
    private DevExpress.XtraBars.Bar bar2;
    private DevExpress.XtraBars.Bar bar3;
    private DevExpress.XtraBars.BarDockControl barDockControlTop;
    private DevExpress.XtraBars.BarDockControl barDockControlBottom;
    private DevExpress.XtraBars.BarDockControl barDockControlLeft;
    private DevExpress.XtraBars.BarDockControl barDockControlRight;
    private DevExpress.XtraBars.BarSubItem bsFile;
    private DevExpress.XtraBars.BarButtonItem bbPrintSetup;
    private DevExpress.XtraBars.BarButtonItem bbPrint;
    private DevExpress.XtraBars.BarButtonItem bbPrintDirect;
    private DevExpress.XtraBars.BarSubItem bsSendEmail;
    private DevExpress.XtraBars.BarButtonItem bbExit;
    private DevExpress.XtraBars.BarSubItem bsView;
    private DevExpress.XtraBars.BarSubItem bsBackground;
    private DevExpress.XtraBars.BarSubItem bsExportDocument;
    private DevExpress.XtraBars.BarButtonItem bbExportPDF;
    private DevExpress.XtraBars.BarButtonItem bbExportHTML;
    private DevExpress.XtraBars.BarButtonItem bbExportText;
    private DevExpress.XtraBars.BarButtonItem bbExportCSV;
    private DevExpress.XtraBars.BarButtonItem bbExportExcel;
    private DevExpress.XtraBars.BarButtonItem bbExportRTF;
    private DevExpress.XtraBars.BarButtonItem bbSendPDF;
    private DevExpress.XtraBars.BarButtonItem bbSendHTML;
    private DevExpress.XtraBars.BarButtonItem bbSendText;
    private DevExpress.XtraBars.BarButtonItem bbSendCSV;
    private DevExpress.XtraBars.BarButtonItem bbSendExcel;
    private DevExpress.XtraBars.BarButtonItem bbSendRTF;
    private DevExpress.XtraBars.BarSubItem bsPageLayout;
    private DevExpress.XtraBars.BarCheckItem bcToolbar;
    private DevExpress.XtraBars.BarCheckItem bcStatusBar;
    private DevExpress.XtraBars.BarEditItem beColor;
    private DevExpress.XtraEditors.Repository.RepositoryItemColorEdit repositoryItemColorEdit1;
    private DevExpress.XtraBars.BarButtonItem bbWatermark;
    private DevExpress.XtraBars.BarButtonItem bbFind;
    private GrapeCity.ActiveReports.Export.Word.Section.RtfExport rtfExport;
    private GrapeCity.ActiveReports.Export.Html.Section.HtmlExport htmlExport;
    private GrapeCity.ActiveReports.Export.Image.Tiff.Section.TiffExport tiffExport;
    private DevExpress.XtraBars.BarStaticItem bsCurrentPage;
    private DevExpress.XtraBars.BarStaticItem bsTotalPages;
    private DevExpress.XtraBars.BarStaticItem bsZoomFactor;
    private System.Windows.Forms.SaveFileDialog saveFileDialog;
    private DevExpress.XtraBars.BarButtonItem bbHand;
    private DevExpress.XtraBars.BarButtonItem bbMagnifier;
    private DevExpress.XtraBars.BarButtonItem bbZoomIn;
    private DevExpress.XtraBars.BarButtonItem bbZoomOut;
    private DevExpress.XtraBars.BarEditItem beZoom;
    private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
    private DevExpress.XtraBars.BarButtonItem bbFirstPage;
    private DevExpress.XtraBars.BarButtonItem bbPrevPage;
    private DevExpress.XtraBars.BarButtonItem bbNextPage;
    private DevExpress.XtraBars.BarButtonItem bbLastPage;
    private DevExpress.XtraBars.BarEditItem beMultiplePages;
    private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox2;
    private DevExpress.XtraBars.BarCheckItem bcFacing;
    private DevExpress.XtraBars.BarCheckItem bcContinuous;
    private DevExpress.XtraBars.BarEditItem barEditItem1;
    private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
    private DevExpress.XtraBars.BarButtonItem bbMultiplePages;
    private DevExpress.XtraBars.PopupMenu popupMenu;
    private DevExpress.Utils.ImageCollection imageCollection1;
    private DevExpress.XtraBars.BarButtonItem bb1x1Pages;
    private DevExpress.XtraBars.BarButtonItem bb1x2Pages;
    private DevExpress.XtraBars.BarButtonItem bb1x3Pages;
    private DevExpress.XtraBars.BarButtonItem bb2x1Pages;
    private DevExpress.XtraBars.BarButtonItem bb2x2Pages;
    private DevExpress.XtraBars.BarButtonItem bb2x3Pages;

    /// <summary>
    /// Die verwendeten Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    #region Vom Windows Form-Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportViewer));
      this.viewer = new GrapeCity.ActiveReports.Viewer.Win.Viewer();
      this.pdfExport = new GrapeCity.ActiveReports.Export.Pdf.Section.PdfExport();
      this.textExport = new GrapeCity.ActiveReports.Export.Xml.Section.TextExport();
      this.xlsExport = new GrapeCity.ActiveReports.Export.Excel.Section.XlsExport();
      this.barManager = new DevExpress.XtraBars.BarManager(this.components);
      this.bar1 = new DevExpress.XtraBars.Bar();
      this.bbFind = new DevExpress.XtraBars.BarButtonItem();
      this.bbPrint = new DevExpress.XtraBars.BarButtonItem();
      this.bbPrintDirect = new DevExpress.XtraBars.BarButtonItem();
      this.bbPrintSetup = new DevExpress.XtraBars.BarButtonItem();
      this.bbHand = new DevExpress.XtraBars.BarButtonItem();
      this.bbMagnifier = new DevExpress.XtraBars.BarButtonItem();
      this.bbZoomIn = new DevExpress.XtraBars.BarButtonItem();
      this.beZoom = new DevExpress.XtraBars.BarEditItem();
      this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this.bbZoomOut = new DevExpress.XtraBars.BarButtonItem();
      this.bbFirstPage = new DevExpress.XtraBars.BarButtonItem();
      this.bbPrevPage = new DevExpress.XtraBars.BarButtonItem();
      this.bbNextPage = new DevExpress.XtraBars.BarButtonItem();
      this.bbLastPage = new DevExpress.XtraBars.BarButtonItem();
      this.bbMultiplePages = new DevExpress.XtraBars.BarButtonItem();
      this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
      this.bb1x1Pages = new DevExpress.XtraBars.BarButtonItem();
      this.bb1x2Pages = new DevExpress.XtraBars.BarButtonItem();
      this.bb1x3Pages = new DevExpress.XtraBars.BarButtonItem();
      this.bb2x1Pages = new DevExpress.XtraBars.BarButtonItem();
      this.bb2x2Pages = new DevExpress.XtraBars.BarButtonItem();
      this.bb2x3Pages = new DevExpress.XtraBars.BarButtonItem();
      this.beColor = new DevExpress.XtraBars.BarEditItem();
      this.repositoryItemColorEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
      this.bbWatermark = new DevExpress.XtraBars.BarButtonItem();
      this.bsExportDocument = new DevExpress.XtraBars.BarSubItem();
      this.bbExportPDF = new DevExpress.XtraBars.BarButtonItem();
      this.bbExportHTML = new DevExpress.XtraBars.BarButtonItem();
      this.bbExportText = new DevExpress.XtraBars.BarButtonItem();
      this.bbExportCSV = new DevExpress.XtraBars.BarButtonItem();
      this.bbExportExcel = new DevExpress.XtraBars.BarButtonItem();
      this.bbExportRTF = new DevExpress.XtraBars.BarButtonItem();
      this.bsSendEmail = new DevExpress.XtraBars.BarSubItem();
      this.bbSendPDF = new DevExpress.XtraBars.BarButtonItem();
      this.bbSendHTML = new DevExpress.XtraBars.BarButtonItem();
      this.bbSendText = new DevExpress.XtraBars.BarButtonItem();
      this.bbSendCSV = new DevExpress.XtraBars.BarButtonItem();
      this.bbSendRTF = new DevExpress.XtraBars.BarButtonItem();
      this.bbExit = new DevExpress.XtraBars.BarButtonItem();
      this.bar2 = new DevExpress.XtraBars.Bar();
      this.bsFile = new DevExpress.XtraBars.BarSubItem();
      this.bsView = new DevExpress.XtraBars.BarSubItem();
      this.bsPageLayout = new DevExpress.XtraBars.BarSubItem();
      this.bcFacing = new DevExpress.XtraBars.BarCheckItem();
      this.bcContinuous = new DevExpress.XtraBars.BarCheckItem();
      this.bcToolbar = new DevExpress.XtraBars.BarCheckItem();
      this.bcStatusBar = new DevExpress.XtraBars.BarCheckItem();
      this.bsBackground = new DevExpress.XtraBars.BarSubItem();
      this.bar3 = new DevExpress.XtraBars.Bar();
      this.bsCurrentPage = new DevExpress.XtraBars.BarStaticItem();
      this.bsTotalPages = new DevExpress.XtraBars.BarStaticItem();
      this.bsZoomFactor = new DevExpress.XtraBars.BarStaticItem();
      this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
      this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
      this.bbSendExcel = new DevExpress.XtraBars.BarButtonItem();
      this.beMultiplePages = new DevExpress.XtraBars.BarEditItem();
      this.repositoryItemComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
      this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
      this.rtfExport = new GrapeCity.ActiveReports.Export.Word.Section.RtfExport();
      this.htmlExport = new GrapeCity.ActiveReports.Export.Html.Section.HtmlExport();
      this.tiffExport = new GrapeCity.ActiveReports.Export.Image.Tiff.Section.TiffExport();
      this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
      ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // viewer
      // 
      this.viewer.CurrentPage = 0;
      this.viewer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.viewer.Location = new System.Drawing.Point(0, 55);
      this.viewer.Name = "viewer";
      this.viewer.PreviewPages = 0;
      this.viewer.Sidebar.ParametersPanel.ContextMenu = null;
      this.viewer.Sidebar.ParametersPanel.Width = 200;
      this.viewer.Sidebar.SearchPanel.ContextMenu = null;
      this.viewer.Sidebar.SearchPanel.Width = 200;
      this.viewer.Sidebar.ThumbnailsPanel.ContextMenu = null;
      this.viewer.Sidebar.ThumbnailsPanel.Width = 200;
      this.viewer.Sidebar.TocPanel.ContextMenu = null;
      this.viewer.Sidebar.TocPanel.Width = 200;
      this.viewer.Sidebar.Width = 200;
      this.viewer.Size = new System.Drawing.Size(1064, 505);
      this.viewer.TabIndex = 0;
      this.viewer.ZoomChanged += new GrapeCity.ActiveReports.Viewer.Win.ZoomChangedEventHandler(this.viewer_ZoomChanged);
      this.viewer.MouseClick += new System.Windows.Forms.MouseEventHandler(this.viewerMouseClick);
      // 
      // textExport
      // 
      this.textExport.Encoding = ((System.Text.Encoding)(resources.GetObject("textExport.Encoding")));
      // 
      // xlsExport
      // 
      this.xlsExport.Tweak = GrapeCity.ActiveReports.Export.Tweaks.ExcelExport.Native;
      // 
      // barManager
      // 
      this.barManager.AllowCustomization = false;
      this.barManager.AllowQuickCustomization = false;
      this.barManager.AllowShowToolbarsPopup = false;
      this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar2,
            this.bar3});
      this.barManager.DockControls.Add(this.barDockControlTop);
      this.barManager.DockControls.Add(this.barDockControlBottom);
      this.barManager.DockControls.Add(this.barDockControlLeft);
      this.barManager.DockControls.Add(this.barDockControlRight);
      this.barManager.Form = this;
      this.barManager.Images = this.imageCollection1;
      this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bsFile,
            this.bsView,
            this.bsBackground,
            this.bbPrintSetup,
            this.bbPrint,
            this.bbPrintDirect,
            this.bsSendEmail,
            this.bbExit,
            this.bbSendPDF,
            this.bbSendHTML,
            this.bbSendText,
            this.bbSendCSV,
            this.bbSendRTF,
            this.bbSendExcel,
            this.bsExportDocument,
            this.bbExportPDF,
            this.bbExportHTML,
            this.bbExportText,
            this.bbExportCSV,
            this.bbExportExcel,
            this.bbExportRTF,
            this.beColor,
            this.bbWatermark,
            this.bsPageLayout,
            this.bcToolbar,
            this.bcStatusBar,
            this.bbFind,
            this.bsCurrentPage,
            this.bsTotalPages,
            this.bsZoomFactor,
            this.bbHand,
            this.bbMagnifier,
            this.bbZoomIn,
            this.bbZoomOut,
            this.beZoom,
            this.bbFirstPage,
            this.bbPrevPage,
            this.bbNextPage,
            this.bbLastPage,
            this.beMultiplePages,
            this.bcFacing,
            this.bcContinuous,
            this.barEditItem1,
            this.bbMultiplePages,
            this.bb1x1Pages,
            this.bb1x2Pages,
            this.bb1x3Pages,
            this.bb2x1Pages,
            this.bb2x2Pages,
            this.bb2x3Pages});
      this.barManager.MainMenu = this.bar2;
      this.barManager.MaxItemId = 58;
      this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemColorEdit1,
            this.repositoryItemComboBox1,
            this.repositoryItemComboBox2,
            this.repositoryItemImageComboBox1});
      this.barManager.ShowFullMenus = true;
      this.barManager.StatusBar = this.bar3;
      // 
      // bar1
      // 
      this.bar1.BarName = "Tools";
      this.bar1.DockCol = 0;
      this.bar1.DockRow = 1;
      this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
      this.bar1.FloatLocation = new System.Drawing.Point(349, 183);
      this.bar1.FloatSize = new System.Drawing.Size(57, 24);
      this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbFind),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPrintDirect),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPrintSetup),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbHand, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbMagnifier),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbZoomIn),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.beZoom, "", false, true, true, 95),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbZoomOut),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbFirstPage, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPrevPage),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbNextPage),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbLastPage),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbMultiplePages, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.beColor, DevExpress.XtraBars.BarItemPaintStyle.Standard),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbWatermark),
            new DevExpress.XtraBars.LinkPersistInfo(((DevExpress.XtraBars.BarLinkUserDefines)((DevExpress.XtraBars.BarLinkUserDefines.Caption | DevExpress.XtraBars.BarLinkUserDefines.PaintStyle))), this.bsExportDocument, "Export", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(((DevExpress.XtraBars.BarLinkUserDefines)((DevExpress.XtraBars.BarLinkUserDefines.Caption | DevExpress.XtraBars.BarLinkUserDefines.PaintStyle))), this.bsSendEmail, "Email", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbExit, true)});
      this.bar1.OptionsBar.AllowQuickCustomization = false;
      this.bar1.OptionsBar.DisableCustomization = true;
      this.bar1.OptionsBar.DrawDragBorder = false;
      this.bar1.OptionsBar.UseWholeRow = true;
      this.bar1.Text = "Tools";
      // 
      // bbFind
      // 
      this.bbFind.Caption = "Find";
      this.bbFind.Hint = "Find text in the current report.";
      this.bbFind.Id = 30;
      this.bbFind.ImageIndex = 20;
      this.bbFind.Name = "bbFind";
      this.bbFind.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbFindItemClick);
      // 
      // bbPrint
      // 
      this.bbPrint.Caption = "Print...";
      this.bbPrint.Hint = "Print the current report.";
      this.bbPrint.Id = 4;
      this.bbPrint.ImageIndex = 0;
      this.bbPrint.Name = "bbPrint";
      this.bbPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbPrintItemClick);
      // 
      // bbPrintDirect
      // 
      this.bbPrintDirect.Caption = "Print";
      this.bbPrintDirect.Hint = "Print the current report to the default printer.";
      this.bbPrintDirect.Id = 5;
      this.bbPrintDirect.ImageIndex = 1;
      this.bbPrintDirect.Name = "bbPrintDirect";
      this.bbPrintDirect.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbPrintDirectItemClick);
      // 
      // bbPrintSetup
      // 
      this.bbPrintSetup.Caption = "Print Setup";
      this.bbPrintSetup.Hint = "Open the Print Setup screen for this report.";
      this.bbPrintSetup.Id = 3;
      this.bbPrintSetup.ImageIndex = 14;
      this.bbPrintSetup.Name = "bbPrintSetup";
      this.bbPrintSetup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbPrintSetupItemClick);
      // 
      // bbHand
      // 
      this.bbHand.Caption = "Hand";
      this.bbHand.Id = 35;
      this.bbHand.ImageIndex = 16;
      this.bbHand.Name = "bbHand";
      this.bbHand.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      // 
      // bbMagnifier
      // 
      this.bbMagnifier.Caption = "Magnifier";
      this.bbMagnifier.Id = 36;
      this.bbMagnifier.ImageIndex = 3;
      this.bbMagnifier.Name = "bbMagnifier";
      this.bbMagnifier.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      // 
      // bbZoomIn
      // 
      this.bbZoomIn.Caption = "Zoom -";
      this.bbZoomIn.Hint = "Decrease the zoom level.";
      this.bbZoomIn.Id = 37;
      this.bbZoomIn.ImageIndex = 5;
      this.bbZoomIn.Name = "bbZoomIn";
      this.bbZoomIn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbZoomInItemClick);
      // 
      // beZoom
      // 
      this.beZoom.Caption = "Zoom";
      this.beZoom.Edit = this.repositoryItemComboBox1;
      this.beZoom.Hint = "Set the zoom level.";
      this.beZoom.Id = 39;
      this.beZoom.Name = "beZoom";
      this.beZoom.EditValueChanged += new System.EventHandler(this.beZoomEditValueChanged);
      // 
      // repositoryItemComboBox1
      // 
      this.repositoryItemComboBox1.AutoHeight = false;
      this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repositoryItemComboBox1.Items.AddRange(new object[] {
            "500%",
            "200%",
            "150%",
            "100%",
            "75%",
            "50%",
            "25%",
            "Page Width",
            "Whole Page"});
      this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
      // 
      // bbZoomOut
      // 
      this.bbZoomOut.Caption = "Zoom +";
      this.bbZoomOut.Hint = "Increase the zoom level.";
      this.bbZoomOut.Id = 38;
      this.bbZoomOut.ImageIndex = 4;
      this.bbZoomOut.Name = "bbZoomOut";
      this.bbZoomOut.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbZoomOutItemClick);
      // 
      // bbFirstPage
      // 
      this.bbFirstPage.Caption = "First";
      this.bbFirstPage.Hint = "Go to the first page of the report.";
      this.bbFirstPage.Id = 40;
      this.bbFirstPage.ImageIndex = 7;
      this.bbFirstPage.Name = "bbFirstPage";
      this.bbFirstPage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbFirstPageItemClick);
      // 
      // bbPrevPage
      // 
      this.bbPrevPage.Caption = "Previous";
      this.bbPrevPage.Hint = "Go to the previous page of the report.";
      this.bbPrevPage.Id = 41;
      this.bbPrevPage.ImageIndex = 8;
      this.bbPrevPage.Name = "bbPrevPage";
      this.bbPrevPage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbPrevPageItemClick);
      // 
      // bbNextPage
      // 
      this.bbNextPage.Caption = "Next";
      this.bbNextPage.Hint = "Go to the next page of the report.";
      this.bbNextPage.Id = 42;
      this.bbNextPage.ImageIndex = 9;
      this.bbNextPage.Name = "bbNextPage";
      this.bbNextPage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbNextPageItemClick);
      // 
      // bbLastPage
      // 
      this.bbLastPage.Caption = "Last";
      this.bbLastPage.Hint = "Go to the last page of the report.";
      this.bbLastPage.Id = 43;
      this.bbLastPage.ImageIndex = 10;
      this.bbLastPage.Name = "bbLastPage";
      this.bbLastPage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbLastPageItemClick);
      // 
      // bbMultiplePages
      // 
      this.bbMultiplePages.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
      this.bbMultiplePages.Caption = "Pages";
      this.bbMultiplePages.DropDownControl = this.popupMenu;
      this.bbMultiplePages.Hint = "Display multiple pages at one time.";
      this.bbMultiplePages.Id = 51;
      this.bbMultiplePages.ImageIndex = 11;
      this.bbMultiplePages.Name = "bbMultiplePages";
      // 
      // popupMenu
      // 
      this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bb1x1Pages),
            new DevExpress.XtraBars.LinkPersistInfo(this.bb1x2Pages),
            new DevExpress.XtraBars.LinkPersistInfo(this.bb1x3Pages),
            new DevExpress.XtraBars.LinkPersistInfo(this.bb2x1Pages),
            new DevExpress.XtraBars.LinkPersistInfo(this.bb2x2Pages),
            new DevExpress.XtraBars.LinkPersistInfo(this.bb2x3Pages)});
      this.popupMenu.Manager = this.barManager;
      this.popupMenu.Name = "popupMenu";
      // 
      // bb1x1Pages
      // 
      this.bb1x1Pages.Caption = "1 x 1 Pages";
      this.bb1x1Pages.Id = 52;
      this.bb1x1Pages.Name = "bb1x1Pages";
      this.bb1x1Pages.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bb1x1PagesItemClick);
      // 
      // bb1x2Pages
      // 
      this.bb1x2Pages.Caption = "1 x 2 Pages";
      this.bb1x2Pages.Id = 53;
      this.bb1x2Pages.Name = "bb1x2Pages";
      this.bb1x2Pages.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bb1x2PagesItemClick);
      // 
      // bb1x3Pages
      // 
      this.bb1x3Pages.Caption = "1 x 3 Pages";
      this.bb1x3Pages.Id = 54;
      this.bb1x3Pages.Name = "bb1x3Pages";
      this.bb1x3Pages.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bb1x3PagesItemClick);
      // 
      // bb2x1Pages
      // 
      this.bb2x1Pages.Caption = "2 x 1 Pages";
      this.bb2x1Pages.Id = 55;
      this.bb2x1Pages.Name = "bb2x1Pages";
      this.bb2x1Pages.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bb2x1PagesItemClick);
      // 
      // bb2x2Pages
      // 
      this.bb2x2Pages.Caption = "2 x 2 Pages";
      this.bb2x2Pages.Id = 56;
      this.bb2x2Pages.Name = "bb2x2Pages";
      this.bb2x2Pages.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bb2x2PagesItemClick);
      // 
      // bb2x3Pages
      // 
      this.bb2x3Pages.Caption = "2 x 3 Pages";
      this.bb2x3Pages.Id = 57;
      this.bb2x3Pages.Name = "bb2x3Pages";
      this.bb2x3Pages.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bb2x3PagesItemClick);
      // 
      // beColor
      // 
      this.beColor.Caption = "&Color";
      this.beColor.Edit = this.repositoryItemColorEdit1;
      this.beColor.Id = 23;
      this.beColor.ImageIndex = 12;
      this.beColor.Name = "beColor";
      this.beColor.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      this.beColor.EditValueChanged += new System.EventHandler(this.beColorEditValueChanged);
      // 
      // repositoryItemColorEdit1
      // 
      this.repositoryItemColorEdit1.AutoHeight = false;
      this.repositoryItemColorEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repositoryItemColorEdit1.Name = "repositoryItemColorEdit1";
      this.repositoryItemColorEdit1.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
      // 
      // bbWatermark
      // 
      this.bbWatermark.Caption = "Watermark";
      this.bbWatermark.Id = 24;
      this.bbWatermark.ImageIndex = 21;
      this.bbWatermark.Name = "bbWatermark";
      this.bbWatermark.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;

      // 
      // bsExportDocument
      // 
      this.bsExportDocument.Caption = "&Export Document...";
      this.bsExportDocument.Hint = "Export this report to various fomats.";
      this.bsExportDocument.Id = 16;
      this.bsExportDocument.ImageIndex = 18;
      this.bsExportDocument.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbExportPDF),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbExportHTML),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbExportText),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbExportCSV),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbExportExcel),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbExportRTF)});
      this.bsExportDocument.Name = "bsExportDocument";
      // 
      // bbExportPDF
      // 
      this.bbExportPDF.Caption = "PDF Document";
      this.bbExportPDF.Id = 17;
      this.bbExportPDF.Name = "bbExportPDF";
      this.bbExportPDF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbExportPDFItemClick);
      // 
      // bbExportHTML
      // 
      this.bbExportHTML.Caption = "HTML Document";
      this.bbExportHTML.Id = 18;
      this.bbExportHTML.Name = "bbExportHTML";
      this.bbExportHTML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbExportHTMLItemClick);
      // 
      // bbExportText
      // 
      this.bbExportText.Caption = "Text Document";
      this.bbExportText.Id = 19;
      this.bbExportText.Name = "bbExportText";
      this.bbExportText.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      // 
      // bbExportCSV
      // 
      this.bbExportCSV.Caption = "CSV Document";
      this.bbExportCSV.Id = 20;
      this.bbExportCSV.Name = "bbExportCSV";
      this.bbExportCSV.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbExportCSVItemClick);
      // 
      // bbExportExcel
      // 
      this.bbExportExcel.Caption = "Excel Document";
      this.bbExportExcel.Id = 21;
      this.bbExportExcel.Name = "bbExportExcel";
      this.bbExportExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbExportExcelItemClick);
      // 
      // bbExportRTF
      // 
      this.bbExportRTF.Caption = "Rich Text Document";
      this.bbExportRTF.Id = 22;
      this.bbExportRTF.Name = "bbExportRTF";
      this.bbExportRTF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbExportRTFItemClick);
      // 
      // bsSendEmail
      // 
      this.bsSendEmail.Caption = "&Send via Email...";
      this.bsSendEmail.Hint = "Send this report as a PDF file via Email.";
      this.bsSendEmail.Id = 8;
      this.bsSendEmail.ImageIndex = 17;
      this.bsSendEmail.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbSendPDF),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbSendHTML),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbSendText),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbSendCSV),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbSendRTF)});
      this.bsSendEmail.Name = "bsSendEmail";
      // 
      // bbSendPDF
      // 
      this.bbSendPDF.Caption = "PDF Document";
      this.bbSendPDF.Id = 10;
      this.bbSendPDF.Name = "bbSendPDF";
      this.bbSendPDF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbSendPDFItemClick);
      // 
      // bbSendHTML
      // 
      this.bbSendHTML.Caption = "HTML Docunent";
      this.bbSendHTML.Id = 11;
      this.bbSendHTML.Name = "bbSendHTML";
      this.bbSendHTML.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      // 
      // bbSendText
      // 
      this.bbSendText.Caption = "Text Document";
      this.bbSendText.Id = 12;
      this.bbSendText.Name = "bbSendText";
      this.bbSendText.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      // 
      // bbSendCSV
      // 
      this.bbSendCSV.Caption = "CSV Document";
      this.bbSendCSV.Id = 13;
      this.bbSendCSV.Name = "bbSendCSV";
      this.bbSendCSV.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      // 
      // bbSendRTF
      // 
      this.bbSendRTF.Caption = "Rich Text Document";
      this.bbSendRTF.Id = 14;
      this.bbSendRTF.Name = "bbSendRTF";
      this.bbSendRTF.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      // 
      // bbExit
      // 
      this.bbExit.Caption = "Exit";
      this.bbExit.Hint = "Close this report.";
      this.bbExit.Id = 9;
      this.bbExit.ImageIndex = 13;
      this.bbExit.Name = "bbExit";
      this.bbExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbExitItemClick);
      // 
      // bar2
      // 
      this.bar2.BarName = "Main menu";
      this.bar2.DockCol = 0;
      this.bar2.DockRow = 0;
      this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
      this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bsFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsView),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsBackground)});
      this.bar2.OptionsBar.AllowQuickCustomization = false;
      this.bar2.OptionsBar.DisableCustomization = true;
      this.bar2.OptionsBar.DrawDragBorder = false;
      this.bar2.OptionsBar.MultiLine = true;
      this.bar2.OptionsBar.UseWholeRow = true;
      this.bar2.Text = "Main menu";
      // 
      // bsFile
      // 
      this.bsFile.Caption = "&File";
      this.bsFile.Id = 0;
      this.bsFile.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPrintSetup),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbPrintDirect),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Caption, this.bsExportDocument, "&Export Document..", true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsSendEmail),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbExit, true)});
      this.bsFile.Name = "bsFile";
      // 
      // bsView
      // 
      this.bsView.Caption = "&View";
      this.bsView.Id = 1;
      this.bsView.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bsPageLayout),
            new DevExpress.XtraBars.LinkPersistInfo(this.bcToolbar, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bcStatusBar)});
      this.bsView.Name = "bsView";
      // 
      // bsPageLayout
      // 
      this.bsPageLayout.Caption = "&Page Layout";
      this.bsPageLayout.Id = 25;
      this.bsPageLayout.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bcFacing),
            new DevExpress.XtraBars.LinkPersistInfo(this.bcContinuous)});
      this.bsPageLayout.Name = "bsPageLayout";
      // 
      // bcFacing
      // 
      this.bcFacing.Caption = "&Facing";
      this.bcFacing.GroupIndex = 1;
      this.bcFacing.Id = 46;
      this.bcFacing.Name = "bcFacing";
      this.bcFacing.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bcFacingCheckedChanged);
      // 
      // bcContinuous
      // 
      this.bcContinuous.Caption = "&Continuous";
      this.bcContinuous.GroupIndex = 1;
      this.bcContinuous.Id = 49;
      this.bcContinuous.Name = "bcContinuous";
      this.bcContinuous.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bcFacingCheckedChanged);
      // 
      // bcToolbar
      // 
      this.bcToolbar.BindableChecked = true;
      this.bcToolbar.Caption = "&Toolbar";
      this.bcToolbar.Checked = true;
      this.bcToolbar.Id = 28;
      this.bcToolbar.Name = "bcToolbar";
      this.bcToolbar.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bcToolbarCheckedChanged);
      // 
      // bcStatusBar
      // 
      this.bcStatusBar.BindableChecked = true;
      this.bcStatusBar.Caption = "&Status Bar";
      this.bcStatusBar.Checked = true;
      this.bcStatusBar.Id = 29;
      this.bcStatusBar.Name = "bcStatusBar";
      this.bcStatusBar.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bcStatusBarCheckedChanged);
      // 
      // bsBackground
      // 
      this.bsBackground.Caption = "&Background";
      this.bsBackground.Id = 2;
      this.bsBackground.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.beColor),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbWatermark)});
      this.bsBackground.Name = "bsBackground";
      this.bsBackground.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      // 
      // bar3
      // 
      this.bar3.BarName = "Status bar";
      this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
      this.bar3.DockCol = 0;
      this.bar3.DockRow = 0;
      this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
      this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bsCurrentPage),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsTotalPages),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsZoomFactor)});
      this.bar3.OptionsBar.AllowQuickCustomization = false;
      this.bar3.OptionsBar.DrawDragBorder = false;
      this.bar3.OptionsBar.UseWholeRow = true;
      this.bar3.Text = "Status bar";
      // 
      // bsCurrentPage
      // 
      this.bsCurrentPage.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
      this.bsCurrentPage.Caption = "bsCurrentPage";
      this.bsCurrentPage.Id = 32;
      this.bsCurrentPage.Name = "bsCurrentPage";
      this.bsCurrentPage.Size = new System.Drawing.Size(32, 0);
      this.bsCurrentPage.TextAlignment = System.Drawing.StringAlignment.Near;
      this.bsCurrentPage.Width = 32;
      // 
      // bsTotalPages
      // 
      this.bsTotalPages.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
      this.bsTotalPages.Caption = "bsTotalPages";
      this.bsTotalPages.Id = 33;
      this.bsTotalPages.Name = "bsTotalPages";
      this.bsTotalPages.Size = new System.Drawing.Size(32, 0);
      this.bsTotalPages.TextAlignment = System.Drawing.StringAlignment.Near;
      this.bsTotalPages.Width = 32;
      // 
      // bsZoomFactor
      // 
      this.bsZoomFactor.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
      this.bsZoomFactor.Caption = "bsZoomFactor";
      this.bsZoomFactor.Id = 34;
      this.bsZoomFactor.Name = "bsZoomFactor";
      this.bsZoomFactor.Size = new System.Drawing.Size(32, 0);
      this.bsZoomFactor.TextAlignment = System.Drawing.StringAlignment.Near;
      this.bsZoomFactor.Width = 32;
      // 
      // barDockControlTop
      // 
      this.barDockControlTop.CausesValidation = false;
      this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
      this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
      this.barDockControlTop.Size = new System.Drawing.Size(1064, 55);
      // 
      // barDockControlBottom
      // 
      this.barDockControlBottom.CausesValidation = false;
      this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.barDockControlBottom.Location = new System.Drawing.Point(0, 560);
      this.barDockControlBottom.Size = new System.Drawing.Size(1064, 25);
      // 
      // barDockControlLeft
      // 
      this.barDockControlLeft.CausesValidation = false;
      this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
      this.barDockControlLeft.Location = new System.Drawing.Point(0, 55);
      this.barDockControlLeft.Size = new System.Drawing.Size(0, 505);
      // 
      // barDockControlRight
      // 
      this.barDockControlRight.CausesValidation = false;
      this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
      this.barDockControlRight.Location = new System.Drawing.Point(1064, 55);
      this.barDockControlRight.Size = new System.Drawing.Size(0, 505);
      // 
      // imageCollection1
      // 
      this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
      // 
      // bbSendExcel
      // 
      this.bbSendExcel.Caption = "Excel Document";
      this.bbSendExcel.Id = 15;
      this.bbSendExcel.Name = "bbSendExcel";
      // 
      // beMultiplePages
      // 
      this.beMultiplePages.Caption = "MultPages";
      this.beMultiplePages.Edit = this.repositoryItemComboBox2;
      this.beMultiplePages.Id = 44;
      this.beMultiplePages.Name = "beMultiplePages";
      // 
      // repositoryItemComboBox2
      // 
      this.repositoryItemComboBox2.AutoHeight = false;
      this.repositoryItemComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repositoryItemComboBox2.Items.AddRange(new object[] {
            "1 x 1 Pages",
            "1 x 2 Pages",
            "1 x 3 Pages",
            "2 x 1 Pages",
            "2 x 2 Pages",
            "2 x 3 Pages"});
      this.repositoryItemComboBox2.Name = "repositoryItemComboBox2";
      // 
      // barEditItem1
      // 
      this.barEditItem1.Caption = "barEditItem1";
      this.barEditItem1.Edit = this.repositoryItemImageComboBox1;
      this.barEditItem1.Id = 50;
      this.barEditItem1.Name = "barEditItem1";
      // 
      // repositoryItemImageComboBox1
      // 
      this.repositoryItemImageComboBox1.AutoHeight = false;
      this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
      // 
      // rtfExport
      // 
      this.rtfExport.EnableShapes = false;
      // 
      // saveFileDialog
      // 
      this.saveFileDialog.InitialDirectory = "%docs%";
      // 
      // ReportViewer
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1064, 585);
      this.Controls.Add(this.viewer);
      this.Controls.Add(this.barDockControlLeft);
      this.Controls.Add(this.barDockControlRight);
      this.Controls.Add(this.barDockControlBottom);
      this.Controls.Add(this.barDockControlTop);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "ReportViewer";
      this.Text = "Form2";
      this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.viewerKeyPress);
      this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.viewerMouseClick);
      ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
