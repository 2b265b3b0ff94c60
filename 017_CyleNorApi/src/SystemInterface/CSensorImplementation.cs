/*
 * Implements a sensor subsystem. It owns the connector, the command and event interpreters, an
 * optional UDP live-image sender, a periodic data monitor and a work-item queue that delivers
 * notifications to the sensor interface. Events from the event interpreter become async commands
 * through AddCommand, or for remote-control keys are queued straight to the notification queue.
 * The update helpers write into the interface's sensor data and, for some changes, stamp the
 * current sensor state onto an event and queue its notification. InitInstance must run before any
 * other member, because it creates the connector, interpreters and queue that the other methods
 * dereference; ExitInstance releases them and nulls them again.
 */
using System;

using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.Communication;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.Configuration;
using CyleNor.Api.Logging;
using CyleNor.Api.GeoMath;

namespace CyleNor.Api.SystemInterface
{
   /// <summary>
   /// Sensor-specific subsystem implementation; the data it updates lives on the SensorInterface
   /// returned by GetInterface, not in this class.
   /// </summary>
   internal class CSensorImplementation : SubsystemImplementation
   {
      /// <summary>
      /// Static, so every instance writes to the same "SystemInterface" logger.
      /// </summary>
      private static readonly ILog _Logger = LogManager.GetLogger("SystemInterface");
      private CConnector _Connector;
      private string _CommandChannel;
      private string _EventChannel;
      private CCommandInterpreter _CommandInterpreter;
      private CEventInterpreter _EventInterpreter;
      private CUdpSender _UdpClient;
      /// <summary>
      /// Live-image period in milliseconds; it is read only when StartUdpClient creates the sender,
      /// so a change after that does not reach a running sender.
      /// </summary>
      private int _ImagePeriodMs;
      /// <summary>
      /// Serial queue that runs the OnExecute* notification callbacks; it exists only between
      /// InitInstance and ExitInstance.
      /// </summary>
      private IWorkItemQueue _EventQueue;
      /// <summary>
      /// Null whenever data monitoring is not running; StartDataMonitoring and StopDataMonitoring
      /// use the null check as their guard.
      /// </summary>
      private SensorDataMonitor _DataMonitor;

      /// <summary>
      /// Latched error code, kept until GetLastError reads and resets it.
      /// </summary>
      private int _LastError;

      #region public accessors
      public CConnector Connector
      {
         get
         {
            return _Connector;
         }
      }

      public ILog Logger
      {
         get
         {
            return _Logger;
         }
      }

      internal CCommandInterpreter CommandInterpreter
      {
         get
         {
            return _CommandInterpreter;
         }
      }

      internal CEventInterpreter EventInterpreter
      {
         get
         {
            return _EventInterpreter;
         }
      }

      public string CommandChannel
      {
         get
         {
            return _CommandChannel;
         }
         set
         {
            _CommandChannel = value;
         }
      }

      public string EventChannel
      {
         get
         {
            return _EventChannel;
         }
         set
         {
            _EventChannel = value;
         }
      }

      public int ImagePeriod
      {
         get
         {
            return _ImagePeriodMs;
         }
         set
         {
            _ImagePeriodMs = value;
         }
      }

      /// <summary>
      /// Read from SystemSettings on every access rather than cached.
      /// </summary>
      public int TcpTimeout
      {
         get
         {
            return SystemSettings.TcpTimeout;
         }
      }

      public bool SensorInitEnabled
      {
         get
         {
            return SystemSettings.SensorInitEnabled;
         }
      }
      #endregion public accessors

      #region contruction/destruction
      public CSensorImplementation(Subsystem p_Interface)
         : base(p_Interface)
      {
      }

