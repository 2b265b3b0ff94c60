namespace VisioForge.Types
{
    /// <summary>
    /// Video Edit SDK - source stream type
    /// </summary>
    public enum VFVideoEditStreamType
    {
        /// <summary>
        /// Video
        /// </summary>
        Video,

        /// <summary>
        /// Audio
        /// </summary>
        Audio,

        /// <summary>
        /// Image
        /// </summary>
        Image,

        /// <summary>
        /// Blank with audio
        /// </summary>
        VideoBlank
    }
}
