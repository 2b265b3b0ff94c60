/*
 * Waits for an image snap reply, with a timeout scaled by the requested resolution. The response
 * goes to the command context and the action is marked done. If the snap succeeded, the machine
 * moves on to measuring the angle reference plane; an error reply logs its code and returns to
 * CStateReady. Command-interface exceptions mark the action done and become ExceptionCleanupStop.
 * Any other failure, including the timeout raised inside the try, also aborts the command
 * interpreter and becomes ExceptionCleanupInitialize.
 */
using System;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.Communication;

namespace CyleNor.Api.SystemInterface
{
    internal class CStateGettingImageSnap : CStateProcessing
    {
        new private static CStateGettingImageSnap _Instance;

        new public static CStateGettingImageSnap Instance
        {
            get { return CStateGettingImageSnap._Instance; }
        }

        new public static void Create()
        {
            CStateGettingImageSnap._Instance = new CStateGettingImageSnap();
        }

        new public static void Delete()
        {
            CStateGettingImageSnap._Instance = null;
        }

        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            CSensorImplementation l_Context = (CSensorImplementation)p_Context;
            CActionImageSnap l_Action = (CActionImageSnap)p_Context.GetAction(HardwareInterface.EOperation.ImageSnap);
            SyncObject<Message> l_SyncObj = (SyncObject<Message>)l_Action.GetServerSyncObj();
            CCommandSensor l_CommandContext = (CCommandSensor)l_Context.GetCurrentCommandContext();
            try
            {
                // The base TCP timeout is multiplied by a factor for the requested resolution. For
                // example, 2000 ms with a factor of 3 waits 6000 ms.
                int l_Timeout = l_Context.TcpTimeout * Definitions.GetTimeoutFactor(l_Action.ImageResolution);
                EInterruptReason l_InterruptReason = p_Context.WaitOnActionDone(l_SyncObj, EventPolls.Abort, l_Timeout);
                if (l_InterruptReason == EInterruptReason.Ok)
                {
                    // process command result
                    Response l_Response = l_Context.CommandInterpreter.Translate(l_SyncObj);
                    l_CommandContext.AssembleResult(l_Response);
                    // Done is called before branching, so both the success and the error path
                    // leave the action finished.
                    l_Action.Done();
                    // do not notify newly arrived images in InSituX, must be suppressed here!!!
                    if (!l_Response.IsError)
                    {
                        // continue with next state
                        // start next action, measure the angle reference plane
                        p_Context.ChangeState(CStateMeasuringAngle.Instance, p_Context.GetAction(HardwareInterface.EOperation.MeasureRefPlane));
                    }
                    else
                    {
                        // ImageResolution is cast to the enum only for its name in the log;
                        // {1:0000} pads the error code to four digits.
                        l_Context.Logger.Warn(String.Format("image snap {0} failed with error @E{1:0000}", (((ImageResolution)l_Action.ImageResolution).ToString()), l_Response.ErrorCode));
                        p_Context.ChangeState(CStateReady.Instance);
                    }
                }
                else if (l_InterruptReason == EInterruptReason.Timeout)
                {
                    l_Context.Logger.Error(String.Format("image snap {0} timed out after {1}ms", (((ImageResolution)l_Action.ImageResolution).ToString()), l_Timeout));
                    throw new ExceptionTimeout();
                }
            }
            catch (ExceptionCommandInterface l_Exception)
            {
                // Done runs in this catch and in the next one before the wrapped exception is
                // thrown.
                l_Action.Done();
                throw new ExceptionCleanupStop(l_Exception);
            }
            catch (Exception l_Exception)
            {
                // The exception is not passed to this log call; it is kept as the inner exception
                // of ExceptionCleanupInitialize.
                l_Context.Logger.Error(String.Format("image snap {0} failed", (((ImageResolution)l_Action.ImageResolution).ToString())));
                l_Action.Done();
                l_Context.CommandInterpreter.Abort();
                throw new ExceptionCleanupInitialize(l_Exception);
            }
        }
    }
}
