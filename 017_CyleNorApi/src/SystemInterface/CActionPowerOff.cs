/*
 * Requests a sensor power-off through the command interpreter and returns the interpreter's
 * SyncObject. The action has no parameters, so constructing it with the context is all the setup
 * it needs.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Communication;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionPowerOff : Action
    {
        public const uint ActionID = 16; 

        /// <summary>
        /// Constructor; sets the ProcessID to ActionID
        /// </summary>
        public CActionPowerOff(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject synObj = sensor.CommandInterpreter.PowerOff();
            return synObj;
        }
    }
}
