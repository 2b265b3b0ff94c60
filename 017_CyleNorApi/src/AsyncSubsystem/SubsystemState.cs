/*
 * Base for subsystem states. Every command-facing operation throws ExceptionInvalidState unless a
 * concrete state overrides it, so a state accepts only the commands it defines, and
 * DispatchCommand rethrows that exception without cleanup. DeviceConnectionLost is the exception
 * to this: by default it requests a transition back to the initial state that the engine built.
 */
using System;


namespace CyleNor.Api.AsyncSubsystem
{
    internal abstract class SubsystemState : State
    {
        protected SubsystemState()
        {
        }

        internal virtual void Startup(StateMachineContext context)
        {
            throw new ExceptionInvalidState();
        }

        internal virtual void Shutdown(StateMachineContext context)
        {
            throw new ExceptionInvalidState();
        }

        internal virtual void Initialize(StateMachineContext context)
        {
            throw new ExceptionInvalidState();
        }

        internal virtual void UnInitialize(StateMachineContext context)
        {
            throw new ExceptionInvalidState();
        }

        internal virtual void Start(StateMachineContext context)
        {
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Stop returns a bool, unlike the others, but the default still throws before returning
        /// anything.
        /// </summary>
        internal virtual bool Stop(StateMachineContext context)
        {
            throw new ExceptionInvalidState();
        }

        internal virtual void Suspend(StateMachineContext context)
        {
            throw new ExceptionInvalidState();
        }

        internal virtual void Resume(StateMachineContext context)
        {
            throw new ExceptionInvalidState();
        }

        internal virtual void Cancel(StateMachineContext context)
        {
            throw new ExceptionInvalidState();
        }

        internal virtual void Abort(StateMachineContext context)
        {
            throw new ExceptionInvalidState();
        }

        internal virtual void ProcessTimer(StateMachineContext context)
        {
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Reached from a nested DispatchCommand during cleanup. A state that keeps this default
        /// makes that nested dispatch throw ExceptionInvalidState.
        /// </summary>
        public virtual void CleanupStop(StateMachineContext context, System.Exception exceptionContext)
        {
            throw new ExceptionInvalidState();
        }

        internal virtual void CleanupInitialize(StateMachineContext context, System.Exception exceptionContext)
        {
            throw new ExceptionInvalidState();
        }

// for internal event TransportEvtDeviceConnectionLost
// shouldn't be included in the event mechanism, because these states do not care for devices connection
        internal virtual void DeviceConnectionLost(StateMachineContext context)
        {
            // This only records the transition, which takes effect when Run's loop next sees a
            // pending state. Called outside a Run, it stays pending until the next command is
            // dispatched.
            context.ChangeState(context.GetStateMachineEngine().InitialState);
        }
    }
}
