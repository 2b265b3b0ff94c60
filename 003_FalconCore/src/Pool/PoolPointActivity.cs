/*
 * Hidden toolbox button that empties the job's pending points and then starts the pool point user
 * operation. Like the liner plane activity, it is enabled only while the job has a current page.
 */
using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Pool
{
    public class PoolPointActivity : PoolAbstractActivity
    {
        private readonly IProvideJobData _provideJobData;

        public PoolPointActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = PoolActivities.Common.Pool;
            Name = "Pool Point";
            Weight = 100;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }

        private void OnPerform()
        {
            // Cleared before the event is raised, so the new operation begins with no pending
            // points.
            _provideJobData.GetJobData().PendingPoints.Clear();
            DomainEvents.Raise(StartUserOperation.Create<IPoolPointUserOperation>());
        }

        public override bool ConditionallyEnable()
        {
            if (_provideJobData.GetJobData().CurrentPage == null)
                return false;

            return true;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
