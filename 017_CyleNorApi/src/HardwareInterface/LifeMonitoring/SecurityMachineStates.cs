namespace CyleNor.Api.HardwareInterface.LifeMonitoring
{
    /// <summary>
    /// PIN status of the sensor (data identifier PinState), as the "pin x" query returns it.
    /// </summary>
    public enum SecurityMachineStates
    {
        /// <summary>
        /// The PIN was accepted or no PIN is set.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The sensor was just started and has not been initialized yet.
        /// </summary>
        NeedInit = 1,

        /// <summary>
        /// A PIN must be entered.
        /// </summary>
        NeedPin = 2,

        /// <summary>
        /// The PIN was entered wrong too often; the PUK must be entered.
        /// </summary>
        NeedPuk = 3,

        /// <summary>
        /// The PUK was entered wrong too often; the sensor is locked.
        /// </summary>
        Locked = 4,
    }
}
