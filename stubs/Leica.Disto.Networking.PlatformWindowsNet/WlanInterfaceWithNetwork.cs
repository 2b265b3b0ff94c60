// Stand-in for the sensor maker's Windows Wi-Fi platform: a scan of this machine's wireless
// interfaces finds no networks.
using System.Collections.Generic;

namespace Leica.Disto.Networking.PlatformWindowsNet
{
    /// <summary>A wireless network seen through one wireless interface.</summary>
    public class WlanInterfaceWithNetwork
    {
        public string InterfaceName { get; set; }
        public string Ssid { get; set; }
        public int SignalQuality { get; set; }

        public override string ToString() => Ssid;
    }

    public static class WlanScanner
    {
        /// <summary>Networks visible to the machine's wireless interfaces: none here.</summary>
        public static List<WlanInterfaceWithNetwork> Scan() => new List<WlanInterfaceWithNetwork>();
    }
}
