namespace VisioForge.Types
{
    /// <summary>
    /// yields the different adjustments made to the video-feed in this RendererSetting
    /// </summary>
    public enum VFVideoRendererAdjustment
    {
        /// <summary>
        /// Allow brightness changing
        /// </summary>
        Brightness = 1,

        /// <summary>
        /// Allow contrast changing
        /// </summary>
        Contrast = 2,

        /// <summary>
        /// Allow hue changing
        /// </summary>
        Hue = 4,

        /// <summary>
        /// Allow saturation change
        /// </summary>
        Saturation = 8
    }
}
