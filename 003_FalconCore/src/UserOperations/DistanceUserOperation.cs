/*
 * Measures the distance between two points the user picks on the page. Each pick becomes a snap
 * point that is shown as a temporary item and stored in _points. Once two exist, a temporary line
 * joins them, and its length, formatted by the distance converter in the user's unit, is written
 * to the details' Distance text. A third pick starts over by clearing the points, the text and the
 * temporary items. Picks run inside UpdateJobWithoutHistory, so measuring records no history step.
 */
using System.Collections.Generic;
using Falcon.Core.Attributes;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using System;

namespace Falcon.Core.UserOperations
{
    public class DistanceUserOperation : IDistanceUserOperation
    {
        private readonly IManageCurrentPage _manageCurrentPage;
        private readonly IDistanceConverter _distanceConverter;
        private DistanceUserOperationDetails _details;
        /// <summary>
        /// Holds zero, one or two picks; SelectItem clears it before it can grow past two.
        /// </summary>
        List<SelectedSnapPoint> _points = new List<SelectedSnapPoint>();

        public DistanceUserOperation(IManageCurrentPage manageCurrentPage, IDistanceConverter distanceConverter)
        {
            _manageCurrentPage = manageCurrentPage;
            _distanceConverter = distanceConverter;
            Details = _details = new DistanceUserOperationDetails();
            // Lets the side bar reset the measurement at any time through the same Clear used
            // before a third pick.
            _details.Clear = obj =>
            {
                Clear();
            };
            AllowSelection = true;
        }

        private void Clear()
        {
            _points.Clear();
            _details.Distance = string.Empty;
            _manageCurrentPage.ClearTemporaryItems();
        }

        public void CADEntitySelected(CADEntitySelected args)
        {
            _manageCurrentPage.UpdateJobWithoutHistory(() =>
            {
                SelectItem(args);
                return new UpdateJobResult(true,true);
            });
        }

        public void CADEntitiesSelected(CADEntitiesSelected args)
        {
        }

        private void SelectItem(CADEntitySelected args)
        {
            if (_points.Count == 2)
            {
                Clear();
            }

            var nearestPoint = new SelectedSnapPoint(args.Closest);

            // Applies only to the second pick: the point is moved onto the picked curve at the
            // spot nearest the first pick, so the distance runs from the first point to that curve
            // rather than to where the user tapped.
            if (_points.Count == 1 && _details.SnapToClosest)
            {
                // The as-cast gives null for entities that are not curves, and those keep the
                // tapped point.
                var commonEntity = args.Entity.ToEyeshotEntity() as devDept.Eyeshot.Entities.ICurve;
                double param;
                if (commonEntity != null)
                {
                    commonEntity.ClosestPointTo(_points[0].ToEyeshotPoint(), out param);
                    // A parameter within 0.0001 of zero keeps the tapped point instead of the
                    // projected one.
                    if (Math.Abs(param - 0.0) > 0.0001)
                    {
                        nearestPoint = new SelectedSnapPoint(commonEntity.PointAt(param).ToCADPoint());
                    }
                }
                commonEntity.DisposeEyeshotEntity();
            }

            _manageCurrentPage.AddTemporaryItem(nearestPoint, true);
            _points.Add(nearestPoint);
            // For example, picks at (0,0) and (3,4) give a line of length 5, which the converter
            // turns into the user's unit and text.
            if (_points.Count == 2)
            {
                var line = new SelectedLine(_points[0], _points[1]);
                _manageCurrentPage.AddTemporaryItem(line, true);
                _details.Distance = _distanceConverter.GetLinearMesurement(line.Length());
            }
        }

        public void MeasurementRecieved(MeasurementRecieved args)
        {
        }

        public IUserOperationDetails Details { get; private set; }
        public bool AllowSelection { get; private set; }
        public bool KeepPendingPoints { get; set; }
        public bool KeepPendingPointsOnExit { get; set; }
        public string Arguments { get; set; }
    }
}
