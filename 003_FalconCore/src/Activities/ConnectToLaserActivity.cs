/*
 * Laser button whose action raises a ConnectToLaser event and nothing else. Unlike the
 * cancel-level button, it takes no injected device.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class ConnectToLaserActivity : LaserButtonActivity
    {
        public ConnectToLaserActivity()
        {
            Perform = PerformActivity;
            Category = ActivityCategory.Common.Laser;
            Name = "Connect to Laser";
            Weight = 100;
        }

        private void PerformActivity()
        {
            DomainEvents.Raise(new ConnectToLaser());
        }
    }
}
