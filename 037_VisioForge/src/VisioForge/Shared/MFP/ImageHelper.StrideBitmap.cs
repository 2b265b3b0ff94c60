namespace VisioForge.Shared.MFP
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Frame buffer helpers the capture engine adds: the stride of any RGB format and filling a
    /// reused bitmap from a frame.
    /// </summary>
    public static partial class ImageHelper
    {
        /// <summary>
        /// Stride of a row of <paramref name="width"/> pixels of the format, padded to 4 bytes.
        /// </summary>
        public static int GetStrideRGB(int width, PixelFormat format)
        {
            int bits = Image.GetPixelFormatSize(format);
            return (((width * bits) + 31) / 32) * 4;
        }

        /// <summary>
        /// Fills the bitmap (made anew when missing or of another size or format) with the frame;
        /// with flip the frame's rows are read bottom-up.
        /// </summary>
        public static void ByteArrayToBitmap(byte[] data, int width, int height, PixelFormat format, ref Bitmap bitmap, bool flip = false)
        {
            var handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                ByteArrayToBitmap(handle.AddrOfPinnedObject(), width, height, format, ref bitmap, flip);
            }
            finally
            {
                handle.Free();
            }
        }

        public static void ByteArrayToBitmap(IntPtr data, int width, int height, PixelFormat format, ref Bitmap bitmap, bool flip = false)
        {
            if (bitmap == null || bitmap.Width != width || bitmap.Height != height || bitmap.PixelFormat != format)
            {
                bitmap?.Dispose();
                bitmap = new Bitmap(width, height, format);
            }

            var bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, format);
            try
            {
                int stride = GetStrideRGB(width, format);
                int rowBytes = (width * Image.GetPixelFormatSize(format)) / 8;
                for (int y = 0; y < height; y++)
                {
                    int source = flip ? height - 1 - y : y;
                    CopyMemory(bits.Scan0 + (y * bits.Stride), data + (source * stride), rowBytes);
                }
            }
            finally
            {
                bitmap.UnlockBits(bits);
            }
        }

        /// <summary>
        /// The image encoder of a MIME type ("image/jpeg"), for saving with a quality setting; null
        /// when none is installed.
        /// </summary>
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
