/*
 * Composes a plain-text email in a modal dialog and sends it over SMTP. Recipients live in one
 * text field, separated by semicolons or line breaks. AddRecipient and EmailAll fill that field,
 * and the editor's button edits it through RecipientsForm. Attachments are kept twice, as paths in
 * AttachmentList and as entries of the single MailMessage, and the two change together. Sending
 * checks the recipients and asks for a missing From address or SMTP server, saving any it gets. It
 * then builds the message with UTF-8 encoding and sends it using the settings in
 * EmailSettings.Instance.
 */
#region Using Directives

using DevExpress.XtraEditors;
using System;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using System.Collections.Generic;
using System.IO;

#endregion

namespace ALROREN.Shared
{
	public partial class EmailForm : XtraForm
	{
		/// <summary>
		/// Reused for the form's whole lifetime. Attachments collect on it before a send, and each
		/// send attempt resets its To list.
		/// </summary>
		readonly MailMessage message = new MailMessage();
		readonly List<string> AttachmentList = new List<string>();

		public EmailForm()
		{
			InitializeComponent();
			DevExHelper.CheckDialogFormProperties(this);
		}

		private string Recipients
		{
			get { return beRecipients.Text; }
			set { beRecipients.Text = value; }
		}

		/// <summary>
		/// The file is sent as application/octet-stream under its bare file name, so the folders in
		/// the path are not shown to recipients. Each call also replaces the subject text.
		/// </summary>
		public void AddAttachment(string attachmentName, string subject)
		{
			AttachmentList.Add(attachmentName);
			var attachment = new Attachment(attachmentName, "application/octet-stream") {ContentDisposition = {FileName = Path.GetFileName(attachmentName)}};
			message.Attachments.Add(attachment);
			teSubject.Text = subject;
		}

		/// <summary>
		/// If a prompt is left empty, the send stops. A filled prompt is saved at once through
		/// Global.WriteSettings, before anything is sent.
		/// </summary>
		private void btnSendClick(object sender, EventArgs e)
		{
			if (beRecipients.Text == string.Empty)
			{
				CAMessageBox.DisplayError("Cannot send email because no recipients have been entered.");
				return;
			}
			if (EmailSettings.Instance.FromAddress == string.Empty)
			{
				CAMessageBox.DisplayError("Cannot send email because a 'From' address has not been entered.");
				EmailSettings.Instance.FromAddress = InputBoxForm.InputBox("Worship Assistant", "From Address");
				if (EmailSettings.Instance.FromAddress == string.Empty) return;
				Global.WriteSettings(Global.WriteToINI);
			}
			if (EmailSettings.Instance.SMTPServer == string.Empty)
			{
				CAMessageBox.DisplayError("Cannot send email because a SMTP Server address has not been entered.");
				EmailSettings.Instance.SMTPServer = InputBoxForm.InputBox("Worship Assistant", "SMTP Server");
				if (EmailSettings.Instance.SMTPServer == string.Empty) return;
				Global.WriteSettings(Global.WriteToINI);
			}

			System.Text.Encoding enc = System.Text.Encoding.UTF8;
			message.From = new MailAddress(EmailSettings.Instance.FromAddress, "", enc);
			message.SubjectEncoding = enc;
			message.Subject = teSubject.Text;

			// Cleared because a send that stopped on a bad address leaves the form open, and a
			// retry would otherwise add the same addresses again.
			message.To.Clear();
			// Splitting on CR and LF separately leaves an empty piece between them at each line
			// break, and the empty check skips it. Each piece may be a bare address or the 'Name
			// <address>' form that AddRecipient produces.
			foreach (var s in beRecipients.Text.Split(';', '\r', '\n'))
			{
				if (!string.IsNullOrEmpty(s))
				{
					try
					{
						message.To.Add((new MailAddress(s, "", enc)));
					}
					catch (FormatException ex)
					{
						CAMessageBox.DisplayError("Cannot send email because a recipient address is not valid: " + s + "\n" + ex.Message);
						return;
					}
				}
			}

			message.BodyEncoding = enc;
			message.Body = meBody.Text;

			//smtp device
			var smtpClient = new SmtpClient
			{
				Host = EmailSettings.Instance.SMTPServer,
				Port = EmailSettings.Instance.SMTPPort,
				EnableSsl = EmailSettings.Instance.SSLRequired,
				Timeout = 20000,
				UseDefaultCredentials = false
			};
			if (EmailSettings.Instance.UseAuthentication && EmailSettings.Instance.SMTPUserName != "" && EmailSettings.Instance.SMTPPassword != "")
			{
				smtpClient.Credentials = new System.Net.NetworkCredential(EmailSettings.Instance.SMTPUserName, EmailSettings.Instance.SMTPPassword);
			}
			
			// Send runs synchronously on the UI thread, for up to the 20-second timeout set above,
			// while the wait cursor and message window are shown.
			bool success = true;
			Cursor = Cursors.WaitCursor;
			MessageForm.ShowMessage("Sending email...");
			try
			{
				smtpClient.Send(message);
			}
			catch (Exception ex)
			{
				CAMessageBox.DisplayError("Unable to send email.\n" + ex.Message);
				success = false;
			}
			Cursor = Cursors.Default;
			MessageForm.CloseMessage();
			if (success)
			{
				CAMessageBox.DisplayMessage("Message was sent successfully!");
			}
			// The form closes whether or not the send succeeded.
			Close();
		}

