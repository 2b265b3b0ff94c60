namespace VisioForge.Types
{
    public enum VFH264RateControl
    {
        CBR = 0,
        VBR = 1,
    }

    /// <summary>
    /// Values are the H.264 profile_idc numbers written into the stream, so they are not
    /// consecutive; 0 lets the encoder choose.
    /// </summary>
    public enum VFH264BitrateRateControl
    {
        CBR = 0,
        VBR = 1,
        VBR_Constrained = 2,
        CQP = 3,
    }

    public enum VFNVENCVideoEncoderProfile
    {
        H264,
        H264_Baseline,
        H264_Main,
        H264_High,
        H264_High444,
        H264_Stereo,
        H264_SVC_Temporal_Scalabilty,
        H264_Progressive_High,
        H264_Constrained_High,
        H265_Main,
    }

    public enum VFH264Profile
    {
        ProfileAuto = 0,
        ProfileBaseline = 66,
        ProfileMain = 77,
        ProfileHigh = 100,
        ProfileHigh10 = 110,
        ProfileHigh422 = 122,
    }

    public enum VFH264MBEncoding
    {
        CAVLC = 0,
        CABAC = 1,
    }

    /// <summary>
    /// Values are sparse on a 1 to 7 scale, with 4 in the middle; 0 leaves the choice to the
    /// encoder.
    /// </summary>
    public enum VFH264TargetUsage
    {
        Auto = 0,
        BestQuality = 1,
        Balanced = 4,
        BestSpeed = 7,
    }

    public enum VFH264TimeType
    {
        Default = 0,
        Sequental = 1,
        Encoded = 2,
    }

    public enum VFH264PictureType
    {
        /// <summary>
        /// Auto select picture type.
        /// </summary>
        Auto = 0,

        /// <summary>
        /// Frame picture.
        /// </summary>
        Frame = 1,

        /// <summary>
        /// Top field first.
        /// </summary>
        TFF = 2,

        /// <summary>
        /// Bottom field first.
        /// </summary>
        BFF = 3,
    
        FieldBottomFirst,

        FieldTopFirst,

        AUTO_PICTURE,

        FIELD_BFF,

        FIELD_TFF,

        UNKNOWN,
}

    /// <summary>
    /// The numeric values are part of the contract with the native encoder, so new members go at
    /// the end rather than being renumbered.
    /// </summary>
    public enum VFFFMPEGSDKVideoEncoder
    {
        H263 = 0,
        H264 = 1,
        MPEG4 = 2,
        WMV2 = 3,
        MPEG2VIDEO = 4,
        MSMPEGV3 = 5,
        RV20 = 6,
        XVID = 7,
        FLV = 8,
        VP8 = 9,
        Copy = 10,

        // The FFMPEG editor's name
        CopyStream = Copy
    }

    /// <summary>
    /// The suffix names the engine that opens the stream; the three RTSP members differ only in the
    /// transport used.
    /// </summary>
    public enum VFIPSource
    {
        Auto_FFMPEG = 0,
        HTTP_FFMPEG = 1,
        RTSP_UDP_FFMPEG = 2,
        RTSP_TCP_FFMPEG = 3,
        RTSP_HTTP_FFMPEG = 4,
        MMS_WMV = 5,
        Auto_VLC = 6,

        // Values only the capture code uses
        Auto_LAV,
        RTSP_Live555,
        HTTP_MJPEG_LowLatency,
        RTSP_LowLatency,
        NDI,
        NDI_Legacy,
        DirectURL,
        Native,

        // The capture code's names for members above
        FFMPEG = Auto_FFMPEG,
        HTTP = HTTP_FFMPEG,
        WMV = MMS_WMV,
        VLC = Auto_VLC,
        LAV = Auto_LAV,
        Auto = Auto_FFMPEG,

        // 040's names: MJPEG over HTTP is the MJPEG source's; no source of the capture code takes a JPEG camera
        MJPEG_HTTP = HTTP_MJPEG_LowLatency,
        JPEG = Native + 1
    }
}
