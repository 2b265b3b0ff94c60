/*
 * Waits for the command-channel connect action to finish. On success, it passes the target IP to
 * the event-channel connect action and moves to CStateConnectingEventChannel. A timeout is raised
 * as ExceptionTimeout inside the try, so it reaches the same catch as any other failure. That
 * catch marks the action done, aborts the pending command-channel connect on the connector and
 * rethrows the error wrapped in ExceptionCleanupInitialize. The state is a static singleton that
 * exists only between Create and Delete.
 */
using System;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.Communication;
using CyleNor.Api.GeoMath;

namespace CyleNor.Api.SystemInterface
{
    internal class CStateConnectingCommandChannel: CStateConfiguring
    {
        /// <summary>
        /// Hides the base class singleton with 'new'; Instance returns null until Create has run
        /// and again after Delete.
        /// </summary>
        new private static CStateConnectingCommandChannel _Instance;

        new public static CStateConnectingCommandChannel Instance
        {
            get { return CStateConnectingCommandChannel._Instance; }
        }

        new public static void Create()
        {
            CStateConnectingCommandChannel._Instance = new CStateConnectingCommandChannel();
        }

        new public static void Delete()
        {
            CStateConnectingCommandChannel._Instance = null;
        }

        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            CSensorImplementation l_Context = (CSensorImplementation)p_Context;
            CActionConnectCommandChannel l_Action = (CActionConnectCommandChannel)p_Context.GetAction(HardwareInterface.EOperation.ConnectCommand);
            try
            {
                int l_Timeout = l_Context.TcpTimeout;
                l_Context.Logger.Info(String.Format("... waiting for response for {0}ms", l_Timeout));

                // Blocks until the action's sync object signals, the Abort poll fires or l_Timeout
                // milliseconds pass. A result other than Ok or Timeout leaves Do with no state
                // change and without calling Done.
                EInterruptReason l_InterruptReason = p_Context.WaitOnActionDone(l_Action.GetServerSyncObj(), EventPolls.Abort, l_Timeout);
                if (l_InterruptReason == EInterruptReason.Ok)
                {
                    l_Context.Logger.Info("... succeeded");
                    l_Action.Done();
                    // start the next task: connect the event channel
                    CActionConnectEventChannel l_ActionNew = (CActionConnectEventChannel)p_Context.GetAction(HardwareInterface.EOperation.ConnectEvent);
                    // The IP stored by CStateDisconnected.Connect is carried forward so that the
                    // event channel connects to the same sensor.
                    l_ActionNew.SensorIp = l_Action.SensorIp;
                    p_Context.ChangeState(CStateConnectingEventChannel.Instance, l_ActionNew);
                }
                else if (l_InterruptReason == EInterruptReason.Timeout)
                {
                    l_Context.Logger.Error(String.Format("... timed out after {0}ms", l_Timeout));
                    // Thrown inside the try so that the catch below does the cleanup for a timeout
                    // as well.
                    throw new ExceptionTimeout();
                }
            }
            catch (Exception l_Exception)
            {
                l_Context.Logger.Info("... failed", l_Exception);
                l_Action.Done();
                l_Context.Connector.AbortConnect(l_Context.CommandChannel);
                throw new ExceptionCleanupInitialize(l_Exception);
            }
        }

        public override SensorState GetExternalState()
        {
            return SensorState.Connecting;
        }
    }
}
