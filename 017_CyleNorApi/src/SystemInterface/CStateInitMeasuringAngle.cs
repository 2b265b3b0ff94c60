/*
 * Handles the initialization step that waits for the sensor's reply to the measure-angle action,
 * stores the measured direction and picks the next initialization state. Do waits on the action's
 * server sync object for up to TcpTimeout and translates the reply through the command
 * interpreter. It marks the action done on every path that changes state or throws. When level
 * mode is Disabled it goes straight to CStateInitialized. Otherwise it sets the shared
 * set-level-mode action to Resume and moves to CStateInitUnlockingCompensator, passing the
 * measurement's error code along.
 */
using System;

using CyleNor.Api.AsyncSubsystem;

using CyleNor.Api.CommandInterface;
using CyleNor.Api.GeoMath;

namespace CyleNor.Api.SystemInterface
{
  internal class CStateInitMeasuringAngle : CStateInitializing
  {
    /// <summary>
    /// Single shared instance: Instance yields null until Create runs and again after Delete, so
    /// Create must come before any transition into this state.
    /// </summary>
    private static CStateInitMeasuringAngle _Instance;

    public static CStateInitMeasuringAngle Instance
    {
      get
      {
        return _Instance;
      }
    }

    public static void Create()
    {
      _Instance = new CStateInitMeasuringAngle();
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
      var action = (CActionMeasureAngle)p_Context.GetAction(ACTION_MEASURE_ANGLE);
      var syncObj = (SyncObject<Communication.Message>)action.GetServerSyncObj();

      try
      {
        var reason = p_Context.WaitOnActionDone(syncObj, EVENT_ACTION_DONE, context.TcpTimeout);

        if (reason == EInterruptReason.Done)
        {
          var response = context.CommandInterpreter.Translate(syncObj);

          if (!response.IsError)
          {
            var direction = (SensorDirection)response.Result;
            // Angles are updated only from a successful reply; a failed measurement leaves the
            // stored angles as they were, and initialization still continues.
            context.UpdateAngles(direction);
          }
          else
          {
            // The 0000 format pads the code to four digits, so an error code of 42 is logged as
            // @E0042.
            context.Logger.Warn(string.Format("measure angle failed with error @E{0:0000}", response.ErrorCode));
          }

          action.Done();

          // check level mode and continue directly, if level is disabled
          if (sensorInterface.SensorData.LevelMode == HardwareInterface.LevelMode.Disabled)
          {
            p_Context.ChangeState(CStateInitialized.Instance, response.ErrorCode);
          }
          else
          {
            var param = (CActionSetLevelMode)p_Context.GetAction(ACTION_SET_LEVEL_MODE);
            // The action object is shared through the context, so its LevelMode is set here,
            // before the unlocking state fetches the same action with GetAction and waits on it.
            param.LevelMode = HardwareInterface.LevelMode.Resume;

            p_Context.ChangeState(CStateInitUnlockingCompensator.Instance, param, response.ErrorCode);
          }
        }
        else if (reason == EInterruptReason.Timeout)
        {
          context.Logger.Error("measure angle timed out");
          // One of the catch blocks below handles this, so the action is still marked done before
          // the failure propagates.
          throw new ExceptionTimeout();
        }
      }
      catch (ExceptionCommandInterface e)
      {
        // Command-interface failures complete the action and escalate as ExceptionCleanupStop
        // without aborting the interpreter.
        action.Done();
        throw new ExceptionCleanupStop(e);
      }
      catch (Exception e)
      {
        context.Logger.Error("measure angle failed", e);
        action.Done();
        // Any other failure aborts the command interpreter after completing the action and
        // escalates as ExceptionCleanupInitialize.
        context.CommandInterpreter.Abort();
        throw new ExceptionCleanupInitialize(e);
      }
    }

    #endregion
  }
}
