namespace VisioForge.Types
{
    /// <summary>
    /// Video effects stretch mode
    /// </summary>
    public enum VFVideoEffectStretchMode
    {
        /// <summary>
        /// Stretch
        /// </summary>
        Stretch = 0,

        /// <summary>
        /// Letterbox
        /// </summary>
        Letterbox,

        /// <summary>
        /// Crop
        /// </summary>
        Crop,

        /// <summary>
        /// None - for image
        /// </summary>
        None,
    
        Proportional,

        // The capture code's names for members above
        StretchMode_Stretch = Stretch,
        Zoom = Crop,

        // The editor's names for members above
        mvesmResize = Stretch,
        lmFit = Letterbox
}
}
