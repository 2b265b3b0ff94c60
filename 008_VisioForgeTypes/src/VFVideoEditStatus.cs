namespace VisioForge.Types
{
    /// <summary>
    /// Video edit sdk status
    /// </summary>
    public enum VFVideoEditStatus
    {
        /// <summary>
        /// SDK is work
        /// </summary>
        Work,

        /// <summary>
        /// SDK is free
        /// </summary>
        Free
    }
}
