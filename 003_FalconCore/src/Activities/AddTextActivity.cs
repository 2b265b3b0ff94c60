/*
 * CAD button that raises StartUserOperation for IAddTextUserOperation. It stays out of the toolbox
 * and is enabled only while the job has a current page.
 */
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class AddTextActivity : AbstractActivity
    {
        private readonly IProvideJobData _provideJobData;

        public AddTextActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = Falcon.Core.Entities.Activity.ActivityCategory.Common.Cad;
            Name = "Add Text";
            Weight = 310;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }

        private static void OnPerform()
        {
            // "Add Text" is not in the base exempt list, so this start request follows the empty
            // StartUserOperation raised when Perform was read.
            DomainEvents.Raise(StartUserOperation.Create<IAddTextUserOperation>());
        }

        public override bool ConditionallyEnable()
        {
            if (_provideJobData.GetJobData().CurrentPage == null) return false;
            return true;
        }

        /// <summary>
        /// The base declares this abstract, so each direct AbstractActivity subclass supplies its
        /// own storage. The constructor sets it to Button.
        /// </summary>
        public override ActivityDisplayType DisplayType { get; set; }
    }
}
