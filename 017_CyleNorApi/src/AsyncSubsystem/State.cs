using System;


namespace CyleNor.Api.AsyncSubsystem
{
    internal abstract class State
    {

        protected State()
        {
        }
        /// <summary>
        /// Used to identitfy a state in the state log. The name of the State Class is taken.
        /// </summary>
        /// <returns>Returns the State Class Name</returns>
        public override String ToString()
        {
            string lastState, name;
            name = base.ToString();
            lastState = name.Substring(name.LastIndexOf('.') + 1);
            return lastState;
        }

        internal virtual void Enter(StateMachineContext context)
        {
        }

        internal virtual void Do(StateMachineContext context, object[] p_Parameters)
        {
        }

        internal virtual void Exit(StateMachineContext context)
        {
        }

        /// <summary>
        /// The engine stores whatever this returns as the history state on every ChangeState.
        /// Returning null clears the history.
        /// </summary>
        internal virtual State SaveHistory(StateMachineContext context)
        {
            return null;
        }
    }
}
