/*
 * Finishes the image-zoom step of initialization and decides whether an initial angle measurement
 * is needed. Do waits up to TcpTimeout on the set-image-zoom action, stores the zoom in the sensor
 * data when the reply is not an error, and marks the action done. It then reads the warning flags
 * in the sensor data. If the sensor is off level, or its level sensor is initializing or
 * calibrating, it sets level mode to Enabled and ends in CStateInitialized. Otherwise it moves to
 * CStateInitMeasuringAngle with the measure-angle action.
 */
using System;

using CyleNor.Api.AsyncSubsystem;

using CyleNor.Api.CommandInterface;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
  internal class CStateInitSettingImageZoom : CStateInitializing
  {
    private static CStateInitSettingImageZoom _Instance;

    public static CStateInitSettingImageZoom Instance
    {
      get
      {
        return _Instance;
      }
    }

    public static void Create()
    {
      _Instance = new CStateInitSettingImageZoom();
    }

    public static void Delete()
    {
      _Instance = null;
    }

    #region State

    internal override void Do(StateMachineContext p_Context, params object[] p_Parameters)
    {
      var context = (CSensorImplementation)p_Context;
      // Fetched once up front because both the zoom update and the warning checks below read its
      // sensor data.
      var sensorInterface = (SensorInterface)context.GetInterface();
      var action = (CActionSetImageZoom)p_Context.GetAction(ACTION_SET_IMAGE_ZOOM);
      var syncObj = (SyncObject<Communication.Message>)action.GetServerSyncObj();

      try
      {
        var reason = p_Context.WaitOnActionDone(syncObj, EVENT_ACTION_DONE, context.TcpTimeout);

        if (reason == EInterruptReason.Done)
        {
          var response = context.CommandInterpreter.Translate(syncObj);

          if (!response.IsError)
          {
            // On an error reply the stored zoom keeps its previous value; the sequence continues
            // either way.
            sensorInterface.AccessibleSensorData.ImageZoom = action.ImageZoom;
          }
          else
          {
            context.Logger.Warn(string.Format("image zoom {0} failed with error @E{1:0000}", action.ImageZoom.ToString(), response.ErrorCode));
          }

          action.Done();

          // verify if sensor is initializing or operational
          if (sensorInterface.SensorData.IsSet(ESystemWarning.OffLevel) ||
              sensorInterface.SensorData.IsSet(ESystemWarning.LevelSensorInitializing) ||
              sensorInterface.SensorData.IsSet(ESystemWarning.LevelSensorCalibrating))
          {
            // level sensor is inactive, init is done
            context.UpdateLevelMode(LevelMode.Enabled);

            // Any one of the three warnings is enough to skip the angle measurement. For example,
            // OffLevel alone leads here, and no parameters are passed.
            p_Context.ChangeState(CStateInitialized.Instance);
          }
          else
          {
            // measure initial angle
            p_Context.ChangeState(CStateInitMeasuringAngle.Instance, p_Context.GetAction(ACTION_MEASURE_ANGLE));
          }
        }
        else if (reason == EInterruptReason.Timeout)
        {
          context.Logger.Error(string.Format("image zoom {0} timed out after {1}ms", action.ImageZoom.ToString(), context.TcpTimeout));
          // Caught by a handler below, so the zoom action is still completed before the failure
          // propagates.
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
        context.Logger.Error(string.Format("image zoom {0} failed", action.ImageZoom.ToString()), e);
        action.Done();
        context.CommandInterpreter.Abort();
        throw new ExceptionCleanupInitialize(e);
      }
    }

    #endregion
  }
}
