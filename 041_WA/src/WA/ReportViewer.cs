/*
 * Shows a built report in an ActiveReports viewer, with DevExpress menu, tool and status bars in
 * place of the viewer's own toolstrip. The constructor binds the report's document to the viewer.
 * OnLoad restores the window, fills the status captions, and hooks the hidden toolstrip's page box
 * so the page caption stays current. Zoom flows both ways: viewer changes reach
 * viewer_ZoomChanged, which updates the status bar and the zoom combo, and combo edits reach
 * beZoomEditValueChanged, which sets viewer.Zoom. Export handlers ask for a file name and then run
 * one export component on the viewer's document, while print setup and background colour restart
 * and re-run the report.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using ALROREN.Shared;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Viewer.Win;
using GrapeCity.ActiveReports.Export.Html.Section;
using GrapeCity.ActiveReports.Export.Pdf.Section;
using GrapeCity.ActiveReports.Export.Xml.Section;
using GrapeCity.ActiveReports.Export.Excel.Section;
using GrapeCity.ActiveReports.Export.Word.Section;
using GrapeCity.ActiveReports.Export.Image.Tiff.Section;
using GrapeCity.Viewer.Common.Model;

namespace WA {
    public partial class ReportViewer : Form {
        /// <summary>
        /// Kept so print setup and colour changes can Restart and Run the same report; its Name
        /// also titles the window and exports.
        /// </summary>
        private readonly SectionReport report = null;
        /// <summary>
        /// While true, beZoomEditValueChanged ignores combo edits; only UpdateZoomText sets it,
        /// around its own write to the combo.
        /// </summary>
        private bool suppressZoomChange = false;
        /// <summary>
        /// Tab index preselected when the print setup form opens; callers can set it but not read
        /// it.
        /// </summary>
        public int SetupPage { private get; set; }

        /// <summary>
        /// rpt is dereferenced at once, so it must not be null.
        /// </summary>
        public ReportViewer(SectionReport rpt) {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.report = rpt;
            this.viewer.Document = rpt.Document;
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // Uses the same registry key that OnClosing saves to, so position and size carry over
            // between openings.
            DevExHelper.RestoreWindowPos(this, Global.RegSubKey);
            this.Text = report.Name;
            this.bcFacing.Checked = this.viewer.ViewType == ViewType.SinglePage;
            // Pages are one-based; the viewer starts on page 1.
            this.bsCurrentPage.Caption = "Current Page: 1";
            this.bsTotalPages.Caption = "Total Pages: " + report.Document.Pages.Count;
            this.UpdateZoomText();
            // The built-in toolstrip is hidden, but its item at index 21 is still used; the cast
            // throws InvalidCastException if that item is not a ToolStripTextBox.
            this.viewer.Toolbar.ToolStrip.Visible = false;
            ToolStripTextBox txtCurrPage = (ToolStripTextBox)this.viewer.Toolbar.ToolStrip.Items[21];
            txtCurrPage.TextChanged += new EventHandler(this.PageNumberChanged);           
        }
        private void PageNumberChanged(object sender, EventArgs e) {
            // Reads viewer.CurrentPage rather than the text box text, so the caption shows the
            // page actually displayed.
            this.bsCurrentPage.Caption = "Current Page: " + this.viewer.CurrentPage;
        }
        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
            // Moves the real pointer 200 pixels right and down from the form's screen corner,
            // clicks there, then puts the pointer back where it was.
            System.Drawing.Point oldPos = MouseSimulator.Position;
            MouseSimulator.Position = new System.Drawing.Point(this.Left + 200, this.Top + 200);
            MouseSimulator.Click(MouseButton.Left);
            MouseSimulator.Position = oldPos; 
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
            // Runs whenever the form closes, including through Exit.
            DevExHelper.SaveWindowPos(this, Global.RegSubKey);
            Global.WriteSettings(null);
        }

        /// <summary>
        /// Turns viewer.Zoom into text: -1 is "Page Width", -2 is "Whole Page", and other values
        /// become whole percents, e.g. 0.95 gives "95%". Float steps from the zoom buttons can
        /// drift, and the rounding hides that. Writing beZoom.EditValue raises
        /// beZoomEditValueChanged.
        /// </summary>
        private void viewer_ZoomChanged(object sender, ZoomChangedEventArgs e) {
            string zoom;
            if(Global.FEqual(this.viewer.Zoom, -1)) {
                zoom = "Page Width";
            }
            else if(Global.FEqual(this.viewer.Zoom, -2)) {
                zoom = "Whole Page";
            }
            else {
                zoom = Math.Round(this.viewer.Zoom * 100, 0) + "%";
            }
            this.bsZoomFactor.Caption = "Zoom Factor: " + zoom;
            this.beZoom.EditValue = zoom;
        }

        /// <summary>
        /// Captioned "Zoom -": it lowers the zoom. A fit mode (negative zoom) resets to 100%. Above
        /// 0.11 it steps down by 0.05 up to 1 and by 0.1 above 1, e.g. 1.5 gives 1.4 and 1.0 gives
        /// 0.95. At 0.11 or below it stays unchanged, so about 10% is the floor.
        /// </summary>
        private void bbZoomInItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            float zoom = this.viewer.Zoom;
            if(zoom < 0) {
                zoom = 1;
            }
            else if(zoom > 0.11) {
                if(zoom <= 1) {
                    zoom -= 0.05F;
                }
                else {
                    zoom -= 0.1F;
                }
            }
            this.viewer.Zoom = zoom;
        }

        /// <summary>
        /// Captioned "Zoom +": fit modes reset to 100%. Below 1 it adds 0.05, below 5 it adds 0.1,
        /// e.g. 0.95 gives 1.0 and 4.95 gives 5.05. Once zoom reaches 5 or more it stays unchanged.
        /// </summary>
        private void bbZoomOutItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            float zoom = this.viewer.Zoom;
            if(zoom < 0) {
                zoom = 1;
            }
            else if(zoom < 1) {
                zoom += 0.05F;
            }
            else if(zoom < 5) {
                zoom += 0.1F;
            }
            this.viewer.Zoom = zoom;
        }

        /// <summary>
        /// "150%" becomes 1.5, "Page Width" becomes -1 and "Whole Page" becomes -2. Text matching
        /// none of these is ignored. Typed text ending in "%" that is not a number makes
        /// Convert.ToSingle throw FormatException.
        /// </summary>
        private void beZoomEditValueChanged(object sender, EventArgs e) {
            if(!this.suppressZoomChange) {
                string zoom = (string)this.beZoom.EditValue;
                if(zoom.EndsWith("%")) {
                    float val = Convert.ToSingle(zoom.Substring(0, zoom.Length - 1)) / 100.0F;
                    this.viewer.Zoom = val;
                }
                else if(zoom.StartsWith("Page")) {
                    this.viewer.Zoom = -1;
                }
                else if(zoom.StartsWith("Whole")) {
                    this.viewer.Zoom = -2;
                }
            }
        }

        /// <summary>
        /// The first page is 1 and the last is Pages.Count.
        /// </summary>
        private void bbFirstPageItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            this.viewer.CurrentPage = 1;
        }

        private void bbPrevPageItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // These bounds checks keep paging within 1..Pages.Count.
            if(this.viewer.CurrentPage > 1) {
                this.viewer.CurrentPage -= 1;
            }
        }

        private void bbNextPageItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            if(this.viewer.CurrentPage < this.viewer.Document.Pages.Count) {
                this.viewer.CurrentPage += 1;
            }
        }

        private void bbLastPageItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            this.viewer.CurrentPage = this.viewer.Document.Pages.Count;
        }

        private void bbPrintItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // The first argument opens the print dialog, while the direct button below passes
            // false to print without it.
            report.Document.Print(true, true);
        }

        private void bbPrintDirectItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            report.Document.Print(false, true);
        }

        /// <summary>
        /// Shared by PDF export and email so both files carry the same metadata. The author,
        /// keywords and subject are left blank.
        /// </summary>
        private void ExportPDF(string fileName) {
            pdfExport.Options.Application = "Worship Assistant";
            pdfExport.Options.Author = "";
            pdfExport.Options.Title = report.Name;
            pdfExport.ImageQuality = ImageQuality.Medium;
            pdfExport.Options.Keywords = "";
            pdfExport.Options.Subject = "";
            pdfExport.Export((GrapeCity.ActiveReports.Document.SectionDocument)this.viewer.Document, fileName);
        }
        private void bbExportPDFItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // One save dialog serves every format, so the filter and suggested name (the document
            // name plus extension) are reset on each use.
            saveFileDialog.Filter = "PDF Document|*.pdf";
            saveFileDialog.FileName = viewer.Document.Name + ".pdf";
            if(saveFileDialog.ShowDialog() == DialogResult.OK) {
                ExportPDF(saveFileDialog.FileName);
            }
        }

        private void bbExportHTMLItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            saveFileDialog.Filter = "HTML Document|*.htm;*.html";
            saveFileDialog.FileName = viewer.Document.Name + ".html";
            if(saveFileDialog.ShowDialog() == DialogResult.OK) {
                // MultiPage false writes the report as one HTML file rather than one per page.
                htmlExport.MultiPage = false;
                htmlExport.Title = report.Name;
                htmlExport.CharacterSet = HtmlCharacterSet.Unicode;
                htmlExport.Export((GrapeCity.ActiveReports.Document.SectionDocument)this.viewer.Document, saveFileDialog.FileName);
            }
        }

        private void bbExportCSVItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            saveFileDialog.Filter = "CSV Document|*.csv";
            saveFileDialog.FileName = viewer.Document.Name + ".csv";
            if(saveFileDialog.ShowDialog() == DialogResult.OK) {
                // Uses textExport, whose encoding the designer loads from resources.
                textExport.Export((GrapeCity.ActiveReports.Document.SectionDocument)this.viewer.Document, saveFileDialog.FileName);
            }
        }

        private void bbExportExcelItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            saveFileDialog.Filter = "Excel Document|*.xls";
            saveFileDialog.FileName = viewer.Document.Name + ".xls";
            if(saveFileDialog.ShowDialog() == DialogResult.OK) {
                // Grid lines are hidden here; the native Excel tweak is set in the designer.
                xlsExport.DisplayGridLines = false;
                this.xlsExport.Export((GrapeCity.ActiveReports.Document.SectionDocument)this.viewer.Document, saveFileDialog.FileName);
            }
        }

        private void bbExportRTFItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            saveFileDialog.Filter = "Rich Text Document|*.rtf";
            saveFileDialog.FileName = viewer.Document.Name + ".rtf";
            if(saveFileDialog.ShowDialog() == DialogResult.OK) {
                // rtfExport has shapes disabled in the designer.
                rtfExport.Export((GrapeCity.ActiveReports.Document.SectionDocument)this.viewer.Document, saveFileDialog.FileName);
            }
        }

        private void bbSendPDFItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // The PDF goes to Global.TempPath under the document name and stays there after the
            // email form closes.
            string fileName = Path.Combine(Global.TempPath, report.Document.Name + ".pdf");
            ExportPDF(fileName);
            using(EmailForm form = new EmailForm()) {
                form.AddAttachment(fileName, "Worship Assistant " + report.Name);
                form.ShowDialog();
            }
        }

        private void bbFindItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            this.viewer.ShowFindDialog();
        }

        /// <summary>
        /// Refreshes the status caption and combo from the current zoom without feeding the combo
        /// value back into the viewer. viewer_ZoomChanged uses neither argument, so null is passed
        /// for both.
        /// </summary>
        private void UpdateZoomText() {
            this.suppressZoomChange = true;
            this.viewer_ZoomChanged(null, null);
            this.suppressZoomChange = false;
        }
        /// <summary>
        /// Each grid button sets the view type and the rows and columns, then resyncs the zoom
        /// text. 1x1 only switches to single-page view.
        /// </summary>
        private void bb1x1PagesItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            LogHelper.LogVerbose("1x1");
            this.viewer.ViewType = ViewType.SinglePage;
            this.UpdateZoomText();
        }
        private void bb1x2PagesItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            LogHelper.LogVerbose("1x2");
            viewer.ViewType = ViewType.Multipage;
            viewer.MultiplePageRows = 1;
            viewer.MultiplePageCols = 2;
            this.UpdateZoomText();
        }
        private void bb1x3PagesItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            LogHelper.LogVerbose("1x3");
            viewer.ViewType = ViewType.Multipage;
            viewer.MultiplePageRows = 1;
            viewer.MultiplePageCols = 3;
            this.UpdateZoomText();
        }
        private void bb2x1PagesItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            LogHelper.LogVerbose("2x1");
            viewer.ViewType = ViewType.Multipage;
            viewer.MultiplePageRows = 2;
            viewer.MultiplePageCols = 1;
            this.UpdateZoomText();
        }
        private void bb2x2PagesItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            LogHelper.LogVerbose("2x2");
            viewer.ViewType = ViewType.Multipage;
            viewer.MultiplePageRows = 2;
            viewer.MultiplePageCols = 2;
            this.UpdateZoomText();
        }
        private void bb2x3PagesItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            LogHelper.LogVerbose("2x3");
            viewer.ViewType = ViewType.Multipage;
            viewer.MultiplePageRows = 2;
            viewer.MultiplePageCols = 3;
            this.UpdateZoomText();
        }

        private void bbPrintSetupItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // The dialog result is ignored: the report is always restarted, rebound and re-run
            // afterwards, so settings changed in the dialog show in the preview.
            PrintSetupForm setup = new PrintSetupForm();
            setup.tabControl.SelectedTabPageIndex = this.SetupPage;            
            setup.ShowDialog();
            this.viewer.Cursor = Cursors.WaitCursor;
            try {
                report.Restart();
                this.viewer.Document = report.Document;
                this.report.Run();
                this.viewer.Refresh();
            }
            finally { 
                // In finally, so the wait cursor is cleared even if Run throws.
                this.viewer.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Bound to both bcFacing and bcContinuous, which share GroupIndex 1 so only one is
        /// checked. Facing gives single-page view; otherwise the view is continuous.
        /// </summary>
        private void bcFacingCheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            this.viewer.ViewType = (this.bcFacing.Checked) ? ViewType.SinglePage : ViewType.Continuous;
        }
        private void bcToolbarCheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // bar1 is the toolbar and bar3 below is the status bar.
            this.bar1.Visible = this.bcToolbar.Checked;
        }
        private void bcStatusBarCheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            this.bar3.Visible = this.bcStatusBar.Checked;
        }
        /// <summary>
        /// Re-running rebuilds the pages, so the colour is applied to each new page afterwards.
        /// EditValue must hold a Color for the cast to succeed.
        /// </summary>
        private void beColorEditValueChanged(object sender, EventArgs e) {
            report.Restart();
            this.viewer.Document = report.Document;
            report.Run();
            foreach(GrapeCity.ActiveReports.Document.Section.Page page in report.Document.Pages) {
                page.BackColor = (Color)this.beColor.EditValue;
            }
            this.viewer.Refresh();
        }
        /// <summary>
        /// Write-only. These items have no visibility set in the designer, so they show until this
        /// is set to false.
        /// </summary>
        public bool AllowCSVAndXLS {
            set {
                if(value) {
                    this.bbExportCSV.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    this.bbExportExcel.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                else {
                    this.bbExportCSV.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    this.bbExportExcel.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
        }
        /// <summary>
        /// Bound to both the viewer's and the form's MouseClick, and the key handler below to the
        /// form's KeyPress, so the page caption is refreshed after navigation.
        /// </summary>
        private void viewerMouseClick(object sender, System.Windows.Forms.MouseEventArgs e) {
            this.bsCurrentPage.Caption = "Current Page: " + this.viewer.CurrentPage;
        }

        private void viewerKeyPress(object sender, KeyPressEventArgs e) {
            this.bsCurrentPage.Caption = "Current Page: " + this.viewer.CurrentPage;
        }

        private void bbExitItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // Closing runs OnClosing, which saves the window position and settings.
            this.Close();
        }
    }
}
