/*
 * Waits for the motor-status reply, translates it and passes the response to the current command
 * context, logging the error code when the reply reports an error. It then marks the action done
 * and returns to CStateReady. Command-interface exceptions mark the action done and become
 * ExceptionCleanupStop. Other failures, including the timeout thrown inside the try, also abort
 * the command interpreter and become ExceptionCleanupInitialize.
 */
using System;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.Communication;

namespace CyleNor.Api.SystemInterface
{
    internal class CStateGettingMotorStatus : CStateProcessing
    {
        new private static CStateGettingMotorStatus _Instance;

        new public static CStateGettingMotorStatus Instance
        {
            get { return CStateGettingMotorStatus._Instance; }
        }

        new public static void Create()
        {
            CStateGettingMotorStatus._Instance = new CStateGettingMotorStatus();
        }

        new public static void Delete()
        {
            CStateGettingMotorStatus._Instance = null;
        }

        /// <summary>
        /// Private, so the singleton can only be built through Create.
        /// </summary>
        private CStateGettingMotorStatus()
        {
        }

        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            CSensorImplementation l_Context = (CSensorImplementation)p_Context;
            CActionGetMotorStatus l_Action = (CActionGetMotorStatus)l_Context.GetAction(HardwareInterface.EOperation.GetMotorStatus);
            SyncObject<Message> l_SyncObj = (SyncObject<Message>)l_Action.GetServerSyncObj();
            CCommandSensor l_CommandContext = (CCommandSensor)p_Context.GetCurrentCommandContext();
            try
            {
                // Any interrupt reason other than Ok or Timeout exits without Done or a state
                // change.
                EInterruptReason l_InterruptReason = p_Context.WaitOnActionDone(l_SyncObj, EventPolls.Abort, l_Context.TcpTimeout);
                if (l_InterruptReason == EInterruptReason.Ok)
                {
                    // process command result
                    Response l_Response = l_Context.CommandInterpreter.Translate(l_SyncObj);
                    // The response is handed on even when it reports an error, so the command
                    // always receives the sensor's answer once a reply has arrived.
                    l_CommandContext.AssembleResult(l_Response);
                    if (l_Response.IsError)
                    {
                        // @E{0:0000} pads to four digits; for example, 7 becomes @E0007.
                        l_Context.Logger.Warn(String.Format("get motor status failed with error @E{0:0000}", l_Response.ErrorCode));
                    }

                    l_Action.Done();
                    // continue with next state
                    p_Context.ChangeState(CStateReady.Instance);
                }
                else if (l_InterruptReason == EInterruptReason.Timeout)
                {
                    l_Context.Logger.Error(String.Format("get motor status timed out after {0}ms", l_Context.TcpTimeout));
                    // Thrown inside the try, so the generic catch below also aborts the
                    // interpreter for a timeout.
                    throw new ExceptionTimeout();
                }
            }
            catch (ExceptionCommandInterface l_Exception)
            {
                // Done is called in both catches before the wrapped exception is thrown.
                l_Action.Done();
                throw new ExceptionCleanupStop(l_Exception);
            }
            catch (Exception l_Exception)
            {
                l_Context.Logger.Error("get motor status failed", l_Exception);
                l_Action.Done();
                // Aborting the interpreter happens only for errors outside the command interface.
                l_Context.CommandInterpreter.Abort();
                throw new ExceptionCleanupInitialize(l_Exception);
            }
        }
    }
}
