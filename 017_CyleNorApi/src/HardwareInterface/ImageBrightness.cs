/*
 * Brightness levels stored as bytes; casting a member to byte gives its listed value.
 */
namespace CyleNor.Api.HardwareInterface
{
    public enum ImageBrightness : byte
    {
        High = 0x48,

        Middle = 0x4D,

        Normal = 0x4E,

        Low = 0x4C,

        Dark = 0x44
    }
}
