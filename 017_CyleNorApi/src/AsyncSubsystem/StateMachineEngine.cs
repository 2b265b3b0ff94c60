/*
 * Runs a state machine one command at a time. Create builds the states and indexes the actions by
 * ID; Run executes a command against the current state and then performs every transition
 * requested along the way. ChangeState saves history, records the next state and parameters, and
 * starts actions at once. Run's loop then applies the recorded transition with Exit,
 * OnStateChange, Enter and Do, so a Do that requests another change keeps the loop going. In
 * step-wise mode each transition waits until NextStep signals the step object. Cleanup cancels all
 * actions and fails the retained client sync object.
 */
using System;
using System.Collections;

namespace CyleNor.Api.AsyncSubsystem
{
    internal abstract class StateMachineEngine
    {
        private static bool     _TraceEnabled;
        private Command         _CommandContext;
        private bool            _StepwiseEnabled;
        protected SyncObject    _StepSyncObj;
        /// <summary>
        /// Set through StateMachineContext.RetainClientSyncObj; read by AddClientSyncObjToSignal
        /// and ClearClientSyncObj, and failed and cleared by Cleanup.
        /// </summary>
        private SyncObject      _ClientSyncObj;
        private State           _InitialState;
        private State           _CurrentState;
        private State           _NextState;
        private Object[]        _Parameters;
        protected StateMachineContext _Context;
        private State           _HistoryState;
        private Hashtable       _Actions;

        public bool StepWiseEnabled
        {
            set { _StepwiseEnabled = value; }
        }

        public State HistoryState
        {
            get { return _HistoryState; }
            set { _HistoryState = value; }
        }

        public State InitialState
        {
            get { return _InitialState; }
        }


        public Command CurrentCommandContext
        {
            get{return _CommandContext;}
        }

        public SyncObject ClientSyncObj
        {
            set
            {
                lock (this)
                {
                    _ClientSyncObj = value;
                }
            }
        }

        protected StateMachineEngine(StateMachineContext context)
        {
            _Context = context;
            _Actions = new Hashtable();
            _StepSyncObj = new SyncObject();
        }

        /// <summary>
        /// Must run before Run, because _CurrentState is null until then. A null action array
        /// registers no actions, and two actions with the same ID make Hashtable.Add throw
        /// ArgumentException.
        /// </summary>
        public virtual void Create()
        {
            _InitialState = BuildStateMachine();
            _CurrentState = _InitialState;
            Action[] actionArray = CreateActions();
            for (int i = 0; (actionArray != null) && (i < actionArray.GetLength(0)); i++)
            {
                Action action = actionArray[i];
                uint id = action.GetID();
                _Actions.Add(id, action);
            }
        }

        /// <summary>
        /// Sucessful Execution of the command will result in a signal Done
        /// </summary>
        /// <param name="p_Cmd"></param>
        public virtual void Run(Command p_Cmd)
        {
            // Stays false when p_Cmd is null, so a null command only drains pending transitions.
            bool signalCompletion = false;
            try
            {
                _CommandContext = p_Cmd;
                if (p_Cmd != null)
                {
                    signalCompletion = p_Cmd.Execute(_CurrentState);
                    p_Cmd.SignalExecution();
                }

                // Each pass consumes one recorded transition. For example, a command that moves A
                // to B, followed by B.Do moving to C, gives two passes: A exits and B is entered,
                // then B exits and C is entered.
                while (_NextState != null)
                {
                    if (_StepwiseEnabled)
                    {
                        // Blocks until NextStep signals the step object, then resets it so the
                        // next transition waits again.
                        _Context.WaitOnActionDone(_StepSyncObj);
                        _StepSyncObj.ResetCompletion();
                    }

                    _CurrentState.Exit(_Context);

                    // Parameters are copied out and the fields cleared before Enter and Do, so a
                    // ChangeState made there records fresh values instead of being wiped
                    // afterwards.
                    Object[] parameters = _Parameters;
                    _CurrentState = _NextState;

                    _NextState = null;
                    _Parameters = null;
                    OnStateChange(_CurrentState, parameters);
                    _CurrentState.Enter(_Context);
                    _CurrentState.Do(_Context, parameters);
                }

                // Reached only when nothing threw, and after all transitions. The finally block
                // clears the command context either way.
                if (signalCompletion)
                {
                    p_Cmd.SignalCompletion();
                }
            }
            finally
            {
                _CommandContext = null;
            }
        }