      /// <summary>
      /// Channel names derive from the peer ID: a PeerID of "S1" yields "S1.CommandChannel" and
      /// "S1.EventChannel". The connector must exist before both interpreters because each receives
      /// it. The handler is attached and the inherited state machine engine field is set before
      /// base.InitInstance runs. The command interpreter is given no command factory.
      /// </summary>
      public override
      void InitInstance()
      {
         _CommandChannel = SystemSettings.PeerID + ".CommandChannel";
         _EventChannel   = SystemSettings.PeerID + ".EventChannel";
         _Connector = new CConnector();
         _CommandInterpreter = new CCommandInterpreter(this.Logger, this.CommandChannel, _Connector, (ICommandFactory) null);
         _EventInterpreter = new CEventInterpreter(_Connector, this.Logger);
         _EventInterpreter.EventReceived += OnEventReceived;
         _StateMachineEngine = new CSensorStateMachineEngine(this);
         _UdpClient = null;
         // Exceptions thrown by queued notification callbacks are routed to OnEventExecutionError,
         // which only logs them.
         _EventQueue = new WorkItemQueue("Sensor.Implementation", OnEventExecutionError, Logger);
         base.InitInstance();
         Logger.Debug("created " + GetContextID());
      }

      /// <summary>
      /// Teardown runs in dependency order: the data monitor stops first, then the notification
      /// queue shuts down, the event handler is detached and the UDP sender stops. After that the
      /// image mode is reset to LiveImageDisabled, and the connector is disposed just before base
      /// cleanup. Once this method returns, members that use _Connector or _EventQueue throw
      /// NullReferenceException.
      /// </summary>
      public override
      void ExitInstance()
      {
         StopDataMonitoring();
         _EventQueue.Shutdown();
         _EventQueue = null;
         _CommandChannel = string.Empty;
         _EventChannel = string.Empty;
         _EventInterpreter.EventReceived -= OnEventReceived;
         _EventInterpreter = null;
         _CommandInterpreter = null;
         StopUdpClient();
         UpdateImageMode(ImageMode.LiveImageDisabled);
         _Connector.Dispose();
         _Connector = null;
         base.ExitInstance();
         Logger.Debug("deleted " + GetContextID());
      }
      #endregion construction/destruction

      #region public operations
      /// <summary>
      /// Does nothing while a sender already exists. The sensor IP comes from the
      /// ConnectCommandChannel action, and the port and timeout come from settings. The frames go
      /// to the interface's LiveImage. An unexpected end of the sender is routed to
      /// OnUnexpectedTerminate.
      /// </summary>
      public void StartUdpClient()
      {
         if (_UdpClient == null)
         {
            SensorInterface iface = (SensorInterface) GetInterface();
            CActionConnectCommandChannel connectCommandChannel = (CActionConnectCommandChannel) GetAction((uint) SensorActionID.ConnectCommandChannel);
            int sensorUdpPort = SystemSettings.UdpCmdPort;
            int udpTimeout = SystemSettings.UdpTimeout;
            _UdpClient = new CUdpSender(GetContextID() + ".UdpSender", _Logger, iface.LiveImage,
                                                      connectCommandChannel.SensorIp, sensorUdpPort,
                                                      ImagePeriod, udpTimeout);
            _UdpClient.UnexpectedTerminate += OnUnexpectedTerminate;
            _UdpClient.Start();
         }
      }

      /// <summary>
      /// A failure in Terminate is logged and not rethrown. The finally block detaches the handler
      /// and clears the field in every case, so IsUdpClientRunning returns false afterwards.
      /// </summary>
      public void StopUdpClient()
      {
         if (_UdpClient != null)
         {
            try
            {
               _UdpClient.Terminate();
            }
            catch (Exception e)
            {
               Logger.Error("error when stopping live image UDP client!", e);
            }
            finally
            {
               _UdpClient.UnexpectedTerminate -= OnUnexpectedTerminate;
               _UdpClient = null;
            }
         }
      }

      /// <summary>
      /// Stores the command's client sync object on the state machine engine, replacing any object
      /// retained earlier.
      /// </summary>
      internal void RetainLevelChangedSyncObj(CCommandSensor p_Command)
      {
         CSensorStateMachineEngine engine = (CSensorStateMachineEngine) GetStateMachineEngine();
         engine.LevelChangedSyncObj = p_Command.GetClientSyncObj();
      }

