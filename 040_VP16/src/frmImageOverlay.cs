/*
 * Runs a fixed-size modal dialog that edits image overlay settings: an on/off check box, an image
 * file name with a Browse button, left and top offsets, and a transparency slider. The caller sets
 * the public properties before showing the form and reads them back after it closes with
 * DialogResult.OK. The public properties read and write the controls directly, so the controls are
 * the only store of these values. Each check box change, and the Load event, runs SetControls, so
 * the other inputs are enabled only while the overlay is switched on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace VP16
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class frmImageOverlay : Form
    {
        public frmImageOverlay()
        {
            Load += frmImageOverlay_Load;
            InitializeComponent();
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            TableLayoutPanel1 = new TableLayoutPanel();
            OK_Button = new Button();
            Cancel_Button = new Button();
            CheckBoxUseImageOverlay = new CheckBox();
            LabelFilename = new Label();
            TextBoxFilename = new TextBox();
            ButtonBrowseForFile = new Button();
            NumericUpDownLeft = new NumericUpDown();
            NumericUpDownTop = new NumericUpDown();
            LabelLeft = new Label();
            LabelTop = new Label();
            TrackBarTransparency = new TrackBar();
            LabelTransparency = new Label();
            OpenFileDialog1 = new OpenFileDialog();
            TableLayoutPanel1.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)NumericUpDownLeft).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)NumericUpDownTop).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)TrackBarTransparency).BeginInit();
            SuspendLayout();
            // 
            // TableLayoutPanel1
            // 
            TableLayoutPanel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            TableLayoutPanel1.ColumnCount = 2;
            TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            TableLayoutPanel1.Controls.Add(OK_Button, 0, 0);
            TableLayoutPanel1.Controls.Add(Cancel_Button, 1, 0);
            TableLayoutPanel1.Location = new Point(426, 160);
            TableLayoutPanel1.Name = "TableLayoutPanel1";
            TableLayoutPanel1.RowCount = 1;
            TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            TableLayoutPanel1.Size = new Size(146, 29);
            TableLayoutPanel1.TabIndex = 3;
            // 
            // OK_Button
            // 
            OK_Button.Anchor = AnchorStyles.None;
            OK_Button.Location = new Point(3, 3);
            OK_Button.Name = "OK_Button";
            OK_Button.Size = new Size(67, 23);
            OK_Button.TabIndex = 0;
            OK_Button.Text = "OK";
            // 
            // Cancel_Button
            // 
            Cancel_Button.Anchor = AnchorStyles.None;
            Cancel_Button.DialogResult = DialogResult.Cancel;
            Cancel_Button.Location = new Point(76, 3);
            Cancel_Button.Name = "Cancel_Button";
            Cancel_Button.Size = new Size(67, 23);
            Cancel_Button.TabIndex = 1;
            Cancel_Button.Text = "Cancel";
            // 
            // CheckBoxUseImageOverlay
            // 
            CheckBoxUseImageOverlay.AutoSize = true;
            CheckBoxUseImageOverlay.Location = new Point(13, 13);
            CheckBoxUseImageOverlay.Name = "CheckBoxUseImageOverlay";
            CheckBoxUseImageOverlay.Size = new Size(113, 17);
            CheckBoxUseImageOverlay.TabIndex = 0;
            CheckBoxUseImageOverlay.Text = "Use image overlay";
            CheckBoxUseImageOverlay.UseVisualStyleBackColor = true;
            // 
            // LabelFilename
            // 
            LabelFilename.AutoSize = true;
            LabelFilename.Location = new Point(31, 39);
            LabelFilename.Name = "LabelFilename";
            LabelFilename.Size = new Size(55, 13);
            LabelFilename.TabIndex = 1;
            LabelFilename.Text = "File name:";
            // 
            // TextBoxFilename
            // 
            TextBoxFilename.Location = new Point(124, 36);
            TextBoxFilename.Name = "TextBoxFilename";
            TextBoxFilename.Size = new Size(364, 20);
            TextBoxFilename.TabIndex = 2;
            // 
            // ButtonBrowseForFile
            // 
            ButtonBrowseForFile.Location = new Point(494, 34);
            ButtonBrowseForFile.Name = "ButtonBrowseForFile";
            ButtonBrowseForFile.Size = new Size(75, 23);
            ButtonBrowseForFile.TabIndex = 3;
            ButtonBrowseForFile.Text = "Browse";
            ButtonBrowseForFile.UseVisualStyleBackColor = true;
            // 
            // NumericUpDownLeft
            // 
            NumericUpDownLeft.Location = new Point(124, 62);
            NumericUpDownLeft.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            NumericUpDownLeft.Name = "NumericUpDownLeft";
            NumericUpDownLeft.Size = new Size(59, 20);
            NumericUpDownLeft.TabIndex = 5;
            NumericUpDownLeft.TextAlign = HorizontalAlignment.Right;
            // 
            // NumericUpDownTop
            // 
            NumericUpDownTop.Location = new Point(124, 88);
            NumericUpDownTop.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            NumericUpDownTop.Name = "NumericUpDownTop";
            NumericUpDownTop.Size = new Size(59, 20);
            NumericUpDownTop.TabIndex = 7;
            NumericUpDownTop.TextAlign = HorizontalAlignment.Right;
            // 
            // LabelLeft
            // 
            LabelLeft.AutoSize = true;
            LabelLeft.Location = new Point(31, 64);
            LabelLeft.Name = "LabelLeft";
            LabelLeft.Size = new Size(28, 13);
            LabelLeft.TabIndex = 4;
            LabelLeft.Text = "Left:";
            // 
            // LabelTop
            // 
            LabelTop.AutoSize = true;
            LabelTop.Location = new Point(31, 90);
            LabelTop.Name = "LabelTop";
            LabelTop.Size = new Size(29, 13);
            LabelTop.TabIndex = 6;
            LabelTop.Text = "Top:";
            // 
            // TrackBarTransparency
            // 
            TrackBarTransparency.Location = new Point(124, 114);
            TrackBarTransparency.Maximum = 100;
            TrackBarTransparency.Name = "TrackBarTransparency";
            TrackBarTransparency.Size = new Size(445, 45);
            TrackBarTransparency.TabIndex = 9;
            TrackBarTransparency.TickStyle = TickStyle.None;
            TrackBarTransparency.Value = 50;
            // 
            // LabelTransparency
            // 
            LabelTransparency.AutoSize = true;
            LabelTransparency.Location = new Point(31, 117);
            LabelTransparency.Name = "LabelTransparency";
            LabelTransparency.Size = new Size(75, 13);
            LabelTransparency.TabIndex = 8;
            LabelTransparency.Text = "Transparency:";
            // 
            // OpenFileDialog1
            // 
            OpenFileDialog1.FileName = "OpenFileDialog1";
            // 
            // frmImageOverlay
            // 
            AcceptButton = OK_Button;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = Cancel_Button;
            ClientSize = new Size(584, 201);
            Controls.Add(LabelTransparency);
            Controls.Add(TrackBarTransparency);
            Controls.Add(LabelTop);
            Controls.Add(LabelLeft);
            Controls.Add(NumericUpDownTop);
            Controls.Add(NumericUpDownLeft);
            Controls.Add(ButtonBrowseForFile);
            Controls.Add(TextBoxFilename);
            Controls.Add(LabelFilename);
            Controls.Add(CheckBoxUseImageOverlay);
            Controls.Add(TableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "frmImageOverlay";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Image Overlay Options";
            TableLayoutPanel1.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)NumericUpDownLeft).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)NumericUpDownTop).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)TrackBarTransparency).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        internal virtual TableLayoutPanel TableLayoutPanel1 { get; set; }
        private Button _OK_Button;

        internal virtual Button OK_Button
        {
            get
            {
                return _OK_Button;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The handler is detached from the old control before the new one is stored, so
                // swapping the button does not leave two controls wired to the same handler.
                // InitializeComponent's assignment is what first connects the Click event.
                EventHandler value1 = OK_Button_Click;
                if (_OK_Button != null)
                {
                    _OK_Button.Click -= value1;
                }

                _OK_Button = value;
                if (_OK_Button != null)
                {
                    _OK_Button.Click += value1;
                }
            }
        }

        private Button _Cancel_Button;

        internal virtual Button Cancel_Button
        {
            get
            {
                return _Cancel_Button;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = Cancel_Button_Click;
                if (_Cancel_Button != null)
                {
                    _Cancel_Button.Click -= value1;
                }

                _Cancel_Button = value;
                if (_Cancel_Button != null)
                {
                    _Cancel_Button.Click += value1;
                }
            }
        }

        private CheckBox _CheckBoxUseImageOverlay;

        internal virtual CheckBox CheckBoxUseImageOverlay
        {
            get
            {
                return _CheckBoxUseImageOverlay;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Every change to the check box, whether by the user or through UseImageOverlay,
                // goes through this handler to SetControls.
                EventHandler value1 = CheckBoxUseImageOverlay_CheckStateChanged;
                if (_CheckBoxUseImageOverlay != null)
                {
                    _CheckBoxUseImageOverlay.CheckStateChanged -= value1;
                }

                _CheckBoxUseImageOverlay = value;
                if (_CheckBoxUseImageOverlay != null)
                {
                    _CheckBoxUseImageOverlay.CheckStateChanged += value1;
                }
            }
        }

        internal virtual Label LabelFilename { get; set; }
        internal virtual TextBox TextBoxFilename { get; set; }
        private Button _ButtonBrowseForFile;

        internal virtual Button ButtonBrowseForFile
        {
            get
            {
                return _ButtonBrowseForFile;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = ButtonBrowseForFile_Click;
                if (_ButtonBrowseForFile != null)
                {
                    _ButtonBrowseForFile.Click -= value1;
                }

                _ButtonBrowseForFile = value;
                if (_ButtonBrowseForFile != null)
                {
                    _ButtonBrowseForFile.Click += value1;
                }
            }
        }

        internal virtual NumericUpDown NumericUpDownLeft { get; set; }
        internal virtual NumericUpDown NumericUpDownTop { get; set; }
        internal virtual Label LabelLeft { get; set; }
        internal virtual Label LabelTop { get; set; }
        internal virtual TrackBar TrackBarTransparency { get; set; }
        internal virtual Label LabelTransparency { get; set; }
        internal virtual OpenFileDialog OpenFileDialog1 { get; set; }

        /// <summary>
        /// OK_Button has no DialogResult set in the designer, so this handler is what makes the
        /// dialog report OK to the caller.
        /// </summary>
        private void OK_Button_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Cancel_Button_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// SetControls must run here because the inputs start enabled, and a check box left
        /// unchecked never raises CheckStateChanged. Without this call, a dialog opened with the
        /// overlay off would show live inputs.
        /// </summary>
        private void frmImageOverlay_Load(object sender, EventArgs e)
        {
            SetControls();
            var argDialog = OpenFileDialog1;
            argDialog.Title = "Select an image file";
            argDialog.Multiselect = false;
            // The filter pairs a label with a pattern at each bar; JPG is the first pair and so
            // the default.
            argDialog.Filter = "JPG files|*.jpg|Bitmap files|*.bmp|PNG files|*.png|GIF files|*.gif|All Files|*.*";
        }

        /// <summary>
        /// Links each input's Enabled state to the check box. Values in disabled inputs are kept
        /// and still returned by the properties.
        /// </summary>
        private void SetControls()
        {
            TextBoxFilename.Enabled = CheckBoxUseImageOverlay.Checked;
            ButtonBrowseForFile.Enabled = CheckBoxUseImageOverlay.Checked;
            NumericUpDownLeft.Enabled = CheckBoxUseImageOverlay.Checked;
            NumericUpDownTop.Enabled = CheckBoxUseImageOverlay.Checked;
            TrackBarTransparency.Enabled = CheckBoxUseImageOverlay.Checked;
        }

        private void ButtonBrowseForFile_Click(object sender, EventArgs e)
        {
            // Seeding FileName with the current text makes the dialog start from the file already
            // chosen. If the user cancels, the text box keeps its old value.
            OpenFileDialog1.FileName = TextBoxFilename.Text;
            if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
            {
                TextBoxFilename.Text = OpenFileDialog1.FileName;
            }
        }

        private void CheckBoxUseImageOverlay_CheckStateChanged(object sender, EventArgs e)
        {
            SetControls();
        }

        public bool UseImageOverlay
        {
            get
            {
                return CheckBoxUseImageOverlay.Checked;
            }

            set
            {
                CheckBoxUseImageOverlay.Checked = value;
            }
        }

        public string Filename
        {
            get
            {
                return TextBoxFilename.Text;
            }

            set
            {
                TextBoxFilename.Text = value;
            }
        }

        /// <summary>
        /// This member hides the inherited Form.Left. Through a frmImageOverlay reference it
        /// returns the offset in the spin box, not the window position.
        /// </summary>
        public int Left
        {
            get
            {
                // DecimalPlaces keeps its default of zero, so the spin box holds whole numbers and
                // the conversion does not lose a fraction.
                return Convert.ToInt32(NumericUpDownLeft.Value);
            }

            set
            {
                // Out-of-range values are ignored rather than clamped. The minimum keeps its
                // default of 0 and the maximum is 999999, so -5 or 1000000 leaves the old value,
                // while 250 is stored.
                if (decimal.Compare(NumericUpDownLeft.Minimum, new decimal(value)) <= 0 & decimal.Compare(new decimal(value), NumericUpDownLeft.Maximum) <= 0)
                {
                    NumericUpDownLeft.Value = new decimal(value);
                }
            }
        }

        /// <summary>
        /// Hides the inherited Form.Top in the same way, and applies the same range check against 0
        /// to 999999.
        /// </summary>
        public int Top
        {
            get
            {
                return Convert.ToInt32(NumericUpDownTop.Value);
            }

            set
            {
                if (decimal.Compare(NumericUpDownTop.Minimum, new decimal(value)) <= 0 & decimal.Compare(new decimal(value), NumericUpDownTop.Maximum) <= 0)
                {
                    NumericUpDownTop.Value = new decimal(value);
                }
            }
        }

        /// <summary>
        /// Reports the slider position from 0 to 100, and a new dialog starts at 50. What the
        /// number means for the overlay is decided by the caller.
        /// </summary>
        public int Transparency
        {
            get
            {
                return TrackBarTransparency.Value;
            }

            set
            {
                // A value outside the slider's range is dropped, not clamped: 150 leaves the
                // current position unchanged.
                if (TrackBarTransparency.Minimum <= value & value <= TrackBarTransparency.Maximum)
                {
                    TrackBarTransparency.Value = value;
                }
            }
        }
    }
}
