/*
 * Sends mail over SMTP and reports the outcome as an EmailResult instead of throwing. SendEmail
 * builds an SSL client from the sender details and a message with recipients and file attachments.
 * It sends the message, then disposes the client and message and deletes the attachment files. Any
 * exception raised while building or sending is logged and returned in the result.
 */
using Falcon.Core.Diagnostics;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;
using System;
using System.Net;
using System.Net.Mail;

namespace Falcon.Core.Presenters
{
    public class EmailSender : ISendEmail
    {
        IDiagnosticsLogger _logger;

        public EmailSender(IDiagnosticsLogger logger)
        {
            _logger = logger;
        }

        public EmailResult SendEmail(EmailFromDetails fromDetails, EmailToDetails toDetails, EmailContents contents)
        {
            // Starts as a success; either catch below sets it to false and stores the exception.
            EmailResult result = new EmailResult();
            result.Success = true;

            try
            {
                SmtpClient client = CreateClient(fromDetails);
                MailMessage msg = CreateMessge(fromDetails, toDetails, contents);
                // The inner try isolates send failures, so the finally block still disposes both
                // objects and deletes the attachments after a failed send.
                try
                {
                    client.Send(msg);
                }
                catch(Exception ex)
                {
                    result.Success = false;
                    result.TrappedException = ex;
                    _logger.WriteException(ex);
                }
                finally
                {
                    if (client != null)
                    {
                        client.Dispose();
                    }
                    if(msg != null)
                    {
                        msg.Dispose();
                    }

                    // Runs after the message is disposed, which releases the attachment file
                    // handles. The files are deleted whether or not the send succeeded, but not
                    // when building the client or the message threw.
                    DeleteAttachments(contents);
                }
            }
            catch (Exception ex)
            {
                // Reached when creating the client or the message throws, for example on a
                // malformed address; in that case the attachment files are kept.
                result.Success = false;
                result.TrappedException = ex;
                _logger.WriteException(ex);
            }

            return result;
        }

        private void DeleteAttachments(EmailContents contents)
        {
            // Only existing files are deleted; a failed delete is logged and the loop moves on to
            // the next file.
            foreach (string attachItem in contents.Attachments)
            {
                if (System.IO.File.Exists(attachItem) == true)
                {
                    try
                    {
                        System.IO.File.Delete(attachItem);
                    }
                    catch (Exception e)
                    {
                        _logger.WriteException(e);
                    }
                }
            }
        }

        private MailMessage CreateMessge(EmailFromDetails fromDetails, EmailToDetails toDetails, EmailContents contents)
        {
            MailMessage mail = new MailMessage()
            {
                Subject = contents.Subject,
                From = new MailAddress(fromDetails.EmailAddress, fromDetails.UserName),
                Body = contents.Body
            };

            AddRecipents(mail, toDetails);

            AddAttachments(contents, mail);

            return mail;
        }

        static void AddAttachments(EmailContents contents, MailMessage mail)
        {
            foreach (string attachItem in contents.Attachments)
            {
                // Attachment opens the file by path; a missing file throws and fails the whole
                // call through the outer catch.
                mail.Attachments.Add(new System.Net.Mail.Attachment(attachItem));
            }
        }

        static SmtpClient CreateClient(EmailFromDetails fromDetails)
        {
            // The SMTP login uses the sender's user name, which CreateMessge also uses as the From
            // display name.
            NetworkCredential SMTPUserInfo = new NetworkCredential(fromDetails.UserName, fromDetails.RealPassword);            

            // use default cred have been set to false

            // Logon Details
            var client = new SmtpClient(fromDetails.SMTPServer)
            {
                UseDefaultCredentials = false,
                EnableSsl = true,
                Credentials = SMTPUserInfo,
                Port = fromDetails.Port
            };

            return client;
        }

        void AddRecipents(MailMessage mail, EmailToDetails toDetails)
        {
            foreach (string toItem in toDetails.ToAddresses)
            {
                // Add accepts comma-separated lists; a malformed address throws and ends SendEmail
                // with a failed result.
                mail.To.Add(toItem);
            }

            foreach (string ccItem in toDetails.CCAddresses)
            {
                mail.CC.Add(ccItem);
            }

            foreach (string bccItem in toDetails.BCCAddresses)
            {
                mail.Bcc.Add(bccItem);
            }
        }
    }



    /// <summary>
    /// TrappedException holds the logged exception when Success is false and stays null otherwise.
    /// </summary>
    public class EmailResult
    {
        public bool Success { get; set; }
        public Exception TrappedException { get; set; }
    }
}
