/*
 * Base for states that run a command against a connected sensor, reported to clients as Busy. Most
 * requests fill the matching shared action taken from the context and change to the state that
 * executes it, so the action object carries the parameters between the two states. A lost device
 * or a failed initialize tears down the live image and monitoring services and schedules the
 * command-channel shutdown, while a failed stop only falls back to CStateInitialized. System
 * messages reroute to the off-level or level-status states, based on the flags stored by
 * UpdateSystemMessage.
 */
using System;

using CyleNor.Api.HardwareInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;

namespace CyleNor.Api.SystemInterface
{
	/// @cond
	/// <summary>
	/// Defines the CStateProcessing type.
	/// </summary>
	internal abstract class CStateProcessing : CStateSensor
	{
		/// <summary>
		/// Logs the engine's current state, then runs the same teardown as a failed initialize.
		/// </summary>
		internal override void DeviceConnectionLost(StateMachineContext p_Context)
		{
			CSensorImplementation sensor = (CSensorImplementation)p_Context;
			sensor.Logger.Warn(string.Format("handling DeviceConnectionLost in state {0} due to error", p_Context.GetStateMachineEngine().GetCurrentState()));
			_DoDisconnect(p_Context);
		}

		internal override void CleanupInitialize(StateMachineContext p_Context, Exception p_ExceptionContext)
		{
			CSensorImplementation sensor = (CSensorImplementation)p_Context;
			sensor.Logger.Warn(string.Format("handling CleanupInitialize in state {0} due to error", p_Context.GetStateMachineEngine().GetCurrentState()), p_ExceptionContext);
			_DoDisconnect(p_Context);
		}

		/// <summary>
		/// Unlike the other cleanup paths, this one keeps the channels and image services running
		/// and only returns to CStateInitialized.
		/// </summary>
		public override void CleanupStop(StateMachineContext p_Context, Exception p_ExceptionContext)
		{
			CSensorImplementation sensor = (CSensorImplementation)p_Context;
			sensor.Logger.Warn(string.Format("handling CleanupStop in state {0} due to error", p_Context.GetStateMachineEngine().GetCurrentState()), p_ExceptionContext);
			p_Context.ChangeState(CStateInitialized.Instance);
		}

		public override void GetBatteryState(StateMachineContext p_Context)
		{
			p_Context.ChangeState(CStateGettingBatteryState.Instance, p_Context.GetAction((uint)EActionIdentifier.ACT_GetBatteryState));
		}

		public override void GetValue(StateMachineContext p_Context, CyleNor.Api.HardwareInterface.EDataIdentifier p_Id)
		{
			// The get-value action is reused from the context, so its ID is overwritten on every
			// request.
			CActionGetValue action = (CActionGetValue)p_Context.GetAction((uint)EActionIdentifier.ACT_GetValue);
			action.ID = p_Id;

			p_Context.ChangeState(CStateGettingValue.Instance, action);
		}

		/// <summary>
		/// The timer is stopped before switching, so ProcessTimer, which raises a cleanup when no
		/// EvPos event arrives, cannot fire while CStateStopping runs. Returns false.
		/// </summary>
		public override bool PositionStop(StateMachineContext p_Context, CyleNor.Api.HardwareInterface.PositioningAxis p_Axis)
		{
			CSensorImplementation sensor = (CSensorImplementation)p_Context;
			sensor.StopTimer();

			CActionPositionStop action = (CActionPositionStop)p_Context.GetAction((uint)EActionIdentifier.ACT_PositionStop);
			action.Axis = p_Axis;

			p_Context.ChangeState(CStateStopping.Instance, action);

			return false;
		}

		/// <summary>
		/// Runs when no EvPos event arrived within TimerInterval milliseconds. The timer is stopped
		/// so it does not fire again, and ExceptionCleanupStop is thrown for the engine to handle.
		/// </summary>
		internal override void ProcessTimer(StateMachineContext p_Context)
		{
			CSensorImplementation sensor = (CSensorImplementation)p_Context;
			sensor.Logger.Error(string.Format("no EvPos event received in {0}ms", sensor.TimerInterval));
			sensor.StopTimer();

			throw new ExceptionCleanupStop();
		}

