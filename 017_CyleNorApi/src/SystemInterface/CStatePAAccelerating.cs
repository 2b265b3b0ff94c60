/*
 * Waits for the sensor's reply to an absolute positioning request and turns it into axis motion or
 * a failed command. A clean reply marks both axes Moving and hands over to the moving state. Error
 * 3153 is tolerated when the command moves the horizontal axis: only Horizontal is then marked
 * Moving and the error is saved. Other errors complete the command and call RestoreHistory.
 * Timeouts, bad responses and other exceptions all end up as cleanup exceptions.
 */
using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.HardwareInterface;
using ExceptionInterrupt = CyleNor.Api.AsyncSubsystem.ExceptionInterrupt;

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// Summary description for StatePAAccelerating.
    /// </summary>
    class CStatePAAccelerating : CStatePositioning
    {
        static CStatePAAccelerating _this = null;
        public static new CStatePAAccelerating Instance { get { return _this; } }

        public static new void Create()
        {
            _this       = new CStatePAAccelerating();
        }

        public static new void Delete()
        {
            _this       = null;
        }

        /// <summary>
        /// Waits with the command interrupt and the TCP timeout. Any reason other than completion
        /// or timeout leaves the action and the state untouched.
        /// </summary>
        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            CSensorImplementation sensor    = (CSensorImplementation)p_Context;
            CActionPositionAbsolute action  = (CActionPositionAbsolute)sensor.GetAction((uint)ScPositioner.E_POSITION_ABSOLUTE);
            SyncObject<CyleNor.Api.Communication.Message> syncobj     = (SyncObject<CyleNor.Api.Communication.Message>)action.GetServerSyncObj();
            CCommandSensor currentCommand   = (CCommandSensor)p_Context.GetCurrentCommandContext();
            try
            {
                EInterruptReason reason     = p_Context.WaitOnActionDone(syncobj, CCommon.COMMAND_INTERRUPT, sensor.TcpTimeout);
                if (reason == CMR.ACTION_COMPLETED)
                {
                    Response r              = sensor.CommandInterpreter.Translate(syncobj);
                    currentCommand.AssembleResult(r);
                    action.Done();
                    if (!r.IsError)
                    {
                        sensor.UpdateAxisState(PositioningAxis.Both, AxisState.Moving);
                        p_Context.ChangeState(CStateMoving.Instance);
                    }
                    else if (r.ErrorCode == 3153 && IsHzMoving(currentCommand))
                    {
                        // Reached only for error 3153 when IsHzMoving holds. The error is saved
                        // and only Horizontal is marked Moving, so Vertical keeps its previous
                        // stored state.
                        sensor.SaveLastError( r.ErrorCode );
                        sensor.UpdateAxisState(PositioningAxis.Horizontal, AxisState.Moving);
                        p_Context.ChangeState(CStateMoving.Instance);
                    }
                    else
                    {
                        sensor.Logger.Warn(
                                          String.Format(
                                                        "position absolute to Hz={0:e}, V={1:e} failed with error @E{2:0000}", 
                                                        action.HzAngle,
                                                        action.VAngle,
                                                        r.ErrorCode
                                                       )
                                         );
                        // The command is signalled complete with the error response already
                        // assembled, and RestoreHistory is called instead of moving on.
                        currentCommand.SignalCompletion();
                        p_Context.RestoreHistory();
                    }   
                }
                else if (reason == EInterruptReason.Timeout)
                {
                    sensor.Logger.Error(
                                    String.Format("position absolute timed out after {0}ms", sensor.TcpTimeout)
                                    );
                    // Thrown inside the try, so one of the handlers below catches it and rethrows
                    // it wrapped in a cleanup exception.
                    throw new ExceptionTimeout();
                }
            }
            catch (ExceptionCommandInterface e)
            {
                // This handler must stay before the general one. A bad response calls Done and
                // requests a cleanup stop without aborting the interpreter.
                sensor.Logger.Error("bad response from sensor", e);
                action.Done();
                throw new ExceptionCleanupStop(e);
            }
            catch (Exception e)
            {
                sensor.Logger.Error(
                                 String.Format(
                                                "position absolute to Hz={0:e}, V={1:e} failed", 
                                                action.HzAngle,
                                                action.VAngle
                                               ), 
                                 e
                                );
                action.Done();
                // Any other failure also aborts the command interpreter before requesting a
                // cleanup initialize.
                sensor.CommandInterpreter.Abort();
                throw new ExceptionCleanupInitialize(e);
            }
        }

        /// <summary>
        /// True for an Hz/V absolute command, or for a plain absolute command on both axes. For
        /// example, an absolute command on Vertical alone returns false, so error 3153 is then
        /// handled as a failure.
        /// </summary>
        private bool IsHzMoving(CCommandSensor p_Command)
        {
            CommandPositionAbsoluteHzV hzv   = p_Command as CommandPositionAbsoluteHzV;
            CommandPositionAbsolute    abs   = p_Command as CommandPositionAbsolute;
            return (    hzv != null 
                     || (abs != null && abs.Axis == PositioningAxis.Both) 
                   );
        }


    }
}
