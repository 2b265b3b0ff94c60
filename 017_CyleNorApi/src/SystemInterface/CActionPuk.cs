/*
 * Forwards the stored PukAction and Puk number to the command interpreter's Puk method and returns
 * its SyncObject; both must be set before execution.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionPuk : Action
    {
        public const uint ActionID = 23;

        private EPukAction _Action;
        /// <summary>
        /// If unset, this is the enum's zero value, which is what the interpreter receives.
        /// </summary>
        public EPukAction PukAction
        {
            get { return _Action; }
            set { _Action = value; }
        }

        private int _Puk;
        /// <summary>
        /// Passed without any check; zero when never set.
        /// </summary>
        public int Puk
        {
            get { return _Puk; }
            set { _Puk = value; }
        }

        public CActionPuk(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject synObj = sensor.CommandInterpreter.Puk(_Action, _Puk);
            return synObj;
        }
    }
}
