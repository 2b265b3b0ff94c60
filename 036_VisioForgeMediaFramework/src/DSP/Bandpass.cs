/*
 * Applies a band-pass filter in place to interleaved PCM audio by running each sample through two
 * cascaded state-variable filter stages. The first stage keeps the low-pass output at the high
 * cutoff, and the second takes that signal's high-pass output at the low cutoff. Cutoffs are held
 * per channel for channel indices 0 to 9 and can be set for one channel or for all of them.
 * Process checks the enabled flag and the time window, then passes the buffer to DoDSP whole or in
 * fixed-size chunks, and DoDSP picks a code path by bit depth and sample format. Filter state in
 * v0 and v1 carries over between calls, so successive buffers are filtered as one continuous
 * stream until Flush zeroes it.
 */
using System;

namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Bandpass class.
    /// </summary>
    public class Bandpass : BaseAudioEffect
    {
        /// <summary>
        /// Filter state for the two stages: v0 belongs to the high-cutoff stage and v1 to the
        /// low-cutoff stage. Row 0 holds the low-pass accumulator, row 1 the band-pass accumulator
        /// and row 2 the latest high-pass value, with one column per channel index 0 to 9.
        /// </summary>
        private float[][] v0, v1;

        /// <summary>
        /// Cutoff frequencies in Hz, one entry per channel index 0 to 9. DoDSP clamps them when it
        /// uses them, so stored values are not range-checked when set.
        /// </summary>
        private readonly float[] fCutoffLow, fCutoffHigh;

        /// <summary>
        /// Initializes a new instance of the <see cref="Bandpass"/> class.
        /// </summary>
        /// <param name="enabled">True to enabled, False to disable.</param>
        public Bandpass(bool enabled) : base(enabled)
        {
            // Every channel defaults to passing roughly 10 Hz to 1000 Hz.
            fCutoffLow = new float[10];
            for (int i = 0; i < 10; i++)
            {
                fCutoffLow[i] = 10f;
            }

            fCutoffHigh = new float[10];
            for (int i = 0; i < 10; i++)
            {
                fCutoffHigh[i] = 1000f;
            }

            // Zeroed state means the first processed sample starts from silence; Flush rebuilds
            // arrays of the same shape.
            v0 = new float[3][];
            v0[0] = new float[10];
            v0[1] = new float[10];
            v0[2] = new float[10];

            v1 = new float[3][];
            v1[0] = new float[10];
            v1[1] = new float[10];
            v1[2] = new float[10];
        }

        /// <summary>
        /// Sets the cutoff low.
        /// </summary>
        /// <param name="channel">Channel.</param>
        /// <param name="cutoff">Cutoff value.</param>
        public void SetCutoffLow(byte channel, float cutoff)
        {
            // Writes only when InRange accepts the channel for 0 to 9; otherwise the call returns
            // with nothing changed.
            if (!channel.InRange(0, 9))
            {
                return;
            }

            fCutoffLow[channel] = cutoff;
        }

        /// <summary>
        /// Sets the cutoff low.
        /// </summary>
        /// <param name="cutoff">Cutoff value.</param>
        public void SetCutoffLow(float cutoff)
        {
            // A non-negative channelToProcess limits the change to that one channel through the
            // per-channel overload. A negative value means all channels, so all ten entries are
            // overwritten.
            if (channelToProcess >= 0)
            {
                SetCutoffLow((byte)channelToProcess, cutoff);
            }
            else
            {
                for (int i = 0; i < 10; i++)
                {
                    fCutoffLow[i] = cutoff;
                }
            }
        }

        /// <summary>
        /// Gets the cutoff low.
        /// </summary>
        /// <param name="channel">Channel.</param>
        /// <returns></returns>
        public float GetCutoffLow(byte channel)
        {
            // Returns 0 for a channel that InRange rejects, and a caller cannot tell that apart
            // from a stored cutoff of 0.
            if (!channel.InRange(0, 9))
            {
                return 0;
            }

            return fCutoffLow[channel];
        }

        /// <summary>
        /// Gets the cutoff low.
        /// </summary>
        /// <returns>Cutoff value.</returns>
        public float GetCutoffLow()
        {
            // Reads channel 0 regardless of channelToProcess, which is the entry DoDSP uses for
            // every channel when Separate is false.
            return fCutoffLow[0];
        }

        /// <summary>
        /// Sets the cutoff high.
        /// </summary>
        /// <param name="channel">Channel.</param>
        /// <param name="cutoff">Cutoff value.</param>
        public void SetCutoffHigh(byte channel, float cutoff)
        {
            // Same guard as SetCutoffLow: a rejected channel leaves the array unchanged.
            if (channel.InRange(0, 9))
            {
                fCutoffHigh[channel] = cutoff;
            }
        }

        /// <summary>
        /// Sets the cutoff high.
        /// </summary>
        /// <param name="cutoff">Cutoff value.</param>
        public void SetCutoffHigh(float cutoff)
        {
            // Mirrors SetCutoffLow(float): it targets one channel when channelToProcess is
            // non-negative, otherwise all ten entries.
            if (channelToProcess >= 0)
            {
                SetCutoffHigh((byte)channelToProcess, cutoff);
            }
            else
            {
                for (int i = 0; i < 10; i++)
                {
                    fCutoffHigh[i] = cutoff;
                }
            }
        }

        /// <summary>
        /// Gets the cutoff high.
        /// </summary>
        /// <param name="channel">Channel.</param>
        public float GetCutoffHigh(byte channel)
        {
            // Returns 0 for a rejected channel, just as GetCutoffLow does.
            if (!channel.InRange(0, 9))
            {
                return 0;
            }

            return fCutoffHigh[channel];
        }

        /// <summary>
        /// Gets the cutoff high.
        /// </summary>
        public float GetCutoffHigh()
        {
            // Always reads channel 0.
            return fCutoffHigh[0];
        }

        /// <summary>
        /// Processes the specified buffer.
        /// </summary>
        /// <param name="buffer">Pointer to the buffer.</param>
        /// <param name="bufferSize">Size of the buffer.</param>
        /// <param name="currentTime">Current time.</param>
        /// <returns>true if processing success; otherwise, false.</returns>
        public override bool Process(IntPtr buffer, int bufferSize, long currentTime)
        {
            // Despite its name, this counts bytes still to process. It starts at the full buffer
            // length and drops by one chunk on each loop pass.
            int sizeInSamples = bufferSize;
            IntPtr bufEnd;

            if (!fEnabled)
            {
                return false;
            }

            // Both times 0, or both -1, mean no window is set. Otherwise a current time before
            // StartTime or after StopTime skips processing and returns false, leaving the buffer
            // untouched.
            bool processAlways = (StartTime == 0 && StopTime == 0) || (StartTime == -1 && StopTime == -1);
            if (!processAlways)
            {
                if ((StartTime > currentTime) || (StopTime < currentTime))
                {
                    return false;
                }
            }

            // A zero fSampleSize means no chunking, so the whole buffer goes to DoDSP in one call.
            if ((fSampleSize == 0x0))
            {
                DoDSP(buffer, bufferSize);
                return true;
            }

            while ((sizeInSamples > 0))
            {
                // The chunk length in bytes is fSampleSize frames times bytes per sample times
                // channels. For example, fSampleSize 1024 with 16-bit stereo gives 1024 * 2 * 2 =
                // 4096 bytes.
                int chunkSizeBytes = (int)(fSampleSize * (fBits / 8) * fChannels);
                if ((sizeInSamples > chunkSizeBytes))
                {
                    int procSize = chunkSizeBytes;

                    // The current chunk starts after the bytes already processed, at bufferSize
                    // minus what remains. A 10000-byte buffer with 4096-byte chunks is processed
                    // at offsets 0 and 4096, and the remainder is handled below.
                    bufEnd = IntPtr.Add(buffer, bufferSize - sizeInSamples);

                    DoDSP(bufEnd, procSize);

                    sizeInSamples = sizeInSamples - chunkSizeBytes;
                }
                else
                {
                    // A remainder equal to or smaller than one chunk is processed in one call and
                    // ends the loop; in the example above that is 1808 bytes at offset 8192.
                    int procSize = sizeInSamples;

                    bufEnd = IntPtr.Add(buffer, bufferSize - sizeInSamples);

                    DoDSP(bufEnd, procSize);

                    sizeInSamples = 0;
                }
            }

            return true;
        }

        /// <summary>
        /// Filters size bytes of interleaved frames in place. Each frame derives two coefficients
        /// as sin(π·f/fs): r from the high cutoff drives the first stage and wc from the low cutoff
        /// drives the second. With fs 44100, a 1000 Hz cutoff gives sin(0.0712) ≈ 0.0712 and a 10
        /// Hz cutoff gives about 0.000712, while a cutoff clamped to fs/2 gives sin(π/2) = 1. The
        /// value written back is the second stage's high-pass output.
        /// </summary>
        unsafe private void DoDSP(IntPtr buffer, int size)
        {
            double PI = Math.PI;
            float frequency;
            float wc = 0;
            float r = 0;
            int bits = fBits;
            int i, j;
            int samples;
            float v_in;

            // Number of whole frames in the chunk; 4096 bytes of 16-bit stereo gives 4096 / 2 / 2
            // = 1024. Trailing bytes that do not fill a frame are left as they are.
            samples = size / (fBits / 8) / fChannels;

            // Bit depths other than 8, 16, 24 and 32 match no branch and leave the buffer
            // unchanged.
            if (bits == 16)
            {
                var shortbuffer = (short*)buffer;
                for (i = 0; i < samples; i++)
                {
                    // When Separate is false, the coefficients come from channel 0's cutoffs and
                    // all channels in the frame share them. They are recomputed every frame, so a
                    // cutoff changed mid-buffer is picked up without any reset.
                    if (Separate == false)
                    {
                        frequency = fCutoffLow[0];
                        // Clamping to the range 1 Hz to fs/2 keeps the sine argument between a
                        // small positive value and π/2, so the coefficient stays above 0 and at
                        // most 1.
                        if (frequency < 1.0f)
                            frequency = 1.0f;
                        if (frequency > fSampleRate / 2.0)
                            frequency = fSampleRate / 2.0f;

                        wc = (float)Math.Sin(PI * frequency / fSampleRate);

                        frequency = fCutoffHigh[0];
                        if (frequency < 1.0f)
                            frequency = 1.0f;
                        if (frequency > fSampleRate / 2.0)
                            frequency = fSampleRate / 2.0f;

                        r = (float)Math.Sin(PI * frequency / fSampleRate);
                    }

                    // In the interleaved layout, sample j of frame i sits at i * fChannels + j,
                    // and state column j keeps each channel's filter independent of the others.
                    for (j = 0; j < fChannels; j++)
                    {
                        v_in = shortbuffer[(i * fChannels) + j];

                        // With Separate set, each channel reads its own cutoff pair by its index
                        // j.
                        if (Separate)
                        {
                            frequency = fCutoffLow[j];
                            if (frequency < 1.0f)
                                frequency = 1.0f;
                            if (frequency > fSampleRate / 2.0)
                                frequency = fSampleRate / 2.0f;

                            wc = (float)Math.Sin(PI * frequency / fSampleRate);

                            frequency = fCutoffHigh[j];
                            if (frequency < 1.0f)
                                frequency = 1.0f;
                            if (frequency > fSampleRate / 2.0)
                                frequency = fSampleRate / 2.0f;

                            r = (float)Math.Sin(PI * frequency / fSampleRate);
                        }

                        // In the first stage, row 0 adds the band-pass state into the low-pass.
                        // Row 2 is the input minus the low-pass and band-pass values, and row 1
                        // adds that high-pass value scaled by r. The order matters because each
                        // line uses the value the line before it just wrote.
                        v0[0][j] = v0[0][j] + r * v0[1][j];
                        v0[2][j] = v_in - v0[0][j] - v0[1][j];
                        v0[1][j] = r * v0[2][j] + v0[1][j];
                        v1[0][j] = v1[0][j] + wc * v1[1][j];
                        // The second stage takes the first stage's low-pass as its input. Its
                        // high-pass value in v1[2] is therefore the content below the high cutoff
                        // with the content below the low cutoff removed.
                        v1[2][j] = v0[0][j] - v1[0][j] - v1[1][j];
                        v1[1][j] = wc * v1[2][j] + v1[1][j];

                        // The float result is rounded, clipped by DSPUtils.Clip16 and stored back
                        // in the same slot it was read from.
                        shortbuffer[(i * fChannels) + j] = DSPUtils.Clip16(Math.Round(Convert.ToDouble(v1[2][j])));
                    }
                }
            }
            else if (bits == 8)
            {
                var ubuffer = (byte*)(buffer);
                for (i = 0; i < samples; i++)
                {
                    if (Separate == false)
                    {
                        frequency = fCutoffLow[0];
                        if (frequency < 1.0f)
                            frequency = 1.0f;
                        if (frequency > fSampleRate / 2.0)
                            frequency = fSampleRate / 2.0f;

                        wc = (float)Math.Sin(PI * frequency / fSampleRate);

                        frequency = fCutoffHigh[0];
                        if (frequency < 1.0f)
                            frequency = 1.0f;
                        if (frequency > fSampleRate / 2.0)
                            frequency = fSampleRate / 2.0f;

                        r = (float)Math.Sin(PI * frequency / fSampleRate);
                    }

                    for (j = 0; j < fChannels; j++)
                    {
                        // Eight-bit samples are unsigned with 128 as silence, so they are centred
                        // on zero for filtering; an input byte of 200 enters the filter as 72.
                        v_in = ubuffer[(i * fChannels) + j] - 128;

                        if (Separate)
                        {
                            frequency = fCutoffLow[j];
                            if (frequency < 1.0f)
                                frequency = 1.0f;
                            if (frequency > fSampleRate / 2.0)
                                frequency = fSampleRate / 2.0f;

                            wc = (float)Math.Sin(PI * frequency / fSampleRate);

                            frequency = fCutoffHigh[j];
                            if (frequency < 1.0f)
                                frequency = 1.0f;
                            if (frequency > fSampleRate / 2.0)
                                frequency = fSampleRate / 2.0f;

                            r = (float)Math.Sin(PI * frequency / fSampleRate);
                        }

                        v0[0][j] = v0[0][j] + r * v0[1][j];
                        v0[2][j] = v_in - v0[0][j] - v0[1][j];
                        v0[1][j] = r * v0[2][j] + v0[1][j];
                        v1[0][j] = v1[0][j] + wc * v1[1][j];
                        v1[2][j] = v0[0][j] - v1[0][j] - v1[1][j];
                        v1[1][j] = wc * v1[2][j] + v1[1][j];

                        // The filtered value is clipped by DSPUtils.Clip8 and shifted back by 128
                        // before the cast to an unsigned byte.
                        ubuffer[(i * fChannels) + j] = (byte)(DSPUtils.Clip8(Math.Round(Convert.ToDouble(v1[2][j]))) + 128);
                    }

                }
            }
            else if (bits == 32 && fFloat)
            {
                // 32-bit float samples are filtered at their own scale and written back without
                // rounding or clipping.
                var fbuffer = (float*)(buffer);
                for (i = 0; i < samples; i++)
                {
                    if (Separate == false)
                    {
                        frequency = fCutoffLow[0];
                        // Unlike the other formats, the low cutoff here is clamped at 0 rather
                        // than 1 Hz. A cutoff of 0 gives wc = 0, which freezes rows 0 and 1 of v1.
                        // Starting from zeroed state, the output then equals the first stage's
                        // low-pass, so the band-pass acts as a plain low-pass.
                        if (frequency < 0.0f)
                            frequency = 0.0f;
                        if (frequency > fSampleRate / 2.0)
                            frequency = fSampleRate / 2.0f;

                        wc = (float)Math.Sin(PI * frequency / fSampleRate);

                        frequency = fCutoffHigh[0];
                        if (frequency < 1.0f)
                            frequency = 1.0f;
                        if (frequency > fSampleRate / 2.0)
                            frequency = fSampleRate / 2.0f;

                        r = (float)Math.Sin(PI * frequency / fSampleRate);
                    }

                    for (j = 0; j < fChannels; j++)
                    {
                        v_in = fbuffer[(i * fChannels) + j];

                        if (Separate)
                        {
                            frequency = fCutoffLow[j];
                            if (frequency < 0.0f)
                                frequency = 0.0f;
                            if (frequency > fSampleRate / 2.0)
                                frequency = fSampleRate / 2.0f;

                            wc = (float)Math.Sin(PI * frequency / fSampleRate);

                            frequency = fCutoffHigh[j];
                            if (frequency < 1.0f)
                                frequency = 1.0f;
                            if (frequency > fSampleRate / 2.0)
                                frequency = fSampleRate / 2.0f;

                            r = (float)Math.Sin(PI * frequency / fSampleRate);
                        }

                        v0[0][j] = v0[0][j] + r * v0[1][j];
                        v0[2][j] = v_in - v0[0][j] - v0[1][j];
                        v0[1][j] = r * v0[2][j] + v0[1][j];
                        v1[0][j] = v1[0][j] + wc * v1[1][j];
                        v1[2][j] = v0[0][j] - v1[0][j] - v1[1][j];
                        v1[1][j] = wc * v1[2][j] + v1[1][j];

                        fbuffer[(i * fChannels) + j] = v1[2][j];
                    }
                }
            }

            else if (bits == 32)
            {
                // Handles 32-bit data when fFloat is false, reading it as signed integers.
                var ibuffer = (int*)(buffer);
                for (i = 0; i < samples; i++)
                {
                    if (Separate == false)
                    {
                        frequency = fCutoffLow[0];
                        if (frequency < 1.0f)
                            frequency = 1.0f;
                        if (frequency > fSampleRate / 2.0)
                            frequency = fSampleRate / 2.0f;

                        wc = (float)Math.Sin(PI * frequency / fSampleRate);

                        frequency = fCutoffHigh[0];
                        if (frequency < 1.0f)
                            frequency = 1.0f;
                        if (frequency > fSampleRate / 2.0)
                            frequency = fSampleRate / 2.0f;

                        r = (float)Math.Sin(PI * frequency / fSampleRate);
                    }

                    for (j = 0; j < fChannels; j++)
                    {
                        // 32-bit integer input is divided by 32768 before filtering, and output is
                        // multiplied by 32768 before rounding.
                        v_in = ibuffer[(i * fChannels) + j] / 32768.0f;

                        if (Separate)
                        {
                            frequency = fCutoffLow[j];
                            if (frequency < 1.0f)
                                frequency = 1.0f;
                            if (frequency > fSampleRate / 2.0)
                                frequency = fSampleRate / 2.0f;

                            wc = (float)Math.Sin(PI * frequency / fSampleRate);

                            frequency = fCutoffHigh[j];
                            if (frequency < 1.0f)
                                frequency = 1.0f;
                            if (frequency > fSampleRate / 2.0)
                                frequency = fSampleRate / 2.0f;

                            r = (float)Math.Sin(PI * frequency / fSampleRate);
                        }

                        v0[0][j] = v0[0][j] + r * v0[1][j];
                        v0[2][j] = v_in - v0[0][j] - v0[1][j];
                        v0[1][j] = r * v0[2][j] + v0[1][j];
                        v1[0][j] = v1[0][j] + wc * v1[1][j];
                        v1[2][j] = v0[0][j] - v1[0][j] - v1[1][j];
                        v1[1][j] = wc * v1[2][j] + v1[1][j];

                        // Undoes the input scaling by multiplying by 32768 in double precision.
                        // DSPUtils.Clip32 then limits the rounded long before it is stored as an
                        // int.
                        ibuffer[(i * fChannels) + j] = DSPUtils.Clip32((long)Math.Round(Convert.ToDouble(v1[2][j]) * 32768));
                    }
                }
            }

            else if (bits == 24)
            {
                // Three-byte samples are read through PCM24Sample and widened by
                // DSPUtils.Cvt24BitTo32, so filtering runs at integer sample scale with no
                // normalisation.
                var abuffer = (PCM24Sample*)(buffer);
                for (i = 0; i < samples; i++)
                {
                    if (Separate == false)
                    {
                        frequency = fCutoffLow[0];
                        if (frequency < 1.0f)
                            frequency = 1.0f;
                        if (frequency > fSampleRate / 2.0)
                            frequency = fSampleRate / 2.0f;

                        wc = (float)Math.Sin(PI * frequency / fSampleRate);

                        frequency = fCutoffHigh[0];
                        if (frequency < 1.0f)
                            frequency = 1.0f;
                        if (frequency > fSampleRate / 2.0)
                            frequency = fSampleRate / 2.0f;

                        r = (float)Math.Sin(PI * frequency / fSampleRate);
                    }

                    for (j = 0; j < fChannels; j++)
                    {
                        v_in = DSPUtils.Cvt24BitTo32(abuffer[(i * fChannels) + j]);

                        if (Separate)
                        {
                            frequency = fCutoffLow[j];
                            if (frequency < 1.0f)
                                frequency = 1.0f;
                            if (frequency > fSampleRate / 2.0)
                                frequency = fSampleRate / 2.0f;

                            wc = (float)Math.Sin(PI * frequency / fSampleRate);

                            frequency = fCutoffHigh[j];
                            if (frequency < 1.0f)
                                frequency = 1.0f;
                            if (frequency > fSampleRate / 2.0)
                                frequency = fSampleRate / 2.0f;

                            r = (float)Math.Sin(PI * frequency / fSampleRate);
                        }

                        v0[0][j] = v0[0][j] + r * v0[1][j];
                        v0[2][j] = v_in - v0[0][j] - v0[1][j];
                        v0[1][j] = r * v0[2][j] + v0[1][j];
                        v1[0][j] = v1[0][j] + wc * v1[1][j];
                        v1[2][j] = v0[0][j] - v1[0][j] - v1[1][j];
                        v1[1][j] = wc * v1[2][j] + v1[1][j];

                        // The result is rounded, clipped by DSPUtils.Clip24 and packed back into
                        // three bytes by DSPUtils.Cvt32BitTo24.
                        abuffer[(i * fChannels) + j] = DSPUtils.Cvt32BitTo24(DSPUtils.Clip24(Math.Round(Convert.ToDouble(v1[2][j]))));
                    }
                }
            }
        }

        /// <summary>
        /// Clean all resources
        /// </summary>
        public override void Flush()
        {
            // Replaces both state arrays with fresh zeroed ones, so the next buffer is filtered as
            // if it followed silence. The cutoff settings are kept.
            v0 = new float[3][];
            v0[0] = new float[10];
            v0[1] = new float[10];
            v0[2] = new float[10];

            v1 = new float[3][];
            v1[0] = new float[10];
            v1[1] = new float[10];
            v1[2] = new float[10];
        }
}
}
