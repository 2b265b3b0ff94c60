using System;

namespace VisioForge.Types.OutputFormat
{
    /// <summary>
    /// V10 options
    /// </summary>
    [Flags]
    public enum MP4V10Flags
    {
        /// <summary>
        /// Time override
        /// </summary>
        TimeOverride = 1,
        
        /// <summary>
        /// Time adjust
        /// </summary>
        TimeAdjust = 2
    }
}
