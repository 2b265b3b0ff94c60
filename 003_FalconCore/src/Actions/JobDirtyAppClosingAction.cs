/*
 * Handles a request to close the application by asking whether to save a dirty job. Yes cancels
 * the close, sets CloseOnSave and opens the full job export view. No allows the close, and Cancel
 * keeps the application open. A clean job leaves CanClose untouched.
 */
using System.Windows.Forms;
using Falcon.Core.Activities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Events;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;

namespace Falcon.Core.Actions
{
    public class JobDirtyAppClosingAction : Handles<CanCloseApplication> 
    {
        readonly IProvideJobData _jobData;
        readonly IViewLauncher _viewLauncher;
        private readonly IDisplayUserMessage _displayUserMessage;

        public JobDirtyAppClosingAction(IProvideJobData jobData, IViewLauncher viewLauncher, IDisplayUserMessage displayUserMessage)
        {
            _jobData = jobData;
            _viewLauncher = viewLauncher;
            _displayUserMessage = displayUserMessage;
        }

        public void Handle(CanCloseApplication args)
        {
            // The user-message event is raised with true before any check. It is raised again with
            // false only on Yes and Cancel, while No and a clean job leave it at true.
            DomainEvents.Raise(new DisplayUserMessageEvent(true));
            if (_jobData.GetJobData().IsDirty)
            {
                var result = _displayUserMessage.DisplayStandardMessage("Close", "Do you want to save your changes to job \"" + _jobData.GetJobData().JobName + "\" before closing?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.Yes)
                {
                    DomainEvents.Raise(new DisplayUserMessageEvent(false));
                    args.CanClose = false;
                    _jobData.CloseOnSave = true;
                    _viewLauncher.LaunchView<IExportFullJobView>();
                }
                else if (result == DialogResult.No)
                    args.CanClose = true;
                else if (result == DialogResult.Cancel)
                {
                    DomainEvents.Raise(new DisplayUserMessageEvent(false));
                    args.CanClose = false;
                }
            }
        }
    }
}
