/*
 * Applies a per-channel second-order peaking equalizer in place to interleaved PCM audio of 8, 16,
 * 24 or 32 bits, integer or float. Setters only store frequency, Q or gain and raise a flag. The
 * next Process call rebuilds the filter coefficients from those flags before filtering.
 * CalcCoefficients derives the frequency terms and then calls CalcAmplitude, which folds the gain
 * in. DoDSP runs the difference equation per channel and carries the last two inputs and outputs
 * across calls until Flush clears them.
 */
using System;

namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Parametric EQ audio effect.
    /// </summary>
    public class ParametricEQ : BaseAudioEffect
    {
        /// <summary>
        /// Starts true so the first Process call builds the coefficients and clears the history
        /// before any sample is filtered.
        /// </summary>
        private bool FRecalcParams = true;
        /// <summary>
        /// Set by gain changes only; it triggers CalcAmplitude without a Flush, so the filter
        /// history survives a gain change.
        /// </summary>
        private bool FRecalcSined;

        /// <summary>
        /// Ten rows of per-row settings and coefficients; index 0..9 is the value the setters and
        /// getters accept.
        /// </summary>
        private double[] FAlpha = new double[10];
        private float[] FFrequency = new float[10];
        private float[] FGainDB = new float[10];
        private float[] FQ = new float[10];
        /// <summary>
        /// Last two inputs (FX) and outputs (FY) per audio channel, where [c,0] is the previous
        /// sample and [c,1] the one before it.
        /// </summary>
        private double[,] FX = new double[10, 2];
        private double[,] FY = new double[10, 2];

#pragma warning disable IDE1006 // Naming Styles
        /// <summary>
        /// Per row, FB holds the numerator terms b0, b1 and b2. FC holds the normalising factor
        /// 1/a0 in [i,0] and a2 in [i,1]. The feedback a1 equals b1, so it is read from FB[i,1].
        /// </summary>
        private double[,] FB = new double[10, 3];
        private double[,] FC = new double[10, 2];
#pragma warning restore IDE1006 // Naming Styles

        /// <summary>
        /// Initializes a new instance of the <see cref="ParametricEQ"/> class.
        /// </summary>
        /// <param name="enabled">Enabled.</param>
        public ParametricEQ(bool enabled) : base(enabled)
        {
            // Sample rate and channel count start at zero; they are expected to be set through the
            // base class before Process builds coefficients.
            fSampleRate = 0;
            fChannels = 0;

            for (var i = 0; i < 10; i++)
            {
                // Defaults of 8000 Hz, Q 1 and 0 dB give a flat response until the gain is
                // changed.
                FFrequency[i] = 8000.0f;
                FQ[i] = 1.0f;
                FGainDB[i] = 0.0f;
            }
        }

        private void CalcCoefficients()
        {
            double Omega;
            int i;

            // Only rows 0..fChannels-1 are built, which are exactly the rows DoDSP reads through
            // Add.
            for (i = 0; i < fChannels; i++)
            {
                double frequency;
                // Frequencies below 1 Hz are raised to 1, and frequencies at or above half the
                // sample rate become 0. At 44100 Hz, 30000 gives Round(60000) >= 44100, so the
                // frequency drops to 0. Omega is then 0 and alpha 0, which makes the numerator and
                // denominator terms equal and removes the gain's effect.
                if (FFrequency[i] < 1)
                {
                    frequency = 1;
                }
                else if (Math.Round(FFrequency[i] * 2.0f) >= fSampleRate)
                {
                    frequency = 0;
                }
                else
                {
                    frequency = FFrequency[i];
                }

                // Example: 1000 Hz at 44100 Hz gives Omega ≈ 0.1425 rad; with Q 1, alpha ≈
                // sin(0.1425)/2 ≈ 0.0710.
                Omega = 2 * Math.PI * frequency / fSampleRate;
                FAlpha[i] = Math.Sin(Omega) / (2 * FQ[i]);
                FB[i, 1] = -2 * Math.Cos(Omega);
            }

            CalcAmplitude();
        }

        private void CalcAmplitude()
        {
            for (var i = 0; i < fChannels; i++)
            {
                // The gain is converted to linear amplitude with dB/40, the square root of the
                // usual dB/20 ratio. For example, +6 dB gives G ≈ 1.413.
                var G = Math.Pow(10, FGainDB[i] / 40.0);

                // Boost widens the numerator terms by alpha·G and the denominator terms by
                // alpha/G. At 0 dB, G is 1 and both sides match, so the band is flat.
                FB[i, 0] = 1 + FAlpha[i] * G;
                FB[i, 2] = 1 - FAlpha[i] * G;

                FC[i, 1] = 1 - FAlpha[i] / G;
                // Stores the reciprocal of a0 so DoDSP can normalise with a multiply instead of a
                // divide.
                FC[i, 0] = 1 / (1 + FAlpha[i] / G);
            }
        }

        /// <summary>
        /// Flushes the buffers.
        /// </summary>
        public override void Flush()
        {
            // Allocating fresh arrays zeroes all ten channels' history, so the next sample starts
            // from silence instead of stale state.
            FX = new double[10, 2];
            FY = new double[10, 2];
        }

        /// <summary>
        /// Process audio data.
        /// </summary>
        /// <param name="buffer">Buffer pointer.</param>
        /// <param name="bufferSize">Buffer size.</param>
        /// <param name="currentTime">Current time offset.</param>
        /// <returns>True if the effect was applied; otherwise, false.</returns>
        public override bool Process(IntPtr buffer, int bufferSize, long currentTime)
        {
            IntPtr currentBuffer;
            int dataOffset, count, remaining;

            if (!fEnabled)
            {
                return false;
            }

            // StartTime and StopTime both 0, or both -1, mean the effect applies at every time.
            // Otherwise it applies only while StartTime <= currentTime <= StopTime.
            bool always = (StartTime == 0 && StopTime == 0) || (StartTime == -1 && StopTime == -1);
            if (!always && (StartTime > currentTime || StopTime < currentTime))
            {
                return false;
            }

            // The flag is cleared before recalculating. Flush follows because new frequency or Q
            // terms make the old history inconsistent with the filter.
            if (FRecalcParams)
            {
                FRecalcParams = false;
                CalcCoefficients();
                Flush();
            }

            // Runs after the full recalculation; if both flags were set, the gain terms are
            // rebuilt a second time with the same result.
            if (FRecalcSined)
            {
                CalcAmplitude();
                FRecalcSined = false;
            }

            // With no frame limit set, the whole buffer is filtered in one DoDSP call.
            if (fSampleSize == 0)
            {
                DoDSP(buffer, bufferSize);
                return true;
            }

            // Chunk size in bytes is frames × bytes per sample × channels. For example, 512 frames
            // of 16-bit stereo gives 2048 bytes. A 5000-byte buffer then goes out as 2048, 2048
            // and 904 bytes, and remaining ends at -1144.
            dataOffset = (int)(fSampleSize * (fBits / 8) * fChannels);
            remaining = bufferSize;

            while (remaining > 0)
            {
                count = Math.Min(remaining, dataOffset);
                // The offset of each chunk is the number of bytes already consumed, bufferSize -
                // remaining.
                currentBuffer = IntPtr.Add(buffer, bufferSize - remaining);
                DoDSP(currentBuffer, count);
                remaining -= dataOffset;
            }

            return true;
        }

        unsafe private void DoDSP(IntPtr Buffer, int Size)
        {
            short* dataPtr16;
            int* dataPtr32;
            PCM24Sample* dataPtr24;
            byte* dataPtr8;
            float* dataPtrFloat;
            float sample;
            float input;
            int count;
            int Add;
            byte bits;

            // Converts bytes to frames per channel. For example, 4096 bytes of 16-bit stereo gives
            // 4096 / 2 / 2 = 1024.
            count = (int)(Size / fChannels / (fBits / 8));
            bits = fBits;
            if (bits <= 16)
            {
                if (bits == 8)
                {
                    // Each channel is filtered in its own pass over the interleaved data: the
                    // pointer starts at the channel's offset and steps by fChannels samples.
                    for (var c = 0; c < fChannels; c++)
                    {
                        dataPtr8 = (byte*)(void*)(Buffer + c);
                        for (var i = 0; i < count; i++)
                        {
                            // 8-bit PCM is unsigned with 128 as zero, so it is shifted and scaled
                            // to roughly -1..+1 before filtering.
                            input = (*dataPtr8 - 128) / 128.0f;
                            // In separate mode, each channel uses its own coefficient row.
                            // Otherwise all channels share row 0, while history stays per channel.
                            Add = FSeparate ? c : 0;

                            // This is the normalised difference equation: y = (b0·x + b1·x1 +
                            // b2·x2 − a1·y1 − a2·y2) / a0.
                            sample = Convert.ToSingle((FB[Add, 0] * input + FB[Add, 1] * FX[c, 0] + FB[Add, 2] * FX[c, 1] -
                                FB[Add, 1] * FY[c, 0] - FC[Add, 1] * FY[c, 1]) * FC[Add, 0]);
                            // The history shifts only after the output is computed, because the
                            // equation above needs the previous values.
                            FX[c, 1] = FX[c, 0];
                            FX[c, 0] = input;
                            FY[c, 1] = FY[c, 0];
                            FY[c, 0] = sample;

                            *dataPtr8 = (byte)(DSPUtils.Clip8(Math.Round(sample * 128.0f)) + 128);

                            dataPtr8 += fChannels;
                        }
                    }
                }
                else if (bits == 16)
                {
                    for (var c = 0; c < fChannels; c++)
                    {
                        dataPtr16 = (short*)(void*)(Buffer + c * 2);
                        for (var i = 0; i < count; i++)
                        {
                            // Signed 16-bit values are divided by 2^15, and the result is clipped
                            // back to the 16-bit range on write.
                            input = *dataPtr16 / 32768.0f;
                            Add = FSeparate ? c : 0;

                            sample = Convert.ToSingle((FB[Add, 0] * input + FB[Add, 1] * FX[c, 0] + FB[Add, 2] * FX[c, 1] -
                                FB[Add, 1] * FY[c, 0] - FC[Add, 1] * FY[c, 1]) * FC[Add, 0]);
                            FX[c, 1] = FX[c, 0];
                            FX[c, 0] = input;
                            FY[c, 1] = FY[c, 0];
                            FY[c, 0] = sample;

                            *dataPtr16 = DSPUtils.Clip16(Math.Round(sample * 32768.0f));

                            dataPtr16 += fChannels;
                        }
                    }
                }
            }
            else
            {
                switch (bits)
                {
                    case 24:
                        for (var c = 0; c < fChannels; c++)
                        {
                            // 24-bit samples are packed three-byte structures, so the channel
                            // offset and stride are counted in those structures.
                            dataPtr24 = (PCM24Sample*)(void*)(Buffer + c * sizeof(PCM24Sample));
                            for (var i = 0; i < count; i++)
                            {
                                // 24-bit values are widened to 32 bits and divided by 2^23.
                                input = Convert.ToSingle(DSPUtils.Cvt24BitTo32(*dataPtr24)) / 8388608.0f;
                                Add = FSeparate ? c : 0;

                                sample = Convert.ToSingle((FB[Add, 0] * input + FB[Add, 1] * FX[c, 0] + FB[Add, 2] * FX[c, 1] -
                                    FB[Add, 1] * FY[c, 0] - FC[Add, 1] * FY[c, 1]) * FC[Add, 0]);
                                FX[c, 1] = FX[c, 0];
                                FX[c, 0] = input;
                                FY[c, 1] = FY[c, 0];
                                FY[c, 0] = sample;

                                *dataPtr24 = DSPUtils.Cvt32BitTo24(DSPUtils.Clip24(Math.Round(sample * 8388608.0f)));

                                dataPtr24 += fChannels;
                            }
                        }
                        break;
                    case 32:
                        // A 32-bit format is filtered as IEEE float when fFloat is set, and as
                        // signed integers otherwise.
                        if (fFloat)
                        {
                            for (var c = 0; c < fChannels; c++)
                            {
                                dataPtrFloat = (float*)(void*)(Buffer + c * 4);
                                for (var i = 0; i < count; i++)
                                {
                                    // Float samples are already in the normalised range and are
                                    // used without scaling.
                                    input = *dataPtrFloat;
                                    Add = FSeparate ? c : 0;

                                    sample = Convert.ToSingle((FB[Add, 0] * input + FB[Add, 1] * FX[c, 0] + FB[Add, 2] * FX[c, 1] -
                                        FB[Add, 1] * FY[c, 0] - FC[Add, 1] * FY[c, 1]) * FC[Add, 0]);
                                    FX[c, 1] = FX[c, 0];
                                    FX[c, 0] = input;
                                    FY[c, 1] = FY[c, 0];
                                    FY[c, 0] = sample;

                                    *dataPtrFloat = DSPUtils.Clip32F(sample);

                                    dataPtrFloat += fChannels;
                                }
                            }
                        }
                        else
                        {
                            for (var c = 0; c < fChannels; c++)
                            {
                                dataPtr32 = (int*)(void*)(Buffer + c * 4);
                                for (var i = 0; i < count; i++)
                                {
                                    // Integer 32-bit samples are scaled by 2^31. The output is
                                    // computed in double and cast to long, so values outside the
                                    // int range can be clipped instead of wrapping.
                                    input = Convert.ToSingle(*dataPtr32) / 2147483648.0f;
                                    Add = FSeparate ? c : 0;

                                    sample = Convert.ToSingle((FB[Add, 0] * input + FB[Add, 1] * FX[c, 0] + FB[Add, 2] * FX[c, 1] -
                                        FB[Add, 1] * FY[c, 0] - FC[Add, 1] * FY[c, 1]) * FC[Add, 0]);
                                    FX[c, 1] = FX[c, 0];
                                    FX[c, 0] = input;
                                    FY[c, 1] = FY[c, 0];
                                    FY[c, 0] = sample;

                                    *dataPtr32 = DSPUtils.Clip32((long)Math.Round(sample * 2147483648.0));

                                    dataPtr32 += fChannels;
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Set gain (dB) for channel (0..9).
        /// </summary>
        /// <param name="channel">Channel (0..9).</param>
        /// <param name="value">Gain value in dB.</param>
        public void SetGainDB(byte channel, float value)
        {
            // Out-of-range rows are ignored silently. Gain changes only set FRecalcSined, so the
            // coefficients update on the next Process call.
            if (!channel.InRange(0, 9))
            {
                return;
            }

            FGainDB[channel] = value;
            FRecalcSined = true;
        }

        /// <summary>
        /// Set gain (dB).
        /// </summary>
        /// <param name="value">Gain value in dB.</param>
        public void SetGainDB(float value)
        {
            // A non-negative channelToProcess sends the value to that single row. Otherwise all
            // ten rows are set.
            if (channelToProcess >= 0)
            {
                SetGainDB((byte)channelToProcess, value);
                return;
            }

            for (var i = 0; i < 10; i++)
            {
                FGainDB[i] = value;
            }

            FRecalcSined = true;
        }

        /// <summary>
        /// Set frequency for channel (0..9).
        /// </summary>
        /// <param name="channel">Channel (0..9).</param>
        /// <param name="value">Frequency value.</param>
        public void SetFrequency(byte channel, float value)
        {
            if (!channel.InRange(0, 9))
            {
                return;
            }

            FFrequency[channel] = value;
            // Frequency and Q changes force a full rebuild and a history reset on the next Process
            // call.
            FRecalcParams = true;
        }

        /// <summary>
        /// Set frequency.
        /// </summary>
        /// <param name="value">Frequency value.</param>
        public void SetFrequency(float value)
        {
            if (channelToProcess >= 0)
            {
                SetFrequency((byte)channelToProcess, value);
                return;
            }

            for (var i = 0; i < 10; i++)
            {
                FFrequency[i] = value;
                FRecalcParams = true;
            }
        }

        /// <summary>
        /// Set Q for channel (0..9).
        /// </summary>
        /// <param name="channel">Channel (0..9).</param>
        /// <param name="value">Q value.</param>
        public void SetQ(byte channel, float value)
        {
            if (!channel.InRange(0, 9))
            {
                return;
            }

            FQ[channel] = value;
            FRecalcParams = true;
        }

        /// <summary>
        /// Set Q.
        /// </summary>
        /// <param name="value">Q value.</param>
        public void SetQ(float value)
        {
            if (channelToProcess >= 0)
            {
                SetQ((byte)channelToProcess, value);
                return;
            }

            for (var i = 0; i < 10; i++)
            {
                FQ[i] = value;
                FRecalcParams = true;
            }
        }

        /// <summary>
        /// Gets gain (dB) for specified channel (0..9).
        /// </summary>
        /// <param name="channel">Channel (0..9).</param>
        /// <returns>Gain value or 0 if channel is invalid.</returns>
        public float GetGainDB(byte channel)
        {
            // Invalid rows return 0 instead of throwing, so 0 can also be a real stored value.
            if (!channel.InRange(0, 9))
            {
                return 0.0f;
            }
            else
            {
                return FGainDB[channel];
            }
        }

        /// <summary>
        /// Gets frequency for specified channel (0..9).
        /// </summary>
        /// <param name="channel">Channel (0..9).</param>
        /// <returns>Frequency value or 0 if channel is invalid.</returns>
        public float GetFrequency(byte channel)
        {
            if (!channel.InRange(0, 9))
            {
                return 0.0f;
            }
            else
            {
                return FFrequency[channel];
            }
        }

        /// <summary>
        /// Gets Q for specified channel (0..9).
        /// </summary>
        /// <param name="channel">Channel (0..9).</param>
        /// <returns>Q value or 0 if channel is invalid.</returns>
        public float GetQ(byte channel)
        {
            if (channel.InRange(0, 9))
            {
                return FQ[channel];
            }
            else
            {
                return 0.0f;
            }
        }
    
        /// <summary>
        /// Mirrors the inherited Separate setting, which decides whether DoDSP uses one coefficient
        /// row per channel or row 0 for all channels.
        /// </summary>
        public bool FSeparate { get => Separate; set => Separate = value; }
}
}
