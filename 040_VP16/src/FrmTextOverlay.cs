using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace VP16
{
    /// <summary>
    /// Text overlay options of a shape. Callers set the properties below before ShowDialog and read them
    /// back after it returns OK.
    /// </summary>
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class FrmTextOverlay : Form
    {
        public FrmTextOverlay()
        {
            Load += FrmTextOverlay_Load;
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

        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            TableLayoutPanel1 = new TableLayoutPanel();
            OK_Button = new Button();
            Cancel_Button = new Button();
            CheckBoxUseTextOverlay = new CheckBox();
            LabelText = new Label();
            TextBoxText = new TextBox();
            ButtonFont = new Button();
            ButtonColor = new Button();
            LabelSample = new Label();
            NumericUpDownLeft = new NumericUpDown();
            NumericUpDownTop = new NumericUpDown();
            LabelLeft = new Label();
            LabelTop = new Label();
            TrackBarTransparency = new TrackBar();
            LabelTransparency = new Label();
            FontDialog1 = new FontDialog();
            ColorDialog1 = new ColorDialog();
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
            TableLayoutPanel1.Location = new Point(426, 190);
            TableLayoutPanel1.Name = "TableLayoutPanel1";
            TableLayoutPanel1.RowCount = 1;
            TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            TableLayoutPanel1.Size = new Size(146, 29);
            TableLayoutPanel1.TabIndex = 12;
            // 
            // OK_Button
            // 
            OK_Button.Anchor = AnchorStyles.None;
            OK_Button.DialogResult = DialogResult.OK;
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
            // CheckBoxUseTextOverlay
            // 
            CheckBoxUseTextOverlay.AutoSize = true;
            CheckBoxUseTextOverlay.Location = new Point(13, 13);
            CheckBoxUseTextOverlay.Name = "CheckBoxUseTextOverlay";
            CheckBoxUseTextOverlay.Size = new Size(104, 17);
            CheckBoxUseTextOverlay.TabIndex = 0;
            CheckBoxUseTextOverlay.Text = "Use text overlay";
            CheckBoxUseTextOverlay.UseVisualStyleBackColor = true;
            // 
            // LabelText
            // 
            LabelText.AutoSize = true;
            LabelText.Location = new Point(31, 39);
            LabelText.Name = "LabelText";
            LabelText.Size = new Size(31, 13);
            LabelText.TabIndex = 1;
            LabelText.Text = "Text:";
            // 
            // TextBoxText
            // 
            TextBoxText.Location = new Point(124, 36);
            TextBoxText.Name = "TextBoxText";
            TextBoxText.Size = new Size(445, 20);
            TextBoxText.TabIndex = 2;
            // 
            // ButtonFont
            // 
            ButtonFont.Location = new Point(124, 62);
            ButtonFont.Name = "ButtonFont";
            ButtonFont.Size = new Size(75, 23);
            ButtonFont.TabIndex = 3;
            ButtonFont.Text = "Font...";
            ButtonFont.UseVisualStyleBackColor = true;
            // 
            // ButtonColor
            // 
            ButtonColor.Location = new Point(205, 62);
            ButtonColor.Name = "ButtonColor";
            ButtonColor.Size = new Size(75, 23);
            ButtonColor.TabIndex = 4;
            ButtonColor.Text = "Color...";
            ButtonColor.UseVisualStyleBackColor = true;
            // 
            // LabelSample
            // 
            LabelSample.AutoSize = true;
            LabelSample.Location = new Point(286, 67);
            LabelSample.Name = "LabelSample";
            LabelSample.Size = new Size(42, 13);
            LabelSample.TabIndex = 5;
            LabelSample.Text = "Sample";
            // 
            // NumericUpDownLeft
            // 
            NumericUpDownLeft.Location = new Point(124, 91);
            NumericUpDownLeft.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            NumericUpDownLeft.Name = "NumericUpDownLeft";
            NumericUpDownLeft.Size = new Size(59, 20);
            NumericUpDownLeft.TabIndex = 7;
            NumericUpDownLeft.TextAlign = HorizontalAlignment.Right;
            // 
            // NumericUpDownTop
            // 
            NumericUpDownTop.Location = new Point(124, 117);
            NumericUpDownTop.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            NumericUpDownTop.Name = "NumericUpDownTop";
            NumericUpDownTop.Size = new Size(59, 20);
            NumericUpDownTop.TabIndex = 9;
            NumericUpDownTop.TextAlign = HorizontalAlignment.Right;
            // 
            // LabelLeft
            // 
            LabelLeft.AutoSize = true;
            LabelLeft.Location = new Point(31, 93);
            LabelLeft.Name = "LabelLeft";
            LabelLeft.Size = new Size(28, 13);
            LabelLeft.TabIndex = 6;
            LabelLeft.Text = "Left:";
            // 
            // LabelTop
            // 
            LabelTop.AutoSize = true;
            LabelTop.Location = new Point(31, 119);
            LabelTop.Name = "LabelTop";
            LabelTop.Size = new Size(29, 13);
            LabelTop.TabIndex = 8;
            LabelTop.Text = "Top:";
            // 
            // TrackBarTransparency
            // 
            TrackBarTransparency.Location = new Point(124, 143);
            TrackBarTransparency.Maximum = 100;
            TrackBarTransparency.Name = "TrackBarTransparency";
            TrackBarTransparency.Size = new Size(445, 45);
            TrackBarTransparency.TabIndex = 11;
            TrackBarTransparency.TickStyle = TickStyle.None;
            TrackBarTransparency.Value = 50;
            // 
            // LabelTransparency
            // 
            LabelTransparency.AutoSize = true;
            LabelTransparency.Location = new Point(31, 146);
            LabelTransparency.Name = "LabelTransparency";
            LabelTransparency.Size = new Size(75, 13);
            LabelTransparency.TabIndex = 10;
            LabelTransparency.Text = "Transparency:";
            // 
            // FrmTextOverlay
            // 
            AcceptButton = OK_Button;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = Cancel_Button;
            ClientSize = new Size(584, 231);
            Controls.Add(LabelTransparency);
            Controls.Add(TrackBarTransparency);
            Controls.Add(LabelTop);
            Controls.Add(LabelLeft);
            Controls.Add(NumericUpDownTop);
            Controls.Add(NumericUpDownLeft);
            Controls.Add(LabelSample);
            Controls.Add(ButtonColor);
            Controls.Add(ButtonFont);
            Controls.Add(TextBoxText);
            Controls.Add(LabelText);
            Controls.Add(CheckBoxUseTextOverlay);
            Controls.Add(TableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "FrmTextOverlay";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Text Overlay Options";
            TableLayoutPanel1.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)NumericUpDownLeft).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)NumericUpDownTop).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)TrackBarTransparency).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        internal virtual TableLayoutPanel TableLayoutPanel1 { get; set; }
        internal virtual Button OK_Button { get; set; }
        internal virtual Button Cancel_Button { get; set; }
        private CheckBox _CheckBoxUseTextOverlay;

        internal virtual CheckBox CheckBoxUseTextOverlay
        {
            get
            {
                return _CheckBoxUseTextOverlay;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = CheckBoxUseTextOverlay_CheckStateChanged;
                if (_CheckBoxUseTextOverlay != null)
                {
                    _CheckBoxUseTextOverlay.CheckStateChanged -= value1;
                }

                _CheckBoxUseTextOverlay = value;
                if (_CheckBoxUseTextOverlay != null)
                {
                    _CheckBoxUseTextOverlay.CheckStateChanged += value1;
                }
            }
        }

        internal virtual Label LabelText { get; set; }
        internal virtual TextBox TextBoxText { get; set; }
        private Button _ButtonFont;

        internal virtual Button ButtonFont
        {
            get
            {
                return _ButtonFont;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = ButtonFont_Click;
                if (_ButtonFont != null)
                {
                    _ButtonFont.Click -= value1;
                }

                _ButtonFont = value;
                if (_ButtonFont != null)
                {
                    _ButtonFont.Click += value1;
                }
            }
        }

        private Button _ButtonColor;

        internal virtual Button ButtonColor
        {
            get
            {
                return _ButtonColor;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = ButtonColor_Click;
                if (_ButtonColor != null)
                {
                    _ButtonColor.Click -= value1;
                }

                _ButtonColor = value;
                if (_ButtonColor != null)
                {
                    _ButtonColor.Click += value1;
                }
            }
        }

        internal virtual Label LabelSample { get; set; }
        internal virtual NumericUpDown NumericUpDownLeft { get; set; }
        internal virtual NumericUpDown NumericUpDownTop { get; set; }
        internal virtual Label LabelLeft { get; set; }
        internal virtual Label LabelTop { get; set; }
        internal virtual TrackBar TrackBarTransparency { get; set; }
        internal virtual Label LabelTransparency { get; set; }
        internal virtual FontDialog FontDialog1 { get; set; }
        internal virtual ColorDialog ColorDialog1 { get; set; }

        private void FrmTextOverlay_Load(object sender, EventArgs e)
        {
            SetControls();
            ShowSample();
        }

        private void SetControls()
        {
            TextBoxText.Enabled = CheckBoxUseTextOverlay.Checked;
            ButtonFont.Enabled = CheckBoxUseTextOverlay.Checked;
            ButtonColor.Enabled = CheckBoxUseTextOverlay.Checked;
            NumericUpDownLeft.Enabled = CheckBoxUseTextOverlay.Checked;
            NumericUpDownTop.Enabled = CheckBoxUseTextOverlay.Checked;
            TrackBarTransparency.Enabled = CheckBoxUseTextOverlay.Checked;
        }

        /// <summary>
        /// The sample label shows the chosen font and colour.
        /// </summary>
        private void ShowSample()
        {
            LabelSample.Font = FontDialog1.Font;
            LabelSample.ForeColor = ColorDialog1.Color;
        }

        private void ButtonFont_Click(object sender, EventArgs e)
        {
            if (FontDialog1.ShowDialog() == DialogResult.OK)
            {
                ShowSample();
            }
        }

        private void ButtonColor_Click(object sender, EventArgs e)
        {
            if (ColorDialog1.ShowDialog() == DialogResult.OK)
            {
                ShowSample();
            }
        }

        private void CheckBoxUseTextOverlay_CheckStateChanged(object sender, EventArgs e)
        {
            SetControls();
        }

        public bool UseTextOverlay
        {
            get
            {
                return CheckBoxUseTextOverlay.Checked;
            }

            set
            {
                CheckBoxUseTextOverlay.Checked = value;
            }
        }

        public string OverlayText
        {
            get
            {
                return TextBoxText.Text;
            }

            set
            {
                TextBoxText.Text = value;
            }
        }

        /// <summary>
        /// A null font (one that could not be read back) leaves the dialog's font.
        /// </summary>
        public Font TextFont
        {
            get
            {
                return FontDialog1.Font;
            }

            set
            {
                if (value != null)
                {
                    FontDialog1.Font = value;
                }
            }
        }

        /// <summary>
        /// Color.Empty (no colour stored yet) leaves the dialog's colour, black.
        /// </summary>
        public Color TextFontColor
        {
            get
            {
                return ColorDialog1.Color;
            }

            set
            {
                if (!value.IsEmpty)
                {
                    ColorDialog1.Color = value;
                }
            }
        }

        /// <summary>
        /// This hides Form.Left, as in frmImageOverlay: the overlay's left offset. Values outside
        /// 0..999999 are ignored.
        /// </summary>
        public int Left
        {
            get
            {
                return Convert.ToInt32(NumericUpDownLeft.Value);
            }

            set
            {
                if (decimal.Compare(NumericUpDownLeft.Minimum, new decimal(value)) <= 0 & decimal.Compare(new decimal(value), NumericUpDownLeft.Maximum) <= 0)
                {
                    NumericUpDownLeft.Value = new decimal(value);
                }
            }
        }

        /// <summary>
        /// This hides Form.Top in the same way as Left.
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

        public int Transparency
        {
            get
            {
                return TrackBarTransparency.Value;
            }

            set
            {
                if (TrackBarTransparency.Minimum <= value & value <= TrackBarTransparency.Maximum)
                {
                    TrackBarTransparency.Value = value;
                }
            }
        }
    }
}
