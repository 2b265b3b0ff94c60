/*
 * Starts positioning movement on the inherited Axis by calling the command interpreter's
 * PositionGo and returning its SyncObject; the angle type is not used.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionPositionGo : CActionPosition
    {
        public const uint ActionID = 13;

        public CActionPositionGo(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject synObj = sensor.CommandInterpreter.PositionGo(Axis);
            return synObj;
        }
    }
}
