/*
 * Completes a measure-incline command. Do waits for up to TcpTimeout on the measure-incline action
 * and translates the reply. It passes the reply to the current CCommandSensor context through
 * AssembleResult, then marks the action done and returns to CStateReady. Unlike the angle
 * measurement, no sensor data is updated here; the incline response goes only into the command
 * result.
 */
using System;

using CyleNor.Api.AsyncSubsystem;

using CyleNor.Api.CommandInterface;

namespace CyleNor.Api.SystemInterface
{
  internal class CStateMeasuringIncline : CStateMeasuring
  {
    private static CStateMeasuringIncline _Instance;

    public static CStateMeasuringIncline Instance
    {
      get
      {
        return _Instance;
      }
    }

    public static void Create()
    {
      _Instance = new CStateMeasuringIncline();
    }

    public static void Delete()
    {
      _Instance = null;
    }

    #region State

    internal override void Do(StateMachineContext p_Context, params object[] p_Parameters)
    {
      var context = (CSensorImplementation)p_Context;
      var action = (CActionMeasureIncline)p_Context.GetAction(ACTION_MEASURE_INCLINE);
      var syncObj = (SyncObject<Communication.Message>)action.GetServerSyncObj();
      var commandContext = (CCommandSensor)p_Context.GetCurrentCommandContext();

      try
      {
        var reason = p_Context.WaitOnActionDone(syncObj, EVENT_ACTION_DONE, context.TcpTimeout);

        if (reason == EInterruptReason.Done)
        {
          var response = context.CommandInterpreter.Translate(syncObj);

          // The response is assembled before the error check, so an error response is assembled
          // just like a successful one.
          commandContext.AssembleResult(response);
          
          if (response.IsError)
          {
            context.Logger.Warn(string.Format("measure inclinde failed with error @E{0:0000}", response.ErrorCode));
          }
          else
          {
            // do nothing
          }

          action.Done();
          p_Context.ChangeState(CStateReady.Instance);
        }
        else if (reason == EInterruptReason.Timeout)
        {
          context.Logger.Error(string.Format("measure incline timed out after {0}ms", context.TcpTimeout));
          // Caught by a handler below, which completes the action; the command context gets no
          // result on this path.
          throw new ExceptionTimeout();
        }
      }
      catch (ExceptionCommandInterface e)
      {
        action.Done();
        // Command-interface failures escalate as ExceptionCleanupStop without an interpreter
        // abort.
        throw new ExceptionCleanupStop(e);
      }
      catch (Exception e)
      {
        context.Logger.Error("measure incline failed", e);
        action.Done();
        context.CommandInterpreter.Abort();
        // Unexpected failures abort the command interpreter and escalate as
        // ExceptionCleanupInitialize instead of returning to Ready.
        throw new ExceptionCleanupInitialize(e);
      }
    }

    #endregion
  }
}
