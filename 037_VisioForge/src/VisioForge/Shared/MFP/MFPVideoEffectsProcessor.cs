namespace VisioForge.Shared.MFP
{
    using System;
    using System.Runtime.InteropServices;

    using VisioForge.Types;
    using VisioForge.Types.VideoEffects;

    /// <summary>
    /// Applies the CPU video effects to RGB24 frames (bottom-up rows, padded to 4 bytes): colour and
    /// tone effects, flips and mirrors, mosaic, and image and text logos, and keeps the RGB32 layers
    /// in which merged logos are rendered once. An effect with a ValueStop moves from Value to it
    /// between its start and stop times (milliseconds; both 0: always).
    /// </summary>
    public partial class MFPVideoEffectsProcessor : IDisposable
    {
        private readonly Serilog.ILogger logger;

        private IntPtr renderedImageLogos;

        private IntPtr renderedTextLogos;

        private IntPtr logoLayer;

        private int logoLayerSize;

        public MFPVideoEffectsProcessor()
        {
        }

        public MFPVideoEffectsProcessor(Serilog.ILogger logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// RGB32 layer with the merged image logos (the caller allocates and frees it).
        /// </summary>
        public IntPtr RenderedImageLogos
        {
            get => this.renderedImageLogos;
            set => SwapLayer(ref this.renderedImageLogos, value);
        }

        /// <summary>
        /// RGB32 layer with the merged text logos (the caller allocates and frees it).
        /// </summary>
        public IntPtr RenderedTextLogos
        {
            get => this.renderedTextLogos;
            set => SwapLayer(ref this.renderedTextLogos, value);
        }

        public IntPtr ImageMergeTempBuffer { get; set; }

        public IntPtr TextMergeTempBuffer { get; set; }

        public void Process(IntPtr buffer, int width, int height, int stride, IVFVideoEffect effect, TimeSpan timestamp, long frameNumber)
        {
            this.ProcessEffect(buffer, width, height, stride, effect, timestamp, frameNumber);
        }

        /// <summary>
        /// Applies one effect to the frame in place.
        /// </summary>
        public void ProcessEffect(IntPtr buffer, int width, int height, int stride, IVFVideoEffect effect, TimeSpan timestamp, long frameNumber)
        {
            if (buffer == IntPtr.Zero || effect == null || width <= 0 || height <= 0)
            {
                return;
            }

            if (stride <= 0)
            {
                stride = ImageHelper.GetStrideRGB24(width);
            }

            var type = effect.GetEffectType();
            if (type == VFVideoEffectType.ImageLogo || type == VFVideoEffectType.TextLogo)
            {
                this.DrawLogo(buffer, width, height, effect, timestamp, frameNumber);
                return;
            }

            var data = new byte[stride * height];
            Marshal.Copy(buffer, data, 0, data.Length);
            if (Apply(data, width, height, stride, type, effect, timestamp))
            {
                Marshal.Copy(data, 0, buffer, data.Length);
            }
        }

        public void Dispose()
        {
            if (this.logoLayer != IntPtr.Zero)
            {
                MFP.LayerFreed(this.logoLayer);
                Marshal.FreeCoTaskMem(this.logoLayer);
                this.logoLayer = IntPtr.Zero;
            }

            GC.SuppressFinalize(this);
        }

        private static void SwapLayer(ref IntPtr field, IntPtr value)
        {
            if (field != IntPtr.Zero && field != value)
            {
                MFP.LayerFreed(field);
            }

            if (value != IntPtr.Zero && field != value)
            {
                MFP.LayerAllocated(value);
            }

            field = value;
        }

        /// <summary>
        /// The effect's value at this time: Value, moving to ValueStop over the effect's time span.
        /// </summary>
        private static int ValueAt(IVFVideoEffect effect, int value, int valueStop, TimeSpan timestamp)
        {
            if (valueStop == value || effect.StopTime <= effect.StartTime)
            {
                return value;
            }

            double progress = (timestamp.TotalMilliseconds - effect.StartTime) / (effect.StopTime - effect.StartTime);
            progress = Math.Max(0, Math.Min(1, progress));
            return (int)(value + ((valueStop - value) * progress));
        }

        private static byte Clip(int value) => (byte)(value < 0 ? 0 : value > 255 ? 255 : value);

        private static bool Apply(byte[] d, int width, int height, int stride, VFVideoEffectType type, IVFVideoEffect effect, TimeSpan timestamp)
        {
            switch (type)
            {
                case VFVideoEffectType.Lightness when effect is IVFVideoEffectLightness e:
                    return PerChannel(d, width, height, stride, v => Clip(v + ValueAt(effect, e.Value, e.ValueStop, timestamp)));
                case VFVideoEffectType.Darkness when effect is IVFVideoEffectDarkness e:
                    return PerChannel(d, width, height, stride, v => Clip(v - ValueAt(effect, e.Value, e.ValueStop, timestamp)));
                case VFVideoEffectType.Contrast when effect is IVFVideoEffectContrast e:
                    // Value 0 keeps the frame; 255 doubles the distance from mid-grey.
                    int contrast = ValueAt(effect, e.Value, e.ValueStop, timestamp);
                    return PerChannel(d, width, height, stride, v => Clip(128 + (((v - 128) * (255 + contrast)) / 255)));
                case VFVideoEffectType.Invert:
                    return PerChannel(d, width, height, stride, v => (byte)(255 - v));
                case VFVideoEffectType.Posterize when effect is IVFVideoEffectPosterize e:
                    int step = Math.Max(1, 256 / Math.Max(2, ValueAt(effect, e.Value, e.ValueStop, timestamp)));
                    return PerChannel(d, width, height, stride, v => (byte)((v / step) * step));
                case VFVideoEffectType.Solorize when effect is IVFVideoEffectSolorize e:
                    int threshold = ValueAt(effect, e.Value, e.ValueStop, timestamp);
                    return PerChannel(d, width, height, stride, v => v > threshold ? (byte)(255 - v) : (byte)v);
                case VFVideoEffectType.Greyscale:
                case VFVideoEffectType.Saturation:
                    // Saturation 0 gives grey, 255 keeps the colours.
                    int saturation = effect is IVFVideoEffectSaturation s ? ValueAt(effect, s.Value, s.ValueStop, timestamp) : 0;
                    return PerPixel(d, width, height, stride, (p, i) =>
                    {
                        int grey = ((p[i + 2] * 299) + (p[i + 1] * 587) + (p[i] * 114)) / 1000;
                        for (int c = 0; c < 3; c++)
                        {
                            p[i + c] = Clip(grey + (((p[i + c] - grey) * saturation) / 255));
                        }
                    });
                case VFVideoEffectType.Red:
                case VFVideoEffectType.Green:
                case VFVideoEffectType.Blue:
                    int keep = type == VFVideoEffectType.Red ? 2 : type == VFVideoEffectType.Green ? 1 : 0;
                    return PerPixel(d, width, height, stride, (p, i) =>
                    {
                        for (int c = 0; c < 3; c++)
                        {
                            if (c != keep)
                            {
                                p[i + c] = 0;
                            }
                        }
                    });
                case VFVideoEffectType.FilterRed when effect is IVFVideoEffectFilterRed e:
                    return Band(d, width, height, stride, 2, e.Minimum, e.Maximum);
                case VFVideoEffectType.FilterGreen when effect is IVFVideoEffectFilterGreen e:
                    return Band(d, width, height, stride, 1, e.Minimum, e.Maximum);
                case VFVideoEffectType.FilterBlue when effect is IVFVideoEffectFilterBlue e:
                    return Band(d, width, height, stride, 0, e.Minimum, e.Maximum);
                case VFVideoEffectType.FlipDown:
                case VFVideoEffectType.MirrorDown:
                    return Rows(d, width, height, stride, type == VFVideoEffectType.MirrorDown);
                case VFVideoEffectType.FlipRight:
                case VFVideoEffectType.MirrorRight:
                    return Columns(d, width, height, stride, type == VFVideoEffectType.MirrorRight);
                case VFVideoEffectType.Mosaic when effect is IVFVideoEffectMosaic e:
                    return Mosaic(d, width, height, stride, Math.Max(1, ValueAt(effect, e.Value, e.ValueStop, timestamp)));
                default:
                    return false;
            }
        }

        private static bool PerChannel(byte[] d, int width, int height, int stride, Func<int, byte> map)
        {
            var table = new byte[256];
            for (int v = 0; v < 256; v++)
            {
                table[v] = map(v);
            }

            for (int y = 0; y < height; y++)
            {
                for (int i = y * stride, end = i + (width * 3); i < end; i++)
                {
                    d[i] = table[d[i]];
                }
            }

            return true;
        }

        private static bool PerPixel(byte[] d, int width, int height, int stride, Action<byte[], int> pixel)
        {
            for (int y = 0; y < height; y++)
            {
                for (int x = 0, i = y * stride; x < width; x++, i += 3)
                {
                    pixel(d, i);
                }
            }

            return true;
        }

        /// <summary>
        /// Keeps the channel's values inside [min, max] (BGR offset).
        /// </summary>
        private static bool Band(byte[] d, int width, int height, int stride, int channel, byte min, byte max)
        {
            return PerPixel(d, width, height, stride, (p, i) => p[i + channel] = p[i + channel] < min ? min : p[i + channel] > max ? max : p[i + channel]);
        }

        /// <summary>
        /// Flips the frame upside down, or with mirror puts the lower half's mirror image in the
        /// upper half.
        /// </summary>
        private static bool Rows(byte[] d, int width, int height, int stride, bool mirror)
        {
            var row = new byte[stride];
            for (int y = 0; y < height / 2; y++)
            {
                int a = y * stride, b = (height - 1 - y) * stride;
                if (mirror)
                {
                    Buffer.BlockCopy(d, a, d, b, stride);
                    continue;
                }

                Buffer.BlockCopy(d, a, row, 0, stride);
                Buffer.BlockCopy(d, b, d, a, stride);
                Buffer.BlockCopy(row, 0, d, b, stride);
            }

            return true;
        }

        /// <summary>
        /// Flips the frame left to right, or with mirror puts the left half's mirror image in the
        /// right half.
        /// </summary>
        private static bool Columns(byte[] d, int width, int height, int stride, bool mirror)
        {
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width / 2; x++)
                {
                    int a = (y * stride) + (x * 3), b = (y * stride) + ((width - 1 - x) * 3);
                    for (int c = 0; c < 3; c++)
                    {
                        byte t = d[a + c];
                        if (!mirror)
                        {
                            d[a + c] = d[b + c];
                        }

                        d[b + c] = t;
                    }
                }
            }

            return true;
        }

        private static bool Mosaic(byte[] d, int width, int height, int stride, int block)
        {
            for (int by = 0; by < height; by += block)
            {
                for (int bx = 0; bx < width; bx += block)
                {
                    int i0 = (by * stride) + (bx * 3);
                    for (int y = by; y < Math.Min(height, by + block); y++)
                    {
                        for (int x = bx; x < Math.Min(width, bx + block); x++)
                        {
                            Buffer.BlockCopy(d, i0, d, (y * stride) + (x * 3), 3);
                        }
                    }
                }
            }

            return true;
        }

        private void DrawLogo(IntPtr buffer, int width, int height, IVFVideoEffect effect, TimeSpan timestamp, long frameNumber)
        {
            int size = ImageHelper.GetStrideRGB32(width) * height;
            if (this.logoLayerSize != size)
            {
                this.Dispose();
                this.logoLayer = Marshal.AllocCoTaskMem(size);
                this.logoLayerSize = size;
            }

            // Each logo is drawn on a cleared layer, then blended over the frame.
            MFP.LayerAllocated(this.logoLayer);
            if (effect is VFVideoEffectImageLogo image)
            {
                MFP.AddImageLogo(this.logger, this.logoLayer, true, IntPtr.Zero, width, height, ImageHelper.GetStrideRGB24(width), ref image);
            }
            else if (effect is VFVideoEffectTextLogo text)
            {
                MFP.AddTextLogo(this.logger, this.logoLayer, true, IntPtr.Zero, width, height, ref text, timestamp, frameNumber);
            }

            MFP.Draw_RGB32OnRGB24(this.logoLayer, width, height, buffer, width, height, 0, 0, true);
        }
    }
}
