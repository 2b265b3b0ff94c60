/*
 * Completes a laser-mode change. Do waits on the action's server sync object until a reply, the
 * channel-closed interrupt or the TCP timeout. It puts the reply into the current command's result
 * and writes the laser mode to the accessible sensor data only on success. It then returns through
 * RestoreHistory. Failures escalate as ExceptionCleanupStop for command-interface errors, and
 * otherwise as ExceptionCleanupInitialize after aborting the interpreter.
 */
using System;

using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.Communication;

namespace CyleNor.Api.SystemInterface
{
	/// <summary>
	/// Summary description for CStateSettingLaserMode
	/// </summary>
	internal class CStateSettingLaserMode : CStateProcessing
	{
		#region singleton instantiation and reset
		// private instance
		private static CStateSettingLaserMode _Instance;

		public static CStateSettingLaserMode Instance
		{
			get { return CStateSettingLaserMode._Instance; }
		}

		public static void Create()
		{
			CStateSettingLaserMode._Instance = new CStateSettingLaserMode();
		}

		public static void Delete()
		{
			CStateSettingLaserMode._Instance = null;
		}
		#endregion

		/// <summary>
		/// Do
		/// </summary>
		/// <param name="p_Context"></param>
		/// <param name="p_Parameters"></param>
		internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
		{
			CSensorImplementation lCSensor = (CSensorImplementation)p_Context;
			// The sensor interface is fetched before waiting, and only the success branch writes
			// to it.
			SensorInterface lSensor = (SensorInterface)(lCSensor.GetInterface());
			CActionSetLaserMode action = (CActionSetLaserMode)p_Context.GetAction(SensorAction.SetLaserMode);
			SyncObject<Message> lServerSyncObj = (SyncObject<Message>)action.GetServerSyncObj();
			CCommandSensor lCommand = (CCommandSensor)p_Context.GetCurrentCommandContext();

			try
			{
				// Wait for server request done
				EInterruptReason lReason = p_Context.WaitOnActionDone(lServerSyncObj, CInterrupts.COMMAND_CHANNEL_CLOSED, lCSensor.TcpTimeout);

				// normal wake up because of action done
				if (lReason == EInterruptReason.LifeSignal)
				{
					Response lResponse = lCSensor.CommandInterpreter.Translate(lServerSyncObj);
					lCommand.AssembleResult(lResponse);
					if (lResponse.IsError == false)
					{
						// On error the previously stored laser mode is kept.
						lSensor.AccessibleSensorData.LaserMode = action.LaserMode;
					}
					else
					{
						lCSensor.Logger.Warn(string.Format("laser mode {0} failed with error @E{1:0000}",
							action.LaserMode.ToString(), lResponse.ErrorCode));
					}

					action.Done();
					// The action is marked done before history is restored, so it is not left
					// pending if RestoreHistory itself throws into the catch blocks.
					p_Context.RestoreHistory();
				}
				else if (lReason == EInterruptReason.Timeout)
				{
					lCSensor.Logger.Error(string.Format("laser mode {0} timed out after {1}ms",
						action.LaserMode.ToString(), lCSensor.TcpTimeout));
					// Thrown inside the try, so the catch blocks below apply to the timeout as
					// well.
					throw new ExceptionTimeout();
				}
			}
			catch (ExceptionCommandInterface e)
			{
				action.Done();
				throw new ExceptionCleanupStop(e);
			}
			catch (Exception e)
			{
				// The log names the requested mode before the interpreter is aborted and
				// ExceptionCleanupInitialize is thrown.
				lCSensor.Logger.Error(string.Format("laser mode {0} failed", action.LaserMode.ToString()), e);
				action.Done();
				lCSensor.CommandInterpreter.Abort();
				throw new ExceptionCleanupInitialize(e);
			}
		}
	}
}
