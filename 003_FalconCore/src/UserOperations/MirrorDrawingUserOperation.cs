/*
 * Mirrors the drawing on the current page through a plane defined by three picked points.
 * CADEntitySelected collects the first three selected CADPoints as clones, and the third pick
 * triggers MirrorObjects. MirrorObjects builds the plane, converts it to an Eyeshot plane and,
 * inside one UpdateJob, adds a mirrored copy of each cross point, line, arc and circle on the
 * page. Originals stay in place. Afterwards it raises an empty StartUserOperation and a history
 * point; Clear discards the picked points.
 */
using System.Collections.Generic;
using Falcon.Core.Activities;
using Falcon.Core.Attributes;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using devDept.Geometry;
using Point3D = devDept.Geometry.Point3D;
using Vector3D = devDept.Geometry.Vector3D;

namespace Falcon.Core.UserOperations
{
    public class MirrorDrawingUserOperation : IMirrorDrawingUserOperation
    {

        private readonly IManageCurrentPage _currentPage;
        /// <summary>
        /// Plane points in pick order, each null until picked; they are filled strictly first,
        /// second, third.
        /// </summary>
        private CADPoint _point1;
        private CADPoint _point2;
        private CADPoint _point3;
        public MirrorDrawingUserOperation(IManageCurrentPage currentPage)
        {
            _currentPage = currentPage;
            Details = MirrorDetails = new MirrorDrawingOperationDetails();
            MirrorDetails.Clear += DetailsClear;
            // Selection must be on because the plane points come from entity selection.
            AllowSelection = true;
        }

        private void DetailsClear(object obj)
        {
            _point1 = null;
            _point2 = null;
            _point3 = null;
        }

        public MirrorDrawingOperationDetails MirrorDetails { get; set; }

        #region IUserOperation Implementation

        public void CADEntitySelected(CADEntitySelected args)
        {
            // Anything other than a point is ignored, and once three points are held further picks
            // do nothing until Clear.
            var point = args.Entity as CADPoint;
            if (point == null)
                return;
            if (_point1 == null)
            {
                _point1 = point.Clone();
            }
            else if(_point2 == null)
            {
                _point2 = point.Clone();
            }
            else if(_point3 == null)
            {
                _point3 = point.Clone();
                // The third point triggers the mirror at once, with no confirm step.
                MirrorObjects();
            }
        }

        private void MirrorObjects()
        {
            // The CADPlane carries the three points; its Points list is converted to the Eyeshot
            // plane that every Mirror transform below uses.
            var plane = new CADPlane(new List<CADPoint> {_point1, _point2, _point3}, "Mirror Plane");
            var eyeshotPlane = plane.Points.ToEyeshotPlane();
            _currentPage.UpdateJob(
                () =>
                    {
                        // Each entity is mirrored by transforming its defining points and building
                        // a new entity from them. Types not matched below are skipped.
                        foreach (var entity in _currentPage.GetEntities())
                        {
                            // Text is never mirrored.
                            if (entity is CADText)
                                continue;
                            if (entity is CADPoint)
                            {
                                var cadpoint = (CADPoint) entity;
                                // Only points flagged IsCross are mirrored, and the copy is
                                // flagged IsCross as well.
                                if (!cadpoint.IsCross)
                                    continue;
                                var eyeshotPoint = cadpoint.ToEyeshotPoint();
                                eyeshotPoint.TransformBy(new Mirror(eyeshotPlane));
                                var afterCadPoint = eyeshotPoint.ToCADPoint();
                                afterCadPoint.IsCross = true;
                                // The source's LayerId is copied onto each mirrored entity before
                                // it is added through AddItemWithoutLayer.
                                afterCadPoint.LayerId = cadpoint.LayerId;
                                _currentPage.AddItemWithoutLayer(afterCadPoint);
                            }
                            else if (entity is CADLine)
                            {
                                var line = (CADLine) entity;
                                Point3D beforePoint1 = line.Point1.ToEyeshotPoint();
                                beforePoint1.TransformBy(new Mirror(eyeshotPlane));
                                Point3D beforePoint2 = line.Point2.ToEyeshotPoint();
                                beforePoint2.TransformBy(new Mirror(eyeshotPlane));
                                // Endpoint order is kept, so the new line runs from the image of
                                // Point1 to the image of Point2.
                                var afterPoint = new CADLine(beforePoint1.ToCADPoint(), beforePoint2.ToCADPoint());
                                afterPoint.LayerId = line.LayerId;
                                _currentPage.AddItemWithoutLayer(afterPoint);
                            }
                            else if (entity is CADArc)
                            {
                                var arc = (CADArc) entity;
                                Point3D beforePoint1 = arc.Point1.ToEyeshotPoint();
                                beforePoint1.TransformBy(new Mirror(eyeshotPlane));
                                Point3D beforePoint2 = arc.Point2.ToEyeshotPoint();
                                beforePoint2.TransformBy(new Mirror(eyeshotPlane));
                                Point3D beforePoint3 = arc.Point3.ToEyeshotPoint();
                                beforePoint3.TransformBy(new Mirror(eyeshotPlane));
                                // Rebuilt from the three mirrored points in the same order as the
                                // source arc.
                                var afterPoint = new CADArc(beforePoint1.ToCADPoint(), beforePoint2.ToCADPoint(), beforePoint3.ToCADPoint());
                                afterPoint.LayerId = arc.LayerId;
                                _currentPage.AddItemWithoutLayer(afterPoint);
                            }
                            else if (entity is CADCircle)
                            {
                                var circle = (CADCircle) entity;
                                Point3D beforePoint1 = circle.Point1.ToEyeshotPoint();
                                beforePoint1.TransformBy(new Mirror(eyeshotPlane));
                                Point3D beforePoint2 = circle.Point2.ToEyeshotPoint();
                                beforePoint2.TransformBy(new Mirror(eyeshotPlane));
                                Point3D beforePoint3 = circle.Point3.ToEyeshotPoint();
                                beforePoint3.TransformBy(new Mirror(eyeshotPlane));
                                // A circle's three mirrored points are turned into a CADCircle.
                                var afterPoint = new CADCircle(beforePoint1.ToCADPoint(), beforePoint2.ToCADPoint(), beforePoint3.ToCADPoint());
                                afterPoint.LayerId = circle.LayerId;
                                _currentPage.AddItemWithoutLayer(afterPoint);
                            }
                        }
                        // RaiseBestFit is left unset on this result.
                        return new UpdateJobResult(true, true);
                    });
            // An empty StartUserOperation is raised right after the job is submitted, followed by
            // a history point.
            DomainEvents.Raise(StartUserOperation.CreateEmpty());
            DomainEvents.Raise(new AddHistoryPoint());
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
        #endregion //IUserOperation Implementation
    }

    /// <summary>
    /// Sidebar model: instructions plus a Clear button, which the operation wires to DetailsClear.
    /// </summary>
    public class MirrorDrawingOperationDetails : IUserOperationDetails
    {
        public MirrorDrawingOperationDetails()
        {
            Instructions = "Click three points to determine plane to mirror against";
            DisplaySideBar = true;
            AllowMultiSelect = false;
        }
        #region IUserOperationDetails Implementation

        public bool DisplaySideBar { get; private set; }
        public string Instructions { get; private set; }
        public bool AllowMultiSelect { get; private set; }
        public event System.EventHandler RefreshDetails;

        [Button(Label = "Clear")]
        public System.Action<object> Clear { get; set; }
        #endregion //IUserOperationDetails Implementation
    }
}
