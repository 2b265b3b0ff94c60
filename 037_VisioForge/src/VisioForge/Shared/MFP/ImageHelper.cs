namespace VisioForge.Shared.MFP
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;

    using VisioForge.Types;

    /// <summary>
    /// Image helpers: strides, bitmap to/from unmanaged frame buffers, resizing and colour values.
    /// </summary>
    public static partial class ImageHelper
    {
        /// <summary>
        /// Stride of an RGB32 row (4 bytes a pixel).
        /// </summary>
        public static int GetStrideRGB32(int width)
        {
            return width * 4;
        }

        /// <summary>
        /// Stride of an RGB24 row, padded to whole 32-bit words as DirectShow lays RGB24 rows out.
        /// </summary>
        public static int GetStrideRGB24(int width)
        {
            return ((width * 3) + 3) & ~3;
        }

        /// <summary>
        /// Win32 COLORREF (0x00BBGGRR) of a colour.
        /// </summary>
        public static int MakeCOLORREF(Color color)
        {
            return color.R | (color.G << 8) | (color.B << 16);
        }

        public static unsafe void CopyMemory(IntPtr destination, IntPtr source, int length)
        {
            Buffer.MemoryCopy((void*)source, (void*)destination, length, length);
        }

        public static Bitmap ResizeImage(Bitmap bitmap, int newWidth, int newHeight, bool highQuality)
        {
            var result = new Bitmap(newWidth, newHeight, PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(result))
            {
                g.InterpolationMode = highQuality ? InterpolationMode.HighQualityBicubic : InterpolationMode.NearestNeighbor;
                g.DrawImage(bitmap, 0, 0, newWidth, newHeight);
            }

            return result;
        }

        /// <summary>
        /// Copies the bitmap into a new RGB32 RAWImage (unmanaged memory, freed by RAWImage.Free).
        /// </summary>
        public static RAWImage BitmapToRAWImage(Bitmap bitmap)
        {
            int size = GetStrideRGB32(bitmap.Width) * bitmap.Height;
            var image = new RAWImage { Width = bitmap.Width, Height = bitmap.Height, Data = Marshal.AllocCoTaskMem(size) };
            BitmapToIntPtr(bitmap, image.Data, bitmap.Width, bitmap.Height, PixelFormat.Format32bppArgb);
            return image;
        }

        /// <summary>
        /// Copies the bitmap, in the given pixel format, row by row into the buffer (top row first).
        /// </summary>
        public static void BitmapToIntPtr(Bitmap image, IntPtr buffer, int width, int height, PixelFormat format)
        {
            var data = image.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, format);
            try
            {
                int row = Math.Abs(data.Stride);
                for (int y = 0; y < height; y++)
                {
                    CopyMemory(buffer + (y * row), data.Scan0 + (y * data.Stride), row);
                }
            }
            finally
            {
                image.UnlockBits(data);
            }
        }

        /// <summary>
        /// Copies the bitmap as RGB24 into the buffer; with flip the rows go bottom-up (DirectShow order).
        /// </summary>
        public static void BitmapToIntPtr(Bitmap image, IntPtr buffer, bool flip)
        {
            var data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            try
            {
                int stride = GetStrideRGB24(image.Width);
                for (int y = 0; y < image.Height; y++)
                {
                    int target = flip ? image.Height - 1 - y : y;
                    CopyMemory(buffer + (target * stride), data.Scan0 + (y * data.Stride), image.Width * 3);
                }
            }
            finally
            {
                image.UnlockBits(data);
            }
        }

        /// <summary>
        /// Makes a bitmap of the buffer's pixels; with flip the buffer rows are read bottom-up.
        /// </summary>
        public static void IntPtrToBitmap(IntPtr buffer, int width, int height, PixelFormat format, ref Bitmap bitmap, bool flip)
        {
            bitmap = new Bitmap(width, height, format);
            var data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, format);
            try
            {
                int bytes = Image.GetPixelFormatSize(format) / 8;
                int stride = bytes == 3 ? GetStrideRGB24(width) : width * bytes;
                for (int y = 0; y < height; y++)
                {
                    int source = flip ? height - 1 - y : y;
                    CopyMemory(data.Scan0 + (y * data.Stride), buffer + (source * stride), width * bytes);
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
        }

        public static void IntPtrToBitmap(IntPtr buffer, int width, int height, PixelFormat format, ref Bitmap bitmap)
        {
            IntPtrToBitmap(buffer, width, height, format, ref bitmap, false);
        }
    }
}
