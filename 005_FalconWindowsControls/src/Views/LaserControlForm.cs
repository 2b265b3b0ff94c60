using System;
using System.Drawing;
using System.Windows.Forms;
using Falcon.Core.Interfaces.View;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// Small tool window for a laser without camera: laser on and off, take a measurement, start a new
    /// line. It hides while a full-screen operation or a message is shown.
    /// </summary>
    public class LaserControlForm : Form, ILaserControl
    {
        private Button LaserOnPB;
        private Button LaserOffPB;
        private Button TakeMeasurementPB;
        private Button StartNewLinePB;

        public LaserControlForm()
        {
            InitializeComponent();
            Name = "LaserControlForm";
        }

        public event EventHandler LaserOn;
        public event EventHandler LaserOff;
        public event EventHandler TakeMeasurement;
        public event EventHandler StartNewLine;
        public event EventHandler ViewClose;

        public void ShowControl()
        {
            Show();
            BringToFront();
        }

        public void SetVisibility(bool visible)
        {
            if (IsDisposed) return;
            if (InvokeRequired) BeginInvoke((Action)(() => SetVisibility(visible)));
            else Visible = visible;
        }

        public void DisposeOfControl()
        {
            Dispose();
        }

        public void DisableTakeMeasurement()
        {
            TakeMeasurementPB.Enabled = false;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            ViewClose?.Invoke(this, EventArgs.Empty);
            base.OnFormClosed(e);
        }

        private void InitializeComponent()
        {
            this.LaserOnPB = new Button { Name = "LaserOnPB", Text = "Laser On", Dock = DockStyle.Top, Height = 40 };
            this.LaserOffPB = new Button { Name = "LaserOffPB", Text = "Laser Off", Dock = DockStyle.Top, Height = 40 };
            this.TakeMeasurementPB = new Button { Name = "TakeMeasurementPB", Text = "Take Measurement", Dock = DockStyle.Top, Height = 40 };
            this.StartNewLinePB = new Button { Name = "StartNewLinePB", Text = "Start New Line", Dock = DockStyle.Top, Height = 40 };
            this.LaserOnPB.Click += (s, e) => LaserOn?.Invoke(this, EventArgs.Empty);
            this.LaserOffPB.Click += (s, e) => LaserOff?.Invoke(this, EventArgs.Empty);
            this.TakeMeasurementPB.Click += (s, e) => TakeMeasurement?.Invoke(this, EventArgs.Empty);
            this.StartNewLinePB.Click += (s, e) => StartNewLine?.Invoke(this, EventArgs.Empty);
            this.SuspendLayout();
            this.Text = "Laser Control";
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ClientSize = new Size(200, 160);
            this.Controls.AddRange(new Control[] { StartNewLinePB, TakeMeasurementPB, LaserOffPB, LaserOnPB });
            this.ResumeLayout(false);
        }
    }
}
