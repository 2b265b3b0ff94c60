/*
 * Calls Shutdown on the current state and returns true, so the engine signals the command's sync
 * object on success.
 */
namespace CyleNor.Api.AsyncSubsystem
{
    internal class CommandShutdown : Command
    {
        public CommandShutdown(StateMachineContext context)
            : base(context)
        {
        }

        public override bool Execute(SubsystemState p_CurrentState)
        {
            p_CurrentState.Shutdown(_Context);
            return true;
        }
    }
}
