/*
 * A Laser toolbox button that switches the laser off through the device provider's current device.
 * The current page's pending points are cleared first, so an unfinished set of points is discarded
 * whenever the laser goes off. They are cleared even if the device call then throws.
 */
using System.IO.Ports;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Events;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
    public class TurnLaserOffActivity : LaserButtonActivity
    {
        private readonly IProvideDevice _deviceProvider;
        private readonly IManageCurrentPage _currentPageManager;
        
        public TurnLaserOffActivity(IProvideDevice deviceProvider, IManageCurrentPage currentPageManager)
        {
            _deviceProvider = deviceProvider;
            _currentPageManager = currentPageManager;
            Category = ActivityCategory.Common.Laser;
            Name = "Turn Laser Off";
            Weight = 120;
            DisplayInToolBox = true;
            Perform = TurnLaserOff;
        }

        void TurnLaserOff()
        {
            _currentPageManager.ClearPendingPoints();
            _deviceProvider.GetDevice().TurnLaserOff();
        }
    }
}
