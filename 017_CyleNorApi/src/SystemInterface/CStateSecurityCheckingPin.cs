/*
 * Carries out a PIN check. It waits up to TcpTimeout for the EvPin reply on the PIN action's
 * server sync object, then always moves on to a PIN status query, whether or not the sensor
 * accepted the PIN. A reply the command interpreter cannot parse raises ExceptionCleanupStop.
 * Other exceptions also abort the interpreter and raise ExceptionCleanupInitialize. Any interrupt
 * reason other than Signaled or Timeout falls through with no state change.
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
	/// Defines the CStateSecurityCheckingPin type.
	/// </summary>
	internal class CStateSecurityCheckingPin : CStateConfiguringSecurity
	{
		private static CStateSecurityCheckingPin _Instance;
		public static CStateSecurityCheckingPin Instance
		{
			get { return _Instance; }
		}

		public static void Create()
		{
			_Instance = new CStateSecurityCheckingPin();
		}

		public static void Delete()
		{
			_Instance = null;
		}

		internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
		{
			CSensorImplementation sensor = (CSensorImplementation)p_Context;
			CActionPin action = (CActionPin)p_Context.GetAction((uint)EActionIdentifier.ACT_PIN);
			SyncObject<CyleNor.Api.Communication.Message> serverSyncObj = (SyncObject<CyleNor.Api.Communication.Message>)action.GetServerSyncObj();

			try
			{
				EInterruptReason reason = p_Context.WaitOnActionDone(serverSyncObj, (uint)EEvent.EvPin, sensor.TcpTimeout);
				if (reason == EInterruptReason.Signaled)
				{
					Response response = sensor.CommandInterpreter.Translate(serverSyncObj);
					
					// Done comes after Translate, so the reply is parsed from the sync object
					// before the action is completed.
					action.Done(); //reply lbEvPin

					if (response.IsError)
					{
						sensor.Logger.Warn(string.Format("\"pin {0} {1}\" failed with error @E{2:0000}", (char)action.PinAction, action.Pin, response.ErrorCode));
					}
					
					// The same action object is reused for the follow-up query. Pin -1 with Status
					// turns it into a status request and overwrites the values that were just
					// checked.
					action.Pin = -1;
					action.PinAction = EPinAction.Status;
					
					p_Context.ChangeState(CStateSecurityGettingPinStatus.Instance, action);
				}
				else if (reason == EInterruptReason.Timeout)
				{
					sensor.Logger.Error(string.Format("\"pin {0} {1}\" timed out after {2}ms", (char)action.PinAction, action.Pin, sensor.TcpTimeout));
					throw new ExceptionTimeout();
				}
			}
			catch (ExceptionCommandInterface error) //parser throws exception on "not enough arguments"
			{
				sensor.Logger.Error("pin check failed due to bad reply", error);

				action.Done();

				throw new ExceptionCleanupStop(error);
			}
			catch (Exception error)
			{
				sensor.Logger.Error("pin check failed", error);

				action.Done();
				// Both error paths call Done, but only this one also aborts the command
				// interpreter before asking for a full re-initialize cleanup.
				sensor.CommandInterpreter.Abort();

				throw new ExceptionCleanupInitialize(error);
			}
		}
	}
	/// @endcond
}
