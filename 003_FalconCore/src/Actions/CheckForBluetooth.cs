/*
 * Runs when user settings load, but only for the LT2D3D and LT2D3D low energy connection types. It
 * checks every Bluetooth radio on the tablet. If none counts as on, it shows a splash screen
 * message asking the user to turn Bluetooth on.
 */
using Falcon.Core.Entities.Enums;
using Falcon.Core.Events;
using Falcon.Core.Engine;
using Falcon.Core.Interfaces;
using InTheHand.Net.Bluetooth;

namespace Falcon.Core.Actions
{
    public class CheckForBluetooth : Handles<UserSettingsLoaded>
    {
        private readonly IUserSettingManager _settings;
        private readonly IUpdateSplashScreenStatus _splashScreenStatus;

        public CheckForBluetooth(IUserSettingManager settings, IUpdateSplashScreenStatus splashScreenStatus)
        {
            _settings = settings;
            _splashScreenStatus = splashScreenStatus;
        }

        public void Handle(UserSettingsLoaded args)
        {
            if (_settings.Settings.LaserConnection == LaserConnectionType.LT2D3D || _settings.Settings.LaserConnection == LaserConnectionType.LT2D3DLowEnergy)
            {
                bool bluetoothTurnedOn = false;

                foreach (BluetoothRadio radio in BluetoothRadio.AllRadios)
                {
                    // A radio counts as on unless it is powered off with a hardware status other
                    // than Unknown or Running. Initializing counts as on even when powered off.
                    // With no radios, the flag stays false and the message shows.
                    if (!(radio.Mode == RadioMode.PowerOff && radio.HardwareStatus != HardwareStatus.Unknown && radio.HardwareStatus != HardwareStatus.Running) ||
                        radio.HardwareStatus == HardwareStatus.Initializing)
                    {
                        bluetoothTurnedOn = true;
                    }
                }

                if (!bluetoothTurnedOn)
                    _splashScreenStatus.DisplayMessage("Please turn on bluetooth on the tablet to connect to the laser");
            }
        }
    }
}
