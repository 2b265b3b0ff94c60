using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces.View;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// Addresses, subject and body of the e-mail, and the job files to attach.
    /// </summary>
    public class EmailFullJobView : UserControl, IEmailFullJobView
    {
        private TextBox ToET;
        private TextBox CCET;
        private TextBox BCCET;
        private TextBox SubjectET;
        private TextBox BodyET;
        private JobFilesList FilesLV;

        public EmailFullJobView()
        {
            InitializeComponent();
        }

        public List<ViewFile> Files
        {
            get { return FilesLV.Files; }
            set { FilesLV.Files = value; }
        }

        public string JobName { get; set; }
        public string ToAddress { get { return ToET.Text; } set { ToET.Text = value; } }
        public string CCAddress { get { return CCET.Text; } set { CCET.Text = value; } }
        public string BCCAddress { get { return BCCET.Text; } set { BCCET.Text = value; } }
        public string Subject { get { return SubjectET.Text; } set { SubjectET.Text = value; } }
        public string Body { get { return BodyET.Text; } set { BodyET.Text = value; } }

        public string Title
        {
            get { return "E-mail Job Files"; }
        }

        public bool ValidateView()
        {
            return !string.IsNullOrWhiteSpace(ToAddress);
        }

        private TextBox Field(string name, string label, int y)
        {
            Controls.Add(new Label { Text = label, Location = new Point(12, y + 3), Size = new Size(70, 20) });
            var box = new TextBox { Name = name, Location = new Point(90, y), Size = new Size(440, 20), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            Controls.Add(box);
            return box;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "EmailFullJobView";
            this.Size = new Size(545, 400);
            this.ToET = Field("ToET", "To:", 10);
            this.CCET = Field("CCET", "CC:", 36);
            this.BCCET = Field("BCCET", "BCC:", 62);
            this.SubjectET = Field("SubjectET", "Subject:", 88);
            this.BodyET = Field("BodyET", "Body:", 114);
            this.BodyET.Multiline = true;
            this.BodyET.Height = 80;
            this.FilesLV = new JobFilesList { Name = "FilesLV", Location = new Point(12, 200), Size = new Size(520, 190), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right };
            this.Controls.Add(this.FilesLV);
            this.ResumeLayout(false);
        }
    }
}
