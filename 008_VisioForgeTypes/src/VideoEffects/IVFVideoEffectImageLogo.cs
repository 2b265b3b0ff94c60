using System.Drawing;

namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video image logo effect interface
    /// </summary>
    public interface IVFVideoEffectImageLogo : IVFVideoEffect
    {
        /// <summary>
        /// Left position coordinate
        /// </summary>
        uint Left { get; set; }

        /// <summary>
        /// Top position coordinate
        /// </summary>
        uint Top { get; set; }

        /// <summary>
        /// Filename
        /// </summary>
        string Filename { get; set; }

        /// <summary>
        /// Update image (after set filename or changing memory)
        /// </summary>
        void Update();

        /// <summary>
        /// Image stretch mode
        /// </summary>
        VFVideoEffectStretchMode StretchMode { get; set; }

        /// <summary>
        /// Image transparency level (0-255)
        /// </summary>
        int TransparencyLevel { get; set; }

        /// <summary>
        /// Image transparency color
        /// </summary>
        Color ColorKey { get; set; }

        /// <summary>
        /// Image transparency color used
        /// </summary>
        bool UseColorKey { get; set; }

        /// <summary>
        /// Animation enabled
        /// </summary>
        bool AnimationEnabled { get; set; }

        /// <summary>
        /// Input bitmap to memory. 
        /// </summary>
        Bitmap MemoryBitmap { get; set; }

    }
}
