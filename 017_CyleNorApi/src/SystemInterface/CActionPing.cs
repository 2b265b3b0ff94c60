/*
 * Pings the sensor over the command path by calling the command interpreter's Ping and returning
 * its SyncObject; the event channel has its own ping action.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Communication;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionPing : Action
    {
        public const uint ActionID = 21;

        public CActionPing(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject synObj = sensor.CommandInterpreter.Ping();
            return synObj;
        }
    }
}
