using System.Drawing;
using System.Windows.Forms;
using Falcon.Core.Interfaces;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// Shows a hosted view in a dialog with OK and Cancel; OK closes only once the view validates.
    /// </summary>
    public class HostViewForm : Form, IHostView
    {
        private Panel ContentPanel;
        private Panel BottomPanel;
        private Button OKPB;
        private Button CancelPB;
        private IHostedView _hostedView;

        public HostViewForm()
        {
            InitializeComponent();
            Name = "HostViewForm";
        }

        public bool ShowView(IHostedView view)
        {
            _hostedView = view;
            Text = view.Title;
            var control = (Control)view;
            control.Dock = DockStyle.Fill;
            ContentPanel.Controls.Clear();
            ContentPanel.Controls.Add(control);
            var result = ShowDialog() == DialogResult.OK;
            ContentPanel.Controls.Clear();
            return result;
        }

        private void OKPB_Click(object sender, System.EventArgs e)
        {
            if (_hostedView != null && !_hostedView.ValidateView()) return;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.ContentPanel = new Panel();
            this.BottomPanel = new Panel();
            this.OKPB = new Button();
            this.CancelPB = new Button();
            this.SuspendLayout();

            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Dock = DockStyle.Fill;

            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Dock = DockStyle.Bottom;
            this.BottomPanel.Height = 34;
            this.BottomPanel.Controls.Add(this.OKPB);
            this.BottomPanel.Controls.Add(this.CancelPB);

            this.OKPB.Name = "OKPB";
            this.OKPB.Text = "OK";
            this.OKPB.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.OKPB.Location = new Point(382, 5);
            this.OKPB.Size = new Size(75, 23);
            this.OKPB.Click += this.OKPB_Click;

            this.CancelPB.Name = "CancelPB";
            this.CancelPB.Text = "Cancel";
            this.CancelPB.DialogResult = DialogResult.Cancel;
            this.CancelPB.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.CancelPB.Location = new Point(463, 5);
            this.CancelPB.Size = new Size(75, 23);

            this.CancelButton = this.CancelPB;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(550, 420);
            this.Controls.Add(this.ContentPanel);
            this.Controls.Add(this.BottomPanel);
            this.ResumeLayout(false);
        }
    }
}
