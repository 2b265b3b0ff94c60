using System;

using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.Configuration;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// Interface class for the Alrinor 3DD sensor
    /// </summary>
    public class SensorInterface : Subsystem, ISensorEvents
    {
        #region Public Functions

        /// <summary>
        /// Constructor
        /// </summary>
        public SensorInterface()
            : this("CyleNor.Api", string.Empty)
        {
        }

        /// <summary>
        /// Init function
        /// </summary>
        public override void InitInstance()
        {
            // The implementation must exist before base.InitInstance runs, because every command
            // built later is handed _Implementation. It is created with this instance so that the
            // hardware layer can call back into the Notify* methods and SetResponse.
            _Implementation = new CSensorImplementation(this);

            // Created before base initialisation so that the LiveImage property is never null once
            // the subsystem is running.
            _liveImage = new LiveImage();

            // Base initialisation comes last, after both members it relies on are in place.
            base.InitInstance();
        }

        /// <summary>
        /// Deinit function
        /// </summary>
        public override void ExitInstance()
        {
            // The base shutdown runs first so that command processing stops before the live image
            // it may feed is disposed.
            base.ExitInstance();

            // After ExitInstance, LiveImage returns null. Calling ExitInstance a second time would
            // throw here, because _liveImage is already null.
            _liveImage.Dispose();
            _liveImage = null;
        }

        #region Connection

        /// <summary>
        /// Connect to a sensor.
        /// </summary>
        /// <param name="sensorIp">IP address of sensor.</param>
        /// <returns></returns>
        public SyncObject<Response> Connect(string sensorIp)
        {
            // Connect is queued like any other command, so commands queued after it run only once
            // it has been processed.
            return ExecuteSensorCommand(new CommandConnect(_Implementation, sensorIp));
        }

        /// <summary>
        /// Disconnect a sensor.
        /// </summary>
        /// <returns></returns>
        public SyncObject<Response> Disconnect()
        {
            return ExecuteSensorCommand(new CommandDisconnect(_Implementation));
        }

        /// <summary>
        /// Ping a sensor.
        /// </summary>
        /// <returns></returns>
        public SyncObject<Response> Ping()
        {
            return ExecuteSensorCommand(new CommandPing(_Implementation));
        }


        #endregion

        #region Pin/Puk

        /// <summary>
        /// Enter the PIN required for a sensor
        /// </summary>
        /// <param name="pin">PIN of sensor.</param>
        /// <returns></returns>
        public SyncObject<Response> EnterPin(int pin)
        {
            // This call and SetPin build the same command and differ only in the action, Check or
            // Set.
            return ExecuteSensorCommand(new CommandPin(_Implementation, EPinAction.Check, pin));
        }

        /// <summary>
        /// Set the PIN of a sensor
        /// </summary>
        /// <param name="pin">PIN of sensor.</param>
        /// <returns></returns>
        public SyncObject<Response> SetPin(int pin)
        {
            return ExecuteSensorCommand(new CommandPin(_Implementation, EPinAction.Set, pin));
        }

        /// <summary>
        /// Enter the PUK required for a sensor
        /// </summary>
        /// <param name="puk">PUK of sensor.</param>
        /// <returns></returns>
        public SyncObject<Response> EnterPuk(int puk)
        {
            // PUK entry supports only the Check action here.
            return ExecuteSensorCommand(new CommandPuk(_Implementation, EPukAction.Check, puk));
        }

        #endregion

        #region Data request

        /// <summary>
        /// Get information about the current face of a sensor
        /// </summary>
        /// <returns></returns>
        public SyncObject<Response> GetFace()
        {
            return ExecuteSensorCommand(new CommandGetFace(_Implementation));
        }

        /// <summary>
        /// Get the WLAN channel.
        /// </summary>
        /// <returns></returns>
        public SyncObject<Response> GetWlanChannel()
        {
            // All the simple getters and setters go through GetValue or SetValue with a data
            // identifier, so adding a setting needs only a new identifier.
            return GetValue(EDataIdentifier.WlanChn);
        }

        /// <summary>
        /// Set the WLAN channel.
        /// </summary>
        /// <param name="channel">Desired channel number.</param>
        /// <param name="appendChannelToEssid">Append channel number to ESSID; true for yes.</param>
        /// <returns></returns>
        public SyncObject<Response> SetWlanChannel(int channel, bool appendChannelToEssid)
        {
            // The flag does not travel as a separate value. It selects one of two data
            // identifiers, and the channel number is sent as the value under that identifier.
            return SetValue((appendChannelToEssid ? EDataIdentifier.WlanChnPrE : EDataIdentifier.WlanChnNoPrE), channel);
        }

        /// <summary>
        /// Get the WLAN frequency.
        /// </summary>
        /// <returns></returns>
        public SyncObject<Response> GetWlanFreq()
        {
            return GetValue(EDataIdentifier.WlanFreq);
        }

        /// <summary>
        /// Get the WLAN ESSID.
        /// </summary>
        /// <returns></returns>
        public SyncObject<Response> GetWlanEssid()
        {
            return GetValue(EDataIdentifier.WlanEssid);
        }

        /// <summary>
        /// Get the serial number.
        /// </summary>
        /// <returns></returns>
        public SyncObject<Response> GetSerialNumber()
        {
            return GetValue(EDataIdentifier.SN);
        }

        /// <summary>
        /// Get the software version.
        /// </summary>
        /// <returns></returns>
        public SyncObject<Response> GetSoftwareVersion()
        {
            return GetValue(EDataIdentifier.SwVers);
        }

        /// <summary>
        /// Get the system error LED state.
        /// </summary>
        /// <returns></returns>
        public SyncObject<Response> GetLedSyserror()
        {
            return GetValue(EDataIdentifier.LedSe);
        }

        /// <summary>
        /// Get the warning LED state.
        /// </summary>
        /// <returns></returns>
        public SyncObject<Response> GetLedWarning()
        {
            return GetValue(EDataIdentifier.LedW);
        }

        /// <summary>
        /// Get the incline sensor sensitivity mode.
        /// </summary>
        /// <returns></returns>
        public SyncObject<Response> GetTiltSensitivity()
        {
            return GetValue(EDataIdentifier.TiltSensitivityMode);
        }

        /// <summary>
        /// Set the incline sensor sensitivity mode.
        /// </summary>
        /// <param name="mode">Sensitivity mode</param>
        /// <returns></returns>
        public SyncObject<Response> SetTiltSensitivity(TiltSensorMode mode)
        {
            // The enum is sent as its integer value, so the numbers of the TiltSensorMode members
            // must match the codes the sensor expects.
            return SetValue(EDataIdentifier.TiltSensitivityMode, (int)mode);
        }

        #endregion

        #region Measurement

        /// <summary>
        /// Take a snapshot of a single image with custom resolution.
        /// </summary>
        /// <param name="resolution"></param>
        /// <returns></returns>
        public SyncObject<Response> Snapshot(ImageResolution resolution)
        {
            return ExecuteSensorCommand(new CommandImageSnap(_Implementation, resolution));
        }

        /// <summary>
        /// Starts measurement of the sensor orientation (angles).
        /// </summary>
        /// <returns></returns>
        public SyncObject<Response> MeasureAngle()
        {
            return ExecuteSensorCommand(new CommandMeasureAngle(_Implementation));
        }

        /// <summary>
        /// Starts measurement of the target position in polar coordinates.
        /// </summary>
        /// <returns></returns>
        public SyncObject<Response> MeasurePolar()
        {
            return ExecuteSensorCommand(new CommandMeasurePolar(_Implementation));
        }

        /// <summary>
        /// Set level mode.
        /// </summary>
        /// <param name="levelMode">Level mode</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">LevelMode.Calibrate is for internal use only.</exception>
        public SyncObject<Response> SetLevelMode(LevelMode levelMode)
        {
            // Calibrate is rejected at once with an exception, before anything is queued. It is
            // the only argument check in this class; every other value goes to the sensor
            // unchecked.
            if (LevelMode.Calibrate == levelMode)
            {
                throw new System.ArgumentException("LevelMode.Calibrate is for internal use only.");
            }
            return ExecuteSensorCommand(new CommandSetLevelMode(_Implementation, levelMode));
        }

        /// <summary>
        /// Set laser mode.
        /// </summary>
        /// <param name="laserMode">Laser mode.</param>
        /// <returns></returns>
        public SyncObject<Response> SetLaserMode(LaserMode laserMode)
        {
            return ExecuteSensorCommand(new CommandSetLaserMode(_Implementation, laserMode));
        }

        /// <summary>
        /// Enable the collection of live images.
        /// </summary>
        /// <returns></returns>
        public SyncObject<Response> EnableLiveImage()
        {
            // The image period is copied into the implementation from the current SystemSettings
            // value before the mode command is queued. This means a changed interval takes effect
            // on the next enable or disable call.
            CSensorImplementation p = (CSensorImplementation)_Implementation;
            p.ImagePeriod = SystemSettings.GetImageInterval;
            return ExecuteSensorCommand(new CommandSetImageMode(_Implementation, ImageMode.LiveImageEnabled));
        }

        /// <summary>
        /// Disable the collection of live images.
        /// </summary>
        /// <returns></returns>
        public SyncObject<Response> DisableLiveImage()
        {
            // Same period refresh as in EnableLiveImage, so that both switches leave the
            // implementation with the current interval.
            CSensorImplementation p = (CSensorImplementation)_Implementation;
            p.ImagePeriod = SystemSettings.GetImageInterval;
            return ExecuteSensorCommand(new CommandSetImageMode(_Implementation, ImageMode.LiveImageDisabled));
        }

        #endregion

        #region Positioning

        /// <summary>
        /// Set the movement velocity of an axis
        /// </summary>
        /// <param name="axis">Axis</param>
        /// <param name="velocity">Velocity in percent.</param>
        /// <returns></returns>
        public SyncObject<Response> SetPositioningVelocity(PositioningAxis axis, int velocity)
        {
            // Velocity is a percentage, but it is not range-checked here. Whatever is passed goes
            // to the sensor.
            return ExecuteSensorCommand(new CommandSetPositionVelocity(_Implementation, axis, velocity));
        }

        /// <summary>
        /// Set the movement direction of an axis
        /// </summary>
        /// <param name="axis">Axis</param>
        /// <param name="direction">Movement direction.</param>
        /// <returns></returns>
        public SyncObject<Response> SetPositioningDirection(PositioningAxis axis, PositioningDirection direction)
        {
            return ExecuteSensorCommand(new CommandSetPositionDirection(_Implementation, axis, direction));
        }

        /// <summary>
        /// Set the movement velocity and direction of an axis.
        /// </summary>
        /// <param name="axis">Axis</param>
        /// <param name="velocity">Velocity in percent.</param>
        /// <param name="direction">Movement direction.</param>
        /// <returns></returns>
        public SyncObject<Response> PositionAccelerate(PositioningAxis axis, int velocity, PositioningDirection direction)
        {
            // Velocity and direction are set together in one command. Calling
            // SetPositioningVelocity and then SetPositioningDirection would instead queue two
            // commands.
            return ExecuteSensorCommand(new CommandPositionAccelerate(_Implementation, axis, velocity, direction));
        }

        /// <summary>
        /// Start the movement of an axis
        /// </summary>
        /// <param name="axis">Axis</param>
        /// <returns></returns>
        public SyncObject<Response> StartPositioning(PositioningAxis axis)
        {
            return ExecuteSensorCommand(new CommandPositionGo(_Implementation, axis));
        }

        /// <summary>
        /// Stop the movement of an axis
        /// </summary>
        /// <param name="axis">Axis</param>
        /// <returns></returns>
        public SyncObject<Response> StopPositioning(PositioningAxis axis)
        {
            return ExecuteSensorCommand(new CommandPositionStop(_Implementation, axis));
        }

        /// <summary>
        /// Get the motor status of a axis
        /// </summary>
        /// <param name="axis">Axis</param>
        /// <returns></returns>
        public SyncObject<Response> GetMotorStatus(PositioningAxis axis)
        {
            return ExecuteSensorCommand(new CommandGetMotorStatus(_Implementation, axis));
        }

        /// <summary>
        /// Move an axis by angle [gon]
        /// </summary>
        /// <param name="axis">axis</param>
        /// <param name="angle">angle in gon</param>
        /// <returns></returns>
        public SyncObject<Response> PositionAbsolute(PositioningAxis axis, double angle)
        {
            // The Corrected and Ni variants of each positioning call differ only in the
            // PositioningAngle flag they pass. Angles are in gon, and are passed on unchanged and
            // unchecked.
            return ExecuteSensorCommand(new CommandPositionAbsolute(_Implementation, axis, angle, PositioningAngle.Corrected));
        }
        /// <summary>
        /// Move an axis by uncorrected angle [gon]
        /// </summary>
        /// <param name="axis">axis</param>
        /// <param name="angleNi">angle in gon</param>
        /// <returns></returns>
        public SyncObject<Response> PositionAbsoluteNi(PositioningAxis axis, double angleNi)
        {
            return ExecuteSensorCommand(new CommandPositionAbsolute(_Implementation, axis, angleNi, PositioningAngle.NotCorrected));
        }

        /// <summary>
        /// Move both axis by angle [gon]
        /// </summary>
        /// <param name="horizontal">horizontal angle in gon</param>
        /// <param name="vertical">vertical angle in gon</param>
        /// <returns></returns>
        public SyncObject<Response> PositionAbsolute(double horizontal, double vertical)
        {
            // This HzV command moves both axes in one command rather than as two queued
            // single-axis commands.
            return ExecuteSensorCommand(new CommandPositionAbsoluteHzV(_Implementation, horizontal, vertical, PositioningAngle.Corrected));
        }
        /// <summary>
        /// Move both axis by uncorrected angle [gon]
        /// </summary>
        /// <param name="horizontalNi">horizontal angle in gon</param>
        /// <param name="verticalNi">vertical angle in gon</param>
        /// <returns></returns>
        public SyncObject<Response> PositionAbsoluteNi(double horizontalNi, double verticalNi)
        {
            return ExecuteSensorCommand(new CommandPositionAbsoluteHzV(_Implementation, horizontalNi, verticalNi, PositioningAngle.NotCorrected));
        }

        /// <summary>
        /// Move an axis by angle [gon]
        /// </summary>
        /// <param name="axis">axis</param>
        /// <param name="angle">angle in gon</param>
        /// <returns></returns>
        public SyncObject<Response> PositionRelative(PositioningAxis axis, double angle)
        {
            // The relative moves pair the same way as the absolute ones: Corrected for this
            // overload, NotCorrected for the Ni variant.
            return ExecuteSensorCommand(new CommandPositionRelative(_Implementation, axis, angle, PositioningAngle.Corrected));
        }
        /// <summary>
        /// Move an axis by uncorrected angle [gon]
        /// </summary>
        /// <param name="axis">axis</param>
        /// <param name="angleNi">angle in gon</param>
        /// <returns></returns>
        public SyncObject<Response> PositionRelativeNi(PositioningAxis axis, double angleNi)
        {
            return ExecuteSensorCommand(new CommandPositionRelative(_Implementation, axis, angleNi, PositioningAngle.NotCorrected));
        }

        /// <summary>
        /// Move both axis by angle [gon]
        /// </summary>
        /// <param name="horizontal">horizontal angle in gon</param>
        /// <param name="vertical">vertical angle in gon</param>
        /// <returns></returns>
        public SyncObject<Response> PositionRelative(double horizontal, double vertical)
        {
            return ExecuteSensorCommand(new CommandPositionRelativeHzV(_Implementation, horizontal, vertical, PositioningAngle.Corrected));
        }
        /// <summary>
        /// Move both axis by uncorrected angle [gon]
        /// </summary>
        /// <param name="horizontalNi">horizontal angle in gon</param>
        /// <param name="verticalNi">vertical angle in gon</param>
        /// <returns></returns>
        public SyncObject<Response> PositionRelativeNi(double horizontalNi, double verticalNi)
        {
            return ExecuteSensorCommand(new CommandPositionRelativeHzV(_Implementation, horizontalNi, verticalNi, PositioningAngle.NotCorrected));
        }

        #endregion

        #region Image

        /// <summary>
        /// Set the image zoom.
        /// </summary>
        /// <param name="zoomFactor"></param>
        /// <returns></returns>
        public SyncObject<Response> SetImageZoom(ImageZoom zoomFactor)
        {
            return ExecuteSensorCommand(new CommandSetImageZoom(_Implementation, zoomFactor));
        }

        /// <summary>
        /// Set the image brightness and range.
        /// </summary>
        /// <param name="p_ImageBrightness"></param>
        /// <returns></returns>
        public SyncObject<Response> SetImageBrightness(ImageBrightness p_ImageBrightness)
        {
            return ExecuteSensorCommand(new CommandSetImageBrightness(_Implementation, p_ImageBrightness));
        }

        #endregion Image

        #endregion

        #region Internal Functions

        /// <summary>
        /// Set the response received from the sensor.
        /// </summary>
        /// <param name="p_Response"></param>
        internal void SetResponse(string p_Response)
        {
            // The cast assumes that InitInstance has already run. Before that, _Implementation
            // does not yet hold a CSensorImplementation.
            CSensorImplementation sensorImplementation = (CSensorImplementation)_Implementation;
            // The raw response text goes straight to the command interpreter, which matches it to
            // the pending command.
            sensorImplementation.CommandInterpreter.SetResponse(p_Response);
        }

        /// <summary>
        ///  Get inclination readings from sensor.
        /// </summary>
        /// <returns></returns>
        public SyncObject<Response> MeasureIncline()
        {
            return ExecuteSensorCommand(new CommandMeasureIncline(_Implementation));
        }

        /// <summary>
        /// Power off the sensor.
        /// </summary>
        /// <returns></returns>
        public SyncObject<Response> PowerOff()
        {
            return ExecuteSensorCommand(new CommandPowerOff(_Implementation));
        }

        /// <summary>
        /// Get the temperatures on the sensor
        /// </summary>
        /// <returns></returns>
        public SyncObject<Response> GetTemperatures()
        {
            return ExecuteSensorCommand(new CommandGetTemperatures(_Implementation));
        }

        /// <summary>
        /// Queued like the other status reads; the battery state arrives in the Response. Pushed
        /// battery changes come through BatteryStateChanged instead.
        /// </summary>
        public SyncObject<Response> GetBatteryState()
        {
            return ExecuteSensorCommand(new CommandGetBatteryState(_Implementation));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="p_SubsystemID">Subsystem ID string.</param>
        /// <param name="p_InstanceInfo">Instance information string.</param>
        private SensorInterface(string p_SubsystemID, string p_InstanceInfo)
            : base(p_SubsystemID, p_InstanceInfo)
        {
            // Sensor data is created in the constructor, not in InitInstance. It therefore exists
            // for the whole life of the object and is shared through both SensorData and
            // AccessibleSensorData.
            _sensorData = new SensorData();
        }

        /// <summary>
        /// Accessible instance of the sensor's generic data for the hardware layer.
        /// </summary>
        internal SensorData AccessibleSensorData { get { return _sensorData; } }

        /// <summary>
        /// Set any value of a supported type and with supported identifier on the sensor.
        /// </summary>
        /// <typeparam name="T">Any supported type.</typeparam>
        /// <param name="p_Id">Any supported Identifier.</param>
        /// <param name="p_Value">Value of any supported type.</param>
        /// <returns></returns>
        internal SyncObject<Response> SetValue<T>(EDataIdentifier p_Id, T p_Value)
        {
            // The value keeps its generic type T until the command encodes it. Only types that
            // CommandSetValue supports can be used.
            return ExecuteSensorCommand(new CommandSetValue<T>(_Implementation, p_Id, p_Value));
        }

        /// <summary>
        /// Request any value of a supported type and with supported identifier from the sensor.
        /// </summary>
        /// <param name="p_Id">Any supported Identifier.</param>
        /// <returns></returns>
        internal SyncObject<Response> GetValue(EDataIdentifier p_Id)
        {
            return ExecuteSensorCommand(new CommandGetValue(_Implementation, p_Id));
        }

        /// <summary>
        /// Get PIN status.
        /// </summary>
        /// <returns></returns>
        internal SyncObject<Response> GetPinStatus()
        {
            // The PIN action is Status, so there is no PIN to send. The -1 only fills the
            // parameter.
            return ExecuteSensorCommand(new CommandPin(_Implementation, EPinAction.Status, -1));
        }

        /// <summary>
        /// Get PIN.
        /// </summary>
        /// <returns></returns>
        internal SyncObject<Response> GetPin()
        {
            // As in GetPinStatus, the -1 is a filler; the PIN is read from the sensor, not sent.
            return ExecuteSensorCommand(new CommandPin(_Implementation, EPinAction.Get, -1));
        }

        #endregion

        #region Event handling

        public event EventReceivedHandler BatteryStateChanged;

		public event EventReceivedHandler RemoteControlKeyPressed;

        public event EventReceivedHandler InclinationPlaneChanged;

        public event EventReceivedHandler SystemMessageReceived;

        internal void NotifyBatteryStateChanged(ISensorEvent p_Event)
        {
            // The null check skips raising the event when nobody has subscribed. Handlers run on
            // the thread that calls Notify, not the caller's thread.
            if (BatteryStateChanged != null)
            {
                this.BatteryStateChanged(this, p_Event);
            }
        }

        internal void NotifyRemoteControlKeyPressed(ISensorEvent p_Event)
        {
            // Raised only when at least one handler is attached. A handler that throws propagates
            // back into the caller of this method.
            if (RemoteControlKeyPressed != null)
            {
                this.RemoteControlKeyPressed(this, p_Event);
            }
        }

        internal void NotifyInclinationPlaneChanged(ISensorEvent p_Event)
        {
            // Same pattern as the other notifications: the event is raised synchronously on the
            // notifying thread.
            if (InclinationPlaneChanged != null)
            {
                this.InclinationPlaneChanged(this, p_Event);
            }
        }

        internal void NotifySystemMessageReceived(ISensorEvent p_Event)
        {
            // Same null-checked, synchronous raise used for system messages.
            if (SystemMessageReceived != null)
            {
                this.SystemMessageReceived(this, p_Event);
            }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Every public sensor call funnels through here. The sync object is taken from the command
        /// before the command is queued, so the caller already holds the handle when a worker
        /// thread starts on the command. The caller waits on or polls that handle, because this
        /// method returns at once without running anything. All commands use the normal queue, so
        /// they run in the order they were added.
        /// </summary>
        private SyncObject<Response> ExecuteSensorCommand(CCommandSensor command)
        {
            // Fetch the handle first. Once AddCommand returns, the command belongs to the queue
            // and may already be running or finished.
            SyncObject<Response> syncObject = command.GetResultSyncObject();
            // Only queues the command; nothing here blocks. Any error from the sensor comes back
            // in the Response held by the returned sync object, not as an exception from this
            // method.
            _Implementation.AddCommand(command, EAsyncCallQueue.QueueNormal);

            return syncObject;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Generic data of the sensor.
        /// </summary>
        public ISensorData SensorData { get { return _sensorData; } }

        /// <summary>
        /// Live image of the sensor.
        /// </summary>
        public ILiveImage LiveImage { get { return _liveImage; } }

        /// <summary>
        /// This is readonly and set only in the constructor, so callers can keep the reference
        /// across Init and Exit.
        /// </summary>
        private readonly SensorData _sensorData;
        private LiveImage _liveImage;

        #endregion
    }
}
