using System.Drawing;
using System.Windows.Forms;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// Borderless start-up window with the product's picture, title and the current loading step.
    /// </summary>
    public class SplashScreenForm : Form, ISplashScreen
    {
        private PictureBox SplashPB;
        private Label TitleST;
        private Label StatusST;

        public SplashScreenForm(IProvideWhiteLabeling whiteLabeling)
        {
            InitializeComponent();
            Name = "SplashScreenForm";
            SplashPB.Image = whiteLabeling.SplashScreenImage;
            TitleST.Text = string.IsNullOrEmpty(whiteLabeling.SplashScreenTitle) ? whiteLabeling.ApplicationTitle : whiteLabeling.SplashScreenTitle;
            Text = whiteLabeling.ApplicationTitle;
        }

        public void Display()
        {
            Show();
            Refresh();
            Application.DoEvents();
        }

        public void CloseSplashScreen()
        {
            if (IsDisposed) return;
            if (InvokeRequired) BeginInvoke((MethodInvoker)Close);
            else Close();
        }

        public void UpdateStatus(string description)
        {
            if (IsDisposed) return;
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => UpdateStatus(description)));
                return;
            }
            StatusST.Text = description;
            StatusST.Refresh();
            Application.DoEvents();
        }

        private void InitializeComponent()
        {
            this.SplashPB = new PictureBox();
            this.TitleST = new Label();
            this.StatusST = new Label();
            this.SuspendLayout();

            this.SplashPB.Name = "SplashPB";
            this.SplashPB.Dock = DockStyle.Fill;
            this.SplashPB.SizeMode = PictureBoxSizeMode.Zoom;
            this.SplashPB.BackColor = Color.White;

            this.TitleST.Name = "TitleST";
            this.TitleST.Dock = DockStyle.Top;
            this.TitleST.Height = 60;
            this.TitleST.Font = new Font(FontFamily.GenericSansSerif, 16F, FontStyle.Bold);
            this.TitleST.TextAlign = ContentAlignment.MiddleCenter;
            this.TitleST.BackColor = Color.White;

            this.StatusST.Name = "StatusST";
            this.StatusST.Dock = DockStyle.Bottom;
            this.StatusST.Height = 30;
            this.StatusST.TextAlign = ContentAlignment.MiddleLeft;
            this.StatusST.BackColor = Color.White;

            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(500, 320);
            this.BackColor = Color.White;
            this.Controls.Add(this.SplashPB);
            this.Controls.Add(this.TitleST);
            this.Controls.Add(this.StatusST);
            this.ResumeLayout(false);
        }
    }
}
