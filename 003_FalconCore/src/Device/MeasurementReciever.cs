/*
 * Turns each point measured by the device into job content. Handle plays the measurement sound,
 * then, unless the event is already handled, runs AddPointToJob inside the page manager's
 * UpdateJob under a lock. AddPointToJob projects the point onto the established plane, snaps it to
 * a nearby measured point, labels it, and appends it to the page manager's pending points. The
 * current capture mode decides when enough pending points exist to build a point, line, arc or
 * circle. Built items are announced through MeasuredItemAddedEvent, and ClosestTo orders existing
 * measured points by distance for the snap.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using devDept.Geometry;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Device
{
    public class MeasurementReciever : Handles<MeasurementRecieved>
    {
        private readonly IManageCurrentPage _currentPageManager;
        private readonly IPlaySound _soundPlayer;
        private readonly IUserSettingManager _userSetting;

        public MeasurementReciever(IManageCurrentPage currentPageManager, IPlaySound soundPlayer, IUserSettingManager userSetting)
        {
            _currentPageManager = currentPageManager;
            _soundPlayer = soundPlayer;
            _userSetting = userSetting;
        }

        /// <summary>
        /// Static, so the lock serializes point handling across every MeasurementReciever instance,
        /// not just this one.
        /// </summary>
        private static object _gateKeeper = new object();

        public void Handle(MeasurementRecieved args)
        {
            // The sound plays before the Handled check, so an already handled measurement still
            // gets a sound unless SoundPlayed is set.
            if(!args.SoundPlayed)
            {
                _soundPlayer.PlaySound(SoundType.Measurement);
            }

            if (args.Handled)
                return;

            lock (_gateKeeper)
            {
                _currentPageManager.UpdateJob(() =>
                {
                    AddPointToJob(args.Point);
                    // The lambda reports success with RaiseBestFit set whatever AddPointToJob did,
                    // including when the point was discarded.
                    return new UpdateJobResult(true) {RaiseBestFit = true};
                });
            }
        }

        /// <summary>
        ///     Handles a Point and Adds any entities to the scene if necessary
        /// </summary>
        /// <param name="point">The point recieved from the device</param>
        private void AddPointToJob(CADPoint point)
        {
            // A false AllowPoint swallows exactly one point: the flag is set back to true and this
            // point is discarded, so the next measurement is accepted.
            if (!_currentPageManager.GetJobData().AllowPoint)
            {
                _currentPageManager.GetJobData().AllowPoint = true;
                return;
            }
            
            // In these modes the point adds nothing to the job, and no history point is raised
            // either, because the method returns before its end.
            if (_currentPageManager.CurrentCaptureMode == CaptureMode.EstablishPlane ||
                _currentPageManager.CurrentCaptureMode == CaptureMode.RepositioningLaser)
                return;

            // When a plane exists the point is replaced by its projection onto that plane, so all
            // later snapping and geometry use the projected position.
            if (_currentPageManager.PlaneEstablished())
            {
                var originalPlane = _currentPageManager.GetPlane().ToEyeshotPlane();
                var projectedAfter = point.ToEyeshotPoint().ProjectToPlane(originalPlane);
                point = projectedAfter.ToCADPoint();
            }

            // Only CADMeasuredPoint entities are snap candidates; other entities in the page are
            // ignored.
            var snappableEntities = new List<CADMeasuredPoint>();
            foreach (var ent in _currentPageManager.GetEntities())
            {
                var measured = ent as CADMeasuredPoint;
                if (measured != null)
                {
                    snappableEntities.Add(measured);
                }
            }

            // Ascending distance order puts the nearest measured point at index 0.
            snappableEntities.Sort(new ClosestTo(point));

            if (snappableEntities.Count > 0)
            {
                // The snap applies only when the distance is strictly less than SnapToDistance;
                // the point then becomes a clone of the existing one, which per CADPoint.Clone
                // keeps only its coordinates.
                if (snappableEntities[0].DistanceFrom(point) < _userSetting.Settings.SnapToDistance)
                {
                    point = snappableEntities[0].Clone();
                }
            }

            _currentPageManager.AddItemWithoutLayer(new CADMeasuredPoint(point)
                                                    { LayerId = DefaultLayer.MeasuredPointsId });
            // The label text is the number of CADMeasuredPoint entities found in GetEntities at
            // this moment, read after the new point was added, formatted with the invariant
            // culture.
            _currentPageManager.AddItemWithoutLayer(new CADMeasuredPointText(point, 
                _currentPageManager.GetEntities()
                                    .Count(x=> x is CADMeasuredPoint)
                                    .ToString(CultureInfo.InvariantCulture)) {LayerId = DefaultLayer.MeasuredPointsId});
            _currentPageManager.AddPendingPoint(point);

            MeasuredItemAddedEvent measuredItemAdded = null;
            // Copies of all pending points, including the one just added, taken before the switch
            // clears or reseeds the pending list.
            var mPoints = new List<CADPoint>();
            for (int i = 0; i < _currentPageManager.GetPendingPointsCount(); i++)
            {
                mPoints.Add(_currentPageManager.GetPendingPoints(i).Clone());
            }
            // Capture modes not listed here leave the point pending and raise no
            // MeasuredItemAddedEvent.
            switch (_currentPageManager.CurrentCaptureMode)
            {
                case CaptureMode.Point:
                    
                    // Point mode builds its item from the first pending point, cloned and drawn as
                    // a cross, then empties the pending list.
                    var pr = _currentPageManager.GetPendingPoints(0).Clone();
                    pr.IsCross = true;
                    measuredItemAdded = new MeasuredItemAddedEvent
                    {
                        AddedItem = pr,
                        MeasuredPoints = mPoints,
                    };
                    _currentPageManager.AddItem(pr);
                    _currentPageManager.ClearPendingPoints();

                    break;
                case CaptureMode.Line:
                    
                    // With fewer than two pending points nothing is built and the method waits for
                    // the next measurement.
                    if (_currentPageManager.GetPendingPointsCount() == 2)
                    {
                        var row = new CADLine(_currentPageManager.GetPendingPoints(0),
                            _currentPageManager.GetPendingPoints(1));
           
                        measuredItemAdded = new MeasuredItemAddedEvent
                        {
                            AddedItem = row,
                            MeasuredPoints = mPoints,
                        };

                        _currentPageManager.AddItem(row);
                        _currentPageManager.ClearPendingPoints();
                        // Reseeding with the line's end makes lines chain: measuring A, B, C gives
                        // line AB with pending [B], then line BC.
                        _currentPageManager.AddPendingPoint(row.Point2.Clone());
                    }

                    break;
                case CaptureMode.Arc:
                    if (_currentPageManager.GetPendingPointsCount() == 3)
                    {
                        var arc = new CADArc(_currentPageManager.GetPendingPoints(0),
                            _currentPageManager.GetPendingPoints(1),
                            _currentPageManager.GetPendingPoints(2));

                        measuredItemAdded = new MeasuredItemAddedEvent
                                                {
                                                    AddedItem = arc,
                                                    MeasuredPoints = mPoints,
                                                };
                                        
                        _currentPageManager.AddItem(arc);
                        _currentPageManager.ClearPendingPoints();
                        // The arc's end point becomes the first pending point of the next arc, so
                        // consecutive arcs join.
                        _currentPageManager.AddPendingPoint(arc.EndPoint.Clone());
                    }

                    break;
                case CaptureMode.ThreePointCircle:
                    if (_currentPageManager.GetPendingPointsCount() == 3)
                    {
                        var circle = new CADCircle(_currentPageManager.GetPendingPoints(0),
                            _currentPageManager.GetPendingPoints(1),
                            _currentPageManager.GetPendingPoints(2));

                        measuredItemAdded = new MeasuredItemAddedEvent
                        {
                            AddedItem = circle,
                            MeasuredPoints = mPoints,
                        };

                        _currentPageManager.AddItem(circle);
                        // Unlike lines and arcs, a completed circle leaves nothing pending, so the
                        // next circle starts from three new points.
                        _currentPageManager.ClearPendingPoints();
                    }

                    break;
            }

            if(measuredItemAdded != null)
            {
                DomainEvents.Raise(measuredItemAdded);
            }

            // Raised for every point that reaches this far, whether or not an item was completed.
            DomainEvents.Raise(new AddHistoryPoint());
        }
    }

    /// <summary>
    /// Carries the completed entity together with copies of the pending points that produced it.
    /// </summary>
    public class MeasuredItemAddedEvent : IDomainEvent
    {
        public List<CADPoint> MeasuredPoints { get; set; }
        public CADEntity AddedItem { get; set; }
    }

    /// <summary>
    /// Orders points by their distance from a fixed template point, nearest first; equal distances
    /// compare as 0.
    /// </summary>
    public class ClosestTo : IComparer<CADPoint>
    {
        private readonly CADPoint _templatePoint;

        public ClosestTo(CADPoint templatePoint)
        {
            _templatePoint = templatePoint;
        }

        public int Compare(CADPoint x, CADPoint y)
        {
            // Distances are measured on clones, so the compared points and the template are not
            // themselves passed to DistanceFrom.
            var xLocal = x.Clone();
            var yLocal = y.Clone();
            var templatePointLocal = _templatePoint.Clone();

            var xDist = templatePointLocal.DistanceFrom(xLocal);
            var yDist = templatePointLocal.DistanceFrom(yLocal);

            return xDist.CompareTo(yDist);
        }
    }
}
