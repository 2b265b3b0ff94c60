/*
 * Direct laser connection view. It raises wireless, USB and Wi-Fi scan events, holds tilt
 * sensitivity, the network list and the chosen network, and takes write-only prior interface, SSID
 * and changes-allowed state.
 */
using System;
using System.Collections.Generic;
using Leica.Disto.Networking.PlatformWindowsNet;

namespace Falcon.Core.Interfaces.View
{
    public interface IConnectToDirectDisto3DLaserView
    {
        event EventHandler ConnectWireless;
        event EventHandler ConnectUSB;
        event EventHandler ScanWifi;

        DistoTiltSensitivity TiltSensitivity { get; set; }
        List<WlanInterfaceWithNetwork> AvailableWiFiConnections { get; set; }
        void Initialize();

        bool ChangesAllowed { set; }
        string PreviousInterface { set; }
        string PreviousSSID { set; }

        WlanInterfaceWithNetwork SelectedNetwork { get; set; }
    }

    public enum DistoTiltSensitivity
    {
        AsIs,
        Sensitive,
        Rugged,
        Off,
        /// <summary>
        /// Aliases: IsSensitive is 1 and IsRugged is 2, equal to Sensitive and Rugged.
        /// </summary>
        IsSensitive = Sensitive,
        IsRugged = Rugged
    }
}
