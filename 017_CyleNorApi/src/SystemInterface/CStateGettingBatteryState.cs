/*
 * Handles a battery-state request. It waits for the reply and translates it. On success it updates
 * the sensor's battery state; on an error reply it logs the error code. The response then goes to
 * the current command context, and RestoreHistory returns to the previous state. An optional
 * SensorEventBatteryStateChanged can arrive as the first parameter and is forwarded to
 * UpdateBatteryState. Command-interface errors are rethrown as ExceptionCleanupStop. Other
 * failures, including the timeout thrown inside the try, abort the command interpreter and become
 * ExceptionCleanupInitialize.
 */
using System;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.Communication;

namespace CyleNor.Api.SystemInterface
{
    internal class CStateGettingBatteryState : CStateProcessing
    {
        new private static CStateGettingBatteryState _Instance;

        new public static CStateGettingBatteryState Instance
        {
            get { return CStateGettingBatteryState._Instance; }
        }

        new public static void Create()
        {
            CStateGettingBatteryState._Instance = new CStateGettingBatteryState();
        }

        new public static void Delete()
        {
            CStateGettingBatteryState._Instance = null;
        }

        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            SensorEventBatteryStateChanged l_WeakBatteryEvent = null;
            // Parameters are optional. When present, element 0 must be a
            // SensorEventBatteryStateChanged, and this cast runs outside the try. When
            // p_Parameters is null, UpdateBatteryState receives null.
            if (p_Parameters != null)
                l_WeakBatteryEvent = (SensorEventBatteryStateChanged)p_Parameters[0];
            CSensorImplementation l_Context = (CSensorImplementation)p_Context;
            AsyncSubsystem.Action l_Action = p_Context.GetAction(EOperation.GetBatteryState);
            SyncObject<Message> l_SyncObj = (SyncObject<Message>)l_Action.GetServerSyncObj();
            CCommandSensor l_CommandContext = (CCommandSensor)p_Context.GetCurrentCommandContext();
            try
            {
                EInterruptReason l_InterruptReason = p_Context.WaitOnActionDone(l_SyncObj, EventPolls.Abort, l_Context.TcpTimeout);
                if (l_InterruptReason == EInterruptReason.Ok)
                {
                    // process command result
                    Response l_Response = l_Context.CommandInterpreter.Translate(l_SyncObj);
                    if (!l_Response.IsError)
                    {
                        // The battery state is updated only for a successful reply; an error reply
                        // still goes to AssembleResult below.
                        l_Context.UpdateBatteryState((SensorBatteryState)l_Response.Result, l_WeakBatteryEvent);
                    }
                    else
                    {
                        // {0:0000} pads the code to four digits; for example, error 42 logs as
                        // @E0042.
                        l_Context.Logger.Warn(String.Format("get battery failed with error @E{0:0000}", l_Response.ErrorCode));
                    }
                    l_CommandContext.AssembleResult(l_Response);
                    l_Action.Done();
                    // Unlike the motor-status and temperature states, this returns to whichever
                    // state was active before, not to CStateReady.
                    p_Context.RestoreHistory();
                }
                else if (l_InterruptReason == EInterruptReason.Timeout)
                {
                    l_Context.Logger.Error(String.Format("get battery timed out after {0}ms!", l_Context.TcpTimeout));
                    throw new ExceptionTimeout();
                }
            }
            catch (ExceptionCommandInterface l_Exception)
            {
                throw new ExceptionCleanupStop(l_Exception);
            }
            catch (Exception l_Exception)
            {
                // The ExceptionTimeout thrown above also lands here, after its own error log.
                l_Context.Logger.Error("get battery failed", l_Exception);
                l_Context.CommandInterpreter.Abort();
                throw new ExceptionCleanupInitialize(l_Exception);
            }
        }
    }
}
