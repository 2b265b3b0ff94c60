using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.EventInterface;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// The sensor state base class.
    /// </summary>
    internal abstract partial class CStateSensor : SubsystemState
    {
        /// <summary>
        /// Returns the external API state.
        /// </summary>
        /// <returns>External API state.</returns>
        public abstract SensorState GetExternalState();

        /// <summary>
        /// Action to be triggered when there isn't a connection established with S.
        /// </summary>
        /// <param name="p_Context">the S context</param>
        /// <param name="targetIp">The radio Ip of radio</param>
        public virtual void Connect(StateMachineContext p_Context, string targetIp)
        {
            // Connecting is rejected unless the current state overrides this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Action to be triggered when there S is connected.
        /// </summary>
        /// <param name="p_Context">the S context</param>
        public virtual void Disconnect(StateMachineContext p_Context)
        {
            // Disconnecting is rejected unless the current state overrides this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends an image snap request
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_Resolution"></param>
        public virtual void ImageSnap(StateMachineContext p_Context, ImageResolution p_Resolution)
        {
            // Image snap requests are rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a measure inclination request
        /// </summary>
        /// <param name="p_Context"></param>
        public virtual void MeasureIncline(StateMachineContext p_Context)
        {
            // Incline measurement is rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a measure angle request
        /// </summary>
        /// <param name="p_Context"></param>
        public virtual void MeasureAngle(StateMachineContext p_Context)
        {
            // Angle measurement is rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a measurement polar request
        /// </summary>
        /// <param name="p_Context"></param>
        public virtual void MeasurePolar(StateMachineContext p_Context)
        {
            // Polar measurement is rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a level mode request
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_LevelMode"></param>
        /// <returns></returns>
        public virtual bool SetLevelMode(StateMachineContext p_Context, CyleNor.Api.HardwareInterface.LevelMode p_LevelMode)
        {
            // The boolean result is defined only by overriding states. The base handler never
            // returns and always throws.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a laser mode request
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_LaserMode"></param>
        public virtual void SetLaserMode(StateMachineContext p_Context, LaserMode p_LaserMode)
        {
            // Laser mode changes are rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends an image mode request
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_ImageMode"></param>
        public virtual void SetImageMode(StateMachineContext p_Context, ImageMode p_ImageMode)
        {
            // Image mode changes are rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends an image brightness request
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_ImageBrightness"></param>
        public virtual void SetImageBrightness(StateMachineContext p_Context, ImageBrightness p_ImageBrightness)
        {
            // Brightness changes are rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends an image zoom request
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_ImageZoom"></param>
        public virtual void SetImageZoom(StateMachineContext p_Context, ImageZoom p_ImageZoom)
        {
            // Zoom changes are rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a velocity positioning request
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_Axis"></param>
        /// <param name="p_Velocity"></param>
        public virtual void SetPositionVelocity(StateMachineContext p_Context, PositioningAxis p_Axis, int p_Velocity)
        {
            // Velocity settings are rejected in any state that does not override this handler,
            // whatever the axis or value.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a direction positioning request
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_Axis"></param>
        /// <param name="p_Direction"></param>
        public virtual void SetPositionDirection(StateMachineContext p_Context, PositioningAxis p_Axis, PositioningDirection p_Direction)
        {
            // Direction settings are rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a go command
        /// </summary>
        /// <param name="p_Axis"></param>
        public virtual void PositionGo(StateMachineContext p_Context, PositioningAxis p_Axis)
        {
            // Go commands are rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a stop command
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_Axis"></param>
        public virtual bool PositionStop(StateMachineContext p_Context, PositioningAxis p_Axis)
        {
            // The meaning of the returned flag comes from overriding states. The base handler
            // always throws.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends an absolute positioning request in a single axis
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_Axis"></param>
        /// <param name="p_Angle"></param>
        /// <param name="p_AngleType"></param>
        public virtual void PositionAbsolute(StateMachineContext p_Context, PositioningAxis p_Axis, double p_Angle, PositioningAngle p_AngleType)
        {
            // Single-axis absolute moves are rejected in any state that does not override this
            // handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends an absolute positioning request in both axes
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_Hz"></param>
        /// <param name="p_V"></param>
        /// <param name="p_AngleType"></param>
        public virtual void PositionAbsolute(StateMachineContext p_Context, double p_Hz, double p_V, PositioningAngle p_AngleType)
        {
            // Two-axis absolute moves are rejected in any state that does not override this
            // handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a relative positioning request in both axes
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_Hz"></param>
        /// <param name="p_V"></param>
        /// <param name="p_AngleType"></param>
        public virtual void PositionRelative(StateMachineContext p_Context, double p_Hz, double p_V, PositioningAngle p_AngleType)
        {
            // Two-axis relative moves are rejected in any state that does not override this
            // handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a relative positioning request in a single axis
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_Axis"></param>
        /// <param name="p_Angle"></param>
        /// <param name="p_AngleType"></param>
        public virtual void PositionRelative(StateMachineContext p_Context, PositioningAxis p_Axis, double p_Angle, PositioningAngle p_AngleType)
        {
            // Single-axis relative moves are rejected in any state that does not override this
            // handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a position accelerate request
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_Axis"></param>
        /// <param name="p_Velocity"></param>
        /// <param name="p_Direction"></param>
        public virtual void PositionAccelerate(StateMachineContext p_Context, PositioningAxis p_Axis, int p_Velocity, PositioningDirection p_Direction)
        {
            // Acceleration requests are rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a power off request
        /// </summary>
        /// <param name="p_Context"></param>
        public virtual void PowerOff(StateMachineContext p_Context)
        {
            // Power-off requests are rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a set value request
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_Id"></param>
        /// <param name="p_Value"></param>
        public virtual void SetValue<T>(StateMachineContext p_Context, EDataIdentifier p_Id, T p_Value)
        {
            // This handler is generic, and an override must handle every type argument. Only int,
            // double and string have registered set-value states and actions.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a get a value request
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_Id"></param>
        public virtual void GetValue(StateMachineContext p_Context, EDataIdentifier p_Id)
        {
            // Value reads are rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a get face request
        /// </summary>
        /// <param name="p_Context"></param>
        public virtual void GetFace(StateMachineContext p_Context)
        {
            // Face queries are rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a get motor status request
        /// </summary>
        /// <param name="p_Context"></param>
        public virtual void GetMotorStatus(StateMachineContext p_Context, PositioningAxis p_Axis)
        {
            // Motor status queries are rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a ping request
        /// </summary>
        /// <param name="p_Context"></param>
        public virtual void Ping(StateMachineContext p_Context)
        {
            // Pings are rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a pin request
        /// </summary>
        /// <param name="p_Context"></param>
        public virtual void Pin(StateMachineContext p_Context, EPinAction p_Action, int p_Pin)
        {
            // PIN actions are rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a puk request
        /// </summary>
        /// <param name="p_Context"></param>
        public virtual void Puk(StateMachineContext p_Context, EPukAction p_Action, int p_Puk)
        {
            // PUK actions are rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Handles a motor stopped event
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_Event"></param>
        /// <returns></returns>
        public virtual bool MotorStopped(StateMachineContext p_Context, SensorEventMotorStopped p_Event)
        {
            // Device events also throw by default, so a motor-stopped event that arrives in a
            // state that does not override this handler raises ExceptionInvalidState.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Handles a battery changed event
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_Event"></param>
        public virtual void BatteryStateChanged(StateMachineContext p_Context, SensorEventBatteryStateChanged p_Event)
        {
            // A battery event throws unless the current state overrides this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Handles a system message event
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_Event"></param>
        /// <returns></returns>
        public virtual bool SystemMessage(StateMachineContext p_Context, SensorEventSystemMessage p_Event)
        {
            // A system message throws unless the current state overrides this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Handles inclination level changed events
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_Event"></param>
        /// <returns></returns>
        public virtual bool InclinationLevelChanged(StateMachineContext p_Context, SensorEventInclinationPlaneChanged p_Event)
        {
            // A level change event throws unless the current state overrides this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Handles calibration finished events
        /// </summary>
        /// <param name="p_Context"></param>
        /// <param name="p_Event"></param>
        /// <returns></returns>
        public virtual bool CalibrationFinished(StateMachineContext p_Context, SensorEventCalibration p_Event)
        {
            // A calibration finished event throws unless the current state overrides this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a get battery state request
        /// </summary>
        /// <param name="p_Context"></param>
        public virtual void GetBatteryState(StateMachineContext p_Context)
        {
            // Battery queries are rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }

        /// <summary>
        /// Sends a get temperatures request
        /// </summary>
        /// <param name="p_Context"></param>
        public virtual void GetTemperatures(StateMachineContext p_Context)
        {
            // Temperature queries are rejected in any state that does not override this handler.
            throw new ExceptionInvalidState();
        }
    }
}
