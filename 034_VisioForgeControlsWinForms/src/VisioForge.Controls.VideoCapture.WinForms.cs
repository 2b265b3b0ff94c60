/*
 * Exposes the VideoCapture panel's capture, encoding, streaming and analysis settings as public
 * properties, each tagged with a Category attribute so a designer property grid shows them in
 * named sections. The control keeps none of these values itself: each getter reads the like-named
 * member of Core and each setter writes it, so any default, range check or side effect belongs to
 * Core and none is applied here. Only three members do more than forward.
 * SeparateCapture_TimeThreshold converts between a millisecond count and the TimeSpan that Core
 * holds. SDK_Version and SDK_State are read-only and come from static members of VideoCaptureCore,
 * not from Core.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using VisioForge.Controls;
using VisioForge.Controls.VideoCapture;

namespace VisioForge.Controls.UI.WinForms
{
    public partial class VideoCapture : Panel
    {
        /// <summary>
        /// The Network streaming properties down to the custom argument strings all share one
        /// Category name, so the property grid lists them together under a single heading; each
        /// passes its value straight through to the matching Core member.
        /// </summary>
        [Category("Network streaming")]
        public VisioForge.Types.VFFFMPEGEXEVideoEncoder Network_Streaming_FFMPEG_EXE_Video_Encoder { get { return Core.Network_Streaming_FFMPEG_EXE_Video_Encoder; } set { Core.Network_Streaming_FFMPEG_EXE_Video_Encoder = value; } }

        [Category("Network streaming")]
        public VisioForge.Types.FFMPEGEXE.AudioEncoder Network_Streaming_FFMPEG_EXE_Audio_Encoder { get { return Core.Network_Streaming_FFMPEG_EXE_Audio_Encoder; } set { Core.Network_Streaming_FFMPEG_EXE_Audio_Encoder = value; } }

        [Category("Network streaming")]
        public VisioForge.Types.FFMPEGEXE.H264Profile Network_Streaming_FFMPEG_EXE_Video_H264_Profile { get { return Core.Network_Streaming_FFMPEG_EXE_Video_H264_Profile; } set { Core.Network_Streaming_FFMPEG_EXE_Video_H264_Profile = value; } }

        [Category("Network streaming")]
        public VisioForge.Types.FFMPEGEXE.H264Level Network_Streaming_FFMPEG_EXE_Video_H264_Level { get { return Core.Network_Streaming_FFMPEG_EXE_Video_H264_Level; } set { Core.Network_Streaming_FFMPEG_EXE_Video_H264_Level = value; } }
        
        [Category("Network streaming")]
        public bool Network_Streaming_FFMPEG_EXE_Video_H264_QuickTime_Compatibility { get { return Core.Network_Streaming_FFMPEG_EXE_Video_H264_QuickTime_Compatibility; } set { Core.Network_Streaming_FFMPEG_EXE_Video_H264_QuickTime_Compatibility = value; } }
        
        [Category("Network streaming")]
        public bool Network_Streaming_FFMPEG_EXE_Video_H264_ZeroTolerance { get { return Core.Network_Streaming_FFMPEG_EXE_Video_H264_ZeroTolerance; } set { Core.Network_Streaming_FFMPEG_EXE_Video_H264_ZeroTolerance = value; } }

        [Category("Network streaming")]
        public VisioForge.Types.VFFFMPEGEXEH264Preset Network_Streaming_FFMPEG_EXE_Video_H264_Preset { get { return Core.Network_Streaming_FFMPEG_EXE_Video_H264_Preset; } set { Core.Network_Streaming_FFMPEG_EXE_Video_H264_Preset = value; } }
        
        [Category("Network streaming")]
        public VisioForge.Types.FFMPEGEXE.X264Mode Network_Streaming_FFMPEG_EXE_Video_H264_Mode { get { return Core.Network_Streaming_FFMPEG_EXE_Video_H264_Mode; } set { Core.Network_Streaming_FFMPEG_EXE_Video_H264_Mode = value; } }
        
        /// <summary>
        /// The quantizer is forwarded as a raw int with no range check here, so whatever value the
        /// caller or designer enters reaches Core unchanged.
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_H264_Quantizer { get { return Core.Network_Streaming_FFMPEG_EXE_Video_H264_Quantizer; } set { Core.Network_Streaming_FFMPEG_EXE_Video_H264_Quantizer = value; } }
        
        [Category("Network streaming")]
        public bool Network_Streaming_FFMPEG_EXE_Video_H264_WebFastStart { get { return Core.Network_Streaming_FFMPEG_EXE_Video_H264_WebFastStart; } set { Core.Network_Streaming_FFMPEG_EXE_Video_H264_WebFastStart = value; } }

        [Category("Network streaming")]
        public bool Network_Streaming_FFMPEG_EXE_Video_Letterbox { get { return Core.Network_Streaming_FFMPEG_EXE_Video_Letterbox; } set { Core.Network_Streaming_FFMPEG_EXE_Video_Letterbox = value; } }

        [Category("Network streaming")]
        public VisioForge.Types.FFMPEGEXE.AudioMode Network_Streaming_FFMPEG_EXE_Audio_Mode { get { return Core.Network_Streaming_FFMPEG_EXE_Audio_Mode; } set { Core.Network_Streaming_FFMPEG_EXE_Audio_Mode = value; } }
        
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Audio_Quality { get { return Core.Network_Streaming_FFMPEG_EXE_Audio_Quality; } set { Core.Network_Streaming_FFMPEG_EXE_Audio_Quality = value; } }
        
        /// <summary>
        /// A zero or negative thread count is not rejected or clamped at this level; its meaning,
        /// if any, is decided by Core.
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_ThreadsCount { get { return Core.Network_Streaming_FFMPEG_EXE_ThreadsCount; } set { Core.Network_Streaming_FFMPEG_EXE_ThreadsCount = value; } }

        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_BFrames { get { return Core.Network_Streaming_FFMPEG_EXE_Video_BFrames; } set { Core.Network_Streaming_FFMPEG_EXE_Video_BFrames = value; } }

        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_GOPSize { get { return Core.Network_Streaming_FFMPEG_EXE_Video_GOPSize; } set { Core.Network_Streaming_FFMPEG_EXE_Video_GOPSize = value; } }

        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_Quality { get { return Core.Network_Streaming_FFMPEG_EXE_Video_Quality; } set { Core.Network_Streaming_FFMPEG_EXE_Video_Quality = value; } }

        [Category("Network streaming")]
        public VisioForge.Types.FFMPEGEXE.VideoMode Network_Streaming_FFMPEG_EXE_Video_Mode { get { return Core.Network_Streaming_FFMPEG_EXE_Video_Mode; } set { Core.Network_Streaming_FFMPEG_EXE_Video_Mode = value; } }

        /// <summary>
        /// The three Additional*Args strings are handed to Core verbatim; a null or empty string is
        /// not replaced or trimmed here.
        /// </summary>
        [Category("Network streaming")]
        public string Network_Streaming_FFMPEG_EXE_Custom_AdditionalAudioArgs { get { return Core.Network_Streaming_FFMPEG_EXE_Custom_AdditionalAudioArgs; } set { Core.Network_Streaming_FFMPEG_EXE_Custom_AdditionalAudioArgs = value; } }
        
        [Category("Network streaming")]
        public string Network_Streaming_FFMPEG_EXE_Custom_AdditionalVideoArgs { get { return Core.Network_Streaming_FFMPEG_EXE_Custom_AdditionalVideoArgs; } set { Core.Network_Streaming_FFMPEG_EXE_Custom_AdditionalVideoArgs = value; } }
        
        [Category("Network streaming")]
        public string Network_Streaming_FFMPEG_EXE_Custom_AdditionalCommonArgs { get { return Core.Network_Streaming_FFMPEG_EXE_Custom_AdditionalCommonArgs; } set { Core.Network_Streaming_FFMPEG_EXE_Custom_AdditionalCommonArgs = value; } }
        
        /// <summary>
        /// Stored as a separate Core member from the three Additional*Args strings above; no code
        /// here combines them or gives one priority over another.
        /// </summary>
        [Category("Network streaming")]
        public string Network_Streaming_FFMPEG_EXE_Custom_AllFFMPEGArgs { get { return Core.Network_Streaming_FFMPEG_EXE_Custom_AllFFMPEGArgs; } set { Core.Network_Streaming_FFMPEG_EXE_Custom_AllFFMPEGArgs = value; } }

        /// <summary>
        /// Written in expanded block form, but it behaves the same as the one-line properties: the
        /// getter returns Core's value and the setter stores into Core with no local copy.
        /// </summary>
        [Category("BDA source")]
        public string BDA_Source_Name
        {
            get
            {
                return Core.BDA_Source_Name;
            }
            set
            {
                Core.BDA_Source_Name = value;
            }
        }

        /// <summary>
        /// Kept as its own Core member, distinct from BDA_Source_Name; setting one does not touch
        /// the other here.
        /// </summary>
        [Category("BDA source")]
        public string BDA_Receiver_Name
        {
            get
            {
                return Core.BDA_Receiver_Name;
            }
            set
            {
                Core.BDA_Receiver_Name = value;
            }
        }

        /// <summary>
        /// The enum value is forwarded as is; no check here that it matches the source or receiver
        /// names set above.
        /// </summary>
        [Category("BDA source")]
        public VisioForge.Types.VFBDAType BDA_SourceType { get { return Core.BDA_SourceType; } set { Core.BDA_SourceType = value; } }

        /// <summary>
        /// The separate capture settings form one Category group; enabling, autostart, thresholds
        /// and mode are each stored independently in Core.
        /// </summary>
        [Category("Separate capture")]
        public bool SeparateCapture_Enabled { get { return Core.SeparateCapture_Enabled; } set { Core.SeparateCapture_Enabled = value; } }
        
        [Category("Separate capture")]
        public bool SeparateCapture_AutostartCapture { get { return Core.SeparateCapture_AutostartCapture; } set { Core.SeparateCapture_AutostartCapture = value; } }
        
        /// <summary>
        /// Core keeps a TimeSpan while the grid shows a plain long of milliseconds. The getter
        /// casts TotalMilliseconds to long, dropping any fraction toward zero: 90.5 seconds is
        /// 90500.0 ms and reads as 90500, while 1.0007 s reads as 1000. The setter builds the
        /// TimeSpan with TimeSpan.FromMilliseconds, so 90000 becomes 90 seconds; a value beyond
        /// TimeSpan's range makes that call throw OverflowException.
        /// </summary>
        [Category("Separate capture")]
        public long SeparateCapture_TimeThreshold { get { return (long)Core.SeparateCapture_TimeThreshold.TotalMilliseconds; } set { Core.SeparateCapture_TimeThreshold = TimeSpan.FromMilliseconds(value); } }

        /// <summary>
        /// Unlike the time threshold, this long is passed through with no unit conversion, so the
        /// number set is exactly the number Core receives.
        /// </summary>
        [Category("Separate capture")]
        public long SeparateCapture_FileSizeThreshold { get { return Core.SeparateCapture_FileSizeThreshold; } set { Core.SeparateCapture_FileSizeThreshold = value; } }

        [Category("Separate capture")]
        public VisioForge.Types.VFSeparateCaptureMode SeparateCapture_Mode { get { return Core.SeparateCapture_Mode; } set { Core.SeparateCapture_Mode = value; } }

        /// <summary>
        /// The OpenCL switch is a single boolean forwarded to Core; nothing here checks for device
        /// support before storing it.
        /// </summary>
        [Category("OpenCL")]
        public bool OpenCL_Enabled { get { return Core.OpenCL_Enabled; } set { Core.OpenCL_Enabled = value; } }

        /// <summary>
        /// Decoder choices are plain strings forwarded unchanged; no lookup or validation of the
        /// name happens at this level.
        /// </summary>
        [Category("IP camera")]
        public string Video_Decoder { get { return Core.Video_Decoder; } set { Core.Video_Decoder = value; } }

        [Category("IP camera")]
        public string Audio_Decoder { get { return Core.Audio_Decoder; } set { Core.Audio_Decoder = value; } }

        /// <summary>
        /// The Stream Buffer Engine group mixes encoder settings with player display settings; each
        /// is a separate Core member.
        /// </summary>
        [Category("Stream Buffer Engine")]
        public VisioForge.Types.VFSBEOutputFormat SBE_Encoder_Output_Format { get { return Core.SBE_Encoder_Output_Format; } set { Core.SBE_Encoder_Output_Format = value; } }

        [Category("Stream Buffer Engine")]
        public bool SBE_Encoder_CaptureMode { get { return Core.SBE_Encoder_CaptureMode; } set { Core.SBE_Encoder_CaptureMode = value; } }

        /// <summary>
        /// The raw IntPtr handle is forwarded as given, with no check that it refers to a live
        /// window and no release or ownership taken here.
        /// </summary>
        [Category("Stream Buffer Engine")]
        public IntPtr SBE_Player_Screen_Handle { get { return Core.SBE_Player_Screen_Handle; } set { Core.SBE_Player_Screen_Handle = value; } }

        /// <summary>
        /// Width and height are separate ints with no coupling to the handle or to each other at
        /// this level.
        /// </summary>
        [Category("Stream Buffer Engine")]
        public int SBE_Player_Screen_Width { get { return Core.SBE_Player_Screen_Width; } set { Core.SBE_Player_Screen_Width = value; } }

        [Category("Stream Buffer Engine")]
        public int SBE_Player_Screen_Height { get { return Core.SBE_Player_Screen_Height; } set { Core.SBE_Player_Screen_Height = value; } }

        /// <summary>
        /// The muxer name is a string passed to Core unchanged.
        /// </summary>
        [Category("DirectCapture")]
        public string DirectCapture_Muxer { get { return Core.DirectCapture_Muxer; } set { Core.DirectCapture_Muxer = value; } }

        /// <summary>
        /// The MP4 CUDA properties mirror many names in the MP4 / H264 / AAC group further down but
        /// map to distinct Core members, so changing one group leaves the other as it was.
        /// </summary>
        [Category("MP4 CUDA")]
        public VisioForge.Types.VFCUDAH264LevelIDC MP4_CUDA_Video_Level { get { return Core.MP4_CUDA_Video_Level; } set { Core.MP4_CUDA_Video_Level = value; } }

        [Category("MP4 CUDA")]
        public VisioForge.Types.VFCUDAH264ProfileIDC MP4_CUDA_Video_Profile { get { return Core.MP4_CUDA_Video_Profile; } set { Core.MP4_CUDA_Video_Profile = value; } }

        [Category("MP4 CUDA")]
        public VisioForge.Types.VFCUDAH264RateControl MP4_CUDA_Video_RateControl { get { return Core.MP4_CUDA_Video_RateControl; } set { Core.MP4_CUDA_Video_RateControl = value; } }

        [Category("MP4 CUDA")]
        public VisioForge.Types.VFCUDAH264MBEncoding MP4_CUDA_Video_MBEncoding { get { return Core.MP4_CUDA_Video_MBEncoding; } set { Core.MP4_CUDA_Video_MBEncoding = value; } }

        /// <summary>
        /// Bitrate and BitrateAuto are stored separately; no code here disables one when the other
        /// is set.
        /// </summary>
        [Category("MP4 CUDA")]
        public int MP4_CUDA_Video_Bitrate { get { return Core.MP4_CUDA_Video_Bitrate; } set { Core.MP4_CUDA_Video_Bitrate = value; } }

        [Category("MP4 CUDA")]
        public bool MP4_CUDA_Video_GOP { get { return Core.MP4_CUDA_Video_GOP; } set { Core.MP4_CUDA_Video_GOP = value; } }

        [Category("MP4 CUDA")]
        public bool MP4_CUDA_Video_Deblocking { get { return Core.MP4_CUDA_Video_Deblocking; } set { Core.MP4_CUDA_Video_Deblocking = value; } }

        [Category("MP4 CUDA")]
        public bool MP4_CUDA_Video_BitrateAuto { get { return Core.MP4_CUDA_Video_BitrateAuto; } set { Core.MP4_CUDA_Video_BitrateAuto = value; } }

        /// <summary>
        /// IDR and P period values are forwarded as raw ints with no range or ordering check
        /// between them.
        /// </summary>
        [Category("MP4 CUDA")]
        public int MP4_CUDA_Video_IDR_Period { get { return Core.MP4_CUDA_Video_IDR_Period; } set { Core.MP4_CUDA_Video_IDR_Period = value; } }

        [Category("MP4 CUDA")]
        public int MP4_CUDA_Video_P_Period { get { return Core.MP4_CUDA_Video_P_Period; } set { Core.MP4_CUDA_Video_P_Period = value; } }

        [Category("MP4 CUDA")]
        public VisioForge.Types.VFCUDAVideoEncoder MP4_CUDA_Video_Encoder { get { return Core.MP4_CUDA_Video_Encoder; } set { Core.MP4_CUDA_Video_Encoder = value; } }

        /// <summary>
        /// No check here that the peak bitrate is at least MP4_CUDA_Video_Bitrate; both values go
        /// to Core as set.
        /// </summary>
        [Category("MP4 CUDA")]
        public int MP4_CUDA_Video_Peak_Bitrate { get { return Core.MP4_CUDA_Video_Peak_Bitrate; } set { Core.MP4_CUDA_Video_Peak_Bitrate = value; } }

        [Category("MP4 CUDA")]
        public bool MP4_CUDA_Video_ForceIDR { get { return Core.MP4_CUDA_Video_ForceIDR; } set { Core.MP4_CUDA_Video_ForceIDR = value; } }

        [Category("MP4 CUDA")]
        public bool MP4_CUDA_Video_Deinterlace { get { return Core.MP4_CUDA_Video_Deinterlace; } set { Core.MP4_CUDA_Video_Deinterlace = value; } }

        [Category("MP4 CUDA")]
        public bool MP4_CUDA_Video_ForceIntra { get { return Core.MP4_CUDA_Video_ForceIntra; } set { Core.MP4_CUDA_Video_ForceIntra = value; } }

        [Category("MP4 CUDA")]
        public VisioForge.Types.VFCUDAH264FieldEncoding MP4_CUDA_Video_FieldEncoding { get { return Core.MP4_CUDA_Video_FieldEncoding; } set { Core.MP4_CUDA_Video_FieldEncoding = value; } }

        /// <summary>
        /// The three QP levels for P, B and intra frames are independent ints, forwarded without
        /// range limits.
        /// </summary>
        [Category("MP4 CUDA")]
        public int MP4_CUDA_Video_QPLevel_InterP { get { return Core.MP4_CUDA_Video_QPLevel_InterP; } set { Core.MP4_CUDA_Video_QPLevel_InterP = value; } }

        [Category("MP4 CUDA")]
        public int MP4_CUDA_Video_QPLevel_InterB { get { return Core.MP4_CUDA_Video_QPLevel_InterB; } set { Core.MP4_CUDA_Video_QPLevel_InterB = value; } }

        [Category("MP4 CUDA")]
        public int MP4_CUDA_Video_QPLevel_Intra { get { return Core.MP4_CUDA_Video_QPLevel_Intra; } set { Core.MP4_CUDA_Video_QPLevel_Intra = value; } }

        [Category("MP4 CUDA")]
        public bool MP4_CUDA_Video_MultiGPU { get { return Core.MP4_CUDA_Video_MultiGPU; } set { Core.MP4_CUDA_Video_MultiGPU = value; } }

        /// <summary>
        /// The forced GPU index is stored alongside the MultiGPU flag; neither property reads or
        /// adjusts the other.
        /// </summary>
        [Category("MP4 CUDA")]
        public int MP4_CUDA_Video_ForceGPU_ID { get { return Core.MP4_CUDA_Video_ForceGPU_ID; } set { Core.MP4_CUDA_Video_ForceGPU_ID = value; } }

        /// <summary>
        /// These AAC audio settings belong to the CUDA output path and are separate Core members
        /// from the MP4_Audio_AAC_* properties below.
        /// </summary>
        [Category("MP4 CUDA")]
        public VisioForge.Types.VFAACVersion MP4_CUDA_Audio_AAC_Version { get { return Core.MP4_CUDA_Audio_AAC_Version; } set { Core.MP4_CUDA_Audio_AAC_Version = value; } }

        [Category("MP4 CUDA")]
        public VisioForge.Types.VFAACObject MP4_CUDA_Audio_AAC_Object { get { return Core.MP4_CUDA_Audio_AAC_Object; } set { Core.MP4_CUDA_Audio_AAC_Object = value; } }

        [Category("MP4 CUDA")]
        public VisioForge.Types.VFAACOutput MP4_CUDA_Audio_AAC_Output { get { return Core.MP4_CUDA_Audio_AAC_Output; } set { Core.MP4_CUDA_Audio_AAC_Output = value; } }

        [Category("MP4 CUDA")]
        public int MP4_CUDA_Audio_AAC_Bitrate { get { return Core.MP4_CUDA_Audio_AAC_Bitrate; } set { Core.MP4_CUDA_Audio_AAC_Bitrate = value; } }

        /// <summary>
        /// Barcode reading is controlled by the enable flag and the type enum, each forwarded on
        /// its own.
        /// </summary>
        [Category("Barcode")]
        public bool Barcode_Reader_Enabled { get { return Core.Barcode_Reader_Enabled; } set { Core.Barcode_Reader_Enabled = value; } }

        [Category("Barcode")]
        public VisioForge.Types.VFBarcodeType Barcode_Reader_Type { get { return Core.Barcode_Reader_Type; } set { Core.Barcode_Reader_Type = value; } }

        /// <summary>
        /// The password is forwarded as a plain string property and, like every property here, is
        /// visible and editable through the property grid.
        /// </summary>
        [Category("Encryption")]
        public string Encryption_Password { get { return Core.Encryption_Password; } set { Core.Encryption_Password = value; } }

        [Category("Encryption")]
        public VisioForge.Types.VFEncryptionFormat Encryption_Format { get { return Core.Encryption_Format; } set { Core.Encryption_Format = value; } }

        /// <summary>
        /// The key string is passed to Core verbatim, with no format check at this level.
        /// </summary>
        [Category("Encryption")]
        public string Encryption_LicenseKey { get { return Core.Encryption_LicenseKey; } set { Core.Encryption_LicenseKey = value; } }

        /// <summary>
        /// The face tracking settings form one group; each value reaches Core as set, with no
        /// clamping of window size or scale factor here.
        /// </summary>
        [Category("Face tracking")]
        public bool FaceTracking_Enabled { get { return Core.FaceTracking_Enabled; } set { Core.FaceTracking_Enabled = value; } }

        [Category("Face tracking")]
        public int FaceTracking_MinimumWindowSize { get { return Core.FaceTracking_MinimumWindowSize; } set { Core.FaceTracking_MinimumWindowSize = value; } }

        [Category("Face tracking")]
        public VisioForge.Types.AFCamshiftMode FaceTracking_ColorMode { get { return Core.FaceTracking_ColorMode; } set { Core.FaceTracking_ColorMode = value; } }

        [Category("Face tracking")]
        public VisioForge.Types.AFObjectDetectorSearchMode FaceTracking_SearchMode { get { return Core.FaceTracking_SearchMode; } set { Core.FaceTracking_SearchMode = value; } }

        /// <summary>
        /// The only float in the group; it is forwarded without rounding or bounds.
        /// </summary>
        [Category("Face tracking")]
        public float FaceTracking_ScaleFactor { get { return Core.FaceTracking_ScaleFactor; } set { Core.FaceTracking_ScaleFactor = value; } }

        [Category("Face tracking")]
        public VisioForge.Types.AFObjectDetectorScalingMode FaceTracking_ScalingMode { get { return Core.FaceTracking_ScalingMode; } set { Core.FaceTracking_ScalingMode = value; } }

        [Category("Face tracking")]
        public bool FaceTracking_Highlight { get { return Core.FaceTracking_Highlight; } set { Core.FaceTracking_Highlight = value; } }

        /// <summary>
        /// The MP4 / H264 / AAC group is the non-CUDA counterpart of the MP4 CUDA group above; both
        /// sets live in Core side by side.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public VisioForge.Types.VFH264Level MP4_Video_Level { get { return Core.MP4_Video_Level; } set { Core.MP4_Video_Level = value; } }

        [Category("MP4 / H264 / AAC")]
        public VisioForge.Types.VFH264Profile MP4_Video_Profile { get { return Core.MP4_Video_Profile; } set { Core.MP4_Video_Profile = value; } }
        
        [Category("MP4 / H264 / AAC")]
        public VisioForge.Types.VFH264TargetUsage MP4_Video_Target_Usage { get { return Core.MP4_Video_Target_Usage; } set { Core.MP4_Video_Target_Usage = value; } }

        [Category("MP4 / H264 / AAC")]
        public VisioForge.Types.VFH264TimeType MP4_Video_Sequential_Timing { get { return Core.MP4_Video_Sequential_Timing; } set { Core.MP4_Video_Sequential_Timing = value; } }

        [Category("MP4 / H264 / AAC")]
        public VisioForge.Types.VFH264RateControl MP4_Video_RateControl { get { return Core.MP4_Video_RateControl; } set { Core.MP4_Video_RateControl = value; } }

        [Category("MP4 / H264 / AAC")]
        public VisioForge.Types.VFH264MBEncoding MP4_Video_MBEncoding { get { return Core.MP4_Video_MBEncoding; } set { Core.MP4_Video_MBEncoding = value; } }

        [Category("MP4 / H264 / AAC")]
        public int MP4_Video_Bitrate { get { return Core.MP4_Video_Bitrate; } set { Core.MP4_Video_Bitrate = value; } }

        /// <summary>
        /// Max and min bitrates are forwarded independently; nothing here enforces that MinBitrate
        /// stays at or below MaxBitrate or that Bitrate falls between them.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public int MP4_Video_MaxBitrate { get { return Core.MP4_Video_MaxBitrate; } set { Core.MP4_Video_MaxBitrate = value; } }

        [Category("MP4 / H264 / AAC")]
        public int MP4_Video_MinBitrate { get { return Core.MP4_Video_MinBitrate; } set { Core.MP4_Video_MinBitrate = value; } }

        [Category("MP4 / H264 / AAC")]
        public bool MP4_Video_GOP { get { return Core.MP4_Video_GOP; } set { Core.MP4_Video_GOP = value; } }

        [Category("MP4 / H264 / AAC")]
        public bool MP4_Video_Deblocking { get { return Core.MP4_Video_Deblocking; } set { Core.MP4_Video_Deblocking = value; } }

        [Category("MP4 / H264 / AAC")]
        public bool MP4_Video_BitrateAuto { get { return Core.MP4_Video_BitrateAuto; } set { Core.MP4_Video_BitrateAuto = value; } }

        [Category("MP4 / H264 / AAC")]
        public int MP4_Video_IDR_Period { get { return Core.MP4_Video_IDR_Period; } set { Core.MP4_Video_IDR_Period = value; } }

        [Category("MP4 / H264 / AAC")]
        public int MP4_Video_P_Period { get { return Core.MP4_Video_P_Period; } set { Core.MP4_Video_P_Period = value; } }

        /// <summary>
        /// These AAC values are separate from MP4_CUDA_Audio_AAC_*, so settings made for one MP4
        /// path do not carry over to the other.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public VisioForge.Types.VFAACVersion MP4_Audio_AAC_Version { get { return Core.MP4_Audio_AAC_Version; } set { Core.MP4_Audio_AAC_Version = value; } }

        [Category("MP4 / H264 / AAC")]
        public VisioForge.Types.VFAACObject MP4_Audio_AAC_Object { get { return Core.MP4_Audio_AAC_Object; } set { Core.MP4_Audio_AAC_Object = value; } }

        [Category("MP4 / H264 / AAC")]
        public VisioForge.Types.VFAACOutput MP4_Audio_AAC_Output { get { return Core.MP4_Audio_AAC_Output; } set { Core.MP4_Audio_AAC_Output = value; } }

        [Category("MP4 / H264 / AAC")]
        public int MP4_Audio_AAC_Bitrate { get { return Core.MP4_Audio_AAC_Bitrate; } set { Core.MP4_Audio_AAC_Bitrate = value; } }

        [Category("MP4 / H264 / AAC")]
        public VisioForge.Types.VFH264PictureType MP4_Video_PictureType { get { return Core.MP4_Video_PictureType; } set { Core.MP4_Video_PictureType = value; } }

        /// <summary>
        /// A single boolean flag forwarded to Core; any effect it has on the other MP4 settings is
        /// decided there.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public bool MP4_LegacyCodecs { get { return Core.MP4_LegacyCodecs; } set { Core.MP4_LegacyCodecs = value; } }

        /// <summary>
        /// The buffer size is a raw int forwarded without unit conversion or range check.
        /// </summary>
        [Category("MP4 / H264 / AAC")]
        public int MP4_Video_VBV_Buffer_Size { get { return Core.MP4_Video_VBV_Buffer_Size; } set { Core.MP4_Video_VBV_Buffer_Size = value; } }

        /// <summary>
        /// The path string is stored in Core unchanged; no existence check on the folder happens
        /// here.
        /// </summary>
        [Category("VLC")]
        public string VLC_Path { get { return Core.VLC_Path; } set { Core.VLC_Path = value; } }

        /// <summary>
        /// The FLAC group holds three coding flags and five integer parameters, each forwarded to
        /// its own Core member.
        /// </summary>
        [Category("FLAC")]
        public bool FLAC_MidSideCoding { get { return Core.FLAC_MidSideCoding; } set { Core.FLAC_MidSideCoding = value; } }

        [Category("FLAC")]
        public bool FLAC_AdaptiveMidSideCoding { get { return Core.FLAC_AdaptiveMidSideCoding; } set { Core.FLAC_AdaptiveMidSideCoding = value; } }

        [Category("FLAC")]
        public bool FLAC_ExhaustiveModelSearch { get { return Core.FLAC_ExhaustiveModelSearch; } set { Core.FLAC_ExhaustiveModelSearch = value; } }

        [Category("FLAC")]
        public int FLAC_LPCOrder { get { return Core.FLAC_LPCOrder; } set { Core.FLAC_LPCOrder = value; } }

        [Category("FLAC")]
        public int FLAC_BlockSize { get { return Core.FLAC_BlockSize; } set { Core.FLAC_BlockSize = value; } }

        [Category("FLAC")]
        public int FLAC_Level { get { return Core.FLAC_Level; } set { Core.FLAC_Level = value; } }

        /// <summary>
        /// RiceMin and RiceMax are set independently; nothing here checks that the minimum stays at
        /// or below the maximum.
        /// </summary>
        [Category("FLAC")]
        public int FLAC_RiceMin { get { return Core.FLAC_RiceMin; } set { Core.FLAC_RiceMin = value; } }

        [Category("FLAC")]
        public int FLAC_RiceMax { get { return Core.FLAC_RiceMax; } set { Core.FLAC_RiceMax = value; } }

        /// <summary>
        /// Read from a static member of VideoCaptureCore rather than from Core, so the value does
        /// not depend on this control instance; the property has no setter and shows as read-only
        /// in the grid.
        /// </summary>
        [Category("SDK info")]
        public Version SDK_Version { get { return VideoCaptureCore.SDK_Version; } }

        /// <summary>
        /// Also static and getter-only, so the grid cannot edit it and every VideoCapture instance
        /// reports the same value.
        /// </summary>
        [Category("SDK info")]
        public string SDK_State { get { return VideoCaptureCore.SDK_State; } }

        /// <summary>
        /// The Speex settings are plain ints and one enum forwarded to Core with no range checks
        /// here.
        /// </summary>
        [Category("Speex")]
        public int Speex_BitRate { get { return Core.Speex_BitRate; } set { Core.Speex_BitRate = value; } }

        /// <summary>
        /// No check here that the maximum bitrate is at least Speex_BitRate; both reach Core as
        /// set.
        /// </summary>
        [Category("Speex")]
        public int Speex_MaxBitRate { get { return Core.Speex_MaxBitRate; } set { Core.Speex_MaxBitRate = value; } }

        [Category("Speex")]
        public int Speex_Complexity { get { return Core.Speex_Complexity; } set { Core.Speex_Complexity = value; } }

        [Category("Speex")]
        public VisioForge.Types.SpeexEncodeMode Speex_Mode { get { return Core.Speex_Mode; } set { Core.Speex_Mode = value; } }
    }
}
