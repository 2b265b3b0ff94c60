namespace VisioForge.Shared.MFP
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The FFMPEG edit slave's logos on its RGB24 frames (packed, bottom-up rows): the logo is rendered once into its
    /// Bitmap (RGB32 with alpha, freed by the slave with FreeCoTaskMem) and blended over each frame at its place.
    /// </summary>
    public static partial class MFP
    {
        public static void AddTextLogo(IntPtr frame, int width, int height, ref VFTextLogoNet logo)
        {
            if (logo.Bitmap == IntPtr.Zero)
            {
                string text = logo.Text ?? string.Empty;
                var font = logo.Font ?? new Font(FontFamily.GenericSansSerif, 12);
                Size size;
                using (var probe = new Bitmap(1, 1))
                using (var g = Graphics.FromImage(probe))
                {
                    size = Size.Ceiling(g.MeasureString(text, font));
                }

                using (var image = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height), PixelFormat.Format32bppArgb))
                {
                    using (var g = Graphics.FromImage(image))
                    using (var brush = new SolidBrush(logo.FontColor))
                    {
                        g.Clear(logo.TransparentBg ? Color.Transparent : logo.BGColor);
                        g.DrawString(text, font, brush, 0, 0);
                    }

                    logo.Bitmap = ToLayer(image);
                    logo.BitmapWidth = image.Width;
                    logo.BitmapHeight = image.Height;
                }
            }

            Draw_RGB32OnRGB24(logo.Bitmap, logo.BitmapWidth, logo.BitmapHeight, frame, width, height, logo.X, logo.Y, true);
        }

        /// <summary>
        /// Draws the image file's logo; a picture larger than the room right of and below its place is fitted into
        /// that room, keeping its proportions.
        /// </summary>
        public static void AddGraphicLogo(IntPtr frame, int width, int height, ref VFImageLogoNet logo)
        {
            if (logo.Bitmap == IntPtr.Zero)
            {
                using (var file = Image.FromFile(logo.Filename))
                {
                    int roomX = Math.Max(1, width - (int)logo.X), roomY = Math.Max(1, height - (int)logo.Y);
                    double scale = Math.Min(1, Math.Min((double)roomX / file.Width, (double)roomY / file.Height));
                    using (var image = new Bitmap(file, Math.Max(1, (int)(file.Width * scale)), Math.Max(1, (int)(file.Height * scale))))
                    {
                        logo.Bitmap = ToLayer(image);
                        logo.BitmapWidth = image.Width;
                        logo.BitmapHeight = image.Height;
                    }
                }
            }

            Draw_RGB32OnRGB24(logo.Bitmap, logo.BitmapWidth, logo.BitmapHeight, frame, width, height, (int)logo.X, (int)logo.Y, true);
        }

        private static IntPtr ToLayer(Bitmap image)
        {
            int row = image.Width * 4;
            IntPtr layer = Marshal.AllocCoTaskMem(row * image.Height);
            var bits = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            var line = new byte[row];
            for (int y = 0; y < image.Height; y++)
            {
                Marshal.Copy(bits.Scan0 + (y * bits.Stride), line, 0, row);
                Marshal.Copy(line, 0, layer + (y * row), row);
            }

            image.UnlockBits(bits);
            return layer;
        }
    }
}
