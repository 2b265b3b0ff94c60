namespace VisioForge.Types
{
    /// <summary>
    /// The numeric values select how the WMV profile is supplied, so keep them stable when adding
    /// members.
    /// </summary>
    public enum VFWMVMode
    {
        /// <summary>
        /// External WMV profile.
        /// </summary>
        ExternalProfile = 0,

        /// <summary>
        /// Internal WMV profile.
        /// </summary>
        InternalProfile = 1,

        /// <summary>
        /// Custom settings profile.
        /// </summary>
        CustomSettings = 2,

        /// <summary>
        /// Windows V8 System Profile.
        /// </summary>
        V8SystemProfile = 3,
    }

    /// <summary>
    /// Three VBR variants share one stream-mode field; only CBR is fixed-rate.
    /// </summary>
    public enum VFWMVStreamMode
    {
        /// <summary>
        /// Constant bitrate.
        /// </summary>
        CBR = 0,

        /// <summary>
        /// Variable bitrate - quality mode.
        /// </summary>
        VBRQuality = 1,

        /// <summary>
        /// Variable bit rate - bitrate mode.
        /// </summary>
        VBRBitrate = 2,

        /// <summary>
        /// Variable bitrate - peak bitrate mode.
        /// </summary>
        VBRPeakBitrate = 3,
    }

    public enum VFWMVTVSystem
    {
        PAL = 0,
        NTSC = 1,
        Other = 2
    }
}
