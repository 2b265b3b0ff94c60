#region Using directives


#endregion

namespace CyleNor.Api.HardwareInterface
{
    #region ENetworkAccess enumeration

    /// <summary>
    /// The network interface over which the sensor is accessed.
    /// </summary>
    public enum ENetworkAccess
    {
        /// <summary>
        /// Access via the wireless network.
        /// </summary>
        Wlan,

        /// <summary>
        /// Access via the USB interface.
        /// </summary>
        Usb
    }

    #endregion
}
