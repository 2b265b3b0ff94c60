/*
 * Three commands that a state machine executes against its current state: each casts that state to
 * CStateSensor and passes the stored context and axis to the matching per-axis operation. Go and
 * motor-status always report true, while Stop returns the state's own result.
 */
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    internal class CommandPositionGo : CCommandPosition
    {
        public CommandPositionGo(CyleNor.Api.AsyncSubsystem.StateMachineContext p_Context, PositioningAxis p_Axis)
            : base(p_Context, p_Axis)
        {
        }

        public override bool Execute(CyleNor.Api.AsyncSubsystem.SubsystemState p_CurrentState)
        {
            // An explicit cast, so a state of any other type throws InvalidCastException instead
            // of being skipped.
            CStateSensor l_CurrentState = (CStateSensor)p_CurrentState;

            l_CurrentState.PositionGo(this._Context, this.Axis);

            return true;
        }
    }

    internal class CommandPositionStop : CCommandPosition
    {
        public CommandPositionStop(CyleNor.Api.AsyncSubsystem.StateMachineContext p_Context, PositioningAxis p_Axis)
            : base(p_Context, p_Axis)
        {
        }

        public override bool Execute(CyleNor.Api.AsyncSubsystem.SubsystemState p_CurrentState)
        {
            CSensorImplementation l_Context = (CSensorImplementation)this._Context;

            CStateSensor l_CurrentState = (CStateSensor)p_CurrentState;

            // Registered with the context for this axis before the stop is issued, so it is
            // already held when PositionStop runs.
            l_Context.RetainStopSyncObj(this.Axis, this);

            bool bSuccessStatus = l_CurrentState.PositionStop(this._Context, this.Axis);

            return bSuccessStatus;
        }
    }

    internal class CommandGetMotorStatus : CCommandPosition
    {
        public CommandGetMotorStatus(CyleNor.Api.AsyncSubsystem.StateMachineContext p_Context, PositioningAxis p_Axis)
            : base(p_Context, p_Axis)
        {
        }

        public override bool Execute(CyleNor.Api.AsyncSubsystem.SubsystemState p_CurrentState)
        {
            CStateSensor l_CurrentState = (CStateSensor)p_CurrentState;

            // The query's outcome does not affect the return value.
            l_CurrentState.GetMotorStatus(this._Context, this.Axis);

            return true;
        }
    }
}
