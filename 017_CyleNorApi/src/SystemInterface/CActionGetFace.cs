/*
 * Requests the sensor's face through the command interpreter and returns the interpreter's
 * SyncObject; the action carries no parameters of its own.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionGetFace : Action
    {
        public const uint ActionID = 30;

        public CActionGetFace(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        protected override SyncObject ExecuteAction()
        {
            // The cast throws InvalidCastException unless _Context is a CSensorImplementation.
            CSensorImplementation sensor = (CSensorImplementation) (_Context);
            SyncObject synObj = sensor.CommandInterpreter.GetFace();
            return synObj;
        }
    }
}