      /// <summary>
      /// Same as RetainLevelChangedSyncObj, but stores the object in the engine's calibration slot.
      /// </summary>
      internal void RetainCalibrationSyncObj(CCommandSensor p_Command)
      {
         CSensorStateMachineEngine engine = (CSensorStateMachineEngine) GetStateMachineEngine();
         engine.CalibrationSyncObj = p_Command.GetClientSyncObj();
      }

      /// <summary>
      /// Picks the engine slot by axis. An axis value outside the three cases leaves every slot
      /// unchanged.
      /// </summary>
      internal void RetainStopSyncObj(PositioningAxis p_Axis, CommandPositionStop p_Command)
      {
         CSensorStateMachineEngine engine = (CSensorStateMachineEngine) _StateMachineEngine;
         SyncObject syncObj = p_Command.GetClientSyncObj();

         switch (p_Axis)
         {
         case PositioningAxis.Horizontal:
            engine.StopHSyncObj = syncObj;
            break;
         case PositioningAxis.Vertical:
            engine.StopVSyncObj = syncObj;
            break;
         case PositioningAxis.Both:
            engine.StopBSyncObj = syncObj;
            break;
         }
      }

      /// <summary>
      /// Reports only whether a sender object is held. After an unexpected termination it stays
      /// true until StopUdpClient clears the field.
      /// </summary>
      internal bool IsUdpClientRunning()
      {
         return null != _UdpClient;
      }

      /// <summary>
      /// True if at least one of the two axes is in the given state.
      /// </summary>
      internal bool IsAxisInState(AxisState p_State)
      {
         SensorInterface iface = (SensorInterface) GetInterface();
         return    iface.SensorData.AxisData(PositioningAxis.Horizontal).State == p_State
                || iface.SensorData.AxisData(PositioningAxis.Vertical).State   == p_State;
      }

      /// <summary>
      /// For Both, both axes must match. For any other axis value outside the switch, the result
      /// stays false.
      /// </summary>
      internal bool IsAxisInState(PositioningAxis p_Axis, AxisState p_State)
      {
         SensorInterface iface = (SensorInterface) GetInterface();
         bool inState = false;
         
         switch (p_Axis)
         {
         case PositioningAxis.Both:
            inState = (    iface.SensorData.AxisData(PositioningAxis.Horizontal).State == p_State
                        && iface.SensorData.AxisData(PositioningAxis.Vertical).State   == p_State);
            break;
         case PositioningAxis.Horizontal:
         case PositioningAxis.Vertical:
            inState = iface.SensorData.AxisData(p_Axis).State == p_State;
            break;
         }
         return inState;
      }

      /// <summary>
      /// Returns 0, 1 or 2. For example, with horizontal Moving and vertical Stopped, asking for
      /// Moving returns 1.
      /// </summary>
      internal int GetAxesInState(AxisState p_State)
      {
         SensorInterface iface = (SensorInterface) GetInterface();
         int count = 0;

         if (iface.SensorData.AxisData(PositioningAxis.Horizontal).State == p_State)
         {
            count++;
         }
         if (iface.SensorData.AxisData(PositioningAxis.Vertical).State == p_State)
         {
            count++;
         }
         return count;
      }

      /// <summary>
      /// The IsMonitoring guard stops the handler from being attached twice. Attaching it before
      /// MonitorConnections means a closure seen as soon as monitoring begins is still reported.
      /// </summary>
      internal void StartChannelMonitoring()
      {
         if (!_Connector.IsMonitoring)
         {
            _Connector.ConnectionClosed += OnConnectionClosed;
            _Connector.MonitorConnections();
         }
      }

      /// <summary>
      /// Stops monitoring before detaching the handler, so no closure notification arrives without
      /// a listener.
      /// </summary>
      internal void StopChannelMonitoring()
      {
         if (_Connector.IsMonitoring)
         {
            _Connector.UnmonitorConnections();
            _Connector.ConnectionClosed -= OnConnectionClosed;
         }
      }

