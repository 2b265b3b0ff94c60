using System;

using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.Communication;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
	/// <summary>
	/// Summary description for CStateSettingLevelMode
	/// </summary>
	internal class CStateSettingLevelMode : CStateProcessing
	{
		#region singleton instantiation and reset
		// private instance
		private static CStateSettingLevelMode _Instance;

		public static CStateSettingLevelMode Instance
		{
			get { return CStateSettingLevelMode._Instance; }
		}

		public static void Create()
		{
			CStateSettingLevelMode._Instance = new CStateSettingLevelMode();
		}

		public static void Delete()
		{
			CStateSettingLevelMode._Instance = null;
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
			SensorInterface lSensor = (SensorInterface)(lCSensor.GetInterface());
			CActionSetLevelMode action = (CActionSetLevelMode)p_Context.GetAction(SensorAction.SetLevelMode);
			SyncObject<Message> lServerSyncObj = (SyncObject<Message>)action.GetServerSyncObj();
			CCommandSensor lCommand = (CCommandSensor)lCSensor.GetCurrentCommandContext();

			try
			{
				// Wait for server request done
				EInterruptReason lReason = p_Context.WaitOnActionDone(lServerSyncObj, CInterrupts.COMMAND_CHANNEL_CLOSED, lCSensor.TcpTimeout);

				// normal wake up because of action done
				if (lReason == EInterruptReason.LifeSignal)
				{
					Response lResponse = lCSensor.CommandInterpreter.Translate(lServerSyncObj);
					// The action is released right after translation, before the next state is
					// chosen, since Calibrate and other modes keep waiting in later states.
					action.Done();
					if (lResponse.IsError == false)
					{
						// The level mode is recorded before choosing the follow-up state.
						lCSensor.UpdateLevelMode(action.LevelMode);
						if (action.LevelMode == LevelMode.Suspend || action.LevelMode == LevelMode.Resume)
						{
							// Only Suspend and Resume finish here; the other modes leave the
							// result to be assembled by the later state.
							lCommand.AssembleResult(lResponse);
							p_Context.ChangeState(CStateReady.Instance);
						}
						// if leveling mode command succeeds, wait for sensor event [UNSOLICITED = "EVT;31"]
						else if (action.LevelMode == LevelMode.Calibrate)
						{
							// Calibrate waits for the instrument's unsolicited completion event in
							// its own state.
							p_Context.ChangeState(CStateCalibratingLevelSensor.Instance);
						}
						else
						{
							p_Context.ChangeState(CStateGettingLevelStatus.Instance);
						}
					}
					else
					{
						lCSensor.Logger.Warn(string.Format("level mode {0} failed with error @E{1:0000}",
							action.LevelMode.ToString(), lResponse.ErrorCode));
						// On error the error result is assembled here, and the machine returns to Ready.
						lCommand.AssembleResult(lResponse);
						// Suspend and Resume complete when the command returns; the other modes wait
						// for an event that will not come now, so they complete here.
						if (action.LevelMode != LevelMode.Suspend && action.LevelMode != LevelMode.Resume)
						{
							lCommand.SignalCompletion();
						}
						lCSensor.ChangeState(CStateReady.Instance);
					}
				}
				else if (lReason == EInterruptReason.Timeout)
				{
					lCSensor.Logger.Error(string.Format("level mode {0} timed out after {1}ms",
						action.LevelMode.ToString(), lCSensor.TcpTimeout));
					// Raised inside the try so the general catch aborts the interpreter and
					// reinitializes.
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
				lCSensor.Logger.Error(string.Format("level mode {0} failed", action.LevelMode.ToString()), e);
				action.Done();
				// Aborted so a late reply cannot be matched to the next request.
				lCSensor.CommandInterpreter.Abort();
				throw new ExceptionCleanupInitialize(e);
			}
		}
	}
}
