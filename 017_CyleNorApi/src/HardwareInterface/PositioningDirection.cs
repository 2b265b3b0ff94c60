/*
 * Byte-backed sign of a positioning move, either positive or negative.
 */
namespace CyleNor.Api.HardwareInterface
{
    public enum PositioningDirection : byte
    {
        Positive = 0x50,

        Negative = 0x4E
    }
}
