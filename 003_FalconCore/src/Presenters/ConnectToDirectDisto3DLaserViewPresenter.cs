using System;
using System.Collections.Generic;
using Falcon.Core.Events;
using Falcon.Core.Interfaces.View;
using Falcon.Core.Engine;
using Falcon.Core.Activities;
using Falcon.Core.Interfaces;
using Falcon.Core.Device.Disto3DDirect;
using Leica.Disto.Networking.PlatformWindowsNet;

namespace Falcon.Core.Presenters {
    /// <summary>
    /// Presenter for the 3D Disto direct connection over USB or WiFi, remembering the connection
    /// type, interface, SSID and tilt sensitivity.
    /// </summary>
    public class ConnectToDirectDisto3DLaserViewPresenter : IPresenter<IConnectToDirectDisto3DLaserView>, IFullScreenUserOperation {
        private readonly IUserSettingManager _userSettings;
        private readonly IProvideDevice _deviceProvider;
        private readonly IProvideJobData _jobData;
        private readonly IDisplayUserMessage _userMessage;

        public IConnectToDirectDisto3DLaserView View { get; private set; }
        public object Parameters { private get; set; }

        public ConnectToDirectDisto3DLaserViewPresenter(IConnectToDirectDisto3DLaserView view, IUserSettingManager userSettings, IProvideDevice deviceProvider,
            IProvideJobData jobData, IDisplayUserMessage userMessage) {
            View = view;
            _userSettings = userSettings;
            _deviceProvider = deviceProvider;
            _jobData = jobData;
            _userMessage = userMessage;
        }

        public void ShowView() {
            if(_userSettings.Settings.GetCustomSettingValue("Disto3D-WirelessInterface") != null) {
                View.PreviousInterface = _userSettings.Settings.GetCustomSettingValue<String>("Disto3D-WirelessInterface");
                View.PreviousSSID = _userSettings.Settings.GetCustomSettingValue<String>("Disto3D-WirelessSSID");
            }
            var tilt = _userSettings.Settings.GetCustomSettingValue("Disto3D-TiltSensitivity");
            if(tilt != null)
                View.TiltSensitivity = (DistoTiltSensitivity)Enum.Parse(typeof(DistoTiltSensitivity), tilt.ToString());

            View.ScanWifi += OnScanWiFi;
            View.ConnectUSB += OnConnectWithUSB;
            View.ConnectWireless += OnConnectWireless;

            if(Parameters == "AutoConnect") {
                var prevType = _userSettings.Settings.GetCustomSettingValue("Disto3D-ConnectionType");
                if(prevType != null)
                    ConnectToDevice((DirectConnectionType)Enum.Parse(typeof(DirectConnectionType), prevType.ToString()));
            } else {
                View.Initialize();
                DomainEvents.Raise(new FullScreenUserOperationChanged(this));
            }
        }

        private void OnConnectWireless(object sender, EventArgs e) {
            ConnectToDevice(DirectConnectionType.Wireless);
        }

        private void OnConnectWithUSB(object sender, EventArgs e) {
            ConnectToDevice(DirectConnectionType.Wired);
        }

        private void OnScanWiFi(object sender, EventArgs e) {
            View.AvailableWiFiConnections.Clear();
            View.AvailableWiFiConnections.AddRange(BaseDirectDistoDevice.GetWifiDevices());
        }

        private void ConnectToDevice(DirectConnectionType directConnectionType) {
            Disto3DDirectDevice device = new Disto3DDirectDevice(directConnectionType, _jobData, _userMessage);
            if(directConnectionType == DirectConnectionType.Wireless && _userSettings.Settings.GetCustomSettingValue("Disto3D-WirelessInterface") != null) {
                device.PreviousInterface = _userSettings.Settings.GetCustomSettingValue<String>("Disto3D-WirelessInterface");
                device.PreviousSSID = _userSettings.Settings.GetCustomSettingValue<String>("Disto3D-WirelessSSID");
            }
            device.SelectedWiFiConnection = View.SelectedNetwork;
            if(device.Instantiate()) {
                device.SetTiltSensitivity(View.TiltSensitivity);
                _userSettings.Settings.SetCustomSetting("Disto3D-ConnectionType", directConnectionType);
                _userSettings.Settings.SetCustomSetting("Disto3D-TiltSensitivity", View.TiltSensitivity);
                if(directConnectionType == DirectConnectionType.Wireless) {
                    _userSettings.Settings.SetCustomSetting("Disto3D-WirelessInterface", device.PreviousInterface);
                    _userSettings.Settings.SetCustomSetting("Disto3D-WirelessSSID", device.PreviousSSID);
                }
                _deviceProvider.SetDevice(device);
                DomainEvents.Raise(new FullScreenUserOperationChanged(null));
            } else {
                device.Dispose();
            }
        }

        public object GetView() {
            return this.View;
        }

        public bool ShowOkCancel { get; private set; }

        public bool SkipClearScreen { get; set; }

        public bool ShowBrowseAutoSaveDir {
            get { return false; }
        }

        public void FinishedCallback(bool success) { }
    }
}
