// Public settings of VideoEditCore that its pieces read and write and no piece declared.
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
        public object BarcodeReader_OnBarcode { get; set; }
        public bool Barcode_Reader_Enabled { get; set; }
        public VisioForge.Types.VFBarcodeType Barcode_Reader_Type { get; set; }
        public object CustomRedist_Auto { get; set; }
        public object CustomRedist_DisableDialog { get; set; }
        public bool CustomRedist_Enabled { get; set; }
        public string CustomRedist_Path { get; set; }
        public string Debug_Dir { get; set; }
        public bool Debug_Mode { get; set; }
        public VisioForge.Types.DecklinkOutputSettings Decklink_Output { get; set; }
        public object FErrorLog_OnError { get; set; }
        public object FFMPEG_OnInfo { get; set; }
        public DirectShowLib.IPin IP_A_Mem { get; set; }
        public DirectShowLib.IPin IP_V_Mem { get; set; }
        public object Mode { get; set; }
        public object Motion_Detection { get; set; }
        public object Motion_DetectionEx { get; set; }
        public bool Network_Streaming_Audio_Enabled { get; set; }
        public bool Network_Streaming_Enabled { get; set; }
        public VFNetworkStreamingFormat Network_Streaming_Format { get; set; }
        public object Network_Streaming_Network_Port { get; set; }
        public object Network_Streaming_Output { get; set; }
        public string Network_Streaming_URL { get; set; }
        public object Network_Streaming_WMV_Maximum_Clients { get; set; }
        public string Output_Filename { get; set; }
        public object Output_Format { get; set; }
        public object SDK_State { get; set; }
        public object SDK_Version { get; set; }
        public object Start_DelayEnabled { get; set; }
        public object Status { get; set; }
        public object Subtitles_OnSubtitlesSettings { get; set; }
        public object VUMeter_OnAudioVolume { get; set; }
        public object VUMeter_OnFFTCalculated { get; set; }
        public object VUMeter_OnMaximumCalculated { get; set; }
        public int VideoHeight { get; set; }
        public int VideoWidth { get; set; }
        public object Video_Crop { get; set; }
        public object Video_Effects_AllowMultipleStreams { get; set; }
        public bool Video_Effects_Enabled { get; set; }
        public object Video_Effects_GPU_Enabled { get; set; }
        public double Video_FrameRate { get; set; }
        public VideoRendererSettingsBase Video_Renderer { get; set; }
        public object Video_Rotation { get; set; }
        public object Video_Subtitles { get; set; }
        public bool Virtual_Camera_Output_Enabled { get; set; }
        public object Virtual_Camera_Output_LicenseKey { get; set; }
    }
}
