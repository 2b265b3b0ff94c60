namespace VisioForge.Types
{
    /// <summary>
    /// 0 is AAC, so a zeroed setting selects AAC.
    /// </summary>
    public enum VFMP4AudioEncoder
    {
        /// <summary>
        /// AAC (Advanced Audio Codec).
        /// </summary>
        AAC = 0,

        /// <summary>
        /// MP3 (via LAME ACM)
        /// </summary>
        MP3_LAME = 1,

        // The editor's name
        LAME = MP3_LAME
    }
}
