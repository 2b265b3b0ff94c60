/*
 * CAD button that starts the distance user operation by raising StartUserOperation for
 * IDistanceUserOperation. It is enabled only when the job has a current page.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class DistanceActivity : AbstractActivity
    {
        private readonly IProvideJobData _provideJobData;

        public DistanceActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.Cad;
            Name = "Distance";
            Weight = 900;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }

        private static void OnPerform()
        {
            DomainEvents.Raise(StartUserOperation.Create<IDistanceUserOperation>());
        }

        /// <summary>
        /// Returns false whenever GetJobData().CurrentPage is null and true otherwise. The check is
        /// re-run on every query.
        /// </summary>
        public override bool ConditionallyEnable()
        {
            if (_provideJobData.GetJobData().CurrentPage == null) return false;
            return true;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
