/*
 * Holds the status text in a StatusAttributes object and sets a new status on request. A separate
 * thread puts back the earlier status after a delay. Statuses outside a fixed list also appear in
 * a message box. A generation counter and a restore-pending flag, both changed under a lock on
 * _statusAttributes, decide which timer restores and what it restores. Example: with "Ready"
 * showing, UpdateStatus("A") saves "Ready" as generation 1. Two seconds later UpdateStatus("B")
 * becomes generation 2 and still keeps "Ready". Timer 1 then wakes, sees generation 2 and does
 * nothing, and timer 2 restores "Ready" and clears the flag.
 */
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
        private int _statusGeneration;
        [System.NonSerialized]
        private bool _restorePending;
        [System.NonSerialized]
        private string _restoreStatus;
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
            // Default delay of 5000 ms before the earlier status returns.
            UpdateStatus(status, 5000);
        }

        /// <summary>
        /// Each call starts its own thread that puts back the status seen before the first of any
        /// overlapping calls. Only the timer of the latest call restores it.
        /// </summary>
        public void UpdateStatus(string status, int miliseconds)
        {
            string oldStatus;
            int generation;
            lock (_statusAttributes)
            {
                if (!_restorePending)
                {
                    _restoreStatus = _statusAttributes.Status;
                    _restorePending = true;
                }
                oldStatus = _restoreStatus;
                _statusAttributes.Status = status;
                generation = ++_statusGeneration;
            }
            var backgroundThread = new System.Threading.Thread(ReturnStatus);
            backgroundThread.Start(new RestoreStatusArgs { OldStatus = oldStatus, Timing = miliseconds, Generation = generation });

            // Matching is exact and case-sensitive, so any other text, for example "Job saved.",
            // opens an OK dialog. The dialog is shown on the caller's thread after the restore
            // thread has started.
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
            Thread.Sleep(args.Timing);
            lock (_statusAttributes)
            {
                // A timer whose generation has been superseded by a later call leaves the status
                // and the pending flag alone.
                if (args.Generation == _statusGeneration)
                {
                    _statusAttributes.Status = args.OldStatus;
                    _restorePending = false;
                }
            }
        }
        /// <summary>
        /// Passed to Thread.Start as an object, so the struct is boxed and the thread works on its
        /// own copy.
        /// </summary>
        private struct RestoreStatusArgs
        {
            public int Timing { get; set;}
            public int Generation { get; set; }
            public string OldStatus { get; set; }
        }
    }
}
