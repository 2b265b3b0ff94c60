namespace CyleNor.Api.HardwareInterface
{
    /// <summary>
    /// Int-backed tilt sensor modes; the default value 0 is Sensitive.
    /// </summary>
    public enum TiltSensorMode : int
    {
        Sensitive = 0,

        Rugged = 1,

        Disabled = 2
    }
}
