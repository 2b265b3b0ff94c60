namespace VisioForge.Shared.MFT
{
    /// <summary>
    /// Message level
    /// </summary>
    public enum LOG_LEVEL
    {
        /// <summary>
        /// Debug level
        /// </summary>
        LL_DEBUG = 0,

        /// <summary>
        /// Error level
        /// </summary>
        LL_ERROR
    }
}