      /// <summary>
      /// A negative interval from settings disables monitoring, while zero is accepted. Repeated
      /// calls while a monitor runs do nothing.
      /// </summary>
      internal void StartDataMonitoring()
      {
         if (_DataMonitor == null)
         {
            int dataInterval = SystemSettings.GetDataInterval;
            if (dataInterval >= 0)
            {
               _DataMonitor = new SensorDataMonitor(GetContextID() + ".DataMonitor", this, dataInterval);
               _DataMonitor.Start();
            }
         }
      }

      internal void StopDataMonitoring()
      {
         if (_DataMonitor != null)
         {
            _DataMonitor.Terminate();
            _DataMonitor = null;
         }
      }
      #endregion public operations

      #region data update helpers
      /// <summary>
      /// Copies the horizontal and vertical angles and Ni angles into the axis data. The level mode
      /// is then derived from the compensator state.
      /// </summary>
      internal void UpdateAngles(SensorDirection p_Direction)
      {
         SensorInterface iface = (SensorInterface) GetInterface();
         iface.AccessibleSensorData.AccessibleAxisData(PositioningAxis.Horizontal).Angle    = p_Direction.Hz;
         iface.AccessibleSensorData.AccessibleAxisData(PositioningAxis.Horizontal).NiAngle  = p_Direction.NiHz;
         iface.AccessibleSensorData.AccessibleAxisData(PositioningAxis.Vertical).Angle      = p_Direction.V;
         iface.AccessibleSensorData.AccessibleAxisData(PositioningAxis.Vertical).NiAngle    = p_Direction.NiV;

         InclinationPlaneState icmpState = (InclinationPlaneState) p_Direction.CompensatorState;
         // Every compensator state other than Disabled counts as level mode Enabled.
         if (icmpState == InclinationPlaneState.Disabled)
         {
            UpdateLevelMode(LevelMode.Disabled);
         }
         else
         {
            UpdateLevelMode(LevelMode.Enabled);
         }
      }

      internal void UpdateImageMode(ImageMode p_ImageMode)
      {
         SensorInterface iface = (SensorInterface) GetInterface();
         iface.AccessibleSensorData.ImageMode = p_ImageMode;
      }

      internal void UpdateLevelMode(LevelMode p_LevelMode)
      {
         SensorInterface iface = (SensorInterface) GetInterface();
         iface.AccessibleSensorData.LevelMode = p_LevelMode;
      }

      internal void UpdateTiltSensitivityMode(TiltSensorMode p_SensitivityMode)
      {
         SensorInterface iface = (SensorInterface) GetInterface();
         iface.AccessibleSensorData.LevelSensitivity = p_SensitivityMode;
      }

      internal void UpdateLaserMode(LaserMode p_LaserMode)
      {
         SensorInterface iface = (SensorInterface) GetInterface();
         iface.AccessibleSensorData.LaserMode = p_LaserMode;
      }

      internal void UpdateSerialNumber(int p_SerialNumber)
      {
         SensorInterface iface = (SensorInterface) GetInterface();
         iface.AccessibleSensorData.SerialNumber = p_SerialNumber;
      }

      internal void UpdatePinStatus(int p_Status)
      {
         SensorInterface iface = (SensorInterface) GetInterface();
         iface.AccessibleSensorData.PinState = p_Status;
      }

      /// <summary>
      /// MessageSet selects between setting and clearing the flag, and any message type other than
      /// Error is treated as a warning. The current sensor state is stamped on the event before its
      /// notification is queued.
      /// </summary>
      internal void UpdateSystemMessage(SensorEventSystemMessage p_Event)
      {
         SensorInterface iface = (SensorInterface) GetInterface();
         if (p_Event.MessageSet)
         {
            if (p_Event.MessageType == ESystemMessage.Error)
               iface.AccessibleSensorData.Set(p_Event.GetSystemError());
            else
               iface.AccessibleSensorData.Set(p_Event.GetSystemWarning());
         }
         else
         {
            if (p_Event.MessageType == ESystemMessage.Error)
               iface.AccessibleSensorData.Clear(p_Event.GetSystemError());
            else
               iface.AccessibleSensorData.Clear(p_Event.GetSystemWarning());
         }
         p_Event.CurrentState = iface.SensorData.State;
         _EventQueue.QueueWorkItem("SystemMessageReceived", OnExecuteSystemMessageEvent, p_Event);
      }

