/*
 * Completes a set-velocity request during continuous positioning. A successful reply stores the
 * new axis velocity. When asked to start and the axis is neither Moving nor Stopping, it issues a
 * go for that axis through the accelerating state; otherwise continuous moving resumes. A failed
 * reply falls back to continuous moving or to ready, depending on whether any axis is still Moving
 * or Stopping. GetMovingAxis derives a positioning axis from the stored axis states.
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
    /// Summary description for StatePCSettingVelocity.
    /// </summary>
    class CStatePCSettingVelocity : CStatePCPositionContinuous
    {
        static CStatePCSettingVelocity    _this       = null;
        public static new CStatePCSettingVelocity Instance { get { return _this; } }


        public static new void Create()
        {
            _this       = new CStatePCSettingVelocity();
        }


        public static new void Delete()
        {
            _this       = null;
        }

        /// <summary>
        /// p_Parameters[0] must be a bool. The wait has no timeout, and a wait that does not
        /// complete leaves everything unchanged.
        /// </summary>
        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            bool alsoStart                                  = (bool)p_Parameters[0];
            CSensorImplementation sensor        		= (CSensorImplementation)p_Context;
            CActionSetPositionVelocity action 			= (CActionSetPositionVelocity)sensor.GetAction((uint)ScPositioner.E_SET_POSITION_VELOCITY);
            SyncObject<CyleNor.Api.Communication.Message> syncobj                 = (SyncObject<CyleNor.Api.Communication.Message>)action.GetServerSyncObj();
            CCommandSensor currentCommand            	= (CCommandSensor)p_Context.GetCurrentCommandContext();
            Response r;

            if (p_Context.WaitOnActionDone(syncobj) == CMR.ACTION_COMPLETED)
            {
                SensorInterface sensorInterface     = (SensorInterface)sensor.GetInterface();
                r      = sensor.CommandInterpreter.Translate(syncobj);
                currentCommand.AssembleResult(r);
                if (!r.IsError)
                {   // update internal state about axis velocity
                    sensor.UpdateAxisVelocity(action.Axis, action.Velocity);

                    // The Moving and Stopping checks apply to this action's axis only. Example:
                    // alsoStart is true and Horizontal is Stopped, so a go is sent for Horizontal.
                    // If Horizontal is already Moving, no go is sent and continuous moving
                    // resumes.
                    if (    alsoStart
                         && !sensor.IsAxisInState(action.Axis, AxisState.Moving)
                         && !sensor.IsAxisInState(action.Axis, AxisState.Stopping)
                       )
                    {   // axis would have already be moving if accelerate had not been canceled : start the axis
                        action.Done();
                        CActionPositionGo actionGo      = (CActionPositionGo)sensor.GetAction((uint)ScPositioner.E_POSITION_GO);
                        // The go targets the same axis whose velocity was just set.
                        actionGo.Axis                   = action.Axis;
                        p_Context.ChangeState(CStatePCAccelerating.Instance, actionGo);
                    }
                    else
                    {
                        action.Done();
                        p_Context.ChangeState(CStatePCMoving.Instance);
                    }
                }
                else
                {
                    sensor.Logger.Warn(
                                         String.Format(
                                                        "set velocity of axis {0} to {1} failed with error @E{2:0000}", 
                                                        action.Axis.ToString(),
                                                        action.Velocity,
                                                        r.ErrorCode
                                                      )
                                      );
                    action.Done();
                    // Any axis counts here, not only the one in the action.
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

        /// <summary>
        /// Both axes Moving gives Both; otherwise the first Moving axis wins, checking Horizontal
        /// before Vertical. With neither Moving, it throws InvalidOperationException. Example:
        /// Horizontal Stopped and Vertical Moving gives Vertical.
        /// </summary>
        private PositioningAxis GetMovingAxis(ISensorData p_SensorData)
        {
            PositioningAxis axis;
            if (    p_SensorData.AxisData(PositioningAxis.Horizontal).State == AxisState.Moving 
                 && p_SensorData.AxisData(PositioningAxis.Vertical).State == AxisState.Moving
               )
                axis = PositioningAxis.Both;
            else if (p_SensorData.AxisData(PositioningAxis.Horizontal).State == AxisState.Moving)
                axis = PositioningAxis.Horizontal;
            else if (p_SensorData.AxisData(PositioningAxis.Vertical).State == AxisState.Moving)
                axis = PositioningAxis.Vertical;
            else
                throw new System.InvalidOperationException("no axis is moving!");
            return axis;
        }

    }
}
