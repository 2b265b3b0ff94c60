/*
 * Filters interleaved PCM or float audio in place with a per-channel state-variable highpass,
 * keeping only the high output of a low/band/high recursion. Process decides whether the current
 * time falls in the active window and splits the buffer into frame chunks. DoDSP then runs the
 * recursion sample by sample, with the filter memory in zd carried from call to call. Cutoffs are
 * stored per channel and converted to hertz on every sample. Flush zeroes that memory and must
 * have run before the first Process call.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Class for highpass filtering.
    /// </summary>
    public class Highpass : BaseAudioEffect
    {
        /// <summary>
        /// Row 0 holds the low state, row 1 the band state and row 2 the latest high output, each
        /// indexed by channel; the rows stay null until Flush allocates them.
        /// </summary>
        private float[][] zd = new float[3][];
        /// <summary>
        /// Ten per-channel values on a 0..10000 scale of half the sample rate; slot 0 also drives
        /// every channel when Separate is off.
        /// </summary>
        private UInt32[] Cutoffs;

        /// <summary>
        /// Ten channel slots, all starting at cutoff 0 on the 0..10000 scale of Nyquist, so a new
        /// instance passes everything above the 1 Hz floor.
        /// </summary>
        /// <param name="enabled">Enabled at start.</param>
        public Highpass(bool enabled) : base(enabled)
        {
            Cutoffs = new UInt32[10];
            // Flush allocates the three state rows, which the field initializer leaves null, so
            // DoDSP can index zd[0..2][j].
            Flush();
        }

        /// <summary>
        /// Sets cutoff frequency for specific channel.
        /// </summary>
        /// <param name="channel">Channel number.</param>
        /// <param name="cutoff">Cutoff frequency (Hz).</param>
        public void SetCutoff(byte channel, UInt32 cutoff)
        {
            // Only slots 0..9 exist; any other channel is ignored without error, and the value
            // itself is not range-checked here because DoDSP clamps it after scaling.
            if ((channel >= 0) && (channel <= 9))
            {
                Cutoffs[channel] = cutoff;
            }
        }

        /// <summary>
        /// Sets cutoff frequency for all channels.
        /// </summary>
        /// <param name="cutoff">Cutoff frequency (Hz).</param>
        public void SetCutoff(UInt32 cutoff)
        {
            // A negative channelToProcess means every one of the ten slots; otherwise only the
            // selected channel changes.
            if (channelToProcess < 0)
            {
                for (int j = 0; j <= 9; j++)
                {
                    Cutoffs[j] = cutoff;
                }
            }
            else
            {
                SetCutoff((byte)channelToProcess, cutoff);
            }
        }

        /// <summary>
        /// Returns cutoff frequency for specific channel.
        /// </summary>
        /// <param name="channel">Channel number.</param>
        /// <returns></returns>
        public UInt32 GetCutoff(byte channel)
        {
            if (channel >= 0 && channel <= 9)
            {
                return Cutoffs[channel];
            }

            // Out-of-range channels report 0, the same value a fresh slot holds, so the two cases
            // look alike to a caller.
            return 0;
        }

        /// <summary>
        /// Processes audio data with DSP. This method is called from background thread.
        /// </summary>
        /// <param name="buffer">Audio buffer.</param>
        /// <param name="bufferSize">Audio buffer size in bytes.</param>
        /// <param name="currentTime">Current time in milliseconds.</param>
        /// <returns>Return <c>True</c> if effect was used.</returns>
        [SuppressMessage("ReSharper", "TooWideLocalVariableScope")]
        public override bool Process(IntPtr buffer, Int32 bufferSize, long currentTime)
        {
            if (!fEnabled) return false;

            // Both bounds at 0 or both at -1 mean the effect runs at all times; any other pair is
            // treated as an inclusive window.
            bool noTimeLimits = ((StartTime == 0) && (StopTime == 0)) || ((StartTime == -1) && (StopTime == -1));
            if (!noTimeLimits)
            {
                if (StartTime > currentTime)
                {
                    return false;
                }

                if (StopTime < currentTime)
                {
                    return false;
                }
            }

            // With no chunk size configured, the whole buffer goes through DoDSP in one call.
            if (fSampleSize == 0)
            {
                DoDSP(buffer, bufferSize);
                return true;
            }

            IntPtr tmp;
            int size;
            IntPtr tmp2;

            tmp = buffer;
            // Chunk bytes are frames times bytes per sample times channels, e.g. 1024 frames of
            // 16-bit stereo gives 1024*2*2 = 4096 bytes.
            size = (int)(fSampleSize * (ulong)(fBits / 8) * fChannels);

            int processedBytes = bufferSize;
            while (processedBytes > 0)
            {
                // The offset is the number of bytes already handled, so a 10000-byte buffer with
                // 4096-byte chunks is split at 0, 4096 and 8192.
                tmp2 = IntPtr.Add(tmp, bufferSize - processedBytes);

                if (processedBytes > size)
                {
                    DoDSP(tmp2, size);
                    processedBytes -= size;
                }
                else
                {
                    // The last, shorter piece (1808 bytes in that example) is processed as is; zd
                    // keeps the filter continuous across pieces.
                    DoDSP(tmp2, processedBytes);
                    processedBytes -= processedBytes;
                }

            }

            return true;

        }

        private unsafe void DoDSP(IntPtr buffer, Int32 bufferSize)
        {
            int i, j;

            double Sample;

            double a;

            // Frame count from byte size; bytes left over after the last whole frame are not
            // touched.
            int SampleCount = (int)(bufferSize / (fBits / 8) / fChannels);

            Int32* sample32 = null;
            Int16* sample16 = null;
            Byte* sample8 = null;
            PCM24Sample* sample24 = null;
            float* sampleFF = null;

            byte SampleSize = fBits;
            // Any depth other than 8, 16, 24 or 32 bits returns without altering the buffer.
            switch (SampleSize)
            {
                case 8:
                    sample8 = (Byte*)buffer;
                    break;
                case 16:
                    sample16 = (Int16*)buffer;
                    break;
                case 24:
                    sample24 = (PCM24Sample*)buffer;
                    break;
                case 32:
                    if (fFloat)
                    {
                        sampleFF = (float*)buffer;
                    }
                    else
                    {
                        sample32 = (Int32*)buffer;
                    }
                    break;
                default:
                    return;
            }

            Int32 currCutoff;
            for (i = 0; (i <= (SampleCount - 1)); i++)
            {
                for (j = 0; (j <= fChannels - 1); j++)
                {
                    // With Separate set each channel uses its own slot; otherwise every channel
                    // uses slot 0's cutoff.
                    if (Separate)
                    {
                        // Integer scaling to hertz: slot value 1000 at 44100 Hz gives
                        // 1000*22050/10000 = 2205 Hz.
                        currCutoff = (Int32)(Cutoffs[j]) * ((fSampleRate / 2)) / 10000;
                    }
                    else
                    {
                        currCutoff = (Int32)(Cutoffs[0]) * ((fSampleRate / 2)) / 10000;
                    }
                    // The result is clamped to Nyquist and to at least 1 Hz, so a slot of 0 still
                    // yields a tiny nonzero coefficient.
                    if (currCutoff > fSampleRate / 2)
                    {
                        currCutoff = fSampleRate / 2;
                    }
                    if (currCutoff < 1)
                    {
                        currCutoff = 1;
                    }
                    // Tuning coefficient; for 2205 Hz at 44100 Hz, a = sin(pi*0.05), about 0.156.
                    a = Math.Sin(Math.PI * currCutoff / fSampleRate);
                    switch (SampleSize)
                    {
                        case 8:
                            {
                                // 8-bit samples are unsigned, so 128 is subtracted to centre them
                                // on zero and added back after clipping.
                                Sample = (sample8[i * fChannels + j] - 128);
                                // Order matters: low uses the previous band, high subtracts the
                                // new low and old band from the input, then band is advanced with
                                // the new high.
                                zd[0][j] = (float)(zd[0][j] + a * zd[1][j]);
                                zd[2][j] = (float)(Sample - zd[0][j] - zd[1][j]);
                                zd[1][j] = (float)(a * zd[2][j] + zd[1][j]);
                                sample8[i * fChannels + j] = (Byte)((DSPUtils.Clip8((int)(Math.Round(Convert.ToDouble(zd[2][j])))) + 128));
                                break;
                            }
                        case 16:
                            {
                                Sample = (sample16[i * fChannels + j]);
                                zd[0][j] = (float)(zd[0][j] + a * zd[1][j]);
                                zd[2][j] = (float)(Sample - zd[0][j] - zd[1][j]);
                                zd[1][j] = (float)(a * zd[2][j] + zd[1][j]);
                                // The high output is rounded and clipped to the 16-bit range
                                // before writing back.
                                sample16[i * fChannels + j] = (Int16)(DSPUtils.Clip16((int)(Math.Round(zd[2][j]))));
                                break;
                            }
                        case 24:
                            {
                                Sample = (DSPUtils.Cvt24BitTo32(sample24[i * fChannels + j]));
                                zd[0][j] = (float)(zd[0][j] + a * zd[1][j]);
                                zd[2][j] = (float)(Sample - zd[0][j] - zd[1][j]);
                                zd[1][j] = (float)(a * zd[2][j] + zd[1][j]);
                                sample24[i * fChannels + j] = (DSPUtils.Cvt32BitTo24(DSPUtils.Clip24(Math.Round(Convert.ToDouble(zd[2][j])))));
                                break;
                            }
                        case 32:
                            {
                                if (fFloat)
                                {
                                    Sample = (sampleFF[i * fChannels + j]);
                                    zd[0][j] = (float)(zd[0][j] + a * zd[1][j]);
                                    zd[2][j] = (float)(Sample - zd[0][j] - zd[1][j]);
                                    zd[1][j] = (float)(a * zd[2][j] + zd[1][j]);
                                    // Float output is written without clipping, so it can exceed
                                    // the -1..1 range.
                                    sampleFF[i * fChannels + j] = zd[2][j];
                                }
                                else
                                {
                                    // The sample is scaled down by 32768 before filtering and scaled
                                    // back up before rounding.
                                    Sample = (sample32[i * fChannels + j]) / 32768.0;

                                    zd[0][j] = (float)(zd[0][j] + a * zd[1][j]);
                                    zd[2][j] = (float)(Sample - zd[0][j] - zd[1][j]);
                                    zd[1][j] = (float)(a * zd[2][j] + zd[1][j]);
                                    sample32[i * fChannels + j] = (DSPUtils.Clip32((long)Math.Round(Convert.ToDouble(zd[2][j]) * 32768)));
                                }
                                break;
                            }
                    }
                }
            }
        }

        public override void Flush()
        {
            // Fresh zero arrays reset every channel's low, band and high state, so the next sample
            // starts the recursion from rest.
            this.zd = new float[3][];

            for (int i = 0; i < 3; i++)
            {
                zd[i] = new float[10];
            }
        }
}
}
