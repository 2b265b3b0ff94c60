using System.Drawing;
using System.Windows.Forms;

namespace VP16
{
    /// <summary>
    /// The presentation's slide show monitor. Callers set SlideShowMonitor before ShowDialog and read it
    /// back after it returns OK.
    /// </summary>
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class frmSettings : Form
    {
        public frmSettings()
        {
            InitializeComponent();
            // The first entry stands for "", which the slide show reads as the first screen.
            ComboBoxMonitor.Items.Add("Default");
            foreach (Screen s in Screen.AllScreens)
            {
                ComboBoxMonitor.Items.Add(s.DeviceName);
            }
            ComboBoxMonitor.SelectedIndex = 0;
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
            LabelMonitor = new Label();
            ComboBoxMonitor = new ComboBox();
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
            TableLayoutPanel1.Location = new Point(226, 50);
            TableLayoutPanel1.Name = "TableLayoutPanel1";
            TableLayoutPanel1.RowCount = 1;
            TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            TableLayoutPanel1.Size = new Size(146, 29);
            TableLayoutPanel1.TabIndex = 2;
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
            // LabelMonitor
            // 
            LabelMonitor.AutoSize = true;
            LabelMonitor.Location = new Point(12, 16);
            LabelMonitor.Name = "LabelMonitor";
            LabelMonitor.Size = new Size(100, 13);
            LabelMonitor.TabIndex = 0;
            LabelMonitor.Text = "Slide show monitor:";
            // 
            // ComboBoxMonitor
            // 
            ComboBoxMonitor.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBoxMonitor.Location = new Point(124, 13);
            ComboBoxMonitor.Name = "ComboBoxMonitor";
            ComboBoxMonitor.Size = new Size(248, 21);
            ComboBoxMonitor.TabIndex = 1;
            // 
            // frmSettings
            // 
            AcceptButton = OK_Button;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = Cancel_Button;
            ClientSize = new Size(384, 91);
            Controls.Add(ComboBoxMonitor);
            Controls.Add(LabelMonitor);
            Controls.Add(TableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmSettings";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Settings";
            TableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        internal virtual TableLayoutPanel TableLayoutPanel1 { get; set; }
        internal virtual Button OK_Button { get; set; }
        internal virtual Button Cancel_Button { get; set; }
        internal virtual Label LabelMonitor { get; set; }
        internal virtual ComboBox ComboBoxMonitor { get; set; }

        /// <summary>
        /// A screen's device name, or "" for the first screen. A stored monitor that is not connected now
        /// is listed as well, so that OK keeps it.
        /// </summary>
        public string SlideShowMonitor
        {
            get
            {
                return ComboBoxMonitor.SelectedIndex <= 0 ? "" : ComboBoxMonitor.Text;
            }

            set
            {
                int i = string.IsNullOrEmpty(value) ? 0 : ComboBoxMonitor.FindStringExact(value);
                if (i < 0)
                {
                    i = ComboBoxMonitor.Items.Add(value);
                }
                ComboBoxMonitor.SelectedIndex = i;
            }
        }
    }
}
