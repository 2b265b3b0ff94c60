/*
 * Queries the sensor's PIN status and routes the security flow from the answer. NeedInit or
 * Success starts sensor init, NeedPin or NeedPuk moves to the matching required state, and Locked
 * moves to the locked state. The response also becomes the reply to the pending command, and the
 * status is stored with UpdatePinStatus before routing. An error reply from the sensor leads to
 * the locked state, while an unknown status, a bad reply or any other failure raises a cleanup
 * exception.
 */
using System;
using System.Threading;

using CyleNor.Api.HardwareInterface;
using CyleNor.Api.Communication;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;

namespace CyleNor.Api.SystemInterface
{
	/// @cond
	/// <summary>
	/// Defines the CStateSecurityGettingPinStatus type.
	/// </summary>
	internal class CStateSecurityGettingPinStatus : CStateConfiguringSecurity
	{
		private static CStateSecurityGettingPinStatus _Instance;
		public static CStateSecurityGettingPinStatus Instance
		{
			get { return _Instance; }
		}

		public static void Create()
		{
			_Instance = new CStateSecurityGettingPinStatus();
		}

		public static void Delete()
		{
			_Instance = null;
		}

		internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
		{
			CSensorImplementation sensor = (CSensorImplementation)p_Context;
			CActionPin action = (CActionPin)p_Context.GetAction((uint)EActionIdentifier.ACT_PIN);
			SyncObject<Message> serverSyncObj = (SyncObject<Message>)action.GetServerSyncObj();
			CCommandSensor command = (CCommandSensor)p_Context.GetCurrentCommandContext();

			try
			{
				EInterruptReason reason = p_Context.WaitOnActionDone(serverSyncObj, (uint)EEvent.EvPin, sensor.TcpTimeout);
				if (reason == EInterruptReason.Signaled)
				{
					Response response = sensor.CommandInterpreter.Translate(serverSyncObj);
					// The command gets the response before any check, so callers see error replies
					// as well.
					command.AssembleResult(response);

					//in success case message and pin status is shared memory
					action.Done();

					if (!response.IsError)
					{
						// Result is cast directly to int and compared with the
						// SecurityMachineStates values. For example, a status equal to NeedPuk
						// leads to CStateSecurityPukRequired.
						int status = (int)response.Result;
						sensor.UpdatePinStatus(status);

						switch (status)
						{
							case (int)CyleNor.Api.HardwareInterface.LifeMonitoring.SecurityMachineStates.NeedInit:
							case (int)CyleNor.Api.HardwareInterface.LifeMonitoring.SecurityMachineStates.Success:
								StartSensorInit(p_Context);
								break;

							case (int)CyleNor.Api.HardwareInterface.LifeMonitoring.SecurityMachineStates.NeedPin:
								p_Context.ChangeState(CStateSecurityPinRequired.Instance);
								break;

							case (int)CyleNor.Api.HardwareInterface.LifeMonitoring.SecurityMachineStates.NeedPuk:
								p_Context.ChangeState(CStateSecurityPukRequired.Instance);
								break;

							case (int)CyleNor.Api.HardwareInterface.LifeMonitoring.SecurityMachineStates.Locked:
								p_Context.ChangeState(CStateSecurityLocked.Instance);
								break;

							// A status outside the five handled values throws ExceptionCleanupStop
							// inside the try, so it still passes through the catch blocks below.
							default:
								throw new ExceptionCleanupStop(); //since the algorithm could not proceed
						}
					}
					else
					{
						sensor.Logger.Warn(string.Format("\"pin {0}\" failed with error @E{1:0000}", (char)action.PinAction, response.ErrorCode));

						// An error reply to the status query is treated as a locked device, not as
						// a cleanup case.
						p_Context.ChangeState(CStateSecurityLocked.Instance);
					}
				}
				else if (reason == EInterruptReason.Timeout)
				{
					sensor.Logger.Error(string.Format("\"pin {0}\" timed out after {1}ms", (char)action.PinAction, sensor.TcpTimeout));
					throw new ExceptionTimeout();
				}
			}
			catch (ExceptionCommandInterface error) //parser throws exception on "not enough arguments"
			{
				sensor.Logger.Error("pin status failed due to bad reply", error);

				action.Done();

				throw new ExceptionCleanupStop(error);
			}
			catch (Exception error)
			{
				sensor.Logger.Error("pin status failed", error);

				action.Done();
				sensor.CommandInterpreter.Abort();

				throw new ExceptionCleanupInitialize(error);
			}
		}
	}
	/// @endcond
}
