/*
 * Establishes a working plane on the current page from measured points, or lets the user pick or
 * leave an existing plane from the sidebar. The constructor wires the sidebar buttons to handlers,
 * loads the existing plane names, saves the page's capture mode and switches it to EstablishPlane.
 * Each measurement appends a point. One-point mode builds a horizontal plane at the measured
 * height. Three-point mode first validates spacing and angle, then asks the user to confirm poor
 * sets. With KeepAdding the plane is stored and the form resets for the next one; otherwise the
 * plane is made current and ExitOperation raises the events that end the operation and restore the
 * saved capture mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Activities;
using Falcon.Core.Attributes;
using Falcon.Core.Diagnostics;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Core.Utility;

using devDept.Geometry;
using System.Windows.Forms;
using ANP = Falcon.Core.Geometry.EyeshotConversion.ANPointExtensionMethods;
using ANS = Falcon.Core.Geometry.EyeshotConversion.ANSizeExtensionMethods;
using ANV = Falcon.Core.Geometry.EyeshotConversion.ANVectorExtensionMethods;

namespace Falcon.Core.UserOperations
{
    public class SetPlaneUserOperation : ISetPlaneUserOperation, IDisposable
    {
        private readonly IManageCurrentPage _manageCurrentPage;

        private readonly IViewLauncher _viewLauncher;

        /// <summary>
        /// Capture mode to restore when the operation ends. If the page was already in
        /// EstablishPlane mode, Line is saved instead, so exiting never leaves the page in plane
        /// mode.
        /// </summary>
        private CaptureMode _origCaptureMode;

        /// <summary>
        /// Points measured so far for the plane being built. The list is cleared once a plane is
        /// stored or a set is rejected.
        /// </summary>
        private List<CADPoint> _points = new List<CADPoint>();

        private SetPlaneDetails _details;

        private readonly IDistanceConverter _distanceConverter;
        private readonly IDisplayUserMessage _displayUserMessage;
        private readonly IPlaySound _sound;

        public SetPlaneUserOperation(IManageCurrentPage manageCurrentPage,
            IViewLauncher viewLauncher,
            IDistanceConverter distanceConverter,
            IDisplayUserMessage displayUserMessage,
            IPlaySound sound)
        {
            _sound = sound;
            _displayUserMessage = displayUserMessage;
            _manageCurrentPage = manageCurrentPage;
            _distanceConverter = distanceConverter;
            _viewLauncher = viewLauncher;

            // Details and _details are the same object. The handlers are combined with += onto the
            // Action<object> button properties that the sidebar invokes.
            Details = _details = new SetPlaneDetails();
            _details.ShowExample += OnShowExample;
            _details.SetExisting += OnSetExisting;
            _details.ExitCurrentPlane += OnExitCurrentPlane;

            // The plane list is loaded before the capture mode changes, so the choice box is
            // filled when the sidebar first shows.
            SetExistingPlanes();
            _origCaptureMode = manageCurrentPage.CurrentCaptureMode;
            if (_origCaptureMode == CaptureMode.EstablishPlane)
                _origCaptureMode = CaptureMode.Line;
            // The mode is switched only after the original was saved, because the saved value is
            // what ExitOperation and Dispose restore.
            DomainEvents.Raise(new CaptureModeChanged(CaptureMode.EstablishPlane));
        }

        private void OnExitCurrentPlane(object obj)
        {
            _manageCurrentPage.SetPlane(null);
            ExitOperation();
        }

        private void OnShowExample(object obj)
        {
            _viewLauncher.LaunchView<ISetPlaneExample>();
        }

        /// <summary>
        /// Refills the sidebar's plane choices from the page. It is also called after each
        /// KeepAdding store, so a new plane shows up immediately.
        /// </summary>
        public void SetExistingPlanes()
        {
            var planes = _manageCurrentPage.ExistingPlaneNames();
            // The blank first entry matches the default SelectedExistingPlane of "". It is
            // inserted into the list returned by ExistingPlaneNames itself.
            planes.Insert(0, "");
            _details.ExistingPlanes = planes;
        }

        private void OnSetExisting(object obj)
        {
            _manageCurrentPage.SetPlane(_details.SelectedExistingPlane);
            ExitOperation();
        }

        public void CADEntitySelected(CADEntitySelected args)
        {
        }

        public void CADEntitiesSelected(CADEntitiesSelected args)
        {
        }

        public void MeasurementRecieved(MeasurementRecieved args)
        {
            // Marks the measurement as consumed by this operation.
            args.Handled = true;
            _points.Add(args.Point);
            // Each captured point is shown as a temporary snap marker.
            _manageCurrentPage.AddTemporaryItem(new SelectedSnapPoint(args.Point),true);
            // One point defines a horizontal plane. Three fixed, non-collinear XY points, (0,0),
            // (10,10) and (20,0), are given the measured Z, so a point at Z=36 gives the plane
            // z=36.
            if (_details.PlaneType == PlaneType.OnePoint && _points.Count == 1)
            {
                List<CADPoint> pts = new List<CADPoint>();
                pts.Add(new CADPoint(0, 0, _points[0].Z));
                pts.Add(new CADPoint(10, 10, _points[0].Z));
                pts.Add(new CADPoint(20, 0, _points[0].Z));

                // KeepAdding stores the plane and keeps the operation running. The name is
                // cleared, the type is reset to ThreePoint, the sidebar is refreshed and the point
                // list is emptied for the next plane.
                if (_details.KeepAdding)
                {
                    _manageCurrentPage.AddPlane(pts, _details.PlaneName);
                    SetExistingPlanes();
                    _details.PlaneName = string.Empty;
                    _details.PlaneType = PlaneType.ThreePoint;
                    _details.RaiseRefresh();
                    _points.Clear();
                }
                else
                {
                    _manageCurrentPage.SetPlane(pts, _details.PlaneName);
                    ExitOperation();
                }
            }

            // The third point triggers validation. A rejected set clears the markers and points,
            // so capture restarts from the first point.
            if (_points.Count == 3)
            {
                if (!CheckValidity(args))
                {
                    _manageCurrentPage.ClearTemporaryItems();
                    _points.Clear();
                } else if (_details.KeepAdding)
                {
                    // A copy is passed because _points is cleared a few lines later.
                    _manageCurrentPage.AddPlane(new List<CADPoint>(_points), _details.PlaneName);
                    SetExistingPlanes();
                    _details.PlaneName = string.Empty;
                    _details.PlaneType = PlaneType.ThreePoint;
                    _details.RaiseRefresh();
                    _points.Clear();
                }
                else
                {
                    _manageCurrentPage.SetPlane(_points, _details.PlaneName);
                    ExitOperation();
                }
            }
        }

        /// <summary>
        /// Returns true when the set is good, or when it is poor and the user still accepts it. It
        /// returns false only when the user answers No. Here result means "some warning was
        /// raised", not "the set is valid".
        /// </summary>
        private bool CheckValidity(MeasurementRecieved args)
        {
            var result = false;
            var distanceWarning = false;
            var angleWarning = false;

            var localPoints = new List<CADPoint>();
            localPoints.AddRange(_points);
            var p1 = localPoints[0];
            var p2 = localPoints[1];
            var p3 = localPoints[2];

            List<double> distances = new List<double>();

            // Measures all three sides of the triangle. For example, (0,0,0), (10,0,0) and
            // (0,30,0) have a side of 10, which is under 18 and raises the distance warning.
            CADLine l1 = new SelectedLine(p1, p2);
            distances.Add(l1.Length());
            CADLine l2 = new SelectedLine(p1, p3);
            distances.Add(l2.Length());
            CADLine l3 = new SelectedLine(p2, p3);
            distances.Add(l3.Length());

            if (distances.Any(x => x < 18))
            {
                _sound.PlaySound(SoundType.Measurement);
                args.SoundPlayed = true;
                result = true;
                distanceWarning = true;
            }

            // Either warning plays the measurement sound and sets SoundPlayed on the event.
            if (!PointsToAngleCheck(localPoints))
            {
                _sound.PlaySound(SoundType.Measurement);
                args.SoundPlayed = true;
                result = true;
                angleWarning = true;
            }

            if (result)
            {
                // The message text depends on which of the two warnings fired.
                var validationString = "";
                if (angleWarning && distanceWarning)
                    validationString = "Points taken should not be in a straight line and points should be at least 18\" apart.";
                else if (distanceWarning)
                    validationString = "Points should be at least 18\" apart.";
                else
                    validationString = "Points taken should not be in a straight line.";

                var resultDialog = _displayUserMessage.DisplayStandardMessage("Accept Set Plane?",
                    string.Format("The templating plane has been established with less than optimal points. Measurement accuracy may be affected. {0} Do you want to accept?", validationString),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                if (resultDialog == DialogResult.No)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Builds vectors from the middle point p2 to p1 and to p3 and tests the angle between them
        /// against 10 and 170. Angles outside that band mean the three points lie nearly on one
        /// line. For example, (0,0,0), (10,0,0), (20,0,1) gives vectors pointing almost opposite
        /// ways, so the check fails.
        /// </summary>
        private static bool PointsToAngleCheck(List<CADPoint> points)
        {
            var v1x = points[0].X - points[1].X;
            var v1y = points[0].Y - points[1].Y;
            var v1z = points[0].Z - points[1].Z;

            var v2x = points[2].X - points[1].X;
            var v2y = points[2].Y - points[1].Y;
            var v2z = points[2].Z - points[1].Z;


            Vector3D v1 = new Vector3D(v1x, v1y, v1z);
            Vector3D v2 = new Vector3D(v2x, v2y, v2z);
            v1.Normalize();
            v2.Normalize();
            double angle = Vector3D.AngleBetween(v1, v2);
            angle = MM.ToDegrees(angle);
            if (angle < 10 || angle > 170)
                return false;
            return true;
        }

        /// <summary>
        /// Starting an empty user operation ends this one. The saved capture mode is then restored
        /// and a page change is announced.
        /// </summary>
        private void ExitOperation()
        {
            DomainEvents.Raise(StartUserOperation.CreateEmpty());
            DomainEvents.Raise(new CaptureModeChanged(_origCaptureMode));
            DomainEvents.Raise(new CurrentPageChanged());
        }

        public IUserOperationDetails Details { get; private set; }
        public bool AllowSelection { get; private set; }
        public bool KeepPendingPoints { get; set; }
        public bool KeepPendingPointsOnExit { get; set; }
        public string Arguments { get; set; }
        /// <summary>
        /// The restore event is raised only when the page's mode still differs from the saved one.
        /// </summary>
        public void Dispose()
        {
            if (_origCaptureMode != _manageCurrentPage.CurrentCaptureMode)
                DomainEvents.Raise(new CaptureModeChanged(_origCaptureMode));
        }
    }

    /// <summary>
    /// Sidebar model for the operation. The attributes supply the labels and control kinds, and
    /// ExistingPlanes is the data source for the Existing Plane choice.
    /// </summary>
    public class SetPlaneDetails : UserOperationDetails
    {
        public SetPlaneDetails()
        {
            DisplaySideBar = true;
            ExistingPlanes = new List<string>();
            SelectedExistingPlane = "";
            Instructions = "Measure 3 Points to establish a plane (left, right, back/top), or 1 point for a horizontal plane.";
        }

        [Button(Label="Show Example")]
        public Action<object> ShowExample { get; set; }

        [Boolean(Label="Keep Adding Planes")]
        public bool KeepAdding { get; set; }

        [Choice(Label="Plane Type:")]
        public PlaneType PlaneType { get; set; }

        [Value(Label="Name:")]
        public string PlaneName { get; set; }

        [Choice(Label="Existing Plane", DataSource="ExistingPlanes")]
        public string SelectedExistingPlane { get; set; }

        [Button(Label="Set Existing Plane")]
        public Action<object> SetExisting { get; set; }

        [Button(Label="Exit Existing Plane")]
        public Action<object> ExitCurrentPlane { get; set; }

        public List<string> ExistingPlanes { get; set; }
    }
}
