/*
 * Finishes a measure-angle command issued while the sensor is operational and returns the machine
 * to CStateReady. Do takes the current command context as CCommandSensor and waits for up to
 * TcpTimeout on the measure-angle action. It updates the stored angles from a successful reply and
 * hands the response, error or not, to AssembleResult before marking the action done. Timeouts and
 * exceptions mark the action done and escalate as cleanup exceptions instead of returning to
 * Ready.
 */
using System;

using CyleNor.Api.AsyncSubsystem;

using CyleNor.Api.CommandInterface;

namespace CyleNor.Api.SystemInterface
{
  internal class CStateMeasuringAngle : CStateMeasuring
  {
    private static CStateMeasuringAngle _Instance;

    public static CStateMeasuringAngle Instance
    {
      get
      {
        return _Instance;
      }
    }

    public static void Create()
    {
      _Instance = new CStateMeasuringAngle();
    }

    public static void Delete()
    {
      _Instance = null;
    }

    #region State

    internal override void Do(StateMachineContext p_Context, params object[] p_Parameters)
    {
      var context = (CSensorImplementation)p_Context;
      var action = (CActionMeasureAngle)p_Context.GetAction(ACTION_MEASURE_ANGLE);
      var syncObj = (SyncObject<Communication.Message>)action.GetServerSyncObj();
      // Fetched before the wait so the result can be assembled for the command that started this
      // measurement.
      var commandContext = (CCommandSensor)p_Context.GetCurrentCommandContext();

      try
      {
        var reason = p_Context.WaitOnActionDone(syncObj, EVENT_ACTION_DONE, context.TcpTimeout);

        if (reason == EInterruptReason.Done)
        {
          var response = context.CommandInterpreter.Translate(syncObj);

          if (!response.IsError)
          {
            var direction = (GeoMath.SensorDirection)response.Result;
            context.UpdateAngles(direction);
          }
          else
          {
            context.Logger.Warn(string.Format("measure angle failed with error @E{0:0000}", response.ErrorCode));
          }

          // The stored angles are already updated from a successful reply when the result is
          // assembled, and an error response is assembled as well.
          commandContext.AssembleResult(response);
          action.Done();
          p_Context.ChangeState(CStateReady.Instance);
        }
        else if (reason == EInterruptReason.Timeout)
        {
          context.Logger.Error(string.Format("measure angle timed out after {0}ms", context.TcpTimeout));
          // A handler below completes the action; no result is assembled on this path.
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
        context.Logger.Error("measure angle failed", e);
        action.Done();
        context.CommandInterpreter.Abort();
        // Unexpected failures abort the interpreter and escalate as ExceptionCleanupInitialize
        // instead of returning to Ready.
        throw new ExceptionCleanupInitialize(e);
      }
    }

    #endregion
  }
}
