/*
 * Completes a set-direction request during continuous positioning and chooses what runs next. A
 * successful reply updates the stored axis direction. It then either sets the velocity, passing
 * the same flag on so the velocity state also starts the axis, or goes straight to continuous
 * moving. A failed reply returns to continuous moving if any axis is still Moving or Stopping, and
 * to ready otherwise.
 */
using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.HardwareInterface;
using ExceptionInterrupt = CyleNor.Api.AsyncSubsystem.ExceptionInterrupt;

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// Summary description for StatePCSettingDirection.
    /// </summary>
    class CStatePCSettingDirection : CStatePCPositionContinuous
    {
        static CStatePCSettingDirection    _this       = null;
        public static new CStatePCSettingDirection Instance { get { return _this; } }

        public static new void Create()
        {
            _this       = new CStatePCSettingDirection();
        }


        public static new void Delete()
        {
            _this       = null;
        }


        /// <summary>
        /// p_Parameters must hold a bool at index 0, or the cast throws. The wait has no timeout,
        /// and nothing happens unless the action completes.
        /// </summary>
        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            bool alsoSetVelocity                                = (bool)p_Parameters[0];
            CSensorImplementation sensor                        = (CSensorImplementation)p_Context;
            CActionSetPositionDirection actionSetDirection      = (CActionSetPositionDirection)sensor.GetAction((uint)ScPositioner.E_SET_POSITION_DIRECTION);
            SyncObject<CyleNor.Api.Communication.Message> syncobj         = (SyncObject<CyleNor.Api.Communication.Message>)actionSetDirection.GetServerSyncObj();
            CCommandSensor currentCommand            	        = (CCommandSensor)p_Context.GetCurrentCommandContext();

            if (p_Context.WaitOnActionDone(syncobj) == CMR.ACTION_COMPLETED)
            {
                Response r      = sensor.CommandInterpreter.Translate(syncobj);
                currentCommand.AssembleResult(r);
                if (!r.IsError)
                {   // update internal state about axis direction
                    sensor.UpdateAxisDirection(
                                                 actionSetDirection.Axis, 
                                                 actionSetDirection.Direction
                                              ); 
                    // Done is called on the direction action on both outcomes before the next
                    // state is chosen.
                    actionSetDirection.Done();

                    if (alsoSetVelocity)
                    {   // set velocity after direction
                        CActionSetPositionVelocity actionSetVelocity    = (CActionSetPositionVelocity)sensor.GetAction((uint)ScPositioner.E_SET_POSITION_VELOCITY);
                        // The current command must be a CommandPositionAccelerate here, or the
                        // cast throws. Its axis and velocity feed the velocity action.
                        actionSetVelocity.Axis      = ((CommandPositionAccelerate)sensor.GetCurrentCommandContext()).Axis;
                        actionSetVelocity.Velocity  = ((CommandPositionAccelerate)sensor.GetCurrentCommandContext()).Velocity;

                        // The flag is passed on unchanged and read there as alsoStart. An
                        // accelerate command that sets both direction and velocity therefore still
                        // reaches the go step.
                        p_Context.ChangeState(
                                                 CStatePCSettingVelocity.Instance, 
                                                 actionSetVelocity,
                                                 new object[1]{alsoSetVelocity}
                                             );
                    }
                    else
                    {   // start motion 
                        p_Context.ChangeState(CStatePCMoving.Instance);
                    }
                }
                else
                {
                    sensor.Logger.Warn(
                                         String.Format(
                                                        "position direction of axis {0} to {1} failed with error @E{2:0000}", 
                                                        actionSetDirection.Axis.ToString(),
                                                        actionSetDirection.Direction.ToString(),
                                                        r.ErrorCode
                                                      )
                                      );
                    actionSetDirection.Done();
                    // Example: the direction change fails while Horizontal is Moving, so
                    // continuous moving resumes. With no axis Moving or Stopping, the command ends
                    // in ready.
                    if (    sensor.IsAxisInState(AxisState.Moving)
                         || sensor.IsAxisInState(AxisState.Stopping)  
                       )
                    {
                        p_Context.ChangeState(CStatePCMoving.Instance);
                    }
                    else
                    {
                        p_Context.ChangeState(CStateReady.Instance);
                    }
                }
            }
        }
    }
}
