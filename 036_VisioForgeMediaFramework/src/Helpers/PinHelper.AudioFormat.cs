namespace VisioForge.MediaFramework
{
    using DirectShowLib;

    using Serilog;

    /// <summary>
    /// Pin helpers the capture core (032) calls: the audio format of a pin as numbers, and setting a
    /// capture pin's audio format with the error logged.
    /// </summary>
    public static partial class PinHelper
    {
        public static void GetPinAudioInfo(IPin pin, out int channels, out int sampleRate, out int bitsPerSample)
        {
            GetPinAudioInfo(pin, out WaveFormatEx info);
            channels = info.nChannels;
            sampleRate = info.nSamplesPerSec;
            bitsPerSample = info.wBitsPerSample;
        }

        /// <summary>
        /// Sets the capture pin's audio format (by its name, or the best one) and buffer latency; a
        /// failure is logged. Returns the HRESULT.
        /// </summary>
        public static int ApplyAudioFormat(IPin outputPin, string format, bool useBestFormat, int latency, ILogger logger)
        {
            if (outputPin == null)
            {
                return -1;
            }

            int hr = Helpers.DSHelper.ApplyAudioFormat(outputPin, format, useBestFormat, latency);
            if (hr != 0)
            {
                logger?.Error("Unable to set audio format " + format + ", error 0x" + hr.ToString("x8", System.Globalization.CultureInfo.InvariantCulture));
            }

            return hr;
        }
    }
}