      /// <summary>
      /// Stores the whole warning mask, then queues one warning event per set bit. For example,
      /// 0x0005 raises events for indexes 0 and 2. Bits that are clear produce no clear events.
      /// </summary>
      internal void UpdateSystemWarnings(ushort p_Warnings)
      {
         SensorInterface iface = (SensorInterface) GetInterface();
         iface.AccessibleSensorData.SetWarnings(p_Warnings);

         for (int index = 0 ; index < 16 ; ++index)
         {
            // Shifting by 0 through 15 covers exactly the 16 bits of a ushort.
            ushort mask = (ushort) (1 << index);
            if ((mask & p_Warnings) == mask)
            {
               SensorEventSystemMessage eventWarning = new SensorEventSystemMessage(ESystemMessage.Warning, index, true, iface.SensorData.State);
               _EventQueue.QueueWorkItem("SystemMessageReceived", OnExecuteSystemMessageEvent, eventWarning);
            }
         }
      }
      
      /// <summary>
      /// Stores the new plane state and stamps the sensor state on the event before queuing its
      /// notification.
      /// </summary>
      internal void UpdateInclinationPlaneState(SensorEventInclinationPlaneChanged p_Event)
      {
         SensorInterface iface = (SensorInterface) GetInterface();
         iface.AccessibleSensorData.InclinationPlaneState = p_Event.State;
         p_Event.CurrentState = iface.SensorData.State;
         _EventQueue.QueueWorkItem("InclinationLevelChanged", OnExecuteInclinationPlaneChangedEvent, p_Event);
      }

      /// <summary>
      /// A null event only stores the battery state; no notification is queued.
      /// </summary>
      internal void UpdateBatteryState(SensorBatteryState p_SensorBatteryState, SensorEventBatteryStateChanged p_Event)
      {
         SensorInterface iface = (SensorInterface) GetInterface();
         iface.AccessibleSensorData.BatteryState = p_SensorBatteryState;
         if (p_Event != null)
         {
            p_Event.CurrentState = iface.SensorData.State;
            _EventQueue.QueueWorkItem("BatteryStateChanged", OnExecuteBatteryStateChangedEvent, p_Event);
         }
      }

      /// <summary>
      /// Both writes the same state to both axes, and any other axis value outside the switch
      /// changes nothing. The debug line is logged in every case.
      /// </summary>
      internal void UpdateAxisState(PositioningAxis p_Axis, AxisState p_State)
      {
         SensorInterface iface = (SensorInterface) GetInterface();
         _Logger.Debug(string.Format("set state of {0} axis to {1}", p_Axis.ToString(), p_State.ToString()));
         switch (p_Axis)
         {
         case PositioningAxis.Horizontal:
         case PositioningAxis.Vertical:
            iface.AccessibleSensorData.AccessibleAxisData(p_Axis).State = p_State;
            break;
         case PositioningAxis.Both:
            iface.AccessibleSensorData.AccessibleAxisData(PositioningAxis.Horizontal).State = p_State;
            iface.AccessibleSensorData.AccessibleAxisData(PositioningAxis.Vertical).State   = p_State;
            break;
         }
      }

