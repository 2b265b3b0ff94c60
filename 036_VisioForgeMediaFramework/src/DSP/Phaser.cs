/*
 * Applies a phaser effect in place to interleaved PCM audio in 8, 16, 24 or 32-bit integer form,
 * or 32-bit float. Process checks the effect's time window, then passes the buffer to DoDSP whole
 * or in chunks. DoDSP converts each sample to float, adds feedback from the previous output, and
 * runs it through a chain of first-order allpass stages whose coefficient follows a cosine LFO. It
 * then mixes the wet and dry signals and writes the result back in the original format.
 * Per-channel state lives in ten-slot arrays; Flush clears that state but keeps the settings.
 */
namespace VisioForge.MediaFramework.DSP
{
    using System;
    using System.Linq;

    /// <summary>
    /// Settings arrays are indexed by channel, or always by slot 0 when FSeparate is false. State
    /// arrays are always indexed by the real channel number.
    /// </summary>
    public class Phaser : BaseAudioEffect
    {
        /// <summary>
        /// Last wet output per channel, fed back into that channel's next input sample.
        /// </summary>
        private float[] _LFO = new float[10];

        /// <summary>
        /// Sample counter per channel that drives the LFO phase; it keeps rising across calls until
        /// Flush.
        /// </summary>
        private uint[] _time = new uint[10];

        /// <summary>
        /// Allpass stage memory, 256 floats per channel, so any byte stage count (at most 255)
        /// fits.
        /// </summary>
        private float[][] _buffers = new float[10][];

        /// <summary>
        /// Current allpass coefficient per channel, recomputed every 20 samples.
        /// </summary>
        private float[] _LFO1 = new float[10];

        private float[] _start = new float[10];

        private float[] _freq = new float[10];

        private byte[] _feedback = new byte[10];

        private byte[] _depth = new byte[10];

        private byte[] _stages = new byte[10];

        private byte[] _DryWetRatio = new byte[10];

        /// <summary>
        /// Every channel defaults to 24 stages, 40% feedback, depth 128, a wet ratio of 128/255, a
        /// start phase of 34 radians and a 1 Hz LFO.
        /// </summary>
        public Phaser(bool enabled)
            : base(enabled)
        {
            for (int i = 0; i < 10; i++)
            {
                _buffers[i] = new float[256];
            }

            for (int i = 0; i < 10; i++)
            {
                _stages[i] = 24;
                _feedback[i] = 40;
                _depth[i] = 128;
                _DryWetRatio[i] = 128;
                _start[i] = 34;
                _freq[i] = 1;
            }

            // Flush reallocates the state arrays, so every channel starts from silence and LFO
            // time 0.
            this.Flush();
        }

        /// <summary>
        /// Returns false and leaves the buffer untouched when disabled or outside the time window;
        /// otherwise returns true after processing in place.
        /// </summary>
        public override bool Process(IntPtr buffer, int bufferSize, long currentTime)
        {
            if (!this.fEnabled)
            {
                return false;
            }

            // Start and stop both 0, or both -1, mean no time window; any other pair limits
            // processing to StartTime..StopTime.
            bool noTimeLimits = (this.StartTime == 0 && this.StopTime == 0)
                || (this.StartTime == -1 && this.StopTime == -1);

            if (!noTimeLimits)
            {
                // start time
                if (this.StartTime > currentTime)
                {
                    return false;
                }

                // stop time
                if (this.StopTime < currentTime)
                {
                    return false;
                }
            }

            // A sample size of 0 means the whole buffer is processed in one pass.
            if (this.fSampleSize == 0)
            {
                this.DoDSP(buffer, bufferSize);
                return true;
            }

            // Chunk size in bytes. For example, 512 samples of 16-bit stereo gives 512*2*2 = 2048
            // bytes, so a 5000-byte buffer is split into 2048, 2048 and 904 bytes.
            int tmpBytes = (int)(this.fSampleSize * (this.fBits / 8) * this.fChannels);

            var tmpSize = bufferSize;
            while (tmpSize > 0)
            {
                int localBytes = Math.Min(tmpBytes, tmpSize);

                // The offset is the number of bytes already consumed. LFO and filter state persist
                // between chunks, so the effect runs on continuously across them.
                var pBuffer = IntPtr.Add(buffer, bufferSize - tmpSize);
                this.DoDSP(pBuffer, localBytes);
                tmpSize -= tmpBytes;
            }

            return true;
        }

