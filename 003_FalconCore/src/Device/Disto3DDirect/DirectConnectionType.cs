/*
 * Whether a direct device connection is wired or wireless.
 */
namespace Falcon.Core.Device.Disto3DDirect
{
    public enum DirectConnectionType
    {
        Wired,
        Wireless
    }
}
