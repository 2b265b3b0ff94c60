/*
 * Turns blocks of 8- or 16-bit PCM audio into a set of per-band levels in decibels. On its first
 * call, ComputeFFT sizes its buffers from the incoming buffer length. GetAudioData copies the
 * native buffer and converts the first channel to doubles. The data is padded to a power of two,
 * transformed by FFT.Compute and FFT.Norm, sampled at the _freqTable frequencies and delivered
 * through OnAudioVUMeter. The format properties must be set before the first ComputeFFT, because a
 * BlockAlign of zero skips allocation. Start zeroes _FFTSize so the next call reallocates.
 */
using System;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    public class DSVUMeter
    {
        public int SampleRate { get; set; }

        public int Channels { get; set; }

        public int BytesPerSecond { get; set; }

        public int BitsPerSample { get; set; }

        public int BlockAlign { get; set; }

        // provide event if someone wants to get notificatin when spectrum meter changed
        public event EventHandler<VUMeterEventArgs> OnAudioVUMeter;

        // start vu meter
        public void Start()
        {
            // Zeroing _FFTSize makes the next ComputeFFT recompute the size and reallocate buffers
            // for a possibly new format.
            _FFTSize = 0U;
            _dataLength = 0U;
            _stop = false;
        }

        private readonly int[] _freqTable = new int[]
        {
            31,
            63,
            125,
            250,
            500,
            1000,
            2000,
            4000,
            8000,
            12000,
            14000,
            16000,
            18000,
            20000,
            22000,
            24000,
            26000,
            28000,
            29000,
            30000
        };

        private readonly int[] _spectrumMessage = new int[20];
        private double[] _real;
        private double[] _freq;
        private double[] _realF;
        private double[] _imageF;
        private byte[] _bufferPCM = null;
        private uint _FFTSize;
        private uint _dataLength;
        private bool _stop;

        // allocate memory structures
        private void AllocFFTData()
        {
            if (BlockAlign == 0)
                return;

            try
            {
                // One slot is kept per sample frame. For example, an _FFTSize of 4096 with
                // BlockAlign 4 (16-bit stereo) gives 1024 slots, while _bufferPCM keeps the full
                // 4096 bytes.
                uint nSamples = _FFTSize / (uint)BlockAlign; // samples in buffer
                _real = new double[nSamples];
                _bufferPCM = new byte[_FFTSize];
                _freq = new double[nSamples];
                _realF = new double[nSamples];
                _imageF = new double[nSamples];
            }
            catch
            {
            }
        }

        // release memory structures
        private void ReleaseFFTData()
        {
            try
            {
                _real = null;
                _bufferPCM = null;
                _freq = null;
                _realF = null;
                _imageF = null;
            }
            catch
            {
            }
        }

        // calculation of FFT
        public void ComputeFFT(IntPtr wbuf, int bufferLen)
        {
            try
            {
                // check if we already initialized
                if (_FFTSize == 0)
                {
                    // allocate data
                    _FFTSize = FFT.NextPowerOfTwo((uint)bufferLen);
                    // If allocation fails or BlockAlign is zero, the arrays stay null and the
                    // later accesses throw into the catch below, so no event is raised.
                    AllocFFTData();                   
                }

                // get data (just copy)
                if (!GetAudioData(wbuf, bufferLen))
                    return;

                // Compute the next power of two
                uint dataLength = FFT.NextPowerOfTwo(_dataLength);
                // The padding fills slots from the real sample count up to the power of two. For
                // example, if NextPowerOfTwo(1000) returns 1024, slots 1000 to 1023 get the
                // padding value.
                if (dataLength != _dataLength)
                {
                    // fill the rest up to the power of two
                    double padding = 0;
                    if (BitsPerSample == 8)
                    {
                        padding = 128;
                    }

                    for (uint i = _dataLength; i < dataLength; i++)
                    {
                        _real[i] = padding;
                    }

                    _dataLength = dataLength;
                }

                // perform FFT
                FFT.Compute(_dataLength, _real, null, _freq, _realF, false);

                // Only the first half of the spectrum is normalised, since the bins above half the
                // transform length mirror the lower ones.
                FFT.Norm(_dataLength / 2, _freq, _realF, _imageF);

                // finishing
                double max;
                if (BitsPerSample == 8)
                {
                    max = 127 * 127;
                }
                else
                {
                    max = 32767 * 32767;
                }

                // This is half the sample rate. At 44100 Hz, any band above 22050 Hz reports 0.
                int minDisplayedFrequency = SampleRate / 2;

                for (int k = 0; k < 19; k++)
                {
                    // if more than is supported - make it 0
                    if (_freqTable[k] > minDisplayedFrequency)
                    {
                        _spectrumMessage[k] = 0;
                    }
                    else
                    {
                        // freq resolution
                        int j = (int)((_freqTable[k] * _dataLength) / SampleRate);

                        // calculate value for band
                        _spectrumMessage[k] = (int)(20 * Math.Log10(_imageF[j] / max));
                    }
                }

                if (OnAudioVUMeter != null)
                    OnAudioVUMeter(this, new VUMeterEventArgs(_spectrumMessage));

                // The reset lets the next GetAudioData start a fresh block. Any exception above is
                // swallowed, and no event is raised for that block.
                _dataLength = 0U;
            }
            catch
            {
            }
        }

        // get data from buffer
        private bool GetAudioData(IntPtr ptr, int cbSize)
        {
            try
            {
                // An empty buffer yields no data and no event.
                if (cbSize == 0)
                {
                    return false;
                }

                int bitsPerSample = BitsPerSample;

                if (bitsPerSample != 8 && bitsPerSample != 16)
                {
                    _stop = true;

                    return false;
                }

                // The input is truncated to the buffer allocated on the first call, so larger
                // later blocks lose their tail.
                if (cbSize > _bufferPCM.Length)
                {
                    cbSize = _bufferPCM.Length;
                }

                // For channel counts other than 1 or 2, _dataLength stays as the previous call
                // left it, which is zero after a completed ComputeFFT, so false is returned.
                System.Runtime.InteropServices.Marshal.Copy(ptr, _bufferPCM, 0, cbSize);

                if (Channels == 1)
                {
                    if (bitsPerSample == 8)
                    {
                        for (uint j = 0; j < cbSize; j++)
                        {
                            // An unsigned 8-bit sample is centred on 128 and scaled by 64. For
                            // example, byte 200 gives (200 − 128) × 64 = 4608.
                            _real[j] = (_bufferPCM[j] - 128) * 64;
                        }

                        _dataLength = (uint)cbSize;
                    }
                    else
                    {
                        int samples = cbSize >> 1;

                        for (uint j = 0; j < samples; j++)
                        {
                            // Little-endian 16-bit: bytes 0x34 then 0x12 give 0x1234, which is
                            // 4660.
                            short val = (short)((_bufferPCM[(j * 2) + 1] << 8) + _bufferPCM[j * 2]);
                            _real[j] = val;
                        }
 
                        _dataLength = (uint)samples;
                    }
                }
                else if (Channels == 2)
                {
                    if (bitsPerSample == 8)
                    {
                        int samples = cbSize >> 1;

                        // Only the left byte of each two-byte 8-bit stereo frame is used, so the
                        // right channel is ignored.
                        for (uint j = 0; j + 1 < cbSize; j = j + 2)
                        {
                            _real[j / 2] = (_bufferPCM[j] - 128) * 64;
                        }

                        _dataLength = (uint)samples;
                    }
                    else
                    {
                        int samples = cbSize >> 2;

                        for (uint j = 0; j + 3 < cbSize; j = j + 4)
                        {
                            // Only the first 16-bit sample of each four-byte stereo frame, the
                            // left channel, goes into _real.
                            short val = (short)((_bufferPCM[j + 1] << 8) + _bufferPCM[j]);
                            _real[j / 4] = val;
                        }

                        _dataLength = (uint)samples;
                    }
                }

                return _dataLength != 0;
            }
            catch
            {
            }

            return false;
        }
    }
}
