/*
 * A Laser toolbox button that raises a TakeMeasurementEvent when performed, leaving the device
 * work to that event's handlers. It is enabled only while the job has a current page. The raise
 * uses no instance state, so the perform method is static.
 */
using Falcon.Core.Actions;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Events;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class TakeMeasurementFromLaserActivity : LaserButtonActivity
    {
        private readonly IProvideJobData _provideJobData;

        public TakeMeasurementFromLaserActivity(IProvideJobData provideJobData)
        {
            _provideJobData = provideJobData;
            Perform = TakeMeasurement;
            Category = ActivityCategory.Common.Laser;
            Name = "Take Measurement";
            Weight = 130;
            DisplayInToolBox = true;
        }

        static void TakeMeasurement()
        {
            DomainEvents.Raise(new TakeMeasurementEvent());
        }

        public override bool ConditionallyEnable()
        {
            return _provideJobData.GetJobData().CurrentPage != null;
        }
    }
}
