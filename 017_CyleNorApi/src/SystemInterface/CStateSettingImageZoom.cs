/*
 * Completes an image-zoom change in the same way as the image mode state. It waits on the action's
 * server sync object with the channel-closed interrupt and the TCP timeout. It stores the zoom on
 * the accessible sensor data only after a reply without error, then returns through
 * RestoreHistory. A timeout is rethrown and wrapped like any other failure.
 */
using System;
using System.Threading;

using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.Communication;

namespace CyleNor.Api.SystemInterface
{
	/// <summary>
	/// A singleton state whose Do completes a zoom request already sent to the server.
	/// </summary>
	internal class CStateSettingImageZoom : CStateProcessing
	{
		#region singleton instantiation and reset
		// private instance
		private static CStateSettingImageZoom _Instance;

		public static CStateSettingImageZoom Instance
		{
			get { return CStateSettingImageZoom._Instance; }
		}

		public static void Create()
		{
			CStateSettingImageZoom._Instance = new CStateSettingImageZoom();
		}

		public static void Delete()
		{
			CStateSettingImageZoom._Instance = null;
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
			CActionSetImageZoom lActionSetImageZoom = (CActionSetImageZoom)p_Context.GetAction(SensorAction.SetImageZoom);
			SyncObject<Message> lServerSyncObj = (SyncObject<Message>)lActionSetImageZoom.GetServerSyncObj();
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
						SensorInterface lSensor = (SensorInterface)(lCSensor.GetInterface());
						// On error the previous zoom stays stored, and only a warning is logged.
						lSensor.AccessibleSensorData.ImageZoom = lActionSetImageZoom.ImageZoom;
					}
					else
					{
						lCSensor.Logger.Warn(string.Format("image zoom {0} failed with error @E{1}",
							lActionSetImageZoom.ImageZoom.ToString(), lResponse.ErrorCode));
					}

					lActionSetImageZoom.Done();
					// RestoreHistory is called on the cast sensor, which is the same object as
					// p_Context.
					lCSensor.RestoreHistory();
				}
				else if (lReason == EInterruptReason.Timeout)
				{
					lCSensor.Logger.Error(string.Format("image zoom {0} timed out after {1}ms",
						lActionSetImageZoom.ImageZoom.ToString(), lCSensor.TcpTimeout));
					// Thrown inside the try, so it reaches one of the catch blocks below.
					throw new ExceptionTimeout();
				}
			}
			catch (ExceptionCommandInterface e)
			{
				lActionSetImageZoom.Done();
				throw new ExceptionCleanupStop(e);
			}
			catch (Exception e)
			{
				// Any other failure is logged, marks the action done, aborts the interpreter and
				// escalates as ExceptionCleanupInitialize.
				lCSensor.Logger.Error("image zoom failed", e);
				lActionSetImageZoom.Done();
				lCSensor.CommandInterpreter.Abort();
				throw new ExceptionCleanupInitialize(e);
			}
		}
	}
}
