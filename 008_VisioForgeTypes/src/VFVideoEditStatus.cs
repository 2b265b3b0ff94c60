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
        Free,

        // The editor's names for the two states
        Running = Work,
        Starting = Work,
        Edited = Work,
        Idle = Free,
        None = Free,
        Stopped = Free,
        StopCalled = Free
    }
}
