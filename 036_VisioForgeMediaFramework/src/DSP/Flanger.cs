using System;

namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Flanger: each channel is mixed half and half with a copy of itself delayed by 0 to Delay
    /// milliseconds, the delay swept by a sine at Frequency Hz. With phase invert the delayed copy
    /// is subtracted instead of added.
    /// </summary>
    public partial class Flanger : FrameAudioEffect
    {
        private const int MaxDelayMs = 20;

        private double[][] history = new double[10][];

        private int writePos;

        private double phase;

        private float delay = 2f;

        private float frequency = 0.5f;

        private bool phaseInvert;

        public Flanger(bool enabled)
            : base(enabled)
        {
        }

        /// <summary>
        /// Sweep depth in milliseconds (0.1 to 4 in the callers' range, at most 20).
        /// </summary>
        public void SetDelay(float delay)
        {
            this.delay = Math.Max(0f, Math.Min(MaxDelayMs, delay));
        }

        /// <summary>
        /// Sweep rate in Hz.
        /// </summary>
        public void SetFrequency(float frequency)
        {
            this.frequency = Math.Max(0f, frequency);
        }

        public void SetPhaseInvert(bool invert)
        {
            phaseInvert = invert;
        }

        protected override void ProcessFrame(double[] frame)
        {
            int length = (MaxDelayMs * Math.Max(1, fSampleRate) / 1000) + 2;
            if (history[0] == null || history[0].Length != length)
            {
                for (int c = 0; c < 10; c++)
                {
                    history[c] = new double[length];
                }

                writePos = 0;
            }

            // Delay in samples for this frame: (1 - cos) / 2 sweeps 0..1.
            double sweep = (1 - Math.Cos(phase)) / 2;
            double delaySamples = sweep * delay * fSampleRate / 1000.0;
            phase += 2 * Math.PI * frequency / Math.Max(1, fSampleRate);
            if (phase > 2 * Math.PI)
            {
                phase -= 2 * Math.PI;
            }

            int whole = (int)delaySamples;
            double fraction = delaySamples - whole;
            for (int c = 0; c < frame.Length && c < 10; c++)
            {
                double[] line = history[c];
                line[writePos] = frame[c];
                int a = (writePos - whole + length) % length;
                int b = (a - 1 + length) % length;
                double delayed = (line[a] * (1 - fraction)) + (line[b] * fraction);
                frame[c] = (frame[c] + (phaseInvert ? -delayed : delayed)) * 0.5;
            }

            writePos = (writePos + 1) % length;
        }

        public override void Flush()
        {
            history = new double[10][];
            phase = 0;
        }
    }
}
