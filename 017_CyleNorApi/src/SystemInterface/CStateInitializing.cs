/*
 * Shared base class for the initialization states, supplying their failure handling and external
 * state. A lost device connection and an initialize cleanup both go through _DoDisconnect. That
 * method stops channel monitoring and then, whatever happens, moves to
 * CStateDisconnectingCommandChannel with the action from GetAction(18u). A stop cleanup only logs
 * and moves to CStateInitialized, so initialization ends without a disconnect. Every derived state
 * reports SensorState.Initializing to the outside.
 */
#region

using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;

#endregion

namespace CyleNor.Api.SystemInterface
{
    internal abstract class CStateInitializing : CStateSensor
    {
        #region Public Methods and Operators

        /// <summary>
        /// Logs the current state first, so the log shows which step lost the connection.
        /// </summary>
        internal override void DeviceConnectionLost(
            StateMachineContext p_Context)
        {
            var lImpl = (CSensorImplementation)p_Context;


            lImpl.Logger.Warn(
                string.Format(
                    "handling DeviceConnectionLost in state {0}",
                    p_Context.GetStateMachineEngine().GetCurrentState()));


            _DoDisconnect(p_Context);
        }


        /// <summary>
        /// Reached through ExceptionCleanupInitialize from the derived states; the logged exception
        /// is the one they wrapped.
        /// </summary>
        internal override void CleanupInitialize(
            StateMachineContext p_Context,
            Exception p_ExceptionContext)
        {
            var lImpl = (CSensorImplementation)p_Context;


            lImpl.Logger.Warn(
                string.Format(
                    "handling CleanupInitialize in state {0} " +
                    "due to error",
                    p_Context.GetStateMachineEngine().GetCurrentState()),
                p_ExceptionContext);


            _DoDisconnect(p_Context);
        }


        /// <summary>
        /// Reached through ExceptionCleanupStop; the remaining reads are skipped but the connection
        /// is kept.
        /// </summary>
        public override void CleanupStop(
            StateMachineContext p_Context,
            Exception p_ExceptionContext)
        {
            var lImpl = (CSensorImplementation)p_Context;


            lImpl.Logger.Warn(
                String.Format(
                    "handling CleanupStop in state {0} due to error",
                    p_Context.GetStateMachineEngine().GetCurrentState()),
                p_ExceptionContext);


            p_Context.ChangeState(CStateInitialized.Instance);
        }


        public override SensorState GetExternalState()
        {
            return SensorState.Initializing;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The inner catch logs and swallows errors from StopChannelMonitoring. The finally makes
        /// the state change happen even if logging itself throws.
        /// </summary>
        private void _DoDisconnect(StateMachineContext p_Context)
        {
            var lImpl = (CSensorImplementation)p_Context;

            try
            {
                try
                {
                    lImpl.StopChannelMonitoring();
                }
                catch (Exception lException)
                {
                    lImpl.Logger.Error(
                        "error while shutting down subsystem services!",
                        lException);
                }
            }
            finally
            {
                // The action from GetAction(18u) is passed as the parameter of the disconnecting
                // state.
                p_Context.ChangeState(
                    CStateDisconnectingCommandChannel.Instance,
                    p_Context.GetAction(18u));
            }
        }

        #endregion
    }
}
