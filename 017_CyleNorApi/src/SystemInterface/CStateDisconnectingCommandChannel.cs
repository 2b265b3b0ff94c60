/*
 * First step of the disconnect sequence: waits for the command-channel disconnect action. On
 * success, on timeout and on any exception it moves on to CStateDisconnectingEventChannel with the
 * event-channel disconnect action. On failure it logs the error, marks the action done and asks
 * the connector to abort the disconnect, then logs whether that abort happened. It does not
 * rethrow, so the event channel is still shut down after a command-channel error.
 */
using System;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.Communication;

namespace CyleNor.Api.SystemInterface
{
    internal class CStateDisconnectingCommandChannel : CStateConfiguring
    {
        new private static CStateDisconnectingCommandChannel _Instance;

        new public static CStateDisconnectingCommandChannel Instance
        {
            get { return CStateDisconnectingCommandChannel._Instance; }
        }

        new public static void Create()
        {
            CStateDisconnectingCommandChannel._Instance = new CStateDisconnectingCommandChannel();
        }

        new public static void Delete()
        {
            CStateDisconnectingCommandChannel._Instance = null;
        }

        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            CSensorImplementation l_Context = (CSensorImplementation)p_Context;
            CActionDisconnectCommandChannel l_Action = (CActionDisconnectCommandChannel)p_Context.GetAction(HardwareInterface.EOperation.DisconnectCommand);
            try
            {
                int l_Timeout = l_Context.TcpTimeout;
                // An interrupt reason other than Ok or Timeout leaves Do with no transition and
                // without Done.
                EInterruptReason l_InterruptReason = p_Context.WaitOnActionDone(l_Action.GetServerSyncObj(), EventPolls.Abort, l_Timeout);
                if (l_InterruptReason == EInterruptReason.Ok)
                {
                    l_Context.Logger.Info(String.Format("disconnected {0}", l_Context.CommandChannel));
                    l_Action.Done();
                    // start next action, disconnect event channel
                    p_Context.ChangeState(CStateDisconnectingEventChannel.Instance, p_Context.GetAction(HardwareInterface.EOperation.DisconnectEvent));
                }
                else if (l_InterruptReason == EInterruptReason.Timeout)
                {
                    l_Context.Logger.Error(String.Format("disconnect of {0} timed out after {1}ms", l_Context.CommandChannel, l_Timeout));
                    // Caught by the catch below, which handles a timeout the same way as any other
                    // failure.
                    throw new ExceptionTimeout();
                }
            }
            catch (Exception l_Exception)
            {
                l_Context.Logger.Error(String.Format("disconnect of {0} failed!", l_Context.CommandChannel), l_Exception);
                l_Action.Done();
                // The returned flag only selects 'succeeded' or 'skipped' in the warning. Unlike
                // the connect states, the exception is not rethrown, and control continues to the
                // event-channel step.
                bool l_AbortDone = l_Context.Connector.AbortDisconnect(l_Context.CommandChannel);
                l_Context.Logger.Warn(String.Format("abort disconnect of {0} {1}", l_Context.CommandChannel, 
                    l_AbortDone == true ? "succeeded" : "skipped"));
                // start next action, disconnect event channel
                p_Context.ChangeState(CStateDisconnectingEventChannel.Instance, p_Context.GetAction(HardwareInterface.EOperation.DisconnectEvent));
            }
        }
    }
}
