/*
 * Revise Layer button in the Edit category. It starts the revise layer user operation by raising a
 * StartUserOperation domain event. It is kept out of the toolbox and shown as a button.
 */
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class ReviseLayerActivity : AbstractActivity
    {
        private readonly IProvideJobData _provideJobData;
        public ReviseLayerActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = ActivityCategory.Common.Edit;
            Name = "Revise Layer";
            Weight = 410;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }

        private void OnPerform()
        {
            DomainEvents.Raise(StartUserOperation.Create<IReviseLayerUserOperation>());
        }

        /// <summary>
        /// Enabled only while the job has a current page; a null CurrentPage returns false.
        /// </summary>
        public override bool ConditionallyEnable()
        {
            return _provideJobData.GetJobData().CurrentPage == null ? false : true;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
