/*
 * CAD button that raises StartUserOperation for IExtendUserOperation. It is not shown in the
 * toolbox and is enabled only while the job has a current page.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class ExtendActivity : AbstractActivity
    {
        private readonly IProvideJobData _provideJobData;

        public ExtendActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.Cad;
            Name = "Extend";
            Weight = 205;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }

        private static void OnPerform()
        {
            // The start request comes after the empty StartUserOperation raised when Perform was
            // read, because "Extend" is not exempt.
            DomainEvents.Raise(StartUserOperation.Create<IExtendUserOperation>());
        }

        public override bool ConditionallyEnable()
        {
            if (_provideJobData.GetJobData().CurrentPage == null) return false;
            return true;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
