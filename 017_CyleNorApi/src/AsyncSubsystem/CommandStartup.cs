/*
 * Calls Startup on the current state and returns true, so the engine then signals the command's
 * completion.
 */
namespace CyleNor.Api.AsyncSubsystem
{
    internal class CommandStartup : Command
    {
        public CommandStartup(StateMachineContext context)
            : base(context)
        {
        }

        public override bool Execute(SubsystemState p_CurrentState)
        {
            p_CurrentState.Startup(_Context);
            return true;
        }
    }
}
