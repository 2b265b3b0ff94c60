/*
 * Pings over the event channel. Unlike the command ping, it calls the event interpreter and names
 * the sensor's event channel explicitly, then returns the resulting SyncObject.
 */
using CyleNor.Api.AsyncSubsystem;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionPingEventChannel : Action
    {
        public const uint ActionID = 33;

        public CActionPingEventChannel(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject synObj = sensor.EventInterpreter.Ping(sensor.EventChannel);
            return synObj;
        }
    }
}
