namespace VisioForge.Types
{
    /// <summary>
    /// Video capture output format
    /// </summary>
    public enum VFVideoCaptureOutputFormat
    {
        /// <summary>
        /// AVI
        /// </summary>
        AVI,

        /// <summary>
        /// WMV
        /// </summary>
        WMV,

        /// <summary>
        /// DV
        /// </summary>
        DV,

        /// <summary>
        /// MKV
        /// </summary>
        MKV,

        /// <summary>
        /// PCM/ACM
        /// </summary>
        PCM_ACM,

        /// <summary>
        /// WMA
        /// </summary>
        WMA,

        /// <summary>
        /// LAME
        /// </summary>
        MP3,

        /// <summary>
        /// CUSTOM
        /// </summary>
        Custom,

        /// <summary>
        /// DIRECTCAPTUREDV
        /// </summary>
        DirectCaptureDV,

        /// <summary>
        /// DIRECTCAPTUREMPEG
        /// </summary>
        DirectCaptureMPEG,

        /// <summary>
        /// AVI
        /// </summary>
        DirectCaptureAVI,

        /// <summary>
        /// MKV
        /// </summary>
        DirectCaptureMKV,

        /// <summary>
        /// FFMPEG DLL
        /// </summary>
        FFMPEG_DLL,

        /// <summary>
        /// WEBM
        /// </summary>
        WebM,

        /// <summary>
        /// DIRECTCAPTUREMP4_GDCL
        /// </summary>
        DirectCaptureMP4_GDCL,

        /// <summary>
        /// DIRECTCAPTUREMP4_MONOGRAM
        /// </summary>
        DirectCaptureMP4_Monogram,

        /// <summary>
        /// DIRECTCAPTURECUSTOM
        /// </summary>
        DirectCaptureCustom,

        /// <summary>
        /// MP4_CUDA implicitly equals 17 and MP4 equals 18, since no member sets a value. Adding,
        /// removing or reordering a member renumbers every member after it. VFVideoEditOutputFormat
        /// numbers shared names differently (there MP4_CUDA is 12 and MP4 is 13). The member
        /// documented as LAME is named MP3 here but LAME there. Convert between the two enums by
        /// matching names, not by casting the integer.
        /// </summary>
        MP4_CUDA,

        /// <summary>
        /// MP4
        /// </summary>
        MP4,
        
        /// <summary>
        /// Encrypted
        /// </summary>
        Encrypted,

        /// <summary>
        /// FLAC
        /// </summary>
        FLAC,

        /// <summary>
        /// OggVorbis
        /// </summary>
        OggVorbis,

        /// <summary>
        /// OggSpeex
        /// </summary>
        Speex,

        /// <summary>
        /// FFMPEG EXE
        /// </summary>
        FFMPEG_EXE,

        /// <summary>
        /// M4A
        /// </summary>
        M4A,

        /// <summary>
        /// Animated GIF
        /// </summary>
        AnimatedGIF,

        /// <summary>
        /// VLC EXE
        /// </summary>
        VLC_EXE
    }
}
