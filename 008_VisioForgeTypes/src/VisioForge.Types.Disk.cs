namespace VisioForge.Types
{
    /// <summary>
    /// DualStereo encodes two independent channels, unlike JointStereo, which shares data between
    /// them.
    /// </summary>
    public enum VFLameChannelsMode
    {
        /// <summary>
        /// Standard Stereo Mode.
        /// </summary>
        StandardStereo = 0,

        /// <summary>
        /// Joint Stereo Mode.
        /// </summary>
        JointStereo = 1,

        /// <summary>
        /// Dual Channel Mode.
        /// </summary>
        DualStereo = 2,

        /// <summary>
        /// Mono Mode.
        /// </summary>
        Mono = 3,

        // The editor's name
        Stereo = StandardStereo
    }

    public enum VFVorbisMode
    {
        /// <summary>
        /// Quality mode.
        /// </summary>
        Quality = 0,

        /// <summary>
        /// Bitrate mode.
        /// </summary>
        Bitrate = 1,
    
        Managed,

        // The capture code's names for members above
        VBR = Quality,

        // The editor's name
        Variable = Quality
}

    /// <summary>
    /// Controls which values are valid elsewhere: VFMSMPEGVideoSystem.None is allowed only with
    /// MPEG2.
    /// </summary>
    public enum VFMSMPEGOutputFormat
    {
        MPEG1 = 0,
        MPEG2 = 1
    }

    public enum VFMSMPEGVideoSystem
    {
        /// <summary>
        /// Don’t change the video system. Can only be used when the output format is set to MPEG2.
        /// </summary>
        None = 0,

        /// <summary>
        /// PAL (25 fps) video system.
        /// </summary>
        PAL = 1,

        /// <summary>
        /// NTSC (30 fps) video system.
        /// </summary>
        NTSC = 2
    }

    public enum VFMSMPEGVideoFormatConstraint
    {
        /// <summary>
        /// Video format has no special constraints.
        /// </summary>
        None = 0,

        /// <summary>
        /// Video will use DVD same size constraints.
        /// </summary>
        DVD = 1,

        /// <summary>
        /// Video will use VCD same size constraints.
        /// </summary>
        VCD = 2
    }

    /// <summary>
    /// Which Profile@Level pairs are valid depends on VFMSMPEGOutputFormat; members 5 to 9 are
    /// accepted only with MPEG2.
    /// </summary>
    public enum VFMSMPEGVideoProfileAndLevel
    {
        /// <summary>
        /// Not support in Profile@Level pair for this profile. Can only be used in MPEG2 format.
        /// </summary>
        SimpleAndMain = 0,

        /// <summary>
        /// Use this setting when encoding in MPEG1 (only available MPEG1 profile) or <seealso cref="VFMSMPEGOutputFormat.MPEG2"/>
        /// and user requires these requirements: 4:2:0 Chroma sampling format, Non-scalable, non SNR, non spacial, non high profile. 
        /// </summary>
        MainAndLow = 1,

        /// <summary>
        /// Use this setting when encoding in MPEG1 (only available MPEG1 profile) or <seealso cref="VFMSMPEGOutputFormat.MPEG2"/>
        /// and user requires high quality 
        /// </summary>
        MainAndMain = 2,

        /// <summary>
        /// Use this setting when encoding in MPEG1 (only available MPEG1 profile) or <seealso cref="VFMSMPEGOutputFormat.MPEG2"/>
        /// and user requires video to be encoded in HDTV with 1920 pixels per frame 
        /// </summary>
        MainAndHigh = 3,

        /// <summary>
        /// Use this setting when encoding in MPEG1 (only available MPEG1 profile) or <seealso cref="VFMSMPEGOutputFormat.MPEG2"/>
        /// and user requires to use HDTV with 1440 and 1280 pixels per frame 
        /// </summary>
        MainAndHigh1440 = 4,

        /// <summary>
        /// For <seealso cref="VFMSMPEGOutputFormat.MPEG2"/> only. 4:2:0 chroma subsampling format, non scaleable, non SNR.
        /// Used when input is SIF at refresh rate of 25 frames per second.
        /// </summary>
        HighAndMain = 5,

        /// <summary>
        /// For <seealso cref="VFMSMPEGOutputFormat.MPEG2"/> only. 4:2:0 chroma subsampling format, non scaleable, non SNR.
        /// Used when input is HDTV at refresh rate of 60 frames per second.
        /// </summary>
        HighAndHigh = 6,

        /// <summary>
        /// For <seealso cref="VFMSMPEGOutputFormat.MPEG2"/> only. 4:2:0 chroma subsampling format, non scaleable, non SNR.
        /// Used when input is HDTV at refresh rate of 60 frames per second with 1440 and 1280 spacial resolution.
        /// </summary>
        HighAndHigh1440 = 7,

        /// <summary>
        /// For <seealso cref="VFMSMPEGOutputFormat.MPEG2"/> only. 4:2:2 chroma subsampling format, non scaleable, non SNR.
        /// Used for studio editing and can be used with NTSC and PAL input formats.
        /// </summary>
        P422AndMain = 8,

        /// <summary>
        /// For <seealso cref="VFMSMPEGOutputFormat.MPEG2"/> only. 4:2:2 chroma subsampling format, non scaleable, non SNR.
        /// Used for studio editing and can be used with HDTV input formats.
        /// </summary>
        P422AndHigh = 9
    }

    /// <summary>
    /// Quality mode aims for a quality target, so the bitrate fields are not the limit in that
    /// mode.
    /// </summary>
    public enum VFMSMPEGVideoBitrateMode
    {
        /// <summary>
        /// Consistent Bitrate Mode.
        /// </summary>
        CBR = 0,

        /// <summary>
        /// Peak Constrained Variable Bitrate Mode.
        /// </summary>
        PeakConstrainedVBR = 1,

        /// <summary>
        /// Quality Mode.
        /// </summary>
        Quality = 2
    }

    public enum VFMSMPEGVideoFrameFieldMode
    {
        /// <summary>
        /// Field Mode.
        /// </summary>
        FieldMode = 0,

        /// <summary>
        /// Frame mode codes whole frames; field mode codes each field separately.
        /// </summary>
        FrameMode = 1
    }

    public enum VFMSMPEGSourceInterlacing
    {
        /// <summary>
        /// Interlaced frames.
        /// </summary>
        Interlaced = 0,

        /// <summary>
        /// Progressive frames.
        /// </summary>
        Progressive = 1
    }

    public enum VFMSMPEGVideoOutputInterlacing
    {
        /// <summary>
        /// Bitstream with progressive video sequences.
        /// </summary>
        Progressive = 0,

        /// <summary>
        /// Bitstream with interlaced video sequences.
        /// </summary>
        Interlaced = 1,

        /// <summary>
        /// Bitstream with interlaced video sequences same as input frame.
        /// </summary>
        SameAsInput = 2,

        /// <summary>
        /// Bitstream with progressive or interlaced video sequences, depends on input frame.
        /// </summary>
        Automatic = 3
    }

    public enum VFMSMPEGAudioCodec
    {
        Layer1 = 0,
        Layer2 = 1
    }

    public enum VFMSMPEGAudioMode
    {
        /// <summary>
        /// Single audio source (one channel).
        /// </summary>
        Mono = 0,

        /// <summary>
        /// Normal two channel stereo audio mode, left and right channels are separate.
        /// </summary>
        Stereo = 1,

        /// <summary>
        /// Uses two completely independent mono channels (of bitrates).
        /// </summary>
        DualChannel = 2,

        /// <summary>
        /// Sum and difference information for more efficient coding.
        /// </summary>
        JointStereo = 3
    }

    /// <summary>
    /// These values follow the emphasis field of the MPEG audio header; Reserved is 2 and should
    /// not be selected.
    /// </summary>
    public enum VFMSMPEGAudioEmphasisType
    {
        None = 0,
        Type50x15 = 1,
        Reserved = 2,
        CCITT_J17 = 3
    }
}
