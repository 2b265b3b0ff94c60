/*
 * Split Line button in the CAD category. It starts the split user operation by raising a
 * StartUserOperation domain event for ISplitUserOperation. It is kept out of the toolbox and shown
 * as a button.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class SplitActivity : AbstractActivity
    {
        private readonly IProvideJobData _provideJobData;

        public SplitActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = ActivityCategory.Common.Cad;
            Name = "Split Line";
            Weight = 310;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }


        private static void OnPerform()
        {
            DomainEvents.Raise(StartUserOperation.Create<ISplitUserOperation>());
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
