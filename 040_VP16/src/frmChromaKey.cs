using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace VP16
{
    /// <summary>
    /// Chroma key options of a shape: whether to key out the green screen, and the picture shown in its
    /// place. Callers set the properties before ShowDialog and read them back after it returns OK.
    /// </summary>
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class frmChromaKey : Form
    {
        public frmChromaKey()
        {
            Load += frmChromaKey_Load;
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
            CheckBoxUseChromaKey = new CheckBox();
            LabelPicture = new Label();
            TextBoxPicture = new TextBox();
            ButtonBrowseForFile = new Button();
            OpenFileDialog1 = new OpenFileDialog();
            TableLayoutPanel1.SuspendLayout();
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
            TableLayoutPanel1.Location = new Point(426, 70);
            TableLayoutPanel1.Name = "TableLayoutPanel1";
            TableLayoutPanel1.RowCount = 1;
            TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            TableLayoutPanel1.Size = new Size(146, 29);
            TableLayoutPanel1.TabIndex = 4;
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
            // CheckBoxUseChromaKey
            // 
            CheckBoxUseChromaKey.AutoSize = true;
            CheckBoxUseChromaKey.Location = new Point(13, 13);
            CheckBoxUseChromaKey.Name = "CheckBoxUseChromaKey";
            CheckBoxUseChromaKey.Size = new Size(104, 17);
            CheckBoxUseChromaKey.TabIndex = 0;
            CheckBoxUseChromaKey.Text = "Use chroma key";
            CheckBoxUseChromaKey.UseVisualStyleBackColor = true;
            // 
            // LabelPicture
            // 
            LabelPicture.AutoSize = true;
            LabelPicture.Location = new Point(31, 39);
            LabelPicture.Name = "LabelPicture";
            LabelPicture.Size = new Size(80, 13);
            LabelPicture.TabIndex = 1;
            LabelPicture.Text = "Background picture:";
            // 
            // TextBoxPicture
            // 
            TextBoxPicture.Location = new Point(124, 36);
            TextBoxPicture.Name = "TextBoxPicture";
            TextBoxPicture.Size = new Size(364, 20);
            TextBoxPicture.TabIndex = 2;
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
            // frmChromaKey
            // 
            AcceptButton = OK_Button;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = Cancel_Button;
            ClientSize = new Size(584, 111);
            Controls.Add(ButtonBrowseForFile);
            Controls.Add(TextBoxPicture);
            Controls.Add(LabelPicture);
            Controls.Add(CheckBoxUseChromaKey);
            Controls.Add(TableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "frmChromaKey";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Chroma Key Options";
            TableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        internal virtual TableLayoutPanel TableLayoutPanel1 { get; set; }
        internal virtual Button OK_Button { get; set; }
        internal virtual Button Cancel_Button { get; set; }
        private CheckBox _CheckBoxUseChromaKey;

        internal virtual CheckBox CheckBoxUseChromaKey
        {
            get
            {
                return _CheckBoxUseChromaKey;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value1 = CheckBoxUseChromaKey_CheckStateChanged;
                if (_CheckBoxUseChromaKey != null)
                {
                    _CheckBoxUseChromaKey.CheckStateChanged -= value1;
                }

                _CheckBoxUseChromaKey = value;
                if (_CheckBoxUseChromaKey != null)
                {
                    _CheckBoxUseChromaKey.CheckStateChanged += value1;
                }
            }
        }

        internal virtual Label LabelPicture { get; set; }
        internal virtual TextBox TextBoxPicture { get; set; }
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

        internal virtual OpenFileDialog OpenFileDialog1 { get; set; }

        private void frmChromaKey_Load(object sender, EventArgs e)
        {
            SetControls();
            OpenFileDialog1.Title = "Select a background picture";
            OpenFileDialog1.Filter = "JPG files|*.jpg|Bitmap files|*.bmp|PNG files|*.png|GIF files|*.gif|All Files|*.*";
        }

        private void SetControls()
        {
            TextBoxPicture.Enabled = CheckBoxUseChromaKey.Checked;
            ButtonBrowseForFile.Enabled = CheckBoxUseChromaKey.Checked;
        }

        private void ButtonBrowseForFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog1.FileName = TextBoxPicture.Text;
            if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
            {
                TextBoxPicture.Text = OpenFileDialog1.FileName;
            }
        }

        private void CheckBoxUseChromaKey_CheckStateChanged(object sender, EventArgs e)
        {
            SetControls();
        }

        public bool UseChromaKey
        {
            get
            {
                return CheckBoxUseChromaKey.Checked;
            }

            set
            {
                CheckBoxUseChromaKey.Checked = value;
            }
        }

        public string ChromaKeyPicture
        {
            get
            {
                return TextBoxPicture.Text;
            }

            set
            {
                TextBoxPicture.Text = value;
            }
        }
    }
}
