namespace VisioForge.Types
{
    /// <summary>
    /// Keyframe mode
    /// </summary>
    public enum VP8KeyframeMode
    {
        /// <summary>
        /// Use driver defaults
        /// </summary>
        Default = -1,

        /// <summary>
        /// Don't use keyframes. Keyframe max distance = 0.
        /// </summary>
        Disabled = 0,

        /// <summary>
        /// Automatically set keyframes
        /// </summary>
        Auto = 1
    }
}
