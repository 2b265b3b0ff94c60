/*
 * Stops positioning on the inherited Axis. ExecuteAction calls the command interpreter's
 * PositionStop for that axis and returns its SyncObject, with no angle values involved.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionPositionStop : CActionPosition
    {
        public const uint ActionID = 14;

        public CActionPositionStop(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject synObj = sensor.CommandInterpreter.PositionStop(Axis);
            return synObj;
        }
    }
}
