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
        VBRPeakBitrate = 3,

        /// <summary>
        /// Names of the VBR modes that the WMV profile tools use.
        /// </summary>
        Quality = VBRQuality,

        Unconstrained = VBRBitrate,

        PeakBitrate = VBRPeakBitrate
    }
}
