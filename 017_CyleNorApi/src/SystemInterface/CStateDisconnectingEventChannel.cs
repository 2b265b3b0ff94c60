/*
 * Last step of the disconnect sequence: waits for the event-channel disconnect action. It moves to
 * CStateDisconnected on success and also after a timeout or exception. On error it logs, marks the
 * action done and asks the connector to abort the event-channel disconnect. Nothing is rethrown,
 * so the machine ends up disconnected even when the channel did not close normally.
 */
using System;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.Communication;

namespace CyleNor.Api.SystemInterface
{
    internal class CStateDisconnectingEventChannel : CStateConfiguring
    {
        new private static CStateDisconnectingEventChannel _Instance;

        new public static CStateDisconnectingEventChannel Instance
        {
            get { return CStateDisconnectingEventChannel._Instance; }
        }

        new public static void Create()
        {
            CStateDisconnectingEventChannel._Instance = new CStateDisconnectingEventChannel();
        }

        new public static void Delete()
        {
            CStateDisconnectingEventChannel._Instance = null;
        }

        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            CSensorImplementation l_Context = (CSensorImplementation)p_Context;
            CActionDisconnectEventChannel l_Action = (CActionDisconnectEventChannel)p_Context.GetAction(HardwareInterface.EOperation.DisconnectEvent);
            try
            {
                int l_Timeout = l_Context.TcpTimeout;
                // Any interrupt reason other than Ok or Timeout exits with no state change and
                // without Done.
                EInterruptReason l_InterruptReason = p_Context.WaitOnActionDone(l_Action.GetServerSyncObj(), EventPolls.Abort, l_Timeout);
                if (l_InterruptReason == EInterruptReason.Ok)
                {
                    l_Context.Logger.Info(String.Format("disconnected {0}", l_Context.EventChannel));
                    l_Action.Done();
                    // CStateDisconnected is entered without an action; nothing further happens
                    // until Connect or Shutdown is called on it.
                    p_Context.ChangeState(CStateDisconnected.Instance);
                }
                else if (l_InterruptReason == EInterruptReason.Timeout)
                {
                    l_Context.Logger.Error(String.Format("disconnect of {0} timed out after {1}ms", l_Context.EventChannel, l_Timeout));
                    throw new ExceptionTimeout();
                }
            }
            catch (Exception l_Exception)
            {
                l_Context.Logger.Error(String.Format("disconnect of {0} failed!", l_Context.EventChannel), l_Exception);
                l_Action.Done();
                // The flag only chooses the wording of the warning below.
                bool l_AbortDone = l_Context.Connector.AbortDisconnect(l_Context.EventChannel);
                l_Context.Logger.Warn(String.Format("abort disconnect of {0} {1}", l_Context.EventChannel, 
                    l_AbortDone == true ? "succeeded" : "skipped"));
                // The same transition as on success, so a failed disconnect still ends in
                // CStateDisconnected.
                p_Context.ChangeState(CStateDisconnected.Instance);
            }
        }
    }
}
