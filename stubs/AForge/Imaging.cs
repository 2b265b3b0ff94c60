// Stands in for AForge.NET's AForge.Imaging: the unmanaged image wrapper that the motion detector is fed with.
using System;
using System.Drawing.Imaging;

namespace AForge.Imaging
{
    /// <summary>An image in unmanaged memory (wraps the caller's buffer, owns nothing unless allocated here).</summary>
    public class UnmanagedImage : IDisposable
    {
        private bool _owned;

        public UnmanagedImage(IntPtr imageData, int width, int height, int stride, PixelFormat pixelFormat)
        {
            ImageData = imageData;
            Width = width;
            Height = height;
            Stride = stride;
            PixelFormat = pixelFormat;
        }

        public IntPtr ImageData { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public int Stride { get; private set; }

        public PixelFormat PixelFormat { get; private set; }

        /// <summary>Bytes per pixel of the formats handled here (8, 24 and 32 bit).</summary>
        public int BytesPerPixel
        {
            get
            {
                switch (PixelFormat)
                {
                    case PixelFormat.Format8bppIndexed:
                        return 1;
                    case PixelFormat.Format32bppArgb:
                    case PixelFormat.Format32bppRgb:
                    case PixelFormat.Format32bppPArgb:
                        return 4;
                    default:
                        return 3;
                }
            }
        }

        /// <summary>Allocates a zeroed image of the given size and format.</summary>
        public static UnmanagedImage Create(int width, int height, PixelFormat pixelFormat)
        {
            int bpp = pixelFormat == PixelFormat.Format8bppIndexed ? 1 : (pixelFormat == PixelFormat.Format24bppRgb ? 3 : 4);
            int stride = width * bpp;
            IntPtr data = System.Runtime.InteropServices.Marshal.AllocHGlobal(stride * height);
            System.Runtime.InteropServices.Marshal.Copy(new byte[stride * height], 0, data, stride * height);
            return new UnmanagedImage(data, width, height, stride, pixelFormat) { _owned = true };
        }

        public void Dispose()
        {
            if (_owned && ImageData != IntPtr.Zero)
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(ImageData);
            }

            ImageData = IntPtr.Zero;
            _owned = false;
        }
    }
}
