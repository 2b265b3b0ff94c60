using System;

namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Pitch shift by Pitch semitones (positive up, negative down) without changing the length: two
    /// read taps run through a 50 ms delay line at the pitch ratio, each faded in and out with a
    /// triangular window, half a window apart, so their sum stays continuous.
    /// </summary>
    public class PitchShift : FrameAudioEffect
    {
        private double[][] line = new double[10][];

        private int writePos;

        private double tapOffset;

        public PitchShift(bool enabled)
            : base(enabled)
        {
        }

        /// <summary>
        /// Shift in semitones; 12 doubles the pitch, -12 halves it, 0 leaves it.
        /// </summary>
        public float Pitch { get; set; }

        protected override void ProcessFrame(double[] frame)
        {
            int window = Math.Max(16, Math.Max(1, fSampleRate) / 20);
            int length = window * 2;
            if (line[0] == null || line[0].Length != length)
            {
                for (int c = 0; c < 10; c++)
                {
                    line[c] = new double[length];
                }

                writePos = 0;
                tapOffset = 0;
            }

            double ratio = Math.Pow(2, Pitch / 12.0);

            // Each tap's delay changes by (1 - ratio) a sample; it wraps within 0..window.
            tapOffset += 1 - ratio;
            while (tapOffset < 0)
            {
                tapOffset += window;
            }

            while (tapOffset >= window)
            {
                tapOffset -= window;
            }

            double delay1 = tapOffset;
            double delay2 = (tapOffset + (window / 2.0)) % window;
            double gain1 = 1 - Math.Abs((2 * delay1 / window) - 1);
            double gain2 = 1 - Math.Abs((2 * delay2 / window) - 1);

            for (int c = 0; c < frame.Length && c < 10; c++)
            {
                double[] buffer = line[c];
                buffer[writePos] = frame[c];
                frame[c] = (Read(buffer, delay1) * gain1) + (Read(buffer, delay2) * gain2);
            }

            writePos = (writePos + 1) % length;
        }

        private double Read(double[] buffer, double delay)
        {
            int length = buffer.Length;
            double position = writePos - delay;
            while (position < 0)
            {
                position += length;
            }

            int a = (int)position;
            double fraction = position - a;
            int b = (a + 1) % length;
            return (buffer[a % length] * (1 - fraction)) + (buffer[b] * fraction);
        }

        public override void Flush()
        {
            line = new double[10][];
        }
    }
}
