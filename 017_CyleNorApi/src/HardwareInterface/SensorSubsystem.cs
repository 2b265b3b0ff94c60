namespace CyleNor.Api.HardwareInterface
{
    /// <summary>
    /// Int-backed subsystem selector; All is 0, the default, and the named subsystems run 1 to 8.
    /// </summary>
    public enum SensorSubsystem : int
    {
        All = 0,

        Edm = 1,

        Hax = 2,

        Vax = 3,

        Cco = 4,

        Lev = 5,

        Mon = 6,

        Cam = 7,

        Cmd = 8
    }
}
