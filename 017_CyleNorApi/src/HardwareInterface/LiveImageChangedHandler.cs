using CyleNor.Api.GeoMath;

namespace CyleNor.Api.HardwareInterface
{
    /// <summary>
    /// Callback raised with the live image that changed and the sensor direction.
    /// </summary>
    public delegate void LiveImageChangedHandler(ILiveImage imageSender, SensorDirection direction);
}
