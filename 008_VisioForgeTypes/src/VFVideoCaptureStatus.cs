namespace VisioForge.Types
{
    /// <summary>
    /// Video Capture Control Status
    /// </summary>
    public enum VFVideoCaptureStatus
    {
        /// <summary>
        /// Capture is Work
        /// </summary>
        Work,

        /// <summary>
        /// Capture is Free
        /// </summary>
        Free
    }
}
