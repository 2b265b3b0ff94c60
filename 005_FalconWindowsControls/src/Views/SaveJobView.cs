using System.Drawing;
using System.Windows.Forms;
using Falcon.Core.Interfaces;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// The name the job is saved under.
    /// </summary>
    public class SaveJobView : UserControl, ISaveJobView
    {
        private Label JobNameST;
        private TextBox JobNameET;

        public SaveJobView()
        {
            InitializeComponent();
        }

        public string JobName
        {
            get { return JobNameET.Text; }
            set { JobNameET.Text = value; }
        }

        private void InitializeComponent()
        {
            this.JobNameST = new Label { Name = "JobNameST", Text = "Job Name:", Location = new Point(12, 15), Size = new Size(80, 20) };
            this.JobNameET = new TextBox { Name = "JobNameET", Location = new Point(100, 12), Size = new Size(300, 20) };
            this.SuspendLayout();
            this.Name = "SaveJobView";
            this.Size = new Size(550, 335);
            this.Controls.AddRange(new Control[] { JobNameST, JobNameET });
            this.ResumeLayout(false);
        }
    }
}
