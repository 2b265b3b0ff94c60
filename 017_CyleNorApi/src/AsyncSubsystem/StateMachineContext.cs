/*
 * Context handed to states and commands. It forwards state changes, action lookups and history
 * restore to the StateMachineEngine it holds, and leaves the waiting itself to subclasses. The
 * ChangeState overloads only record the next state on the engine and start any given actions; the
 * transition runs later in the engine's Run loop. The single-argument WaitOnActionDone overloads
 * fill in the default wake mask and a zero timeout. _StateMachineEngine is not assigned here, so a
 * subclass must set it before any forwarding method is used.
 */
using System;

namespace CyleNor.Api.AsyncSubsystem
{
    internal abstract class StateMachineContext
    {
        protected StateMachineEngine _StateMachineEngine;

        protected StateMachineContext()
        {
        }

        internal void ChangeState(State nextState, Action[] actionArray, Object[] parameters)
        {
            _StateMachineEngine.ChangeState(nextState, actionArray, parameters);
        }

        internal void ChangeState(State nextState, Action[] actionArray)
        {
            _StateMachineEngine.ChangeState(nextState, actionArray);
        }

        internal void ChangeState(State nextState, params Object[] parameters)
        {
            _StateMachineEngine.ChangeState(nextState, parameters);
        }

        /// <summary>
        /// Casting null to Object[] picks the engine's parameters overload; a bare null would be
        /// ambiguous between the Action[] and Object[] two-argument overloads.
        /// </summary>
        internal void ChangeState(State nextState)
        {
            _StateMachineEngine.ChangeState(nextState, (Object[])null);
        }

        internal void ChangeState(State nextState, Action singleAction, params object[] parameters)
        {
            _StateMachineEngine.ChangeState(nextState, singleAction, parameters);
        }

        internal void ChangeState(State nextState, Action singleAction)
        {
            // The engine wraps singleAction in a one-element array and calls Execute on it, so
            // singleAction must not be null.
            _StateMachineEngine.ChangeState(nextState, singleAction, null);
        }

        public virtual void RestoreHistory()
        {
            // HistoryState holds what SaveHistory returned at the last ChangeState, and that is
            // null for states keeping the default. In that case no next state is recorded and
            // nothing happens. The ChangeState made here also saves history again, overwriting the
            // value just read.
            State nextState = _StateMachineEngine.HistoryState;
            ChangeState(nextState);
        }

        public virtual Action GetAction(uint id)
        {
            return _StateMachineEngine.GetAction(id);
        }

        public abstract string GetContextID();
        public abstract EInterruptReason WaitOnActionDone(SyncObjArray p_SyncArray, uint p_WakeUpMask, int p_Timeout, out int p_SignalledIndex);
        public abstract EInterruptReason WaitOnActionDone(SyncObject p_SyncObj, uint p_WakeUpMask, int p_Timeout);

        public virtual EInterruptReason WaitOnActionDone(SyncObjArray p_SyncArray)
        {
            uint wakeupMask = InterruptReasonMask.WakeMaskDefault;
            int timeout = 0;
            int p_SignalledIndex;
            return WaitOnActionDone(p_SyncArray, wakeupMask, timeout, out p_SignalledIndex);
        }

        public virtual EInterruptReason WaitOnActionDone(SyncObject p_SyncObj)
        {
            uint wakeupMask = InterruptReasonMask.WakeMaskDefault;
            int timeout = 0;
            return WaitOnActionDone(p_SyncObj, wakeupMask, timeout);
        }

        public StateMachineEngine GetStateMachineEngine()
        {
            return _StateMachineEngine;
        }

        public Command GetCurrentCommandContext()
        {
            return _StateMachineEngine.CurrentCommandContext;
        }
        /// <summary>
        /// Makes the client SyncObj active accroding to the singalled index.
        /// </summary>
        /// <param name="p_Command"></param>
        public void RetainClientSyncObj(Command p_Command)
        {
            // Stores the command's last sync object on the engine, where AddClientSyncObjToSignal
            // and Cleanup later pick it up.
            _StateMachineEngine.ClientSyncObj = p_Command.GetClientSyncObj();
        }
    }
}