        public virtual void ChangeState(State nextState, Action[] actionArray, Object[] parameters)
        {
            // History comes from the current state at request time, before the transition runs. A
            // second ChangeState before Run applies the first overwrites the pending next state
            // and parameters.
            HistoryState = _CurrentState.SaveHistory(_Context);

            _NextState = nextState;
            _Parameters = parameters;

            // Actions start immediately, before the current state exits.
            if (actionArray != null)
            {
                for (int i = 0; i < actionArray.Length; i++)
                {
                    actionArray[i].Execute();
                }
            }
        }

        public void ChangeState(State nextState, Action[] actionArray)
        {
            ChangeState(nextState, actionArray, null);
        }

        public void ChangeState(State nextState, Action singleAction, object[] parameters)
        {
            Action[] actionArray = new Action[] { singleAction };
            ChangeState(nextState, actionArray, parameters);
        }

        public void ChangeState(State nextState, Object[] parameters)
        {
            Action[] actionArray = null;
            ChangeState(nextState, actionArray, parameters);
        }

        public virtual void Cleanup()
        {
            Cleanup(new ExceptionCleanupStop());
        }

        /// <summary>
        /// Every registered action is cancelled with the same exception, in Hashtable enumeration
        /// order. Then the retained client sync object is failed and dropped.
        /// </summary>
        public virtual void Cleanup(ExceptionCleanup exception)
        {
            IDictionaryEnumerator enumerator = _Actions.GetEnumerator();
            enumerator.Reset();
            while (enumerator.MoveNext())
            {
                Action action = (Action)enumerator.Value;
                action.Cancel(exception);
            }
            AttachException(ref _ClientSyncObj, exception);
        }

        /// <summary>
        /// Attach a local exception to a local asynchronious server SynObj and release.
        /// </summary>
        /// <param name="p_SyncObj"></param>
        /// <param name="p_Exception"></param>
        protected void AttachException(ref SyncObject p_SyncObj, ExceptionCleanup p_Exception)
        {
            // The caller's reference is cleared through ref, so the same field cannot be failed
            // twice.
            if (p_SyncObj != null)
            {
                p_SyncObj.AttachException(p_Exception);
                p_SyncObj = null;
            }
        }

        /// <summary>
        /// Adds the current client SyncObj to the supplied SyncObjArray in case i was sent with the DoCommand.
        /// </summary>
        /// <param name="p_SyncObjArray"></param>
        protected void AddClientSyncObjToSignal(ref SyncObjArray p_SyncObjArray)
        {   // Add the current state's client SyncObj
            // Adds nothing when no client sync object is retained.
            if (_ClientSyncObj != null)
            {
                p_SyncObjArray.Add(_ClientSyncObj);
            }
        }

        public virtual String GetCurrentState()
        {
            string lastState = string.Empty;
            // _CurrentState is read into a local once, so the null check and ToString see the same
            // state. An empty string is returned before Create.
            State localState = _CurrentState;

            if (localState != null)
            {
                lastState = localState.ToString();
                if (_StepwiseEnabled)
                {
                    lastState = lastState + "[step wise]";
                }
            }
            return lastState;
        }

        public virtual Action GetAction(uint p_Id)
        {
            // The Hashtable indexer yields null for a missing key, so an unknown ID returns null
            // rather than throwing.
            Action action = (Action) _Actions[p_Id];
            return action;
        }

        public virtual void NextStep()
        {
            _StepSyncObj.SignalCompletion();
        }

        protected virtual void OnStateChange(State p_State, Object [] p_Parameters)
        {
        }

        protected abstract State BuildStateMachine();
        protected abstract Action[] CreateActions();
        public abstract void DeleteStateMachine();

        public void ClearClientSyncObj(SyncObjArray _SyncObjArray)
        {
            // The retained object is forgotten only when the given array contains it; otherwise it
            // stays retained.
            if (_SyncObjArray.Contains(_ClientSyncObj))
            {
                _ClientSyncObj = null;
            }
        }
    }
}
