/*
 * Places a linear dimension between two picked points, offset relative to a chosen plane. The
 * first two clicks on supported entities become temporary snap points. After the second, two
 * candidate dimensions are drawn on either side of the line, and a third click on one of them adds
 * it to the page for good and resets. Changes to the offset or text size redraw the candidates
 * without history. Clear, also bound to the side-bar Clear action, drops the points, the distance
 * text and all temporary items.
 */
using System;
using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using Falcon.Core.Reflection;

namespace Falcon.Core.UserOperations {
    public class DimensionUserOperation : IDimensionUserOperation {

        private readonly IManageCurrentPage _manageCurrentPage;
        private readonly IDistanceConverter _distanceConverter;
        private readonly IDisplayUserMessage _userMessage;
        private System.Collections.Generic.List<CADPoint> _points;
        private DimensionUserOperationDetails _details;
        
        /// <summary>
        /// distanceConverter formats the measured length; converter turns OffsetAmount into a
        /// common value for the offset.
        /// </summary>
        public DimensionUserOperation(IManageCurrentPage manageCurrentPage , IDistanceConverter distanceConverter, IDisplayUserMessage userMessage, IDistanceConverter converter)
        {
            _manageCurrentPage = manageCurrentPage;
            _distanceConverter = distanceConverter;
            _userMessage = userMessage;
            _converter = converter;
            _points = new System.Collections.Generic.List<CADPoint>();
            _details = new DimensionUserOperationDetails();
            _details.Clear = o => Clear();

            _details.PropertyChanged += OnDetailsChanged;

            var existingPlaneNames = manageCurrentPage.ExistingPlaneNames();
            // A blank first entry means no plane yet; AddDimension warns and clears when the plane
            // is empty.
            existingPlaneNames.Insert(0, "");
            _details.ExistingPlanes = existingPlaneNames;
        }

        private void OnDetailsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {

            // Redraws only once both points exist and a plane is chosen; earlier changes wait for
            // the second click.
            if (_points.Count != 2 || string.IsNullOrEmpty(_details.Plane)) {
                return;
            }

            if (e.PropertyName == PropertyName.For<DimensionUserOperationDetails>(x => x.OffsetAmount) || e.PropertyName == PropertyName.For<DimensionUserOperationDetails>(x => x.TextSize)) {
                // An invalid offset or a text size of 0.5 or less skips the redraw, so typing 0.4
                // leaves the current candidates in place.
                if (!_details.OffsetAmount.IsValid || _details.TextSize <= 0.5)
                    return;

                _manageCurrentPage.UpdateJobWithoutHistory(() => {
                    // Temporary items are rebuilt from scratch: the two snap points are re-added
                    // before the new candidates.
                    _manageCurrentPage.ClearTemporaryItems();

                    foreach (var p in _points) {
                        _manageCurrentPage.AddTemporaryItem(p, true);
                    }

                    AddDimension();

                    return new UpdateJobResult(result: true, updatePage: true);
                });
            }
        }

        #region Implementation of IDimensionUserOperation

        public void CADEntitySelected(CADEntitySelected args) {
            // Picking runs without history, so snap points and candidates do not create history
            // steps; only committing a dimension adds one.
            _manageCurrentPage.UpdateJobWithoutHistory(() => { 
                SelectItem(args);
                return new UpdateJobResult(true, true);
            });
        }

        #endregion

