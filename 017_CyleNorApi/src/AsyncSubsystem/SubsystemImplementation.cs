/*
 * Context that binds a Subsystem to a state machine engine and a worker thread. InitInstance
 * creates the thread, builds the engine's states and actions, then starts the thread.
 * DispatchCommand runs a command on the engine and turns failures into cleanup. Waits on sync
 * objects are delegated to the thread's WaitOnActionDone with a wake mask and timeout, and queue
 * control and the timer are forwarded to the thread as well. _StateMachineEngine comes from the
 * base class and must be assigned by a subclass before InitInstance.
 */
using System;

namespace CyleNor.Api.AsyncSubsystem
{
    internal class SubsystemImplementation : StateMachineContext
    {
        protected Subsystem _Subsystem;
        private ThreadWorkImplementation _Thread;

        public int TimerInterval
        {
            get { return _Thread.TimerInterval; }
        }

        public SubsystemImplementation(Subsystem p_Interface)
        {
            _Subsystem = p_Interface;
        }

        public virtual void InitInstance()
        {
            // The thread is created before the engine is built and started only after Create, so
            // the engine has its states and actions before the thread runs.
            _Thread = new ThreadWorkImplementation(this, _Subsystem.GetSubsystemID());
            _StateMachineEngine.Create();
            _Thread.Start();
        }

        public virtual void ExitInstance()
        {
            _StateMachineEngine.DeleteStateMachine();
            _Thread.Terminate();
            _Thread = null;
        }

        public virtual void DispatchCommand(Command p_Command)
        {
            try
            {
                _StateMachineEngine.Run(p_Command);
            }
            catch (ExceptionCleanupStop e)
            {
                // ExceptionCleanupStop cancels all actions with this exception, then runs a
                // CleanupStop command through a nested DispatchCommand and waits on its sync
                // object before rethrowing. If the current state keeps the default CleanupStop,
                // the nested call throws ExceptionInvalidState, and that propagates instead.
                _StateMachineEngine.Cleanup(e);
                CommandCleanupStop cleanupStop = new CommandCleanupStop(this, e);
                DispatchCommand(cleanupStop);
                // Wait for the PrtSubsystemCore thread to exit in case that the Subsystem is to be used again.
                cleanupStop.GetClientSyncObj().Synchronize();
                throw;
            }
            catch (ExceptionCleanupInitialize ex)
            {
                // Same sequence as the stop case, but it runs CleanupInitialize on the current
                // state.
                _StateMachineEngine.Cleanup(ex);
                CommandCleanupInitialize cleanupInitial = new CommandCleanupInitialize(this, ex);
                DispatchCommand(cleanupInitial);
                // Wait for the PrtSubsystemCore thread to exit in case that the Subsystem is to be used again.
                cleanupInitial.GetClientSyncObj().Synchronize();
                throw;
            }
            catch (ExceptionInvalidState)
            {
                // Invalid-state errors pass up unchanged and trigger no cleanup, so a command
                // rejected by the current state leaves actions and state as they were.
                throw;
            }
            catch (ExceptionError ex)
            {
                // A subclass can absorb an ExceptionError by returning true from
                // HandleErrorException. The exception is still rethrown; only the cleanup is
                // skipped.
                if (!HandleErrorException(ex))
                {
                    _StateMachineEngine.Cleanup();
                    CommandCleanupInitialize cleanupInitial = new CommandCleanupInitialize(this, ex);
                    DispatchCommand(cleanupInitial);
                    // Wait for the PrtSubsystemCore thread to exit in case that the Subsystem is to be used again.
                    cleanupInitial.GetClientSyncObj().Synchronize();
                    throw new ExceptionCleanupInitialize();
                }
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception gets the same cleanup as an unhandled ExceptionError. The
                // original is passed only to the cleanup command, and the caller sees a new
                // ExceptionCleanupInitialize.
                _StateMachineEngine.Cleanup();
                CommandCleanupInitialize cleanupInitial = new CommandCleanupInitialize(this, ex);
                DispatchCommand(cleanupInitial);
                // Wait for the PrtSubsystemCore thread to exit in case that the Subsystem is to be used again.
                cleanupInitial.GetClientSyncObj().Synchronize();
                throw new ExceptionCleanupInitialize();
            }
        }

        /// <summary>
        /// A subsystem can handle errors in this function and take an action such as changing the state.
        /// </summary>
        /// <param name="p_Exception"></param>
        /// <returns>true if the exception is handled otherwise false</returns>
        protected virtual bool HandleErrorException(ExceptionError p_Exception)
        {
            return false;
        }

        protected virtual void ResetWaitReasonFlags()
        {
        }

        public virtual void AddCommand(Command p_Command, EAsyncCallQueue p_Priority)
        {
            _Thread.AddCommand(p_Command, p_Priority, false);
        }

        public virtual string GetCurrentState()
        {
            return _StateMachineEngine.GetCurrentState();
        }

        public override String GetContextID()
        {
            return _Subsystem.GetSubsystemID();
        }

        public override EInterruptReason WaitOnActionDone(SyncObjArray p_SyncArray)
        {
            // dummy receives the signalled index, which this overload discards.
            int dummy;
            return WaitOnActionDone(p_SyncArray, InterruptReasonMask.WakeMaskDefault, 0, out dummy);
        }

        public override EInterruptReason WaitOnActionDone(SyncObjArray p_SyncArray, uint p_WakeUpMask, int p_Timeout, out int p_SignalledIndex)
        {
            // Subclass wait-reason flags are reset before every wait; the base implementation does
            // nothing.
            ResetWaitReasonFlags();
            return _Thread.WaitOnActionDone(p_SyncArray, p_WakeUpMask, p_Timeout, out p_SignalledIndex);
        }

        public override EInterruptReason WaitOnActionDone(SyncObject p_SyncObj)
        {
            return WaitOnActionDone(p_SyncObj, InterruptReasonMask.WakeMaskDefault, 0);
        }

        public override EInterruptReason WaitOnActionDone(SyncObject p_SyncObj, uint p_WakeUpMask, int p_Timeout)
        {
            int dummy;
            // A single object is wrapped in a one-element array so that both overloads share the
            // thread's array wait.
            SyncObjArray subsystemThreadWork = new SyncObjArray();
            subsystemThreadWork.Add(p_SyncObj);
            return WaitOnActionDone(subsystemThreadWork, p_WakeUpMask, p_Timeout, out dummy);
        }

        public virtual Subsystem GetInterface()
        {
            return _Subsystem;
        }

        public virtual void SuspendCommandQueue(EAsyncCallQueue p_Queue)
        {
            _Thread.SuspendCommandQueue(p_Queue);
        }

        public virtual void ResumeCommandQueue(EAsyncCallQueue p_Queue)
        {
            _Thread.ResumeCommandQueue(p_Queue);
        }

        public virtual void FlushCommandQueue(EAsyncCallQueue p_Queue)
        {
            _Thread.FlushCommandQueue(p_Queue);
        }

        public virtual void SetStepWiseMode(bool p_Enabled)
        {
            _StateMachineEngine.StepWiseEnabled = p_Enabled;
        }

        public virtual void NextStep()
        {
            _StateMachineEngine.NextStep();
        }

        public virtual void StartTimer(double p_Period)
        {
            _Thread.StartTimer(p_Period);
        }

        public virtual void StopTimer()
        {
            _Thread.StopTimer();
        }
    }
}
