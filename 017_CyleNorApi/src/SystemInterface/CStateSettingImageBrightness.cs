/*
 * Completes a brightness change after the request has gone out. Do waits on the action's server
 * sync object, passing the COMMAND_CHANNEL_CLOSED interrupt and the sensor's TcpTimeout. It then
 * translates the reply into the current command's result and stores the new brightness only when
 * the reply carries no error. A reply of either kind returns the machine to Ready. A timeout
 * aborts the command interpreter and throws ExceptionCleanupInitialize wrapping ExceptionTimeout.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.Communication;

namespace CyleNor.Api.SystemInterface
{
	/// <summary>
	/// Summary description for CStateSettingImageBrightness
	/// </summary>
	internal class CStateSettingImageBrightness : CStateProcessing
	{
		#region singleton instantiation and reset
		// private instance
		private static CStateSettingImageBrightness _Instance;

		public static CStateSettingImageBrightness Instance
		{
			get { return CStateSettingImageBrightness._Instance; }
		}

		public static void Create()
		{
			CStateSettingImageBrightness._Instance = new CStateSettingImageBrightness();
		}

		public static void Delete()
		{
			CStateSettingImageBrightness._Instance = null;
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
			CActionSetImageBrightness lActionSetImageBrightness = (CActionSetImageBrightness)p_Context.GetAction(SensorAction.SetImageBrightness);
			SyncObject<Message> lServerSyncObj = (SyncObject<Message>)lActionSetImageBrightness.GetServerSyncObj();
			CCommandSensor lCommandSensor = (CCommandSensor)p_Context.GetCurrentCommandContext();

			// Wait for server request done
			EInterruptReason lInterruptReason = p_Context.WaitOnActionDone(lServerSyncObj, CInterrupts.COMMAND_CHANNEL_CLOSED, lCSensor.TcpTimeout);

			// normal wake up because of action done
			if (lInterruptReason == EInterruptReason.LifeSignal)
			{
				// There is no try block here, so an exception from Translate or AssembleResult
				// propagates unwrapped, unlike in the image mode, zoom and laser mode states.
				Response lResponse = lCSensor.CommandInterpreter.Translate(lServerSyncObj);
				lCommandSensor.AssembleResult(lResponse);
				// On error the stored brightness keeps its previous value, and the failure is only
				// logged.
				if (lResponse.IsError == false)
				{
					SensorInterface lSensor = (SensorInterface)(lCSensor.GetInterface());
					lSensor.AccessibleSensorData.ImageBrightness = lActionSetImageBrightness.ImageBrightness;
				}
				else
				{
					lCSensor.Logger.Warn(string.Format("image brightness {0} failed with error @E{1:0000}",
						lActionSetImageBrightness.ImageBrightness.ToString(), lResponse.ErrorCode.ToString()));
				}

				// The action is marked done on both the reply path and the timeout path before the
				// state is left.
				lActionSetImageBrightness.Done();
				p_Context.ChangeState(CStateReady.Instance);
			}
			else if (lInterruptReason == EInterruptReason.Timeout)
			{
				lCSensor.Logger.Error(string.Format("image brightness {0} timed out after {1}ms",
					lActionSetImageBrightness.ImageBrightness.ToString(), lCSensor.TcpTimeout));
				lActionSetImageBrightness.Done();
				lCSensor.CommandInterpreter.Abort();
				throw new ExceptionCleanupInitialize(new ExceptionTimeout());
			}
		}
	}
}
