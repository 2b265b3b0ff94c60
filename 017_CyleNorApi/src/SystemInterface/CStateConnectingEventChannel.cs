/*
 * Second step of the connect sequence: waits for the event-channel connect action to finish. On
 * success, it writes the sensor IP into the interface's accessible sensor data, marks the action
 * done, starts channel monitoring and moves to CStatePingingEventChannel with the ping action. Any
 * failure, including the timeout raised inside the try, marks the action done, aborts the
 * event-channel connect and rethrows as ExceptionCleanupInitialize. The IP therefore reaches the
 * accessible data only after both channels have connected.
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
    internal class CStateConnectingEventChannel: CStateConfiguring
    {
        new private static CStateConnectingEventChannel _Instance;

        new public static CStateConnectingEventChannel Instance
        {
            get { return CStateConnectingEventChannel._Instance; }
        }

        new public static void Create()
        {
            CStateConnectingEventChannel._Instance = new CStateConnectingEventChannel();
        }

        new public static void Delete()
        {
            CStateConnectingEventChannel._Instance = null;
        }

        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            CSensorImplementation l_Context = (CSensorImplementation)p_Context;
            CActionConnectEventChannel l_Action = (CActionConnectEventChannel)p_Context.GetAction(HardwareInterface.EOperation.ConnectEvent);
            try
            {
                int l_Timeout = l_Context.TcpTimeout;
                l_Context.Logger.Info(String.Format("... waiting for response for {0}ms", l_Timeout));

                // Same wait as in the command-channel step. Any interrupt reason other than Ok or
                // Timeout exits with no transition and without Done.
                EInterruptReason l_InterruptReason = p_Context.WaitOnActionDone(l_Action.GetServerSyncObj(), EventPolls.Abort, l_Timeout);
                if (l_InterruptReason == EInterruptReason.Ok)
                {
                    l_Context.Logger.Info("... succeeded");
                    // update sensor ip
                    SensorInterface l_SensorInterface = (SensorInterface)l_Context.GetInterface();
                    // The IP is published only here. A failure in either connect step leaves the
                    // accessible data as it was after the Reset in CStateDisconnected.Connect.
                    l_SensorInterface.AccessibleSensorData.SensorIp = l_Action.SensorIp;
                    // Done is called after the IP has been copied from the action and before
                    // monitoring starts and the state changes.
                    l_Action.Done();
                    // start sensor monitoring
                    l_Context.StartChannelMonitoring();
                    // start the next task, ping level interface
                    p_Context.ChangeState(CStatePingingEventChannel.Instance, p_Context.GetAction(HardwareInterface.EOperation.PingingEvent));
                }
                else if (l_InterruptReason == EInterruptReason.Timeout)
                {
                    l_Context.Logger.Error(String.Format("... timed out after {0}ms", l_Timeout));
                    throw new ExceptionTimeout();
                }
            }
            catch (Exception l_Exception)
            {
                l_Context.Logger.Info("... failed", l_Exception);
                l_Action.Done();
                // Only the event channel is aborted here; this catch does not touch the command
                // channel connected in the previous state.
                l_Context.Connector.AbortConnect(l_Context.EventChannel);
                throw new ExceptionCleanupInitialize(l_Exception);
            }
        }

        public override SensorState GetExternalState()
        {
            return SensorState.Connecting;
        }
    }
}
