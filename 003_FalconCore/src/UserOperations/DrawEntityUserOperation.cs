/*
 * Builds lines, arcs and circles from points the user taps. Each tap becomes a temporary snap
 * point collected in _points, and a tap within 0.0001 of the previous point is dropped. When
 * enough points exist for the chosen type (two for a line, three for an arc or a circle), the
 * entity is added inside UpdateJob, the points are cleared and a history point is raised. With
 * KeepLastPoint set, the last point survives the clear, so the next entity starts where the
 * previous one ended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Attributes;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;

namespace Falcon.Core.UserOperations
{
    public class DrawEntityUserOperation : IDrawEntityUserOperation, IDisposable
    {
        private readonly IManageCurrentPage _manageCurrentPage;
        private DrawEntityDetails _drawEntityDetails;
        List<SelectedSnapPoint> _points = new List<SelectedSnapPoint>();

        public DrawEntityUserOperation(IManageCurrentPage currentPageManager)
        {
            _manageCurrentPage = currentPageManager;
            _drawEntityDetails = new DrawEntityDetails();
            _drawEntityDetails.ClearPending = o => Purge();
            Details = _drawEntityDetails;
            AllowSelection = true;
        }


        public void CADEntitySelected(CADEntitySelected args)
        {
            var geom = new SelectedSnapPoint(args.Closest);
            _manageCurrentPage.AddTemporaryItem(geom, true);
            _points.Add(geom);

            // Compares the new point with the one before it: two taps on the same snap would give
            // a zero-length line, so the new point is removed and the method stops, while its
            // temporary marker, already added, stays on the page.
            if (_points.Count > 1)
            {
                var temp = new CADLine(_points[_points.Count - 1], _points[_points.Count - 2]);
                if(temp.Length() < 0.0001)
                {
                    _points.RemoveAt(_points.Count-1);
                    return;
                }
            }

            DomainEvents.Raise(new CurrentPageChanged());



            // A line uses the last two points; after a clear with KeepLastPoint one point remains,
            // so each further tap adds a line joined to the previous one.
            if (_points.Count >= 2 && _drawEntityDetails.EntityType == DrawEntityType.Line)
            {
                _manageCurrentPage.ClearPendingPoints();
                _manageCurrentPage.UpdateJob(() =>
                {
                    _manageCurrentPage.AddItem(new CADLine(_points[_points.Count - 2], _points[_points.Count - 1]));
                    Clear();
                    return new UpdateJobResult(true, true);
                });
                DomainEvents.Raise(new AddHistoryPoint());
            }
            // An arc or a circle needs exactly three points, in tap order; with KeepLastPoint the
            // kept point becomes the first of the next three.
            if (_points.Count == 3 && _drawEntityDetails.EntityType == DrawEntityType.Arc)
            {
                _manageCurrentPage.ClearPendingPoints();
                _manageCurrentPage.UpdateJob(() =>
                {
                    _manageCurrentPage.AddItem(new CADArc(_points[0], _points[1], _points[2]));
                    Clear();
                    return new UpdateJobResult(true, true); 
                });
                DomainEvents.Raise(new AddHistoryPoint());
            }
            if (_points.Count == 3 && _drawEntityDetails.EntityType == DrawEntityType.Circle)
            {
                _manageCurrentPage.ClearPendingPoints();
                _manageCurrentPage.UpdateJob(() =>
                {
                    _manageCurrentPage.AddItem(new CADCircle(_points[0], _points[1], _points[2]));
                    Clear();
                    return new UpdateJobResult(true, true);
                });
                DomainEvents.Raise(new AddHistoryPoint());
            }
        }

        public void CADEntitiesSelected(CADEntitiesSelected args)
        {
        }

        public void MeasurementRecieved(MeasurementRecieved args)
        {
        }

        public IUserOperationDetails Details { get; private set; }
        public bool AllowSelection { get; private set; }
        public bool KeepPendingPoints { get; set; }
        public bool KeepPendingPointsOnExit { get; set; }
        public string Arguments { get; set; }

        public void Dispose()
        {
            Purge();
        }

        /// <summary>
        /// Saves the last point when KeepLastPoint is set, then shows it again as a temporary item,
        /// because Purge removes every temporary item.
        /// </summary>
        private void Clear()
        {
            SelectedSnapPoint lastPoint = null;
            if (_drawEntityDetails.KeepLastPoint && _points.Any())
            {
                lastPoint = _points.Last();
            }
            Purge();

            if (lastPoint != null)
            {
                _points.Add(lastPoint);
                _manageCurrentPage.AddTemporaryItem(lastPoint, true);
            }

        }

        /// <summary>
        /// Empties the pending points and all temporary items; Clear Pending and Dispose use it as
        /// well.
        /// </summary>
        private void Purge()
        {
            _points.Clear();
            _manageCurrentPage.ClearTemporaryItems();
        }
    }
}
