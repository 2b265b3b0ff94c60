/*
 * Completes an image-mode change. Do waits on the action's server sync object, bounded by the
 * channel-closed interrupt and the TCP timeout. On a reply it records the result; on success it
 * updates the sensor's image mode and starts the UDP client when live images are enabled. The
 * machine then goes back through RestoreHistory instead of to Ready. Failures become cleanup
 * exceptions: command-interface errors become ExceptionCleanupStop, and any other exception
 * becomes ExceptionCleanupInitialize after aborting the interpreter.
 */
using System;

using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.Communication;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
	/// <summary>
	/// Summary description for CStateSettingImageMode
	/// </summary>
	internal class CStateSettingImageMode : CStateProcessing
	{
		#region singleton instantiation and reset
		// private instance
		private static CStateSettingImageMode _Instance;

		public static CStateSettingImageMode Instance
		{
			get { return CStateSettingImageMode._Instance; }
		}

		public static void Create()
		{
			CStateSettingImageMode._Instance = new CStateSettingImageMode();
		}

		public static void Delete()
		{
			CStateSettingImageMode._Instance = null;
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
			CActionSetImageMode lActionSetImageMode = (CActionSetImageMode)p_Context.GetAction(SensorAction.SetImageMode);
			SyncObject<Message> lServerSyncObj = (SyncObject<Message>)lActionSetImageMode.GetServerSyncObj();
			CCommandSensor lCommandSensor = (CCommandSensor)p_Context.GetCurrentCommandContext();

			try
			{
				// Wait for server request done
				EInterruptReason lReason = p_Context.WaitOnActionDone(lServerSyncObj, CInterrupts.COMMAND_CHANNEL_CLOSED, lCSensor.TcpTimeout);

				// normal wake up because of action done
				if (lReason == EInterruptReason.LifeSignal)
				{
					Response lResponse = lCSensor.CommandInterpreter.Translate(lServerSyncObj);
					lCommandSensor.AssembleResult(lResponse);
					if (lResponse.IsError == false)
					{
						// Enabling live images starts the UDP client, which Disconnect and
						// PowerOff in CStateReady check and stop.
						lCSensor.UpdateImageMode(lActionSetImageMode.ImageMode);
						if (lActionSetImageMode.ImageMode == ImageMode.LiveImageEnabled)
						{
							lCSensor.StartUdpClient();
						}
					}
					else
					{
						lCSensor.Logger.Warn(string.Format("image mode {0} failed with error @E{1:0000}",
							lActionSetImageMode.ImageMode.ToString(), lResponse.ErrorCode));
					}

					lActionSetImageMode.Done();
					// RestoreHistory is used here instead of the fixed change to Ready that the
					// brightness state makes.
					p_Context.RestoreHistory();
				}
				else if (lReason == EInterruptReason.Timeout)
				{
					lCSensor.Logger.Error(string.Format("image mode {0} timed out after {1}ms",
						lActionSetImageMode.ImageMode.ToString(), lCSensor.TcpTimeout));
					// The timeout is thrown inside the try, so one of the catch blocks below
					// handles it.
					throw new ExceptionTimeout();
				}
			}
			catch (ExceptionCommandInterface e)
			{
				lActionSetImageMode.Done();
				throw new ExceptionCleanupStop(e);
			}
			catch (Exception e)
			{
				lCSensor.Logger.Error("image mode failed", e);
				lActionSetImageMode.Done();
				// Any other exception is logged, the action is marked done, and the interpreter is
				// aborted before escalating.
				lCSensor.CommandInterpreter.Abort();
				throw new ExceptionCleanupInitialize(e);
			}
		}
	}
}
