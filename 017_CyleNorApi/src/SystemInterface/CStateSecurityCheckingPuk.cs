/*
 * Carries out a PUK check. It waits up to TcpTimeout on the PUK action's server sync object for
 * the EvPin event, the same event the PIN states wait for. Whatever the sensor answers, it then
 * chains to a PIN status query, so a rejected PUK is only logged as a warning. A reply the command
 * interpreter cannot parse raises ExceptionCleanupStop. Other exceptions abort the interpreter and
 * raise ExceptionCleanupInitialize. Any other interrupt reason leaves the state unchanged.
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
	/// Defines the CStateSecurityCheckingPuk type.
	/// </summary>
	internal class CStateSecurityCheckingPuk : CStateConfiguringSecurity
	{
		private static CStateSecurityCheckingPuk _Instance;
		public static CStateSecurityCheckingPuk Instance
		{
			get { return _Instance; }
		}

		public static void Create()
		{
			_Instance = new CStateSecurityCheckingPuk();
		}

		public static void Delete()
		{
			_Instance = null;
		}

		internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
		{
			CSensorImplementation sensor = (CSensorImplementation)p_Context;
			CActionPuk action = (CActionPuk)p_Context.GetAction((uint)EActionIdentifier.ACT_PUK);
			SyncObject<CyleNor.Api.Communication.Message> serverSyncObj = (SyncObject<CyleNor.Api.Communication.Message>)action.GetServerSyncObj();

			try
			{
				EInterruptReason reason = p_Context.WaitOnActionDone(serverSyncObj, (uint)EEvent.EvPin, sensor.TcpTimeout);
				if (reason == EInterruptReason.Signaled)
				{
					Response response = sensor.CommandInterpreter.Translate(serverSyncObj);

					// Translate has already read the reply, so completing the action here does not
					// lose it.
					action.Done();

					if (response.IsError)
					{
						sensor.Logger.Warn(string.Format("\"puk {0} {1}\" failed with error @E{2:0000}", (char)action.PukAction, action.Puk, response.ErrorCode));
					}

					//chain to initialization of pin status
					CActionPin newAction = (CActionPin)p_Context.GetAction((uint)EActionIdentifier.ACT_PIN);
					// The follow-up uses the PIN action from the context, not the PUK action,
					// because CStateSecurityGettingPinStatus reads ACT_PIN. Pin -1 with Status
					// marks it as a status request.
					newAction.Pin = -1;
					newAction.PinAction = EPinAction.Status;

					p_Context.ChangeState(CStateSecurityGettingPinStatus.Instance, newAction);
				}
				else if (reason == EInterruptReason.Timeout)
				{
					sensor.Logger.Error(string.Format("\"puk {0} {1}\" timed out after {2}ms", (char)action.PukAction, action.Puk, sensor.TcpTimeout));
					throw new ExceptionTimeout();
				}
			}
			catch (ExceptionCommandInterface error) //parser throws exception on "not enough arguments"
			{
				sensor.Logger.Error("puk check failed due to bad reply", error);

				action.Done();

				throw new ExceptionCleanupStop(error);
			}
			catch (Exception error)
			{
				sensor.Logger.Error("puk check failed", error);

				action.Done();
				// Only this path aborts the command interpreter; the bad-reply path above just
				// completes the action.
				sensor.CommandInterpreter.Abort();

				throw new ExceptionCleanupInitialize(error);
			}
		}
	}
	/// @endcond
}
