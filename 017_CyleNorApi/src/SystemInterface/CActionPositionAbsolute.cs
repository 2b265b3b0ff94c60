/*
 * Moves the sensor to absolute angles. ExecuteAction picks an interpreter overload by Axis,
 * sending one angle for a single axis or both angles for any other axis value. It turns
 * command-interface errors into a cleanup stop.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.Communication;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionPositionAbsolute : CActionPosition
    {
        public const uint ActionID = 12;

        private double _HzAngle;

        public double HzAngle
        {
            get { return _HzAngle; }
            set { _HzAngle = value; }
        }

        private double _VAngle;

        public double VAngle
        {
            get { return _VAngle; }
            set { _VAngle = value; }
        }

        public CActionPositionAbsolute(StateMachineContext context)
            : base(ActionID, context)
        {
        }

        protected override SyncObject ExecuteAction()
        {
            SyncObject<Message> synObj;
            CSensorImplementation sensor = (CSensorImplementation)(_Context);
            try
            {
                if (Axis == PositioningAxis.Horizontal)
                {
                    synObj = sensor.CommandInterpreter.PositionAbsolute(Axis, _HzAngle, AngleType);
                }
                else if (Axis == PositioningAxis.Vertical)
                {
                    synObj = sensor.CommandInterpreter.PositionAbsolute(Axis, _VAngle, AngleType);
                }
                else
                {
                    // Any Axis other than Horizontal or Vertical uses the two-angle overload. For
                    // example, HzAngle 10 and VAngle 20 are both sent, and Axis itself is not
                    // passed.
                    synObj = sensor.CommandInterpreter.PositionAbsolute(_HzAngle, _VAngle, AngleType);
                }
            }
            catch (ExceptionCommandInterface ex)
            {
                // ExceptionCleanupStop wraps the original exception; exceptions of other types are
                // not caught and propagate as they are.
                throw new ExceptionCleanupStop(ex);
            }
            return synObj;
        }
    }
}
