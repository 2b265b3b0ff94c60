/*
 * Implements a capture mode that takes two points, a control point and a point along a line, and
 * places a new point at a chosen distance along that line when a distance button is pressed.
 * Incoming measurements are kept as temporary items on the current page until two exist. Each
 * button handler calls ApplyPoint, which reads those two items, computes the new point, clears
 * them and raises a MeasurementRecieved event for it. A flag set during that raise makes this
 * operation's own MeasurementRecieved handler ignore the event it produced.
 */
using System;
using Falcon.Core.Attributes;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using Falcon.Core.UserOperations;
using devDept.Eyeshot.Entities;

namespace Falcon.Core.Pool
{
    public class PoolPointUserOperation : IPoolPointUserOperation
    {
        private readonly IProvideStatus _statusProvider;
        private readonly IDistanceConverter _converter;
        private readonly IManageCurrentPage _manageCurrentPage;

        /// <summary>
        /// True only while ApplyPoint raises its own measurement event.
        /// </summary>
        private bool _newPointRaised;
        private readonly PoolPointUserOperationDetails _poolDetails;

        public PoolPointUserOperation(IProvideStatus statusProvider, IDistanceConverter converter, IManageCurrentPage manageCurrentPage)
        {
            _statusProvider = statusProvider;
            _converter = converter;
            _manageCurrentPage = manageCurrentPage;

            // Details and _poolDetails are the same object. Its button actions are bound to this
            // instance's private handlers.
            Details = _poolDetails = new PoolPointUserOperationDetails
            {
                DistanceCustom = DistanceCustom,
                Distance6Inches = Distance6Inches,
                Distance3Feet = Distance3Feet,
                Distance6Feet = Distance6Feet,
                Distance9Feet = Distance9Feet,
                Distance12Feet = Distance12Feet,
                Distance15Feet = Distance15Feet,
                Clear = o => { Point1 = Point2 = null; _manageCurrentPage.ClearTemporaryItems(); }
            };

            AllowSelection = false;
            KeepPendingPoints = true;
        }

        private void DistanceCustom(object obj)
        {
            // An invalid custom value only posts a status message; no point is placed.
            if (!_poolDetails.CustomAmount.IsValid)
            {
                _statusProvider.UpdateStatus("Custom distance value must be a valid number.");
                return;
            }

            // The converted custom value is handled like a button's value and is also multiplied
            // by 12 in ApplyPoint.
            var amount = _poolDetails.CustomAmount.GetCommonValue(_converter);
            ApplyPoint(amount);
        }

        private void Distance12Feet(object obj)
        {
            ApplyPoint(12);
        }

        private void Distance15Feet(object obj)
        {
            ApplyPoint(15);
        }

        private void ApplyPoint(double amount)
        {
            // With fewer than two captured points, a button press does nothing and shows no
            // message.
            if (_manageCurrentPage.GetJobData().CurrentPage.TemporaryEntities.Count < 2)
                return;

            // For example, the 3' button gives 3 × 12 = 36, and the 6" button gives 0.5 × 12 = 6.
            var newAmount = amount * 12;

            // The first temporary item is the control point and the second is the point along the
            // line, in the order they were captured.
            Point1 = (CADPoint) _manageCurrentPage.GetJobData().CurrentPage.TemporaryEntities[0];
            Point2 = (CADPoint) _manageCurrentPage.GetJobData().CurrentPage.TemporaryEntities[1];

            var p1 = Point1.ToEyeshotPoint();
            var p2 = Point2.ToEyeshotPoint();

            var line = new Line(p1, p2);

            // The new point is evaluated on the line through the two captured points, using
            // newAmount as the line parameter.
            var newPoint = line.PointAt(newAmount);

            try
            {
                // The flag is set before clearing and raising, so this operation's handler skips
                // the event while other handlers still receive it.
                _newPointRaised = true;
                _manageCurrentPage.ClearTemporaryItems();

                DomainEvents.Raise(new MeasurementRecieved(newPoint.ToCADPoint()));
            }
            finally
            {
                // The finally block resets the flag and clears the points even if a handler
                // throws.
                _newPointRaised = false;

                Point1 = null;
                Point2 = null;
            }
        }

        private void Distance9Feet(object obj)
        {
            ApplyPoint(9);
        }

        private void Distance6Feet(object obj)
        {
            ApplyPoint(6);
        }

        private void Distance3Feet(object obj)
        {
            ApplyPoint(3);
        }

        private void Distance6Inches(object o)
        {
            ApplyPoint(.5);
        }

        public void CADEntitySelected(CADEntitySelected args)
        {
        }

        public void CADEntitiesSelected(CADEntitiesSelected args)
        {
        }

        public void MeasurementRecieved(MeasurementRecieved args)
        {
            if (_newPointRaised) return;

            // Only the first two measurements are stored. Later ones are still marked handled, but
            // they are dropped.
            if (_manageCurrentPage.GetJobData().CurrentPage.TemporaryEntities.Count < 2)
            {
                _manageCurrentPage.AddTemporaryItem(new SelectedSnapPoint(args.Point), true);
                // A history point is raised for each measurement that is stored.
                DomainEvents.Raise(new AddHistoryPoint());
            }

            args.Handled = true;
        }

        public CADPoint Point1 { get; set; }
        public CADPoint Point2 { get; set; }
        public IUserOperationDetails Details { get; private set; }
        public bool AllowSelection { get; private set; }
        public bool KeepPendingPoints { get; set; }

        public bool KeepPendingPointsOnExit { get; set; }
        public string Arguments { get; set; }

        /// <summary>
        /// Clearing on dispose keeps captured points from staying on the page after the operation
        /// ends.
        /// </summary>
        public void Dispose()
        {
            _manageCurrentPage.ClearTemporaryItems();
        }
    }

    public class PoolPointUserOperationDetails : IUserOperationDetails
    {
        public PoolPointUserOperationDetails()
        {
            DisplaySideBar = true;
            Instructions = "Capture the control point, one point along the line to destination, then click a button indicating the distance straight down";
            AllowMultiSelect = false;

            // The custom amount starts at 48.
            CustomAmount = new LinearMeasurementValue
                           {
                               Value = 48
                           };
        }

        public bool DisplaySideBar { get; private set; }

        public string Instructions { get; private set; }

        public bool AllowMultiSelect { get; private set; }

        public event EventHandler RefreshDetails;

        [SaveInSettings]
        [LinearMeasurementValue(Label = "Custom Amount:")]
        public LinearMeasurementValue CustomAmount { get; set; }

        /// <summary>
        /// Each button action is assigned in PoolPointUserOperation's constructor; the Label gives
        /// the button text.
        /// </summary>
        [Button(Label = "Custom Distance")]
        public Action<object> DistanceCustom { get; set; }

        [Button(Label = "6\" Pole")]
        public Action<object> Distance6Inches { get; set; }

        [Button(Label = "3' Pole")]
        public Action<object> Distance3Feet { get; set; }

        [Button(Label = "6' Pole")]
        public Action<object> Distance6Feet { get; set; }

        [Button(Label = "9' Pole")]
        public Action<object> Distance9Feet { get; set; }

        [Button(Label = "12' Pole")]
        public Action<object> Distance12Feet { get; set; }

        [Button(Label = "15' Pole")]
        public Action<object> Distance15Feet { get; set; }

        [Button(Label = "Clear Pending")]
        public Action<object> Clear { get; set; }
    }
}
