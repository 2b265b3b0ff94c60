// Written from the capture code that sets and reads them: only the members its uses show.
namespace VisioForge.Types.OutputFormat
{
    using System;

    /// <summary>
    /// An output format of the capture core (Output_Format takes any of them).
    /// </summary>
    public interface IVFVCBaseOutput
    {
    }

    /// <summary>
    /// An output format the capture core can stream over the network (Network_Streaming_Output).
    /// </summary>
    public interface IVFNetworkStreamingOutput
    {
    }

    public class VFACMOutput : IVFVCBaseOutput
    {
        public int Channels { get; set; }

        public string Name { get; set; }
    }

    public class VFAVIOutput : IVFVCBaseOutput
    {
        public VFACMOutput ACM { get; set; }

        public VFMP3Output MP3 { get; set; }

        public bool Video_UseCompression { get; set; }

        public bool Video_UseCompression_DecodeUncompressedToRGB { get; set; }
    }

    public class VFAnimatedGIFOutput : IVFVCBaseOutput
    {
        public int ForcedVideoHeight { get; set; }

        public int ForcedVideoWidth { get; set; }
    }

    public class VFCustomOutput : IVFVCBaseOutput
    {
        public int Audio_BPS { get; set; }

        public string Audio_Codec { get; set; }

        public bool Audio_Codec_UseFiltersCategory { get; set; }

        public bool MuxFilter_IsEncoder { get; set; }

        public string SpecialFileWriter_FilterName { get; set; }

        public bool SpecialFileWriter_Needed { get; set; }

        public string Video_Codec { get; set; }

        public bool Video_Codec_UseFiltersCategory { get; set; }
    }

    public class VFDVOutput : IVFVCBaseOutput
    {
        public int Audio_SampleRate { get; set; }

        public VFDVVideoFormat Video_Format { get; set; }
    }

    public class VFDirectCaptureAVIOutput : IVFVCBaseOutput
    {
        /// <summary>
        /// Whether the audio is written as MP3.
        /// </summary>
        public bool MP3 { get; set; }
    }

    public class VFDirectCaptureCustomOutput : IVFVCBaseOutput
    {
    }

    public class VFDirectCaptureMKVOutput : IVFVCBaseOutput
    {
    }

    public class VFDirectCaptureMOVOutput : IVFVCBaseOutput
    {
    }

    public class VFDirectCaptureMP4Output : IVFVCBaseOutput
    {
        public VFDirectCaptureMP4Muxer Muxer { get; set; }
    }

    public class VFDirectCaptureMPEGTSOutput : IVFVCBaseOutput
    {
    }

    public class VFFFMPEGOutput : IVFVCBaseOutput
    {
        public FFMPEGOutputFormat OutputFormat { get; set; }
    }

    public class VFFLACOutput : IVFVCBaseOutput
    {
        public bool AdaptiveMidSideCoding { get; set; }

        public int LPCOrder { get; set; }

        public bool MidSideCoding { get; set; }

        public int RiceMax { get; set; }

        public int RiceMin { get; set; }
    }

    public class VFHLSOutput : IVFVCBaseOutput
    {
        public VFHLSSettings HLS { get; set; }

        public VFM4AOutput Audio { get; set; } = new VFM4AOutput();

        /// <summary>The video encoder's settings (the Media Foundation muxer's, as the MP4 and HLS outputs pass them).</summary>
        public VisioForge.Shared.MFT.VFMFVideoEncoderSettings Video { get; set; }
    }

    public class VFMJPEGOutput : IVFVCBaseOutput
    {
    }

    public class VFMKVv1Output : IVFVCBaseOutput
    {
    }

    public class VFMOVOutput : IVFVCBaseOutput
    {
    }

    public class VFMP4CUDAOutput : IVFVCBaseOutput
    {
        public bool Encryption { get; set; }

        public VFEncryptionFormat Encryption_Format { get; set; }

        public VFEncryptionKeyType Encryption_KeyType { get; set; }

        public VFEncryptionMode Encryption_Mode { get; set; }

        public VFCUDAVideoEncoder Video_Encoder { get; set; }

        public bool Video_H264_Deblocking { get; set; }

        public bool Video_H264_GOP { get; set; }

        public VFCUDAH264LevelIDC Video_H264_Level { get; set; }

        public VFCUDAH264MBEncoding Video_H264_MBEncoding { get; set; }

        public int Video_H264_P_Period { get; set; }

        public int Video_H264_PeakBitrate { get; set; }

        public int Video_H264_QPLevel_InterP { get; set; }

        public VFCUDAH264RateControl Video_H264_RateControl { get; set; }
    }

    public class VFMP4HWOutput : IVFVCBaseOutput
    {
    }

    public class VFMPEGTSOutput : IVFVCBaseOutput
    {
    }

