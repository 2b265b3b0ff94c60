using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Falcon.Core.Activities;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Providers
{
    [System.Serializable]
    public class StatusProvider: IProvideStatus, IProvider
    {
        private readonly StatusAttributes _statusAttributes;
        [System.NonSerialized]
        readonly IDisplayUserMessage _displayUserMessage;
        public StatusProvider(IDisplayUserMessage displayUserMessage)
        {
            _statusAttributes = new StatusAttributes();
            _displayUserMessage = displayUserMessage;
        }
        public StatusAttributes GetStatusAttributes()
        {
            return _statusAttributes;
        }

        public void UpdateStatus(string status)
        {
            UpdateStatus(status, 5000);
        }

        /// <summary>
        /// Each call starts its own thread that puts back the status seen at call time. With
        /// overlapping calls, the earlier timer can restore an older status after the newer one was
        /// shown.
        /// </summary>
        public void UpdateStatus(string status, int miliseconds)
        {
            string oldStatus = _statusAttributes.Status;
            _statusAttributes.Status = status;
            var backgroundThread = new System.Threading.Thread(ReturnStatus);
            backgroundThread.Start(new RestoreStatusArgs { OldStatus = oldStatus, Timing = miliseconds });

            // Exact, case-sensitive match; any other text also opens a modal message box.
            List<string> statusesThatDoNotNeedAMessageBox = new List<string> { "Ready", "File successfully saved.", "File successfully exported.", "Job successfully saved.", "New job created.",
                "Job loaded.", "Issue reported.", "Sending issue report failed.", "Ruler point successfully captured." };
            if(!statusesThatDoNotNeedAMessageBox.Contains(status))
            {
                _displayUserMessage.DisplayStandardMessage("Status", status, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void ReturnStatus(object obj)
        {
            RestoreStatusArgs args = (RestoreStatusArgs)obj;
            // The thread is a foreground thread, so it can keep the process running until the
            // delay ends.
            Thread.Sleep(args.Timing);
            _statusAttributes.Status = args.OldStatus;
        }
        private struct RestoreStatusArgs
        {
            public int Timing { get; set;}
            public string OldStatus { get; set; }
        }
    }
}
