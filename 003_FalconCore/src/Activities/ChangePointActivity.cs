/*
 * CAD button whose action raises StartUserOperation for IChangePointUserOperation. It is hidden
 * from the toolbox and is enabled only while the job has a current page.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class ChangePointActivity : AbstractActivity
    {
        private readonly IProvideJobData _provideJobData;

        public ChangePointActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.Cad;
            Name = "Change Point";
            Weight = 299;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }

        private static void OnPerform()
        {
            DomainEvents.Raise(StartUserOperation.Create<IChangePointUserOperation>());
        }

        /// <summary>
        /// Checks the job each time it is asked, so enablement follows changes to the current page
        /// without any stored state.
        /// </summary>
        public override bool ConditionallyEnable()
        {
            if (_provideJobData.GetJobData().CurrentPage == null) return false;
            return true;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
