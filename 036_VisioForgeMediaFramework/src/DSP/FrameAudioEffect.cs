using System;

namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Base of the effects that work on whole frames (one sample of every channel): it applies the
    /// time window and block size the same way as the other effects, reads each frame of 8, 16,
    /// 24, 32-bit or float samples into values scaled to -1..1, lets the effect change them, and
    /// writes them back clipped to the sample format.
    /// </summary>
    public abstract class FrameAudioEffect : BaseAudioEffect
    {
        private double[] frame = new double[0];

        protected FrameAudioEffect(bool enabled)
            : base(enabled)
        {
        }

        /// <summary>
        /// Changes one frame in place; frame.Length is the channel count.
        /// </summary>
        protected abstract void ProcessFrame(double[] frame);

        public override bool Process(IntPtr buffer, int bufferSize, long currentTime)
        {
            if (!fEnabled)
            {
                return false;
            }

            // Start and stop both 0, or both -1, mean the effect runs at all times.
            bool noTimeLimits = (StartTime == 0 && StopTime == 0) || (StartTime == -1 && StopTime == -1);
            if (!noTimeLimits && (StartTime > currentTime || StopTime < currentTime))
            {
                return false;
            }

            if (fSampleSize == 0)
            {
                DoDSP(buffer, bufferSize);
                return true;
            }

            int chunkSize = (int)(fSampleSize * (fBits / 8) * fChannels);
            int remaining = bufferSize;
            while (remaining > 0)
            {
                int size = remaining > chunkSize ? chunkSize : remaining;
                DoDSP(IntPtr.Add(buffer, bufferSize - remaining), size);
                remaining -= chunkSize;
            }

            return true;
        }

        private unsafe void DoDSP(IntPtr buffer, int size)
        {
            int channels = fChannels;
            if (channels == 0 || fBits == 0)
            {
                return;
            }

            if (frame.Length != channels)
            {
                frame = new double[channels];
            }

            int frames = size / (fBits / 8) / channels;
            byte* data8 = (byte*)buffer;
            short* data16 = (short*)buffer;
            PCM24Sample* data24 = (PCM24Sample*)buffer;
            int* data32 = (int*)buffer;
            float* dataF = (float*)buffer;

            for (int i = 0; i < frames; i++)
            {
                int index = i * channels;
                for (int c = 0; c < channels; c++)
                {
                    switch (fBits)
                    {
                        case 8:
                            frame[c] = (data8[index + c] - 128) / 128.0;
                            break;
                        case 16:
                            frame[c] = data16[index + c] / 32768.0;
                            break;
                        case 24:
                            frame[c] = DSPUtils.Cvt24BitTo32(data24[index + c]) / 8388608.0;
                            break;
                        default:
                            frame[c] = fFloat ? dataF[index + c] : data32[index + c] / 2147483648.0;
                            break;
                    }
                }

                ProcessFrame(frame);

                for (int c = 0; c < channels; c++)
                {
                    switch (fBits)
                    {
                        case 8:
                            data8[index + c] = (byte)(DSPUtils.Clip8(Math.Round(frame[c] * 128.0)) + 128);
                            break;
                        case 16:
                            data16[index + c] = DSPUtils.Clip16(Math.Round(frame[c] * 32768.0));
                            break;
                        case 24:
                            data24[index + c] = DSPUtils.Cvt32BitTo24(DSPUtils.Clip24(Math.Round(frame[c] * 8388608.0)));
                            break;
                        default:
                            if (fFloat)
                            {
                                dataF[index + c] = (float)frame[c];
                            }
                            else
                            {
                                data32[index + c] = DSPUtils.Clip32(Math.Round(frame[c] * 2147483648.0));
                            }

                            break;
                    }
                }
            }
        }
    }
}
