using System;
using System.Globalization;
using System.IO.Ports;

namespace Falcon.Core.Device
{
    /// <summary>
    /// Shared serial-port handling of the cabled lasers: one port to the laser and an optional
    /// port to the angle encoder. Each reply is one text line.
    /// </summary>
    public abstract class SerialLaserDevice : IDevice
    {
        protected const int ReadTimeoutMs = 5000;

        protected SerialPort LaserPort;
        protected SerialPort EncoderPort;
        private bool _laserOn;

        protected static SerialPort OpenPort(string portName, int baudRate)
        {
            if (string.IsNullOrEmpty(portName))
                return null;
            var port = new SerialPort(portName, baudRate, Parity.None, 8, StopBits.One)
            {
                ReadTimeout = ReadTimeoutMs,
                WriteTimeout = ReadTimeoutMs,
                NewLine = "\r\n"
            };
            port.Open();
            return port;
        }

        public abstract bool Instantiate();

        public abstract string GetDescription();

        protected abstract void WriteCommand(DeviceCommand command);

        /// <summary>
        /// Reads one measurement after the measure command was sent and hands it to the job.
        /// </summary>
        protected abstract void ReadMeasurement();

        public void TurnLaserOn()
        {
            SendCommand(DeviceCommand.LaserOn);
        }

        public void TurnLaserOff()
        {
            SendCommand(DeviceCommand.LaserOff);
        }

        public void SendCommand(DeviceCommand command)
        {
            WriteCommand(command);
            if (command == DeviceCommand.LaserOn)
                _laserOn = true;
            else if (command == DeviceCommand.LaserOff || command == DeviceCommand.ClearLaser)
                _laserOn = false;
            else if (command == DeviceCommand.TakeMeasurement)
            {
                ReadMeasurement();
                _laserOn = false;
            }
        }

        public virtual string GetSerialNumber()
        {
            return string.Empty;
        }

        public bool LaserOn
        {
            get { return _laserOn; }
        }

        public virtual void Dispose()
        {
            if (LaserPort != null) { LaserPort.Dispose(); LaserPort = null; }
            if (EncoderPort != null) { EncoderPort.Dispose(); EncoderPort = null; }
        }

        public virtual void OrientLaser()
        {
        }

        /// <summary>
        /// Reads "horizontal,vertical" in degrees from the encoder.
        /// </summary>
        protected bool ReadEncoderAngles(out double horizontalDegrees, out double verticalDegrees)
        {
            horizontalDegrees = verticalDegrees = 0;
            if (EncoderPort == null)
                return false;
            EncoderPort.WriteLine("A");
            var parts = EncoderPort.ReadLine().Split(',');
            return parts.Length == 2
                && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out horizontalDegrees)
                && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out verticalDegrees);
        }

        protected static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }
    }
}
