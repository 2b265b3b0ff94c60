/*
 * Completes a ping on the command channel. Once the reply arrives, it is translated into the
 * command's result and the machine returns to ready. A timeout, a bad response or any other
 * exception is turned into a cleanup exception, and each exception path calls Done on the ping
 * action first.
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
    /// Summary description for StatePinging.
    /// </summary>
    class CStatePinging : CStateProcessing
    {
        static CStatePinging    _this   = null;
        public static new CStatePinging Instance { get { return _this; } }

        public static new void Create()
        {
            _this       = new CStatePinging();
        }


        public static new void Delete()
        {
            _this       = null;
        }


        /// <summary>
        /// Waits with the command interrupt and the TCP timeout. The result is assembled before
        /// Done, and the state changes last.
        /// </summary>
        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            CSensorImplementation sensor    = (CSensorImplementation)p_Context;
            CActionPing action              = (CActionPing)sensor.GetAction((uint)ScSystem.E_PING);
            SyncObject<Message> syncobj     = (SyncObject<Message>)action.GetServerSyncObj();
            CCommandSensor currentCommand   = (CCommandSensor)p_Context.GetCurrentCommandContext();
            try
            {
                EInterruptReason reason     = p_Context.WaitOnActionDone(syncobj, CCommon.COMMAND_INTERRUPT, sensor.TcpTimeout);
                if (reason == CMR.ACTION_COMPLETED)
                {
                    Response r              = sensor.CommandInterpreter.Translate(syncobj);
                    currentCommand.AssembleResult(r);
                    action.Done();
                    p_Context.ChangeState(CStateReady.Instance);
                }
                else if (reason == EInterruptReason.Timeout)
                {
                    sensor.Logger.Error(
                                          String.Format("ping timed out after {0}ms", sensor.TcpTimeout)
                                       );
                    // Caught by the handlers below like any other exception, so a timeout ends as
                    // a wrapped cleanup exception.
                    throw new ExceptionTimeout();
                }
           }
            catch (ExceptionCommandInterface e)
            {
                sensor.Logger.Error("bad response from sensor upon ping", e);
                action.Done();
                throw new ExceptionCleanupStop(e);
            }
            catch (Exception e)
            {
                sensor.Logger.Error("ping failed", e);
                action.Done();
                // Only the general case aborts the command interpreter; a bad response goes to the
                // cleanup-stop path without it.
                sensor.CommandInterpreter.Abort();
                throw new ExceptionCleanupInitialize(e);
            }
        }

    } // class
} // namespace
