using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video image logo effect: the picture of a file (or a bitmap in memory) drawn over the video.
    /// </summary>
    public class VFVideoEffectImageLogo : IVFVideoEffectImageLogo, IDisposable
    {
        /// <summary>
        /// Creates the effect at the given position; the picture is read by <see cref="Update"/>.
        /// </summary>
        public VFVideoEffectImageLogo(bool enabled, string name, uint left, uint top)
        {
            Enabled = enabled;
            Name = name;
            Stream = VFVideoStreamType.Video; // the frames the capture core applies its effects to
            Left = left;
            Top = top;
        }

        public long StartTime { get; set; }

        public long StopTime { get; set; }

        public string Name { get; set; }

        public bool Enabled { get; set; }

        public VFVideoStreamType Stream { get; set; }

        public uint Left { get; set; }

        public uint Top { get; set; }

        public string Filename { get; set; }

        public VFVideoEffectStretchMode StretchMode { get; set; }

        public int TransparencyLevel { get; set; }

        public Color ColorKey { get; set; }

        public bool UseColorKey { get; set; }

        public bool AnimationEnabled { get; set; }

        public Bitmap MemoryBitmap { get; set; }

        /// <summary>
        /// The picture read by the last <see cref="Update"/>: the memory bitmap when one is set, else the file.
        /// </summary>
        public Image Image { get; private set; }

        /// <summary>
        /// Set by <see cref="Update"/>; the renderer that draws the logo into its cached layer clears it.
        /// </summary>
        public bool NeedUpdate { get; set; }

        /// <summary>
        /// An animated picture (more than one frame in time, as a GIF can have) with animation on: it is
        /// drawn frame by frame, not from a cached layer.
        /// </summary>
        public bool Animated => AnimationEnabled && Image != null
            && Array.IndexOf(Image.FrameDimensionsList, FrameDimension.Time.Guid) >= 0
            && Image.GetFrameCount(FrameDimension.Time) > 1;

        public VFVideoEffectType GetEffectType()
        {
            return VFVideoEffectType.ImageLogo;
        }

        public void Update()
        {
            if (Image != null && Image != MemoryBitmap)
            {
                Image.Dispose();
            }

            Image = MemoryBitmap ?? (string.IsNullOrEmpty(Filename) ? null : Image.FromFile(Filename));
            NeedUpdate = true;
        }

        public void Dispose()
        {
            if (Image != null && Image != MemoryBitmap)
            {
                Image.Dispose();
            }

            Image = null;
        }
    }
}
