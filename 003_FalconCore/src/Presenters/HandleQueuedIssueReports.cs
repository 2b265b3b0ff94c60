/*
 * Queues issue reports on disk and later mails them to the developer. QueueIssue writes each
 * report into its own issue_<guid> folder under the user data directory, holding message.txt and
 * copies of the given files. SendQueudedIssues picks up every folder with that prefix, sends its
 * contents and deletes it.
 */
using System;
using System.IO;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Presenters
{
    public class HandleQueuedIssueReports : IHandleQuededIssueReports
    {
        private readonly IProvideVersionInformation _versionInformation;
        private readonly ISendEmail _email;

        public HandleQueuedIssueReports(IProvideVersionInformation versionInformation, ISendEmail email)
        {
            _versionInformation = versionInformation;
            _email = email;
        }

        public void QueueIssue(string message, System.Collections.Generic.List<string> files)
        {
            // save to app folder

            var issueDirectory = Path.Combine(_versionInformation.UserDataDirectory, String.Format("issue_{0}\\", Guid.NewGuid()));
            // A new GUID on each call keeps reports from overwriting one another.
            Directory.CreateDirectory(issueDirectory);

            File.WriteAllText(Path.Combine(issueDirectory, "message.txt"), message);
            foreach (string file in files)
            {
                var fi = new FileInfo(file);
                // Only the file name is kept, so two inputs that share a name make File.Copy
                // throw, since it does not overwrite.
                File.Copy(file, Path.Combine(issueDirectory, fi.Name));
            }
        }

        public void SendQueudedIssues()
        {
            try
            {
                foreach (var directory in Directory.GetDirectories(_versionInformation.UserDataDirectory))
                {
                    var directoyInfo = new DirectoryInfo(directory);
                    if (!directoyInfo.Name.StartsWith("issue_"))
                        continue;

                    var email = new EmailContents();
                    email.Subject = "TemplatePro Issue Report";
                    email.Body = File.ReadAllText(Path.Combine(directory, "message.txt"));

                    // GetFiles also returns message.txt, so the body text is attached as well.
                    var files = Directory.GetFiles(directory);
                    foreach (var f in files)
                    {
                        email.Attachments.Add(f);
                    }
                    _email.SendEmail(EmailFromDetails.Developer, EmailToDetails.Developer, email);

                    // The folder is deleted only after SendEmail returns, so a failed send leaves
                    // the report queued. The single catch around the loop stops processing at the
                    // first failure.
                    Directory.Delete(directory, true);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
    }
}
