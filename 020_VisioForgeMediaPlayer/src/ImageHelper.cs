namespace VisioForge.MediaPlayer
{
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Frame copies into bitmaps and encoder look-up for saving frames.
    /// </summary>
    internal static class ImageHelper
    {
        /// <summary>
        /// Copies a bottom-up DIB frame (rows padded to 4 bytes) into the bitmap, top row first.
        /// </summary>
        public static void ByteArrayToBitmap(byte[] buffer, int width, int height, PixelFormat format, ref Bitmap bitmap)
        {
            int sourceStride = ((width * Image.GetPixelFormatSize(format) / 8) + 3) & ~3;
            var data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, format);
            try
            {
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(buffer, (height - 1 - y) * sourceStride, data.Scan0 + (y * data.Stride), System.Math.Min(sourceStride, data.Stride));
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
        }

        public static ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            foreach (var codec in ImageCodecInfo.GetImageEncoders())
            {
                if (codec.MimeType == mimeType)
                {
                    return codec;
                }
            }

            return null;
        }
    }
}
