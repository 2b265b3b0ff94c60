/*
 * Base for the states that run while a sensor connection is being set up, reported to clients as
 * Disconnected. A lost device connection, a failed initialize and a failed stop all end in the
 * same teardown: channel monitoring is stopped, the command and event channels are removed from
 * the connector, and the machine moves to CStateDisconnected. Battery and value requests are
 * accepted here but do nothing.
 */
using System;

using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.EventInterface;

namespace CyleNor.Api.SystemInterface
{
	/// @cond
	/// <summary>
	/// Defines the CStateConfiguring type.
	/// </summary>
	internal abstract class CStateConfiguring : CStateSensor
	{
		internal override void DeviceConnectionLost(StateMachineContext p_Context)
		{
			_DoDisconnect(p_Context);
		}

		internal override void CleanupInitialize(StateMachineContext p_Context, Exception p_ExceptionContext)
		{
			CSensorImplementation sensor = (CSensorImplementation)p_Context;
			sensor.Logger.Warn(string.Format("handling CleanupInitialize in state {0} due to error", p_Context.GetStateMachineEngine().GetCurrentState()), p_ExceptionContext);
			_DoDisconnect(p_Context);
		}

		public override void CleanupStop(StateMachineContext p_Context, Exception p_ExceptionContext)
		{
			CSensorImplementation sensor = (CSensorImplementation)p_Context;
			sensor.Logger.Warn(string.Format("handling CleanupStop in state {0} due to error", p_Context.GetStateMachineEngine().GetCurrentState()), p_ExceptionContext);
			_DoDisconnect(p_Context);
		}

		public override void GetBatteryState(StateMachineContext p_Context)
		{
		}

		public override void GetValue(StateMachineContext p_Context, EDataIdentifier p_Id)
		{
		}

		public override SensorState GetExternalState()
		{
			return SensorState.Disconnected;
		}

		/// <summary>
		/// If stopping monitoring or removing a connection throws, the error is only logged and the
		/// remaining removals are skipped. The finally block still moves to CStateDisconnected, so
		/// a failing connector cannot leave the machine in a configuring state.
		/// </summary>
		private void _DoDisconnect(StateMachineContext p_Context)
		{
			CSensorImplementation sensor = (CSensorImplementation)p_Context;

			try
			{
				sensor.StopChannelMonitoring();

				//leave socket connections
				sensor.Connector.RemoveConnection(sensor.CommandChannel);
				sensor.Connector.RemoveConnection(sensor.EventChannel);
			}
			catch (Exception error)
			{
				sensor.Logger.Error("failed to remove connection", error);
			}
			finally
			{
				p_Context.ChangeState(CStateDisconnected.Instance);
			}
		}
	}
	/// @endcond
}
