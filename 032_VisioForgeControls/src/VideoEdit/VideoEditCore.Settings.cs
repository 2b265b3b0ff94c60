// Public settings of VideoEditCore that its pieces read and write and no piece declared, typed from the uses;
// the licence state is the trial's, as the capture core's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DirectShowLib;
using DirectShowLib.DES;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.AForge;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.Helpers;
using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.VideoEffects;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditCore
    {
        public VisioForge.Types.AudioChannelMapperSettings Audio_Channel_Mapper { get; set; }
        public bool Audio_Effects_Enabled { get; set; }
        public bool Audio_Enhancer_Enabled { get; set; }
        public bool Audio_Preview_Enabled { get; set; }
        public bool Audio_VUMeter_Enabled { get; set; }
        public bool Audio_VUMeter_Pro_Enabled { get; set; }
        public bool Barcode_Reader_Enabled { get; set; }
        public VisioForge.Types.GPUVideoEffects.ChromaKeySettings ChromaKey { get; set; }
        public VisioForge.Types.VFBarcodeType Barcode_Reader_Type { get; set; }
        public bool CustomRedist_Auto { get; set; }
        public bool CustomRedist_DisableDialog { get; set; }
        public bool CustomRedist_Enabled { get; set; }
        public string CustomRedist_Path { get; set; }
        public string Debug_Dir { get; set; }
        public bool Debug_Mode { get; set; }
        public VisioForge.Types.DecklinkOutputSettings Decklink_Output { get; set; }
        public VFVideoEditMode Mode { get; set; }
        public MotionDetectionSettings Motion_Detection { get; set; }
        public MotionDetectionExSettings Motion_DetectionEx { get; set; }
        public bool Network_Streaming_Audio_Enabled { get; set; }
        public bool Network_Streaming_Enabled { get; set; }
        public VFNetworkStreamingFormat Network_Streaming_Format { get; set; }
        public int Network_Streaming_Network_Port { get; set; }
        public IVFNetworkStreamingOutput Network_Streaming_Output { get; set; }
        public string Network_Streaming_URL { get; set; }
        public int Network_Streaming_WMV_Maximum_Clients { get; set; }
        public string Output_Filename { get; set; }
        public IVFVCBaseOutput Output_Format { get; set; }
        public static string SDK_State => "TRIAL";
        public static Version SDK_Version => typeof(VideoEditCore).Assembly.GetName().Version;
        public bool Start_DelayEnabled { get; set; }
        public VFVideoEditStatus Status { get; set; }
        public int VideoHeight { get => this.videoHeight; set => this.videoHeight = value; }
        public int VideoWidth { get => this.videoWidth; set => this.videoWidth = value; }
        public VideoCropSettings Video_Crop { get; set; }
        public bool Video_Effects_AllowMultipleStreams { get; set; }
        public bool Video_Effects_Enabled { get; set; }
        public bool Video_Effects_GPU_Enabled { get; set; }
        public double Video_FrameRate { get; set; }
        public VideoRendererSettingsBase Video_Renderer { get; set; }
        public VFRotateMode Video_Rotation { get; set; }
        public string Video_Subtitles { get; set; }
        public bool Virtual_Camera_Output_Enabled { get; set; }
        public string Virtual_Camera_Output_LicenseKey { get; set; }
    }
}
