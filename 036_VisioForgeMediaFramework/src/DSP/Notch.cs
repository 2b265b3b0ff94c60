/*
 * Filters interleaved PCM audio in place, one channel at a time, with a per-channel two-integrator
 * recursive filter whose state persists between calls. Process handles the enable flag and the
 * optional time window, splits the buffer into blocks of fSampleSize frames and passes each block
 * to DoDSP. DoDSP works on 8-, 16-, 24- and 32-bit integer or 32-bit float samples and writes the
 * second state value back as each output sample. Cutoffs and state live in 10-slot arrays indexed
 * by channel, so Flush resets the state without touching the cutoffs.
 */
using System;

namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Notch (rejection) IIR Filter.
    /// </summary>
    public class Notch : BaseAudioEffect
    {
        /// <summary>
        /// Previous results array.
        /// </summary>
        private float[][] _Ym;

        /// <summary>
        /// Cut off frequency array.
        /// </summary>
        private uint[] _Fc;

        /// <summary>
        /// Initializes a new instance of the <see cref="Notch" /> class.
        /// </summary>
        /// <param name="enabled">Enable effect?</param>
        public Notch(bool enabled) : base(enabled)
        {
            // Row 0, 1 and 2 hold the three state values of the recurrence, one slot per channel;
            // they start at zero and carry over from one buffer to the next.
            _Ym = new float[3][];
            _Ym[0] = new float[10];
            _Ym[1] = new float[10];
            _Ym[2] = new float[10];

            // Every channel starts with a 10000 Hz cutoff until SetCutoff changes it.
            _Fc = new uint[10];
            for (int i = 0; i < 10; i++)
            {
                _Fc[i] = 10000;
            }
        }

        /// <summary>
        /// Set cutoff frequency for channel.
        /// </summary>
        /// <param name="channel">Channel number.</param>
        /// <param name="cutoff">Cutoff frequency.</param>
        public void SetCutoff(byte channel, uint cutoff)
        {
            // Channels failing the InRange(0, 9) check are ignored, which keeps the index within
            // the 10 array slots.
            if (!channel.InRange(0, 9))
            {
                return;
            }

            this._Fc[channel] = cutoff;
        }

        /// <summary>
        /// Set cutoff frequency (all channels).
        /// </summary>
        /// <param name="cutoff">Cutoff frequency.</param>
        public void SetCutoff(uint cutoff)
        {
            // With a channel selected only that slot changes, through the checked overload;
            // otherwise all 10 slots get the same cutoff.
            if (channelToProcess >= 0)
            {
                SetCutoff((byte)channelToProcess, cutoff);
            }
            else
            {
                for (int i = 0; i < 10; i++)
                {
                    this._Fc[i] = cutoff;
                }
            }
        }

        /// <summary>
        /// Get cutoff frequency.
        /// </summary>
        /// <param name="channel">Channel number.</param>
        /// <returns>Cutoff frequency.</returns>
        public uint GetCutoff(byte channel)
        {
            // A channel failing the range check reads as 0, which is never a stored cutoff after
            // clamping in DoDSP would raise it to 1.
            if (!channel.InRange(0, 9))
            {
                return 0;
            }

            return this._Fc[channel];
        }

        /// <summary>
        /// Process the buffer.
        /// </summary>
        /// <param name="buffer">Buffer (IntPtr).</param>
        /// <param name="bufferSize">Buffer size (in bytes).</param>
        /// <param name="currentTime">Current time (100-ns units).</param>
        /// <returns>If <c>true</c> - no error, <c>false</c> - error</returns>
        public override bool Process(IntPtr buffer, int bufferSize, long currentTime)
        {
            // A disabled effect leaves the buffer untouched and reports false.
            if (!fEnabled)
            {
                return false;
            }

            // Start and stop both 0, or both -1, mean no time window; otherwise audio is filtered
            // only when StartTime <= currentTime <= StopTime.
            if (!(StartTime == 0 && StopTime == 0) && !(StartTime == -1 && StopTime == -1))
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

            // A zero block size means the whole buffer is filtered in one DoDSP call.
            if (fSampleSize == 0)
            {
                DoDSP(buffer, bufferSize);
                return true;
            }

            // Block size in bytes is frames times bytes per sample times channels, e.g. 1024
            // frames of 16-bit stereo give 1024 * 2 * 2 = 4096 bytes.
            int blockSize = (int)(fSampleSize * (fBits / 8) * fChannels);
            int remainedBytes = bufferSize;

            while (remainedBytes > 0)
            {
                int bufferToProcess = remainedBytes <= blockSize ? remainedBytes : blockSize;
                // The offset is the number of bytes already consumed, so a 10000-byte buffer with
                // 4096-byte blocks is handled as 4096, 4096 and 1808 bytes.
                DoDSP(IntPtr.Add(buffer, bufferSize - remainedBytes), bufferToProcess);
                // Subtracting a full block even after a short last chunk drives the count to zero
                // or below, which ends the loop.
                remainedBytes -= blockSize;
            }

            return true;
        }

        /// <summary>
        /// DSP Process.
        /// </summary>
        /// <param name="Buffer">Data buffer.</param>
        /// <param name="Size">Buffer size.</param>
        private unsafe void DoDSP(IntPtr Buffer, int Size)
        {
            // Frames are counted by integer division, so a trailing partial frame is left
            // unprocessed.
            int Samples = (int)(Size / (fBits / 8) / fChannels);
            double sample;
            double fw0;
            int Freq;

            switch (fBits)
            {
                case 8:
                    {
                        byte* buf = (byte*)Buffer;
                        for (int c = 0; c < fChannels; c++)
                        {
                            // With Separate set each channel uses its own cutoff; otherwise every
                            // channel uses channel 0's cutoff.
                            if (Separate)
                                Freq = (int)_Fc[c];
                            else
                                Freq = (int)_Fc[0];
                            // The cutoff is clamped to 1 Hz up to half the sample rate (integer
                            // division), so the coefficient stays between sin of a small angle and
                            // 1.
                            if (Freq < 1)
                                Freq = 1;
                            else if (Freq > fSampleRate / 2)
                                Freq = fSampleRate / 2;

                            // The coefficient is sin(pi * Freq / rate); e.g. 10000 Hz at 44100 Hz
                            // gives sin(0.712) ≈ 0.654, and a cutoff at half the rate gives 1.
                            fw0 = Math.Sin(Math.PI * Freq / fSampleRate);

                            for (int i = 0; i < Samples; i++)
                            {
                                // Unsigned 8-bit samples are centred on zero by subtracting 128
                                // before filtering and shifted back after clipping.
                                sample = buf[i * fChannels + c] - 128;
                                // The order matters: the first state integrates the old second
                                // state, the third is input minus the first and second, then the
                                // second integrates the new third state.
                                _Ym[0][c] = (float)(_Ym[0][c] + fw0 * _Ym[1][c]);
                                _Ym[2][c] = (float)(sample - _Ym[0][c] - _Ym[1][c]);
                                _Ym[1][c] = (float)(fw0 * _Ym[2][c] + _Ym[1][c]);
                                // The float state is rounded and clipped to the 8-bit signed range
                                // before the offset is restored, so overshoot saturates instead of
                                // wrapping.
                                buf[i * fChannels + c] = (byte)(DSPUtils.Clip8(Math.Round(_Ym[1][c])) + 128);
                            }
                        }
                    }
                    break;
                case 16:
                    {
                        short* buf = (short*)Buffer;
                        for (int c = 0; c < fChannels; c++)
                        {
                            if (Separate)
                                Freq = (int)_Fc[c];
                            else
                                Freq = (int)_Fc[0];
                            if (Freq < 1)
                                Freq = 1;
                            else if (Freq > fSampleRate / 2)
                                Freq = fSampleRate / 2;

                            fw0 = Math.Sin(Math.PI * Freq / fSampleRate);

                            for (int i = 0; i < Samples; i++)
                            {
                                // 16-bit samples are filtered directly in their integer scale and
                                // clipped back to the short range.
                                sample = buf[i * fChannels + c];
                                _Ym[0][c] = (float)(_Ym[0][c] + fw0 * _Ym[1][c]);
                                _Ym[2][c] = (float)(sample - _Ym[0][c] - _Ym[1][c]);
                                _Ym[1][c] = (float)(fw0 * _Ym[2][c] + _Ym[1][c]);
                                buf[i * fChannels + c] = DSPUtils.Clip16(Math.Round(_Ym[1][c]));
                            }
                        }
                    }
                    break;
                case 24:
                    {
                        PCM24Sample* buf = (PCM24Sample*)Buffer;
                        for (int c = 0; c < fChannels; c++)
                        {
                            if (Separate)
                                Freq = (int)_Fc[c];
                            else
                                Freq = (int)_Fc[0];
                            if (Freq < 1)
                                Freq = 1;
                            else if (Freq > fSampleRate / 2)
                                Freq = fSampleRate / 2;

                            fw0 = Math.Sin(Math.PI * Freq / fSampleRate);

                            for (int i = 0; i < Samples; i++)
                            {
                                // Each packed 24-bit sample is widened to a 32-bit value for
                                // filtering and narrowed again after clipping to the 24-bit range.
                                sample = DSPUtils.Cvt24BitTo32(buf[i * fChannels + c]);
                                _Ym[0][c] = (float)(_Ym[0][c] + fw0 * _Ym[1][c]);
                                _Ym[2][c] = (float)(sample - _Ym[0][c] - _Ym[1][c]);
                                _Ym[1][c] = (float)(fw0 * _Ym[2][c] + _Ym[1][c]);
                                buf[i * fChannels + c] = DSPUtils.Cvt32BitTo24(DSPUtils.Clip24(Math.Round(_Ym[1][c])));
                            }
                        }
                    }
                    break;
                case 32:
                    {
                        if (!fFloat)
                        {
                            int* buf = (int*)Buffer;
                            for (int c = 0; c < fChannels; c++)
                            {
                                if (Separate)
                                    Freq = (int)_Fc[c];
                                else
                                    Freq = (int)_Fc[0];
                                if (Freq < 1)
                                    Freq = 1;
                                else if (Freq > fSampleRate / 2)
                                    Freq = fSampleRate / 2;

                                fw0 = Math.Sin(Math.PI * Freq / fSampleRate);

                                for (int i = 0; i < Samples; i++)
                                {
                                    // 32-bit integers are divided by 32768 before filtering and
                                    // multiplied by 32768 again on output, so the state holds the
                                    // scaled-down values.
                                    sample = buf[i * fChannels + c] / 32768f;
                                    _Ym[0][c] = (float)(_Ym[0][c] + fw0 * _Ym[1][c]);
                                    _Ym[2][c] = (float)(sample - _Ym[0][c] - _Ym[1][c]);
                                    _Ym[1][c] = (float)(fw0 * _Ym[2][c] + _Ym[1][c]);
                                    buf[i * fChannels + c] = DSPUtils.Clip32((long)Math.Round((double)this._Ym[1][c] * 32768));
                                }
                            }
                        }
                        else
                        {
                            float* buf = (float*)Buffer;
                            for (int c = 0; c < fChannels; c++)
                            {
                                if (Separate)
                                    Freq = (int)_Fc[c];
                                else
                                    Freq = (int)_Fc[0];
                                // The float path clamps at 0 rather than 1; a zero cutoff gives a
                                // coefficient of 0, so the first and second states stop changing
                                // and the output holds the last second-state value.
                                if (Freq < 0)
                                    Freq = 0;
                                else if (Freq > fSampleRate / 2)
                                    Freq = fSampleRate / 2;

                                fw0 = Math.Sin(Math.PI * Freq / fSampleRate);

                                for (int i = 0; i < Samples; i++)
                                {
                                    sample = buf[i * fChannels + c];
                                    _Ym[0][c] = (float)(_Ym[0][c] + fw0 * _Ym[1][c]);
                                    _Ym[2][c] = (float)(sample - _Ym[0][c] - _Ym[1][c]);
                                    _Ym[1][c] = (float)(fw0 * _Ym[2][c] + _Ym[1][c]);
                                    // Float output is written unclipped, so values may leave the
                                    // -1 to 1 range.
                                    buf[i * fChannels + c] = this._Ym[1][c];
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Flush filter history.
        /// </summary>
        public override void Flush()
        {
            // Fresh zeroed arrays clear the state of all 10 channels while the cutoffs in _Fc are
            // kept.
            _Ym = new float[3][];
            _Ym[0] = new float[10];
            _Ym[1] = new float[10];
            _Ym[2] = new float[10];
        }
}
}
