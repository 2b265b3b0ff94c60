namespace CyleNor.Api.HardwareInterface
{
    /// <summary>
    /// Callback that hands listeners the sender and the sensor's new state.
    /// </summary>
    public delegate void SensorDataChangedHandler(object sender, SensorState newState);
}
