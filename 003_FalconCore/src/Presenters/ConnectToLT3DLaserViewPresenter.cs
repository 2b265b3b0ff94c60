/*
 * Collects a laser serial port, an encoder serial port and a Bluetooth socket for an LT3D device,
 * then connects to it. ShowView lists the serial ports and the discovered Bluetooth devices, and
 * restores the saved choices from user settings. It then hooks Connect and either connects at once
 * or raises itself as the full-screen operation. ConnectToDevice builds the device from the view's
 * three selections. Only when Instantiate succeeds does it save them under LP-LaserPort,
 * LP-EncoderPort and LP-Socket and register the device with the provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Events;
using System.IO.Ports;
using InTheHand.Net.Sockets;
using Falcon.Core.Interfaces.View;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;
using Falcon.Core.Device.BluetoothSmart;
using Castle.Components.DictionaryAdapter;

namespace Falcon.Core.Presenters {
    public class ConnectToLT3DLaserViewPresenter : IPresenter<IConnectToLT3DLaserView>, IFullScreenUserOperation {
        private readonly IUserSettingManager _userSettings;
        private readonly IProvideDevice _deviceProvider;

        public ConnectToLT3DLaserViewPresenter(IConnectToLT3DLaserView view, IUserSettingManager userSettings,
            IProvideDevice deviceProvider) {
            _userSettings = userSettings;
            _deviceProvider = deviceProvider;
            View = view;
        }

        #region IPresenter<IPresenter<IConnectToLT3DLaserView>> Members

        public IConnectToLT3DLaserView View { get; private set; }

        public object Parameters {
            private get; set;
        }

        /// <summary>
        /// Bind this presenter to the view events and show the view.
        /// </summary>
        public void ShowView() {
            List<string> availableCom = new List<string>(SerialPort.GetPortNames());
            View.AvailableComPorts = availableCom;

            BluetoothClient makeDiscoverableClient = new BluetoothClient();

            // Discovery returns at most 10 devices. The flag arguments choose which kinds of known
            // or unknown device are included.
            BluetoothDeviceInfo [] devices = makeDiscoverableClient.DiscoverDevices(10, true, false, false);

            List<AvailableSocket> availableSockets = new EditableList<AvailableSocket>();

            foreach (BluetoothDeviceInfo device in devices) {
                availableSockets.Add(new AvailableSocket() {
                    Id = device.DeviceAddress.ToInt64().ToString(),
                    Name = device.DeviceName
                });
            }
            View.AvailableSockets = availableSockets;

            // Set previous Com ports
            if(_userSettings.Settings.GetCustomSettingValue("LP-LaserPort") != null) {
                View.LaserComPort = (string)_userSettings.Settings.GetCustomSettingValue("LP-LaserPort");
                // The encoder port is restored here and again in the socket block, so it comes
                // back whenever either a laser port or a socket was saved.
                View.EncoderComPort = (string)_userSettings.Settings.GetCustomSettingValue("LP-EncoderPort");
            }

            if(_userSettings.Settings.GetCustomSettingValue("LP-Socket") != null) {
                View.Socket = (string)_userSettings.Settings.GetCustomSettingValue("LP-Socket");
                View.EncoderComPort = (string)_userSettings.Settings.GetCustomSettingValue("LP-EncoderPort");
            }

            // A saved socket that discovery did not find is put at the top of the list with its Id
            // as its name, so the saved choice stays selectable. For example, a saved Id of 123456
            // becomes an entry with Id 123456 and Name 123456. The list is then handed to the view
            // again.
            if(!String.IsNullOrEmpty(View.Socket) && availableSockets.All(x => x.Id != View.Socket)) {
                availableSockets.Insert(0, new AvailableSocket() {
                    Id = View.Socket,
                    Name = View.Socket
                });
                View.AvailableSockets = availableSockets;
            }

            View.Connect += OnConnect;
            View.Initialize();

            if(Parameters == "AutoConnect") {
                ConnectToDevice();
            } else {
                DomainEvents.Raise(new FullScreenUserOperationChanged(this));
            }
        }

        private void OnConnect(object sender, EventArgs e) {
            ConnectToDevice();
        }

        private void ConnectToDevice() {
            try {
                // Inputs are locked during the attempt and unlocked in finally, even if
                // Instantiate throws.
                View.ChangesAllowed = false;

                LT3DDevice device = new LT3DDevice(View.LaserComPort, View.EncoderComPort, View.Socket);

                Boolean connected = device.Instantiate();
                if(connected) {
                    _userSettings.Settings.SetCustomSetting("LP-LaserPort", View.LaserComPort);
                    _userSettings.Settings.SetCustomSetting("LP-EncoderPort", View.EncoderComPort);
                    // The three values are saved only after a successful Instantiate, so a failed
                    // attempt leaves the previous choices in settings.
                    _userSettings.Settings.SetCustomSetting("LP-Socket", View.Socket);
                    _deviceProvider.SetDevice(device);
                    DomainEvents.Raise(new FullScreenUserOperationChanged(null));
                }
            } finally {
                View.ChangesAllowed = true;
            }
        }

        public object GetView() {
            return this.View;
        }

        public bool ShowOkCancel {
            get { return false; }
        }
        public bool SkipClearScreen {
            get;
            set;
        }

        /// <summary>
        /// Used to instruct the performing maintenance widget to show the auto save dir.
        /// </summary>
        public bool ShowBrowseAutoSaveDir {
            get {
                return false;
            }
        }

        public void FinishedCallback(bool success) { }

        #endregion

    }
}
