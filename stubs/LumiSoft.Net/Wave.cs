// Stand-in for LumiSoft.Net's wave in/out devices. This machine has no sound card: the one
// input device is a 440 Hz test tone delivered buffer by buffer in real time, and the one
// output device takes the PCM it is given at the rate of its format and lets it go.
using System;
using System.Threading;

namespace LumiSoft.Media.Wave
{
    public class WavInDevice
    {
        internal WavInDevice(int index, string name, int channels) { Index = index; Name = name; Channels = channels; }
        public int Index { get; }
        public string Name { get; }
        public int Channels { get; }
        public override string ToString() => Name;
    }

    public class WavOutDevice
    {
        internal WavOutDevice(int index, string name, int channels) { Index = index; Name = name; Channels = channels; }
        public int Index { get; }
        public string Name { get; }
        public int Channels { get; }
        public override string ToString() => Name;
    }

    public class WaveIn : IDisposable
    {
        public delegate void BufferFullHandler(byte[] buffer);
        public event BufferFullHandler BufferFull;

        private readonly int samplesPerSec, bitsPerSample, channels, bufferSize;
        private Timer timer;
        private long sampleIndex;

        public static WavInDevice[] Devices => new[] { new WavInDevice(0, "Test tone input", 1) };

        public WaveIn(WavInDevice device, int samplesPerSec, int bitsPerSample, int channels, int bufferSize)
        {
            if (device == null) throw new ArgumentNullException(nameof(device));
            this.samplesPerSec = samplesPerSec; this.bitsPerSample = bitsPerSample;
            this.channels = channels; this.bufferSize = bufferSize;
        }

        public void Start()
        {
            int bytesPerSec = samplesPerSec * bitsPerSample / 8 * channels;
            int period = Math.Max(1, bufferSize * 1000 / bytesPerSec);
            timer = new Timer(_ => Fill(), null, period, period);
        }

        private void Fill()
        {
            var b = new byte[bufferSize];
            for (int i = 0; i + 1 < b.Length; i += 2)
            {
                short s = (short)(3000 * Math.Sin(2 * Math.PI * 440 * sampleIndex++ / samplesPerSec));
                b[i] = (byte)(s & 0xFF); b[i + 1] = (byte)(s >> 8);
            }
            BufferFull?.Invoke(b);
        }

        public void Stop() => timer?.Dispose();
        public void Dispose() => Stop();
    }

    public class WaveOut : IDisposable
    {
        private readonly int bytesPerSec;
        private DateTime playedUntil = DateTime.UtcNow;

        public static WavOutDevice[] Devices => new[] { new WavOutDevice(0, "Null output", 1) };

        public WaveOut(WavOutDevice device, int samplesPerSec, int bitsPerSample, int channels)
        {
            if (device == null) throw new ArgumentNullException(nameof(device));
            bytesPerSec = samplesPerSec * bitsPerSample / 8 * channels;
        }

        /// <summary>True while queued audio would still be sounding.</summary>
        public bool IsPlaying => DateTime.UtcNow < playedUntil;

        public void Play(byte[] buffer, int offset, int count)
        {
            if (buffer == null) throw new ArgumentNullException(nameof(buffer));
            if (offset < 0 || count < 0 || offset + count > buffer.Length) throw new ArgumentException("offset/count");
            var start = playedUntil > DateTime.UtcNow ? playedUntil : DateTime.UtcNow;
            playedUntil = start.AddSeconds(count / (double)bytesPerSec);
        }

        public void Dispose() { }
    }
}
