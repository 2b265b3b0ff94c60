using System;
using System.Collections.Generic;
using System.Globalization;


namespace Falcon.Core.Device.Disto3D
{
    /// <summary>
    /// The 3D laser on serial port COM70, driven with its text commands. A measurement answers
    /// with GSI words: 31 slope distance, 32 horizontal distance, 21 horizontal angle, 22 vertical
    /// angle, or @E and an error number.
    /// </summary>
    public class Disto3DDevice : SerialLaserDevice
    {
        public const string PortName = "COM70";

        private static readonly Dictionary<LeicaCommand, string> Commands = new Dictionary<LeicaCommand, string>
        {
            { LeicaCommand.Clear, "c" },
            { LeicaCommand.Off, "b" },
            { LeicaCommand.Measurement, "g" },
            { LeicaCommand.LaserOn, "o" },
            { LeicaCommand.LaserOff, "p" },
            { LeicaCommand.SerialNumber, "N02N" },
        };

        public override bool Instantiate()
        {
            LaserPort = OpenPort(PortName, 115200);
            return true;
        }

        public override string GetDescription()
        {
            return "Leica Disto 3D";
        }

        protected override void WriteCommand(DeviceCommand command)
        {
            switch (command)
            {
                case DeviceCommand.LaserOn:
                    Send(LeicaCommand.LaserOn);
                    break;
                case DeviceCommand.LaserOff:
                    Send(LeicaCommand.LaserOff);
                    break;
                case DeviceCommand.ClearLaser:
                    Send(LeicaCommand.Clear);
                    break;
                case DeviceCommand.TakeMeasurement:
                    Send(LeicaCommand.Measurement);
                    break;
            }
        }

        private void Send(LeicaCommand command)
        {
            LaserPort.WriteLine(Commands[command]);
        }

        public override string GetSerialNumber()
        {
            Send(LeicaCommand.SerialNumber);
            return LaserPort.ReadLine().Trim();
        }

        protected override void ReadMeasurement()
        {
            double? slope = null, horizontal = null, vertical = null;
            foreach (var word in LaserPort.ReadLine().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                double value;
                switch (Parse(word, out value))
                {
                    case Disto3DResultType.Error:
                        return;
                    case Disto3DResultType.SlopeMeasurement:
                        slope = value;
                        break;
                    case Disto3DResultType.HorizontalAngle:
                        horizontal = value;
                        break;
                    case Disto3DResultType.VerticalAngle:
                        vertical = value;
                        break;
                }
            }
            if (slope.HasValue && horizontal.HasValue && vertical.HasValue)
                PolarMeasurement.Raise(PolarMeasurement.ToPoint(ToRadians(horizontal.Value), ToRadians(vertical.Value), slope.Value));
        }

        /// <summary>
        /// Reads one GSI word: distances in metres, angles in degrees.
        /// </summary>
        public static Disto3DResultType Parse(string word, out double value)
        {
            value = 0;
            if (word.StartsWith("@E"))
                return Disto3DResultType.Error;
            if (word.Length < 9)
                return Disto3DResultType.Unknown;
            var unit = word[5];
            var sign = word[6] == '-' ? -1 : 1;
            long raw;
            if (!long.TryParse(word.Substring(7), NumberStyles.None, CultureInfo.InvariantCulture, out raw))
                return Disto3DResultType.Unknown;
            switch (word.Substring(0, 2))
            {
                case "31":
                case "32":
                    // unit 0: millimetres, 6: tenths, 8: hundredths of a millimetre
                    value = sign * raw / (unit == '6' ? 10000.0 : unit == '8' ? 100000.0 : 1000.0);
                    return word.StartsWith("31") ? Disto3DResultType.SlopeMeasurement : Disto3DResultType.HorizontalMeasurement;
                case "21":
                case "22":
                    // unit 2: gon, 3: decimal degrees, in units of 1/100000
                    value = sign * raw / 100000.0 * (unit == '2' ? 0.9 : 1.0);
                    return word.StartsWith("21") ? Disto3DResultType.HorizontalAngle : Disto3DResultType.VerticalAngle;
            }
            return Disto3DResultType.Unknown;
        }
    }
}
