using System.Drawing;
using System.Windows.Forms;

namespace VP16
{
    /// <summary>
    /// One live video window. During a slide show it is a bare window placed over its shape; in test mode
    /// it is a window of its own that the user closes, which stops the capture.
    /// </summary>
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class frmVideo : Form
    {
        public frmVideo()
        {
            FormClosed += frmVideo_FormClosed;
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
            VideoCapture1 = new VisioForge.Controls.UI.WinForms.VideoCapture();
            SuspendLayout();
            // 
            // VideoCapture1
            // 
            VideoCapture1.BackColor = Color.Black;
            VideoCapture1.Dock = DockStyle.Fill;
            VideoCapture1.Location = new Point(0, 0);
            VideoCapture1.Name = "VideoCapture1";
            VideoCapture1.Size = new Size(320, 240);
            VideoCapture1.TabIndex = 0;
            // 
            // frmVideo
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Black;
            ClientSize = new Size(320, 240);
            Controls.Add(VideoCapture1);
            FormBorderStyle = FormBorderStyle.None;
            Name = "frmVideo";
            ShowInTaskbar = false;
            Text = "Video";
            ResumeLayout(false);
        }

        internal virtual VisioForge.Controls.UI.WinForms.VideoCapture VideoCapture1 { get; set; }

        private bool _TestMode;

        public bool TestMode
        {
            get
            {
                return _TestMode;
            }

            set
            {
                _TestMode = value;
                FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.None;
                ShowInTaskbar = value;
                StartPosition = value ? FormStartPosition.CenterScreen : FormStartPosition.Manual;
                Text = value ? modVersionSpecific._ProgramName + " test" : "Video";
            }
        }

        /// <summary>
        /// Starts the capture with the settings given to VideoCapture1.
        /// </summary>
        public void Start()
        {
            VideoCapture1.Start();
        }

        /// <summary>
        /// Shows the running capture on top.
        /// </summary>
        public void FinalStart()
        {
            Visible = true;
            BringToFront();
        }

        private void frmVideo_FormClosed(object sender, FormClosedEventArgs e)
        {
            // During a slide show the runtime stops the capture itself.
            if (TestMode)
            {
                VideoCapture1.Stop();
            }
        }
    }
}
