/*
 * Reads the motor status of one axis. ExecuteAction passes the Axis inherited from CActionPosition
 * to the command interpreter and returns its SyncObject, so Axis must be set before execution.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionGetMotorStatus : CActionPosition
    {
        public const uint ActionID = 15;

        public CActionGetMotorStatus(StateMachineContext context)
            : base(ActionID, context)
        {
		}

        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject synObj = sensor.CommandInterpreter.GetMotorStatus(Axis);
            return synObj;
        }
    }
}
