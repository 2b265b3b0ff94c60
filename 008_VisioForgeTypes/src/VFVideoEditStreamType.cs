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
        VideoBlank,

        // The editor's names for members above: a colour clip is the blank one; the older code marks
        // a blank clip StrmVideo | StrmAudio, which gives VideoBlank
        Images = Image,
        Color = VideoBlank,
        ltFile = Audio,
        StrmAudio = Audio,
        StrmVideo = Image
    }
}
