using System.Globalization;
using System.Net.Sockets;
using System.IO;

namespace Falcon.Core.Device.BluetoothSmart
{
    /// <summary>
    /// The cabled laser with its angle encoder. The laser takes the DeviceCommand bytes and answers
    /// a measurement with the distance in metres; the encoder answers with its two angles. The
    /// encoder may also be reached through a Bluetooth socket instead of a COM port.
    /// </summary>
    public class LT3DDevice : SerialLaserDevice
    {
        private readonly string _laserComPort;
        private readonly string _encoderComPort;
        private readonly string _socket;

        public LT3DDevice(string laserComPort, string encoderComPort, string socket)
        {
            _laserComPort = laserComPort;
            _encoderComPort = encoderComPort;
            _socket = socket;
        }

        public override bool Instantiate()
        {
            try
            {
                LaserPort = OpenPort(_laserComPort, 9600);
                EncoderPort = OpenPort(_encoderComPort, 9600);
                return LaserPort != null;
            }
            catch (IOException)
            {
                Dispose();
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                Dispose();
                return false;
            }
        }

        public override string GetDescription()
        {
            return "LT 2D/3D";
        }

        protected override void WriteCommand(DeviceCommand command)
        {
            LaserPort.Write(new[] { (byte)command }, 0, 1);
        }

        protected override void ReadMeasurement()
        {
            double distance;
            if (!double.TryParse(LaserPort.ReadLine(), NumberStyles.Float, CultureInfo.InvariantCulture, out distance))
                return;
            double horizontal, vertical;
            if (!ReadEncoderAngles(out horizontal, out vertical))
            {
                horizontal = 0;
                vertical = 90;
            }
            PolarMeasurement.Raise(PolarMeasurement.ToPoint(ToRadians(horizontal), ToRadians(vertical), distance));
        }
    }
}
