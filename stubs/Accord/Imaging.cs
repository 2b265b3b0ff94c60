// Stands in for Accord.NET's Accord.Imaging.Filters: the marker that outlines rectangles on an image.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using AForge.Imaging;

namespace Accord.Imaging.Filters
{
    public class RectanglesMarker
    {
        public RectanglesMarker(Rectangle[] rectangles)
        {
            Rectangles = rectangles;
        }

        public Rectangle[] Rectangles { get; set; }

        public Color MarkerColor { get; set; } = Color.White;

        /// <summary>Draws each rectangle's one-pixel outline into the image's own pixels (8, 24 or 32 bit).</summary>
        public void ApplyInPlace(UnmanagedImage image)
        {
            foreach (var r in Rectangles)
            {
                var area = Rectangle.Intersect(r, new Rectangle(0, 0, image.Width, image.Height));
                if (area.IsEmpty)
                {
                    continue;
                }

                for (var x = area.Left; x < area.Right; x++)
                {
                    SetPixel(image, x, area.Top);
                    SetPixel(image, x, area.Bottom - 1);
                }

                for (var y = area.Top; y < area.Bottom; y++)
                {
                    SetPixel(image, area.Left, y);
                    SetPixel(image, area.Right - 1, y);
                }
            }
        }

        private void SetPixel(UnmanagedImage image, int x, int y)
        {
            var bpp = image.BytesPerPixel;
            IntPtr p = image.ImageData + (y * image.Stride) + (x * bpp);
            if (bpp == 1)
            {
                Marshal.WriteByte(p, (byte)((MarkerColor.R + MarkerColor.G + MarkerColor.B) / 3));
                return;
            }

            Marshal.WriteByte(p, MarkerColor.B);
            Marshal.WriteByte(p + 1, MarkerColor.G);
            Marshal.WriteByte(p + 2, MarkerColor.R);
        }
    }
}
