namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Sample format conversions for the DSP code.
    /// </summary>
    public static class DSPConverter
    {
        /// <summary>
        /// Reads 16-bit little-endian PCM bytes into samples; converts as many as both arrays hold.
        /// </summary>
        public static void Convert(byte[] data, short[] buffer)
        {
            int count = System.Math.Min(data.Length / 2, buffer.Length);
            for (int i = 0; i < count; i++)
            {
                buffer[i] = (short)(data[2 * i] | (data[(2 * i) + 1] << 8));
            }
        }
    }
}
