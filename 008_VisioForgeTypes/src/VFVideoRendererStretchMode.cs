namespace VisioForge.Types
{
    /// <summary>
    /// Video output stretch mode
    /// </summary>
    public enum VFVideoRendererStretchMode
    {
        /// <summary>
        /// Stretch image and keep aspect ratio - as video is
        /// Not for WPF mode
        /// </summary>
        Letterbox = 0,

        /// <summary>
        /// Stretch image without keeping aspect ratio.
        /// Not for WPF mode
        /// </summary>
        Stretch,

        /// <summary>
        /// Stretch image and keep aspect ratio and crop to output
        /// Not for WPF mode
        /// </summary>
        LetterboxToFill,
    
        Fit,

        KeepAspectRatio,
}
}
