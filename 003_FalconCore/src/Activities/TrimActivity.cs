/*
 * Trim button in the CAD category. It starts the trim user operation by raising a
 * StartUserOperation domain event for ITrimUserOperation. It is kept out of the toolbox and shown
 * as a button.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class TrimActivity : AbstractActivity
    {
        private readonly IProvideJobData _provideJobData;

        public TrimActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = ActivityCategory.Common.Cad;
            Name = "Trim";
            Weight = 200;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }


        private static void OnPerform()
        {
            DomainEvents.Raise(StartUserOperation.Create<ITrimUserOperation>());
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
