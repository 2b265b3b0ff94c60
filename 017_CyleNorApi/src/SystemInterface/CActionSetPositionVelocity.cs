/*
 * Sets the positioning velocity of one axis by passing the inherited Axis and the stored Velocity
 * to the command interpreter and returning its SyncObject.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionSetPositionVelocity : CActionPosition
    {
        public const uint ActionID = 9;

        private int _Velocity;

        /// <summary>
        /// Forwarded as an int without a range or sign check; it is zero if never set.
        /// </summary>
        public int Velocity
        {
            get { return _Velocity; }
            set { _Velocity = value; }
        }
        
        public CActionSetPositionVelocity(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject synObj = sensor.CommandInterpreter.SetPositionVelocity(Axis, _Velocity);
            return synObj;
        }
    }
}
