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
        VLC_EXE,

        // Values only the capture code uses
        None,
        MP4v8v10,
        MP4_Legacy,
        MP4_HW,
        MPEGTS,
        MOV,
        MKV_HW,
        MJPEG,
        Opus,
        DirectCaptureMOV,
        DirectCaptureMPEGTS,
        DirectCaptureASF,
        DirectCaptureMP4,
        FFMPEG_FLV,
        HLS,
        H264,
        MPEG2,
        MPEG4,
        AudioOnly,
        AUDIO_FFMPEG,
        MP4_H264_CUDA_ENCRYPTED,
        MKV_INTERNAL,
        MKV_INTERNAL_RECURSIVE,
        MP4_INTERNAL,
        MP4_MJPEG,
        MP4_UNCOMPRESSED,
        AVI_INTERNAL,
        AVI_INTERNAL_RECURSIVE,
        MULTIPLEXER,
        WMV_ASF_MERGE,
        ASF,
        MOV_H264,
        MOV_H264_HD,
        MOV_XVID,
        MOV_MPEG4,
        MP4_H264_HD,
        MP4_XVID,
        MP4_XVID_HD,
        MP4_MPEG4,
        MKV_HD,
        MKV_H264,
        MKV_H264_HD,
        OGG,
        AVI_I420,
        AVI_MJPEG,
        AVI_RAW,
        MPEGDecoderFilter,
        MPEG_TS_MPEG2,
        MPEGDecoder,
        MPEGDecoderMP3,
        REG,
        AAC,
        SBS,
        VCA,
        VOB,
        FLV,

        // The capture code's names for members above
        ACM = PCM_ACM,
        WAV = PCM_ACM,
        AVI_DV = DV,
        CUDA = MP4_CUDA,
        MKVv1 = MKV,
        MP4v11 = MP4,
        MP4_H264 = MP4,
        MP4_ENCRYPTED = Encrypted,
        FFMPEG = FFMPEG_DLL,
        FFMPEGExe = FFMPEG_EXE,
        MP4_FFMPEG_EXE = FFMPEG_EXE,
        VLCExe = VLC_EXE,
        MP4_VLC_EXE = VLC_EXE,
        GIF = AnimatedGIF,
        WEBM = WebM,
        DirectCapture_AVI = DirectCaptureAVI,
        DirectCapture_Custom = DirectCaptureCustom,
        DirectCapture_MKV = DirectCaptureMKV,
        DirectCapture_MPEG = DirectCaptureMPEG,
        DirectStream_DV = DirectCaptureDV,
        DirectStream_MPEG = DirectCaptureMPEG,
        MPEG_TS = MPEGTS,
        DirectCapture_ASF = DirectCaptureASF,
        DirectCapture_MP4 = DirectCaptureMP4
    }
}
