// Stands in for AForge.NET's AForge.Imaging.Filters: the nearest-neighbour resize the face detector's frames
// are scaled down with.
using System;
using System.Runtime.InteropServices;

namespace AForge.Imaging.Filters
{
    public class ResizeNearestNeighbor
    {
        public ResizeNearestNeighbor(int newWidth, int newHeight)
        {
            NewWidth = newWidth;
            NewHeight = newHeight;
        }

        public int NewWidth { get; set; }

        public int NewHeight { get; set; }

        /// <summary>A new image of the new size and the same format, each pixel taken from the nearest source pixel.</summary>
        public UnmanagedImage Apply(UnmanagedImage image)
        {
            var result = UnmanagedImage.Create(NewWidth, NewHeight, image.PixelFormat);
            var bpp = image.BytesPerPixel;
            var pixel = new byte[bpp];
            for (var y = 0; y < NewHeight; y++)
            {
                var sy = y * image.Height / NewHeight;
                for (var x = 0; x < NewWidth; x++)
                {
                    var sx = x * image.Width / NewWidth;
                    Marshal.Copy(image.ImageData + (sy * image.Stride) + (sx * bpp), pixel, 0, bpp);
                    Marshal.Copy(pixel, 0, result.ImageData + (y * result.Stride) + (x * bpp), bpp);
                }
            }

            return result;
        }
    }
}
