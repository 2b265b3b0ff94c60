namespace VisioForge.MediaFramework.Interfaces
{
    public enum IntelVideoEncoderPCControl
    {
        // Output each frame independently
        PC_FRAME = 1,

        // Output individual fields, starting with top one
        PC_FIELD_TFF = 2,

        // Output individual fields, starting with bottom one
        PC_FIELD_BFF = 4
    }

    public enum IntelVideoEncoderPreset
    {
        /// <summary>
        /// Minus one sits outside the 0 to 4 range of the real presets.
        /// </summary>
        PRESET_UNKNOWN = -1,
        PRESET_USER_DEFINED = 0,
        PRESET_BALANCED = 1,
        PRESET_BEST_QUALITY = 2,
        PRESET_FAST = 3,
        PRESET_LOW_LATENCY = 4
    }

    /// <summary>
    /// Numbering starts at 1, so a zeroed IntelVideoEncoderRCControl holds rc_method 0, which names
    /// no member.
    /// </summary>
    public enum IntelVideoEncoderRCMethod
    {
        RC_CBR = 1,
        RC_VBR = 2,
    
        RC_CQP,
}

    /// <summary>
    /// Intel Video Encoder frame control.
    /// </summary>
    public struct IntelVideoEncoderFrameControl
    {
        public uint width;

        public uint height;
    }

    /// <summary>
    /// Intel Video Encoder GOP (Group Of Pictures) control.
    /// </summary>
    public struct IntelVideoEncoderPSControl
    {
        /// <summary>
        /// Structs default to sequential layout, so field order sets the memory layout.
        /// </summary>
        public uint GopPicSize;

        public uint GopRefDist;

        public uint NumSlice;

        public uint BufferSizeInKB;
    }

    /// <summary>
    /// Intel Video Encoder rate control.
    /// </summary>
    public struct IntelVideoEncoderRCControl
    {
        public IntelVideoEncoderRCMethod rc_method;

        public uint bitrate;
    }

    /// <summary>
    /// Intel Video Encoder parameters, read with GetParams and written back with SetParams2.
    /// </summary>
    public struct IntelVideoEncoderParams
    {
        public VisioForge.Types.VFH264Profile profile_idc;

        public int level_idc;

        public VisioForge.Types.VFH264TargetUsage target_usage;

        public int preset;

        public IntelVideoEncoderFrameControl frame_control;

        public IntelVideoEncoderPSControl ps_control;

        public IntelVideoEncoderRCControl rc_control;

        public IntelVideoEncoderPCControl pc_control;
    }
}
