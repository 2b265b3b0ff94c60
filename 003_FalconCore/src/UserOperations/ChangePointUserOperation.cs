/*
 * Moves one defining point of a line or arc in two clicks. The first click on a visible CADLine or
 * CADArc remembers the entity and its closest point, and shows both as temporary highlights
 * without history. The second click rebuilds the entity with its nearest defining point replaced
 * by the new click's closest point, swaps it in under history, and resets. Clear holds the shared
 * reset of the selection, the pending points and the temporary items. It is reached from the
 * sidebar button, the ClearCurrentOperation event, Dispose and the end of a move.
 */
using System;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;

namespace Falcon.Core.UserOperations
{
    public class ChangePointUserOperation : IChangePointUserOperation, Engine.Handles<ClearCurrentOperation>,
                                            Engine.Handles<UserControlPanel>, IDisposable
    {
        private readonly IManageCurrentPage _currentPage;
        /// <summary>
        /// Null between moves. A non-null value means a first click is waiting for its target
        /// point.
        /// </summary>
        private CADEntity _selected;
        private CADPoint _pointToMove;

        public ChangePointUserOperation(IManageCurrentPage currentPage)
        {
            _currentPage = currentPage;
            Details = new ChangePointDetails {ClearPending = o => Clear()};
        }

        public void CADEntitySelected(CADEntitySelected args)
        {
            // This parses as (neither line nor arc) or hidden. The exact type checks reject
            // subclasses. The filter also applies to the second click, so the new position must
            // snap to a visible line or arc.
            if (args.Entity.GetType() != typeof(CADLine) && args.Entity.GetType() != typeof(CADArc) || !args.Entity.Visible)return;
            
            if (_selected == null)
            {
                _selected = args.Entity;
                _pointToMove = args.Closest;
                _currentPage.UpdateJobWithoutHistory(() =>
                {
                    _currentPage.AddTemporaryItem(SelectedObjectFactory.CreateSelectedEntity(_selected), false);
                    _currentPage.AddTemporaryItem(new SelectedSnapPoint(_pointToMove), false);
                    DomainEvents.Raise(new CurrentPageChanged());
                    return new UpdateJobResult(success: true);
                });
            }
            else
            {
                _currentPage.UpdateJob(() =>
                {
                    if (_selected is CADLine)
                    {
                        var line = _selected as CADLine;
                        CADLine newLine;
                        // Example: for a line from (0,0) to (10,0) with the picked point at (2,0),
                        // the distances are 2 and 8, so Point1 is replaced. An exact tie falls to
                        // replacing Point2.
                        if (line.Point1.DistanceFrom(_pointToMove) < line.Point2.DistanceFrom(_pointToMove))
                            newLine = new CADLine(args.Closest, line.Point2);
                        else
                            newLine = new CADLine(line.Point1, args.Closest);
                        _currentPage.RemoveItem(line);
                        _currentPage.AddItem(newLine);
                    }
                    else if (_selected is CADArc)
                    {
                        var arc = _selected as CADArc;
                        CADArc newArc;
                        var distance1 = arc.Point1.DistanceFrom(_pointToMove);
                        var distance2 = arc.Point2.DistanceFrom(_pointToMove);
                        var distance3 = arc.Point3.DistanceFrom(_pointToMove);
                        // Point1 or Point3 is replaced only when it is strictly nearest, and those
                        // branches keep arc.MidPoint as the middle. Any tie, or a nearest Point2,
                        // makes the click the middle point instead.
                        if (distance1 < distance2 && distance1 < distance3)
                            newArc = new CADArc(args.Closest, arc.MidPoint, arc.Point3);
                        else if (distance3 < distance2 && distance3 < distance1)
                            newArc = new CADArc(arc.Point1, arc.MidPoint, args.Closest);
                        else
                            newArc = new CADArc(arc.Point1, args.Closest, arc.Point3);
                        _currentPage.RemoveItem(arc);
                        _currentPage.AddItem(newArc);
                    }
                    // Resetting inside the update callback drops the highlights and the stored
                    // selection, so the next click starts a fresh move.
                    Clear();
                    return new UpdateJobResult(success: true, createHistory: true);
                });
                DomainEvents.Raise(new AddHistoryPoint());
                DomainEvents.Raise(new RefreshViewport());
            }
        }
        public void Handle(ClearCurrentOperation args)
        {
            Clear();
        }
        public void Handle(UserControlPanel args)
        {
            _currentPage.GetJobData().SetControls(args.Controls);
        }
        public void Clear()
        {
            _currentPage.ClearPendingPoints();
            _currentPage.ClearTemporaryItems();
            _selected = null;
            _pointToMove = null;
        }

        public void CADEntitiesSelected(CADEntitiesSelected args)
        {
            
        }

        public void MeasurementRecieved(MeasurementRecieved args)
        {
        }

        public IUserOperationDetails Details {get; private set;}

        public bool AllowSelection
        {
            get { return true; }
        }

        public bool KeepPendingPoints {get;set;}

        public bool KeepPendingPointsOnExit { get; set; }

        public string Arguments { get; set; }

        public void Dispose()
        {
            Clear();
        }
    }

    public class ChangePointDetails : UserOperationDetails
    {
        public ChangePointDetails()
        {
            DisplaySideBar = true;
            Instructions = "Click a point on a line or arc to move, then click on the new point.";
        }


        [Attributes.ButtonAttribute(Label = "Clear Pending")]
        public Action<object> ClearPending { get; set; }
    }
}
