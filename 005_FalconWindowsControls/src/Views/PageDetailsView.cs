using System.Drawing;
using System.Windows.Forms;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces.View;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// The current page's name and notes; a page must keep a name.
    /// </summary>
    public class PageDetailsView : UserControl, IPageDetails
    {
        private Label NameST;
        private TextBox NameET;
        private Label NotesST;
        private TextBox NotesET;

        public PageDetailsView()
        {
            InitializeComponent();
        }

        public JobPage CurrentPage { get; set; }

        public string Title
        {
            get { return "Page Details"; }
        }

        public void Initialize()
        {
            NameET.Text = CurrentPage == null ? string.Empty : CurrentPage.Name;
            NotesET.Text = CurrentPage == null ? string.Empty : CurrentPage.Notes;
        }

        public void ApplyChanges()
        {
            if (CurrentPage == null) return;
            CurrentPage.Name = NameET.Text.Trim();
            CurrentPage.Notes = NotesET.Text;
        }

        public bool ValidateView()
        {
            return !string.IsNullOrWhiteSpace(NameET.Text);
        }

        private void InitializeComponent()
        {
            this.NameST = new Label { Name = "NameST", Text = "Page Name:", Location = new Point(12, 15), Size = new Size(80, 20) };
            this.NameET = new TextBox { Name = "NameET", Location = new Point(100, 12), Size = new Size(300, 20) };
            this.NotesST = new Label { Name = "NotesST", Text = "Notes:", Location = new Point(12, 45), Size = new Size(80, 20) };
            this.NotesET = new TextBox { Name = "NotesET", Multiline = true, Location = new Point(100, 42), Size = new Size(300, 150) };
            this.SuspendLayout();
            this.Name = "PageDetailsView";
            this.Size = new Size(550, 335);
            this.Controls.AddRange(new Control[] { NameST, NameET, NotesST, NotesET });
            this.ResumeLayout(false);
        }
    }
}
