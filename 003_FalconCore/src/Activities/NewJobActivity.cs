/*
 * New Job button that resets the session: it clears the current job data, clears the job history
 * with a true argument and raises UserSettingsChanged.
 */
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class NewJobActivity : ButtonActivity
    {
        private readonly IProvideJobData _jobDataProvider;
        private readonly IJobHistoryProvider _jobHistoryProvider;

        public NewJobActivity(IProvideJobData jobDataProvider, IJobHistoryProvider jobHistoryProvider)
        {
            _jobDataProvider = jobDataProvider;
            _jobHistoryProvider = jobHistoryProvider;
            Category = ActivityCategory.Common.File;
            Weight = 100;
            Name = @"New Job          ";
            Perform = PerformActivity;
        }

        private void PerformActivity()
        {
            // Both stores are reset before UserSettingsChanged is raised, so its handlers see an
            // empty job and history.
            _jobDataProvider.ClearJobData();
            _jobHistoryProvider.Clear(true);
            DomainEvents.Raise(new UserSettingsChanged());
        }
    }
}
