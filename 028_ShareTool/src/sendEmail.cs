using System;
using System.Net.Mail;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ShareTool
{
    // Mails a file's share link through the mail server in the settings.
    public partial class sendEmail : Form
    {
        public string shareURL = "";
        public string fullname = "";

        public sendEmail()
        {
            Load += sendEmail_Load;
            FormClosed += sendEmail_FormClosed;
            InitializeComponent();
        }

        private void sendEmail_Load(object sender, EventArgs e)
        {
            txtSubject.Text = fullname + " shared a file with you";
            txtMessage.Text = "Hello," + Constants.vbCrLf + Constants.vbCrLf + fullname + " shared a file with you. Open it here:" + Constants.vbCrLf + shareURL;
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            if (Operators.CompareString(Strings.Trim(txtTo.Text), "", false) == 0)
            {
                Interaction.MsgBox("Please enter the recipient's e-mail address.", MsgBoxStyle.OkOnly);
                return;
            }
            try
            {
                using (var mail = new MailMessage())
                {
                    mail.From = new MailAddress(My.MySettings.Default.mailFrom, fullname);
                    // Several recipients can be given, separated by commas.
                    mail.To.Add(txtTo.Text);
                    mail.Subject = txtSubject.Text;
                    mail.Body = txtMessage.Text;
                    using (var smtp = new SmtpClient(My.MySettings.Default.smtpServer, My.MySettings.Default.smtpPort))
                    {
                        smtp.Send(mail);
                    }
                }
                Interaction.MsgBox("Email sent!", MsgBoxStyle.OkOnly);
                Close();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox("Failed to send email: " + ex.Message, MsgBoxStyle.OkOnly);
            }
        }

        // The caller never disposes this dialog. Left to the finalizer, Mono disposes it and the message boxes it owns
        // off the UI thread and crashes, so it is disposed here once ShowDialog has returned.
        private void sendEmail_FormClosed(object sender, FormClosedEventArgs e)
        {
            BeginInvoke(new Action(Dispose));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
