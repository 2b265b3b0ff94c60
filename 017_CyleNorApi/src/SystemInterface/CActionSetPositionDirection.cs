/*
 * Sets the positioning direction for one axis. ExecuteAction passes the inherited Axis and the
 * stored Direction to the command interpreter and returns its SyncObject.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionSetPositionDirection : CActionPosition
    {
        public const uint ActionID = 10;

        private PositioningDirection _Direction;

        /// <summary>
        /// Paired with Axis in the same call, so both must be set before execution; AngleType is
        /// not used.
        /// </summary>
        public PositioningDirection Direction
        {
            get { return _Direction; }
            set { _Direction = value; }
        }

        public CActionSetPositionDirection(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        protected override SyncObject ExecuteAction()
        {
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            SyncObject synObj = sensor.CommandInterpreter.SetPositionDirection(Axis, _Direction);
            return synObj;
        }
    }
}