      /// <summary>
      /// Same axis dispatch as UpdateAxisState, applied to velocity.
      /// </summary>
      internal void UpdateAxisVelocity(PositioningAxis p_Axis, int p_Velocity)
      {
         SensorInterface iface = (SensorInterface) GetInterface();
         _Logger.Debug(string.Format("set velocity of {0} axis to {1}", p_Axis.ToString(), p_Velocity));
         switch (p_Axis)
         {
         case PositioningAxis.Horizontal:
         case PositioningAxis.Vertical:
            iface.AccessibleSensorData.AccessibleAxisData(p_Axis).Velocity = p_Velocity;
            break;
         case PositioningAxis.Both:
            iface.AccessibleSensorData.AccessibleAxisData(PositioningAxis.Horizontal).Velocity = p_Velocity;
            iface.AccessibleSensorData.AccessibleAxisData(PositioningAxis.Vertical).Velocity   = p_Velocity;
            break;         
         }
      }

      /// <summary>
      /// Same axis dispatch as UpdateAxisState, applied to direction.
      /// </summary>
      internal void UpdateAxisDirection(PositioningAxis p_Axis, PositioningDirection p_Direction)
      {
         SensorInterface iface = (SensorInterface) GetInterface();
         _Logger.Debug(string.Format("set direction of {0} axis to {1}", p_Axis.ToString(), p_Direction));
         switch (p_Axis)
         {
         case PositioningAxis.Horizontal:
         case PositioningAxis.Vertical:
            iface.AccessibleSensorData.AccessibleAxisData(p_Axis).Direction = p_Direction;
            break;
         case PositioningAxis.Both:
            iface.AccessibleSensorData.AccessibleAxisData(PositioningAxis.Horizontal).Direction = p_Direction;
            iface.AccessibleSensorData.AccessibleAxisData(PositioningAxis.Vertical).Direction   = p_Direction;
            break;
         }
      }
      #endregion data update helpers

      #region event handling/dispatching
      /// <summary>
      /// Returns true whenever dispatch does not throw, including for null or unhandled events,
      /// which are only logged. On an exception it queues a cleanup-stop command that carries the
      /// exception, and returns false.
      /// </summary>
      private bool OnEventReceived(CEventInterpreter p_Sender, ISensorEvent p_Event)
      {
         bool processed = false;
         try
         {
            _ExecuteEvent(p_Event);
            processed = true;
         }
         catch (Exception e)
         {
            _Logger.Error("error in OnEventReceived callback!", e);
            AddCommand(new CCommandCleanupStop(this, e), EAsyncCallQueue.QueueNormal);
         }
         return processed;
      }

      /// <summary>
      /// Always returns false. A closed connection is turned into a device-connection-lost command,
      /// and if queuing that command throws, a cleanup-stop command is queued instead.
      /// </summary>
      private bool OnConnectionClosed(IConnectionManager p_ConnectionManager, string p_Connection)
      {
         try
         {
            _Logger.Warn("connection " + p_Connection + " has been closed!");
            AddCommand(new CCommandDeviceConnectionLost(this), EAsyncCallQueue.QueueNormal);
         }
         catch (Exception e)
         {
            _Logger.Error("error in OnConnectionClosed callback!", e);
            AddCommand(new CCommandCleanupStop(this, e), EAsyncCallQueue.QueueNormal);
         }
         return false;
      }

      /// <summary>
      /// Queues a cleanup stop but leaves _UdpClient set; clearing it is left to StopUdpClient.
      /// </summary>
      private void OnUnexpectedTerminate(CUdpSender p_Sender, Exception p_Exception)
      {
         _Logger.Warn("UDP live image client terminated unexpectedly!", p_Exception);
         AddCommand(new CCommandCleanupStop(this, p_Exception), EAsyncCallQueue.QueueNormal);
      }

