/*
 * Runs the full-screen save-job screen. ShowView shows the current job name, trimmed, and
 * announces the screen as the full-screen operation. On OK, the confirmed name is trimmed again
 * and written to the job data, and the display attributes are refreshed. Cancel returns without
 * any changes.
 */
using Falcon.Core.Activities;
using Falcon.Core.Events;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Presenters
{
    public class SaveJobPresenter : IPresenter<ISaveJobView>, IFullScreenUserOperation
    {
        private readonly IProvideJobData _jobDataProvider;
        private readonly IProvideApplicationDisplayAttributes _displayAttributes;
        private readonly IDisplayUserMessage _displayUserMessage;

        public SaveJobPresenter(ISaveJobView view,
            IProvideJobData jobDataProvider,
            IProvideApplicationDisplayAttributes displayAttributes,
            IDisplayUserMessage displayUserMessage)
        {
            _jobDataProvider = jobDataProvider;
            _displayAttributes = displayAttributes;
            _displayUserMessage = displayUserMessage;
            View = view;
        }

        public ISaveJobView View { get; private set; }

        public object Parameters { private get; set; }

        public void ShowView()
        {
            // The job data and its JobName must be non-null here, since Trim is called on them
            // directly.
            View.JobName = _jobDataProvider.GetJobData().JobName.Trim();
            DomainEvents.Raise(new FullScreenUserOperationChanged(this));
        }

        public object GetView()
        {
            return View;
        }

        public bool ShowOkCancel
        {
            get { return true; }
        }

        public bool SkipClearScreen { get; set; }

        public bool ShowBrowseAutoSaveDir
        {
            get { return false; }
        }

        public void FinishedCallback(bool success)
        {
            if (!success) return;
            // The success message is shown before the name is stored; both happen only on OK.
            _displayUserMessage.DisplayMessage("Job Saved Successfully", DisplayMessageImage.Information, true);
            _jobDataProvider.GetJobData().JobName = View.JobName.Trim();
            // Attributes are refreshed after the name is set, so anything read from the job data
            // sees the new name.
            _displayAttributes.RefreshAttributes();
        }
    }
}
