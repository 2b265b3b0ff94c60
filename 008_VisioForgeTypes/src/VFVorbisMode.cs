namespace VisioForge.Types
{
    /// <summary>
    /// Mode for Vorbis encoding
    /// </summary>
    public enum VFVorbisMode
    {
        /// <summary>
        /// Quality mode
        /// </summary>
        Quality = 0,

        /// <summary>
        /// Bitrate mode - using average bitrate
        /// </summary>
        Bitrate = 1
    }
}
