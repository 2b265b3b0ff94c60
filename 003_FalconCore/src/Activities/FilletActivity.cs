/*
 * CAD button that starts the fillet user operation by raising StartUserOperation for
 * IFilletUserOperation. It is enabled only when the job has a current page.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class FilletActivity : AbstractActivity
    {
        private readonly IProvideJobData _provideJobData;

        public FilletActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.Cad;
            Name = "Fillet";
            Weight = 210;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }

        private static void OnPerform()
        {
            DomainEvents.Raise(StartUserOperation.Create<IFilletUserOperation>());
        }

        /// <summary>
        /// Reads the job data on every call and returns false only when CurrentPage is null.
        /// </summary>
        public override bool ConditionallyEnable()
        {
            if (_provideJobData.GetJobData().CurrentPage == null) return false;
            return true;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
