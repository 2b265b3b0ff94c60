/*
 * Mirror existing button in the CAD category that starts the mirror drawing user operation.
 * Because it derives from LaserButtonActivity, it carries the Laser security resource. It is
 * enabled only while a current page exists.
 */
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class MirrorExistingActivity : LaserButtonActivity
    {
        private readonly IProvideJobData _provideJobData;

        public MirrorExistingActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Perform = PerformActivity;
            Category = ActivityCategory.Common.Cad;
            Name = "Mirror existing";
            Weight = 400;
        }

        private static void PerformActivity()
        {
            DomainEvents.Raise(StartUserOperation.Create<IMirrorDrawingUserOperation>());
        }

        public override bool ConditionallyEnable()
        {
            return _provideJobData.GetJobData().CurrentPage == null ? false : true;
        }
    }
}
