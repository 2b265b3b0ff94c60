// Stand-in for LumiSoft.Net's G.711 codec: A-law and mu-law between 16-bit little-endian PCM
// and 8-bit G.711 bytes (ITU-T G.711 segment tables).
using System;

namespace LumiSoft.Net.Codec
{
    public class G711
    {
        public static byte[] Encode_aLaw(byte[] buffer, int offset, int count)
        {
            var ret = new byte[count / 2];
            for (int i = 0; i < ret.Length; i++)
                ret[i] = LinearToALaw(BitConverter.ToInt16(buffer, offset + i * 2));
            return ret;
        }

        public static byte[] Decode_aLaw(byte[] buffer, int offset, int count)
        {
            var ret = new byte[count * 2];
            for (int i = 0; i < count; i++)
            {
                short s = ALawToLinear(buffer[offset + i]);
                ret[i * 2] = (byte)(s & 0xFF);
                ret[i * 2 + 1] = (byte)((s >> 8) & 0xFF);
            }
            return ret;
        }

        public static byte[] Encode_uLaw(byte[] buffer, int offset, int count)
        {
            var ret = new byte[count / 2];
            for (int i = 0; i < ret.Length; i++)
                ret[i] = LinearToULaw(BitConverter.ToInt16(buffer, offset + i * 2));
            return ret;
        }

        public static byte[] Decode_uLaw(byte[] buffer, int offset, int count)
        {
            var ret = new byte[count * 2];
            for (int i = 0; i < count; i++)
            {
                short s = ULawToLinear(buffer[offset + i]);
                ret[i * 2] = (byte)(s & 0xFF);
                ret[i * 2 + 1] = (byte)((s >> 8) & 0xFF);
            }
            return ret;
        }

        private static byte LinearToALaw(short pcm)
        {
            int sign = (pcm >> 8) & 0x80;
            int v = pcm;
            if (sign != 0) v = -v - 1;
            v >>= 3; // 13-bit magnitude
            if (v > 0xFFF) v = 0xFFF;
            int seg = 0;
            for (int t = v >> 5; t != 0; t >>= 1) seg++;
            int mant = seg == 0 ? (v >> 1) & 0x0F : (v >> seg) & 0x0F;
            int a = (seg << 4) | mant;
            if (sign == 0) a |= 0x80;
            return (byte)(a ^ 0x55);
        }

        private static short ALawToLinear(byte a)
        {
            a ^= 0x55;
            int seg = (a & 0x70) >> 4;
            int mant = a & 0x0F;
            int v = seg == 0 ? (mant << 4) + 8 : ((mant << 4) + 0x108) << (seg - 1);
            return (short)((a & 0x80) != 0 ? v : -v);
        }

        private const int BIAS = 0x84;

        private static byte LinearToULaw(short pcm)
        {
            int v = pcm;
            int sign = 0;
            if (v < 0) { v = -v; sign = 0x80; }
            if (v > 32635) v = 32635;
            v += BIAS;
            int seg = 0;
            for (int t = (v >> 7) & 0xFF; t > 1; t >>= 1) seg++;
            int mant = (v >> (seg + 3)) & 0x0F;
            return (byte)~(sign | (seg << 4) | mant);
        }

        private static short ULawToLinear(byte u)
        {
            u = (byte)~u;
            int t = ((u & 0x0F) << 3) + BIAS;
            t <<= (u & 0x70) >> 4;
            return (short)((u & 0x80) != 0 ? BIAS - t : t - BIAS);
        }
    }
}
