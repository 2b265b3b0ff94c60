using System;
using System.Runtime.InteropServices;

using NAudio.Dsp;
using Serilog;

using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Audio level meter fed with PCM blocks: per notification period it gives each channel's peak
    /// level (dB), the lowest and highest sample, and every FFTLength samples the spectrum of the
    /// (mono mixed) signal, computed with NAudio's FFT.
    /// </summary>
    public partial class VUMeterProcessor : IDisposable
    {
        private readonly ILogger _logger;

        private Complex[] _fftBuffer;

        private int _fftPos;

        private double[] _channelPeaks;

        private float _minSample;

        private float _maxSample;

        private int _count;

        public VUMeterProcessor()
            : this(null)
        {
        }

        public VUMeterProcessor(ILogger logger)
        {
            _logger = logger;
        }

        public int SampleRate { get; set; }

        public int Channels { get; set; }

        public int BitsPerSample { get; set; }

        /// <summary>
        /// Gain applied before measuring, percent (100 = as captured).
        /// </summary>
        public int Volume { get; set; } = 100;

        /// <summary>
        /// Samples per FFT, a power of two.
        /// </summary>
        public int FFTLength { get; set; } = 1024;

        /// <summary>
        /// Samples (per channel) between two level and maximum notifications; 0 means a tenth of a
        /// second.
        /// </summary>
        public int NotificationCount { get; set; }

        public event EventHandler<AudioLevelEventArgs> OnAudioVolume;

        public event EventHandler<VUMeterFFTEventArgs> OnFFTCalculated;

        public event EventHandler<VUMeterMaxSampleEventArgs> OnMaximumCalculated;

        /// <summary>
        /// Starts a new measurement with the current format.
        /// </summary>
        public void Init()
        {
            Clear();
        }

        /// <summary>
        /// Drops what was gathered so far.
        /// </summary>
        public void Clear()
        {
            _fftBuffer = null;
            _fftPos = 0;
            _channelPeaks = null;
            ResetPeaks();
        }

        public void NewBuffer(AudioFrameBufferEventArgs e)
        {
            ProcessFrame(e);
        }

        /// <summary>
        /// Measures one block. The block's own format, where it gives one, wins over the meter's.
        /// </summary>
        public void ProcessFrame(AudioFrameBufferEventArgs e)
        {
            if (e == null || e.Data == IntPtr.Zero || e.DataSize <= 0)
            {
                return;
            }

            int channels = e.Channels > 0 ? e.Channels : Channels;
            int bits = e.BitsPerSample > 0 ? e.BitsPerSample : BitsPerSample;
            int sampleRate = e.SampleRate > 0 ? e.SampleRate : SampleRate;
            int bytesPerSample = bits / 8;
            if (channels <= 0 || bytesPerSample <= 0)
            {
                return;
            }

            var data = new byte[e.DataSize];
            Marshal.Copy(e.Data, data, 0, e.DataSize);

            int m = (int)Math.Round(Math.Log(Math.Max(FFTLength, 2), 2));
            if (_fftBuffer == null || _fftBuffer.Length != 1 << m)
            {
                _fftBuffer = new Complex[1 << m];
                _fftPos = 0;
            }

            if (_channelPeaks == null || _channelPeaks.Length != channels)
            {
                _channelPeaks = new double[channels];
            }

            int notify = NotificationCount > 0 ? NotificationCount : Math.Max(sampleRate / 10, 1);
            float gain = Volume / 100f;
            int frameSize = bytesPerSample * channels;

            for (int pos = 0; pos + frameSize <= data.Length; pos += frameSize)
            {
                float mono = 0;
                for (int ch = 0; ch < channels; ch++)
                {
                    float sample = ReadSample(data, pos + (ch * bytesPerSample), bits, e.AudioFormat) * gain;
                    _channelPeaks[ch] = Math.Max(_channelPeaks[ch], Math.Abs(sample));
                    _maxSample = Math.Max(_maxSample, sample);
                    _minSample = Math.Min(_minSample, sample);
                    mono += sample;
                }

                AddFFTSample(mono / channels, m);

                if (++_count >= notify)
                {
                    Notify();
                }
            }
        }

        public void Dispose()
        {
            Clear();
            OnAudioVolume = null;
            OnFFTCalculated = null;
            OnMaximumCalculated = null;
        }

        private void AddFFTSample(float value, int m)
        {
            // Hamming window over the block, so the spectrum is not smeared by its edges.
            _fftBuffer[_fftPos].X = (float)(value * FastFourierTransform.HammingWindow(_fftPos, _fftBuffer.Length));
            _fftBuffer[_fftPos].Y = 0;
            _fftPos++;
            if (_fftPos < _fftBuffer.Length)
            {
                return;
            }

            _fftPos = 0;
            FastFourierTransform.FFT(true, m, _fftBuffer);
            var result = new DSPComplex[_fftBuffer.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i].X = _fftBuffer[i].X;
                result[i].Y = _fftBuffer[i].Y;
            }

            OnFFTCalculated?.Invoke(this, new VUMeterFFTEventArgs(result));
        }

        private void Notify()
        {
            var levels = new double[_channelPeaks.Length];
            for (int i = 0; i < levels.Length; i++)
            {
                // Silence is reported as -90 dB rather than minus infinity.
                levels[i] = _channelPeaks[i] > 0 ? Math.Max(20 * Math.Log10(_channelPeaks[i]), -90) : -90;
                _channelPeaks[i] = 0;
            }

            OnAudioVolume?.Invoke(this, new AudioLevelEventArgs(levels));
            OnMaximumCalculated?.Invoke(this, new VUMeterMaxSampleEventArgs(_minSample, _maxSample));
            ResetPeaks();
        }

        private void ResetPeaks()
        {
            _count = 0;
            _minSample = 0;
            _maxSample = 0;
        }

        /// <summary>
        /// One sample as -1..1. Float blocks are 32-bit IEEE; the others are signed PCM, 8-bit
        /// unsigned.
        /// </summary>
        private static float ReadSample(byte[] data, int offset, int bits, AudioFormat format)
        {
            if (bits == 32 && (format == AudioFormat.Float || format == AudioFormat.PCM_Float))
            {
                return BitConverter.ToSingle(data, offset);
            }

            switch (bits)
            {
                case 8:
                    return (data[offset] - 128) / 128f;
                case 16:
                    return BitConverter.ToInt16(data, offset) / 32768f;
                case 24:
                    return ((data[offset] << 8 | data[offset + 1] << 16 | data[offset + 2] << 24) >> 8) / 8388608f;
                case 32:
                    return BitConverter.ToInt32(data, offset) / 2147483648f;
                default:
                    return 0;
            }
        }
    }
}
