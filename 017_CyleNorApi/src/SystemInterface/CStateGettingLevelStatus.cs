/*
 * Waits for the result of a level-status request by reacting to incoming events. Inclination-plane
 * and system-message events are stored on the sensor first. The current level mode and the event
 * then decide the next step: measure the angle reference plane, finish the LevelMode command and
 * go to CStateReady, keep waiting here, or move to the off-level or level-sensor calibrating
 * state. Laser-mode and position-stop requests arriving meanwhile get an immediate zero-code
 * response, and the state stays unchanged. Image-zoom requests go through the shared _SetImageZoom
 * helper.
 */
using System;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.GeoMath;

namespace CyleNor.Api.SystemInterface
{
    internal class CStateGettingLevelStatus : CStateProcessing
    {
        new private static CStateGettingLevelStatus _Instance;

        new public static CStateGettingLevelStatus Instance
        {
            get { return CStateGettingLevelStatus._Instance; }
        }

        new public static void Create()
        {
            CStateGettingLevelStatus._Instance = new CStateGettingLevelStatus();
        }

        new public static void Delete()
        {
            CStateGettingLevelStatus._Instance = null;
        }

        #region ConfigurationInterface

        /// <summary>
        /// Answered at once with a code-0 LaserMode response and no command sent. Re-entering this
        /// state keeps waiting for the level status.
        /// </summary>
        public override void SetLaserMode(StateMachineContext p_Context, LaserMode p_LaserMode)
        {
            CCommandSensor l_CommandContext = (CCommandSensor)p_Context.GetCurrentCommandContext();
            l_CommandContext.AssembleResult(new Response(ECommand.LaserMode, 0));
            // continue with next state
            p_Context.ChangeState(this);
        }

        /// <summary>
        /// Handled by the shared _SetImageZoom helper with the same context and zoom value.
        /// </summary>
        public override void SetImageZoom(StateMachineContext p_Context, ImageZoom p_ImageZoom)
        {
            _SetImageZoom(p_Context, p_ImageZoom);
        }

        #endregion ConfigurationInterface

        #region ImageInterface

        /// <summary>
        /// Acknowledged with a code-0 PositionStop response; it returns true and stays in this
        /// state.
        /// </summary>
        public override bool PositionStop(StateMachineContext p_Context, PositioningAxis p_Axis)
        {
            CCommandSensor l_CommandContext = (CCommandSensor)p_Context.GetCurrentCommandContext();
            l_CommandContext.AssembleResult(new Response(ECommand.PositionStop, 0));
            p_Context.ChangeState(this);
            return true;
        }

        #endregion ImageInterface

        #region MeasurementInterface

        /// <summary>
        /// The event is stored first and then dispatched on the current level mode. In Enabled or
        /// Resume mode, an Identical or Disabled plane leads to measuring the reference plane
        /// (Disabled also switches the mode to Disabled), while any other plane state returns false
        /// and keeps waiting. Disabled mode accepts only a Disabled plane. Immediate mode accepts
        /// only Identical, finishing the LevelMode command with the event's error code and
        /// returning to CStateReady. Every other combination throws ExceptionCleanupStop.
        /// </summary>
        public override bool InclinationLevelChanged(StateMachineContext p_Context, SensorEventInclinationPlaneChanged p_Event)
        {
            bool l_Return;
            CSensorImplementation l_Context = (CSensorImplementation)p_Context;
            SensorInterface l_SensorInterface = (SensorInterface)l_Context.GetInterface();
            CCommandSensor l_CommandContext = (CCommandSensor)p_Context.GetCurrentCommandContext();
            l_Context.UpdateInclinationPlaneState(p_Event);

            if (l_SensorInterface.SensorData.LevelMode == LevelMode.Enabled || l_SensorInterface.SensorData.LevelMode == LevelMode.Resume)
            {
                if (p_Event.State == InclinationPlaneState.Identical)
                {
                    l_Return = true;
                    // start next action, measure the angle reference plane
                    p_Context.ChangeState(CStateMeasuringAngle.Instance, p_Context.GetAction(HardwareInterface.EOperation.MeasureRefPlane));
                }
                else if (p_Event.State == InclinationPlaneState.Disabled)
                {
                    // After this switch, later inclination events are judged by the Disabled
                    // branch below.
                    l_Context.UpdateLevelMode(LevelMode.Disabled);
                    l_Return = true;
                    // start next action, measure the angle reference plane
                    p_Context.ChangeState(CStateMeasuringAngle.Instance, p_Context.GetAction(HardwareInterface.EOperation.MeasureRefPlane));
                }
                else
                {
                    l_Return = false;
                    p_Context.ChangeState(this);
                }
            }
            else if (l_SensorInterface.SensorData.LevelMode == LevelMode.Disabled)
            {
                if (p_Event.State == InclinationPlaneState.Disabled)
                {
                    l_Return = true;
                    // start next action, measure the angle reference plane
                    p_Context.ChangeState(CStateMeasuringAngle.Instance, p_Context.GetAction(HardwareInterface.EOperation.MeasureRefPlane));
                }
                else
                {
                    // Disabled mode with a plane state other than Disabled cannot continue here.
                    throw new ExceptionCleanupStop();
                }
            }
            else if (l_SensorInterface.SensorData.LevelMode == LevelMode.Immediate)
            {
                if (p_Event.State == InclinationPlaneState.Identical)
                {
                    l_Return = true;
                    // Only Immediate mode completes the command in this handler; the other
                    // accepted cases continue with the reference-plane measurement instead.
                    l_CommandContext.AssembleResult(new Response(ECommand.LevelMode, p_Event.ErrorCode));
                    p_Context.ChangeState(CStateReady.Instance);
                }
                else
                {
                    throw new ExceptionCleanupStop();
                }
            }
            else
            {
                throw new ExceptionCleanupStop();
            }
            return l_Return;
        }

