/*
 * Applies a stereo width effect to interleaved two-channel audio in place. For each frame it takes
 * the mid value (average of left and right) and each channel's side offset from it, scales the
 * side by a factor derived from Volume, and averages the result with the original sample. Init
 * must run first; it sets the default volume and rejects anything but stereo. Process checks the
 * enabled flag and the optional time window, then feeds DoDSP either the whole buffer or
 * fixed-size chunks. DoDSP handles 8, 16, 24 and 32-bit integer samples with clipping, and 32-bit
 * float without clipping.
 */
using System;

namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// 3D Sound DSP
    /// </summary>
    /// <remarks>
    /// DSP for 3D sound emulation.
    /// </remarks>
    public class Sound3D : BaseAudioEffect
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Sound3D" /> class.
        /// </summary>
        public Sound3D(bool enabled): base(enabled)
        {
        }

        /// <summary>
        /// Controls the side scale used in DoDSP; Init resets it to 1000.
        /// </summary>
        private uint fVolume;

        /// <summary>
        /// Gets or sets the volume.
        /// </summary>
        /// <value>
        /// The volume (from 1000 to 20000).
        /// </value>
        public uint Volume { get => fVolume; set => fVolume = value; }

        #region Public declarations

        /// <summary>
        /// Inits the specified format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="sampleRate">The sample rate.</param>
        /// <param name="channels">The channels. Stereo only.</param>
        /// <exception cref="ArgumentException">Only stereo audio is supported for this effect.</exception>
        public new void Init(VisioForge.Types.AudioFormat format, int sampleRate, byte channels)
        {
            // Because this Init hides rather than overrides the base method, a call through a
            // BaseAudioEffect reference runs only the base Init and skips the volume default and
            // the stereo check.
            base.Init(format, sampleRate, channels);

            fVolume = 1000; // good result

            // The check runs after base.Init and the volume reset, so those take effect even when
            // the exception is thrown.
            if (channels != 2)
            {
                throw new ArgumentException("Only stereo audio is supported for this effect.");
            }
        }
        #endregion

        #region Virtuals
        /// <summary>
        /// This function applies the DSP effects.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="bufferSize">The size.</param>
        /// <param name="currentTime">The current time.</param>
        public override bool Process(IntPtr buffer, int bufferSize, long currentTime)
        {
            if (!fEnabled) return false;

            // Same rule as other effects: both times 0 or both -1 mean always on; otherwise
            // process only inside StartTime..StopTime.
            if (!((StartTime == 0 && StopTime == 0) || (StartTime == -1 && StopTime == -1)))
            {
                if (StartTime > currentTime) return false;

                if (StopTime < currentTime) return false;
            }

            // A zero fSampleSize means no chunking; the whole buffer goes to DoDSP in one call.
            if (fSampleSize == 0)
            {
                DoDSP(buffer, bufferSize);
                return true;
            }

            var ptr = buffer;
            // Chunk size in bytes: fSampleSize frames times bytes per sample times channel count.
            var DelayLength = (int) (fSampleSize * (fBits / 8) * fChannels);
            var Count = bufferSize;

            while (Count > 0)
            {
                // The chunk offset is the number of bytes already consumed, bufferSize - Count.
                var Ptr0 = IntPtr.Add(ptr, bufferSize - Count);
                var Length = (Count > DelayLength) ? DelayLength : Count;

                DoDSP(Ptr0, Length);

                // For a 10000-byte buffer and 4096-byte chunks, the calls cover 4096, 4096 and
                // then the remaining 1808 bytes, after which Count goes negative and the loop
                // ends; the per-frame math holds no state, so chunking only changes call sizes.
                Count -= DelayLength;
            }

            return true;
        }
        #endregion

        #region Private declarations

        private unsafe void DoDSP(IntPtr Buffer, int Size)
        {
            // SampleCount counts single samples across both channels, so the loops below run
            // SampleCount / 2 frames.
            var SampleCount = Size / (fBits / 8);

            // Side scale factor: Volume 1000 gives l = 1000 / 10000 * 6.5536 = 0.65536, and Volume
            // 20000 gives 13.1072.
            var l = (float)Volume / 10000 * 6.5536f;

            switch (fBits)
            {
                default:
                    return;

                case 8:
                    var buffer = (byte*) Buffer;

                    for (var i = 0; i < SampleCount / 2; i++)
                    {
                        // 8-bit samples are unsigned around 128, so 128 is subtracted to centre
                        // them and added back after Clip8.
                        var prev = ((buffer[i * 2] - 128) + (buffer[i * 2 + 1] - 128)) / 2.0f;

                        // Both side offsets are computed before either channel is written, so
                        // rewriting left cannot affect right.
                        var a = buffer[i * 2] - 128 - prev;
                        var b = buffer[i * 2 + 1] - 128 - prev;

                        var n = prev + a * l;
                        n = (n + (buffer[i * 2] - 128)) / 2;
                        buffer[i * 2] = (byte)(DSPUtils.Clip8(Math.Round(n)) + 128);

                        n = prev + b * l;
                        n = (n + (buffer[i * 2 + 1] - 128)) / 2;
                        buffer[i * 2 + 1] = (byte)(DSPUtils.Clip8(Math.Round(n)) + 128);
                    }

                    break;

                case 16:
                    var buffer16 = (short*) Buffer;

                    for (var i = 0; i < SampleCount / 2; i++)
                    {
                        var prev = (buffer16[i * 2] + buffer16[i * 2 + 1]) / 2.0f;

                        var a = buffer16[i * 2] - prev;
                        var b = buffer16[i * 2 + 1] - prev;

                        // With l = 0.65536, left 1000 and right 0: prev 500, a 500, n = 500 +
                        // 327.68 = 827.68, averaged with 1000 gives 913.84 and rounds to 914;
                        // right gives (172.32 + 0) / 2 = 86.16, rounding to 86.
                        var n = prev + a * l;
                        n = (n + buffer16[i * 2]) / 2;
                        buffer16[i * 2] = DSPUtils.Clip16(Math.Round(n));

                        n = prev + b * l;
                        n = (n + buffer16[i * 2 + 1]) / 2;
                        buffer16[i * 2 + 1] = DSPUtils.Clip16(Math.Round(n));
                    }

                    break;

                case 24:
                    var buffer24 = (PCM24Sample*) Buffer;

                    for (var i = 0; i < SampleCount / 2; i++)
                    {
                        // 24-bit samples are widened to int for the math, clipped to the 24-bit
                        // range and packed back into three bytes.
                        var samp = DSPUtils.Cvt24BitTo32(buffer24[i * 2]);
                        var samp2 = DSPUtils.Cvt24BitTo32(buffer24[i * 2 + 1]);

                        var prev = (samp + samp2) / 2.0f;

                        var a = samp - prev;
                        var b = samp2 - prev;

                        var n = prev + a * l;
                        n = (n + samp) / 2;
                        buffer24[i * 2] = DSPUtils.Cvt32BitTo24(DSPUtils.Clip24(Math.Round(n)));

                        n = prev + b * l;
                        n = (n + samp2) / 2;
                        buffer24[i * 2 + 1] = DSPUtils.Cvt32BitTo24(DSPUtils.Clip24(Math.Round(n)));
                    }

                    break;

                case 32:
                    if (!fFloat)
                    {
                        var buffer32 = (int*) Buffer;

                        for (var i = 0; i < SampleCount / 2; i++)
                        {
                            // The samples are scaled down by 32768 for processing and scaled
                            // back up before rounding.
                            var samp = buffer32[i * 2] / 32768f;
                            var samp2 = buffer32[i * 2 + 1] / 32768f;

                            var prev = (samp + samp2) / 2.0f;

                            var a = samp - prev;
                            var b = samp2 - prev;

                            var n = prev + a * l;
                            n = (n + samp) / 2;
                            // Clip32 takes the long result, so values beyond the int range are
                            // clamped instead of wrapping.
                            buffer32[i * 2] = DSPUtils.Clip32((long)Math.Round(n * 32768L));

                            n = prev + b * l;
                            n = (n + samp2) / 2;
                            buffer32[i * 2 + 1] = DSPUtils.Clip32((long)Math.Round(n * 32768L));
                        }
                    }
                    else
                    {
                        // Float samples are written back without clipping, so results may fall
                        // outside the usual -1..1 range.
                        var buffer32 = (float*)Buffer;

                        for (var i = 0; i < SampleCount / 2; i++)
                        {
                            var prev = (buffer32[i * 2] + buffer32[i * 2 + 1]) / 2.0f;

                            var a = buffer32[i * 2] - prev;
                            var b = buffer32[i * 2 + 1] - prev;

                            var n = prev + a * l;
                            n = (n + buffer32[i * 2]) / 2;
                            buffer32[i * 2] = (float) n;

                            n = prev + b * l;
                            n = (n + buffer32[i * 2 + 1]) / 2;
                            buffer32[i * 2 + 1] = (float) n;
                        }
                    }

                    break;
            }
        }
        #endregion
    }
}
