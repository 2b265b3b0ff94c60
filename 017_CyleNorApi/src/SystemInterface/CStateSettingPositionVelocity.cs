/*
 * Completes a set-velocity request outside continuous positioning and returns to ready once the
 * reply arrives. On success, the velocity goes directly into the accessible axis data of the
 * requested axis, or of both axes. On failure, a warning is logged with the axis, velocity and
 * error code. In either case the response is assembled as the command's result.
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
    /// Summary description for StateSettingPositionVelocity.
    /// </summary>
    class CStateSettingPositionVelocity : CStateProcessing
    {
        static CStateSettingPositionVelocity     _this       = null;
        public static new CStateSettingPositionVelocity Instance { get { return _this; } }


        public static new void Create()
        {
            _this       = new CStateSettingPositionVelocity();
        }

        public static new void Delete()
        {
            _this       = null;
        }

        /// <summary>
        /// Waits without a timeout. When the wait ends without completion, nothing is assembled,
        /// Done is not called and the state does not change.
        /// </summary>
        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            CSensorImplementation sensor        		= (CSensorImplementation)p_Context;
            CActionSetPositionVelocity action 			= (CActionSetPositionVelocity)sensor.GetAction((uint)ScPositioner.E_SET_POSITION_VELOCITY);
            SyncObject<CyleNor.Api.Communication.Message> syncobj = (SyncObject<CyleNor.Api.Communication.Message>)action.GetServerSyncObj();
            CCommandSensor currentCommand            	= (CCommandSensor)p_Context.GetCurrentCommandContext();
            // Assigned only on success, where the axis data is reached through it.
            SensorInterface sensorif                     = null;

            if (p_Context.WaitOnActionDone(syncobj) == CMR.ACTION_COMPLETED)
            {
                Response r  = sensor.CommandInterpreter.Translate(syncobj);
                if (!r.IsError)
                {   // update internal state
                    sensorif    = (SensorInterface)sensor.GetInterface();
                    // Example: a Both request writes its velocity to Horizontal and to Vertical,
                    // while a Vertical request touches only Vertical.
                    if (action.Axis == PositioningAxis.Both)
                    {
                        sensorif.AccessibleSensorData.AccessibleAxisData(PositioningAxis.Horizontal).Velocity   = action.Velocity;
                        sensorif.AccessibleSensorData.AccessibleAxisData(PositioningAxis.Vertical).Velocity     = action.Velocity;
                    }
                    else
                    {
                        sensorif.AccessibleSensorData.AccessibleAxisData(action.Axis).Velocity                  = action.Velocity;
                    }
                }
                else
                {
                    sensor.Logger.Warn(
                                         String.Format(
                                                        "position velocity {0} to {1} failed with error @E{2:0000}", 
                                                        action.Axis.ToString(),
                                                        action.Velocity.ToString(),
                                                        r.ErrorCode.ToString()
                                                      )
                                      );
                }
                // The result, Done and the return to ready follow the same order on success and
                // failure.
                currentCommand.AssembleResult(r);
                action.Done();
                p_Context.ChangeState(CStateReady.Instance);
            }
        }

    } // class
} // namespace
