/*
 * A Laser toolbox button named "Turn Laser On" that asks the device provider's current device to
 * switch its laser on. Unlike Turn Laser Off, it leaves pending points alone, and it does not
 * override ConditionallyEnable.
 */
using System.IO.Ports;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Events;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class TurnLaserOnActivity : LaserButtonActivity
    {
        private readonly IProvideDevice _deviceProvider;

        public TurnLaserOnActivity(IProvideDevice deviceProvider)
        {
            _deviceProvider = deviceProvider;
			Category = ActivityCategory.Common.Laser;
            Name = "Turn Laser On";
            Weight = 110;
            DisplayInToolBox = true;
            Perform = TurnLaserOn;
        }

        void TurnLaserOn()
        {
            _deviceProvider.GetDevice().TurnLaserOn();
        }
    }
}
