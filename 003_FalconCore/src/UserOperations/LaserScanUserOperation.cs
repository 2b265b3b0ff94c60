/*
 * Drives a grid scan with a photo-enabled laser device. The user marks three corners with Mark
 * Point (top left, top right, bottom left), and each mark reads the device's angles. The third
 * mark builds a grid of angle pairs and starts a background thread. That thread aims the device at
 * each pair, raises TakeMeasurementEvent, waits until MeasurementRecieved sets _measured, then
 * raises BestFitDrawing. Clear, Dispose or a newer scan stop a running thread through the shared
 * _cleared and _activeScan fields, which it checks between steps.
 */
using System.Collections.Generic;
using Falcon.Core.Attributes;
using Falcon.Core.Device.Disto3DDirect;
using Falcon.Core.Entities;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Engine;
using System;
using System.Threading;

namespace Falcon.Core.UserOperations
{
    public class LaserScanUserOperation : ILaserScanUserOperation
    {
        private readonly IPlaySound _soundPlayer;
        private readonly IProvideApplicationDisplayAttributes _displayAttributes;
        private readonly IPhotoEnabledDevice _device;
        private DeviceAngles _bottomLeft;
        private DeviceAngles _topLeft;
        private DeviceAngles _topRight;
        /// <summary>
        /// Set by MeasurementRecieved and polled by the scan thread; the thread resets it before
        /// requesting each measurement.
        /// </summary>
        private bool _measured;
        /// <summary>
        /// Set by Clear and Dispose and reset on each accepted mark; a running scan stops when it
        /// is true.
        /// </summary>
        private bool _cleared;
        /// <summary>
        /// Starts at construction time, so a mark within one second of creating the operation is
        /// ignored.
        /// </summary>
        private DateTime _lastPressed = DateTime.Now;
        /// <summary>
        /// The scan the running thread belongs to; replacing or nulling it stops older threads.
        /// </summary>
        private ScanDetails _activeScan;

        public LaserScanUserOperation(IProvideDevice deviceProvider, IPlaySound soundPlayer, IProvideApplicationDisplayAttributes displayAttributes)
        {
            _soundPlayer = soundPlayer;
            _displayAttributes = displayAttributes;
            // The as cast leaves _device null if the provided device does not implement
            // IPhotoEnabledDevice.
            _device = deviceProvider.GetDevice() as IPhotoEnabledDevice;
            Details = LaserScanDetails = new LaserScanUserOperationDetails();
            LaserScanDetails.MarkPoint += DetailsMarkPoint;
            LaserScanDetails.Clear += DetailsClear;
        }

        /// <summary>
        /// Forgets all three corners so the next mark starts again at top left, and stops any
        /// running scan.
        /// </summary>
        private void DetailsClear(object obj)
        {
            _topLeft = null;
            _topRight = null;
            _bottomLeft = null;
            _cleared = true;
            _activeScan = null;
        }

        private void DetailsMarkPoint(object obj)
        {
            // Presses less than 1000 ms after the last accepted one are dropped. For example, two
            // clicks 300 ms apart count once.
            if ((DateTime.Now - _lastPressed).TotalMilliseconds < 1000 )
                return;
            _lastPressed = DateTime.Now;
            // Any accepted press clears the stop flag. Once all three corners are set, further
            // presses change nothing else until Clear.
            _cleared = false;
            if (_topLeft == null)
            {
                _topLeft = _device.GetDeviceAngles();
                _soundPlayer.PlaySound(SoundType.Measurement);
            }
            else if (_topRight == null)
            {
                _topRight = _device.GetDeviceAngles();
                _soundPlayer.PlaySound(SoundType.Measurement);

            }
            else if (_bottomLeft == null)
            {
                _bottomLeft = _device.GetDeviceAngles();
                _soundPlayer.PlaySound(SoundType.Measurement);
                // Only the third corner starts a scan.
                BeginScan();
            }
        }

        private void BeginScan()
        {
            //work out details about each scan point by getting top left angles
            //if should be to the right of top left then up the right rotation angle. 
            //work out horizontal and vertical intervals
            var details = new ScanDetails();
            // read from disto;
            details.LeftAngle = _topLeft.HorizontalAngle;
            details.TopAngle = _topLeft.VerticalAngle;
            details.RightAngle = _topRight.HorizontalAngle;
            // Horizontal angles wrap around, so a right edge reading lower than the left is raised
            // by 2π until it is not. Example: left 5.5 and right 0.5 give right 6.7832 and a span
            // of 1.2832.
            while (details.LeftAngle > details.RightAngle)
            {
                details.RightAngle += 2 * Math.PI;
            }
            // read from disto;
            details.BottomAngle = _bottomLeft.VerticalAngle;
            //work out horizontal and vertical intervals
            var horiztonalInterval = (details.RightAngle - details.LeftAngle) / Math.Max(LaserScanDetails.HorizontalMeasurements - 1, 1);
            // Rows are spaced the same way; bottom minus top gets no wrap adjustment, so its sign
            // follows the device readings.
            var verticalInterval = (details.BottomAngle - details.TopAngle) / Math.Max(LaserScanDetails.VerticalMeasurements - 1, 1);
            //build measurements based on number of measurements
            for (var i = 0; i < LaserScanDetails.VerticalMeasurements;i++)
            {
                for (var j = 0; j < LaserScanDetails.HorizontalMeasurements; j++)
                {
                    var deviceAngle = new DeviceAngles
                                          {
                                              HorizontalAngle = details.LeftAngle + j * horiztonalInterval,
                                              VerticalAngle = details.TopAngle + i * verticalInterval
                                          };
                    // Every point after the first in a row carries a relative horizontal move
                    // equal to the interval; the first point of each row does not.
                    if (j != 0)
                    {
                        deviceAngle.HorizontalMove = true;
                        deviceAngle.MoveHorizontal = horiztonalInterval;
                    }
                    details.Measurements.Add(deviceAngle);
                }
            }
            //run on background thread
            var displayAttributes = _displayAttributes.GetDisplayAttributes();
            // Arc and three-point-circle capture modes are switched to Line before scanning.
            if (displayAttributes.Mode == CaptureMode.Arc ||
                displayAttributes.Mode == CaptureMode.ThreePointCircle)
                DomainEvents.Raise(new CaptureModeChanged(CaptureMode.Line));

            // Set before the thread starts so ScanStopped treats this scan as current from its
            // first check.
            _activeScan = details;
            var thread = new Thread(ScanBackgroundThread);
            thread.Start(details);
        }