    public class VFNDIOutput : IVFVCBaseOutput
    {
        public string Name { get; set; }
    }

    public class VFOGGVorbisOutput : IVFVCBaseOutput
    {
    }

    public class VFOpusOutput : IVFVCBaseOutput
    {
    }

    public class VFSpeexOutput : IVFVCBaseOutput
    {
        public int BitRate { get; set; }

        public bool UseAGC { get; set; }

        public bool UseDenoise { get; set; }
    }

    public class VFVLCEXEOutput : IVFVCBaseOutput
    {
        public int Audio_Bitrate { get; set; }

        public int Audio_Channels { get; set; }

        public VisioForge.Types.FFMPEGEXE.AudioEncoder Audio_Encoder { get; set; }

        public VisioForge.Types.FFMPEGEXE.AudioMode Audio_Mode { get; set; }

        public int Audio_Quality { get; set; }

        public int Audio_SampleRate { get; set; }

        public string Custom_AdditionalAudioArgs { get; set; }

        public string Custom_AdditionalCommonArgs { get; set; }

        public string Custom_AdditionalVideoArgs { get; set; }

        public string Custom_AllFFMPEGArgs { get; set; }

        public string RtBufferSize { get; set; }

        public int Video_Bitrate { get; set; }

        public VisioForge.Types.FFMPEGEXE.VideoEncoder Video_Encoder { get; set; }

        public int Video_GOPSize { get; set; }

        public VisioForge.Types.FFMPEGEXE.H264Level Video_H264_Level { get; set; }

        public VisioForge.Types.FFMPEGEXE.X264Mode Video_H264_Mode { get; set; }

        public VisioForge.Types.FFMPEGEXE.H264Profile Video_H264_Profile { get; set; }

        public int Video_H264_Quantizer { get; set; }

        public bool Video_H264_QuickTime_Compatibility { get; set; }

        public bool Video_H264_ZeroTolerance { get; set; }

        public int Video_Height { get; set; }

        public bool Video_Interlace { get; set; }

        public bool Video_Letterbox { get; set; }

        public int Video_MinBitrate { get; set; }
    }

    public class VFWMAOutput : IVFVCBaseOutput
    {
        public string Custom_Audio_Format { get; set; }

        public string Custom_Audio_LanguageID { get; set; }

        public int Custom_Audio_PeakBitrate { get; set; }

        public bool Custom_Audio_StreamPresent { get; set; }

        public string Custom_Profile_Language { get; set; }

        public string Custom_Profile_Name { get; set; }

        public string External_Profile_FileName { get; set; }

        public string Internal_Profile_Name { get; set; }

        public VFWMVMode Mode { get; set; }
    }

    public partial class VFWMVOutput : IVFVCBaseOutput
    {
        public string Custom_Audio_Format { get; set; }

        public VFWMVStreamMode Custom_Audio_Mode { get; set; }

        public int Custom_Audio_PeakBitrate { get; set; }

        public byte Custom_Audio_PeakBufferSize { get; set; }

        public bool Custom_Audio_StreamPresent { get; set; }

        public string Custom_Profile_Description { get; set; }

        public string Custom_Profile_Language { get; set; }

        public string Custom_Profile_Name { get; set; }

        public int Custom_Video_Bitrate { get; set; }

        public bool Custom_Video_Buffer_UseDefault { get; set; }

        public double Custom_Video_FrameRate { get; set; }

        public int Custom_Video_Height { get; set; }

        public byte Custom_Video_KeyFrameInterval { get; set; }

        public VFWMVStreamMode Custom_Video_Mode { get; set; }

        public int Custom_Video_Peak_BitRate { get; set; }

        public byte Custom_Video_Quality { get; set; }

        public bool Custom_Video_SizeSameAsInput { get; set; }

        public byte Custom_Video_Smoothness { get; set; }

        public VFWMVTVSystem Custom_Video_TVSystem { get; set; }

        public int Custom_Video_Width { get; set; }

        public string External_Profile_FileName { get; set; }

        public string External_Profile_Text { get; set; }

        public string Internal_Profile_Name { get; set; }

        public VFWMVMode Mode { get; set; }
    }

    public class VFWebMOutput : IVFVCBaseOutput
    {
        public int Audio_Quality { get; set; }

        public bool Video_AutoAltRef { get; set; }

        public VP8EndUsageMode Video_EndUsage { get; set; }

        public int Video_Keyframe_MaxInterval { get; set; }

        public int Video_LagInFrames { get; set; }

        public bool Video_SpatialResampling_Allowed { get; set; }

        public int Video_SpatialResampling_UpThreshold { get; set; }

        public int Video_StaticThreshold { get; set; }

        public int Video_TokenPartition { get; set; }
    }
}
