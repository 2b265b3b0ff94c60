using System.Drawing;
using System.Windows.Forms;
using Falcon.Core.Activities;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// Shows messages to the user: a message window with an icon for the kind of message and, when asked
    /// for, a Close button; standard questions go through the message box.
    /// </summary>
    public class DisplayUserMessage : IDisplayUserMessage
    {
        private UserMessageForm _form;

        public void DisplayMessage(string message, DisplayMessageImage image, bool displayClose = true)
        {
            CloseForm();
            _form = new UserMessageForm(message, image, displayClose);
            if (displayClose)
            {
                _form.ShowDialog();
                _form = null;
            }
            else
            {
                _form.Show();
                _form.Refresh();
            }
        }

        public DialogResult DisplayStandardMessage(string title, string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(message, title, buttons, icon);
        }

        public void CloseForm()
        {
            if (_form != null && !_form.IsDisposed) _form.Close();
            _form = null;
        }
    }

    public class UserMessageForm : Form
    {
        private PictureBox ImagePB;
        private Label MessageST;
        private Button ClosePB;

        public UserMessageForm(string message, DisplayMessageImage image, bool displayClose)
        {
            InitializeComponent();
            Name = "UserMessageForm";
            MessageST.Text = message;
            Text = image.ToString();
            ImagePB.Image = image == DisplayMessageImage.Error ? SystemIcons.Error.ToBitmap() : SystemIcons.Information.ToBitmap();
            ClosePB.Visible = displayClose;
        }

        public string Message => MessageST.Text;

        private void InitializeComponent()
        {
            this.ImagePB = new PictureBox();
            this.MessageST = new Label();
            this.ClosePB = new Button();
            this.SuspendLayout();

            this.ImagePB.Name = "ImagePB";
            this.ImagePB.Location = new Point(12, 12);
            this.ImagePB.Size = new Size(32, 32);

            this.MessageST.Name = "MessageST";
            this.MessageST.Location = new Point(56, 12);
            this.MessageST.Size = new Size(400, 120);
            this.MessageST.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;

            this.ClosePB.Name = "ClosePB";
            this.ClosePB.Text = "Close";
            this.ClosePB.DialogResult = DialogResult.OK;
            this.ClosePB.Location = new Point(381, 140);
            this.ClosePB.Size = new Size(75, 23);
            this.ClosePB.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            this.AcceptButton = this.ClosePB;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(470, 175);
            this.Controls.Add(this.ImagePB);
            this.Controls.Add(this.MessageST);
            this.Controls.Add(this.ClosePB);
            this.ResumeLayout(false);
        }
    }
}
