namespace VisioForge.Types
{
    /// <summary>
    /// Video edit output format
    /// </summary>
    public enum VFVideoEditOutputFormat
    {
        /// <summary>
        /// Implicit values run from AVI = 0 to AnimatedGIF = 18 and differ from
        /// VFVideoCaptureOutputFormat numbering.
        /// </summary>
        AVI,
        WMV,
        DV,
        MKV,
        PCM_ACM,
        WMA,
        LAME,
        Custom,
        OggVorbis,
        FFMPEG_DLL,
        FFMPEG_EXE,
        WebM,
        MP4_CUDA,
        MP4,
        Encrypted,
        FLAC,
        Speex,
        M4A,
        AnimatedGIF,
    }
}
