/*
 * Reverses the order of samples inside each audio buffer it is given, separately for each
 * interleaved channel whose reverse flag is set. Ten per-channel flags are set through the
 * SetReverse overloads and read by GetReverse and DoDSP. Process gates the work on the enabled
 * flag and an optional StartTime/StopTime window, then hands the raw buffer to DoDSP. DoDSP picks
 * a pointer type from the bit depth (8, 16, 24, 32-bit integer or 32-bit float) and swaps frames
 * end-for-end in place. Each buffer is reversed on its own, so no state carries from one call to
 * the next.
 */
using System;

namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// DSP reverse effect.
    /// </summary>
    /// <remarks>
    /// This class allows to invert sound.
    /// </remarks>
    public class Reverse : BaseAudioEffect
    {
        /// <summary>
        /// Reverse flags indexed by channel, ten slots for channels 0 to 9; when Separate is off,
        /// only slot 0 is consulted for every channel.
        /// </summary>
        private bool[] fReverse;

        /// <summary>
        /// Initializes a new instance of the <see cref="Reverse" /> class.
        /// </summary>
        public Reverse(bool enabled): base(enabled)
        {
            // Every channel starts with reverse turned off.
            fReverse = new bool[10];

            for (int i = 0; i < 10; i++)
            {
                fReverse[i] = false;
            }
        }

        /// <summary>
        /// Enable or disable reverse for specified channel.
        /// </summary>
        public void SetReverse(byte channel, bool reverse)
        {
            // A channel outside the range checked by InRange(0, 9) is silently ignored rather than
            // indexing past the ten-slot array.
            if (!channel.InRange(0, 9))
            {
                return;
            }

            fReverse[channel] = reverse;
        }

        /// <summary>
        /// Enable or disable reverse for all channels.
        /// </summary>
        public void SetReverse(bool reverse)
        {
            // When the base class has a single channel selected in channelToProcess, only that
            // channel's flag changes; a negative value means all ten flags are set.
            if (channelToProcess >= 0)
            {
                SetReverse((byte)channelToProcess, reverse);
                return;
            }

            for (int i = 0; i < 10; i++)
            {
                fReverse[i] = reverse;
            }
        }

        /// <summary>
        /// Get reverse status for specified channel.
        /// </summary>
        public bool GetReverse(byte channel)
        {
            // An out-of-range channel reports false, the same answer as a channel that is in range
            // but not reversed.
            if (!channel.InRange(0, 9))
            {
                return false;
            }

            return fReverse[channel];
        }

        #region Virtuals

        /// <summary>
        /// This function applies the DSP effects.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="bufferSize">The size.</param>
        /// <param name="currentTime">The current time.</param>
        public override bool Process(IntPtr buffer, int bufferSize, long currentTime)
        {
            if (!fEnabled)
            {
                return false;
            }

            // StartTime and StopTime both 0, or both -1, mean no time window, so every buffer is
            // processed.
            if ((StartTime == 0 && StopTime == 0) || (StartTime == -1 && StopTime == -1))
            {
                DoDSP(buffer, bufferSize);

                return true;
            }

            // Otherwise the buffer is processed only when StartTime <= currentTime <= StopTime; a
            // false return means the buffer was left untouched.
            if (StartTime > currentTime)
            {
                return false;
            }

            if (StopTime < currentTime)
            {
                return false;
            }

            DoDSP(buffer, bufferSize);

            return true;
        }
        #endregion

        #region Private methods

        private unsafe void DoDSP(IntPtr Buffer, int Size)
        {
            // SampleCount is the number of frames (samples per channel), for example 4096 bytes of
            // 16-bit stereo gives 4096 / 2 / 2 = 1024.
            var SampleCount = Size / (fBits / 8) / fChannels;

            switch (fBits)
            {
                // Bit depths other than 8, 16, 24 and 32 leave the buffer unchanged.
                default:
                    return;

                case 8:
                {
                    var buffer = (byte*)Buffer;

                    for (var j = 0; j < fChannels; j++)
                    {
                        bool process;

                        // With Separate set, each channel follows its own flag; otherwise channel
                        // 0's flag decides for all channels together.
                        if (Separate)
                        {
                            process = fReverse[j];
                        }
                        else
                        {
                            process = fReverse[0];
                        }

                        if (!process)
                        {
                            continue;
                        }

                        // Frame i swaps with frame SampleCount - 1 - i at the interleaved offset i
                        // * fChannels + j, so for 1024 frames, 0 swaps with 1023 and 511 with 512;
                        // with an odd count the middle frame stays put.
                        for (var i = 0; i < SampleCount / 2; i++)
                        {
                            var Sample = buffer[i * fChannels + j];
                            buffer[i * fChannels + j] = buffer[(SampleCount - 1 - i) * fChannels + j];
                            buffer[(SampleCount - 1 - i) * fChannels + j] = Sample;
                        }
                    }

                    break;
                }

                case 16:
                {
                    var buffer = (short*) Buffer;

                    for (var j = 0; j < fChannels; j++)
                    {
                        bool process;

                        if (Separate)
                        {
                            process = fReverse[j];
                        }
                        else
                        {
                            process = fReverse[0];
                        }

                        if (!process)
                        {
                            continue;
                        }

                        for (var i = 0; i < SampleCount / 2; i++)
                        {
                            var Sample = buffer[i * fChannels + j];
                            buffer[i * fChannels + j] = buffer[(SampleCount - 1 - i) * fChannels + j];
                            buffer[(SampleCount - 1 - i) * fChannels + j] = Sample;
                        }
                    }

                    break;
                }

                case 24:
                {
                    // Each PCM24Sample is swapped as one whole value, so its three bytes keep
                    // their order.
                    var buffer = (PCM24Sample*) Buffer;

                    for (var j = 0; j < fChannels; j++)
                    {
                        bool process;

                        if (Separate)
                        {
                            process = fReverse[j];
                        }
                        else
                        {
                            process = fReverse[0];
                        }

                        if (!process)
                        {
                            continue;
                        }

                        for (var i = 0; i < SampleCount / 2; i++)
                        {
                            var Sample = buffer[i * fChannels + j];
                            buffer[i * fChannels + j] = buffer[(SampleCount - 1 - i) * fChannels + j];
                            buffer[(SampleCount - 1 - i) * fChannels + j] = Sample;
                        }
                    }

                    break;
                }

                case 32:
                    // fFloat picks between 32-bit integer and 32-bit float samples; both widths
                    // are four bytes, so only the pointer type differs.
                    if (!fFloat)
                    {
                        var buffer = (int*) Buffer;

                        for (var j = 0; j < fChannels; j++)
                        {
                            bool process;

                            if (Separate)
                            {
                                process = fReverse[j];
                            }
                            else
                            {
                                process = fReverse[0];
                            }

                            if (!process)
                            {
                                continue;
                            }

                            for (var i = 0; i < SampleCount / 2; i++)
                            {
                                var Sample = buffer[i * fChannels + j];
                                buffer[i * fChannels + j] = buffer[(SampleCount - 1 - i) * fChannels + j];
                                buffer[(SampleCount - 1 - i) * fChannels + j] = Sample;
                            }
                        }
                    }
                    else
                    {
                        var buffer = (float*)Buffer;

                        for (var j = 0; j < fChannels; j++)
                        {
                            bool process;

                            if (Separate)
                            {
                                process = fReverse[j];
                            }
                            else
                            {
                                process = fReverse[0];
                            }

                            if (!process)
                            {
                                continue;
                            }

                            for (var i = 0; i < SampleCount / 2; i++)
                            {
                                var Sample = buffer[i * fChannels + j];
                                buffer[i * fChannels + j] = buffer[(SampleCount - 1 - i) * fChannels + j];
                                buffer[(SampleCount - 1 - i) * fChannels + j] = Sample;
                            }
                        }
                    }

                    break;
            }
        }
        #endregion
}
}
