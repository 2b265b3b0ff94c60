/*
 * Int-backed connection and operating states of a sensor; the default value 0 is Undefined.
 */
namespace CyleNor.Api.HardwareInterface
{
    public enum SensorState : int
    {
        Undefined = 0,

        Disconnected = 1,

        Connecting = 2,

        Initializing = 3,

        Ready = 4,

        Busy = 5,

        Moving = 6,

        OffLevel = 7,

        /// <summary>
        /// PinRequired, PukRequired and Locked follow the operating states as separate
        /// access-blocked states.
        /// </summary>
        PinRequired = 8,

        PukRequired = 9,

        Locked = 10
    }
}
