// Public settings of VideoCaptureSlave that its pieces read and write and no piece declared.
using System;
using System.Collections.Generic;
using System.Drawing;
using Accord.Vision.Detection;
using Accord.Vision.Tracking;
using DirectShowLib;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.BDA;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.DSP;
using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.Sources;
using VisioForge.Types.VideoEffects;

namespace VisioForge.Controls.VideoCapture
{
    public sealed partial class VideoCaptureSlave
    {
        public bool Audio_LAME_Strict_ISO_Compliance { get; set; }
        public bool Audio_LAME_Strictly_Enforce_VBR_Min_Bitrate { get; set; }
        public bool Audio_LAME_UseInAVI { get; set; }
        public int Audio_LAME_VBR_Max_Bitrate { get; set; }
        public int Audio_LAME_VBR_Min_Bitrate { get; set; }
        public bool Audio_LAME_VBR_Mode { get; set; }
        public int Audio_LAME_VBR_Quality { get; set; }
        public bool Audio_LAME_Voice_Encoding_Mode { get; set; }
        public string Audio_OutputDevice { get; set; }
        public bool Audio_PlayAudio { get; set; }
        public bool Audio_RecordAudio { get; set; }
        public IBaseFilter Audio_Renderer { get; set; }
        public bool Audio_Use_Compression { get; set; }
        public bool Audio_VUMeter_Enabled { get; set; }
        public bool Audio_VUMeter_Pro_Enabled { get; set; }
        public string BDA_Receiver_Name { get; set; }
        public VFBDAType BDA_SourceType { get; set; }
        public string BDA_Source_Name { get; set; }
        public bool Barcode_Reader_Enabled { get; set; }
        public VFBarcodeType Barcode_Reader_Type { get; set; }
        public VFChromaColor ChromaKey_Color { get; set; }
        public int ChromaKey_ContrastHigh { get; set; }
        public int ChromaKey_ContrastLow { get; set; }
        public bool ChromaKey_Enabled { get; set; }
        public string ChromaKey_ImageFilename { get; set; }
        public string Custom_Output_Audio_Codec { get; set; }
        public bool Custom_Output_Audio_Codec_Use_Filters_Category { get; set; }
        public bool Custom_Output_Mux_Filter_Is_Encoder { get; set; }
        public string Custom_Output_Mux_Filter_Name { get; set; }
        public string Custom_Output_Special_FileWriter_Filter_Name { get; set; }
        public bool Custom_Output_Special_FileWriter_Needed { get; set; }
        public string Custom_Output_Video_Codec { get; set; }
        public bool Custom_Output_Video_Codec_Use_Filters_Category { get; set; }
        public int DV_Capture_Audio_Channels { get; set; }
        public int DV_Capture_Audio_SampleRate { get; set; }
        public bool DV_Capture_Type2 { get; set; }
        public VFDVVideoFormat DV_Capture_Video_Format { get; set; }
        public VFDVVideoResolution DV_Decoder_Video_Resolution { get; set; }
        public string Debug_Dir { get; set; }
        public bool Debug_EnableUsageTracking { get; set; }
        public bool Debug_Mode { get; set; }
        public VFEncryptionFormat Encryption_Format { get; set; }
        public string Encryption_LicenseKey { get; set; }
        public string Encryption_Password { get; set; }
        public AFCamshiftMode FaceTracking_ColorMode { get; set; }
        public bool FaceTracking_Enabled { get; set; }
        public bool FaceTracking_Highlight { get; set; }
        public int FaceTracking_MinimumWindowSize { get; set; }
        public float FaceTracking_ScaleFactor { get; set; }
        public AFObjectDetectorScalingMode FaceTracking_ScalingMode { get; set; }
        public AFObjectDetectorSearchMode FaceTracking_SearchMode { get; set; }
        public bool Frame_Save_Resize { get; set; }
        public int Frame_Save_Resize_Height { get; set; }
        public int Frame_Save_Resize_Width { get; set; }
        public bool IP_Camera_Audio_Capture { get; set; }
        public bool IP_Camera_Debug_Enabled { get; set; }
        public string IP_Camera_Debug_Filename { get; set; }
        public double IP_Camera_Forced_Framerate { get; set; }
        public char IP_Camera_Forced_Framerate_InstanceID { get; set; }
        public string IP_Camera_Login { get; set; }
        public string IP_Camera_Password { get; set; }
        public int MP4_Audio_AAC_Bitrate { get; set; }
        public VisioForge.Types.VFAACObject MP4_Audio_AAC_Object { get; set; }
        public VFAACOutput MP4_Audio_AAC_Output { get; set; }
        public VFAACVersion MP4_Audio_AAC_Version { get; set; }
        public int MP4_CUDA_Audio_AAC_Bitrate { get; set; }
        public VisioForge.Types.VFAACObject MP4_CUDA_Audio_AAC_Object { get; set; }
        public VFAACOutput MP4_CUDA_Audio_AAC_Output { get; set; }
        public VFAACVersion MP4_CUDA_Audio_AAC_Version { get; set; }
        public int MP4_CUDA_Video_Bitrate { get; set; }
        public bool MP4_CUDA_Video_BitrateAuto { get; set; }
        public bool MP4_CUDA_Video_Deblocking { get; set; }
        public bool MP4_CUDA_Video_Deinterlace { get; set; }
        public VFCUDAVideoEncoder MP4_CUDA_Video_Encoder { get; set; }
        public VFCUDAH264FieldEncoding MP4_CUDA_Video_FieldEncoding { get; set; }
        public int MP4_CUDA_Video_ForceGPU_ID { get; set; }
        public bool MP4_CUDA_Video_ForceIDR { get; set; }
        public bool MP4_CUDA_Video_ForceIntra { get; set; }
        public bool MP4_CUDA_Video_GOP { get; set; }
        public int MP4_CUDA_Video_IDR_Period { get; set; }
        public VFCUDAH264LevelIDC MP4_CUDA_Video_Level { get; set; }
        public VisioForge.Types.VFCUDAH264MBEncoding MP4_CUDA_Video_MBEncoding { get; set; }
        public bool MP4_CUDA_Video_MultiGPU { get; set; }
        public int MP4_CUDA_Video_P_Period { get; set; }
        public int MP4_CUDA_Video_Peak_Bitrate { get; set; }
        public VFCUDAH264ProfileIDC MP4_CUDA_Video_Profile { get; set; }
        public int MP4_CUDA_Video_QPLevel_InterB { get; set; }
        public int MP4_CUDA_Video_QPLevel_InterP { get; set; }
        public int MP4_CUDA_Video_QPLevel_Intra { get; set; }
        public VisioForge.Types.VFCUDAH264RateControl MP4_CUDA_Video_RateControl { get; set; }
        public bool MP4_LegacyCodecs { get; set; }
        public int MP4_Video_Bitrate { get; set; }
        public bool MP4_Video_BitrateAuto { get; set; }
        public bool MP4_Video_GOP { get; set; }
        public int MP4_Video_IDR_Period { get; set; }
        public VFH264Level MP4_Video_Level { get; set; }
        public VFH264MBEncoding MP4_Video_MBEncoding { get; set; }
        public int MP4_Video_MaxBitrate { get; set; }
        public int MP4_Video_MinBitrate { get; set; }
        public int MP4_Video_P_Period { get; set; }
        public VFH264PictureType MP4_Video_PictureType { get; set; }
        public VFH264Profile MP4_Video_Profile { get; set; }
        public VFH264RateControl MP4_Video_RateControl { get; set; }
        public VFH264TimeType MP4_Video_Sequential_Timing { get; set; }
        public VFH264TargetUsage MP4_Video_Target_Usage { get; set; }
        public int MP4_Video_VBV_Buffer_Size { get; set; }
        public VisioForge.Types.VFVideoCaptureMode Mode { get; set; }
        public IntPtr SBE_Player_Screen_Handle { get; set; }
        public int SBE_Player_Screen_Height { get; set; }
        public int SBE_Player_Screen_Width { get; set; }
        public bool SeparateCapture_AutostartCapture { get; set; }
        public bool SeparateCapture_Enabled { get; set; }
        public System.EventHandler<SeparateCaptureFileEventArgs> SeparateCapture_FileClosed { get; set; }
        public System.EventHandler<SeparateCaptureFileEventArgs> SeparateCapture_FileCreated { get; set; }
        public long SeparateCapture_FileSizeThreshold { get; set; }
        public VFSeparateCaptureMode SeparateCapture_Mode { get; set; }
        public long SeparateCapture_TimeThreshold { get; set; }
        public VFVideoCaptureMode Video_CaptureMode { get; set; }
        public List<VFMFPVideoEffect> Video_Effects { get; set; }
        public int WebM_Audio_AvgBitRate { get; set; }
        public int WebM_Audio_MaxBitRate { get; set; }
        public int WebM_Audio_MinBitRate { get; set; }
        public int WebM_Audio_Quality { get; set; }
        public int WebM_Video_Bitrate { get; set; }
        public VisioForge.Types.VP8EndUsageMode WebM_Video_EndUsage { get; set; }
        public VP8QualityMode WebM_Video_Mode { get; set; }
        public int WebM_Video_ThreadCount { get; set; }
    }
}
