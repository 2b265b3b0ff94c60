/*
 * A single-instance state used while shutting down. It waits for the reply to the set-image-mode
 * command that was already sent, records the live image as disabled if the reply is not an error,
 * and then moves to the state that disconnects the command channel. Create must run before
 * Instance returns anything but null. Timeouts and failures are turned into cleanup exceptions.
 */
#region Using directives

using System;

using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.HardwareInterface;

#endregion

namespace CyleNor.Api.SystemInterface
{
    #region CStateTerminatingProcessing

    /// <summary>
    /// Inherits the CStateProcessing class. It represents the Terminating Processing state for the 
    /// Sensor Interface. 
    /// </summary>
    class CStateTerminatingProcessing : CStateProcessing
    {
        /// <summary>
        /// Null until Create runs and again after Delete, so Instance returns null outside that
        /// span.
        /// </summary>
        private static CStateTerminatingProcessing _Instance;

        /// <summary>
        /// Create the CStateTerminatingProcessing object.
        /// </summary>
        public static void Create()
        {
            CStateTerminatingProcessing._Instance = new CStateTerminatingProcessing();
        }

        /// <summary>
        /// Delete CStateTerminatingProcessing object.
        /// </summary>
        public static void Delete()
        {
            CStateTerminatingProcessing._Instance = null;
        }

        /// <summary>
        /// The only CStateTerminatingProcessing object.
        /// </summary>
        public static CStateTerminatingProcessing Instance
        {
            get { return (CStateTerminatingProcessing._Instance); }
        }

        /// <summary>
        /// Has the actions to be executed in this state.
        /// </summary>
        /// <param name="p_Context">The context the state machine resides in.</param>
        /// <param name="p_Parameters">Has all parameters necessary.</param>
        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            CSensorImplementation context = (CSensorImplementation)p_Context;
            CActionSetImageMode actionSetImageMode = (CActionSetImageMode)p_Context.GetAction(
                (uint)ESensorStateMachineAction.ActionSetImageMode);
            // This state does not send anything; it only waits on the sync object that the
            // set-image-mode action already issued.
            SyncObject<CyleNor.Api.Communication.Message> syncObj = (SyncObject<CyleNor.Api.Communication.Message>)actionSetImageMode.GetServerSyncObj();

            try
            {
                // Blocks until the reply arrives, an interrupt selected by the 67u mask occurs, or
                // TcpTimeout milliseconds pass.
                EInterruptReason interruptReason = p_Context.WaitOnActionDone(syncObj, 67u, context.TcpTimeout);
                // Only ActionsDone and Timeout are handled; any other interrupt reason leaves Do
                // without calling Done and without changing state.
                if (interruptReason == EInterruptReason.ActionsDone)
                {
                    Response response = context.CommandInterpreter.Translate(syncObj);
                    if (!response.IsError)
                    {
                        context.UpdateImageMode(ImageMode.LiveImageDisabled);
                    }
                    else
                    {
                        // An error reply is only logged and the cached image mode stays as it was,
                        // but the state still moves on to disconnecting.
                        context.Logger.Warn(string.Format(
                            "image mode {0} failed with error @E{1:0000}",
                            actionSetImageMode.ImageMode.ToString(),
                            response.ErrorCode
                            ));
                    }
                    // Done runs for both reply outcomes, before the state changes.
                    actionSetImageMode.Done();

                    p_Context.ChangeState(
                        CStateDisconnectingCommandChannel.Instance,
                        p_Context.GetAction((uint)ESensorStateMachineAction.ActionDisconnectCommandChannel)
                        );
                }
                else if (interruptReason == EInterruptReason.Timeout)
                {
                    context.Logger.Error(string.Format(
                        "image mode {0} timed out after {1}ms",
                        actionSetImageMode.ImageMode.ToString(),
                        context.TcpTimeout
                        ));
                    // Thrown inside the try, so one of the catch blocks below handles it and calls
                    // Done before rethrowing.
                    throw new ExceptionTimeout();
                }
            }
            catch (CyleNor.Api.CommandInterface.ExceptionCommandInterface ex)
            {
                actionSetImageMode.Done();
                // Command-interface failures leave the interpreter running and request a cleanup
                // stop.
                throw new ExceptionCleanupStop(ex);
            }
            catch (Exception ex)
            {
                context.Logger.Error(string.Format("image mode {0} failed", actionSetImageMode.ImageMode.ToString()), ex);

                actionSetImageMode.Done();

                // Any other failure aborts the command interpreter before asking for the cleanup
                // to re-initialise.
                context.CommandInterpreter.Abort();
                throw new ExceptionCleanupInitialize(ex);
            }
        }
    }

    #endregion
}
