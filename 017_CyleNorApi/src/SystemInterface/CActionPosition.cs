/*
 * Abstract base for axis-related actions. It holds the axis and angle type that subclasses read in
 * ExecuteAction.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal abstract class CActionPosition : Action
    {
        private PositioningAxis _Axis;

        public PositioningAxis Axis
        {
            get { return _Axis; }
            set { _Axis = value; }
        }
        
        private PositioningAngle _AngleType;

        public PositioningAngle AngleType
        {
            get { return _AngleType; }
            set { _AngleType = value; }
        }
        
        public CActionPosition(uint p_ActionID, StateMachineContext context)
            : base(p_ActionID, context)
        {
            // Angle type defaults to Corrected. CActionPositionAbsolute and
            // CActionPositionRelative pass it to the interpreter unless a caller assigns another
            // value.
            _AngleType = PositioningAngle.Corrected;
        }
    }
}