      /// <summary>
      /// Most event types become async commands on the normal queue. Remote-control key presses
      /// skip the command path and go straight to the notification queue. Unknown types are logged
      /// and dropped.
      /// </summary>
      private void _ExecuteEvent(ISensorEvent p_Event)
      {
         if (p_Event != null)
         {
            _Logger.Debug(string.Format("passing event: {0} to async interface of {1} subsystem",
                                        p_Event.EventType.ToString(),
                                        GetContextID()));

            switch (p_Event.EventType)
            {
            case EEvent.MotorStopped:
               AddCommand(new CCommandMotorStopped(this, (SensorEventMotorStopped) p_Event), EAsyncCallQueue.QueueNormal);
               break;
            case EEvent.BatteryStateChanged:
               AddCommand(new CCommandBatteryStateChanged(this, (SensorEventBatteryStateChanged) p_Event), EAsyncCallQueue.QueueNormal);
               break;
            case EEvent.RemoteControlKeyPressed:
               _EventQueue.QueueWorkItem("RemoteControlKeyPressed", OnExecuteRemoteControlKeyPressedEvent, p_Event);
               break;
            case EEvent.InclinationPlaneChanged:
               AddCommand(new CCommandInclinationPlaneChanged(this, (SensorEventInclinationPlaneChanged) p_Event), EAsyncCallQueue.QueueNormal);
               break;
            case EEvent.Calibration:
               AddCommand(new CCommandCalibrationFinished(this, (SensorEventCalibration) p_Event), EAsyncCallQueue.QueueNormal);
               break;
            case EEvent.SystemMessage:
               AddCommand(new CCommandSystemMessageReceived(this, (SensorEventSystemMessage) p_Event), EAsyncCallQueue.QueueNormal);
               break;
            default:
               _Logger.Warn(string.Format("unprocessed event: {0}", p_Event.EventType.ToString()));
               break;
            }
         }
         else
         {
            _Logger.Warn("trying to process NULL event!");
         }
      }

      /// <summary>
      /// Runs on the notification queue; it casts the queued object back to an event and forwards
      /// it to the interface.
      /// </summary>
      private void OnExecuteBatteryStateChangedEvent(object p_Event)
      {
         ISensorEvent   e     = (ISensorEvent) p_Event;
         SensorInterface iface = (SensorInterface) GetInterface();

         iface.NotifyBatteryStateChanged(e);
      }

      /// <summary>
      /// Runs on the notification queue and forwards a key press to the interface.
      /// </summary>
      private void OnExecuteRemoteControlKeyPressedEvent(object p_Event)
      {
         ISensorEvent   e     = (ISensorEvent) p_Event;
         SensorInterface iface = (SensorInterface) GetInterface();

         iface.NotifyRemoteControlKeyPressed(e);
      }

      /// <summary>
      /// Runs on the notification queue and forwards a plane change to the interface.
      /// </summary>
      private void OnExecuteInclinationPlaneChangedEvent(object p_Event)
      {
         ISensorEvent   e     = (ISensorEvent) p_Event;
         SensorInterface iface = (SensorInterface) GetInterface();

         iface.NotifyInclinationPlaneChanged(e);
      }

      /// <summary>
      /// Runs on the notification queue. It serves both UpdateSystemMessage and every per-bit event
      /// from UpdateSystemWarnings.
      /// </summary>
      private void OnExecuteSystemMessageEvent(object p_Event)
      {
         ISensorEvent   e     = (ISensorEvent) p_Event;
         SensorInterface iface = (SensorInterface) GetInterface();

         iface.NotifySystemMessageReceived(e);
      }

      /// <summary>
      /// Error callback for the notification queue; it logs the failed work item's name and does
      /// not rethrow.
      /// </summary>
      private void OnEventExecutionError(string p_Name, Exception p_Exception)
      {
         _Logger.Error("failed to execute event " + p_Name, p_Exception);
      }
      #endregion event handling/dispatching

      #region error helpers
      /// <summary>
      /// NoError is ignored, so a later success never overwrites an error that has not yet been
      /// read.
      /// </summary>
      internal void SaveLastError(int p_Error)
      {
         if (p_Error != (int) EReturnValue.NoError)
         {
            _LastError = p_Error;
         }
      }

      /// <summary>
      /// Read-and-reset. For example, after SaveLastError(5) and then SaveLastError(NoError), the
      /// first call returns 5 and the next returns NoError.
      /// </summary>
      internal int GetLastError()
      {
         int lastError = _LastError;
         _LastError = (int) EReturnValue.NoError;
         return lastError;
      }
      #endregion error helpers
   }
}
