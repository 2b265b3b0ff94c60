using System;

namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Fade (in / out) audio effect.
    /// </summary>
    public partial class Fade : BaseAudioEffect
    {
        /// <summary>
        /// Fade start time.
        /// </summary>
        private long fadeStartTime;

        /// <summary>
        /// Fade stop time.
        /// </summary>
        private long fadeStopTime;

        private readonly UInt32[] mStartVolume;
        private readonly UInt32[] mStopVolume;

        /// <summary>
        /// Gets or sets Fade start time.
        /// </summary>
        public long FadeStartTime
        {
            get { return fadeStartTime; }
            set { fadeStartTime = value; }
        }

        /// <summary>
        /// Gets or sets Fade stop time.
        /// </summary>
        public long FadeStopTime
        {
            get { return fadeStopTime; }
            set { fadeStopTime = value; }
        }

        /// <summary>
        ///  Initialize a new instance of the Fade class.
        /// </summary>
        /// <param name="enabled">Enabled it or not?</param>
        public Fade(bool enabled) : base(enabled)
        {
            // All ten channels start with equal start and stop levels, so by default the level
            // stays constant.
            this.mStartVolume = new UInt32[10];

            this.mStopVolume = new UInt32[10];

            for (int i = 0; i < 10; i++)
                this.mStartVolume[i] = 100;

            for (int i = 0; i < 10; i++)
                this.mStopVolume[i] = 100;
        }

        /// <summary>
        /// Sets start volume (for in/out) for channel.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <param name="volume">The volume.</param>
        public void SetStartVolume(byte channel, UInt32 volume)
        {
            // Channels outside 0–9 are ignored.
            if (channel.InRange(0, 9))
                mStartVolume[channel] = volume;
        }

        /// <summary>
        /// Sets start volume (for in/out).
        /// </summary>
        /// <param name="volume">The volume.</param>
        public void SetStartVolume(UInt32 volume)
        {
            // When channelToProcess is set, only that channel changes; otherwise all ten do.
            if (this.channelToProcess >= 0)
                this.SetStartVolume((byte)channelToProcess, volume);
            else
                for (int i = 0; i < 10; i++)
                    mStartVolume[i] = volume;
        }

        /// <summary>
        /// Gets start volume.
        /// </summary>
        /// <param name="channel">Channel.</param>
        /// <returns>Volume value.</returns>
        public UInt32 GetStartVolume(byte channel)
        {
            // Out-of-range channels report 0.
            return channel.InRange(0, 9) ? mStartVolume[channel] : 0;
        }

        /// <summary>
        /// Sets stop volume (for fade-in or fade-out) for channel
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <param name="volume">The volume.</param>
        public void SetStopVolume(byte channel, UInt32 volume)
        {
            if (channel.InRange(0, 9))
                mStopVolume[channel] = volume;
        }

        /// <summary>
        /// Sets stop volume (for fade-in or fade-out) for all channels.
        /// </summary>
        /// <param name="volume">The volume.</param>
        public void SetStopVolume(UInt32 volume)
        {
            if (this.channelToProcess >= 0)
                this.SetStopVolume((byte)channelToProcess, volume);
            else
                for (int i = 0; i < 10; i++)
                    mStopVolume[i] = volume;
        }

        /// <summary>
        /// Gets stop volume.
        /// </summary>
        /// <param name="channel">Channel.</param>
        /// <returns>Volume value.</returns>
        public UInt32 GetStopVolume(byte channel)
        {
            return channel.InRange(0, 9) ? mStopVolume[channel] : 0;
        }

        /// <summary>
        /// Process audio data.
        /// </summary>
        /// <param name="buffer">Audio data.</param>
        /// <param name="bufferSize">Audio data size.</param>
        /// <param name="currentTime">Current time.</param>
        /// <returns>Return true if successful.</returns>
        public override bool Process(IntPtr buffer, int bufferSize, long currentTime)
        {
            // When disabled, the buffer is left untouched and the call returns false.
            if (!this.fEnabled) return false;

            // Both times at 0 or both at -1 means the effect applies at every time.
            bool alwaysActive = (this.StartTime == 0 && this.StopTime == 0) || (this.StartTime == -1 && this.StopTime == -1);

            if (!alwaysActive)
            {
                if (this.StartTime > currentTime || this.StopTime < currentTime)
                    return false;
            }

            // A fade time of -1 turns the fade off and leaves the buffer unchanged.
            if (this.FadeStartTime == -1 || this.FadeStopTime == -1)
                return false;

            // A zero sample size processes the whole buffer in one pass.
            if (this.fSampleSize == 0)
            {
                this.DoDSP(buffer, bufferSize, FadeStartTime, FadeStopTime, currentTime);
                return true;
            }

            int nsect = bufferSize;

            // The product is computed in long and gives the bytes per chunk. For example, 1024
            // frames of 16-bit stereo is 4096 bytes, so a 10000-byte buffer is split into 4096,
            // 4096 and 1808.
            int sampleSizeInBytes = (int)((long)this.fSampleSize * (fBits / 8) * fChannels);

            // Every chunk gets the same currentTime, so the whole buffer gets one gain and the
            // ramp only advances between calls.
            while (nsect > 0)
            {
                if (nsect > sampleSizeInBytes)
                {
                    int nb = sampleSizeInBytes;

                    // bufferSize - nsect is the number of bytes already processed.
                    this.DoDSP(IntPtr.Add(buffer, bufferSize - nsect), nb, FadeStartTime, FadeStopTime, currentTime);

                    nsect -= sampleSizeInBytes;
                }
                else
                {
                    this.DoDSP(IntPtr.Add(buffer, bufferSize - nsect), nsect, FadeStartTime, FadeStopTime, currentTime);

                    nsect = 0;
                }
            }

            return true;
        }

        /// <summary>
        ///  DSP processing algorithm.
        /// </summary>
        unsafe private void DoDSP(IntPtr Buffer, int Size, long StartTime, long StopTime, long CurrentTime)
        {
            float Coef;
            int i, j;
            long l_coef;
            int NumOfSamples;
            long Time;
            bool UpOrDown;
            byte SampleBits;

            byte* SamplesPointer8 = null;
            short* SamplesPointer16 = null;
            PCM24Sample* SamplesPointer24 = null;
            int* SamplesPointer32 = null;
            var SamplesPointerFloat = default(float*);

            Time = StopTime - StartTime;

            // This is the fraction of the fade span that has passed, clamped to
            // 0..1. For example, with a span of 0 to 2000 and a current time of 500, dparam is
            // 0.25, so fading from 0 to 100 gives a level of 25.
            double dparam = Time == 0 ? (CurrentTime < StartTime ? 0.0 : 1.0) : Math.Max(0.0, Math.Min(1.0, (double)(CurrentTime - StartTime) / (double)Time));

            // This counts whole frames. Bytes past the last full frame are left untouched, so 4098
            // bytes of 16-bit stereo gives 1024 frames and leaves 2 bytes.
            NumOfSamples = Size / (fBits / 8) / fChannels;
            // The fade direction is taken from channel 0 and used for every channel. Each branch
            // takes the volume difference in signed arithmetic, so a channel that fades the
            // other way than channel 0 is handled as well.
            UpOrDown = mStopVolume[0] > mStartVolume[0];

            SampleBits = this.fBits;

            if (SampleBits == 16)
                SamplesPointer16 = (short*)Buffer;
            else if (SampleBits == 24)
                SamplesPointer24 = (PCM24Sample*)Buffer;
            else if (SampleBits == 32 && !this.fFloat)
                SamplesPointer32 = (int*)Buffer;
            else if (SampleBits == 32)
                SamplesPointerFloat = (float*)Buffer;

            if (SampleBits == 8)
                SamplesPointer8 = (byte*)Buffer;

            if (SampleBits == 8)
            {
                for (j = 0; j < NumOfSamples; j++)
                {
                    for (i = 0; i < fChannels; i++)
                    {
                        // l_coef is the level times 100, and the sample is later divided by 10000.
                        // So a level of 100 keeps the sample unchanged and 50 halves it.
                        // Math.Round rounds midpoints to even.
                        if (UpOrDown)
                            l_coef = (long)(Math.Round(((long)mStopVolume[i] - mStartVolume[i]) * dparam) + mStartVolume[i]) * 100;
                        else
                            l_coef = (long)((mStartVolume[i] - Math.Round(((long)mStartVolume[i] - mStopVolume[i]) * dparam)) * 100);

                        // 8-bit PCM is unsigned around 128. The offset is removed before scaling
                        // and added back after clipping.
                        SamplesPointer8[j * fChannels + i] = (byte)(DSPUtils.Clip8((float)(((SamplesPointer8[j * fChannels + i] - 128) * l_coef) / 10000.0f)) + 128);
                    }
                }
            }
            else if (SampleBits == 16)
            {
                for (j = 0; j < NumOfSamples; j++)
                {
                    for (i = 0; i < fChannels; i++)
                    {
                        if (UpOrDown)
                            l_coef = (long)(Math.Round(((long)mStopVolume[i] - mStartVolume[i]) * dparam) + mStartVolume[i]) * 100;
                        else
                            l_coef = (long)((mStartVolume[i] - Math.Round(((long)mStartVolume[i] - mStopVolume[i]) * dparam)) * 100);

                        SamplesPointer16[j * fChannels + i] = DSPUtils.Clip16(SamplesPointer16[j * fChannels + i] * l_coef / 10000.0f);
                    }
                }
            }
            else if (SampleBits == 24)
            {
                for (j = 0; j < NumOfSamples; j++)
                {
                    for (i = 0; i < fChannels; i++)
                    {
                        if (UpOrDown)
                            l_coef = (long)(Math.Round(((long)mStopVolume[i] - mStartVolume[i]) * dparam) + mStartVolume[i]) * 100;
                        else
                            l_coef = (long)((mStartVolume[i] - Math.Round(((long)mStartVolume[i] - mStopVolume[i]) * dparam)) * 100);

                        // Samples are widened to 32 bits, scaled with truncating long division,
                        // then clipped to the 24-bit range before packing.
                        SamplesPointer24[j * fChannels + i] = DSPUtils.Cvt32BitTo24(DSPUtils.Clip24(DSPUtils.Cvt24BitTo32(SamplesPointer24[j * fChannels + i])
                            * l_coef / 10000));
                    }
                }
            }
            else if (SampleBits == 32 && !this.fFloat)
            {
                for (j = 0; j < NumOfSamples; j++)
                {
                    for (i = 0; i < fChannels; i++)
                    {
                        if (UpOrDown)
                            l_coef = (long)(Math.Round(((long)mStopVolume[i] - mStartVolume[i]) * dparam) + mStartVolume[i]) * 100;
                        else
                            l_coef = (long)((mStartVolume[i] - Math.Round(((long)mStartVolume[i] - mStopVolume[i]) * dparam)) * 100);

                        // The sample is promoted to long by l_coef, so the product cannot overflow
                        // before the division and clipping.
                        SamplesPointer32[j * fChannels + i] = DSPUtils.Clip32(SamplesPointer32[j * fChannels + i] * l_coef / 10000);
                    }
                }
            }
            else if (SampleBits == 32)
            {
                for (j = 0; j < NumOfSamples; j++)
                {
                    for (i = 0; i < fChannels; i++)
                    {
                        if (UpOrDown)
                            l_coef = (long)(Math.Round(((long)mStopVolume[i] - mStartVolume[i]) * dparam) + mStartVolume[i]) * 100;
                        else
                            l_coef = (long)((mStartVolume[i] - Math.Round(((long)mStartVolume[i] - mStopVolume[i]) * dparam)) * 100);

                        Coef = l_coef / 10000.0f;
                        // Float samples are not clipped and may leave the -1..1 range.
                        SamplesPointerFloat[j * fChannels + i] = SamplesPointerFloat[j * fChannels + i] * Coef;
                    }
                }
            }
        }
    }
}
