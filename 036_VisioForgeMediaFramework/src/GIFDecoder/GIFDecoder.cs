/*
 * Splits a GIF image into per-frame bitmaps with display timing and, optionally, unmanaged 32-bit
 * ARGB copies of the pixels. The decoder's constructor reads the image size. For an animated image
 * it walks each time frame, building a GIFFrame from a bitmap copy, its delay and its start offset
 * in milliseconds, then records total length and loop settings. Each GIFFrame allocates a
 * CoTaskMem buffer sized by the RGB32 stride times height and fills it through ImageHelper.
 * ResizeFrames rebuilds those buffers at a new size. Clear frees the buffers and disposes the
 * bitmaps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using VisioForge.Shared.MFP;
using VisioForge.Types;

namespace VisioForge.MediaFramework.GIFDecoder
{
    public class GIFDecoder
    {
        private int width;
        private int height;
        private bool animated;
        private bool loop;
        private int loopCount;
        private List<GIFFrame> frames;
        private double animationLength;
        private bool loadedToRGB32;

        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        public bool IsAnimated
        {
            get { return animated; }
            set { animated = value; }
        }

        public bool IsLooped
        {
            get { return loop; }
            set { loop = value; }
        }

        public int LoopCount
        {
            get { return loopCount; }
            set { loopCount = value; }
        }

        public List<GIFFrame> Frames
        {
            get { return frames; }
            set { frames = value; }
        }

        public double AnimationLength
        {
            get { return animationLength; }
            set { animationLength = value; }
        }

        public bool LoadedToRGB32
        {
            get { return loadedToRGB32; }
            set { loadedToRGB32 = value; }
        }

        public GIFDecoder(Image image)
        {
            LoadGIF(image);
        }

        /// <summary>
        /// Releases what each frame owns: it frees the CoTaskMem buffer when one was allocated and
        /// disposes the bitmap, then empties the list. It does nothing for a still image, whose
        /// Frames stays null.
        /// </summary>
        public void Clear()
        {
            if (frames == null)
            {
                return;
            }

            foreach (var frame in frames)
            {
                if (frame.RGB32 != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(frame.RGB32);
                }

                frame.Image.Dispose();
            }

            frames.Clear();
        }

        private void LoadGIF(Image image)
        {
            int framesCount;

            Height = image.Height;
            Width = image.Width;

            // Set before the frames are built because each GIFFrame takes this flag to decide
            // whether to allocate and fill its RGB32 buffer, so every decoded frame gets one.
            LoadedToRGB32 = true;

            animated = ImageAnimator.CanAnimate(image);

            // A still image leaves Frames null.
            if (animated)
            {
                framesCount = image.GetFrameCount(FrameDimension.Time);

                int lastFrame = framesCount - 1;

                List<GIFFrame> tmpFrames = new List<GIFFrame>();

                byte[] delayBytes = image.GetPropertyItem(0x5100).Value;

                TimeSpan currentDelay;

                double anLength = 0;

                int currentPos = 0;

                for (int frame = 0; frame < framesCount; frame++)
                {
                    // Each delay is a four-byte value multiplied by 10 to get milliseconds, so a
                    // stored 5 becomes 50 ms. The offset wraps modulo the array length: with a
                    // single four-byte entry, frame 3 reads offset 12 % 4 = 0 and reuses the first
                    // delay.
                    currentDelay = TimeSpan.FromMilliseconds(BitConverter.ToInt32(delayBytes, (4 * frame) % delayBytes.Length) * 10);

                    // The frame must be selected first because the Bitmap copy below takes the
                    // pixels of the image's active frame.
                    image.SelectActiveFrame(FrameDimension.Time, frame);

                    tmpFrames.Add(new GIFFrame(new System.Drawing.Bitmap(image), currentDelay, currentPos, this.LoadedToRGB32));

                    // Position is the frame's start in milliseconds: delays of 100 and 50 give
                    // positions 0 and 100, and an AnimationLength of 150.
                    currentPos += (int)currentDelay.TotalMilliseconds;

                    // After the last frame the source image is set back to frame 0, so the
                    // caller's image is not left on the last frame.
                    if (frame == lastFrame)
                    {
                        image.SelectActiveFrame(FrameDimension.Time, 0);
                    }

                    anLength += currentDelay.TotalMilliseconds;
                }

                Frames = tmpFrames;

                this.AnimationLength = anLength;

                // A loop count of 0 means repeat forever, so any value other than 1 counts as
                // looped.
                // Without a loop-count extension the animation plays once.
                this.LoopCount = Array.IndexOf(image.PropertyIdList, 0x5101) >= 0 ? BitConverter.ToInt16(image.GetPropertyItem(0x5101).Value, 0) : 1;
                this.IsLooped = this.LoopCount != 1;
            }
        }

        /// <summary>
        /// Passes the target size and mode to every frame; a still image has no frames and is left
        /// unchanged.
        /// </summary>
        public void ResizeFrames(int width, int height, VFVideoEffectStretchMode mode)
        {
            if (Frames == null)
            {
                return;
            }

            for (int k=0; k < Frames.Count; k++)
            {
                Frames[k].Resize(width, height, mode);
            }
        }
    }

    public class GIFFrame
    {
        private Bitmap image;
        private TimeSpan length;
        private int position;

        private int x;
        private int y;
        private int width;
        private int height;

        private IntPtr rgb32;

        public Bitmap Image
        {
            get { return image; }
            private set { image = value; }
        }

        public TimeSpan Length
        {
            get { return length; }
            set { length = value; }
        }

        public int Position
        {
            get { return position; }
            set { position = value; }
        }

        public int X
        {
            get { return x; }
            set { x = value; }
        }

        public int Y
        {
            get { return y; }
            set { y = value; }
        }

        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        public IntPtr RGB32
        {
            get { return rgb32; }
            private set { rgb32 = value; }
        }
        
        /// <summary>
        /// When decodeToRGB32 is set, the frame owns a CoTaskMem buffer of stride times height
        /// bytes holding the bitmap as 32bpp ARGB; it must be released with FreeCoTaskMem, as
        /// GIFDecoder.Clear does.
        /// </summary>
        public GIFFrame(Bitmap image, TimeSpan delay, int position, bool decodeToRGB32)
        {
            Image = image;

            Length = delay;

            Width = image.Width;
            Height = image.Height;

            Position = position;

            if (decodeToRGB32)
            {
                int size = ImageHelper.GetStrideRGB32(Width) * Height;
                RGB32 = Marshal.AllocCoTaskMem(size);

                ImageHelper.BitmapToIntPtr(image, RGB32, Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            }
        }

        public void Resize(int newWidth, int newHeight, VFVideoEffectStretchMode mode)
        {
            Bitmap newImage;

            // The old buffer is freed before a new one is allocated at the new size, and the
            // pointer is zeroed in between.
            if (RGB32 != IntPtr.Zero && mode == VFVideoEffectStretchMode.Proportional)
            {
                Marshal.FreeCoTaskMem(RGB32);
                RGB32 = IntPtr.Zero;
            }

            // Only proportional mode builds a new buffer. Any other mode keeps RGB32 as it is.
            if (mode == VFVideoEffectStretchMode.Proportional)
            {
                // Image, Width and Height keep their original values; only the RGB32 buffer takes
                // the new size, filled from this scaled temporary bitmap, which is disposed
                // afterwards.
                newImage = new Bitmap(newWidth, newHeight, PixelFormat.Format32bppArgb);

                using (var graphics = Graphics.FromImage(newImage))
                {
                    graphics.DrawImage(this.Image, 0, 0, newWidth, newHeight);
                }

                RGB32 = Marshal.AllocCoTaskMem(ImageHelper.GetStrideRGB32(newWidth) * newHeight);

                ImageHelper.BitmapToIntPtr(newImage, RGB32, newWidth, newHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                newImage.Dispose();
            }
        }
    }
}
