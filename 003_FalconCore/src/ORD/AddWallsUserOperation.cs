/*
 * Builds a room outline one wall at a time from pairs of measured points. Each measurement becomes
 * a temporary snap point. When two exist, ShouldPerformAction copies them into _points, and
 * AddWall projects them onto the floor and ceiling planes, adds a named plane and an ORDWall to
 * the current wall group, and fillets the new wall to the previous one. The Arguments setter
 * creates or selects the wall group, so it must run before walls are added. FinishWalls closes the
 * loop by filleting the last wall to the first and then ends the operation.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using Falcon.Core.UserOperations;

namespace Falcon.Core.ORD
{
    public class AddWallsUserOperation : IAddWallsUserOperation
    {
        private readonly IManageCurrentPage _currentPage;
        private readonly IProvideJobData _jobData;
        private readonly IDisplayUserMessage _displayUserMessage;
        private readonly IDistanceConverter _distanceConverter;

        private readonly AddORDWallsUserOperationDetails _operationDetails;
        private readonly ORDDetails _ordDetails;
        /// <summary>
        /// Both planes are built once in the constructor from the ORD details, and they are
        /// readonly, so later edits to those details do not reach this instance.
        /// </summary>
        private readonly devDept.Geometry.Plane _floorPlane;
        private readonly devDept.Geometry.Plane _ceilingPlane;
        private ORDWallGroup _currentWallGroup;

        private string _arguments;
        /// <summary>
        /// Position of the active group in WallGroups. AddWall uses it to fetch that group again
        /// from the current page.
        /// </summary>
        private int _currentWallGroupIndex;
        /// <summary>
        /// ShouldPerformAction fills this with the current snap points. GetWallLine reads the first
        /// two.
        /// </summary>
        private readonly List<CADPoint> _points = new List<CADPoint>();

        /// <summary>
        /// Reads the ORD details from the current page, so ORD mode must have stored them before
        /// this operation is built. The FinishWalls delegate is handed to the details object, which
        /// backs the Finish Walls sidebar button.
        /// </summary>
        public AddWallsUserOperation(IManageCurrentPage currentPage, IProvideJobData jobData, IDistanceConverter distanceConverter, IDisplayUserMessage displayUserMessage)
        {
            _currentPage = currentPage;
            _jobData = jobData;
            _distanceConverter = distanceConverter;
            _displayUserMessage = displayUserMessage;

            var operationDetails = new AddORDWallsUserOperationDetails { FinishWalls = FinishWalls };
            Details = operationDetails;
            _operationDetails = operationDetails;

            AllowSelection = false;
            _ordDetails = _currentPage.GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY);
            _floorPlane = _ordDetails.GetFloorPlane().Points.ToEyeshotPlane();
            _ceilingPlane = _ordDetails.GetCelingPlane().Points.ToEyeshotPlane();
        }

        /// <summary>
        /// Needs at least three walls. The first and last walls are filleted together so the
        /// outline closes into a room, then an empty user operation is started and a history point
        /// is added. With two or fewer walls only a warning is shown and nothing else changes.
        /// </summary>
        private void FinishWalls(object obj)
        {
            if (_currentWallGroup.Walls.Count > 2)
            {
                _currentPage.UpdateJob(() =>
                    {
                        FilletWalls(_currentWallGroup.Walls.First(), _currentWallGroup.Walls.Last());
                        return new UpdateJobResult(true, true);
                    });

                DomainEvents.Raise(StartUserOperation.CreateEmpty());
                DomainEvents.Raise<AddHistoryPoint>(new AddHistoryPoint());
            }
            else
            {
                _displayUserMessage.DisplayStandardMessage("Finish Walls", "There needs to be at least 3 walls to complete the room.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        public void CADEntitySelected(CADEntitySelected args)
        {
        }

        public void CADEntitiesSelected(CADEntitiesSelected args)
        {
        }

        public void MeasurementRecieved(MeasurementRecieved args)
        {
            args.Handled = true;
            _currentPage.UpdateJob(() =>
            {
                _currentPage.AddTemporaryItem(new SelectedSnapPoint(args.Point), true);

                // This check runs after the new point was added, so it is true only when that
                // point is the sole snap point, that is, the first point of a pair.
                if (ShouldTakeHistoryPoint())
                {
                    DomainEvents.Raise(new AddHistoryPoint());
                }
                return new UpdateJobResult(true, true) { RaiseBestFit = true };
            });

            // ShouldPerformAction also refills _points, which AddWall depends on, so it must run
            // before the second UpdateJob. With any count other than two snap points, no wall is
            // built.
            if (!ShouldPerformAction())
            {
                return;
            }


            _currentPage.UpdateJob(() =>
            {
                AddWall();
                // Clearing the snap points lets the next measurement start a new pair; for
                // example, measurements 3 and 4 form the second wall.
                _currentPage.ClearTemporaryItems();
                return new UpdateJobResult(true, true) { RaiseBestFit = true };
            });

            DomainEvents.Raise(new AddHistoryPoint());
        }

        public bool ShouldTakeHistoryPoint()
        {
            int count = 0;
            foreach (CADEntity entity in _jobData.GetJobData().CurrentPage.TemporaryEntities)
            {
                if (entity is SelectedSnapPoint)
                {
                    count += 1;
                }
            }
            // True only when exactly one snap point is pending.
            return count == 1;
        }

        public bool ShouldPerformAction()
        {
            _points.Clear();
            int points = 0;

            foreach (CADEntity entity in _jobData.GetJobData().CurrentPage.TemporaryEntities)
            {
                if (entity is SelectedSnapPoint)
                {
                    _points.Add(entity as CADPoint);
                    points += 1;
                }
            }

            return points == 2;
        }

        private void AddWall()
        {
            // The group is looked up again by index from the current page's ORD details instead of
            // reusing the field.
            _currentWallGroup = _jobData.GetJobData().CurrentPage
                .GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY).WallGroups[_currentWallGroupIndex];
            var floorLine = GetWallLine(_floorPlane);
            var ceilingLine = GetWallLine(_ceilingPlane);


            // The two floor endpoints and the ceiling midpoint are three points spanning the
            // wall's vertical face, and they define the plane passed to AddPlane.
            var points = new List<CADPoint>()
            {
                floorLine.Point1,
                floorLine.Point2,
                ceilingLine.GetMidPoint(),
            };

            // The label counts the walls in every group before this wall is added; for example,
            // groups holding 3 and 2 walls give "Wall 6".
            var wallNumber = _ordDetails.WallGroups.Sum(ordWallGroup => ordWallGroup.Walls.Count);
            _currentPage.AddPlane(points, string.Format("Wall {0}", wallNumber + 1));
            var wall = new ORDWall(floorLine, ceilingLine)
            {
                LayerId = _jobData.GetJobData().CurrentLayerId,
                WallThickness = _operationDetails.WallThickness.GetCommonValue(_distanceConverter)
            };
            _currentWallGroup.Walls.Add(wall);
            wall.LayerId = _jobData.GetJobData().CurrentLayerId;
            // From the second wall onward, the new wall is filleted to the one before it so their
            // floor and ceiling lines meet at a corner.
            if (_currentWallGroup.Walls.Count > 1)
            {
                var previous = _currentWallGroup.Walls[_currentWallGroup.Walls.Count - 2];
                FilletWalls(previous, wall);
            }
        }

        /// <summary>
        /// Runs a sharp fillet on the two ceiling lines and then on the two floor lines, picking
        /// each line at its Point1, and writes the results back: index 0 replaces the previous
        /// wall's line and index 1 replaces the current wall's line.
        /// </summary>
        private void FilletWalls(ORDWall previous, ORDWall current)
        {
            var ceilingOperation = new FilletOperations(_currentPage,
                new CADEntitySelected(previous.CeilingLine, null, previous.CeilingLine.Point1),
                new CADEntitySelected(current.CeilingLine, null, current.CeilingLine.Point1),
                FilletType.Sharp, 0, true);
            var ceilingFillets = ceilingOperation.Fillet();

            var floorOperation = new FilletOperations(_currentPage,
                new CADEntitySelected(previous.FloorLine, null, previous.FloorLine.Point1),
                new CADEntitySelected(current.FloorLine, null, current.FloorLine.Point1),
                FilletType.Sharp, 0, true);
            var floorFillets = floorOperation.Fillet();

            previous.CeilingLine = (CADLine)ceilingFillets[0];
            previous.FloorLine = (CADLine)floorFillets[0];

            current.CeilingLine = (CADLine)ceilingFillets[1];
            current.FloorLine = (CADLine)floorFillets[1];

        }

        /// <summary>
        /// Projects the first two entries of _points onto the given plane, so _points must hold at
        /// least two. Calling this for the floor and the ceiling gives two lines over the same pair
        /// of measurements.
        /// </summary>
        private CADLine GetWallLine(devDept.Geometry.Plane plane)
        {
            var point1 = _points[0].ToEyeshotPoint().ProjectToPlane(plane).ToCADPoint();
            var point2 = _points[1].ToEyeshotPoint().ProjectToPlane(plane).ToCADPoint();

            var line = new CADLine(point1, point2);

            return line;
        }

        #region IAddWallsUserOperation Impelementation
        public IUserOperationDetails Details { get; private set; }
        public bool AllowSelection { get; private set; }

        public bool KeepPendingPoints { get; set; }
        public bool KeepPendingPointsOnExit { get; set; }
        public string Arguments
        {
            get { return _arguments; }
            set
            {
                _arguments = value;

                // Null starts a new group appended to WallGroups. Any other value is parsed as an
                // index into the existing groups, as sent by the continue-walls operation.
                // int.Parse throws on non-numeric text.
                if (_arguments == null)
                {
                    _currentWallGroup = new ORDWallGroup();
                    _ordDetails.WallGroups.Add(_currentWallGroup);

                    _currentWallGroupIndex = _ordDetails.WallGroups.IndexOf(_currentWallGroup);
                }
                else
                {
                    int index = int.Parse(_arguments);
                    _currentWallGroup = _jobData.GetJobData().CurrentPage
                        .GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY).WallGroups[index];

                    _currentWallGroupIndex = index;
                }
            }
        }

        #endregion
    }
}
