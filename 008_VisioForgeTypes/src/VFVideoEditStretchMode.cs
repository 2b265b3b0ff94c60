namespace VisioForge.Types
{
    /// <summary>
    /// Video SDK Stretch mode
    /// </summary>
    public enum VFVideoEditStretchMode
    {
        /// <summary>
        /// Stretch, fill output rectangle
        /// </summary>
        Stretch,

        /// <summary>
        /// Letterbox input. Keep aspect ratio
        /// </summary>
        Letterbox,

        /// <summary>
        /// Crop input to aspect ratio. Keep aspect ratio
        /// </summary>
        Crop,

        // The editor's name for Stretch
        Resize = Stretch
    }
}
