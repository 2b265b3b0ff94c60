using CyleNor.Api.HardwareInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;

namespace CyleNor.Api.SystemInterface
{
	/// @cond
	/// <summary>
	/// Defines the CStateCalibratingLevelSensor type.
	/// </summary>
	internal class CStateCalibratingLevelSensor : CStateProcessing
	{
		private static CStateCalibratingLevelSensor _Instance;
		public static CStateCalibratingLevelSensor Instance
		{
			get { return _Instance; }
		}

		public static void Create()
		{
			_Instance = new CStateCalibratingLevelSensor();
		}

		public static void Delete()
		{
			_Instance = null;
		}

		/// <summary>
		/// The caller always gets a reply carrying the event's error code, and the machine returns
		/// to angle measuring whether the calibration succeeded or not.
		/// </summary>
		public override bool CalibrationFinished(StateMachineContext p_Context, SensorEventCalibration p_Event)
		{
			bool complete = true;

			//reply to caller
			CSensorImplementation impl = (CSensorImplementation)p_Context;
			CCommandSensor command = (CCommandSensor)p_Context.GetCurrentCommandContext();
			command.AssembleResult(new Response(ECommand.LevelMode, p_Event.ErrorCode));

			//log warn on error
			if (p_Event.IsError())
			{
				impl.Logger.Warn(string.Format("[lm C] failed with error @E{0:0000}", p_Event.ErrorCode));
			}

			p_Context.ChangeState(CStateMeasuringAngle.Instance, p_Context.GetAction((uint)EActionIdentifier.ACT_MeasurePosition));

			return complete;
		}

		/// <summary>
		/// Every branch stays in this state; only the return value differs, depending on whether
		/// the engine holds the calibration wait object.
		/// </summary>
		public override bool SystemMessage(StateMachineContext p_Context, SensorEventSystemMessage p_Event)
		{
			CSensorImplementation sensor = (CSensorImplementation)p_Context;
			CSensorStateMachineEngine engine = (CSensorStateMachineEngine)p_Context.GetStateMachineEngine();
			CCommandSensor command = (CCommandSensor)p_Context.GetCurrentCommandContext();

			//if the engine got the wait object (preempting a running command), the calling command itself is suspended
			//	in this case the system event has to be replied asynchronously; otherwise the calling command would never get
			//	the reply or in worst case uses the following command answer as reply in order to unlock itself
			bool isSuspended = engine.CalibrationSyncObj != null;
			bool synchronous = !isSuspended;

			sensor.UpdateSystemMessage(p_Event);
			// Only the LevelSensorCalibrating warning is expected while calibrating; any other
			// warning or message type is logged as unhandled but changes nothing.
			if (p_Event.MessageType == ESystemMessage.Warning)
			{
				if (p_Event.GetSystemWarning() == ESystemWarning.LevelSensorCalibrating)
				{
					p_Context.ChangeState(this);
				}
				else
				{
					sensor.Logger.Warn(string.Format("unhandled system event (state={0} type={1} bit={2}) processed in state StateCalibratingLevelSensor", p_Event.MessageSet.ToString(), p_Event.MessageType.ToString(), p_Event.BitNumber));

					p_Context.ChangeState(this);
				}
			}
			else
			{
				sensor.Logger.Warn(string.Format("unhandled system event (state={0} type={1} bit={2}) processed in state StateCalibratingLevelSensor", p_Event.MessageSet.ToString(), p_Event.MessageType.ToString(), p_Event.BitNumber));

				p_Context.ChangeState(this);
			}

			return synchronous;
		}
	}
	/// @endcond
}
