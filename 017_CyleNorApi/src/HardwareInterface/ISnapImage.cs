/*
 * A captured image as raw bytes, with its sensor direction and crosshair point.
 */
using CyleNor.Api.GeoMath;

namespace CyleNor.Api.HardwareInterface
{
    public interface ISnapImage
    {
        byte[] Data { get; } 

        SensorDirection Direction { get; }

        Point Crosshair { get; }
    }
}
