/*
 * Handles the reply to the set-laser-mode action during initialization and then starts the
 * image-settings sequence. Do waits on the action's sync object for up to TcpTimeout and applies
 * the laser mode through UpdateLaserMode only when the reply is not an error. It then marks the
 * action done. Before moving on it stops the UDP client if the context reports it running. It then
 * sets the shared image-mode action to LiveImageDisabled and changes to
 * CStateInitSettingImageMode.
 */
using System;

using CyleNor.Api.AsyncSubsystem;

using CyleNor.Api.CommandInterface;

namespace CyleNor.Api.SystemInterface
{
  internal class CStateInitSettingLaserMode : CStateInitializing
  {
    private static CStateInitSettingLaserMode _Instance;

    public static CStateInitSettingLaserMode Instance
    {
      get
      {
        return _Instance;
      }
    }

    public static void Create()
    {
      _Instance = new CStateInitSettingLaserMode();
    }

    public static void Delete()
    {
      _Instance = null;
    }

    #region State

    internal override void Do(StateMachineContext p_Context, params object[] p_Parameters)
    {
      var context = (CSensorImplementation)p_Context;
      var action = (CActionSetLaserMode)p_Context.GetAction(ACTION_SET_LASER_MODE);
      var syncObj = (SyncObject<Communication.Message>)action.GetServerSyncObj();

      try
      {
        var reason = p_Context.WaitOnActionDone(syncObj, EVENT_ACTION_DONE, context.TcpTimeout);

        if (reason == EInterruptReason.Done)
        {
          // Translate turns the message held by the sync object into a response whose IsError and
          // ErrorCode decide the logging below.
          var response = context.CommandInterpreter.Translate(syncObj);          
          
          if (!response.IsError)
          {
            // A rejected laser mode is not applied and is only logged, so initialization still
            // continues.
            context.UpdateLaserMode(action.LaserMode);
          }
          else
          {
            context.Logger.Warn(string.Format("laser mode {0} failed with error @E{1:0000}", action.LaserMode.ToString(), response.ErrorCode));
          }

          action.Done();

          // This runs after the laser reply, whatever its outcome, and before live images are
          // disabled in the next state.
          if (context.IsUdpClientRunning())
          {
            context.StopUdpClient();
          }

          var actionSetMode = (CActionSetImageMode)p_Context.GetAction(ACTION_SET_IMAGE_MODE);
          actionSetMode.ImageMode = HardwareInterface.ImageMode.LiveImageDisabled;
          p_Context.ChangeState(CStateInitSettingImageMode.Instance, actionSetMode);
        }
        else if (reason == EInterruptReason.Timeout)
        {
          context.Logger.Error(string.Format("laser mode {0} timed out after {1}ms", action.LaserMode.ToString(), context.TcpTimeout));
          throw new ExceptionTimeout();
        }
      }
      catch(ExceptionCommandInterface e)
      {
        action.Done();
        // Command-interface failures escalate as ExceptionCleanupStop; the interpreter is not
        // aborted on this path.
        throw new ExceptionCleanupStop(e);
      }
      catch (Exception e)
      {
        context.Logger.Error(string.Format("laser mode {0} failed", action.LaserMode.ToString()), e);
        action.Done();
        context.CommandInterpreter.Abort();
        // Other failures abort the interpreter after the action is completed and escalate as
        // ExceptionCleanupInitialize.
        throw new ExceptionCleanupInitialize(e);
      }
    }

    #endregion
  }
}
