namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Sample format conversions for the DSP code. 8-bit PCM is unsigned (silence 128), wider
    /// PCM is signed; float samples run from -1 to 1.
    /// </summary>
    public static class DSPConverter
    {
        /// <summary>
        /// 8-bit samples to 16-bit; converts as many as both arrays hold.
        /// </summary>
        public static void Convert(byte[] data, short[] buffer)
        {
            int count = System.Math.Min(data.Length, buffer.Length);
            for (int i = 0; i < count; i++)
            {
                buffer[i] = (short)((data[i] - 128) << 8);
            }
        }

        /// <summary>
        /// Float samples to 16-bit, clipped to the 16-bit range; converts as many as both arrays hold.
        /// </summary>
        public static void Convert(float[] data, short[] buffer)
        {
            int count = System.Math.Min(data.Length, buffer.Length);
            for (int i = 0; i < count; i++)
            {
                float v = data[i] * 32768f;
                if (v > short.MaxValue)
                {
                    v = short.MaxValue;
                }
                else if (v < short.MinValue)
                {
                    v = short.MinValue;
                }

                buffer[i] = (short)v;
            }
        }

        /// <summary>
        /// count 8-bit samples to float.
        /// </summary>
        public static unsafe void Convert(byte* data, float[] buffer, int count)
        {
            for (int i = 0; i < count; i++)
            {
                buffer[i] = (data[i] - 128) / 128f;
            }
        }

        /// <summary>
        /// count 16-bit samples to float.
        /// </summary>
        public static unsafe void Convert(short* data, float[] buffer, int count)
        {
            for (int i = 0; i < count; i++)
            {
                buffer[i] = data[i] / 32768f;
            }
        }

        /// <summary>
        /// count 32-bit samples to float.
        /// </summary>
        public static unsafe void Convert(int* data, float[] buffer, int count)
        {
            for (int i = 0; i < count; i++)
            {
                buffer[i] = data[i] / 2147483648f;
            }
        }
    }
}
