/*
 * Byte-backed laser modes, from off through blink, point and continuous.
 */
namespace CyleNor.Api.HardwareInterface
{
    public enum LaserMode : byte
    {
        Blink = 0x42,

        Point = 0x50,

        Off = 0x4F,

        Continuous = 0x43 
    }
}
