/*
 * Ruler Point button, kept out of the toolbox and enabled only with a current page. It empties the
 * job's pending points and then starts the ruler point user operation.
 */
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class LongRulerPointActivity : AbstractActivity
    {
        private readonly IProvideJobData _provideJobData;

        public LongRulerPointActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = ActivityCategory.Common.Laser;
            Name = "Ruler Point";
            Weight = 200;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }


        private void OnPerform()
        {
            // Pending points are cleared first, so the new operation does not begin with points
            // left over from earlier input.
            _provideJobData.GetJobData().PendingPoints.Clear();
            DomainEvents.Raise(StartUserOperation.Create<IRulerPointUserOperation>());
        }

        public override bool ConditionallyEnable()
        {
            return _provideJobData.GetJobData().CurrentPage == null ? false : true;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
