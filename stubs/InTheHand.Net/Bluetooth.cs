// Stand-in for the 32feet Bluetooth library: this machine has no Bluetooth radio, so no radio is
// listed and device discovery finds nothing.
using System;

namespace InTheHand.Net
{
    public class BluetoothAddress
    {
        private readonly long _address;

        public BluetoothAddress(long address)
        {
            _address = address;
        }

        public long ToInt64() => _address;

        public override string ToString() => _address.ToString("X12");
    }
}

namespace InTheHand.Net.Bluetooth
{
    public enum RadioMode
    {
        PowerOff,
        Connectable,
        Discoverable
    }

    public enum HardwareStatus
    {
        Unknown,
        Initializing,
        Running,
        Paused,
        Shutdown
    }

    public class BluetoothRadio
    {
        private BluetoothRadio() { }

        /// <summary>All radios of the machine: none here.</summary>
        public static BluetoothRadio[] AllRadios => new BluetoothRadio[0];

        public static BluetoothRadio PrimaryRadio => null;

        public RadioMode Mode { get; set; }
        public HardwareStatus HardwareStatus { get; private set; }
        public string Name { get; set; }
    }
}

namespace InTheHand.Net.Sockets
{
    public class BluetoothDeviceInfo
    {
        public BluetoothDeviceInfo(InTheHand.Net.BluetoothAddress address)
        {
            DeviceAddress = address;
        }

        public InTheHand.Net.BluetoothAddress DeviceAddress { get; }
        public string DeviceName { get; set; }
        public bool Authenticated { get; set; }
        public bool Connected { get; set; }
        public bool Remembered { get; set; }
    }

    public class BluetoothClient : IDisposable
    {
        /// <summary>Inquiry for nearby devices: without a radio none answer.</summary>
        public BluetoothDeviceInfo[] DiscoverDevices(int maxDevices, bool authenticated, bool remembered, bool unknown)
        {
            return new BluetoothDeviceInfo[0];
        }

        public BluetoothDeviceInfo[] DiscoverDevices() => DiscoverDevices(255, true, true, true);

        public bool Connected => false;

        public void Close() { }

        public void Dispose() { }
    }
}
