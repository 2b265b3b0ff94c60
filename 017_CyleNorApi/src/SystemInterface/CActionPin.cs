/*
 * Sends a pin operation to the sensor. The PinAction and Pin values stored beforehand are passed
 * together to the command interpreter, whose SyncObject becomes the action's result.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionPin : Action
    {
        public const uint ActionID = 22;

        private EPinAction _Action;
        public EPinAction PinAction
        {
            get { return _Action; }
            set { _Action = value; }
        }

        private int _Pin;
        /// <summary>
        /// Passed to the interpreter as given, with no range check here; it is zero if never set.
        /// </summary>
        public int Pin
        {
            get { return _Pin; }
            set { _Pin = value; }
        }
  
        public CActionPin(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject synObj = sensor.CommandInterpreter.Pin(_Action, _Pin);
            return synObj;
        }
    }
}
