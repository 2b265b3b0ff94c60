using System;

namespace VisioForge.Shared.MFT
{
    /// <summary>
    /// RAW_VIDEO_FRAME
    /// </summary>
    public struct RAWVideoFrame
    {
        /// <summary>
        /// Frame data
        /// </summary>
        public IntPtr Data;

        /// <summary>
        /// Frame data size
        /// </summary>
        public int DataSize;

        /// <summary>
        /// Video frame info
        /// </summary>
        public VFMFBaseVideoInfo Info;

        /// <summary>
        /// Frame timestamp (usec)
        /// </summary>
        public long Timestamp;

        /// <summary>
        /// Frame duration (usec)
        /// </summary>
        public long Duration;
    }
}
