using System.Runtime.InteropServices;

namespace VisioForge.MediaFramework.FFMPEGSource
{
    /// <summary>
    /// Video income information
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FFVIDEOINFO
    {
        /// <summary>
        /// Width
        /// </summary>
        public int width;

        /// <summary>
        /// Height
        /// </summary>
        public int height;

        /// <summary>
        /// FPS
        /// </summary>
        public float frameRate;

        /// <summary>
        /// in seconds
        /// </summary>
        public long duration;
    }

    /// <summary>
    /// Video file information
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FFFILEINFO
    {
        /// <summary>
        /// Video streams count
        /// </summary>
        public int videoStreamsCount;

        /// <summary>
        /// Audio streams count
        /// </summary>
        public int audioStreamsCount;

        /// <summary>
        /// Array: video streams
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.Struct, SizeConst = 10)]
        public FFVIDEOINFO[] videoStreams;

        /// <summary>
        /// Array: audio streams
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.Struct, SizeConst = 10)]
        public FFAUDIOINFO[] audioStreams;

        /// <summary>
        /// in seconds
        /// </summary>
        public long duration;
    }

    /// <summary>
    /// Audio file information
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FFAUDIOINFO
    {
        /// <summary>
        /// Sequential layout puts sampleRate at 0, channels at 4 and bps at 8, then 4 padding bytes
        /// so duration sits at 16, making 24 bytes. FFVIDEOINFO is also 24, so FFFILEINFO totals 8
        /// + 240 + 240 + 8 = 496 bytes, and stream counts above 10 have no room in its arrays.
        /// </summary>
        public int sampleRate;
        
        /// <summary>
        /// Channels count
        /// </summary>
        public int channels;

        /// <summary>
        /// Pr Sec
        /// </summary>
        public int bps;
        
        /// <summary>
        /// in seconds
        /// </summary>
        public long duration;
    }
}
