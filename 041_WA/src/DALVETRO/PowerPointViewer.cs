/*
 * Hosts up to three slide presentations side by side, each tied by index to a text box, a Select,
 * a Run and a Close button whose Tag holds that index. Select opens a file into its presentation.
 * Run fills the list with slide titles and shows the current slide. Slide-change callbacks from
 * the slide show are marshalled back to the UI thread to refresh the preview picture, title label
 * and list selection. Closing the form closes every presentation and the shared application,
 * remembers the chosen paths in static fields, and deletes temporary "pptemp" files.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Filtering;

namespace DALVETRO
{
    public class PowerPointViewer : XtraForm
    {
        /// <summary>
        /// Upper bound for tag lookups; it must equal the length of presentations and the number of
        /// numbered control sets.
        /// </summary>
        private const int nrPresentations = 3;

        /// <summary>
        /// Array position i pairs with the controls named textBox{i}, btnSelect{i}, btnRun{i} and
        /// btnClose{i}.
        /// </summary>
        private readonly Presentation[] presentations;

        /// <summary>
        /// Static so the last chosen paths survive into the next instance of this form within the
        /// process; OnClosed writes them back.
        /// </summary>
        private static string PPViewerFile1 =
            @"D:\Media\PowerPoints\3-5-06 Sample Presentation.ppt";

        private static string PPViewerFile2;
        private static string PPViewerFile3;

        private IContainer components;
        private PictureBox pictureBox;
        private TextBox textBox0;
        private TextBox textBox1;
        private TextBox textBox2;
        private SimpleButton btnSelect0;
        private SimpleButton btnSelect1;
        private SimpleButton btnRun0;
        private SimpleButton btnSelect2;
        private SimpleButton btnRun2;
        private SimpleButton btnRun1;
        private OpenFileDialog openFileDialog;
        private SimpleButton btnPrevious;
        private SimpleButton btnNext;
        private LabelControl lblTitle;
        private SimpleButton btnClose1;
        private SimpleButton btnClose2;
        private SimpleButton btnClose0;
        private ListBoxControl listBoxControl;

        public PowerPointViewer()
        {
            // Each presentation gets the same two callbacks; they tell the owning presentation
            // apart by its slide show window.
            presentations = new[]
            {
                new Presentation(UpdateUIOnSlideChange, PPAppSlideShowNextSlide),
                new Presentation(UpdateUIOnSlideChange, PPAppSlideShowNextSlide),
                new Presentation(UpdateUIOnSlideChange, PPAppSlideShowNextSlide)
            };
            // Must run before the text boxes below are touched, since it creates them.
            InitializeComponent();
            if (File.Exists(PPViewerFile1))
            {
                textBox0.Text = PPViewerFile1;
            }
            if (File.Exists(PPViewerFile2))
            {
                textBox1.Text = PPViewerFile2;
            }
            if (File.Exists(PPViewerFile3))
            {
                textBox2.Text = PPViewerFile3;
            }
            UpdateButtons();
        }

        /// <summary>
        /// Signature used to post a slide-change refresh onto the UI thread.
        /// </summary>
        private delegate void UpdateUIDelegate(Microsoft.Office.Interop.PowerPoint.SlideShowWindow ssWin);

        #region Form Events

        private void UpdateUIOnSlideChange(
            Microsoft.Office.Interop.PowerPoint.SlideShowWindow ssWin)
        {
            // Only the first presentation that owns the window updates the preview; a window owned
            // by none leaves the UI unchanged.
            foreach (var pres in presentations)
            {
                if (pres.OwnsSlideShowWindow(ssWin))
                {
                    pictureBox.Image = pres.CurrentSlideImage;
                    lblTitle.Text = pres.SlideTitle;
                    listBoxControl.SelectedIndex = pres.SlideIndex;
                    return;
                }
            }
        }

        private void PPAppSlideShowNextSlide(
            Microsoft.Office.Interop.PowerPoint.SlideShowWindow ssWin)
        {
            // When called from a non-UI thread, the refresh is queued with BeginInvoke so the
            // controls are touched only on their own thread.
            if (InvokeRequired)
            {
                UpdateUIDelegate uid = UpdateUIOnSlideChange;
                BeginInvoke(uid, new object[] { ssWin });
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            // Presentations are closed before the application they share.
            foreach (var pres in presentations)
            {
                pres.ClosePresentation();
            }
            Presentation.ClosePowerPoint();
            PPViewerFile1 = textBox0.Text;
            PPViewerFile2 = textBox1.Text;
            PPViewerFile3 = textBox2.Text;
            // Deletes every file in the shared temp folder whose name starts with "pptemp".
            string[] files = Directory.GetFiles(ALROREN.Shared.Global.TempPath, "pptemp*.*");
            foreach (var file in files)
            {
                File.Delete(file);
            }
            base.OnClosed(e);
        }

        private Presentation GetPresentationByTag(object sender)
        {
            // A Tag of "2" yields presentations[2]; a sender with no Tag converts to 0; anything
            // outside 0 to 2 yields null.
            var i = System.Convert.ToInt32((sender as Control)?.Tag);
            return (i >=0 && i < nrPresentations) ? presentations[i] : null;
        }

        private void btnSelectClick(object sender, EventArgs e)
        {
            var pres = GetPresentationByTag(sender);
            var tag = System.Convert.ToInt32((sender as Control)?.Tag);
            // The text box is found by name, so renaming a text box breaks this lookup.
            var textBox = (TextBox) Controls["textBox" + tag];
            // The dialog opens on the path already shown.
            openFileDialog.FileName = textBox.Text;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                textBox.Text = openFileDialog.FileName;
                pres.OpenPresentation(textBox.Text);
            }
            UpdateButtons();
        }

        private void RunPresentation( Presentation pres)
        {
            pres.Run();
            // BeginUpdate and EndUpdate keep the list from redrawing once per added title.
            listBoxControl.BeginUpdate();
            listBoxControl.Items.Clear();
            for (var i = 0; i < pres.SlideCount; i++)
            {
                listBoxControl.Items.Add(pres.GetSlideTitle(i));
            }
            pres.Run();
            listBoxControl.EndUpdate();
            listBoxControl.SelectedIndex = 0;
            // Refreshes the preview right away instead of waiting for the next slide-change
            // callback.
            UpdateUIOnSlideChange(pres.ppWindow);
        }

        private void btnRunClick(object sender, EventArgs e)
        {
            var pres = GetPresentationByTag(sender);
            RunPresentation(pres);
            UpdateButtons();
        }

        private void btnCloseClick(object sender, EventArgs e)
        {
            var pres = GetPresentationByTag(sender);
            listBoxControl.Items.Clear();
            pictureBox.Image = null;
            // Each loaded presentation other than the one being closed is run again, and each run
            // refills the list, so the last one in array order ends up shown. Closing 0 with 1 and
            // 2 loaded runs 1, then 2.
            foreach (var p in presentations)
            {
                if (!ReferenceEquals(pres, p))
                {
                    if (p.Loaded)
                    {
                        RunPresentation(p);
                    }
                }
            }
            pres.ClosePresentation();
            UpdateButtons();
        }

        private void btnPreviousClick(object sender, EventArgs e)
        {
            // Acts on the application's active presentation only when a slide show window is open.
            if (Presentation.ppApplication.SlideShowWindows.Count > 0)
            {
                Presentation.ppApplication.ActivePresentation.SlideShowWindow.View.Previous();
            }
            UpdateButtons();
        }

        private void btnNextClick(object sender, EventArgs e)
        {
            if (Presentation.ppApplication.SlideShowWindows.Count > 0)
            {
                Presentation.ppApplication.ActivePresentation.SlideShowWindow.View.Next();
            }
            UpdateButtons();
        }

        #endregion

        private void UpdateButtons()
        {
            var i = 0;
            foreach (var p in presentations)
            {
                // Select is blocked while that presentation is running; Run and Close need a
                // loaded file.
                Controls["btnSelect" + i].Enabled = !p.Running;
                Controls["btnRun" + i].Enabled = p.Loaded;
                Controls["btnClose" + i].Enabled = p.Loaded;
                ++i;
            }
            btnPrevious.Enabled = Presentation.ppApplication.SlideShowWindows.Count > 0;
            btnNext.Enabled = Presentation.ppApplication.SlideShowWindows.Count > 0;
        }

        /// <summary>
        /// Returns the loaded presentation that owns the active slide show window, or null if none
        /// does.
        /// </summary>
        private Presentation GetActivePresentation()
        {
            foreach (var pres in presentations)
            {
                if (pres.Loaded)
                {
                    if (pres.OwnsSlideShowWindow(Presentation.ppApplication.ActivePresentation.SlideShowWindow))
                    {
                        return pres;
                    }
                }
            }
            return null;
        }

        private void listBoxControlClick(object sender, EventArgs e)
        {
            var pres = GetActivePresentation();
            if (pres != null)
            {
                // Clicking a title jumps the slide show to that slide.
                pres.SlideIndex = listBoxControl.SelectedIndex;
            }
        }

        private void listBoxControlDrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            Presentation pres = GetActivePresentation();
            if (pres != null)
            {
                // Selected item gets a blue background, others white.
                e.Graphics.FillRectangle(e.Index == listBoxControl.SelectedIndex
                    ? new SolidBrush(Color.Blue) : new SolidBrush(Color.White), e.Bounds);
                // A 10-pixel margin sits above and below a 4:3 thumbnail centred in the item. With
                // ItemHeight 110, h is 90 and w is 120. Integer division rounds h down to a
                // multiple of 3 first, so h 91 also gives w 120.
                int h = listBoxControl.ItemHeight - 20;
                int w = (h/3)*4;
                Rectangle rectangle = new Rectangle(e.Bounds.Left + (e.Bounds.Width - w)/2, e.Bounds.Top + 10, w, h);
                e.Graphics.DrawImage(pres.GetSlideImage(e.Index), rectangle);
                // Suppresses default text drawing; without an active presentation, items draw as
                // plain titles.
                e.Handled = true;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created non-control components; controls are disposed by
            // the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout; the Tag values "0" to "2" and the Click wiring here link each
        /// control set to its presentation.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.textBox0 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.btnSelect0 = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelect1 = new DevExpress.XtraEditors.SimpleButton();
            this.btnRun0 = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelect2 = new DevExpress.XtraEditors.SimpleButton();
            this.btnRun2 = new DevExpress.XtraEditors.SimpleButton();
            this.btnRun1 = new DevExpress.XtraEditors.SimpleButton();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.btnPrevious = new DevExpress.XtraEditors.SimpleButton();
            this.btnNext = new DevExpress.XtraEditors.SimpleButton();
            this.lblTitle = new DevExpress.XtraEditors.LabelControl();
            this.btnClose1 = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose2 = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose0 = new DevExpress.XtraEditors.SimpleButton();
            this.listBoxControl = new DevExpress.XtraEditors.ListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControl)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.Location = new System.Drawing.Point(313, 129);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(401, 314);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox.TabIndex = 1;
            this.pictureBox.TabStop = false;
            // 
            // textBox0
            // 
            this.textBox0.Location = new System.Drawing.Point(294, 23);
            this.textBox0.Name = "textBox0";
            this.textBox0.Size = new System.Drawing.Size(443, 20);
            this.textBox0.TabIndex = 2;
            this.textBox0.Tag = "0";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(294, 49);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(443, 20);
            this.textBox1.TabIndex = 3;
            this.textBox1.Tag = "1";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(294, 75);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(443, 20);
            this.textBox2.TabIndex = 4;
            this.textBox2.Tag = "2";
            // 
            // btnSelect0
            // 
            this.btnSelect0.Location = new System.Drawing.Point(743, 23);
            this.btnSelect0.Name = "btnSelect0";
            this.btnSelect0.Size = new System.Drawing.Size(57, 23);
            this.btnSelect0.TabIndex = 5;
            this.btnSelect0.Tag = "0";
            this.btnSelect0.Text = "Select";
            this.btnSelect0.Click += new System.EventHandler(this.btnSelectClick);
            // 
            // btnSelect1
            // 
            this.btnSelect1.Location = new System.Drawing.Point(743, 49);
            this.btnSelect1.Name = "btnSelect1";
            this.btnSelect1.Size = new System.Drawing.Size(57, 23);
            this.btnSelect1.TabIndex = 6;
            this.btnSelect1.Tag = "1";
            this.btnSelect1.Text = "Select";
            this.btnSelect1.Click += new System.EventHandler(this.btnSelectClick);
            // 
            // btnRun0
            // 
            this.btnRun0.Location = new System.Drawing.Point(806, 23);
            this.btnRun0.Name = "btnRun0";
            this.btnRun0.Size = new System.Drawing.Size(57, 23);
            this.btnRun0.TabIndex = 7;
            this.btnRun0.Tag = "0";
            this.btnRun0.Text = "Run";
            this.btnRun0.Click += new System.EventHandler(this.btnRunClick);
            // 
            // btnSelect2
            // 
            this.btnSelect2.Location = new System.Drawing.Point(743, 75);
            this.btnSelect2.Name = "btnSelect2";
            this.btnSelect2.Size = new System.Drawing.Size(57, 23);
            this.btnSelect2.TabIndex = 8;
            this.btnSelect2.Tag = "2";
            this.btnSelect2.Text = "Select";
            this.btnSelect2.Click += new System.EventHandler(this.btnSelectClick);
            // 
            // btnRun2
            // 
            this.btnRun2.Location = new System.Drawing.Point(806, 75);
            this.btnRun2.Name = "btnRun2";
            this.btnRun2.Size = new System.Drawing.Size(57, 23);
            this.btnRun2.TabIndex = 9;
            this.btnRun2.Tag = "2";
            this.btnRun2.Text = "Run";
            this.btnRun2.Click += new System.EventHandler(this.btnRunClick);
            // 
            // btnRun1
            // 
            this.btnRun1.Location = new System.Drawing.Point(806, 46);
            this.btnRun1.Name = "btnRun1";
            this.btnRun1.Size = new System.Drawing.Size(57, 23);
            this.btnRun1.TabIndex = 10;
            this.btnRun1.Tag = "1";
            this.btnRun1.Text = "Run";
            this.btnRun1.Click += new System.EventHandler(this.btnRunClick);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "ppt";
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(788, 117);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(75, 23);
            this.btnPrevious.TabIndex = 11;
            this.btnPrevious.Text = "Previous";
            this.btnPrevious.Click += new System.EventHandler(this.btnPreviousClick);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(788, 146);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 12;
            this.btnNext.Text = "Next";
            this.btnNext.Click += new System.EventHandler(this.btnNextClick);
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new System.Drawing.Point(562, 446);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(35, 13);
            this.lblTitle.TabIndex = 13;
            this.lblTitle.Text = "BLAH";
            // 
            // btnClose1
            // 
            this.btnClose1.Location = new System.Drawing.Point(869, 46);
            this.btnClose1.Name = "btnClose1";
            this.btnClose1.Size = new System.Drawing.Size(57, 23);
            this.btnClose1.TabIndex = 16;
            this.btnClose1.Tag = "1";
            this.btnClose1.Text = "Close";
            this.btnClose1.Click += new System.EventHandler(this.btnCloseClick);
            // 
            // btnClose2
            // 
            this.btnClose2.Location = new System.Drawing.Point(869, 75);
            this.btnClose2.Name = "btnClose2";
            this.btnClose2.Size = new System.Drawing.Size(57, 23);
            this.btnClose2.TabIndex = 15;
            this.btnClose2.Tag = "2";
            this.btnClose2.Text = "Close";
            this.btnClose2.Click += new System.EventHandler(this.btnCloseClick);
            // 
            // btnClose0
            // 
            this.btnClose0.Location = new System.Drawing.Point(869, 23);
            this.btnClose0.Name = "btnClose0";
            this.btnClose0.Size = new System.Drawing.Size(57, 23);
            this.btnClose0.TabIndex = 14;
            this.btnClose0.Tag = "0";
            this.btnClose0.Text = "Close";
            this.btnClose0.Click += new System.EventHandler(this.btnCloseClick);
            // 
            // listBoxControl
            // 
            this.listBoxControl.Location = new System.Drawing.Point(12, 23);
            this.listBoxControl.Name = "listBoxControl";
            this.listBoxControl.Size = new System.Drawing.Size(276, 420);
            this.listBoxControl.TabIndex = 17;
            this.listBoxControl.Click += new System.EventHandler(this.listBoxControlClick);
            this.listBoxControl.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.listBoxControlDrawItem);
            // 
            // PowerPointViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(928, 749);
            this.Controls.Add(this.listBoxControl);
            this.Controls.Add(this.btnClose1);
            this.Controls.Add(this.btnClose2);
            this.Controls.Add(this.btnClose0);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnRun1);
            this.Controls.Add(this.btnRun2);
            this.Controls.Add(this.btnSelect2);
            this.Controls.Add(this.btnRun0);
            this.Controls.Add(this.btnSelect1);
            this.Controls.Add(this.btnSelect0);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.textBox0);
            this.Controls.Add(this.pictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PowerPointViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Power Point Viewer";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
