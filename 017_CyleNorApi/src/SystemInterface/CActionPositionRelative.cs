/*
 * Moves the sensor by relative angles. ExecuteAction chooses the interpreter overload from Axis:
 * it sends HzAngle or VAngle alone for the horizontal or vertical axis and both for any other
 * value, then returns the SyncObject<Message>.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.Communication;

namespace CyleNor.Api.SystemInterface
{
    internal class CActionPositionRelative : CActionPosition
    {
        public const uint ActionID = 11;
        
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

        public CActionPositionRelative(StateMachineContext context)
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
                    synObj = sensor.CommandInterpreter.PositionRelative(Axis, _HzAngle, AngleType);
                }
                else if (Axis == PositioningAxis.Vertical)
                {
                    // Vertical uses only VAngle. For example, VAngle -5 yields
                    // PositionRelative(Vertical, -5, AngleType), and any HzAngle that was set is
                    // ignored.
                    synObj = sensor.CommandInterpreter.PositionRelative(Axis, _VAngle, AngleType);
                }
                else
                {
                    // Any other axis value sends both angles to the two-angle overload without
                    // Axis.
                    synObj = sensor.CommandInterpreter.PositionRelative(_HzAngle, _VAngle, AngleType);
                }
            }
            catch (ExceptionCommandInterface ex)
            {
                // Command-interface errors become an ExceptionCleanupStop wrapping the original;
                // other exceptions pass through uncaught.
                throw new ExceptionCleanupStop(ex);
            }
            return synObj;
        }
    }
}
