using System;

namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Treble boost: a high-pass at the set frequency (Hz) picks out the treble of each channel and
    /// adds it back at the set volume percent (0 = unchanged, 100 = treble doubled).
    /// </summary>
    public class TrebleEnhancer : FrameAudioEffect
    {
        private readonly ushort[] volume = new ushort[10];

        private int frequency = 8000;

        private double[] lowState = new double[10];

        public TrebleEnhancer(bool enabled)
            : base(enabled)
        {
        }

        public void SetFrequency(int frequency)
        {
            this.frequency = frequency;
        }

        public int GetFrequency()
        {
            return frequency;
        }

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

        protected override void ProcessFrame(double[] frame)
        {
            // High-pass = input minus a one-pole low-pass at the same frequency.
            double f = Math.Min(Math.Max(1, frequency), Math.Max(1, fSampleRate / 2));
            double a = 1 - Math.Exp(-2 * Math.PI * f / Math.Max(1, fSampleRate));
            for (int c = 0; c < frame.Length && c < 10; c++)
            {
                lowState[c] += a * (frame[c] - lowState[c]);
                double gain = (Separate ? volume[c] : volume[0]) / 100.0;
                frame[c] += (frame[c] - lowState[c]) * gain;
            }
        }

        public override void Flush()
        {
            lowState = new double[10];
        }
    }
}
