/*
 * Hands the current state a CleanupStop request with the triggering exception. Returns true, so
 * the engine signals the command's sync object once transitions end.
 */
using System;


namespace CyleNor.Api.AsyncSubsystem
{
    internal class CommandCleanupStop : Command
    {
        private Exception exceptionContext;

        public CommandCleanupStop(StateMachineContext context,System.Exception exceptionContext)
            : base(context)
        {
            this.exceptionContext = exceptionContext;
        }

        public override bool Execute(SubsystemState p_CurrentState)
        {
            p_CurrentState.CleanupStop(_Context, exceptionContext);
            return true;
        }
    }
}