        /// <summary>
        /// A scan counts as stopped after Clear or Dispose, or once a later BeginScan has replaced
        /// _activeScan.
        /// </summary>
        private bool ScanStopped(ScanDetails scanDetails)
        {
            return _cleared || _activeScan != scanDetails;
        }

        /// <summary>
        /// Runs on its own thread with the ScanDetails passed to Thread.Start. The stop check is
        /// repeated around each step so a cancelled scan exits before moving the device again or
        /// requesting another measurement.
        /// </summary>
        public void ScanBackgroundThread(object details)
        {
            var scanDetails = details as ScanDetails;
            foreach (var measurement in scanDetails.Measurements)
            {
                if(ScanStopped(scanDetails))
                    return;
                _device.SetDeviceAngles(DeviceAxis.Both, measurement);
                // Reset after aiming and before the request, so a measurement flagged for an
                // earlier point does not end this wait.
                _measured = false;
                if (ScanStopped(scanDetails))
                    return;
                DomainEvents.Raise(new TakeMeasurementEvent());
                // Polls every 50 ms with no timeout; only a received measurement or a stop ends
                // the wait.
                while (!_measured)
                {
                    if (ScanStopped(scanDetails))
                        return;
                    Thread.Sleep(50);
                }
                if (ScanStopped(scanDetails))
                    return;
                DomainEvents.Raise(new BestFitDrawing());
                Thread.Sleep(25);
            }
        }

        public LaserScanUserOperationDetails LaserScanDetails { get; set;}
        #region IUserOperation Implementation

        public void CADEntitySelected(CADEntitySelected args)
        {
            
        }

        public void CADEntitiesSelected(CADEntitiesSelected args)
        {
            
        }

        /// <summary>
        /// Any received measurement marks the current scan point done; the scan thread is what
        /// consumes and resets this flag.
        /// </summary>
        public void MeasurementRecieved(MeasurementRecieved args)
        {
            _measured = true;
        }

        public IUserOperationDetails Details { get; private set; }

        public bool AllowSelection { get; private set; }
        public bool KeepPendingPoints { get; set; }
        public bool KeepPendingPointsOnExit { get; set; }
        public string Arguments { get; set; }

        #endregion //IUserOperation Implementation

        /// <summary>
        /// Makes any running scan thread exit at its next check; the thread is not joined.
        /// </summary>
        public void Dispose()
        {
            _cleared = true;
            _activeScan = null;
        }

        /// <summary>
        /// One scan: the corner angles after wrapping and the ordered list of target angle pairs
        /// the thread visits.
        /// </summary>
        private class ScanDetails
        {
            public ScanDetails()
            {
                Measurements = new List<DeviceAngles>();
            }
            public double LeftAngle { get; set; }
            public double RightAngle{ get; set; }
            public double TopAngle{ get; set; }
            public double BottomAngle{ get; set; }
            public List<DeviceAngles> Measurements { get; set; }
        }
    }
    
    /// <summary>
    /// Sidebar model for the scan. The defaults of 50 by 10 give 500 points per scan, and both
    /// counts are marked SaveInSettings.
    /// </summary>
    public class LaserScanUserOperationDetails : IUserOperationDetails
    {
        public LaserScanUserOperationDetails()
        {
            Instructions =
                "Determine how many measurements to take, then move laser to top left of area to scan and mark, then repeat on top right and bottom left";
            DisplaySideBar = true;
            AllowMultiSelect = false;
            HorizontalMeasurements = 50;
            VerticalMeasurements = 10;
        }
        #region IUserOperationDetails Implementation

        public bool DisplaySideBar{ get; private set; }
        public string Instructions{ get; private set; }
        public bool AllowMultiSelect{ get; private set; }
        public event EventHandler RefreshDetails;

        [SaveInSettings]
        [Value(Label ="Horizontal Measurements:")]
        public int HorizontalMeasurements{ get; set; }
        [SaveInSettings]
        [Value(Label ="Vertical Measurements:")]
        public int VerticalMeasurements{ get; set; }

        [Button(Label="Mark Point")]
        public Action<object> MarkPoint{ get; set; }

        [Button(Label="Clear")]
        public Action<object> Clear{ get; set; }
        #endregion //IUserOperationDetails Implementation
    }
}
