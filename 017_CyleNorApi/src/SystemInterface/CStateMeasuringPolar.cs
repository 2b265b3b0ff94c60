/*
 * Completes a polar measurement command and returns to CStateReady. Do waits for up to TcpTimeout
 * on the measure-polar action and translates the reply. When the result is a SensorPoint, Do
 * stamps it with the sensor's serial number before passing the response to the current
 * CCommandSensor context through AssembleResult. The action is then marked done. Timeouts and
 * exceptions complete the action and escalate as cleanup exceptions.
 */
using System;

using CyleNor.Api.AsyncSubsystem;

using CyleNor.Api.CommandInterface;

namespace CyleNor.Api.SystemInterface
{
  internal class CStateMeasuringPolar : CStateMeasuring
  {
    private static CStateMeasuringPolar _Instance;

    public static CStateMeasuringPolar Instance
    {
      get
      {
        return _Instance;
      }
    }

    public static void Create()
    {
      _Instance = new CStateMeasuringPolar();
    }

    public static void Delete()
    {
      _Instance = null;
    }

    #region State

    internal override void Do(StateMachineContext p_Context, params object[] p_Parameters)
    {
      var context = (CSensorImplementation)p_Context;
      var sensorInterface = (SensorInterface)context.GetInterface();
      var action = (CActionMeasurePolar)p_Context.GetAction(ACTION_MEASURE_POLAR);
      var syncObj = (SyncObject<Communication.Message>)action.GetServerSyncObj();
      var commandContext = (CCommandSensor)p_Context.GetCurrentCommandContext();

      try
      {
        var reason = p_Context.WaitOnActionDone(syncObj, EVENT_ACTION_DONE, context.TcpTimeout);

        if (reason == EInterruptReason.Done)
        {
          var response = context.CommandInterpreter.Translate(syncObj);

          // The as cast yields null when Result is not a SensorPoint, for example when Result
          // itself is null, and the serial-number step is then skipped.
          var point = response.Result as GeoMath.SensorPoint;

          if (point != null)
          {
            // Stamping happens before AssembleResult, so the assembled point already carries the
            // serial number.
            point.SensorSerialNumber = sensorInterface.AccessibleSensorData.SerialNumber;
          }

          commandContext.AssembleResult(response);

          if (response.IsError)
          {
            context.Logger.Warn(string.Format("measure polar failed with error @E{0:0000}", response.ErrorCode));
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
          context.Logger.Error(string.Format("measure polar timed out after {0}ms", context.TcpTimeout));
          // A handler below catches this and completes the action; no result is assembled for the
          // command.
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
        context.Logger.Error("measure polar failed", e);
        action.Done();
        context.CommandInterpreter.Abort();
        // Unexpected failures abort the interpreter and escalate as ExceptionCleanupInitialize.
        throw new ExceptionCleanupInitialize(e);
      }
    }

    #endregion
  }
}