        /// <summary>
        /// Every system message is stored first. An OffLevel warning returns whether a level change
        /// is pending. When that warning is set, the machine moves to CStateOffLevel, completing
        /// the LevelMode command only if a change is pending; when it is cleared, the
        /// reference-plane measurement comes next. LevelSensorInitializing keeps waiting here, and
        /// LevelSensorCalibrating moves to CStateCalibratingLevelSensor. Any other warning or
        /// message type is logged and re-enters this state. All branches except OffLevel return
        /// false.
        /// </summary>
        public override bool SystemMessage(StateMachineContext p_Context, SensorEventSystemMessage p_Event)
        {
            CSensorImplementation l_Context = (CSensorImplementation)p_Context;
            CSensorStateMachineEngine l_Engine = (CSensorStateMachineEngine)p_Context.GetStateMachineEngine();
            CCommandSensor l_CommandContext = (CCommandSensor)p_Context.GetCurrentCommandContext();
            bool l_Return;
            // A non-null LevelChangedSyncObj on the engine marks that a level-change result is
            // awaited. It is read before UpdateSystemMessage runs.
            bool l_LevelChangedPending = (l_Engine.LevelChangedSyncObj != null);
            l_Context.UpdateSystemMessage(p_Event);

            if (p_Event.MessageType == ESystemMessage.Warning)
            {
                if (p_Event.GetSystemWarning() == ESystemWarning.OffLevel)
                {
                    // For example, with no pending sync object an OffLevel warning returns false
                    // and assembles no result, yet the state still changes.
                    l_Return = l_LevelChangedPending;
                    if (p_Event.MessageSet)
                    {
                        // assemble result only for defined messages and if we are waiting for it
                        if (l_Return)
                        {
                            l_CommandContext.AssembleResult(new Response(ECommand.LevelMode, p_Event.ErrorCode));
                        }
                        // sticky? do not return to normal state
                        p_Context.ChangeState(CStateOffLevel.Instance);
                    }
                    else
                    {
                        // continue with next state
                        // start next action, measure the angle reference plane
                        p_Context.ChangeState(CStateMeasuringAngle.Instance, p_Context.GetAction(HardwareInterface.EOperation.MeasureRefPlane));
                    }
                }
                else if (p_Event.GetSystemWarning() == ESystemWarning.LevelSensorInitializing)
                {
                    // Re-entering this state waits for a later event once initialization has
                    // progressed.
                    l_Return = false;
                    p_Context.ChangeState(this);
                }
                else if (p_Event.GetSystemWarning() == ESystemWarning.LevelSensorCalibrating)
                {
                    l_Return = false;
                    p_Context.ChangeState(CStateCalibratingLevelSensor.Instance);
                }
                else
                {
                    l_Return = false;
                    // The set flag, message type name and bit number are logged to identify the
                    // unhandled event.
                    l_Context.Logger.Warn(
                        String.Format("unhandled system event (state={0} type={1} bit={2}) processed in state StateGettingLevelStatus",
                            p_Event.MessageSet.ToString(), ((ESystemMessage)p_Event.MessageType).ToString(), p_Event.BitNumber));
                    p_Context.ChangeState(this);
                }
            }
            else
            {
                // Messages other than warnings are not handled by this state; they are only
                // logged.
                l_Return = false;
                l_Context.Logger.Warn(
                    String.Format("unhandled system event (state={0} type={1} bit={2}) processed in state StateGettingLevelStatus",
                        p_Event.MessageSet.ToString(), ((ESystemMessage)p_Event.MessageType).ToString(), p_Event.BitNumber));
                p_Context.ChangeState(this);
            }
            return l_Return;
        }

        #endregion MeasurementInterface
    }
}
