/*
 * Forwards a timer tick to the current state's ProcessTimer and returns false, so the engine never
 * signals this command's sync object.
 */
namespace CyleNor.Api.AsyncSubsystem
{
    internal class CommandTimer : Command
    {
        public CommandTimer(StateMachineContext context)
            : base(context)
        {
        }

        public override bool Execute(SubsystemState p_CurrentState)
        {
            p_CurrentState.ProcessTimer(_Context);
            return false;
        }
    }
}
