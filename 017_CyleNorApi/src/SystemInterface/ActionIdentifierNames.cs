using CyleNor.Api.SystemInterface;

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// Names under which the states fetch their actions. Every name stands for one of the
    /// identifiers in <see cref="EActionIdentifiers"/>, which the actions are registered with.
    /// </summary>
    internal static class SensorAction
    {
        public const uint SetLevelMode = (uint)EActionIdentifiers.SetLevelMode;
        public const uint SetLaserMode = (uint)EActionIdentifiers.SetLaserMode;
        public const uint MeasureIncline = (uint)EActionIdentifiers.MeasureIncline;
        public const uint MeasureAngle = (uint)EActionIdentifiers.MeasureAngle;
        public const uint MeasurePolar = (uint)EActionIdentifiers.MeasurePolar;
        public const uint SetImageBrightness = (uint)EActionIdentifiers.SetImageBrightness;
        public const uint SetImageZoom = (uint)EActionIdentifiers.SetImageZoom;
        public const uint SetImageMode = (uint)EActionIdentifiers.SetImageMode;
        public const uint ImageSnap = (uint)EActionIdentifiers.ImageSnap;
        public const uint SetPositionVelocity = (uint)EActionIdentifiers.SetPositionVelocity;
        public const uint SetPositionDirection = (uint)EActionIdentifiers.SetPositionDirection;
        public const uint PositionRelative = (uint)EActionIdentifiers.PositionRelative;
        public const uint PositionAbsolute = (uint)EActionIdentifiers.PositionAbsolute;
        public const uint PositionGo = (uint)EActionIdentifiers.PositionGo;
        public const uint GetMotorStatus = (uint)EActionIdentifiers.GetMotorStatus;
        public const uint PowerOff = (uint)EActionIdentifiers.PowerOff;
        public const uint DisconnectServers = (uint)EActionIdentifiers.DisconnectCommandChannel;
        public const uint Ping = (uint)EActionIdentifiers.Ping;
        public const uint Pin = (uint)EActionIdentifiers.Pin;
        public const uint Puk = (uint)EActionIdentifiers.Puk;
        public const uint SetIntValue = (uint)EActionIdentifiers.SetIntegerValue;
        public const uint SetDoubleValue = (uint)EActionIdentifiers.SetDoubleValue;
        public const uint SetStringValue = (uint)EActionIdentifiers.SetStringValue;
        public const uint GetFace = (uint)EActionIdentifiers.GetFace;
        public const uint GetTemperature = (uint)EActionIdentifiers.GetTemperatures;
    }

    internal enum EActionIdentifier
    {
        ACT_SetLevelMode = EActionIdentifiers.SetLevelMode,
        ACT_SetLaserMode = EActionIdentifiers.SetLaserMode,
        ACT_MeasurePosition = EActionIdentifiers.MeasureAngle,
        ACT_SetImageZoom = EActionIdentifiers.SetImageZoom,
        ACT_SetImageMode = EActionIdentifiers.SetImageMode,
        ACT_PositionStop = EActionIdentifiers.PositionStop,
        ACT_ShutDown = EActionIdentifiers.DisconnectCommandChannel,
        ACT_PIN = EActionIdentifiers.Pin,
        ACT_PUK = EActionIdentifiers.Puk,
        ACT_GetValue = EActionIdentifiers.GetValue,
        ACT_SetValue_Int = EActionIdentifiers.SetIntegerValue,
        ACT_GetBatteryState = EActionIdentifiers.GetBatteryState,
    }

    internal enum EAsyncActionId
    {
        MeasureAngles = EActionIdentifiers.MeasureAngle,
        SetImageMode = EActionIdentifiers.SetImageMode,
        SetPositionVelocity = EActionIdentifiers.SetPositionVelocity,
        SetPositionDirection = EActionIdentifiers.SetPositionDirection,
        RelativePosition = EActionIdentifiers.PositionRelative,
        GoPosition = EActionIdentifiers.PositionGo,
        PositionStop = EActionIdentifiers.PositionStop,
        PowerOffSensor = EActionIdentifiers.PowerOff,
        DisconnectCommandChannel = EActionIdentifiers.DisconnectCommandChannel,
        Pin = EActionIdentifiers.Pin,
        Puk = EActionIdentifiers.Puk,
    }

    internal enum ESensorStateMachineAction
    {
        ActionSetImageMode = EActionIdentifiers.SetImageMode,
        ActionDisconnectCommandChannel = EActionIdentifiers.DisconnectCommandChannel,
    }

    internal enum SensorActionID
    {
        ConnectCommandChannel = EActionIdentifiers.ConnectCommandChannel,
    }

    internal enum ScPositioner
    {
        E_MEASURE_HZ_V = EActionIdentifiers.MeasureAngle,
        E_SET_POSITION_VELOCITY = EActionIdentifiers.SetPositionVelocity,
        E_SET_POSITION_DIRECTION = EActionIdentifiers.SetPositionDirection,
        E_POSITION_ABSOLUTE = EActionIdentifiers.PositionAbsolute,
        E_POSITION_GO = EActionIdentifiers.PositionGo,
        E_POSITION_STOP = EActionIdentifiers.PositionStop,
    }

    internal enum ScSystem
    {
        E_SET_IMAGE_MODE = EActionIdentifiers.SetImageMode,
        E_PING = EActionIdentifiers.Ping,
        E_PING_FOR_EVENTS = EActionIdentifiers.PingEventChannel,
    }

    internal enum ScTcpInterface
    {
        E_TERMINATE_TCP_CONNECTION = EActionIdentifiers.DisconnectCommandChannel,
    }

    internal enum ScSecurity
    {
        E_GET_PIN_STATUS = EActionIdentifiers.Pin,
    }
}

namespace CyleNor.Api.HardwareInterface
{
    /// <summary>
    /// Action identifiers of the channel, image and status operations, as the states fetch them.
    /// </summary>
    internal static class EOperation
    {
        public const uint ConnectCommand = (uint)EActionIdentifiers.ConnectCommandChannel;
        public const uint DisconnectCommand = (uint)EActionIdentifiers.DisconnectCommandChannel;
        public const uint ConnectEvent = (uint)EActionIdentifiers.ConnectEventChannel;
        public const uint DisconnectEvent = (uint)EActionIdentifiers.DisconnectEventChannel;
        public const uint PingingEvent = (uint)EActionIdentifiers.PingEventChannel;
        public const uint ImageSnap = (uint)EActionIdentifiers.ImageSnap;
        public const uint MeasureRefPlane = (uint)EActionIdentifiers.MeasureAngle;
        public const uint GetMotorStatus = (uint)EActionIdentifiers.GetMotorStatus;
        public const uint GetFace = (uint)EActionIdentifiers.GetFace;
        public const uint GetTemperatures = (uint)EActionIdentifiers.GetTemperatures;
        public const uint GetBatteryState = (uint)EActionIdentifiers.GetBatteryState;
    }
}
