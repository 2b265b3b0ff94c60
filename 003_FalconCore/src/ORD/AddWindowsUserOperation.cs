/*
 * Adds a window to the wall the user selects, built from four measured snap points. The selected
 * wall, the measured-point list and the details come from the base class. This class decides when
 * the four points are ready, builds the ORDWindow from them and the floor plane, and attaches the
 * window to the selected wall.
 */
using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.UserOperations;

namespace Falcon.Core.ORD
{
    public class AddWindowsUserOperation : AbstractAddORDItemUserOperation, IAddWindowsUserOperation
    {
        private readonly IProvideJobData _jobData;

        public AddWindowsUserOperation(IManageCurrentPage currentPage, IProvideJobData jobData, IDisplayUserMessage displayUserMessage)
            : base(currentPage, jobData, displayUserMessage)
        {
            _jobData = jobData;
        }

        public override string GetInstructions()
        {
            return "Tap the ceiling/floor line of the wall to add a window to then take 4 measurements left side, top side, right side, and bottom";
        }

        public override void PerformAction()
        {
            // The points reach ORDWindow.Create in the order they appear among the page's
            // temporary entities.
            var window = ORDWindow.Create(_measuredPoints, _selectedWall, _ordDetails.GetFloorPlane());
            window.Comment = _details.Comment;
            window.CurrentLayerId = GetCurrentLayerId();
            _selectedWall.Windows.Add(window);
        }

        public override bool ShouldPerformAction()
        {
            // Refilled on every call, so PerformAction always sees the current snap points. The
            // method returns true at exactly four.
            _measuredPoints.Clear();
            int points = 0;

            foreach (CADEntity entity in _jobData.GetJobData().CurrentPage.TemporaryEntities)
            {
                if (entity is SelectedSnapPoint)
                {
                    _measuredPoints.Add(entity as CADPoint);
                    points += 1;
                }
            }

            return points == 4;
        }

        public override bool ShouldTakeHistoryPoint()
        {
            int count = 0;
            foreach (CADEntity entity in _jobData.GetJobData().CurrentPage.TemporaryEntities)
            {
                if (entity is SelectedSnapPoint)
                {
                    count += 1;
                }
            }
            // True while fewer than four snap points are pending.
            return  count < 4;
        }
    }
}
