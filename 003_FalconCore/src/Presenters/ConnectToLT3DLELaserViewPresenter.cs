/*
 * Lets the user pick a serial port for an LT3D LE encoder, connects to it, and saves the port for
 * next time. ShowView fills the port list from the machine's serial ports, restores the last saved
 * port and hooks the view's Connect event. It then either connects at once or raises itself as the
 * full-screen operation. Both the Connect event and auto-connect run ConnectToDevice, which builds
 * the device. Only when Instantiate succeeds does it store the port under LP-LEEncoderPort and
 * hand the device to the device provider.
 */
using System;
using System.Collections.Generic;
using Falcon.Core.Events;
using System.IO.Ports;
using InTheHand.Net.Sockets;
using Falcon.Core.Interfaces.View;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;
using Falcon.Core.Device.BluetoothSmart;

namespace Falcon.Core.Presenters {
    public class ConnectToLT3DLELaserViewPresenter : IPresenter<IConnectToLT3DLELaserView>, IFullScreenUserOperation {
        private readonly IUserSettingManager _userSettings;
        private readonly IProvideDevice _deviceProvider;
        private readonly IProvideStatus _userMessage;

        public ConnectToLT3DLELaserViewPresenter(IConnectToLT3DLELaserView view, IUserSettingManager userSettings,
            IProvideDevice deviceProvider, IProvideStatus userMessage) {
            _userSettings = userSettings;
            _deviceProvider = deviceProvider;
            _userMessage = userMessage;
            View = view;
        }

        #region IPresenter<IPresenter<IConnectToLT3DLELaserView>> Members

        public IConnectToLT3DLELaserView View { get; private set; }

        public object Parameters {
            private get; set;
        }

        /// <summary>
        /// Bind this presenter to the view events and show the view.
        /// </summary>
        public void ShowView() {
            // GetPortNames gives the ports present right now. The saved port is restored below
            // even when it is not in this list.
            List<string> availableCom = new List<string>(SerialPort.GetPortNames());
            View.AvailableComPorts = availableCom;

            // Set previous Com ports
            if(_userSettings.Settings.GetCustomSettingValue("LP-LEEncoderPort") != null) {
                View.EncoderComPort = (string)_userSettings.Settings.GetCustomSettingValue("LP-LEEncoderPort");
            }

            View.Connect += OnConnect;
            View.Initialize();

            // With the "AutoConnect" parameter the view is initialised but not raised as the
            // full-screen operation, and a connection is tried straight away with the restored
            // port.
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
                // Inputs stay locked while the device is built and Instantiate runs. The finally
                // block unlocks them again even when either step throws.
                View.ChangesAllowed = false;

                LT3DLEDevice device = new LT3DLEDevice(View.EncoderComPort, _userMessage);

                Boolean connected = device.Instantiate();
                if(connected) {
                    _userSettings.Settings.SetCustomSetting("LP-LEEncoderPort", View.EncoderComPort);
                    _deviceProvider.SetDevice(device);
                    // Raised with null once the device is registered, unlike the this passed in
                    // ShowView.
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
