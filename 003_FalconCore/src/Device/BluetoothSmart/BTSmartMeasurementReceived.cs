using System;

namespace Falcon.Core.Device.BluetoothSmart
{
    /// <summary>
    /// A distance (metres) sent by the Bluetooth Smart laser. A fake measurement carries no
    /// distance; it only wakes whoever waits for one.
    /// </summary>
    public class BTSmartMeasurementReceived : EventArgs
    {
        public BTSmartMeasurementReceived(double distanceMeters, bool isFake)
        {
            DistanceMeters = distanceMeters;
            IsFake = isFake;
        }

        public double DistanceMeters { get; private set; }

        public bool IsFake { get; private set; }
    }
}
