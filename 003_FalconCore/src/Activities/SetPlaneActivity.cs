/*
 * A Cad activity named "Set Plane" that raises StartUserOperation for the set-plane user operation
 * when performed. The operation itself is left to whatever handles that event. The activity is
 * kept out of the toolbox, shows as a button and is enabled only while the job has a current page.
 */
using Falcon.Core.Entities.Activity;
using Falcon.Core.Events;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class SetPlaneActivity : AbstractActivity
    {
        private readonly IProvideJobData _provideJobData;

        public SetPlaneActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = ActivityCategory.Common.Cad;
            Name = "Set Plane";
            Weight = 0;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }

        static void OnPerform()
        {
            DomainEvents.Raise(StartUserOperation.Create<ISetPlaneUserOperation>());
        }

        public override bool ConditionallyEnable()
        {
            return _provideJobData.GetJobData().CurrentPage != null;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
