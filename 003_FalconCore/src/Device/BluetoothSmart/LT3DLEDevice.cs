using System;
using System.IO;
using System.Threading;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Device.BluetoothSmart
{
    /// <summary>
    /// The Bluetooth Smart laser with a cabled angle encoder. Distances arrive through
    /// BTSmartMeasurementReceiver; each one is joined with the encoder's angles.
    /// </summary>
    public class LT3DLEDevice : SerialLaserDevice
    {
        private readonly string _encoderComPort;
        private readonly IProvideStatus _userMessage;
        private readonly AutoResetEvent _received = new AutoResetEvent(false);
        private BTSmartMeasurementReceived _last;

        public LT3DLEDevice(string encoderComPort, IProvideStatus userMessage)
        {
            _encoderComPort = encoderComPort;
            _userMessage = userMessage;
        }

        /// <summary>
        /// Wakes any wait for a measurement without giving a distance.
        /// </summary>
        public static void SendFakeMeasurement()
        {
            BTSmartMeasurementReceiver.Instance.RaiseRecieved(new BTSmartMeasurementReceived(0, true));
        }

        public override bool Instantiate()
        {
            try
            {
                EncoderPort = OpenPort(_encoderComPort, 9600);
            }
            catch (IOException e)
            {
                _userMessage.UpdateStatus("Unable to open the encoder port: " + e.Message);
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                _userMessage.UpdateStatus("Unable to open the encoder port: " + e.Message);
                return false;
            }
            BTSmartMeasurementReceiver.Instance.Recieved += OnRecieved;
            return true;
        }

        private void OnRecieved(object sender, BTSmartMeasurementReceived e)
        {
            _last = e;
            _received.Set();
        }

        public override string GetDescription()
        {
            return "LT 2D/3D Bluetooth Smart";
        }

        protected override void WriteCommand(DeviceCommand command)
        {
        }

        protected override void ReadMeasurement()
        {
            if (!_received.WaitOne(ReadTimeoutMs) || _last == null || _last.IsFake)
                return;
            double horizontal, vertical;
            if (!ReadEncoderAngles(out horizontal, out vertical))
            {
                horizontal = 0;
                vertical = 90;
            }
            PolarMeasurement.Raise(PolarMeasurement.ToPoint(ToRadians(horizontal), ToRadians(vertical), _last.DistanceMeters));
        }

        public override void Dispose()
        {
            BTSmartMeasurementReceiver.Instance.Recieved -= OnRecieved;
            base.Dispose();
        }
    }
}
