/*
 * Same connection surface as the direct 3D view but without tilt sensitivity: wireless, USB and
 * scan events, prior interface and SSID, the Wi-Fi list, and the selected network.
 */
using System;
using System.Collections.Generic;
using Leica.Disto.Networking.PlatformWindowsNet;

namespace Falcon.Core.Interfaces.View
{
    public interface IConnectToS910LaserView
    {
        event EventHandler ConnectWireless;
        event EventHandler ConnectUSB;
        event EventHandler ScanWifi;
        void Initialize();
        bool ChangesAllowed { set; }
        string PreviousInterface { set; }
        string PreviousSSID { set; }
        List<WlanInterfaceWithNetwork> AvailableWiFiConnections { get; set; }

        WlanInterfaceWithNetwork SelectedNetwork { get; set; }
    }
}
