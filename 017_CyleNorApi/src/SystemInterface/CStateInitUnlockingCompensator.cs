/*
 * Completes initialization by waiting for the reply to the set-level-mode action, which
 * CStateInitMeasuringAngle sets to Resume before switching here. Do waits for up to TcpTimeout,
 * logs a rejected level mode as a warning, marks the action done and changes to CStateInitialized.
 * The parameters this state received are forwarded unchanged, so whatever the previous state
 * passed reaches CStateInitialized.
 */
using System;

using CyleNor.Api.AsyncSubsystem;

using CyleNor.Api.CommandInterface;

namespace CyleNor.Api.SystemInterface
{
  internal class CStateInitUnlockingCompensator : CStateInitializing
  {
    private static CStateInitUnlockingCompensator _Instance;

    public static CStateInitUnlockingCompensator Instance
    {
      get
      {
        return _Instance;
      }
    }

    public static void Create()
    {
      _Instance = new CStateInitUnlockingCompensator();
    }

    public static void Delete()
    {
      _Instance = null;
    }

    #region State

    internal override void Do(StateMachineContext p_Context, params object[] p_Parameters)
    {
      var context = (CSensorImplementation)p_Context;
      var action = (CActionSetLevelMode)p_Context.GetAction(ACTION_SET_LEVEL_MODE);
      var syncObj = (SyncObject<Communication.Message>)action.GetServerSyncObj();

      try
      {
        var reason = p_Context.WaitOnActionDone(syncObj, EVENT_ACTION_DONE, context.TcpTimeout);

        if (reason == EInterruptReason.Done)
        {
          var response = context.CommandInterpreter.Translate(syncObj);

          // The reply outcome does not change the next state; success and error both lead to
          // CStateInitialized.
          if (response.IsError)
          {
            context.Logger.Warn(string.Format("level mode {0} failed with error @E{1:0000}", action.LevelMode.ToString(), response.ErrorCode));
          }
          else
          {
            // do nothing
          }

          action.Done();
          // p_Parameters is passed as the params array itself, so its elements reach ChangeState
          // exactly as they arrived.
          p_Context.ChangeState(CStateInitialized.Instance, p_Parameters);
        }
        else if (reason == EInterruptReason.Timeout)
        {
          context.Logger.Error(string.Format("level mode {0} timed out after {1}ms", action.LevelMode.ToString(), context.TcpTimeout));
          // A handler below catches this and still completes the level-mode action.
          throw new ExceptionTimeout();
        }
      }
      catch (ExceptionCommandInterface e)
      {
        action.Done();
        // Command-interface errors complete the action and escalate as ExceptionCleanupStop
        // without aborting the interpreter.
        throw new ExceptionCleanupStop(e);
      }
      catch (Exception e)
      {
        context.Logger.Error(string.Format("level mode {0} failed", action.LevelMode.ToString()), e);
        action.Done();
        context.CommandInterpreter.Abort();
        throw new ExceptionCleanupInitialize(e);
      }
    }

    #endregion
  }
}
