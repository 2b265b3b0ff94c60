/*
 * Completes a ping on the event channel as a configuring step, then continues into a PIN status
 * query. The reply content is not translated or assembled into a result; completion alone moves
 * on. Failures follow the command-channel ping, except that the general case aborts the event
 * interpreter.
 */
using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.Communication;
using CyleNor.Api.HardwareInterface;
using ExceptionInterrupt = CyleNor.Api.AsyncSubsystem.ExceptionInterrupt;

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// Summary description for StatePingingEventChannel.
    /// </summary>
    class CStatePingingEventChannel : CStateConfiguring
    {
        static CStatePingingEventChannel    _this   = null;
        public static new CStatePingingEventChannel Instance { get { return _this; } }

        public static new void Create()
        {
            _this       = new CStatePingingEventChannel();
        }

        public static new void Delete()
        {
            _this       = null;
        }

        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            CSensorImplementation sensor    = (CSensorImplementation)p_Context;
            CActionPingEventChannel action  = (CActionPingEventChannel)sensor.GetAction((uint)ScSystem.E_PING_FOR_EVENTS);
            SyncObject<Message> syncobj     = (SyncObject<Message>)action.GetServerSyncObj();
            CCommandSensor currentCommand   = (CCommandSensor)p_Context.GetCurrentCommandContext();
            try
            {
                // Waits with the command interrupt and the TCP timeout. Other interrupt reasons
                // leave the action and the state untouched.
                EInterruptReason reason     = p_Context.WaitOnActionDone(syncobj, CCommon.COMMAND_INTERRUPT, sensor.TcpTimeout);
                if (reason == CMR.ACTION_COMPLETED)
                {
                    // Done is called on the ping action before the PIN action is prepared and the
                    // state changes.
                    action.Done();
                    CActionPin a            = (CActionPin)p_Context.GetAction((uint)ScSecurity.E_GET_PIN_STATUS);
                    // The PIN action is set up for a status query, with Pin set to -1, before
                    // being handed to the next state.
                    a.Pin                   = -1;
                    a.PinAction             = EPinAction.Status;
                    p_Context.ChangeState(CStateSecurityGettingPinStatus.Instance, a);
                }
                else if (reason == EInterruptReason.Timeout)
                {
                    sensor.Logger.Error(
                                          String.Format("ping on event channel timed out after {0}ms", sensor.TcpTimeout)
                                       );
                    // Thrown inside the try, so the handlers below catch it and rethrow it
                    // wrapped.
                    throw new ExceptionTimeout();
                }

            }
            catch (ExceptionCommandInterface e)
            {
                sensor.Logger.Error("bad response from sensor upon ping on event channel", e);
                action.Done();
                throw new ExceptionCleanupStop(e);
            }
            catch (Exception e)
            {
                sensor.Logger.Error("ping on event channel failed", e);
                action.Done();
                // Aborts the event interpreter, not the command interpreter that the
                // command-channel ping aborts.
                sensor.EventInterpreter.Abort();
                throw new ExceptionCleanupInitialize(e);
            }
        }


    } // class
} // namespace
