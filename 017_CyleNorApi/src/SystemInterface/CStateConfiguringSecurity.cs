/*
 * Shared base of the PIN/PUK security states, which run between connecting and sensor
 * initialization. System messages and inclination level events are answered with true and change
 * nothing. A disconnect stops channel monitoring and then shuts down the command channel through
 * the shutdown action. StartSensorInit is the way out once the security check has passed.
 */
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;

namespace CyleNor.Api.SystemInterface
{
	/// @cond
	/// <summary>
	/// Defines the CStateConfiguringSecurity type.
	/// </summary>
	internal abstract class CStateConfiguringSecurity : CStateConfiguring
	{
		public override void Disconnect(StateMachineContext p_Context)
		{
			CSensorImplementation sensor = (CSensorImplementation)p_Context;

			//stop event channel monitoring
			sensor.StopChannelMonitoring();

			p_Context.ChangeState(CStateDisconnectingCommandChannel.Instance, p_Context.GetAction((uint)EActionIdentifier.ACT_ShutDown));
		}

		public override bool SystemMessage(StateMachineContext p_Context, SensorEventSystemMessage p_Event)
		{
			return true;
		}

		public override bool InclinationLevelChanged(StateMachineContext p_Context, SensorEventInclinationPlaneChanged p_Event)
		{
			return true;
		}

		/// <summary>
		/// With SensorInitEnabled, the first init step writes 0 to MotWhile through the shared int
		/// set-value action and runs CStateInitSettingMotorPolling. Otherwise the machine goes
		/// straight to CStateInitialized.
		/// </summary>
		protected void StartSensorInit(StateMachineContext p_Context)
		{
			CSensorImplementation sensor = (CSensorImplementation)p_Context;
			
			//set engine mode (if selected)
			if (sensor.SensorInitEnabled)
			{
				CActionSetValue<int> action = (CActionSetValue<int>)p_Context.GetAction((uint)EActionIdentifier.ACT_SetValue_Int);
				action.DataID = EDataIdentifier.MotWhile;
				action.Value = 0;

				p_Context.ChangeState(CStateInitSettingMotorPolling.Instance, action);
			}
			else
			{
				p_Context.ChangeState(CStateInitialized.Instance);
			}
		}
	}
	/// @endcond
}
