/*
 * Hands the current state a CleanupInitialize request together with the exception that triggered
 * it. Returns true, so the engine signals this command's sync object after the state changes
 * finish.
 */
using System;


namespace CyleNor.Api.AsyncSubsystem
{
    internal class CommandCleanupInitialize : Command
    {

        private Exception exceptionContext;

        public CommandCleanupInitialize(StateMachineContext context, System.Exception exceptionContext)
            : base(context)
        {
            this.exceptionContext = exceptionContext;
        }

        public override bool Execute(SubsystemState p_CurrentState)
        {
            p_CurrentState.CleanupInitialize(_Context, exceptionContext);
            return true;
        }
    }
}
