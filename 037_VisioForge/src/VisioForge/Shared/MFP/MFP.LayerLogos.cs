namespace VisioForge.Shared.MFP
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;

    using VisioForge.Types.VideoEffects;

    /// <summary>
    /// What the capture engine adds to the frame processing: the process bitness, blending an RGB32
    /// layer over an RGB24 frame, and rendering image and text logos into such a layer (top-down
    /// rows, 4 bytes a pixel, alpha in the fourth).
    /// </summary>
    public static partial class MFP
    {
        /// <summary>
        /// Layers handed out since they were allocated and not yet drawn on: cleared on first use.
        /// </summary>
        private static readonly HashSet<IntPtr> NewLayers = new HashSet<IntPtr>();

        /// <summary>
        /// A 32-bit process.
        /// </summary>
        public static bool X86 => IntPtr.Size == 4;

        /// <summary>
        /// Blends the RGB32 layer (top-down) over the RGB24 frame at (<paramref name="left"/>,
        /// <paramref name="top"/>); with flip the frame's rows run bottom-up, as DirectShow's do.
        /// </summary>
        public static unsafe void Draw_RGB32OnRGB24(IntPtr source, int sourceWidth, int sourceHeight, IntPtr destination, int destinationWidth, int destinationHeight, int left, int top, bool flip)
        {
            if (source == IntPtr.Zero || destination == IntPtr.Zero)
            {
                return;
            }

            int destinationStride = ImageHelper.GetStrideRGB24(destinationWidth);
            for (int y = 0; y < sourceHeight; y++)
            {
                int dy = top + y;
                if (dy < 0 || dy >= destinationHeight)
                {
                    continue;
                }

                byte* s = (byte*)source + (y * sourceWidth * 4);
                byte* d = (byte*)destination + ((flip ? destinationHeight - 1 - dy : dy) * destinationStride);
                for (int x = 0; x < sourceWidth; x++, s += 4)
                {
                    int dx = left + x;
                    int alpha = s[3];
                    if (alpha == 0 || dx < 0 || dx >= destinationWidth)
                    {
                        continue;
                    }

                    byte* p = d + (dx * 3);
                    p[0] = (byte)(((s[0] * alpha) + (p[0] * (255 - alpha))) / 255);
                    p[1] = (byte)(((s[1] * alpha) + (p[1] * (255 - alpha))) / 255);
                    p[2] = (byte)(((s[2] * alpha) + (p[2] * (255 - alpha))) / 255);
                }
            }
        }

        /// <summary>
        /// Draws the image logo into the layer at its place, stretched as its mode says, with its
        /// transparency (0-255) and colour key.
        /// </summary>
        public static void AddImageLogo(Serilog.ILogger logger, IntPtr layer, bool flip, IntPtr tempBuffer, int width, int height, int stride, ref VFVideoEffectImageLogo logo)
        {
            if (logo?.Image == null)
            {
                logo?.Update();
            }

            if (layer == IntPtr.Zero || logo?.Image == null)
            {
                return;
            }

            try
            {
                using (var canvas = OpenLayer(layer, width, height))
                using (var g = Graphics.FromImage(canvas))
                {
                    var attributes = new ImageAttributes();
                    attributes.SetColorMatrix(new ColorMatrix { Matrix33 = logo.TransparencyLevel <= 0 ? 1f : logo.TransparencyLevel / 255f });
                    if (logo.UseColorKey)
                    {
                        attributes.SetColorKey(logo.ColorKey, logo.ColorKey);
                    }

                    var image = logo.Image;
                    var rect = logo.StretchMode == VisioForge.Types.VFVideoEffectStretchMode.Stretch && image.Width > width
                        ? new Rectangle((int)logo.Left, (int)logo.Top, width - (int)logo.Left, height - (int)logo.Top)
                        : new Rectangle((int)logo.Left, (int)logo.Top, image.Width, image.Height);
                    g.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
                    CopyLayer(canvas, layer, ImageLockMode.ReadOnly);
                }

                logo.NeedUpdate = false;
            }
            catch (Exception ex)
            {
                logger?.Error("Unable to draw image logo: " + ex.Message);
            }
        }

        /// <summary>
        /// Draws the text logo into the layer: its text, the date and time, the time stamp or the
        /// frame number, in its font and colours.
        /// </summary>
        public static void AddTextLogo(Serilog.ILogger logger, IntPtr layer, bool flip, IntPtr tempBuffer, int width, int height, ref VFVideoEffectTextLogo logo, TimeSpan timeStamp, long frameNumber)
        {
            if (layer == IntPtr.Zero || logo == null)
            {
                return;
            }

            string text;
            switch (logo.Mode)
            {
                case TextLogoMode.DateTime:
                    text = DateTime.Now.ToString(string.IsNullOrEmpty(logo.DateTimeMask) ? "G" : logo.DateTimeMask);
                    break;
                case TextLogoMode.Timestamp:
                    text = timeStamp.ToString(string.IsNullOrEmpty(logo.TimeStampMask) ? "c" : logo.TimeStampMask);
                    break;
                case TextLogoMode.FrameNumber:
                    text = frameNumber.ToString();
                    break;
                default:
                    text = logo.Text ?? string.Empty;
                    break;
            }

            try
            {
                using (var canvas = OpenLayer(layer, width, height))
                using (var g = Graphics.FromImage(canvas))
                using (var defaultFont = logo.Font == null ? new Font(FontFamily.GenericSansSerif, 12) : null)
                {
                    // The logo's own font stays the caller's: only the default one made here is disposed.
                    var font = logo.Font ?? defaultFont;
                    g.TextRenderingHint = logo.Antialiasing;
                    g.InterpolationMode = logo.DrawQuality;
                    int alpha = logo.TransparencyLevel <= 0 ? 255 : Math.Min(255, logo.TransparencyLevel);
                    var size = g.MeasureString(text, font);
                    var rect = new RectangleF(logo.Left, logo.Top, logo.RectWidth > 0 ? logo.RectWidth : size.Width, logo.RectHeight > 0 ? logo.RectHeight : size.Height);
                    if (!logo.BackgroundTransparent)
                    {
                        using (var back = new SolidBrush(Color.FromArgb(alpha, logo.BackgroundColor)))
                        {
                            g.FillRectangle(back, rect);
                        }
                    }

                    using (var brush = new SolidBrush(Color.FromArgb(alpha, logo.FontColor)))
                    {
                        g.DrawString(text, font, brush, rect, logo.StringFormat ?? StringFormat.GenericDefault);
                    }

                    CopyLayer(canvas, layer, ImageLockMode.ReadOnly);
                }

                logo.NeedUpdate = false;
            }
            catch (Exception ex)
            {
                logger?.Error("Unable to draw text logo: " + ex.Message);
            }
        }

        /// <summary>
        /// Notes a layer just allocated, so that the first drawing clears it.
        /// </summary>
        internal static void LayerAllocated(IntPtr layer)
        {
            lock (NewLayers)
            {
                NewLayers.Add(layer);
            }
        }

        /// <summary>
        /// Forgets a layer that was freed.
        /// </summary>
        internal static void LayerFreed(IntPtr layer)
        {
            lock (NewLayers)
            {
                NewLayers.Remove(layer);
            }
        }

        /// <summary>
        /// A bitmap to draw the layer on: the layer's pixels, or clear ones for a new layer; CopyLayer(ReadOnly) puts
        /// the drawing back (Mono's GDI+ doesn't draw into the memory of a bitmap made over it in this format).
        /// </summary>
        private static Bitmap OpenLayer(IntPtr layer, int width, int height)
        {
            var canvas = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            bool clear;
            lock (NewLayers)
            {
                clear = NewLayers.Remove(layer);
            }

            if (!clear)
            {
                CopyLayer(canvas, layer, ImageLockMode.WriteOnly);
            }

            return canvas;
        }

        /// <summary>
        /// Copies the layer into the bitmap (WriteOnly) or the bitmap into the layer (ReadOnly).
        /// </summary>
        private static void CopyLayer(Bitmap canvas, IntPtr layer, ImageLockMode mode)
        {
            var bits = canvas.LockBits(new Rectangle(0, 0, canvas.Width, canvas.Height), mode, PixelFormat.Format32bppArgb);
            int size = canvas.Width * 4 * canvas.Height;
            if (mode == ImageLockMode.WriteOnly)
            {
                ImageHelper.CopyMemory(bits.Scan0, layer, size);
            }
            else
            {
                ImageHelper.CopyMemory(layer, bits.Scan0, size);
            }

            canvas.UnlockBits(bits);
        }
    }
}
