namespace VisioForge.Types
{
    /// <summary>
    /// None is 0, so a zeroed settings block means no container.
    /// </summary>
    public enum VFFFMPEGSDKMuxFormat
    {
        None = 0,
        RM = 1,
        MP4 = 2,
        ASF = 3,
        AVI = 4,
        Mobile3GP = 5,
        Mobile3GP2 = 6,
        FLV = 7,
        MOV = 8,
        PSP = 9,
        IPOD = 10,
        SVCD = 11,
        VCD = 12,
        VOB = 13,
        DVD = 14,
        WebM = 15,
        AC3 = 16,
        MKV = 17,
    }

    /// <summary>
    /// Copy passes the source audio through without re-encoding, so bitrate settings do not apply
    /// to it.
    /// </summary>
    public enum VFFFMPEGSDKAudioEncoder
    {
        AAC = 0,
        WMAV2 = 1,
        AC3 = 2,
        MP2 = 3,
        MP3 = 4,
        PCM_S16LE = 5,
        RA1 = 6,
        AMR_NB = 7,
        Vorbis = 8,
        Copy = 9,

        // No audio in the FFMPEG editor's output
        Disabled
    }
	
	/// <summary>
	/// FFMPEG Encoder frame rate.
	/// </summary>
	public enum VFFFMPEGSDKFrameRate
	{
		/// <summary>
		/// Original frame rate.
		/// </summary>
		frOriginal = 0,

		/// <summary>
		/// 14.99 FPS
		/// </summary>
		fr1499 = 1,

		/// <summary>
		/// 20 FPS
		/// </summary>
		fr20 = 2,

		/// <summary>
		/// 23.97 FPS
		/// </summary>
		fr2397 = 3,

		/// <summary>
		/// 24 FPS
		/// </summary>
		fr24 = 4,

		/// <summary>
		/// 25 FPS
		/// </summary>
		fr25 = 5,

		/// <summary>
		///  29,97 FPS
		/// </summary>
		fr2997 = 6,

		/// <summary>
		/// 30 FPS
		/// </summary>
		fr30 = 7
	};

    public enum VFFFMPEGRotateMode
    {
        /// <summary>
        /// Do not rotate.
        /// </summary>
        None = 0,

        /// <summary>
        /// Rotate clockwise.
        /// </summary>
        Clockwise = 1,

        /// <summary>
        /// Rotate counter clockwise.
        /// </summary>
        CounterClockwise = 2,

        // The FFMPEG editor's names
        rdmNone = None,
        rdmRight = Clockwise,
        rdmLeft = CounterClockwise
    }

    /// <summary>
    /// Custom is 0; every other member is a preset, numbered in order from 1 to 36.
    /// </summary>
    public enum VFFFMPEGSDKProfile
    {
        Custom = 0,
        MP4 = 1,
        MKV = 2,
        DVD_PAL = 3,
        DVD_NTSC = 4,
        FLV = 5,
        MOV = 6,
        IPad = 7,
        IPad_720p = 8,
        IPad_1080p = 9,
        IPhone_H264 = 10,
        IPhone_H264_TV = 11,
        IPod_Low = 12,
        IPod_Normal = 13,
        IPod_High = 14,
        Zune_MPEG4 = 15,
        Zune_H264 = 16,
        Zune_WMV = 17,
        PSP_MPEG4 = 18,
        PSP_H264 = 19,
        PSP_H264_HQ = 20,
        Mobile_3GP = 21,
        Mobile_3GP2 = 22,
        Mobile_3GP2_HQ = 23,
        PS3 = 24,
        PS3_720p = 25,
        PS3_1080p = 26,
        XBox_MPEG2_MCE = 27,
        XBox_H264 = 28,
        AppleTV_H264_320p = 29,
        AppleTV_H264_480p = 30,
        AppleTV_H264_720p = 31,
        AppleTV_H264_1080p = 32,
        AppleTV_MPEG4_320p = 33,
        WebM = 34,
        WebM_720p = 35,
        WebM_1080p = 36,

        // The FFMPEG editor's name
        pfCustom = Custom
    }

    /// <summary>
    /// Only two values exist: 0 leaves the aspect ratio unchanged and 1 forces 4:3.
    /// </summary>
    public enum VFFFMPEGSDKAspectRatio
    {
        AR_None = 0,
        AR_43 = 1,
    }

    public enum VFFFMPEGOutputFormat
    {
        FLV = 0,
        MPEG1 = 1,
        MPEG1VCD = 2,
        MPEG2 = 3,
        MPEG2TS = 4,
        MPEG2SVCD = 5,
        MPEG2DVD = 6,
        MPEG4AAC = 7,
        MPEG4MP3 = 8,

        // Values only the capture code uses
        AVI
    }

    /// <summary>
    /// None is 0, unlike VFWMVTVSystem where PAL is 0, so the two enums cannot be cast into each
    /// other.
    /// </summary>
    public enum VFFFMPEGTVSystem
    {
        None = 0,
        PAL = 1,
        NTSC = 2,
        Film = 3
    }

    public enum VFFFMPEGSDKAudioChannels
    {
        Mono = 0,
        Stereo = 1
    }
}
