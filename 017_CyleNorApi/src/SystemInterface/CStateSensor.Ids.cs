using CyleNor.Api.AsyncSubsystem;

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// Action identifiers and the wake-up mask that the initializing and measuring states use.
    /// </summary>
    internal abstract partial class CStateSensor
    {
        protected const uint ACTION_SET_LEVEL_MODE = (uint)EActionIdentifiers.SetLevelMode;
        protected const uint ACTION_SET_LASER_MODE = (uint)EActionIdentifiers.SetLaserMode;
        protected const uint ACTION_MEASURE_INCLINE = (uint)EActionIdentifiers.MeasureIncline;
        protected const uint ACTION_MEASURE_ANGLE = (uint)EActionIdentifiers.MeasureAngle;
        protected const uint ACTION_MEASURE_POLAR = (uint)EActionIdentifiers.MeasurePolar;
        protected const uint ACTION_SET_IMAGE_BRIGHTNESS = (uint)EActionIdentifiers.SetImageBrightness;
        protected const uint ACTION_SET_IMAGE_ZOOM = (uint)EActionIdentifiers.SetImageZoom;
        protected const uint ACTION_SET_IMAGE_MODE = (uint)EActionIdentifiers.SetImageMode;
        protected const uint ACTION_GET_VALUE = (uint)EActionIdentifiers.GetValue;
        protected const uint ACTION_SET_MOTOR_POLLING = (uint)EActionIdentifiers.SetIntegerValue;

        protected const uint EVENT_ACTION_DONE = InterruptReasonMask.WakeMaskActionsAll | InterruptReasonMask.WakeMaskCommandHigh;
    }
}
