/*
 * Starts a polar measurement with no parameters. ExecuteAction calls the command interpreter's
 * MeasurePolar and returns its SyncObject<Message> as the action's sync object.
 */
using CyleNor.Api.AsyncSubsystem;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionMeasurePolar : Action
    {
        public const uint ActionID = 4;

        public CActionMeasurePolar(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject<Communication.Message> measure =
                 sensor.CommandInterpreter.MeasurePolar();
            return measure;
        }
    }
}