		public override void BatteryStateChanged(StateMachineContext p_Context, SensorEventBatteryStateChanged p_Event)
		{
			// Unlike GetBatteryState, this passes the triggering event to the battery state as an
			// extra parameter.
			p_Context.ChangeState(CStateGettingBatteryState.Instance, p_Context.GetAction((uint)EActionIdentifier.ACT_GetBatteryState), p_Event);
		}

		/// <summary>
		/// Stores the new plane state, answers the pending command with a LevelMode response that
		/// carries the event's error code, re-enters this state, and returns true.
		/// </summary>
		public override bool InclinationLevelChanged(StateMachineContext p_Context, SensorEventInclinationPlaneChanged p_Event)
		{
			CSensorImplementation sensor = (CSensorImplementation)p_Context;
			CCommandSensor command = (CCommandSensor)p_Context.GetCurrentCommandContext();

			sensor.UpdateInclinationPlaneState(p_Event);

			command.AssembleResult(new Response(ECommand.LevelMode, p_Event.ErrorCode));

			p_Context.ChangeState(this);

			return true;
		}

		/// <summary>
		/// The message is stored first, and the decision then reads the stored flags, not the
		/// event. OffLevel is checked before LevelSensorInitializing, so with both set the machine
		/// goes to CStateOffLevel. Any other message is logged and the current state is re-entered.
		/// Always returns false.
		/// </summary>
		public override bool SystemMessage(StateMachineContext p_Context, SensorEventSystemMessage p_Event)
		{	
			CSensorImplementation sensorImpl = (CSensorImplementation)p_Context;
			SensorInterface sensorInterface = (SensorInterface)sensorImpl.GetInterface();

			sensorImpl.UpdateSystemMessage(p_Event);

			if (sensorInterface.SensorData.IsSet(ESystemWarning.OffLevel))
			{
				p_Context.ChangeState(CStateOffLevel.Instance);
			}
			else if (sensorInterface.SensorData.IsSet(ESystemWarning.LevelSensorInitializing))
			{
				p_Context.ChangeState(CStateGettingLevelStatus.Instance);
			}
			else
			{
				sensorImpl.Logger.Warn(string.Format("system event (state={0} type={1} bit={2}) received in state {3}", p_Event.MessageSet.ToString(), p_Event.MessageType.ToString(), p_Event.BitNumber, sensorImpl.GetCurrentState()));
				p_Context.ChangeState(this);
			}

			return false;
		}

		public override bool SetLevelMode(StateMachineContext p_Context, CyleNor.Api.HardwareInterface.LevelMode p_LevelMode)
		{
			return _SetLevelMode(p_Context, p_LevelMode);
		}

		public override void SetLaserMode(StateMachineContext p_Context, CyleNor.Api.HardwareInterface.LaserMode p_LaserMode)
		{
			_SetLaserMode(p_Context, p_LaserMode);
		}

		public override void SetImageMode(StateMachineContext p_Context, CyleNor.Api.HardwareInterface.ImageMode p_ImageMode)
		{
			_SetImageMode(p_Context, p_ImageMode);
		}

		internal override State SaveHistory(StateMachineContext context)
		{
			return this;
		}

		public override SensorState GetExternalState()
		{
			return SensorState.Busy;
		}

		/// <summary>
		/// Services are stopped in order: data monitoring, then the UDP live image client, then the
		/// image mode is set to disabled, then channel monitoring. An exception in any step skips
		/// the rest and is logged, and the finally block still schedules
		/// CStateDisconnectingCommandChannel with the shutdown action.
		/// </summary>
		private void _DoDisconnect(StateMachineContext p_Context)
		{
			CSensorImplementation sensor = (CSensorImplementation)p_Context;

			try
			{
				//stop data monitoring
				sensor.StopDataMonitoring();			

				//stop live image services
				sensor.StopUdpClient();
				sensor.UpdateImageMode(ImageMode.LiveImageDisabled);
				sensor.StopChannelMonitoring();
			}
			catch (Exception error)
			{
				sensor.Logger.Error("error while shutting down subsystem services!", error);
			}
			finally
			{
				//schedule disconnection of command channel
				p_Context.ChangeState(CStateDisconnectingCommandChannel.Instance, p_Context.GetAction((uint)EActionIdentifier.ACT_ShutDown));
			}
		}

