// Public settings of VideoCaptureCore that its pieces read and write and no piece declared.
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
using VisioForge.Types.GPUVideoEffects;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        public bool Additional_Audio_CaptureDevice_MixChannels { get; set; } = true;
        public string Audio_CaptureDevice { get => this.audioCaptureDevice; set => this.audioCaptureDevice = value; }
        public int Audio_CaptureDevice_CustomLatency { get; set; }
        public string Audio_CaptureDevice_Format { get => this.audioCaptureDeviceFormat; set => this.audioCaptureDeviceFormat = value; }
        public bool Audio_CaptureDevice_Format_UseBest { get => this.audioCaptureDeviceFormatUseBest; set => this.audioCaptureDeviceFormatUseBest = value; }
        public string Audio_CaptureDevice_Line { get => this.audioCaptureDeviceLine; set => this.audioCaptureDeviceLine = value; }
        public string Audio_CaptureDevice_MasterDevice { get; set; }
        public string Audio_CaptureDevice_MasterDevice_Format { get; set; }
        public string Audio_CaptureDevice_Path { get => this.audioCaptureDevicePath; set => this.audioCaptureDevicePath = value; }
        public VisioForge.Types.Sources.ICustomAudioSourceFilter Audio_CaptureSourceFilter { get; set; }
        public VisioForge.Types.AudioChannelMapperSettings Audio_Channel_Mapper { get => this.audioChannelMapperSettings; set => this.audioChannelMapperSettings = value; }
        public bool Audio_Effects_Enabled { get => this.audioEffectsEnabled; set => this.audioEffectsEnabled = value; }
        public bool Audio_Enhancer_Enabled { get => this.audioEnhancementEnabled; set => this.audioEnhancementEnabled = value; }
        public string Audio_OutputDevice { get => this.audioOutputDevice; set => this.audioOutputDevice = value; }
        public AudioPCMConverterSettings Audio_PCM_Converter { get => this.audioPCMConverterSettings; set => this.audioPCMConverterSettings = value; }
        public bool Audio_PlayAudio { get => this.audioPlay; set => this.audioPlay = value; }
        public bool Audio_RecordAudio { get => this.audioRecord; set => this.audioRecord = value; }
        public bool Audio_Sample_Grabber_Enabled { get => this.audioSampleGrabberEnabled; set => this.audioSampleGrabberEnabled = value; }
        public bool Audio_VUMeter_Enabled { get => this.audioVUMeterEnabled; set => this.audioVUMeterEnabled = value; }
        public bool Audio_VUMeter_Pro_Enabled { get => this.audioVUMeterProEnabled; set => this.audioVUMeterProEnabled = value; }
        public BDASourceSettings BDA_Source { get => this.bdaSourceSettings; set => this.bdaSourceSettings = value; }
        public bool Barcode_Reader_Enabled { get => this.barcodeDetectionEnabled; set => this.barcodeDetectionEnabled = value; }
        public VFBarcodeType Barcode_Reader_Type { get => this.barcodeType; set => this.barcodeType = value; }
        public ChromaKeySettings ChromaKey { get => this.chromaKeySettings; set => this.chromaKeySettings = value; }
        public bool CustomRedist_Auto { get; set; }
        public bool CustomRedist_DisableDialog { get; set; }
        public string CustomRedist_Path { get; set; }
        public CustomSourceSettings Custom_Source { get => this.customSourceSettings; set => this.customSourceSettings = value; }
        public VFDVVideoResolution DV_Decoder_Video_Resolution { get => this.dvDecoderResolution; set => this.dvDecoderResolution = value; }
        public string Debug_Dir { get => this.debugDir; set => this.debugDir = value; }
        public bool Debug_DisableMessageDialogs { get; set; }
        public bool Debug_EnableUsageTracking { get; set; }
        public bool Debug_Mode { get => this.debugMode; set => this.debugMode = value; }
        public DecklinkInput Decklink_Input { get => this.decklinkInput; set => this.decklinkInput = value; }
        public DecklinkCaptureTimecodeSource Decklink_Input_Capture_Timecode_Source { get => this.decklinkCaptureTimecodeSource; set => this.decklinkCaptureTimecodeSource = value; }
        public bool Decklink_Input_IREUSA { get; set; }
        public bool Decklink_Input_SMPTE { get; set; }
        public DecklinkOutputSettings Decklink_Output { get => this.decklinkOutputSettings; set => this.decklinkOutputSettings = value; }
        public DecklinkSourceSettings Decklink_Source { get => this.decklinkSourceSettings; set => this.decklinkSourceSettings = value; }
        public FaceTrackingSettings Face_Tracking { get => this.faceTrackingSettings; set => this.faceTrackingSettings = value; }
        public List<IVFGPUVideoEffect> GPU_Effects { get; set; }
        public IPCameraSourceSettings IP_Camera_Source { get => this.ipCameraSourceSettings; set => this.ipCameraSourceSettings = value; }
        public string MPEG_Audio_Decoder { get; set; }
        public string MPEG_Demuxer { get; set; }
        public string MPEG_Video_Decoder { get; set; }
        public VFVideoCaptureMode Mode { get => this.mode; set => this.mode = value; }
        public MotionDetectionSettings Motion_Detection { get => this.motionDetectionSettings; set => this.motionDetectionSettings = value; }
        public MotionDetectionExSettings Motion_DetectionEx { get => this.motionDetectionExSettings; set => this.motionDetectionExSettings = value; }
        public bool MultiScreen_Enabled { get; set; }
        public bool Network_Streaming_Audio_Enabled { get => this.networkStreamingAudioEnabled; set => this.networkStreamingAudioEnabled = value; }
        public bool Network_Streaming_Enabled { get => this.networkStreamingEnabled; set => this.networkStreamingEnabled = value; }
        public VFNetworkStreamingFormat Network_Streaming_Format { get => this.networkStreamingFormat; set => this.networkStreamingFormat = value; }
        public int Network_Streaming_Network_Port { get => this.networkStreamingPort; set => this.networkStreamingPort = value; }
        public IVFNetworkStreamingOutput Network_Streaming_Output { get => this.networkStreamingOutput; set => this.networkStreamingOutput = value; }
        public string Network_Streaming_URL { get => this.networkStreamingURL; set => this.networkStreamingURL = value; }
        public int Network_Streaming_WMV_Maximum_Clients { get => this.networkStreamingMaxUsers; set => this.networkStreamingMaxUsers = value; }
        public bool OSD_Enabled { get; set; }
        public string Output_Filename { get => this.outputFilename; set => this.outputFilename = value; }
        public IVFVCBaseOutput Output_Format { get => this.outputFormat; set => this.outputFormat = value; }
        public bool PIP_AddSampleGrabbers { get; set; }
        public VFPIPChromaKeySettings PIP_ChromaKeySettings { get => this.pipChromaKeySettings; set => this.pipChromaKeySettings = value; }
        public string PIP_DAR { get; set; }
        public int PIP_FrameRate { get; set; }
        public VFPIPMode PIP_Mode { get => this.pipMode; set => this.pipMode = value; }
        public System.Drawing.Color PIP_OutputFormat { get; set; }
        public VFPIPResizeQuality PIP_ResizeQuality { get => this.pipResizeQuality; set => this.pipResizeQuality = value; }
        public PushSourceSettings Push_Source { get => this.pushSourceSettings; set => this.pushSourceSettings = value; }
        /// <summary>
        /// The SDK's licence state, the same for every core: a licence key is checked per capture at Start, and the
        /// SDK itself stays a trial.
        /// </summary>
        public static string SDK_State => "TRIAL";
        public static Version SDK_Version => typeof(VideoCaptureCore).Assembly.GetName().Version;
        public ScreenCaptureSourceSettings Screen_Capture_Source { get => this.screenCaptureSourceSettings; set => this.screenCaptureSourceSettings = value; }
        public bool SeparateCapture_AutostartCapture { get => this.separateCaptureAutostart; set => this.separateCaptureAutostart = value; }
        public bool SeparateCapture_Enabled { get; set; }
        public long SeparateCapture_FileSizeThreshold { get => this.separateCaptureFileSizeThreshold; set => this.separateCaptureFileSizeThreshold = value; }
        public string SeparateCapture_Filename_Mask { get => this.separateCaptureFilenameMask; set => this.separateCaptureFilenameMask = value; }
        public bool SeparateCapture_GMFMode { get; set; }
        public VFSeparateCaptureMode SeparateCapture_Mode { get => this.separateCaptureMode; set => this.separateCaptureMode = value; }
        public VisioForge.Types.VFVideoCaptureOutputFormat SeparateCapture_OutputFormat { get; set; }
        public System.TimeSpan SeparateCapture_TimeThreshold { get => this.separateCaptureTimeThreshold; set => this.separateCaptureTimeThreshold = value; }
        public bool Start_DelayEnabled { get; set; }
        /// <summary>
        /// The licence state under the name the settings dump writes (<see cref="SDK_State"/>).
        /// </summary>
        public static string State => SDK_State;
        public VFVideoCaptureStatus Status { get => this.status; set => this.status = value; }
        public int TVTuner_Channel { get => this.tvTunerChannel; set => this.tvTunerChannel = value; }
        public int TVTuner_ChannelMax { get; set; }
        public string TVTuner_Country { get; set; }
        public int TVTuner_FM_Tuning_StartFrequency { get; set; }
        public int TVTuner_FM_Tuning_Step { get; set; }
        public int TVTuner_Frequency { get => this.tvTunerFrequency; set => this.tvTunerFrequency = value; }
        public string TVTuner_InputType { get => this.tvTunerInputType; set => this.tvTunerInputType = value; }
        public VFTVTunerMode TVTuner_Mode { get => this.tvTunerMode; set => this.tvTunerMode = value; }
        public string TVTuner_Name { get => this.tvTunerName; set => this.tvTunerName = value; }
        public VFTVTunerVideoFormat TVTuner_TVFormat { get => this.tvTunerVideoFormat; set => this.tvTunerVideoFormat = value; }
        public VFFileTags Tags { get => this.fileTags; set => this.fileTags = value; }
        public VisioForge.Types.TimeshiftSettings Timeshift_Settings { get => this.timeshiftSettings; set => this.timeshiftSettings = value; }
        public int VideoInHeight { get; set; }
        public int VideoInWidth { get; set; }
        public string Video_CaptureDevice { get => this.videoCaptureDevice; set => this.videoCaptureDevice = value; }
        public string Video_CaptureDevice_Format { get => this.videoCaptureDeviceFormat; set => this.videoCaptureDeviceFormat = value; }
        public bool Video_CaptureDevice_Format_UseBest { get => this.videoCaptureDeviceFormatUseBest; set => this.videoCaptureDeviceFormatUseBest = value; }
        public double Video_CaptureDevice_FrameRate { get => this.videoCaptureDeviceFrameRate; set => this.videoCaptureDeviceFrameRate = value; }
        public string Video_CaptureDevice_InternalMPEGEncoder_Name { get; set; }
        public bool Video_CaptureDevice_IsAudioSource { get => this.videoCaptureDeviceIsAudioSource; set => this.videoCaptureDeviceIsAudioSource = value; }
        public string Video_CaptureDevice_Path { get; set; }
        public bool Video_CaptureDevice_UseClosedCaptions { get => this.videoCaptureDeviceUseClosedCaptions; set => this.videoCaptureDeviceUseClosedCaptions = value; }
        public bool Video_CaptureDevice_UseRAWSampleGrabber { get => this.videoCaptureDeviceUseRAWSampleGrabber; set => this.videoCaptureDeviceUseRAWSampleGrabber = value; }
        public VisioForge.Types.VideoCropSettings Video_Crop { get => this.videoCropSettings; set => this.videoCropSettings = value; }
        public bool Video_Effects_AllowMultipleStreams { get; set; }
        public bool Video_Effects_Enabled { get => this.videoEffectsEnabled; set => this.videoEffectsEnabled = value; }
        public bool Video_Effects_GPU_Enabled { get => this.videoEffectsGPUEnabled; set => this.videoEffectsGPUEnabled = value; }
        public bool Video_Effects_MergeImageLogos { get; set; }
        public bool Video_Effects_MergeTextLogos { get; set; }
        public VideoRendererSettingsBase Video_Renderer { get => this.videoRendererSettings; set => this.videoRendererSettings = value; }
        public VisioForge.Types.VideoResizeSettings Video_Resize { get => this.videoResizeSettings; set => this.videoResizeSettings = value; }
        public bool Video_ResizeOrCrop_Enabled { get; set; }
        public VFRotateMode Video_Rotation { get => this.videoRotation; set => this.videoRotation = value; }
        public bool Video_Sample_Grabber_Enabled { get => this.videoSampleGrabberEnabled; set => this.videoSampleGrabberEnabled = value; }
        public bool Video_Sample_Grabber_UseForVideoEffects { get; set; }
        public bool Video_Still_Frames_Grabber_Enabled { get; set; }
        public bool Virtual_Camera_Output_Enabled { get => this.virtualCameraOutputEnabled; set => this.virtualCameraOutputEnabled = value; }
        public string Virtual_Camera_Output_LicenseKey { get; set; }
        public event System.EventHandler<VisioForge.Types.AudioFrameBufferEventArgs> OnAudioFrameBuffer;
        public event System.EventHandler<SourceConnectedEventArgs> OnSourceConnected;
        public event System.EventHandler<System.EventArgs> OnStart;
        public event System.EventHandler<VideoFrameBitmapEventArgs> OnVideoFrameBitmap;
        public event System.EventHandler<VisioForge.Types.VideoFrameBufferEventArgs> OnVideoFrameBuffer;
        public event System.EventHandler<VisioForge.Types.VideoFrameBufferEventArgs> OnVideoFrameBufferAfterEffects;
        public event System.EventHandler<VisioForge.Types.VideoFrameBufferEventArgs> OnVideoFrameBufferBeforeEffects;
    }
}
