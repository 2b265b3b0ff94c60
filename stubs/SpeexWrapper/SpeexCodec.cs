// Stand-in for SpeexWrapper.SpeexCodec, a narrow-band voice codec. This one is a simple lossy
// codec of its own: each frame is halved in rate (pairs averaged) and coded as 4-bit IMA ADPCM,
// so a 160-sample frame becomes 3 bytes of state plus 40 bytes of codes. The decoder undoes it
// and interpolates back to the full rate.
using System;

namespace SpeexWrapper
{
    public class SpeexCodec
    {
        private static readonly int[] StepTable = {
            7, 8, 9, 10, 11, 12, 13, 14, 16, 17, 19, 21, 23, 25, 28, 31, 34, 37, 41, 45, 50, 55, 60, 66,
            73, 80, 88, 97, 107, 118, 130, 143, 157, 173, 190, 209, 230, 253, 279, 307, 337, 371, 408,
            449, 494, 544, 598, 658, 724, 796, 876, 963, 1060, 1166, 1282, 1411, 1552, 1707, 1878, 2066,
            2272, 2499, 2749, 3024, 3327, 3660, 4026, 4428, 4871, 5358, 5894, 6484, 7132, 7845, 8630,
            9493, 10442, 11487, 12635, 13899, 15289, 16818, 18500, 20350, 22385, 24623, 27086, 29794, 32767 };
        private static readonly int[] IndexTable = { -1, -1, -1, -1, 2, 4, 6, 8, -1, -1, -1, -1, 2, 4, 6, 8 };

        private int frameSize = 160;
        private int quality;
        private int encPredictor, encIndex;
        private bool enhance;
        private short lastOut;

        /// <summary>frameSize samples per frame; quality 0-10 is kept but does not change the rate.</summary>
        public void InitEncoder(int frameSize, int bufferSize, int quality)
        {
            this.frameSize = frameSize;
            this.quality = quality;
            encPredictor = 0; encIndex = 0;
        }

        public void InitDecoder(bool enhance, int quality, int frameSize)
        {
            this.enhance = enhance;
            this.quality = quality;
            this.frameSize = frameSize;
        }

        /// <summary>Encodes one frame of samples into encoded; returns the number of bytes written.</summary>
        public int EncodeFrame(short[] samples, byte[] encoded)
        {
            int half = frameSize / 2;
            int need = 3 + (half + 1) / 2;
            if (encoded.Length < need) throw new ArgumentException("encoded buffer too small");
            encoded[0] = (byte)(encPredictor & 0xFF);
            encoded[1] = (byte)((encPredictor >> 8) & 0xFF);
            encoded[2] = (byte)encIndex;
            for (int i = 0; i < half; i++)
            {
                int s = (samples[2 * i] + samples[Math.Min(2 * i + 1, samples.Length - 1)]) / 2;
                int code = EncodeSample(s, ref encPredictor, ref encIndex);
                if ((i & 1) == 0) encoded[3 + i / 2] = (byte)code;
                else encoded[3 + i / 2] |= (byte)(code << 4);
            }
            return need;
        }

        /// <summary>Decodes one frame; returns the number of samples written to output.</summary>
        public int DecodeFrame(byte[] encoded, int length, short[] output)
        {
            int half = frameSize / 2;
            if (length < 3 + (half + 1) / 2) return 0;
            int predictor = (short)(encoded[0] | (encoded[1] << 8));
            int index = Math.Min(88, (int)encoded[2]);
            short prev = lastOut;
            for (int i = 0; i < half; i++)
            {
                int code = (i & 1) == 0 ? encoded[3 + i / 2] & 0x0F : encoded[3 + i / 2] >> 4;
                short s = DecodeSample(code, ref predictor, ref index);
                if (2 * i < output.Length) output[2 * i] = (short)((prev + s) / 2);
                if (2 * i + 1 < output.Length) output[2 * i + 1] = s;
                prev = s;
            }
            lastOut = prev;
            return Math.Min(output.Length, half * 2);
        }

        private static int EncodeSample(int sample, ref int predictor, ref int index)
        {
            int step = StepTable[index];
            int diff = sample - predictor;
            int code = 0;
            if (diff < 0) { code = 8; diff = -diff; }
            int delta = step >> 3;
            if (diff >= step) { code |= 4; diff -= step; delta += step; }
            step >>= 1;
            if (diff >= step) { code |= 2; diff -= step; delta += step; }
            step >>= 1;
            if (diff >= step) { code |= 1; delta += step; }
            predictor += (code & 8) != 0 ? -delta : delta;
            predictor = Math.Max(short.MinValue, Math.Min(short.MaxValue, predictor));
            index = Math.Max(0, Math.Min(88, index + IndexTable[code]));
            return code;
        }

        private static short DecodeSample(int code, ref int predictor, ref int index)
        {
            int step = StepTable[index];
            int delta = step >> 3;
            if ((code & 4) != 0) delta += step;
            if ((code & 2) != 0) delta += step >> 1;
            if ((code & 1) != 0) delta += step >> 2;
            predictor += (code & 8) != 0 ? -delta : delta;
            predictor = Math.Max(short.MinValue, Math.Min(short.MaxValue, predictor));
            index = Math.Max(0, Math.Min(88, index + IndexTable[code]));
            return (short)predictor;
        }
    }
}
