/*
 * Inverts the polarity of selected channels in an interleaved audio buffer, for up to ten
 * channels. An array of per-channel flags is written by the SetInvert overloads and read by
 * GetInvert and DoDSP. Process returns false when the effect is disabled or currentTime falls
 * outside the start/stop window. Otherwise it passes the buffer to DoDSP, either whole or in
 * chunks of fSampleSize frames. DoDSP chooses a sample format from fBits and fFloat, then negates
 * each selected sample in place.
 */
#pragma warning disable 1591

#region Usings

using System;
using VisioForge.MediaFramework.DSP.AudioDSPUtils;

#endregion

namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Phase inverting audio DSP.
    /// </summary>
    public class PhaseInvert : BaseAudioEffect
    {
        /// <summary>
        /// Holds one invert flag per channel index; the setters ignore indices outside 0–9, and
        /// GetInvert reports them as false.
        /// </summary>
        private bool[] FChannels;

        /// <inheritdoc />
        /// <summary>
        /// Initializes a new instance of the <see cref="PhaseInvert"/> class.
        /// </summary>
        /// <param name="enabled">true if enabled.</param>
        public PhaseInvert(bool enabled)
            : base(enabled)
        {
            // Ten slots match the InRange(0, 9) checks, and every flag starts false, so a new
            // instance leaves audio unchanged until a channel is set.
            FChannels = new bool[10];
            for (var i = 0; i < 10; i++)
            {
                FChannels[i] = false;
            }
        }

        /// <summary>
        /// Sets the inverting.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <param name="invert">if set to <c>true</c> [invert].</param>
        public void SetInvert(byte channel, bool invert)
        {
            // A channel outside InRange(0, 9) is dropped without error instead of reaching the
            // array.
            if (channel.InRange(0, 9))
            {
                FChannels[channel] = invert;
            }
        }

        /// <summary>
        /// Sets the inverting.
        /// </summary>
        /// <param name="invert">if set to <c>true</c> [invert].</param>
        public void SetInvert(bool invert)
        {
            // A non-negative channelToProcess limits the change to that one channel through the
            // byte overload. A negative value sets all ten flags at once.
            if (channelToProcess >= 0)
            {
                SetInvert((byte)channelToProcess, invert);
            }
            else
            {
                for (var i = 0; i < 10; i++)
                {
                    FChannels[i] = invert;
                }
            }
        }

        /// <summary>
        /// Gets the inverting.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <returns>true if inverted.</returns>
        public bool GetInvert(byte channel)
        {
            // An out-of-range channel reads as not inverted rather than throwing.
            if (!channel.InRange(0, 9))
            {
                return false;
            }

            return FChannels[channel];
        }

        /// <inheritdoc />
        /// <summary>
        /// Process audio buffer data.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="bufferSize">Size of the buffer.</param>
        /// <param name="currentTime">The current time (milliseconds).</param>
        /// <returns>
        /// true if buffer was processed.
        /// </returns>
        public override bool Process(IntPtr buffer, int bufferSize, long currentTime)
        {
            // check for enabled
            if (!fEnabled)
            {
                return false;
            }

            // Only the pairs 0/0 and -1/-1 mean "no window". With StartTime 1000 and StopTime
            // 5000, only buffers whose currentTime lies from 1000 to 5000 inclusive are processed.
            var unlimited = (StartTime == 0 && StopTime == 0) || (StartTime == -1 && StopTime == -1);
            if (!unlimited)
            {
                if (currentTime < StartTime)
                {
                    return false;
                }

                if (StopTime < currentTime)
                {
                    return false;
                }
            }

            // An fSampleSize of zero means the whole buffer is handled in a single DoDSP call.
            if (fSampleSize == 0)
            {
                // perform DSP
                DoDSP(buffer, bufferSize);

                return true;
            }

            // no more than one sample should be there
            int sampleBufSize = (int)(fSampleSize * (fBits / 8) * fChannels);
            IntPtr procBuffer = buffer;
            int bufSize = bufferSize;

            while (bufSize > 0)
            {
                // The offset is the number of bytes already consumed. A 10000-byte buffer with
                // 4096-byte chunks is handled at offsets 0, 4096 and 8192, and the last chunk
                // holds 1808 bytes.
                IntPtr temp = new IntPtr(procBuffer.ToInt64() + (bufferSize - bufSize));
                int actualDataCount = bufSize > sampleBufSize ? sampleBufSize : bufSize;

                // perform DSP
                DoDSP(temp, actualDataCount);

                // The full chunk size is subtracted even after a short last chunk, so bufSize goes
                // to zero or below and the loop ends.
                bufSize -= sampleBufSize;
            }

            return true;
        }

        /// <summary>
        /// DSP in the buffer.
        /// </summary>
        /// <param name="Buffer">Buffer with audio data.</param>
        /// <param name="Size">Size of buffer data.</param>
        private unsafe void DoDSP(IntPtr Buffer, int Size)
        {
            // Counts whole frames, not individual samples. Bytes left over after the last complete
            // frame are not touched. For example, 4096 bytes of 16-bit stereo give 1024 frames.
            var numSamples = Size / (fBits / 8) / fChannels;
            var bits = fBits;

            switch (bits)
            {
                case 8:
                    byte* bufferP = (byte*)Buffer;
                    for (int i = 0; i < numSamples; i++)
                    {
                        for (int j = 0; j < fChannels; j++)
                        {
                            var addChannels = false;
                            // With Separate set, each channel follows its own flag. Otherwise flag
                            // 0 decides for every channel in the frame.
                            if (Separate)
                            {
                                addChannels = FChannels[j];
                            }
                            else
                            {
                                addChannels = FChannels[0];
                            }

                            if (!addChannels)
                            {
                                continue;
                            }

                            // 8-bit PCM is unsigned and centred on 128, so the sample is made
                            // signed, negated, clipped and shifted back. For example, 200 becomes
                            // 72, then -72, then 56.
                            bufferP[i *fChannels + j] = (byte)(DSPUtils.Clip8((bufferP[i *fChannels + j] - 128)*-1) + 128);
                        }
                    }

                    break;

                case 16:
                    short* bufferS = (short*)Buffer;
                    for (int i = 0; i < numSamples; i++)
                    {
                        for (int j = 0; j < fChannels; j++)
                        {
                            var addChannels = false;
                            if (Separate)
                            {
                                addChannels = FChannels[j];
                            }
                            else
                            {
                                addChannels = FChannels[0];
                            }

                            if (!addChannels)
                            {
                                continue;
                            }

                            // The product is computed as an int, so -32768 becomes 32768 rather
                            // than wrapping before Clip16 is applied.
                            bufferS[i * fChannels + j] = DSPUtils.Clip16(bufferS[i * fChannels + j] * -1);
                        }
                    }

                    break;
                case 24:
                    // Each 24-bit sample is widened to 32 bits, negated, passed through Clip24,
                    // and then narrowed back into its PCM24Sample slot.
                    PCM24Sample* buffer24 = (PCM24Sample*)Buffer;
                    for (int i = 0; i < numSamples; i++)
                    {
                        for (int j = 0; j < fChannels; j++)
                        {
                            var addChannels = false;
                            if (Separate)
                            {
                                addChannels = FChannels[j];
                            }
                            else
                            {
                                addChannels = FChannels[0];
                            }

                            if (!addChannels)
                            {
                                continue;
                            }

                            buffer24[i * fChannels + j] = DSPUtils.Cvt32BitTo24(DSPUtils.Clip24(DSPUtils.Cvt24BitTo32(buffer24[i * fChannels + j]) * -1));
                        }
                    }

                    break;
                case 32:
                    // At 32 bits, fFloat decides whether the samples are floats or signed
                    // integers.
                    if (fFloat)
                    {
                        float* bufferF = (float*)Buffer;
                        for (int i = 0; i < numSamples; i++)
                        {
                            for (int j = 0; j < fChannels; j++)
                            {
                                var addChannels = false;
                                if (Separate)
                                {
                                    addChannels = FChannels[j];
                                }
                                else
                                {
                                    addChannels = FChannels[0];
                                }

                                if (!addChannels)
                                {
                                    continue;
                                }

                                // Negating a float only flips its sign, so no clipping step is
                                // used here.
                                bufferF[i * fChannels + j] *= -1;
                            }
                        }
                    }
                    else
                    {
                        int* bufferI = (int*)Buffer;
                        for (int i = 0; i < numSamples; i++)
                        {
                            for (int j = 0; j < fChannels; j++)
                            {
                                var addChannels = false;
                                if (Separate)
                                {
                                    addChannels = FChannels[j];
                                }
                                else
                                {
                                    addChannels = FChannels[0];
                                }

                                if (!addChannels)
                                {
                                    continue;
                                }

                                // Multiplying by -1L does the negation in long arithmetic, so
                                // int.MinValue does not overflow before Clip32 is applied.
                                bufferI[i * fChannels + j] = DSPUtils.Clip32(bufferI[i * fChannels + j] * -1L);
                            }
                        }
                    }

                    break;
            }
        }
}
}
