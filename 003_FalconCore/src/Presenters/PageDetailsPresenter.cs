/*
 * Shows the current page's details as a full-screen operation. ShowView hands the hosted view the
 * current page and initializes it, and validation is delegated to the view. On OK the view applies
 * its changes and PageNamesChanged is raised; cancelling leaves the page untouched.
 */
using Falcon.Core.Events;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;

namespace Falcon.Core.Presenters
{
    public class PageDetailsPresenter : IPresenter<IPageDetails>, IFullScreenUserOperation, IValidateFullView
    {
        private readonly IPresentHostedView<IPageDetails> _viewHoster;
        private readonly IProvideJobData _jobData;

        public PageDetailsPresenter(IPresentHostedView<IPageDetails> viewHoster,
                                    IProvideJobData jobData)
        {
            _viewHoster = viewHoster;
            _jobData = jobData;
            // View is fixed at construction, and every later call uses this same instance.
            View = _viewHoster.HostedView;
        }

        public IPageDetails View { get; private set; }
        public object Parameters { get;set; }

        public void ShowView()
        {
            View.CurrentPage = _jobData.GetJobData().CurrentPage;
            View.Initialize();
            DomainEvents.Raise(new FullScreenUserOperationChanged(this));
        }

        public bool ValidateView()
        {
            return View.ValidateView();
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
            if (success)
            {
                View.ApplyChanges();
                // This is raised only after ApplyChanges, so listeners see the updated page names.
                DomainEvents.Raise(new PageNamesChanged());
            }
        }
    }
}