        public void CADEntitiesSelected(Events.CADEntitiesSelected args) {
        }
        private void SelectItem(CADEntitySelected args)
        {
            // With two points held, a click only counts if it hits a candidate SelectedDimension,
            // which is turned into a page entity; other clicks are ignored.
            if (_points.Count == 2)
            {
                var dim = args.Entity as SelectedDimension;
                if (dim == null) {
                    return;
                }
                _manageCurrentPage.UpdateJob(() =>
                {
                    _manageCurrentPage.AddItem(SelectedObjectFactory.CreateEntityFromSelected(dim));
                    Clear();
                    return new UpdateJobResult(result: true);
                });
                
                DomainEvents.Raise(new AddHistoryPoint());
            }
            else
            {
                // This is an exact type comparison: only these six entity types, not types derived
                // from them, supply snap points.
                if (args.Entity.GetType() != typeof(CADLine) &&
                    args.Entity.GetType() != typeof(CADArc) &&
                    args.Entity.GetType() != typeof(CADCircle) &&
                    args.Entity.GetType() != typeof(CADPoint) &&
                    args.Entity.GetType() != typeof(CADColoredPoint) &&
                    args.Entity.GetType() != typeof(Entities.CADMeasuredPoint)) {
                    return;
                }

                var point = new SelectedSnapPoint(args.Closest);

                // For the second point, snapping moves it to the spot on the clicked curve closest
                // to the first point; entities that are not curves keep the clicked point.
                if (_points.Count == 1 && _details.SnapToClosest) {
                    var curve = args.Entity.ToEyeshotEntity() as devDept.Eyeshot.Entities.ICurve;
                    if (curve != null) {
                        double param;
                        curve.ClosestPointTo(_points[0].ToEyeshotPoint(), out param);
                        // Get rid of floating point error by seeing if the param is right at one of the ends
                        if (Math.Abs(param) > 0.0001) {
                            point = new SelectedSnapPoint(curve.PointAt(param).ToCADPoint());
                        }
                    }
                }

                _manageCurrentPage.AddTemporaryItem(point, true);
                _points.Add(point);

                if (_points.Count == 2) {
                    AddDimension();
                }
            }
        }
        private void AddDimension() {
            if (string.IsNullOrEmpty(_details.Plane)) {
                _userMessage.DisplayMessage("Please select a plane before selecting dimension points", DisplayMessageImage.Information, true);
                Clear();
                return;
            }
            var line = new SelectedLine(_points[0], _points[1]);
            var plane = _manageCurrentPage.GetPlane(_details.Plane).Points.ToEyeshotPlane();

            var curve = line.ToEyeshotEntity() as devDept.Eyeshot.Entities.ICurve;
            // Offsets by plus and minus the amount, with the plane's normal as the offset axis,
            // giving line1 and line2 on opposite sides of the picked line; an offset of 2 places
            // each 2 units away.
            var line1 = curve.Offset(_details.OffsetAmount.GetCommonValue(_converter), plane.AxisZ, 0, true).CurveToCADEntity() as CADLine;
            var line2 = curve.Offset(-1 * _details.OffsetAmount.GetCommonValue(_converter), plane.AxisZ, 0, true).CurveToCADEntity() as CADLine;


            // Each dimension's point list holds its own line's ends plus the midpoint of the other
            // offset line.
            var points1 = new System.Collections.Generic.List<CADPoint>();
            points1.Add(line1.Point1.Clone());
            points1.Add(line1.Point2.Clone());
            points1.Add(line2.GetMidPoint().Clone());

            var points2 = new System.Collections.Generic.List<CADPoint>();
            points2.Add(line2.Point1.Clone());
            points2.Add(line2.Point2.Clone());
            points2.Add(line1.GetMidPoint().Clone());

            // The text shows the length of the picked line, not of an offset line; sizes below 0.5
            // are raised to 0.5.
            var measure = _distanceConverter.GetLinearMesurement(line.Length());
            var size = _details.TextSize;
            if (size < 0.5) {
                size = 0.5;
            }
            var dim1 = new CADDimension(line1.Point1, line1.Point2, points1, line1.GetMidPoint(), measure, size);
            var dim2 = new CADDimension(line2.Point1, line2.Point2, points2, line2.GetMidPoint(), measure, size);

            // Both candidates are temporary items; the third click in SelectItem decides which one
            // becomes permanent.
            _manageCurrentPage.AddTemporaryItem(SelectedObjectFactory.CreateSelectedEntity(dim1), false);
            _manageCurrentPage.AddTemporaryItem(SelectedObjectFactory.CreateSelectedEntity(dim2), false);
        }

        public void MeasurementRecieved(MeasurementRecieved args) {
        }

        #region Implementation of IUserOperation

        public IUserOperationDetails Details { get { return _details; } }
        public bool AllowSelection { get { return true; } }
        public bool KeepPendingPoints { get; set; }
        public bool KeepPendingPointsOnExit { get; set; }
        private readonly IDistanceConverter _converter;
        public string Arguments { get; set; }
        #endregion

        private void Clear()
        {
            _points.Clear();
            _details.Distance = string.Empty;
            _manageCurrentPage.ClearTemporaryItems();
        }
    }
}
