/*
 * Handles the reply to the motor-polling value set during initialization and then moves on to
 * reading the serial number. The action is a generic CActionSetValue<int> holding a DataID and an
 * int Value. Do waits for up to TcpTimeout, translates the reply, and logs a failed set as an
 * error without stopping the sequence. It then points the shared get-value action at
 * EDataIdentifier.SN and changes to CStateInitGettingSerialNumber.
 */
using System;

using CyleNor.Api.AsyncSubsystem;

using CyleNor.Api.CommandInterface;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
  internal class CStateInitSettingMotorPolling : CStateInitializing
  {
    private static CStateInitSettingMotorPolling _Instance;

    public static CStateInitSettingMotorPolling Instance
    {
      get
      {
        return _Instance;
      }
    }

    public static void Create()
    {
      _Instance = new CStateInitSettingMotorPolling();
    }

    public static void Delete()
    {
      _Instance = null;
    }

    #region State

    internal override void Do(StateMachineContext p_Context, params object[] p_Parameters)
    {
      var context = (CSensorImplementation)p_Context;
      var action = (CActionSetValue<int>)p_Context.GetAction(ACTION_SET_MOTOR_POLLING);
      var syncObj = (SyncObject<Communication.Message>)action.GetServerSyncObj();

      try
      {
        var reason = p_Context.WaitOnActionDone(syncObj, EVENT_ACTION_DONE, context.TcpTimeout);

        if (reason == EInterruptReason.Done)
        {
          var response = context.CommandInterpreter.Translate(syncObj);

          // Nothing is stored on success. A failure is logged at error level rather than as a
          // warning, yet still does not stop the sequence.
          if (response.IsError)
          {
            // For example, a Value of 5 rejected with error code 7 is logged ending in :5 failed
            // with error @E0007.
            context.Logger.Error(string.Format("set value {0}:{1} failed with error @E{2:0000}", action.DataID, action.Value, response.ErrorCode));
          }
          else
          {
            // do nothing
          }

          action.Done();

          var actionGetValue = (CActionGetValue)p_Context.GetAction(ACTION_GET_VALUE);
          // The get-value action is shared, so its ID is set to SN before the transition so that
          // the next state finds it configured.
          actionGetValue.ID = EDataIdentifier.SN;
          p_Context.ChangeState(CStateInitGettingSerialNumber.Instance, actionGetValue);
        }
        else if (reason == EInterruptReason.Timeout)
        {
          context.Logger.Error(string.Format("set value {0}:{1} timed out after {2}ms", action.DataID, action.Value, context.TcpTimeout));
          throw new ExceptionTimeout();
        }
      }
      catch (ExceptionCommandInterface e)
      {
        action.Done();
        // Command-interface failures complete the action and escalate as ExceptionCleanupStop
        // without an interpreter abort.
        throw new ExceptionCleanupStop(e);
      }
      catch (Exception e)
      {
        context.Logger.Error(string.Format("set value {0}:{1} failed", action.DataID, action.Value), e);
        action.Done();
        context.CommandInterpreter.Abort();
        // Unexpected failures abort the interpreter and escalate as ExceptionCleanupInitialize
        // after the action is completed.
        throw new ExceptionCleanupInitialize(e);
      }
    }

    #endregion
  }
}
