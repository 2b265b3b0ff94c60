namespace VisioForge.Types
{
    /// <summary>
    /// Aspect ratio for video editing
    /// </summary>
    public enum VFVideoEditAspectRatio
    {
        /// <summary>
        /// Same as input
        /// </summary>
        Same,

        /// <summary>
        /// 4:3
        /// </summary>
        AR4To3,

        /// <summary>
        /// 16:9
        /// </summary>
        AR16To9
    }
}
