/*
 * Completes the image-mode step of initialization. It waits for the reply to the set-image-mode
 * action, applies the mode through UpdateImageMode when the sensor accepts it, and then starts the
 * brightness step. Do waits for up to the context's TcpTimeout and marks the action done once a
 * reply or failure is handled. It sets the shared brightness action to Normal before switching to
 * CStateInitSettingImageBrightness. A rejected mode is only logged as a warning, so initialization
 * carries on.
 */
using System;

using CyleNor.Api.AsyncSubsystem;

using CyleNor.Api.CommandInterface;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
  internal class CStateInitSettingImageMode : CStateInitializing
  {
    /// <summary>
    /// Stays null until Create runs and is cleared by Delete.
    /// </summary>
    private static CStateInitSettingImageMode _Instance;

    public static CStateInitSettingImageMode Instance
    {
      get
      {
        return _Instance;
      }
    }

    public static void Create()
    {
      _Instance = new CStateInitSettingImageMode();
    }

    public static void Delete()
    {
      _Instance = null;
    }

    /// <summary>
    /// The private constructor leaves Create as the only way to build the shared instance.
    /// </summary>
    private CStateInitSettingImageMode()
      : base()
    {
    }

    #region State

    internal override void Do(StateMachineContext p_Context, params object[] p_Parameters)
    {
      var context = (CSensorImplementation)p_Context;
      var action = (CActionSetImageMode)p_Context.GetAction(ACTION_SET_IMAGE_MODE);
      var syncObj = (SyncObject<Communication.Message>)action.GetServerSyncObj();

      try
      {
        var reason = p_Context.WaitOnActionDone(syncObj, EVENT_ACTION_DONE, context.TcpTimeout);

        if (reason == EInterruptReason.Done)
        {
          var response = context.CommandInterpreter.Translate(syncObj);

          if (!response.IsError)
          {
            // The mode is applied only when the sensor accepted it; on an error reply the previous
            // image mode stays in effect.
            context.UpdateImageMode(action.ImageMode);
          }
          else
          {
            context.Logger.Warn(string.Format("image mode {0} failed with error @E{1:0000}", action.ImageMode.ToString(), response.ErrorCode));
          }

          action.Done();

          var actionSetBrightness = (CActionSetImageBrightness)p_Context.GetAction(ACTION_SET_IMAGE_BRIGHTNESS);
          actionSetBrightness.ImageBrightness = ImageBrightness.Normal;
          p_Context.ChangeState(CStateInitSettingImageBrightness.Instance, actionSetBrightness);
        }
        else if (reason == EInterruptReason.Timeout)
        {
          context.Logger.Error(string.Format("image mode {0} timed out after {1}ms", action.ImageMode.ToString(), context.TcpTimeout));
          // This is caught below, so the action is still marked done before the error propagates.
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
        context.Logger.Error(string.Format("image mode {0} failed", action.ImageMode.ToString()), e);
        action.Done();
        // Only this handler for unexpected failures calls Abort; the command-interface handler
        // above does not.
        context.CommandInterpreter.Abort();
        throw new ExceptionCleanupInitialize(e);
      }
    }

    #endregion
  }
}
