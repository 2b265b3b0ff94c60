/*
 * Connects to an S910 device over USB or wireless and remembers how it last connected. ShowView
 * restores the saved wireless interface and SSID into the view and hooks the scan, USB and
 * wireless events. The scan handler refills the view's network list, and both connect handlers go
 * through ConnectToDevice with a connection type. On success the connection type and wireless
 * details are saved and the device is registered; on failure the device is disposed. Auto-connect
 * reuses the saved connection type without initialising the view.
 */
using System;
using System.Collections.Generic;
using Falcon.Core.Events;
using System.IO.Ports;
using Falcon.Core.Interfaces.View;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;
using Falcon.Core.Device.Disto3DDirect;
using Leica.Disto.Networking.PlatformWindowsNet;
using Falcon.Core.Activities;

namespace Falcon.Core.Presenters {
    public class ConnectToS910LaserViewPresenter : IPresenter<IConnectToS910LaserView>, IFullScreenUserOperation {
        private readonly IUserSettingManager _userSettings;
        private readonly IProvideDevice _deviceProvider;
        private readonly IProvideJobData _jobData;
        private readonly IDisplayUserMessage _userMessage;

        public IConnectToS910LaserView View { get; private set; }
        public object Parameters { private get; set; }

        public ConnectToS910LaserViewPresenter(IConnectToS910LaserView view, IUserSettingManager userSettings, IProvideDevice deviceProvider,
            IProvideJobData jobData, IDisplayUserMessage userMessage) {
            View = view;
            _userSettings = userSettings;
            _deviceProvider = deviceProvider;
            _jobData = jobData;
            _userMessage = userMessage;
        }

        public void ShowView() {
            // The SSID is read only when an interface was saved, since both are written together
            // after a wireless connection.
            if(_userSettings.Settings.GetCustomSettingValue("S910-WirelessInterface") != null) {
                View.PreviousInterface = _userSettings.Settings.GetCustomSettingValue<String>("S910-WirelessInterface");
                View.PreviousSSID = _userSettings.Settings.GetCustomSettingValue<String>("S910-WirelessSSID");
            }

            View.ScanWifi += OnScanWiFi;
            View.ConnectUSB += OnConnectWithUSB;
            View.ConnectWireless += OnConnectWireless;

            // With "AutoConnect", nothing happens unless a connection type was saved. The saved
            // text is parsed back into DirectConnectionType, and Enum.Parse throws if it names no
            // member.
            if(Parameters == "AutoConnect") {
                if(_userSettings.Settings.GetCustomSettingValue("S910-ConnectionType") != null) {
                    DirectConnectionType prevType = (DirectConnectionType)Enum.Parse(typeof(DirectConnectionType), (String)_userSettings.Settings.GetCustomSettingValue("S910-ConnectionType"));
                    ConnectToDevice(prevType);
                }
            } else {
                // Initialize and the full-screen event run only on the manual path.
                View.Initialize();
                DomainEvents.Raise(new FullScreenUserOperationChanged(this));
            }
        }

        private void OnClearInterface(object sender, EventArgs e) {
            _userSettings.Settings.SetCustomSetting("S910-WirelessInterface", String.Empty);
            _userSettings.Settings.SetCustomSetting("S910-WirelessSSID", String.Empty);
        }

        private void OnConnectWireless(object sender, EventArgs e) {
            ConnectToDevice(DirectConnectionType.Wireless);
        }

        private void OnScanWiFi(object sender, EventArgs e) {
            // The list is cleared first so that a repeated scan replaces the earlier results
            // instead of appending to them.
            View.AvailableWiFiConnections.Clear();
            List<WlanInterfaceWithNetwork> interfaceNetworks = new List<WlanInterfaceWithNetwork>();
            interfaceNetworks = BaseDirectDistoDevice.GetWifiDevices();

            foreach(WlanInterfaceWithNetwork network in interfaceNetworks) {
                View.AvailableWiFiConnections.Add(network);
            }
        }

        /// <summary>
        /// Connects to the device
        /// </summary>
        private void ConnectToDevice(DirectConnectionType directConnectionType) {
            S910DirectDevice device = new S910DirectDevice(directConnectionType, _jobData, _userMessage);
            // Saved interface and SSID are passed only to a wireless device.
            if(directConnectionType == DirectConnectionType.Wireless) {
                if(_userSettings.Settings.GetCustomSettingValue("S910-WirelessInterface") != null) {
                    device.PreviousInterface = _userSettings.Settings.GetCustomSettingValue<String>("S910-WirelessInterface");
                    device.PreviousSSID = _userSettings.Settings.GetCustomSettingValue<String>("S910-WirelessSSID");
                }
            }
            // SelectedNetwork is assigned for both connection types, so a wired device also
            // receives whatever network is selected in the view.
            device.SelectedWiFiConnection = View.SelectedNetwork;
            if(device.Instantiate()) {
                _userSettings.Settings.SetCustomSetting("S910-ConnectionType", directConnectionType);
                if(directConnectionType == DirectConnectionType.Wireless) {
                    // Interface and SSID are read back from the device after Instantiate, so what
                    // gets saved is whatever the device holds at that point.
                    _userSettings.Settings.SetCustomSetting("S910-WirelessInterface", device.PreviousInterface);
                    _userSettings.Settings.SetCustomSetting("S910-WirelessSSID", device.PreviousSSID);
                }
                _deviceProvider.SetDevice(device);
                DomainEvents.Raise(new FullScreenUserOperationChanged(null));
            } else {
                // A device that fails to connect is disposed, and the saved settings stay as they
                // were.
                device.Dispose();
            }
        }

        private void OnConnectWithUSB(object sender, EventArgs e) {
            ConnectToDevice(DirectConnectionType.Wired);
        }

        public object GetView() {
            return this.View;
        }

        /// <summary>
        /// Never assigned in this class, so it stays false.
        /// </summary>
        public bool ShowOkCancel {
            get;
            private set;
        }

        public bool SkipClearScreen {
            get;
            set;
        }

        public bool ShowBrowseAutoSaveDir {
            get {
                return false;
            }
        }

        public void FinishedCallback(bool success) { }
    }
}
