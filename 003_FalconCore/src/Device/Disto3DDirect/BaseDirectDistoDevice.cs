using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.GeoMath;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.SystemInterface;
using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Leica.Disto.Networking.PlatformWindowsNet;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace Falcon.Core.Device.Disto3DDirect
{
    /// <summary>
    /// A 3D laser reached directly over its network link (USB or Wi-Fi) through the sensor API.
    /// The sensor's address comes from the DistoSensorAddress application setting.
    /// </summary>
    public abstract class BaseDirectDistoDevice : IDevice, IPhotoEnabledDevice
    {
        protected const int TimeoutMs = 10000;

        protected readonly DirectConnectionType _connectionType;
        protected readonly IProvideJobData _jobData;
        protected readonly IDisplayUserMessage _userMessage;
        protected SensorInterface _sensor;
        private bool _laserOn;
        private bool _disconnected;

        protected BaseDirectDistoDevice(DirectConnectionType connectionType, IProvideJobData jobData, IDisplayUserMessage userMessage)
        {
            _connectionType = connectionType;
            _jobData = jobData;
            _userMessage = userMessage;
        }

        public static string SensorAddress
        {
            get { return ConfigurationManager.AppSettings["DistoSensorAddress"] ?? "127.0.0.1"; }
        }

        public string PreviousInterface { get; set; }
        public string PreviousSSID { get; set; }
        public WlanInterfaceWithNetwork SelectedWiFiConnection { get; set; }

        /// <summary>
        /// True when the laser is switched back on after each measurement.
        /// </summary>
        public abstract bool TurnOnAfterMeasure { get; }

        public abstract string DeviceName { get; }

        /// <summary>
        /// The start of the SSID the device's own Wi-Fi network uses.
        /// </summary>
        protected abstract string GetSSIDStart();

        /// <summary>
        /// The wireless networks seen by this machine.
        /// </summary>
        public static List<WlanInterfaceWithNetwork> GetWifiDevices()
        {
            return WlanScanner.Scan();
        }

        public virtual void SetTiltSensitivity(DistoTiltSensitivity tiltSensitivity)
        {
            if (tiltSensitivity == DistoTiltSensitivity.AsIs || _sensor == null)
                return;
            var mode = tiltSensitivity == DistoTiltSensitivity.Sensitive ? TiltSensorMode.Sensitive
                : tiltSensitivity == DistoTiltSensitivity.Rugged ? TiltSensorMode.Rugged
                : TiltSensorMode.Disabled;
            Execute(_sensor.SetTiltSensitivity(mode));
        }

        public bool Instantiate()
        {
            try
            {
                if (_connectionType == DirectConnectionType.Wireless && SelectedWiFiConnection != null)
                {
                    PreviousInterface = SelectedWiFiConnection.InterfaceName;
                    PreviousSSID = SelectedWiFiConnection.Ssid;
                }

                _sensor = new SensorInterface();
                _sensor.InitInstance();
                _sensor.Startup().Synchronize(TimeoutMs);
                var response = Execute(_sensor.Connect(SensorAddress));
                if (response == null || response.IsError)
                {
                    _userMessage.DisplayMessage(string.Format("Unable to connect to the {0}.", DeviceName), DisplayMessageImage.Error);
                    return false;
                }

                AdditionalInstantiation(_sensor);
                return true;
            }
            catch (Exception e)
            {
                _userMessage.DisplayMessage(string.Format("Unable to connect to the {0}: {1}", DeviceName, e.Message), DisplayMessageImage.Error);
                return false;
            }
        }

        /// <summary>
        /// Runs once connected; the base forwards the sensor's live images and its disconnection.
        /// </summary>
        protected virtual void AdditionalInstantiation(SensorInterface sensor)
        {
            if (sensor.LiveImage != null)
                sensor.LiveImage.LiveImageChanged += OnLiveImageChanged;
            sensor.SensorData.SensorDataChanged += OnSensorDataChanged;
        }

        /// <summary>
        /// The link closed (disposed, the sensor switched off or out of reach): the laser is
        /// disconnected, once.
        /// </summary>
        private void OnSensorDataChanged(object sender, SensorState state)
        {
            if (state != SensorState.Disconnected || _disconnected)
                return;
            _disconnected = true;
            DomainEvents.Raise(new LaserDisconnected());
        }

        protected static Response Execute(SyncObject<Response> command)
        {
            return command.Synchronize(TimeoutMs);
        }

        public void TurnLaserOn()
        {
            Execute(_sensor.SetLaserMode(LaserMode.Continuous));
            _laserOn = true;
        }

        public void TurnLaserOff()
        {
            Execute(_sensor.SetLaserMode(LaserMode.Off));
            _laserOn = false;
        }

        public void SendCommand(DeviceCommand command)
        {
            switch (command)
            {
                case DeviceCommand.LaserOn:
                    TurnLaserOn();
                    break;
                case DeviceCommand.LaserOff:
                case DeviceCommand.ClearLaser:
                    TurnLaserOff();
                    break;
                case DeviceCommand.TakeMeasurement:
                    Measure();
                    break;
            }
        }

        private void Measure()
        {
            var response = Execute(_sensor.MeasurePolar());
            var point = response == null ? null : response.Result as SensorPoint;
            if (point == null)
            {
                _userMessage.DisplayMessage("The laser did not return a measurement.", DisplayMessageImage.Error);
                return;
            }
            PolarMeasurement.Raise(PolarMeasurement.ToPoint(point.Hz, point.V, point.Dist));
            _laserOn = false;
            if (TurnOnAfterMeasure)
                TurnLaserOn();
        }

        public string GetSerialNumber()
        {
            var response = Execute(_sensor.GetSerialNumber());
            return response == null || response.Result == null ? string.Empty : response.Result.ToString();
        }

        public bool LaserOn
        {
            get { return _laserOn; }
        }

        public void Dispose()
        {
            if (_sensor == null)
                return;
            try
            {
                Execute(_sensor.Disconnect());
                _sensor.ExitInstance();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            _sensor = null;
        }

        public string GetDescription()
        {
            return DeviceName;
        }

        public void OrientLaser()
        {
        }

        #region IPhotoEnabledDevice

        public event EventHandler<ImageChangedArgs> ImageChanged;

        private void OnLiveImageChanged(ILiveImage imageSender, SensorDirection direction)
        {
            SensorDirection imageDirection;
            CyleNor.Api.GeoMath.Point crosshair;
            VerticalAxisFace face;
            byte[] buffer;
            int size;
            imageSender.Get(out imageDirection, out crosshair, out face, out buffer, out size);
            var handler = ImageChanged;
            if (handler == null || buffer == null || size == 0)
                return;
            using (var stream = new MemoryStream(buffer, 0, size))
            using (var image = Image.FromStream(stream))
            {
                handler(this, new ImageChangedArgs((Image)image.Clone(), new PointF((float)crosshair.X, (float)crosshair.Y)));
            }
        }

        public void EnableLiveImages()
        {
            Execute(_sensor.EnableLiveImage());
        }

        public void DisableLiveImages()
        {
            Execute(_sensor.DisableLiveImage());
        }

        /// <summary>
        /// Moves by a step that grows with the jog level: 0.01 degrees at level 1, doubling with
        /// each level.
        /// </summary>
        public void Nudge(NudgeDirection direction, int jogLevel)
        {
            var step = ToRadians(0.01 * Math.Pow(2, Math.Max(0, jogLevel - 1)));
            switch (direction)
            {
                case NudgeDirection.Left:
                    Execute(_sensor.PositionRelative(PositioningAxis.Horizontal, -step));
                    break;
                case NudgeDirection.Right:
                    Execute(_sensor.PositionRelative(PositioningAxis.Horizontal, step));
                    break;
                case NudgeDirection.Up:
                    Execute(_sensor.PositionRelative(PositioningAxis.Vertical, -step));
                    break;
                case NudgeDirection.Down:
                    Execute(_sensor.PositionRelative(PositioningAxis.Vertical, step));
                    break;
            }
        }

        /// <summary>
        /// Turns the laser onto the clicked pixel of the last live image.
        /// </summary>
        public void GoToImagePoint(Point clickedPoint)
        {
            SensorDirection direction;
            CyleNor.Api.GeoMath.Point crosshair;
            VerticalAxisFace face;
            byte[] buffer;
            int size;
            _sensor.LiveImage.Get(out direction, out crosshair, out face, out buffer, out size);
            if (buffer == null || size == 0)
                return;
            Size imageSize;
            using (var stream = new MemoryStream(buffer, 0, size))
            using (var image = Image.FromStream(stream))
            {
                imageSize = image.Size;
            }
            var converter = new LiveImagePixelConverter(new CyleNor.Api.GeoMath.Size(imageSize.Width, imageSize.Height));
            converter.UpdateValues(direction, face, _sensor.SensorData.ImageZoom, crosshair);
            var target = converter.ToPolarCoordinates(new CyleNor.Api.GeoMath.Point(clickedPoint.X, clickedPoint.Y));
            Execute(_sensor.PositionAbsolute(target.Hz, target.V));
        }

        /// <summary>
        /// Level 1 is the widest view, 4 the closest.
        /// </summary>
        public void SetZoomLevel(int level)
        {
            var zoom = level <= 1 ? ImageZoom.Wide : level == 2 ? ImageZoom.Normal : level == 3 ? ImageZoom.Tele : ImageZoom.Super;
            Execute(_sensor.SetImageZoom(zoom));
        }

        public void FastMove(NudgeDirection direction)
        {
            var axis = direction == NudgeDirection.Left || direction == NudgeDirection.Right ? PositioningAxis.Horizontal : PositioningAxis.Vertical;
            var positive = direction == NudgeDirection.Right || direction == NudgeDirection.Down;
            Execute(_sensor.PositionAccelerate(axis, 100, positive ? PositioningDirection.Positive : PositioningDirection.Negative));
        }

        public void ReLevel()
        {
            Execute(_sensor.SetLevelMode(LevelMode.Immediate));
        }

        public void CancelLevel()
        {
            Execute(_sensor.SetLevelMode(LevelMode.Disabled));
        }

        /// <summary>
        /// Level 1 is the darkest image, 5 the brightest.
        /// </summary>
        public void SetImageBrightness(int level)
        {
            var brightness = level <= 1 ? ImageBrightness.Dark : level == 2 ? ImageBrightness.Low : level == 3 ? ImageBrightness.Normal : level == 4 ? ImageBrightness.Middle : ImageBrightness.High;
            Execute(_sensor.SetImageBrightness(brightness));
        }

        /// <summary>
        /// The current direction in degrees.
        /// </summary>
        public DeviceAngles GetDeviceAngles()
        {
            var response = Execute(_sensor.MeasureAngle());
            var direction = response == null ? null : response.Result as SensorDirection;
            if (direction == null)
                return null;
            return new DeviceAngles { HorizontalAngle = ToDegrees(direction.Hz), VerticalAngle = ToDegrees(direction.V) };
        }

        public void SetDeviceAngles(DeviceAxis axis, DeviceAngles angles)
        {
            if (angles.HorizontalMove && axis != DeviceAxis.Vertical)
                Execute(_sensor.PositionRelative(PositioningAxis.Horizontal, ToRadians(angles.MoveHorizontal)));
            else if (axis == DeviceAxis.Horizontal)
                Execute(_sensor.PositionAbsolute(PositioningAxis.Horizontal, ToRadians(angles.HorizontalAngle)));

            if (axis == DeviceAxis.Vertical || (axis == DeviceAxis.Both && angles.HorizontalMove))
                Execute(_sensor.PositionAbsolute(PositioningAxis.Vertical, ToRadians(angles.VerticalAngle)));
            else if (axis == DeviceAxis.Both)
                Execute(_sensor.PositionAbsolute(ToRadians(angles.HorizontalAngle), ToRadians(angles.VerticalAngle)));
        }

        #endregion

        private static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        private static double ToDegrees(double radians)
        {
            return radians * 180.0 / Math.PI;
        }
    }
}
