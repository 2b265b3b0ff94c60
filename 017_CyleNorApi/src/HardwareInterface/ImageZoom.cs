/*
 * Byte-backed zoom steps; each member has its own distinct byte value.
 */
namespace CyleNor.Api.HardwareInterface
{
    public enum ImageZoom : byte
    {
        Wide = 0x57,

        Normal = 0x4E,

        Tele = 0x54,

        Super = 0x53
    }
}
