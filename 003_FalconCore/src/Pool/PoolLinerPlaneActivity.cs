/*
 * Hidden toolbox activity, shown as a button, that starts the liner plane user operation by
 * raising a domain event. It is enabled only while the job has a current page.
 */
using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Pool
{
    public class PoolLinerPlaneActivity : PoolAbstractActivity
    {
        private readonly IProvideJobData _provideJobData;

        public PoolLinerPlaneActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = PoolActivities.Common.Pool;
            Name = "Mirror to pool liner plane";
            Weight = 110;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }

        /// <summary>
        /// Static because it reads no instance state; the operation type is passed as the generic
        /// argument.
        /// </summary>
        private static void OnPerform()
        {
            DomainEvents.Raise(StartUserOperation.Create<IPoolLinePlaneOperation>());
        }

        /// <summary>
        /// Returns false when there is no current page, so the button stays disabled until a page
        /// is open.
        /// </summary>
        public override bool ConditionallyEnable()
        {
            if (_provideJobData.GetJobData().CurrentPage == null)
                return false;

            return true;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
