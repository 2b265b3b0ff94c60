/*
 * Plain data carriers: a timestamped sample with one value per channel, an FFT spectrum with its
 * frequency resolution, and an X/Y point.
 */
using System;

namespace UniversalDataRouter.Plugin.Interface.Entities.Data
{
    public class Measurement
    {
        /// <summary>
        /// The channel array is sized once here and zero-filled; a count of zero gives an empty
        /// array and a negative count throws OverflowException.
        /// </summary>
        public Measurement(int channelsCount)
        {
            ChannelValues = new double[channelsCount];
        }

        public NtpTimeStamp Timestamp { get; set; }
        public double[] ChannelValues { get; }
    }

    public class FftSpectrum
    {
        public double FrequencyResolution { get; set; }
        public int NumberOfSpectrumPoints { get; set; }
        public double[] Spectrum { get; set; } = Array.Empty<double>();
    }

    public class Point
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
}
