namespace VisioForge.Shared.MFP
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;

    using VisioForge.Types;

    /// <summary>
    /// Chroma key on RGB24 frames: pixels whose key colour stands out from the other two channels
    /// by more than <see cref="ContrastLow"/> become the background image (or black without one); from
    /// <see cref="ContrastHigh"/> on they are replaced fully, in between blended.
    /// </summary>
    public partial class MFPChromaKey : IDisposable
    {
        private Bitmap background;

        private byte[] backgroundData;

        private string imageFilename;

        public VFChromaColor Color { get; set; } = VFChromaColor.Green;

        public int ContrastLow { get; set; } = 30;

        public int ContrastHigh { get; set; } = 60;

        /// <summary>
        /// Background image shown where the key colour is.
        /// </summary>
        public string ImageFilename
        {
            get => this.imageFilename;
            set
            {
                this.imageFilename = value;
                this.background?.Dispose();
                this.background = null;
                this.backgroundData = null;
            }
        }

        /// <summary>
        /// Keys the RGB24 frame (bottom-up rows, padded to 4 bytes) in place.
        /// </summary>
        public void ApplyInPlace(IntPtr frame, int width, int height)
        {
            if (frame == IntPtr.Zero || width <= 0 || height <= 0)
            {
                return;
            }

            int stride = ImageHelper.GetStrideRGB24(width);
            var data = new byte[stride * height];
            Marshal.Copy(frame, data, 0, data.Length);
            byte[] back = this.GetBackground(width, height, stride);
            int key = this.Color == VFChromaColor.Red ? 2 : this.Color == VFChromaColor.Green ? 1 : 0;
            int range = Math.Max(1, this.ContrastHigh - this.ContrastLow);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0, i = y * stride; x < width; x++, i += 3)
                {
                    // BGR order: the key channel against the stronger of the other two.
                    int other = Math.Max(data[i + ((key + 1) % 3)], data[i + ((key + 2) % 3)]);
                    int contrast = data[i + key] - other;
                    if (contrast <= this.ContrastLow)
                    {
                        continue;
                    }

                    int weight = contrast >= this.ContrastHigh ? 256 : ((contrast - this.ContrastLow) * 256) / range;
                    for (int c = 0; c < 3; c++)
                    {
                        int b = back == null ? 0 : back[i + c];
                        data[i + c] = (byte)(((data[i + c] * (256 - weight)) + (b * weight)) >> 8);
                    }
                }
            }

            Marshal.Copy(data, 0, frame, data.Length);
        }

        public void Dispose()
        {
            this.background?.Dispose();
            this.background = null;
            this.backgroundData = null;
        }

        private byte[] GetBackground(int width, int height, int stride)
        {
            if (string.IsNullOrEmpty(this.imageFilename) || !System.IO.File.Exists(this.imageFilename))
            {
                return null;
            }

            if (this.background == null || this.background.Width != width || this.background.Height != height)
            {
                this.background?.Dispose();
                using (var image = Image.FromFile(this.imageFilename))
                {
                    this.background = new Bitmap(image, width, height);
                }

                // The frame's rows run bottom-up.
                this.background.RotateFlip(RotateFlipType.RotateNoneFlipY);
                var bits = this.background.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                this.backgroundData = new byte[stride * height];
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(bits.Scan0 + (y * bits.Stride), this.backgroundData, y * stride, width * 3);
                }

                this.background.UnlockBits(bits);
            }

            return this.backgroundData;
        }
    }
}
