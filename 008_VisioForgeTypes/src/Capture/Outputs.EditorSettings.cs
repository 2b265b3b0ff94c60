// Members of the output formats that the editor's core sets and reads (its streaming, output, encoder and call-proxy pieces) and the
// capture code never used: only those, typed as the encoder settings they are handed to.
namespace VisioForge.Types.OutputFormat
{
    /// <summary>
    /// An output written by the Media Foundation encoder (MP4 v11, MPEG-TS, MOV, MKV v2): its video and audio
    /// encoder settings, as the editor hands them to the encoder.
    /// </summary>
    public class VFMFBaseOutput : IVFVCBaseOutput
    {
        /// <summary>The video encoder's settings (a field: the editor fills in a missing peak bitrate in place).</summary>
        public VisioForge.Shared.MFT.VFMFVideoEncoderSettings Video;

        public VFM4AOutput Audio { get; set; } = new VFM4AOutput();
    }

    /// <summary>
    /// MP4 written by the Media Foundation encoder, through its own MP4 muxer or FFMPEG's.
    /// </summary>
    public class VFMP4v11Output : VFMFBaseOutput
    {
        public bool UseFFMPEGMuxer { get; set; }
    }

    public partial class VFMPEGTSOutput : VFMFBaseOutput
    {
    }

    public partial class VFMOVOutput : VFMFBaseOutput
    {
    }

    public partial class VFACMOutput
    {
        /// <summary>The output format's name (the ACM encoder's Format; "PCM" for uncompressed audio).</summary>
        public string Type { get; set; }

        public int SampleRate { get; set; }

        public int BPS { get; set; }
    }

    public partial class VFCustomOutput
    {
        public int Audio_SampleRate { get; set; }

        public string MuxFilter_Name { get; set; }
    }

    public partial class VFFFMPEGOutput
    {
        public int Video_MinBitrate { get; set; }

        public int Video_Width { get; set; }

        public int Audio_Bitrate { get; set; }
    }

    public partial class VFFLACOutput
    {
        public int Level { get; set; }

        public int BlockSize { get; set; }

        public bool ExhaustiveModelSearch { get; set; }
    }

    public partial class VFMP4CUDAOutput
    {
        public int Video_H264_Bitrate { get; set; }

        public bool Video_H264_Bitrate_Auto { get; set; }

        public int Video_H264_IDR_Period { get; set; }

        public VFCUDAH264ProfileIDC Video_H264_Profile { get; set; }

        public bool Video_H264_ForceIDR { get; set; }

        public int Video_H264_QPLevel_InterB { get; set; }

        public int ForceGPUID { get; set; }

        public int Audio_AAC_Bitrate { get; set; }

        public bool Audio_AAC_JointStereo { get; set; }

        public VFAACOutput Audio_AAC_Output { get; set; }

        public VFAACVersion Audio_AAC_Version { get; set; }

        public VFAACObject Audio_AAC_Object { get; set; }
    }

    public partial class VFOGGVorbisOutput
    {
        public int AvgBitRate { get; set; }

        public int MaxBitRate { get; set; }

        public int MinBitRate { get; set; }

        public VFVorbisMode Mode { get; set; }

        public int Quality { get; set; }
    }

    public partial class VFSpeexOutput
    {
        public int Complexity { get; set; }

        public SpeexBitrateControl BitrateControl { get; set; }

        public int FrameSize { get; set; }

        public int MaxBitRate { get; set; }

        public SpeexEncodeMode Mode { get; set; }

        public int Quality { get; set; }

        public bool UseDTX { get; set; }

        public bool UseVAD { get; set; }
    }

    public partial class VFWMAOutput
    {
        public string Custom_Audio_Codec { get; set; }

        public VFWMVStreamMode Custom_Audio_Mode { get; set; }

        public byte Custom_Audio_PeakBufferSize { get; set; }

        public string Custom_Profile_Description { get; set; }

        public string V8ProfileName { get; set; }
    }

    public partial class VFWebMOutput
    {
        public WebMVideoEncoder Video_Encoder { get; set; }

        public VP8QualityMode Video_Mode { get; set; }

        public int Video_Bitrate { get; set; }

        public int Video_Quality { get; set; }

        public int Video_ThreadCount { get; set; }

        public int Video_CPUUsed { get; set; }

        public int Video_ARNR_MaxFrames { get; set; }

        public int Video_ARNR_Strength { get; set; }

        public int Video_ARNR_Type { get; set; }

        public int Video_Decimate { get; set; }

        public bool Video_Dropframe_Allowed { get; set; }

        public int Video_Dropframe_Threshold { get; set; }

        public int Video_Decoder_Buffer_Size { get; set; }

        public int Video_Decoder_Buffer_InitialSize { get; set; }

        public int Video_Decoder_Buffer_Optimal_Size { get; set; }

        public bool Video_ErrorResilient { get; set; }

        public int Video_Fixed_Keyframe_Interval { get; set; }

        public int Video_Keyframe_MinInterval { get; set; }

        public int Video_MinQuantizer { get; set; }

        public int Video_MaxQuantizer { get; set; }

        public int Video_OvershootPct { get; set; }

        public int Video_UndershootPct { get; set; }

        public int Video_SpatialResampling_DownThreshold { get; set; }
    }
}
