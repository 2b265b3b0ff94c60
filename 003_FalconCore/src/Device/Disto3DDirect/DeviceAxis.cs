/*
 * Selects which device axis an operation applies to: horizontal, vertical or both.
 */
namespace Falcon.Core.Device.Disto3DDirect
{
    public enum DeviceAxis
    {
        Horizontal,
        Vertical,
        Both
    }
}