		private void beRecipientsPropertiesButtonClick(object sender, ButtonPressedEventArgs e)
		{
			var f = new RecipientsForm { Recipients = beRecipients.Text };
			if (f.ShowDialog() == DialogResult.OK)
			{
				beRecipients.Text = f.Recipients;
			}
		}

		private void btnCancelClick(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// After the dialog closes, both attachment lists are rebuilt from the dialog's list,
		/// whichever button closed it.
		/// </summary>
		private void btnAttachClick(object sender, EventArgs e)
		{
			var f = new AttachmentForm();
			foreach (string s in AttachmentList)
			{
				f.AttachmentList.Add(s);
			}
			f.ShowDialog();
			AttachmentList.Clear();
			message.Attachments.Clear();
			foreach (string s in f.AttachmentList)
			{
				AttachmentList.Add(s);
				var attachment = new Attachment(s, "application/octet-stream") { ContentDisposition = { FileName = Path.GetFileName(s) } };
				message.Attachments.Add(attachment);
			}
		}

		private void btnSpellingClick(object sender, EventArgs e)
		{
			DevExHelper.SpellCheck(meBody, spellChecker);
		}

		private void btnHelpClick(object sender, EventArgs e)
		{
			Help.ShowHelp(this, Global.HelpFile, HelpNavigator.TopicId, 410.ToString());
		}


		/// <summary>
		/// Appends one line in 'First Last &lt;email&gt;' form, preceded by CRLF when the field
		/// already has text, so the send splitter sees one address per line.
		/// </summary>
		public void AddRecipient(string firstName, string lastName, string email)
		{
			var sb = new StringBuilder(Recipients);
			if (Recipients.Length > 0) sb.Append("\r\n");
			sb.Append(firstName + " " + lastName + " <" + email + ">");
			Recipients = sb.ToString();
		}

		/// <summary>
		/// Fills a new form with one recipient per row of the query, which must return FirstName,
		/// LastName and Email columns. A DBNull value becomes an empty string. The form is then
		/// shown modally.
		/// </summary>
		public static void EmailAll(string query)
		{
			var f = new EmailForm();
			var reader = DatabaseUtils.OpenReader(query);
			while (reader.Read())
			{
				string firstName = Convert.ToString(reader["FirstName"]);
				string lastName = Convert.ToString(reader["LastName"]);
				string email = Convert.ToString(reader["Email"]);
				f.AddRecipient(firstName, lastName, email);
			}
			f.ShowDialog();
		}
	}
}
