/*
 * Reads one sensor value, chosen by ID, through the command interpreter and returns the resulting
 * SyncObject.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionGetValue : Action
    {
        public const uint ActionID = 24;

        private EDataIdentifier _Id;

        /// <summary>
        /// Selects the value to read and must be set before execution; otherwise the enum's default
        /// zero value is requested.
        /// </summary>
        public EDataIdentifier ID
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public CActionGetValue(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject synObj = sensor.CommandInterpreter.GetValue(ID);
            return synObj;
        }
    }
}
