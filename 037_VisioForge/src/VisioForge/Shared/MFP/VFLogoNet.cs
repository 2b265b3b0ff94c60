using System;
using System.Drawing;

using VisioForge.Types;

namespace VisioForge.Shared.MFP
{
    /// <summary>
    /// A text logo the FFMPEG edit slave draws on frames between its start and stop times (ms; both 0: always),
    /// written from its uses; Bitmap holds the rendered text once drawn (RGB32 with alpha, BitmapWidth x BitmapHeight).
    /// </summary>
    public class VFTextLogoNet
    {
        public int StartTime;

        public int StopTime;

        public int X;

        public int Y;

        public string Text;

        public Font Font;

        public Color FontColor;

        public Color BGColor;

        public bool TransparentBg;

        public IntPtr Bitmap;

        public int BitmapWidth;

        public int BitmapHeight;
    }

    /// <summary>
    /// An image logo the FFMPEG edit slave draws on frames between its start and stop times (ms; both 0: always),
    /// written from its uses; Bitmap holds the loaded image once read (RGB32 with alpha, BitmapWidth x BitmapHeight).
    /// </summary>
    public class VFImageLogoNet
    {
        public int StartTime;

        public int StopTime;

        public uint X;

        public uint Y;

        public string Filename;

        public VFVideoEffectStretchMode StretchMode;

        public IntPtr Bitmap;

        public int BitmapWidth;

        public int BitmapHeight;
    }
}
