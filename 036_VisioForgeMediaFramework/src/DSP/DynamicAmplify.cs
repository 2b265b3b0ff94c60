using System;

namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Automatic gain: follows the loudest channel's level and raises quiet audio towards full
    /// scale, up to MaxAmplification percent (100 = 1x). The gain rises over AttackTime ms and
    /// falls over ReleaseTime ms; a frame that the gain would push past full scale lowers the gain
    /// at once, so the output does not clip.
    /// </summary>
    public class DynamicAmplify : FrameAudioEffect
    {
        private const double TargetLevel = 0.9;

        private double envelope;

        private double gain = 1;

        public DynamicAmplify(bool enabled)
            : base(enabled)
        {
            AttackTime = 10000;
            ReleaseTime = 10;
            MaxAmplification = 1000;
        }

        public uint AttackTime { get; set; }

        public uint ReleaseTime { get; set; }

        public uint MaxAmplification { get; set; }

        /// <summary>
        /// Gain applied to the last frame (1 = unchanged).
        /// </summary>
        public float CurrentAmplification => (float)gain;

        protected override void ProcessFrame(double[] frame)
        {
            double peak = 0;
            for (int c = 0; c < frame.Length; c++)
            {
                peak = Math.Max(peak, Math.Abs(frame[c]));
            }

            double rate = Math.Max(1, fSampleRate);

            // The level follows peaks at once and decays over 100 ms.
            envelope = peak > envelope ? peak : envelope + ((peak - envelope) / (rate * 0.1));

            double max = MaxAmplification / 100.0;
            double target = envelope > 0 ? Math.Min(max, TargetLevel / envelope) : max;
            if (target > gain)
            {
                gain += (target - gain) / Math.Max(1, AttackTime * rate / 1000.0);
            }
            else
            {
                gain += (target - gain) / Math.Max(1, ReleaseTime * rate / 1000.0);
            }

            if (peak * gain > 1)
            {
                gain = 1 / peak;
            }

            for (int c = 0; c < frame.Length; c++)
            {
                frame[c] *= gain;
            }
        }

        public override void Flush()
        {
            envelope = 0;
            gain = 1;
        }
    }
}
