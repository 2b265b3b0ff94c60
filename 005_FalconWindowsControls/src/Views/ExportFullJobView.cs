using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces.View;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// Job name, output folder and the files of the job to export.
    /// </summary>
    public class ExportFullJobView : UserControl, IExportFullJobView
    {
        private Label JobNameST;
        private TextBox JobNameET;
        private Label OutputST;
        private TextBox OutputET;
        private CheckBox RemoveExistingCB;
        private JobFilesList FilesLV;

        public ExportFullJobView()
        {
            InitializeComponent();
        }

        public List<ViewFile> Files
        {
            get { return FilesLV.Files; }
            set { FilesLV.Files = value; }
        }

        public string JobName
        {
            get { return JobNameET.Text; }
            set { JobNameET.Text = value; }
        }

        public string OutputDiectory
        {
            get { return OutputET.Text; }
            set { OutputET.Text = value; }
        }

        public bool RemoveExistingFiles
        {
            get { return RemoveExistingCB.Checked; }
            set { RemoveExistingCB.Checked = value; }
        }

        public event EventHandler JobNameChanged;
        public event EventHandler JobPathChanged;

        public string Title
        {
            get { return "Export Full Job"; }
        }

        public bool ValidateView()
        {
            return !string.IsNullOrWhiteSpace(JobName) && !string.IsNullOrWhiteSpace(OutputDiectory);
        }

        private void InitializeComponent()
        {
            this.JobNameST = new Label { Name = "JobNameST", Text = "Job Name:", Location = new Point(12, 15), Size = new Size(90, 20) };
            this.JobNameET = new TextBox { Name = "JobNameET", Location = new Point(110, 12), Size = new Size(300, 20) };
            this.JobNameET.TextChanged += (s, e) => JobNameChanged?.Invoke(this, EventArgs.Empty);
            this.OutputST = new Label { Name = "OutputST", Text = "Output Folder:", Location = new Point(12, 45), Size = new Size(90, 20) };
            this.OutputET = new TextBox { Name = "OutputET", Location = new Point(110, 42), Size = new Size(420, 20) };
            this.OutputET.Leave += (s, e) => JobPathChanged?.Invoke(this, EventArgs.Empty);
            this.RemoveExistingCB = new CheckBox { Name = "RemoveExistingCB", Text = "Remove existing files", Location = new Point(110, 70), Size = new Size(200, 20) };
            this.FilesLV = new JobFilesList { Name = "FilesLV", Location = new Point(12, 100), Size = new Size(520, 225), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right };
            this.SuspendLayout();
            this.Name = "ExportFullJobView";
            this.Size = new Size(545, 335);
            this.Controls.AddRange(new Control[] { JobNameST, JobNameET, OutputST, OutputET, RemoveExistingCB, FilesLV });
            this.ResumeLayout(false);
        }
    }
}
