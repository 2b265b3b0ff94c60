/*
 * CAD button that raises StartUserOperation for IDimensionUserOperation. It is hidden from the
 * toolbox and is enabled only while the job has a current page.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class DimensionActivity : AbstractActivity
    {
        private readonly IProvideJobData _provideJobData;

        public DimensionActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.Cad;
            // "Dimension" differs from the exempt entry "Dimensions", so reading Perform still
            // raises the empty StartUserOperation event.
            Name = "Dimension";
            Weight = 910;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }

        private static void OnPerform()
        {
            DomainEvents.Raise(StartUserOperation.Create<IDimensionUserOperation>());
        }

        public override bool ConditionallyEnable()
        {
            if (_provideJobData.GetJobData().CurrentPage == null) return false;
            return true;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