        /// <summary>
        /// Reads every sample of every channel, processes it and writes it back at the same
        /// position.
        /// </summary>
        private unsafe void DoDSP(IntPtr Buffer, int Size)
        {
            // Frames per channel. For example, 4096 bytes of 16-bit stereo gives 4096/2/2 = 1024.
            int BufferSize = Size / (this.fBits / 8) / this.fChannels;

            byte* pcm8 = null;
            short* pcm16 = null;

            PCM24Sample* pcm24 = null;
            float* pcmFloat = null;
            int* pcm32 = null;

            float fSample = 0;
            byte tmp_feedback;
            byte tmp_depth;
            int iNum;
            int iStages;
            int wetRatio;
            float fData, fVal, fStart, fOut;
            int i, res;

            float fLfoFreq;

            // Only the pointer matching the format is set. For any other bit depth, no sample is
            // read or written.
            if (this.fBits == 8)
            {
                pcm8 = (byte*)Buffer;
            }
            else if (this.fBits == 16)
            {
                pcm16 = (short*)Buffer;
            }
            else if (this.fBits == 24)
            {
                pcm24 = (PCM24Sample*)Buffer;
            }
            else if (this.fBits == 32)
            {
                if (this.fFloat)
                {
                    pcmFloat = (float*)Buffer;
                }
                else
                {
                    pcm32 = (int*)Buffer;
                }
            }

            for (i = 0; i < this.fChannels; ++i)
            {
                // Settings come from slot 0 unless channels are separate, while filter and LFO
                // state always use channel i.
                int settingsChannel = this.FSeparate ? i : 0;

                wetRatio = _DryWetRatio[settingsChannel];
                tmp_feedback = _feedback[settingsChannel];
                iStages = _stages[settingsChannel];
                tmp_depth = _depth[settingsChannel];
                fStart = _start[settingsChannel];
                // LFO step in radians per sample. For example, 1 Hz at 44100 Hz gives about
                // 0.0001425.
                fLfoFreq = (float)(2d * Math.PI * _freq[settingsChannel] / this.fSampleRate);

                for (iNum = 0; iNum < BufferSize; ++iNum)
                {
                    if (this.fBits == 8)
                    {
                        // Integer formats are scaled so the filter works in a 16-bit-like range.
                        // Unsigned 8-bit is centred on 128 and multiplied by 256, and the
                        // write-back reverses each scale.
                        fSample = (pcm8[iNum * this.fChannels + i] - 128) * 256;
                    }
                    else if (this.fBits == 16)
                    {
                        fSample = pcm16[iNum * this.fChannels + i];
                    }
                    else if (this.fBits == 24)
                    {
                        // 24-bit values are divided by 256 here and multiplied by 256 on output.
                        // 32-bit integers use 32768 in both directions.
                        fSample = DSPUtils.Cvt24BitTo32(pcm24[iNum * this.fChannels + i]) / 256f;
                    }
                    else if (this.fBits == 32)
                    {
                        if (this.fFloat)
                        {
                            fSample = pcmFloat[iNum * this.fChannels + i];
                        }
                        else
                        {
                            fSample = pcm32[iNum * this.fChannels + i] / 32768f;
                        }
                    }

                    // feedback
                    fData = fSample + _LFO[i] * tmp_feedback / 100f;

                    // update LFO value every 20 samples
                    if (_time[i] % 20 == 0)
                    {
                        // Raised cosine of the LFO phase plus the start phase, ranging from 0 to
                        // 1.
                        _LFO1[i] = (float)((1d + Math.Cos(_time[i] * fLfoFreq + fStart)) / 2d);
                        // Exponential curve that keeps 0 at 0 and 1 at 1 but bends the middle. For
                        // example, 0.5 gives (e^2-1)/(e^4-1) ≈ 0.119.
                        _LFO1[i] = (float)((Math.Exp(_LFO1[i] * 4f) - 1d) / (Math.Exp(4d) - 1d));
                        // Depth scales how far the coefficient falls below 1. With depth 128, it
                        // ranges from about 0.498 up to 1, and the 0.119 example becomes about
                        // 0.940.
                        _LFO1[i] = 1f - _LFO1[i] / 255f * tmp_depth;
                    }

                    // update LFO time
                    _time[i]++;

                    // allpass filters
                    for (res = 0; res < iStages; res++)
                    {
                        // Each stage keeps one value. The new stored value is coef*old + input,
                        // and the stage output is old - coef*stored, which then feeds the next
                        // stage.
                        fVal = _buffers[i][res];
                        _buffers[i][res] = _LFO1[i] * fVal + fData;
                        fData = fVal - _LFO1[i] * _buffers[i][res];
                    }

                    // Kept as the feedback source for this channel's next sample, scaled there by
                    // feedback/100 (0.4 by default).
                    _LFO[i] = fData;

                    // mix wet and dry signal
                    fOut = (fData * wetRatio + fSample * (255 - wetRatio)) / 255f;

                    // The output is (wet*ratio + dry*(255-ratio))/255, so ratio 0 gives the dry
                    // signal and 255 the fully wet one. Integer formats are rounded and clipped,
                    // while float is written unclipped.
                    if (this.fBits == 8)
                    {
                        pcm8[iNum * this.fChannels + i] = (byte)(DSPUtils.Clip8((double)Math.Round(fOut / 256.0f)) + 128);
                    }
                    else if (this.fBits == 16)
                    {
                        pcm16[iNum * this.fChannels + i] = DSPUtils.Clip16((double)Math.Round((double)fOut));
                    }
                    else if (this.fBits == 24)
                    {
                        pcm24[iNum * this.fChannels + i] = DSPUtils.Cvt32BitTo24(DSPUtils.Clip24((double)Math.Round(fOut * 256.0f)));
                    }
                    else if (this.fBits == 32)
                    {
                        if (this.fFloat)
                        {
                            pcmFloat[iNum * this.fChannels + i] = fOut;
                        }
                        else
                        {
                            pcm32[iNum * this.fChannels + i] = DSPUtils.Clip32((long)Math.Round((double)(fOut * 32768f)));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets LFO time, feedback and allpass memory for all ten channels. Stages, depth,
        /// feedback, mix, phase and frequency settings are kept.
        /// </summary>
        public override void Flush()
        {
            _LFO = new float[10];
            _LFO1 = new float[10];
            _time = new uint[10];
            _buffers = new float[10][];

            for (int i = 0; i < 10; i++)
            {
                _buffers[i] = new float[256];
            }
        }

        /// <summary>
        /// Channel-specific setters ignore channels that fail InRange(0, 9), and the matching
        /// getters return 0 for them.
        /// </summary>
        public void SetDryWetRatio(byte channel, byte ratio)
        {
            if (!channel.InRange(0, 9))
            {
                return;
            }

            _DryWetRatio[channel] = ratio;
        }

        /// <summary>
        /// When channelToProcess is non-negative, only that channel is set; otherwise all ten slots
        /// get the same value. The other single-argument setters follow the same rule.
        /// </summary>
        public void SetDryWetRatio(byte ratio)
        {
            if (channelToProcess >= 0)
            {
                this.SetDryWetRatio((byte)this.channelToProcess, ratio);
            }
            else
            {
                for (int i = 0; i < 10; ++i)
                {
                    _DryWetRatio[i] = ratio;
                }
            }
        }

        public byte GetDryWetRatio(byte channel)
        {
            if (!channel.InRange(0, 9))
            {
                return 0;
            }

            return _DryWetRatio[channel];
        }

        public void SetFeedback(byte channel, byte feedback)
        {
            if (!channel.InRange(0, 9))
            {
                return;
            }

            _feedback[channel] = feedback;
        }

        public void SetFeedback(byte feedback)
        {
            if (channelToProcess >= 0)
            {
                this.SetFeedback((byte)this.channelToProcess, feedback);
            }
            else
            {
                for (int i = 0; i < 10; ++i)
                {
                    _feedback[i] = feedback;
                }
            }
        }

        public byte GetFeedback(byte channel)
        {
            if (!channel.InRange(0, 9))
            {
                return 0;
            }

            return _feedback[channel];
        }

        public void SetStages(byte channel, byte stages)
        {
            if (!channel.InRange(0, 9))
            {
                return;
            }

            _stages[channel] = stages;
        }

        public void SetStages(byte stages)
        {
            if (channelToProcess >= 0)
            {
                this.SetStages((byte)this.channelToProcess, stages);
            }
            else
            {
                for (int i = 0; i < 10; ++i)
                {
                    _stages[i] = stages;
                }
            }
        }

        public byte GetStages(byte channel)
        {
            if (!channel.InRange(0, 9))
            {
                return 0;
            }

            return _stages[channel];
        }

        public void SetDepth(byte channel, byte depth)
        {
            if (!channel.InRange(0, 9))
            {
                return;
            }

            _depth[channel] = depth;
        }

        public void SetDepth(byte depth)
        {
            if (channelToProcess >= 0)
            {
                this.SetDepth((byte)this.channelToProcess, depth);
            }
            else
            {
                for (int i = 0; i < 10; ++i)
                {
                    _depth[i] = depth;
                }
            }
        }

        public byte GetDepth(byte channel)
        {
            if (!channel.InRange(0, 9))
            {
                return 0;
            }

            return _depth[channel];
        }

        public void SetStartPhase(byte channel, float start)
        {
            if (!channel.InRange(0, 9))
            {
                return;
            }

            _start[channel] = start;
        }

        public void SetStartPhase(float start)
        {
            if (channelToProcess >= 0)
            {
                this.SetStartPhase((byte)this.channelToProcess, start);
            }
            else
            {
                for (int i = 0; i < 10; ++i)
                {
                    _start[i] = start;
                }
            }
        }

        public float GetStartPhase(byte channel)
        {
            if (!channel.InRange(0, 9))
            {
                return 0;
            }

            return _start[channel];
        }

        public void SetFrequency(byte channel, float freq)
        {
            if (!channel.InRange(0, 9))
            {
                return;
            }

            _freq[channel] = freq;
        }

        public void SetFrequency(float freq)
        {
            if (channelToProcess >= 0)
            {
                this.SetFrequency((byte)this.channelToProcess, freq);
            }
            else
            {
                for (int i = 0; i < 10; ++i)
                {
                    _freq[i] = freq;
                }
            }
        }

        public float GetFrequency(byte channel)
        {
            if (!channel.InRange(0, 9))
            {
                return 0;
            }

            return _freq[channel];
        }
    
        /// <summary>
        /// Exposes the base Separate flag that decides in DoDSP whether each channel uses its own
        /// settings slot or slot 0.
        /// </summary>
        public bool FSeparate { get => Separate; set => Separate = value; }
}
}
