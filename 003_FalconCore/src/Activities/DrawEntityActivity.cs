/*
 * CAD button that raises StartUserOperation for IDrawEntityUserOperation. It is not shown in the
 * toolbox and is enabled only while the job has a current page.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class DrawEntityActivity : AbstractActivity
    {
        private readonly IProvideJobData _provideJobData;

        public DrawEntityActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.Cad;
            Name = "Draw Entity";
            Weight = 300;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }

        private static void OnPerform()
        {
            // Runs after the empty StartUserOperation raised by the base Perform getter, because
            // "Draw Entity" is not exempt.
            DomainEvents.Raise(StartUserOperation.Create<IDrawEntityUserOperation>());
        }

        public override bool ConditionallyEnable()
        {
            if (_provideJobData.GetJobData().CurrentPage == null) return false;
            return true;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
