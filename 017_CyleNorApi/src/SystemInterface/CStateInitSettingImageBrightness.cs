/*
 * Waits for the sensor's reply to the set-image-brightness action during initialization, records
 * the new brightness on success and then hands over to the zoom step. The brightness value was
 * placed on the shared action by the previous state. Do waits on that action's sync object for up
 * to TcpTimeout and translates the reply through the command interpreter. Whether the reply
 * succeeds or reports an error, it sets the shared zoom action to Wide and changes to
 * CStateInitSettingImageZoom. Only a timeout or an exception stops the sequence.
 */
using System;

using CyleNor.Api.AsyncSubsystem;

using CyleNor.Api.CommandInterface;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
  internal class CStateInitSettingImageBrightness : CStateInitializing
  {
    private static CStateInitSettingImageBrightness _Instance;

    public static CStateInitSettingImageBrightness Instance
    {
      get
      {
        return _Instance;
      }
    }

    public static void Create()
    {
      _Instance = new CStateInitSettingImageBrightness();
    }

    public static void Delete()
    {
      _Instance = null;
    }

    #region State

    internal override void Do(StateMachineContext p_Context, params object[] p_Parameters)
    {
      var context = (CSensorImplementation)p_Context;
      var action = (CActionSetImageBrightness)p_Context.GetAction(ACTION_SET_IMAGE_BRIGHTNESS);
      var syncObj = (SyncObject<Communication.Message>)action.GetServerSyncObj();

      try
      {
        var reason = p_Context.WaitOnActionDone(syncObj, EVENT_ACTION_DONE, context.TcpTimeout);

        if (reason == EInterruptReason.Done)
        {
          var response = context.CommandInterpreter.Translate(syncObj);

          if (!response.IsError)
          {
            var sensorInterface = (SensorInterface)context.GetInterface();
            // Only a successful reply writes the brightness into the sensor data, so after an
            // error the stored value keeps its previous setting.
            sensorInterface.AccessibleSensorData.ImageBrightness = action.ImageBrightness;
          }
          else
          {
            context.Logger.Warn(string.Format("image brightness {0} failed with error @E{1:0000}", action.ImageBrightness.ToString(), response.ErrorCode));
          }

          action.Done();

          var actionSetZoom = (CActionSetImageZoom)p_Context.GetAction(ACTION_SET_IMAGE_ZOOM);
          actionSetZoom.ImageZoom = ImageZoom.Wide;
          // The zoom action is configured before the transition because the zoom state reads it
          // back from the context with GetAction rather than from its parameters.
          p_Context.ChangeState(CStateInitSettingImageZoom.Instance, actionSetZoom);
        }
        else if (reason == EInterruptReason.Timeout)
        {
          context.Logger.Error(string.Format("image brightness {0} timed out after {1}ms", action.ImageBrightness.ToString(), context.TcpTimeout));
          // A handler below catches this, so the brightness action is still completed.
          throw new ExceptionTimeout();
        }
      }
      catch (ExceptionCommandInterface e)
      {
        action.Done();
        // Command-interface errors skip the interpreter abort and surface as ExceptionCleanupStop.
        throw new ExceptionCleanupStop(e);
      }
      catch (Exception e)
      {
        context.Logger.Error(string.Format("image brightness {0} failed", action.ImageBrightness.ToString()), e);
        action.Done();
        context.CommandInterpreter.Abort();
        throw new ExceptionCleanupInitialize(e);
      }
    }

    #endregion
  }
}
