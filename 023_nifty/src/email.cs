/*
 * Builds and sends one email through an SMTP server whose host, port and TLS flag come from static
 * properties shared by every instance. A caller sets those properties if needed, creates an email
 * object and calls sendmail once per message. The sender and login account are fixed inside
 * sendmail. Any failure while building or sending is swallowed, so the caller never learns whether
 * the message went out.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Security;

namespace nifty
{
    public class email
    {
        /// <summary>
        /// Mail server settings; the original server, port and TLS use are the defaults.
        /// </summary>
        public static string smtphost { get; set; } = "smtp.mailhost.example";
        /// <summary>
        /// Used as SmtpClient.Port on each send, so a change here affects all later sends from any
        /// instance.
        /// </summary>
        public static int smtpport { get; set; } = 26;
        public static bool smtpssl { get; set; } = true;

        public email()
        {
        }

        /// <summary>
        /// Builds the client and message on each call and sends in the same call. The attachment is
        /// optional and is skipped when its path is blank or names no existing file.
        /// </summary>
        public void sendmail(string txtfrom, string replyto, string txtto, string txtsubject, string txtmessage, bool ishtml, string attachmentfile)
        {
            // Sets a process-wide callback, so it also applies to other HTTPS or TLS connections
            // in the same process. It accepts a server certificate only when there are no policy
            // errors.
            ServicePointManager.ServerCertificateValidationCallback = (se, cert, chain, sslerror) => { return sslerror == SslPolicyErrors.None; };
            try
            {
                SmtpClient smtpClient1 = new SmtpClient();
                MailMessage mailMessage1 = new MailMessage();
                smtpClient1.UseDefaultCredentials = false;
                smtpClient1.Credentials = (ICredentialsByHost)new NetworkCredential("reports@mailhost.example", "<SMTP_PASSWORD>");
                smtpClient1.Port = smtpport;
                smtpClient1.EnableSsl = smtpssl;
                smtpClient1.Host = smtphost;
                MailMessage mailMessage2 = new MailMessage();
                MailMessage mailMessage3 = mailMessage2;
                mailMessage3.From = new MailAddress("reports@mailhost.example", "Report Automation Server");
                // MailAddressCollection.Add throws on an empty or badly formed address. The catch
                // below absorbs that, so nothing is sent.
                mailMessage3.ReplyToList.Add(replyto);
                // To.Add also accepts several comma-separated addresses in one string.
                mailMessage3.To.Add(txtto);
                mailMessage3.Subject = txtsubject;
                mailMessage3.IsBodyHtml = ishtml;
                mailMessage3.Body = txtmessage;
                if (FileExists(attachmentfile))
                {
                    Attachment attachment = new Attachment(attachmentfile);
                    mailMessage3.Attachments.Add(attachment);
                }
                smtpClient1.Send(mailMessage2);
            }
            catch (Exception ex)
            {
                // Both the exception and its record in ProjectData are discarded, so every failure
                // looks like success to the caller.
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Returns false for an empty or whitespace-only path before FileInfo is ever built.
        /// </summary>
        private bool FileExists(string FileFullPath)
        {
            if (Operators.CompareString(Strings.Trim(FileFullPath), "", false) == 0)
            {
                return false;
            }
            else
            {
                return new FileInfo(FileFullPath).Exists;
            }
        }
    }
}
