/*
 * Two byte-backed states for switching the live image on or off.
 */
namespace CyleNor.Api.HardwareInterface
{
    public enum ImageMode : byte
    {
        LiveImageDisabled = 0x53,

        LiveImageEnabled = 0x52
    }
}
