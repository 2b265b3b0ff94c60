/*
 * A Laser toolbox button named "Start New" that only clears the pending points held by the current
 * page manager. It makes no device call, unlike Turn Laser Off, which clears the same points
 * before switching the laser off.
 */
using Falcon.Core.Entities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Events;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Activities
{
	public class StartNewEntityActivity : ButtonActivity
    {
        private readonly IManageCurrentPage _currentPageManager;

        public StartNewEntityActivity(IManageCurrentPage currentPageManager)
        {
            _currentPageManager = currentPageManager;
            Category = ActivityCategory.Common.Laser;
            Name = "Start New";
            Weight = 111;
            DisplayInToolBox = true;
            Perform = StartNew;
        }

        void StartNew()
        {
            _currentPageManager.ClearPendingPoints();
        }
    }
}
