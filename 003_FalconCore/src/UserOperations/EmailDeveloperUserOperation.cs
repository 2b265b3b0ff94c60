/*
 * Sends an issue report built from the form text, the log file, the serial communication file and
 * a screenshot. The two files are copied into the temp folder and attached. Every staged path and
 * the screenshot are recorded, so that if any step throws, the body and the files go to the
 * queued-report handler for a later retry. Either way the user gets a status line and a message
 * box, and then an empty user operation starts, which leaves this form.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Entities;

using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using System.IO;
using System;

namespace Falcon.Core.UserOperations
{
    public class EmailDeveloperUserOperation : IEmailDeveloperUserOperation
    {
        private readonly ISendEmail _emailSender;
        private readonly IDiagnosticFiles _diagnosticFiles;
        private readonly IProvideStatus _statusProvider;
        private readonly IHandleQuededIssueReports _quededIssueReports;
        private readonly IDisplayUserMessage _displayUserMessage;
        private readonly EmailDeveloperDetails _details;

        public EmailDeveloperUserOperation(ISendEmail emailSender,
            IDiagnosticFiles diagnosticFiles,
            IProvideStatus statusProvider,
            IHandleQuededIssueReports quededIssueReports,
            IDisplayUserMessage displayUserMessage)
        {
            _emailSender = emailSender;
            _diagnosticFiles = diagnosticFiles;
            _statusProvider = statusProvider;
            _quededIssueReports = quededIssueReports;
            _displayUserMessage = displayUserMessage;
            AllowSelection = false;
            Details = _details = new EmailDeveloperDetails();
            // Attached once here, so the form's button always sends through this instance.
            _details.SendEmail += OnSendEmail;
        }

        private void OnSendEmail(object obj)
        {
            List<string> tempFileNames = new List<string>();
            // Declared outside the try so the catch can queue it; it stays null if the failure
            // came before the body was built.
            string body = null;
            try
            {
                var emailContents = new EmailContents();
                emailContents.Subject = "TemplatePro Issue Report";
                emailContents.Body = body = _details.CreateEmailBody();
                string logFile = StageAndAddFile(emailContents, _diagnosticFiles.LogFileLocation);
                if (!string.IsNullOrEmpty(logFile))
                {
                    tempFileNames.Add(logFile);
                }
                string serialFile = StageAndAddFile(emailContents, _diagnosticFiles.SerialCommunicationFileLocation);
                if (!string.IsNullOrEmpty(serialFile))
                {
                    tempFileNames.Add(serialFile);
                }

                // The screenshot path goes into both the attachment list and tempFileNames, so on
                // failure it is queued together with the staged files.
                var screenShot = _diagnosticFiles.GetScreenShotImage();
                tempFileNames.Add(screenShot);
                emailContents.Attachments.Add(screenShot);

                _emailSender.SendEmail(EmailFromDetails.Developer, EmailToDetails.Developer, emailContents);

                _statusProvider.UpdateStatus("Issue reported.", 5000);
                _displayUserMessage.DisplayStandardMessage("Issue Sent", "Your feedback is appreciated. This form will send technical data and your comments to Contoso Measuring to help us improve our software but will not trigger a direct response. If you need answers to a question or help operating your laser, please call our technical support team at 877-555-0100.", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch
            {
                // Any exception from staging, capturing or sending ends up here, and tempFileNames
                // holds only the files staged before the failure.
                _quededIssueReports.QueueIssue(body, tempFileNames);
                _statusProvider.UpdateStatus("Sending issue report failed.", 5000);
                _displayUserMessage.DisplayStandardMessage("Issue Sent", "Sending issue report failed. Will automatically retry the next time TemplatePro is ran and connected to wifi.", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Runs after success and failure alike, ending this operation by starting an empty
            // one.
            DomainEvents.Raise(StartUserOperation.CreateEmpty());
        }

        /// <summary>
        /// Copies an existing file into the system temp folder under its own name, overwriting an
        /// earlier copy, and attaches the copy; for example, a source named app.log becomes app.log
        /// in the temp folder. It returns null when the source does not exist, so callers skip it.
        /// </summary>
        string StageAndAddFile(EmailContents emailContents, string fileLocation)
        {
            string tempPath = Path.GetTempPath();
            FileInfo logFile = new FileInfo(fileLocation);
            if (logFile.Exists)
            {
                var tempFile = Path.Combine(tempPath, logFile.Name);
                logFile.CopyTo(tempFile, true);
                emailContents.Attachments.Add(tempFile);
                return tempFile;
            }

            return null;
        }

        public void CADEntitySelected(CADEntitySelected args)
        {
        }

        public void CADEntitiesSelected(CADEntitiesSelected args)
        {
        }

        public void MeasurementRecieved(MeasurementRecieved args)
        {
        }

        public IUserOperationDetails Details { get; private set; }
        public bool AllowSelection { get; private set; }
        public bool KeepPendingPoints { get; set; }
        public bool KeepPendingPointsOnExit { get; set; }
        public string Arguments { get; set; }
    }
}
