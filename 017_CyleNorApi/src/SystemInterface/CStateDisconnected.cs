/*
 * Idle state between connections. Connect clears the accessible sensor data, stores the target IP
 * in the command-channel connect action and starts the two-step connect sequence. Shutdown moves
 * to CStateTerminated. Disconnect just re-enters this state, and both cleanup hooks are empty, so
 * a cleanup request arriving here changes nothing.
 */
using System;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.GeoMath;

namespace CyleNor.Api.SystemInterface
{
    internal class CStateDisconnected : CStateConfiguring
    {
        new private static CStateDisconnected _Instance;

        new public static CStateDisconnected Instance
        {
            get { return CStateDisconnected._Instance; }
        }

        new public static void Create()
        {
            CStateDisconnected._Instance = new CStateDisconnected();
        }

        new public static void Delete()
        {
            CStateDisconnected._Instance = null;
        }

        #region ConfigurationInterface

        public override void Connect(StateMachineContext p_Context, string targetIp)
        {
            CSensorImplementation l_Context = (CSensorImplementation)p_Context;
            SensorInterface l_SensorInterface = (SensorInterface)l_Context.GetInterface();
            // Cleared before any connect step runs; the IP is written back only by
            // CStateConnectingEventChannel once both channels succeed.
            l_SensorInterface.AccessibleSensorData.Reset();

            CActionConnectCommandChannel l_Action = (CActionConnectCommandChannel)p_Context.GetAction(HardwareInterface.EOperation.ConnectCommand);
            // The IP travels from this action to the event-channel action and then into the
            // accessible sensor data.
            l_Action.SensorIp = targetIp;
            p_Context.ChangeState(CStateConnectingCommandChannel.Instance, l_Action);
        }

        internal override void Shutdown(StateMachineContext p_Context)
        {
            p_Context.ChangeState(CStateTerminated.Instance);
        }

        #endregion ConfigurationInterface

        #region SystemInterface

        public override void Disconnect(StateMachineContext p_Context)
        {
            // Already disconnected, so a disconnect request re-enters this same state.
            p_Context.ChangeState(this);
        }

        #endregion SystemInterface

        /// <summary>
        /// Empty: this state and CleanupStop below leave the machine where it is.
        /// </summary>
        internal override void CleanupInitialize(StateMachineContext p_Context, Exception p_ExceptionContext)
        {
        }

        public override void CleanupStop(StateMachineContext p_Context, Exception p_ExceptionContext)
        {
        }
    }
}
