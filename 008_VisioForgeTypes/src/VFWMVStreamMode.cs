namespace VisioForge.Types
{
    /// <summary>
    /// WMV encoding mode stream modes
    /// </summary>
    public enum VFWMVStreamMode
    {
        /// <summary>
        /// Constant bit rate
        /// </summary>
        CBR = 0,

        /// <summary>
        /// VBR Quality
        /// </summary>
        VBRQuality = 1,

        /// <summary>
        /// Average bitrate
        /// </summary>
        VBRBitrate = 2,

        /// <summary>
        /// Peak bitrate and quality (Default)
        /// </summary>
        VBRPeakBitrate = 3
    }
}
