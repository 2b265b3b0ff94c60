namespace VisioForge.Types
{
    /// <summary>
    /// Endpoint usage settings
    /// </summary>
    public enum VP8EndUsageMode
    {
        /// <summary>
        /// Use driver defaults
        /// </summary>
        Default = -1,

        /// <summary>
        /// Use VBR mode, constant quality, variable bit rate
        /// </summary>
        VBR = 0,

        /// <summary>
        /// Use CBR mode, Constant bit rate
        /// </summary>
        CBR = 1
    }
}
