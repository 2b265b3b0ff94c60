/*
 * Byte-backed resolutions; several values equal ImageBrightness ones, so a bare byte names neither
 * enum.
 */
namespace CyleNor.Api.HardwareInterface
{
    public enum ImageResolution : byte
    {
        Mega = 0x4D,

        High = 0x48,

        Normal = 0x4E,

        Low = 0x4C,

        ViewFinder = 0x56
    }
}
