/*
 * Reposition Laser button in the laser category, kept out of the toolbox and enabled only while
 * the job has a current page. It starts the reposition laser user operation by raising a
 * StartUserOperation domain event.
 */
using NLog;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Entities.CAD;

namespace Falcon.Core.Activities
{
    public class RepositionLaserActivity : AbstractActivity
    {
        private readonly IProvideJobData _provideJobData;

        public RepositionLaserActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Category = ActivityCategory.Common.Laser;
            Name = "Reposition Laser";
            Weight = 200;
            DisplayInToolBox = false;
            Perform = OnPerform;
            DisplayType = ActivityDisplayType.Button;
        }


        /// <summary>
        /// Static because it reads no instance state; the work is done by the handler of the raised
        /// event.
        /// </summary>
        private static void OnPerform()
        {
            DomainEvents.Raise(StartUserOperation.Create<IRepositionLaserUserOperation>());
        }

        public override bool ConditionallyEnable()
        {
            return _provideJobData.GetJobData().CurrentPage == null ? false : true;
        }

        public override ActivityDisplayType DisplayType { get; set; }
    }
}
