/*
 * Lets the user pick an existing wall so wall entry can resume in that wall's group. Selecting an
 * entity searches every wall group for a wall whose floor or ceiling line is that entity. The
 * match highlights that wall's outline as temporary selected items and starts the add-walls
 * operation with the group's index as its Arguments. Measurements and multi-selection are ignored.
 */
using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.UserOperations;

namespace Falcon.Core.ORD
{
    public class ContinueWallsUserOperation : IContinueWallsUserOperation
    {
        private readonly IManageCurrentPage _currentPage;
        private readonly IProvideJobData _jobData;

        private ORDDetails _ordDetails;
        private ORDWallGroup _currentWallGroup;

        private ContinueORDWallsUserOperationDetails _operationDetails;

        public ContinueWallsUserOperation(IManageCurrentPage currentPage, IProvideJobData jobData, IDistanceConverter distanceConverter)
        {
            // Selection must be on, because the wall is chosen by tapping one of its lines.
            AllowSelection = true;
            _currentPage = currentPage;
            _jobData = jobData;
            _ordDetails = _currentPage.GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY);

            Details = _operationDetails = new ContinueORDWallsUserOperationDetails();

            
        }

        public void CADEntitySelected(CADEntitySelected args)
        {
            ORDWallGroup group = null;

            foreach (var ordWallGroup in _ordDetails.WallGroups)
            {
                foreach (var wall in ordWallGroup.Walls)
                {
                    if (wall.FloorLine == args.Entity || wall.CeilingLine == args.Entity)
                    {
                        group = ordWallGroup;

                        var entities = wall.GetWallOutline();
                        foreach (var entity in entities)
                        {
                            _currentPage.AddTemporaryItem(SelectedObjectFactory.CreateSelectedEntity(entity), true);
                        }

                        // break leaves only the inner walls loop. Later groups are still searched,
                        // so a later match would replace group.
                        break;
                    }
                }
            }

            // Selecting anything that is not a wall line leaves group null, and nothing starts.
            if (group != null)
            {
                var startOperation = StartUserOperation.Create<IAddWallsUserOperation>();
                // The index is passed as text. AddWallsUserOperation parses it back to select the
                // same group.
                startOperation.Arguments = _ordDetails.WallGroups.IndexOf(group).ToString();
                DomainEvents.Raise(startOperation);
            }
        }

        public void CADEntitiesSelected(CADEntitiesSelected args)
        {
        }

        public void MeasurementRecieved(MeasurementRecieved args)
        {
            
        }

        #region IContinueWallsUserOperation Implementation
        public IUserOperationDetails Details { get; private set; }

        public bool AllowSelection { get; private set; }

        public bool KeepPendingPoints { get; set; }
        public bool KeepPendingPointsOnExit { get; set; }
        public string Arguments { get; set; }
        #endregion
    }
}
