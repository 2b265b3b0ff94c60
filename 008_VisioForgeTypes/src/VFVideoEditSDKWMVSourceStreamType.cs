namespace VisioForge.Types
{
    /// <summary>
    /// Source stream type for WMV audio/video sources
    /// </summary>
    public enum VFVideoEditSDKWMVSourceStreamType
    {
        /// <summary>
        /// Video
        /// </summary>
        Video = 0,

        /// <summary>
        /// Audio
        /// </summary>
        Audio
    }
}
