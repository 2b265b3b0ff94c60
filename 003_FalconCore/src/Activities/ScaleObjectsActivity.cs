/*
 * Scale Objects button in the CAD category. It starts the scale objects operation by raising a
 * StartUserOperation domain event for IScaleObjectsOperation. It is kept out of the toolbox and
 * shown as a button.
 */
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class ScaleObjectsActivity : AbstractActivity
    {
        private readonly IProvideJobData _provideJobData;

        public ScaleObjectsActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = ActivityCategory.Common.Cad;
            Name = "Scale Objects";
            Weight = 920;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }


        private static void OnPerform()
        {
           DomainEvents.Raise(StartUserOperation.Create<IScaleObjectsOperation>());
        }

        /// <summary>
        /// Enabled only while the job has a current page; with no page there are no objects to
        /// scale.
        /// </summary>
        public override bool ConditionallyEnable()
        {
            return _provideJobData.GetJobData().CurrentPage == null ? false : true;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
