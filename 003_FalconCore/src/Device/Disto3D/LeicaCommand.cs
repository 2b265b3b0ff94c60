/*
 * Command names covering measurement, laser control, sensor readings, leaving remote control, and
 * device identity queries.
 */
namespace Falcon.Core.Device.Disto3D
{
    public enum LeicaCommand
    {
        Clear,
        Off,
        Measurement,
        LaserOn,
        LaserOff,
        Tempurature,
        Inclination,
        DistanceAndInclination,
        ExitRemoteControl,
        SoftwareVersion,
        HardwareVersion,
        SerialNumber,
        DateOfProduction
    }
}
