/*
 * Handles the reply to a position stop for an axis, waiting with the TCP timeout. A successful
 * reply marks the axis Stopping and returns to the moving state, whose motor-stopped handler reads
 * that mark. A failed reply is logged and ends in ready. Timeouts and exceptions become cleanup
 * exceptions, and the command interpreter is aborted in every case except a bad response.
 */
using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.Communication;
using CyleNor.Api.EventInterface;
using CyleNor.Api.HardwareInterface;
using ExceptionInterrupt = CyleNor.Api.AsyncSubsystem.ExceptionInterrupt;

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// Summary description for StateStopping.
    /// </summary>
    class CStateStopping : CStatePositioning
    {
        static CStateStopping   _this   = null;
        public static new CStateStopping Instance { get { return _this; } }

        public static new void Create()
        {
            _this       = new CStateStopping();
        }


        public static new void Delete()
        {
            _this       = null;
        }


        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            CSensorImplementation sensor    = (CSensorImplementation)p_Context;
            CActionPositionStop action      = (CActionPositionStop)sensor.GetAction((uint)ScPositioner.E_POSITION_STOP);
            SyncObject<Message> syncobj     = (SyncObject<Message>)action.GetServerSyncObj();
            CCommandSensor currentCommand   = (CCommandSensor)p_Context.GetCurrentCommandContext();

            try
            {
                // Uses the command interrupt and the TCP timeout. Reasons other than completion or
                // timeout leave the state unchanged.
                EInterruptReason reason     = p_Context.WaitOnActionDone(syncobj, CCommon.COMMAND_INTERRUPT, sensor.TcpTimeout);
                if (reason == CMR.ACTION_COMPLETED)
                {
                    Response r      = sensor.CommandInterpreter.Translate(syncobj);
                    // The result is assembled and Done is called before the outcome is checked, so
                    // both branches below share these steps.
                    currentCommand.AssembleResult(r);
                    action.Done();
                    if (!r.IsError)
                    {
                        // The axis is marked stopping only after a successful reply, so the
                        // motor-stopped event in the moving state can tell a requested stop from
                        // one it did not request.
                        sensor.UpdateAxisState(action.Axis, AxisState.Stopping);
                        p_Context.ChangeState(CStateMoving.Instance);
                    }
                    else
                    {
                        sensor.Logger.Warn(
                                             String.Format(
                                                            "position stop {0} failed with error @E{1:0000}", 
                                                            action.Axis.ToString(),
                                                            r.ErrorCode
                                                          )
                                          );
                        // A rejected stop leaves the stored axis state unchanged and goes to
                        // ready.
                        p_Context.ChangeState(CStateReady.Instance);
                    }
                }
                else if (reason == EInterruptReason.Timeout)
                {
                    sensor.Logger.Warn(
                                         String.Format(
                                                        "position stop {0} timed out after {1}ms",
                                                        action.Axis.ToString(),
                                                        sensor.TcpTimeout
                                                      )
                                      );
                    // Caught by the handlers below, so the timeout ends as a wrapped cleanup
                    // exception. Unlike the other failure paths, it is logged as a warning rather
                    // than an error.
                    throw new ExceptionTimeout();
                }
            }
            catch (ExceptionCommandInterface e)
            {
                // A bad response is not logged here before the cleanup stop is requested.
                action.Done();
                throw new ExceptionCleanupStop(e);
            }
            catch (Exception e)
            {
                sensor.Logger.Error("position stop failed", e);
                action.Done();
                sensor.CommandInterpreter.Abort();
                throw new ExceptionCleanupInitialize(e);
            }
        }

    } // class
} // namespace
