/*
 * Changes the tempo of PCM audio in place by overlap-adding segments. Process splits the caller's
 * buffer into chunks of 2048 frames, and DoDSP converts each chunk to 16-bit samples and
 * accumulates them. Once enough has built up, DoDSP crossfades and skips ahead by an amount set by
 * Value, then writes a shorter or longer share back in the original sample format. Init must run
 * before Process to size the working buffers from the format, Flush clears the accumulated input
 * and the overlap tail, and Dispose frees the unmanaged blocks. The blocks are CoTaskMem memory
 * kept as instance state between calls.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace VisioForge.MediaFramework.DSP
{
    public partial class Tempo : BaseAudioEffect, IDisposable
    {
        #pragma warning disable 0169, 0414, 0649
        /// <summary>
        /// Chunk and input staging blocks for Process; their sizes in bytes are tracked separately
        /// so Process grows them only when a larger chunk area is needed.
        /// </summary>
        private IntPtr OutBuffer = IntPtr.Zero;
        private IntPtr InBuffer = IntPtr.Zero;
        private int InBufferSize = 0;
        private int OutBufferSize = 0;
        /// <summary>
        /// Holds the tail of the previous segment that the next 512-frame crossfade fades out from.
        /// </summary>
        private unsafe short* OverlapBuffer = null;
        private unsafe short* RateTransposerOut = null;
        private unsafe short* RateTransposerIn = null;
        /// <summary>
        /// Output waiting to be returned; RateTransposerHistory is the read offset into it and
        /// ovlPos counts what is still pending.
        /// </summary>
        private unsafe short* pMidBuffer = null;
        private int SamplesInRateTransposerIn = 0;
        private int ovlPos = 0;
        private int BufferSize = 0;
        private int RateTransposerHistory = 0;
        private int nTempo = 0;
        private int nPreviousTempo = 0;
        /// <summary>
        /// Cached threshold of accumulated input, recomputed only when Value differs from
        /// nPreviousTempo.
        /// </summary>
        private int nProcessSampleReq = 0;
        private bool bSrateSet = false;
        #pragma warning restore 0169, 0414, 0649

        /// <summary>
        /// Tempo scaled by 1000: at 1000 a chunk of 2048 frames yields 2048 output frames, and at
        /// 2000 it yields 1024.
        /// </summary>
        public int Value { get { return nTempo; } set { nTempo = value; } }

        public Tempo(bool enabled) : base(enabled)
        {
            nTempo = 1000;
        }

        /// <summary>
        /// Calling Init again frees the previous working buffers before allocating new ones.
        /// </summary>
        public unsafe void Init(VisioForge.Types.AudioFormat format, int sampleRate, byte channels)
        {
            base.Init(format, sampleRate, channels);

            // Two-byte placeholders with a recorded size of 1, so the first Process call with data
            // always grows them.
            OutBuffer = Marshal.AllocCoTaskMem(2);
            OutBufferSize = 1;
            InBuffer = Marshal.AllocCoTaskMem(2);
            InBufferSize = 1;

            if (RateTransposerOut != null)
            {
                Marshal.FreeCoTaskMem((IntPtr) RateTransposerOut);
                RateTransposerOut = null;
            }

            if (pMidBuffer != null)
            {
                Marshal.FreeCoTaskMem((IntPtr) pMidBuffer);
                pMidBuffer = null;
            }

            if (OverlapBuffer != null)
            {
                Marshal.FreeCoTaskMem((IntPtr) OverlapBuffer);
                OverlapBuffer = null;
            }

            if (RateTransposerIn != null)
            {
                Marshal.FreeCoTaskMem((IntPtr) RateTransposerIn);
                RateTransposerIn = null;
            }

            // Five seconds of audio in bytes, for example 44100 * 2 * 2 * 5 = 882000 bytes for
            // 16-bit stereo.
            BufferSize = fSampleRate * (fBits / 8) * fChannels * 5;

            OverlapBuffer = (short*) (void*) Marshal.AllocCoTaskMem(BufferSize);
            RateTransposerOut = (short*) (void*) Marshal.AllocCoTaskMem(BufferSize);

            pMidBuffer = (short*) (void*) Marshal.AllocCoTaskMem(BufferSize);
            RateTransposerIn = (short*) (void*) Marshal.AllocCoTaskMem(BufferSize);

            RateTransposerHistory = 0;
        }

        public override bool Process(IntPtr buffer, int bufferSize, long currentTime)
        {
            if (!fEnabled) return false;

            // StartTime and StopTime both 0 or both -1 mean the effect is active at all times;
            // otherwise it applies only between them.
            bool always = (StartTime == 0 && StopTime == 0) || (StartTime == -1 && StopTime == -1);

            if (!always && (StartTime > currentTime || StopTime < currentTime))
                return false;

            // Output is written back into the caller's buffer, starting at its beginning.
            IntPtr tmpBuf = buffer;

            if (bufferSize > 0)
            {
                var requirement = 2048 * (fBits / 8) * fChannels;
                // This is 10 * requirement, or bufferSize when that is larger. For example, 16-bit
                // stereo gives requirement 2048 * 2 * 2 = 8192 bytes and newsize at least 81920.
                var newsize = Math.Max(bufferSize, (int)(Math.Round(bufferSize * 10.0f / (bufferSize / (float)requirement))));
                if (newsize > OutBufferSize)
                {
                    OutBuffer = ReallocMemory(OutBuffer, OutBufferSize, newsize);
                    OutBufferSize = newsize;
                }
                if (newsize > InBufferSize)
                {
                    InBuffer = ReallocMemory(InBuffer, InBufferSize, newsize);
                    InBufferSize = newsize;
                }
                // The whole input is copied aside first, because output written into the caller's
                // buffer could overwrite input that has not been read yet.
                MoveMemory(InBuffer, buffer, (uint) bufferSize);
                int sizeOut = 0;
                int remaining = bufferSize;
                while (remaining > 0)
                {
                    int sampleReq;
                    if (remaining > requirement)
                        sampleReq = requirement;
                    else
                        sampleReq = remaining;
                    // The last chunk may be shorter than requirement, because remaining drops by a
                    // full requirement each pass.
                    MoveMemory(OutBuffer, IntPtr.Add(InBuffer, bufferSize - remaining), (uint) sampleReq);
                    var samples = DoDSP(OutBuffer, sampleReq);
                    // This cap keeps the total output from exceeding the caller's buffer, even
                    // when a slow tempo yields more bytes than were read.
                    if (samples > bufferSize - sizeOut)
                        samples = bufferSize - sizeOut;
                    if (samples > 0)
                        MoveMemory(IntPtr.Add(tmpBuf, sizeOut), OutBuffer, (uint) samples);
                    sizeOut += samples;
                    remaining -= requirement;
                }
            }
            return true;
        }

        private unsafe int DoDSP(IntPtr Buffer, int Size)
        {
            short* pSamples = null;
            byte* p8 = null;
            PCM24Sample* pSample24 = null;
            int* pl = null;
            float* pFloat = null;

            // Number of frames in the chunk, for example 8192 / 2 / 2 = 2048 for 16-bit stereo.
            int nUnprocessedSampleReq = Size / (fBits / 8) / fChannels;
            switch (fBits)
            {
                case 8:
                {
                    p8 = (byte*) (void*) Buffer;
                    for (var i = 0; i < nUnprocessedSampleReq * fChannels; i++)
                    {
                        // Unsigned 8-bit samples are centred on 128 and scaled up, so 0 becomes
                        // -32768 and 255 becomes 32512.
                        RateTransposerIn[i] = (short) ((p8[i] - 128) * 256);
                    }
                    pSamples = RateTransposerIn;
                    break;
                }
                case 16:
                {
                    // 16-bit input is used directly, which is why the write-back switch below has
                    // no 16-bit case: the copy at the end already lands in Buffer.
                    pSamples = (short*) (void*) Buffer;
                    break;
                }
                case 24:
                {
                    pSample24 = (PCM24Sample*) ((void*) Buffer);
                    for (int i = 0; i < nUnprocessedSampleReq * fChannels; i++)
                    {
                        RateTransposerIn[i] = (short) (DSPUtils.Cvt24BitTo32(pSample24[i]) / 256);
                    }
                    pSamples = RateTransposerIn;
                    break;
                }
                case 32:
                {
                    if (!fFloat)
                    {
                        pl = (int*) (void*) Buffer;
                        for (int i = 0; i < nUnprocessedSampleReq * fChannels; i++)
                        {
                            RateTransposerIn[i] = (short) (pl[i] / 65536);
                        }
                    }
                    else
                    {
                        pFloat = (float*) (void*) Buffer;
                        for (int i = 0; i < nUnprocessedSampleReq * fChannels; i++)
                        {
                            // Float samples are scaled by 10000, and the write-back divides by the
                            // same factor.
                            RateTransposerIn[i] = (short) Math.Round(pFloat[i] * 10000f);
                        }
                    }
                    pSamples = RateTransposerIn;
                    break;
                }
            }
            // Appends the converted chunk after the samples already waiting in RateTransposerOut.
            MoveMemory(IntPtr.Add((IntPtr)RateTransposerOut, fChannels * SamplesInRateTransposerIn), (IntPtr) pSamples, (uint) Size);
            SamplesInRateTransposerIn += nUnprocessedSampleReq;

            if (nPreviousTempo != Value)
            {
                // Example: Value 1000 gives max(3088, 3600) = 3600 frames, and Value 2000 gives
                // 6176.
                nProcessSampleReq = Math.Max(Value * 3088 / 1000, 3600);
                nPreviousTempo = Value;
            }

            if (SamplesInRateTransposerIn >= nProcessSampleReq)
            {
                // Shifts the output not yet returned to the front of pMidBuffer, so the read
                // offset can restart at 0.
                MoveMemory((IntPtr) pMidBuffer, IntPtr.Add((IntPtr)pMidBuffer, RateTransposerHistory),
                           (uint) (fChannels * (fBits / 8) * ovlPos));
                RateTransposerHistory = 0;

                //  Process overlaps
                for (int ch = 0; ch < fChannels; ch++)
                {
                    for (int i = 0; i <= 511; i++)
                    {
                        // Linear crossfade over 512 frames: weight i on the new data and 512 - i
                        // on the old tail, with the sum shifted right by 9 (divided by 512). At i
                        // = 0 the result is entirely the old tail.
                        pMidBuffer[ovlPos * fChannels + (i * fChannels + ch)] = (short)
                        ((RateTransposerOut[i * fChannels + ch] * i
                        + OverlapBuffer[i * fChannels + ch] * (512 - i)) >> 9);
                    }
                }
                ovlPos += 512;

                // Rounds 5152 down to a multiple of twice the channel count, for example 5152 for
                // stereo and 5148 for six channels.
                int nCopy = 5152 - 5152 % (fChannels << 1);
                MoveMemory(IntPtr.Add((IntPtr)pMidBuffer, fChannels * ovlPos), IntPtr.Add((IntPtr)RateTransposerOut, fChannels * 512),
                           (uint) (fBits / 8 * nCopy));
                ovlPos += nCopy >> 1;

                // Saves the part of the new segment that the next pass crossfades from.
                MoveMemory((IntPtr) OverlapBuffer, IntPtr.Add((IntPtr)RateTransposerOut, fChannels * 3088), (uint) (fChannels * 1024));

                // Advance through the input per pass, for example 3088 at Value 1000 or 4632 at
                // Value 1500, kept a multiple of the channel count.
                int nSkip = Value * 6176 / 2000;
                nSkip -= nSkip % fChannels;
                SamplesInRateTransposerIn -= nSkip;
                MoveMemory((IntPtr) RateTransposerOut, IntPtr.Add((IntPtr)RateTransposerOut, fChannels * nSkip),
                           (uint) (fChannels * (fBits / 8) * SamplesInRateTransposerIn));
            }

            // Output shrinks as Value grows and is capped at what pMidBuffer holds, so reading
            // never passes the pending data.
            int nOutSamples = 1000 * nUnprocessedSampleReq / Value;
            nOutSamples -= nOutSamples % fChannels;
            if (nOutSamples >= ovlPos)
                nOutSamples = ovlPos - ovlPos % fChannels;

            // For formats other than 16-bit, pSamples is RateTransposerIn, and the switch below
            // converts it back into the caller's format.
            MoveMemory((IntPtr) pSamples, IntPtr.Add((IntPtr)pMidBuffer, RateTransposerHistory),
                       (uint) (nOutSamples * fChannels * (fBits / 8)));

            switch (fBits)
            {
                case 8:
                {
                    for (var i = 0; i < nOutSamples * fChannels; i++)
                    {
                        p8[i] = (byte) (RateTransposerIn[i] / 256 + 128);
                    }
                    break;
                }
                case 24:
                {
                    for (int i = 0; i < nOutSamples * fChannels; i++)
                    {
                        pSample24[i] = DSPUtils.Cvt32BitTo24(RateTransposerIn[i] * 256);
                    }
                    break;
                }
                case 32:
                {
                    if (!fFloat)
                    {
                        for (int i = 0; i < nOutSamples * fChannels; i++)
                        {
                            pl[i] = RateTransposerIn[i] * 65536;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < nOutSamples * fChannels; i++)
                        {
                            pFloat[i] = RateTransposerIn[i] / 10000f;
                        }
                    }
                    break;
                }
            }

            ovlPos -= nOutSamples;
            // The next call reads further on, until the next processing pass shifts pMidBuffer
            // back to the front.
            RateTransposerHistory += nOutSamples * fChannels;
            // Returns a byte count in the caller's format, which Process caps and copies out.
            return nOutSamples * fChannels * (fBits / 8);
        }

        public override unsafe void Flush()
        {
            SamplesInRateTransposerIn = 0;
            ovlPos = 0;

            if (OverlapBuffer == null) return;

            // Zeroing the overlap tail makes the first crossfade after a flush fade in from
            // silence.
            MemSet((IntPtr) OverlapBuffer, 0, BufferSize);
        }
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    
        /// <summary>
        /// Fills <paramref name="size"/> bytes at <paramref name="dest"/> with <paramref name="value"/>.
        /// </summary>
        private static void MemSet(IntPtr dest, int value, int size)
        {
            for (int i = 0; i < size; i++)
            {
                System.Runtime.InteropServices.Marshal.WriteByte(dest, i, (byte)value);
            }
        }

        /// <summary>
        /// Copies <paramref name="length"/> bytes from <paramref name="source"/> to <paramref name="dest"/>;
        /// the two blocks may overlap.
        /// </summary>
        private static void MoveMemory(IntPtr dest, IntPtr source, uint length)
        {
            // Copying the whole source into a managed array first is what makes overlapping source
            // and destination blocks safe to move.
            var tmp = new byte[length];
            System.Runtime.InteropServices.Marshal.Copy(source, tmp, 0, (int)length);
            System.Runtime.InteropServices.Marshal.Copy(tmp, 0, dest, (int)length);
        }

        /// <summary>
        /// Grows an unmanaged block to <paramref name="newSize"/> bytes, keeping its first
        /// <paramref name="oldSize"/> bytes; a zero pointer gets a new block.
        /// </summary>
        private static IntPtr ReallocMemory(IntPtr block, int oldSize, int newSize)
        {
            // The blocks come from AllocCoTaskMem (Init), so they grow with the same allocator.
            if (block == IntPtr.Zero)
            {
                // Process grows its blocks through this method, so a zero pointer still gets a
                // block of the requested size.
                return System.Runtime.InteropServices.Marshal.AllocCoTaskMem(newSize);
            }

            return System.Runtime.InteropServices.Marshal.ReAllocCoTaskMem(block, newSize);
        }

        /// <summary>
        /// Frees the working buffers that Init and Process allocated.
        /// </summary>
        protected virtual unsafe void Dispose(bool disposing)
        {
            IntPtr[] blocks = { OutBuffer, InBuffer, (IntPtr)OverlapBuffer, (IntPtr)RateTransposerOut, (IntPtr)RateTransposerIn, (IntPtr)pMidBuffer };
            foreach (IntPtr block in blocks)
            {
                // Zero pointers are skipped, so blocks that Init never allocated are not freed.
                if (block != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(block);
                }
            }

            // Clearing the fields means a repeated Dispose call frees nothing a second time.
            OutBuffer = IntPtr.Zero;
            InBuffer = IntPtr.Zero;
            OverlapBuffer = null;
            RateTransposerOut = null;
            RateTransposerIn = null;
            pMidBuffer = null;
        }
}
}
