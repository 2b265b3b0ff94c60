/*
 * CAD button labelled "Create Heat Map" that raises StartUserOperation for
 * ICreateHeatMapOperation. It is hidden from the toolbox and is enabled only while the job has a
 * current page.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class HeatMapActivity : AbstractActivity
    {
        private readonly IProvideJobData _provideJobData;

        public HeatMapActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.Cad;
            Name = "Create Heat Map";
            Weight = 360;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }

        private static void OnPerform()
        {
            // Static because it uses no instance state. The page check lives in
            // ConditionallyEnable, not here.
            DomainEvents.Raise(StartUserOperation.Create<ICreateHeatMapOperation>());
        }

        public override bool ConditionallyEnable()
        {
            if (_provideJobData.GetJobData().CurrentPage == null) return false;
            return true;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
