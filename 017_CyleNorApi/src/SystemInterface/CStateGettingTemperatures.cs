/*
 * Waits for the temperature reply, translates it and passes the response to the current command
 * context, logging the error code if the reply reports one. It then marks the action done and
 * returns to CStateReady. Command-interface exceptions mark the action done and become
 * ExceptionCleanupStop. Any other failure, including the timeout thrown inside the try, also
 * aborts the command interpreter and becomes ExceptionCleanupInitialize.
 */
using System;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.Communication;

namespace CyleNor.Api.SystemInterface
{
    internal class CStateGettingTemperatures : CStateProcessing
    {
        new private static CStateGettingTemperatures _Instance;

        new public static CStateGettingTemperatures Instance
        {
            get { return CStateGettingTemperatures._Instance; }
        }

        new public static void Create()
        {
            CStateGettingTemperatures._Instance = new CStateGettingTemperatures();
        }

        new public static void Delete()
        {
            CStateGettingTemperatures._Instance = null;
        }

        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            CSensorImplementation l_Context = (CSensorImplementation)p_Context;
            AsyncSubsystem.Action l_Action = p_Context.GetAction(EOperation.GetTemperatures);
            SyncObject<Message> l_SyncObj = (SyncObject<Message>)l_Action.GetServerSyncObj();
            CCommandSensor l_CommandContext = (CCommandSensor)p_Context.GetCurrentCommandContext();
            try
            {
                // Waits up to TcpTimeout milliseconds or until the Abort poll fires. Any reason
                // other than Ok or Timeout exits with no Done and no transition.
                EInterruptReason l_InterruptReason = p_Context.WaitOnActionDone(l_SyncObj, EventPolls.Abort, l_Context.TcpTimeout);
                if (l_InterruptReason == EInterruptReason.Ok)
                {
                    // process command result
                    Response l_Response = l_Context.CommandInterpreter.Translate(l_SyncObj);
                    // An error reply is still assembled into the result before being logged.
                    l_CommandContext.AssembleResult(l_Response);
                    if (l_Response.IsError)
                    {
                        // {0:0000} pads the error code to four digits; for example, 15 logs as
                        // @E0015.
                        l_Context.Logger.Warn(String.Format("get temperature failed with error @E{0:0000}", l_Response.ErrorCode));
                    }

                    l_Action.Done();
                    // continue with next state
                    p_Context.ChangeState(CStateReady.Instance);
                }
                else if (l_InterruptReason == EInterruptReason.Timeout)
                {
                    l_Context.Logger.Error(String.Format("get temperature timed out after {0}ms", l_Context.TcpTimeout));
                    // Caught by the generic handler below, which logs it again as a failure.
                    throw new ExceptionTimeout();
                }
            }
            catch (ExceptionCommandInterface l_Exception)
            {
                // Command-interface errors skip the interpreter abort and request a stop cleanup
                // instead.
                l_Action.Done();
                throw new ExceptionCleanupStop(l_Exception);
            }
            catch (Exception l_Exception)
            {
                l_Context.Logger.Error("get temperature failed", l_Exception);
                l_Action.Done();
                // The interpreter is aborted after Done and before the wrapped exception is
                // thrown.
                l_Context.CommandInterpreter.Abort();
                throw new ExceptionCleanupInitialize(l_Exception);
            }
        }
    }
}
