/*
 * Byte-backed axis selection: horizontal, vertical, or both together.
 */
namespace CyleNor.Api.HardwareInterface
{
    public enum PositioningAxis : byte
    {
        Horizontal = 0x48,

        Vertical = 0x56,

        Both = 0x42  
    }
}
