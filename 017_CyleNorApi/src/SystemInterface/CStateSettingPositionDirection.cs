/*
 * Completes a set-direction request outside continuous positioning and returns to ready once the
 * reply arrives. A successful reply writes the direction straight into the accessible axis data,
 * and a failed one is logged as a warning. In both cases the response becomes the command's
 * result.
 */
using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.Communication;
using CyleNor.Api.EventInterface;
using CyleNor.Api.HardwareInterface;
using ExceptionInterrupt = CyleNor.Api.AsyncSubsystem.ExceptionInterrupt;

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// Summary description for StateSettingPositionDirection.
    /// </summary>
    class CStateSettingPositionDirection : CStateProcessing
    {
        static CStateSettingPositionDirection    _this       = null;
        public static new CStateSettingPositionDirection Instance { get { return _this; } }


        public static new void Create()
        {
            _this       = new CStateSettingPositionDirection();
        }


        public static new void Delete()
        {
            _this       = null;
        }


        /// <summary>
        /// The wait has no timeout and no interrupt argument. If the action does not complete, no
        /// result is assembled, Done is not called and the state is left as it is.
        /// </summary>
        internal override void Do(StateMachineContext p_Context, object[] p_Parameters)
        {
            CSensorImplementation sensor        		= (CSensorImplementation)p_Context;
            CActionSetPositionDirection action 			= (CActionSetPositionDirection)sensor.GetAction((uint)ScPositioner.E_SET_POSITION_DIRECTION);
            SyncObject<Message> syncobj             	= (SyncObject<Message>)action.GetServerSyncObj();
            CCommandSensor currentCommand            	= (CCommandSensor)p_Context.GetCurrentCommandContext();
            // Stays null unless the reply is successful, where it is used only to reach the axis
            // data.
            SensorInterface sensorif                    = null;

            if (p_Context.WaitOnActionDone(syncobj) == CMR.ACTION_COMPLETED)
            {
                Response r  = sensor.CommandInterpreter.Translate(syncobj);
                if (!r.IsError)
                {   // update internal state
                    sensorif    = (SensorInterface)sensor.GetInterface();
                    // Both writes the same direction to Horizontal and to Vertical; any other axis
                    // value is written to that axis alone.
                    if (action.Axis == PositioningAxis.Both)
                    {
                        sensorif.AccessibleSensorData.AccessibleAxisData(PositioningAxis.Horizontal).Direction  = action.Direction;
                        sensorif.AccessibleSensorData.AccessibleAxisData(PositioningAxis.Vertical).Direction    = action.Direction;
                    }
                    else
                    {
                        sensorif.AccessibleSensorData.AccessibleAxisData(action.Axis).Direction                 = action.Direction;
                    }
                }
                else
                {
                    sensor.Logger.Warn(
                                         String.Format(
                                                        "position direction {0} to {1} failed with error @E{2:0000}", 
                                                        action.Axis.ToString(),
                                                        action.Direction.ToString(),
                                                        r.ErrorCode.ToString()
                                                      )
                                      );
                }
                // Runs for success and failure alike, so every completed reply reaches the
                // command. Done is called next, and the state returns to ready.
                currentCommand.AssembleResult(r);
                action.Done();
                p_Context.ChangeState(CStateReady.Instance);
            }
        }

    } // class
} // namespace
