using System;

namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Graphic equalizer presets: ten band gains in dB, bands as in <see cref="EqualizerEffect"/>.
    /// </summary>
    public enum EqualizerPreset
    {
        Flat,

        BassBoost,

        TrebleBoost,

        Rock,

        Pop,

        Classical,

        Vocal
    }

    /// <summary>
    /// Ten-band graphic equalizer: peaking filters (Q 1.41) centred at 31, 62, 125, 250, 500 Hz and
    /// 1, 2, 4, 8, 16 kHz, each with a gain in dB limited to +-MaxGain. Bands above Nyquist are
    /// skipped.
    /// </summary>
    public partial class EqualizerEffect : FrameAudioEffect
    {
        private static readonly double[] Centers = { 31, 62, 125, 250, 500, 1000, 2000, 4000, 8000, 16000 };

        private static readonly int[][] PresetGains =
        {
            new[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 },
            new[] { 9, 7, 5, 2, 0, 0, 0, 0, 0, 0 },
            new[] { 0, 0, 0, 0, 0, 1, 3, 5, 7, 9 },
            new[] { 5, 4, 2, -1, -2, -1, 2, 4, 5, 6 },
            new[] { -1, 1, 3, 4, 3, 0, -1, -1, 1, 2 },
            new[] { 4, 3, 2, 1, 0, 0, 0, 1, 2, 3 },
            new[] { -2, -2, -1, 1, 3, 4, 3, 1, 0, -1 }
        };

        private readonly int[] gains = new int[10];

        private double[][] coefficients;

        private double[,,] state = new double[10, 10, 4];

        private int coefficientRate;

        private EqualizerPreset preset;

        private float maxGain = 12f;

        public EqualizerEffect(bool enabled)
            : base(enabled)
        {
        }

        /// <summary>
        /// Largest boost or cut in dB a band may have.
        /// </summary>
        public float MaxGain
        {
            get => maxGain;
            set
            {
                maxGain = Math.Abs(value);
                coefficients = null;
            }
        }

        /// <summary>
        /// Setting a preset sets all ten band gains.
        /// </summary>
        public EqualizerPreset Preset
        {
            get => preset;
            set
            {
                preset = value;
                int index = (int)value;
                if (index >= 0 && index < PresetGains.Length)
                {
                    Array.Copy(PresetGains[index], gains, 10);
                    coefficients = null;
                }
            }
        }

        public int GetGain(int band)
        {
            return band >= 0 && band < 10 ? gains[band] : 0;
        }

        public void SetGain(int band, int gain)
        {
            if (band >= 0 && band < 10)
            {
                gains[band] = gain;
                coefficients = null;
            }
        }

        private void MakeCoefficients()
        {
            // Peaking biquad (b0, b1, b2, a1, a2 normalised by a0) per band.
            coefficients = new double[10][];
            coefficientRate = fSampleRate;
            for (int band = 0; band < 10; band++)
            {
                double db = Math.Max(-maxGain, Math.Min(maxGain, gains[band]));
                if (db == 0 || Centers[band] >= fSampleRate / 2.0)
                {
                    continue;
                }

                double a = Math.Pow(10, db / 40);
                double w = 2 * Math.PI * Centers[band] / fSampleRate;
                double alpha = Math.Sin(w) / (2 * 1.41);
                double a0 = 1 + (alpha / a);
                coefficients[band] = new[]
                {
                    (1 + (alpha * a)) / a0,
                    -2 * Math.Cos(w) / a0,
                    (1 - (alpha * a)) / a0,
                    -2 * Math.Cos(w) / a0,
                    (1 - (alpha / a)) / a0
                };
            }
        }

        protected override void ProcessFrame(double[] frame)
        {
            if (coefficients == null || coefficientRate != fSampleRate)
            {
                MakeCoefficients();
            }

            for (int c = 0; c < frame.Length && c < 10; c++)
            {
                double x = frame[c];
                for (int band = 0; band < 10; band++)
                {
                    double[] k = coefficients[band];
                    if (k == null)
                    {
                        continue;
                    }

                    // Direct form I: state holds x[n-1], x[n-2], y[n-1], y[n-2].
                    double y = (k[0] * x) + (k[1] * state[c, band, 0]) + (k[2] * state[c, band, 1])
                        - (k[3] * state[c, band, 2]) - (k[4] * state[c, band, 3]);
                    state[c, band, 1] = state[c, band, 0];
                    state[c, band, 0] = x;
                    state[c, band, 3] = state[c, band, 2];
                    state[c, band, 2] = y;
                    x = y;
                }

                frame[c] = x;
            }
        }

        public override void Flush()
        {
            state = new double[10, 10, 4];
        }
    }
}
