namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    using DirectShowLib;

    using VisioForge.MediaFramework.Helpers;

    /// <summary>
    /// Audio capture device: its input lines (the input pins) and the formats of its output.
    /// </summary>
    public partial class DSAudioInput : DSCatFilter
    {
        public DSAudioInput()
        {
            this.FilterCategory = DirectShowLib.FilterCategory.AudioInputDevice;
        }

        /// <summary>
        /// Names of the device's input lines.
        /// </summary>
        public List<string> GetLines()
        {
            var lines = new List<string>();
            if (this.Filter == null || this.Filter.EnumPins(out IEnumPins pins) != 0 || pins == null)
            {
                return lines;
            }

            var pin = new IPin[1];
            while (pins.Next(1, pin, IntPtr.Zero) == 0 && pin[0] != null)
            {
                if (pin[0].QueryDirection(out PinDirection direction) == 0 && direction == PinDirection.Input && pin[0].QueryPinInfo(out PinInfo info) == 0)
                {
                    lines.Add(info.name);
                    DsUtils.FreePinInfo(ref info);
                }

                Marshal.ReleaseComObject(pin[0]);
                pin[0] = null;
            }

            Marshal.ReleaseComObject(pins);
            return lines;
        }

        /// <summary>
        /// Descriptions of the media types of the device's audio output.
        /// </summary>
        public List<string> GetFormats()
        {
            var formats = new List<string>();
            IPin output = this.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio) ?? this.GetFreePin(PinDirection.Output);
            if (output == null)
            {
                return formats;
            }

            formats.AddRange(new VFEnumMediaType(output).Descriptions());
            Marshal.ReleaseComObject(output);
            return formats;
        }
    }
}