		/// <summary>
		/// Hands the requested laser mode to CStateSettingLaserMode without comparing it with the
		/// current mode.
		/// </summary>
		protected void _SetLaserMode(StateMachineContext p_Context, CyleNor.Api.HardwareInterface.LaserMode p_LaserMode)
		{
			CActionSetLaserMode action = (CActionSetLaserMode)p_Context.GetAction((uint)EActionIdentifier.ACT_SetLaserMode);
			action.LaserMode = p_LaserMode;

			p_Context.ChangeState(CStateSettingLaserMode.Instance, action);
		}

		/// <summary>
		/// If the stored level mode already equals the request, nothing is sent to the sensor: the
		/// command gets a LevelMode response with error code 0, the state is re-entered, and true
		/// is returned. Otherwise CStateSettingLevelMode takes over, and the result is true only
		/// for Suspend or Resume. For example, requesting Resume while the mode differs returns
		/// true, and any other change returns false.
		/// </summary>
		protected bool _SetLevelMode(StateMachineContext p_Context, CyleNor.Api.HardwareInterface.LevelMode p_LevelMode)
		{
			CSensorImplementation sensor = (CSensorImplementation)p_Context;
			SensorInterface sensorInterface = (SensorInterface)sensor.GetInterface();

			bool synchronous;
			if (sensorInterface.SensorData.LevelMode == p_LevelMode) //if decvice is already e.g. suspended
			{
				CCommandSensor command = (CCommandSensor)p_Context.GetCurrentCommandContext();
				
				synchronous = true;

				command.AssembleResult(new Response(ECommand.LevelMode, 0));
				
				p_Context.ChangeState(this);
			}
			else
			{
				CActionSetLevelMode action = (CActionSetLevelMode)p_Context.GetAction((uint)EActionIdentifier.ACT_SetLevelMode);
				
				synchronous = p_LevelMode == LevelMode.Suspend || p_LevelMode == LevelMode.Resume;

				action.LevelMode = p_LevelMode;
				
				p_Context.ChangeState(CStateSettingLevelMode.Instance, action);
			}

			return synchronous;
		}

		protected void _SetImageMode(StateMachineContext p_Context, CyleNor.Api.HardwareInterface.ImageMode p_ImageMode)
		{
			CSensorImplementation sensor = (CSensorImplementation)p_Context;

			CActionSetImageMode action = (CActionSetImageMode)p_Context.GetAction((uint)EActionIdentifier.ACT_SetImageMode);
			action.ImageMode = p_ImageMode;

			//check running state of UDP client program
			//if request to start and program is running - > reject
			//if request to start and program is not running -> handle current state
			//if request to stop and program is running -> handle current state
			//if request to stop and program is not running -> reject
			if (p_ImageMode == ImageMode.LiveImageDisabled && sensor.IsUdpClientRunning())
			{
				sensor.StopUdpClient(); //stop now (asynchronous) in order to abort all image requests in id service thread

				p_Context.ChangeState(CStateSettingImageMode.Instance, action);
			}
			else if (p_ImageMode == ImageMode.LiveImageEnabled && !sensor.IsUdpClientRunning())
			{
				p_Context.ChangeState(CStateSettingImageMode.Instance, action);
			}
			else //conditions do not fit to starting or stopping
			{
				// Reached when enabling while the client already runs, or disabling while it is
				// stopped. The command is answered at once with error code 0, so the caller sees
				// success even though nothing changed.
				string state = (sensor.IsUdpClientRunning()) ? "running" : "stopped";
				sensor.Logger.Warn(string.Format("UDP live image client was in state {0} when trying to set it to {1}", state, Enum.GetName(typeof(ImageMode), p_ImageMode)));

				//answer synchronously (because no processing has been started)
				CCommandSensor command = (CCommandSensor)sensor.GetCurrentCommandContext();
				command.AssembleResult(new Response(ECommand.ImageMode, 0));

				p_Context.ChangeState(this);
			}
		}

		protected void _SetImageZoom(StateMachineContext p_Context, CyleNor.Api.HardwareInterface.ImageZoom p_ImageZoom)
		{
			CActionSetImageZoom action = (CActionSetImageZoom)p_Context.GetAction((uint)EActionIdentifier.ACT_SetImageZoom);
			action.ImageZoom = p_ImageZoom;

			p_Context.ChangeState(CStateSettingImageZoom.Instance, action);
		}
	}
	/// @endcond
}
