using System;

namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Bass boost: a low-pass at Frequency (Hz) picks out the bass of each channel and adds it back
    /// at Volume percent (0 = unchanged, 100 = bass doubled).
    /// </summary>
    public class TrueBass : FrameAudioEffect
    {
        private readonly ushort[] volume = new ushort[10];

        private double[] state = new double[10];

        public TrueBass(bool enabled)
            : base(enabled)
        {
            Frequency = 200;
        }

        /// <summary>
        /// Cut-off of the bass band in Hz (60-250 in the callers' range).
        /// </summary>
        public int Frequency { get; set; }

        public void SetVolume(byte channel, ushort volume)
        {
            if (channel.InRange(0, 9))
            {
                this.volume[channel] = volume;
            }
        }

        public void SetVolume(ushort volume)
        {
            if (channelToProcess >= 0)
            {
                SetVolume((byte)channelToProcess, volume);
                return;
            }

            for (int i = 0; i < 10; i++)
            {
                this.volume[i] = volume;
            }
        }

        public ushort GetVolume(byte channel)
        {
            return channel.InRange(0, 9) ? volume[channel] : (ushort)0;
        }

        protected override void ProcessFrame(double[] frame)
        {
            // One-pole low-pass: a = 1 - e^(-2*pi*f/fs).
            double a = 1 - Math.Exp(-2 * Math.PI * Math.Max(1, Frequency) / Math.Max(1, fSampleRate));
            for (int c = 0; c < frame.Length && c < 10; c++)
            {
                state[c] += a * (frame[c] - state[c]);
                double gain = (Separate ? volume[c] : volume[0]) / 100.0;
                frame[c] += state[c] * gain;
            }
        }

        public override void Flush()
        {
            state = new double[10];
        }
    }
}
