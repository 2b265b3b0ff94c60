using System.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;
using Falcon.Core.Presenters;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// The saved jobs, newest first as the presenter gives them; the selected one is opened on OK.
    /// </summary>
    public class OpenJobView : UserControl, IOpenJobView
    {
        private ListView JobsLV;
        private Button DeletePB;

        public OpenJobView()
        {
            InitializeComponent();
        }

        public JobNameAndId SelectedJob
        {
            get { return (JobNameAndId)JobsLV.Items.Cast<ListViewItem>().FirstOrDefault(x => x.Selected)?.Tag; }
        }

        public bool SupportDelete
        {
            get { return DeletePB.Visible; }
            set { DeletePB.Visible = value; }
        }

        public void SetData(List<JobNameAndId> existingJobs)
        {
            JobsLV.Items.Clear();
            foreach (var job in existingJobs)
            {
                var item = new ListViewItem(job.JobName) { Tag = job };
                item.SubItems.Add(job.LastSaveTime.ToString("g"));
                item.SubItems.Add(job.PageCount.ToString());
                item.SubItems.Add(job.Path);
                JobsLV.Items.Add(item);
            }
            if (JobsLV.Items.Count > 0) JobsLV.Items[0].Selected = true;
        }

        public event EventHandler<DeleteJobArgs> DeleteJob;

        private void DeletePB_Click(object sender, EventArgs e)
        {
            if (SelectedJob != null) DeleteJob?.Invoke(this, new DeleteJobArgs(SelectedJob));
        }

        private void InitializeComponent()
        {
            this.JobsLV = new ListView { Name = "JobsLV", View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false, Location = new Point(0, 0), Size = new Size(550, 300), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right };
            this.JobsLV.Columns.Add("Job", 200);
            this.JobsLV.Columns.Add("Saved", 130);
            this.JobsLV.Columns.Add("Pages", 50);
            this.JobsLV.Columns.Add("Path", 300);
            this.DeletePB = new Button { Name = "DeletePB", Text = "Delete", Location = new Point(0, 306), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Left, Visible = false };
            this.DeletePB.Click += this.DeletePB_Click;
            this.SuspendLayout();
            this.Name = "OpenJobView";
            this.Size = new Size(550, 335);
            this.Controls.AddRange(new Control[] { JobsLV, DeletePB });
            this.ResumeLayout(false);
        }
    }
}
