/*
 * Names the commands the 3D device code can issue: distance and angle reads, laser control, mode
 * settings, nudging and the serial number.
 */
namespace Falcon.Core.Device.Disto3D
{
    public enum Disto3DCommand
    {
        GetDistance,
        GetHorizontalAngle,
        GetVerticalAngle,
        TurnLaserOn,
        TurnLaserOff,
        EnterGSIMode,
        SetDegrees,
        SetImperial,
        GetLaserState,
        GetHorizontalDistance,
        NudgeLeft,
        NudgeRight,
        NudgeUp,
        NudgeDown,
        SerialNumber
        
    }
}
