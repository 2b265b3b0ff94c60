/*
 * Runs the full-screen open-job screen for either saved jobs or auto-saved jobs, chosen by whether
 * Parameters reads "AutoSave". ShowView fills the list and announces the screen as the full-screen
 * operation; deleting a job removes it through IPersistJobData and refills the list. When the
 * screen finishes with OK, the selected job is opened from the matching store and loaded as the
 * current job. Parameters must be non-null, since every branch calls ToString on it.
 */
using System;
using Falcon.Core.Events;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Presenters
{
    public class OpenJobPresenter : IPresenter<IOpenJobView>, IFullScreenUserOperation
    {
        private readonly IPersistJobData _persistJobData;
        private readonly IProvideJobData _jobDataProvider;
        private readonly IProvideApplicationDisplayAttributes _displayAttributes;

        public OpenJobPresenter(IOpenJobView view,
            IPersistJobData persistJobData,
            IProvideJobData jobDataProvider,
            IProvideApplicationDisplayAttributes displayAttributes)
        {
            _persistJobData = persistJobData;
            _jobDataProvider = jobDataProvider;
            _displayAttributes = displayAttributes;
            View = view;
        }

        public IOpenJobView View { get; private set; }

        public object Parameters { get; set; }

        public void ShowView()
        {
            if (Parameters.ToString() != "AutoSave")
            {
                // Deleting is offered only for regular jobs; the auto-save list never enables it.
                View.SupportDelete = true;
            }
            View.DeleteJob += OnDeleteJob;
            View.SetData(GetExistingJobs());
            DomainEvents.Raise(new FullScreenUserOperationChanged(this));
        }

        private System.Collections.Generic.List<JobNameAndId> GetExistingJobs()
        {
            if (Parameters.ToString() == "AutoSave")
            {
                return _persistJobData.GetExistingAutoSaveJobs();
            }
            return _persistJobData.GetExistingJobs();
        }

        private void OnDeleteJob(object sender, DeleteJobArgs e)
        {
            _persistJobData.DeleteJob(e.SelectedJob.Path);
            // The list is read again after each delete so the view drops the removed job.
            View.SetData(GetExistingJobs());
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
            get { return true; }
        }

        public void FinishedCallback(bool success)
        {
            if (success)
            {
                var data = OpenJob();
                // A null result means nothing was selected or the file could not be read, and the
                // current job is left unchanged. PersistJobData.OpenJob returns null when parsing
                // fails.
                if (data != null)
                {
                    _jobDataProvider.LoadJobData(data);
                    _displayAttributes.RefreshAttributes();
                }
            }
            // This is raised on both OK and cancel, so the main view reapplies settings and menus
            // whenever this screen closes.
            DomainEvents.Raise(new UserSettingsChanged());
        }

        private JobData OpenJob()
        {
            if(View.SelectedJob != null)
            {
                if(Parameters.ToString() == "AutoSave")
                {
                    return _persistJobData.OpenAutoSaveJob(View.SelectedJob.Path);
                }
                return _persistJobData.OpenJob(View.SelectedJob.Path);
            }
            return null;
        }
    }

    /// <summary>
    /// Carries the job chosen for deletion from the view to OnDeleteJob; its Path is what gets
    /// deleted.
    /// </summary>
    public class DeleteJobArgs : EventArgs
    {
        public JobNameAndId SelectedJob { get; protected set; }

        public DeleteJobArgs(JobNameAndId selectedJob)
        {
            SelectedJob = selectedJob;
        }
    }
}
