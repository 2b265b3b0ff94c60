// Members the capture controls (034's WinForms and 035's WPF VideoCapture) forward to and no piece of the Core
// declared: each written from the controls' callers and done through the Core's own state, the settings objects
// its graph reads. A setting no state of this Core holds is kept in a property of its own (the README lists them).
using System;
using System.Collections.Generic;
using System.Linq;
using VisioForge.Types;
using VisioForge.Types.Sources;
using VisioForge.Types.VideoEffects;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        /// <summary>
        /// Raised when a capture or preview has stopped (the notice the stop raises).
        /// </summary>
        public event EventHandler<EventArgs> OnStop
        {
            add { this.onStop += value; }
            remove { this.onStop -= value; }
        }

        /// <summary>
        /// Returns the list of audio capture devices.
        /// </summary>
        public List<AudioCaptureDeviceInfo> Audio_CaptureDevices()
        {
            try
            {
                return this.mediaDevices.AudioCaptureDevices;
            }
            catch
            {
                return new List<AudioCaptureDeviceInfo>();
            }
        }

        /// <summary>
        /// Fills the formats of the selected video capture device (Video_CaptureDevice).
        /// </summary>
        public void Video_CaptureDevice_Formats_Fill()
        {
            this._videoCaptureFormats = this.Video_CaptureDevices().FirstOrDefault(d => d.Name == this.Video_CaptureDevice)?.VideoFormats ?? new List<string>();
        }

        /// <summary>
        /// Gets the formats the last Video_CaptureDevice_Formats_Fill found.
        /// </summary>
        public List<string> Video_CaptureDevice_Formats() => this._videoCaptureFormats;

        /// <summary>
        /// Fills the frame rates of the selected video capture device.
        /// </summary>
        public void Video_CaptureDevice_FrameRates_Fill()
        {
            this._videoFrameRates = this.Video_CaptureDevices().FirstOrDefault(d => d.Name == this.Video_CaptureDevice)?.VideoFrameRates ?? new List<string>();
        }

        /// <summary>
        /// Gets the frame rates the last Video_CaptureDevice_FrameRates_Fill found.
        /// </summary>
        public List<string> Video_CaptureDevice_FrameRates() => this._videoFrameRates;

        /// <summary>
        /// Adds a video effect; the frames get it while Video_Effects_Enabled is on.
        /// </summary>
        public void Video_Effects_Add(IVFVideoEffect effect)
        {
            lock (this._videoEffectsLock)
            {
                this.videoEffectsList.Add(effect);
            }
        }

        /// <summary>
        /// Gets the video effect of that name, or null.
        /// </summary>
        public IVFVideoEffect Video_Effects_Get(string name)
        {
            lock (this._videoEffectsLock)
            {
                return this.videoEffectsList.FirstOrDefault(e => e.Name == name);
            }
        }

        /// <summary>
        /// Removes all video effects.
        /// </summary>
        public void Video_Effects_Clear()
        {
            lock (this._videoEffectsLock)
            {
                this.videoEffectsList.Clear();
            }
        }

        /// <summary>
        /// Settings objects the controls' names write to while none of that kind is in place (no motion detection,
        /// an output of another kind...): one per place and kind, made on first use or the last one that left the
        /// place, kept for the Core's life.
        /// </summary>
        private readonly Dictionary<string, object> keptSettings = new Dictionary<string, object>();

        private void Keep(object settings, string place)
        {
            if (settings != null)
            {
                this.keptSettings[place + "/" + settings.GetType().Name] = settings;
            }
        }

        private object Kept(Type kind, string place)
        {
            var key = place + "/" + kind.Name;
            if (!this.keptSettings.TryGetValue(key, out var settings))
            {
                settings = Activator.CreateInstance(kind);
                this.keptSettings[key] = settings;
            }

            return settings;
        }

        private T Kept<T>(string place) where T : new() => (T)this.Kept(typeof(T), place);

        // Detection, tracking and the Decklink output are on while their settings object is set: the names write
        // to it, or, while it is off, to the one the Core keeps for it, which "Enabled" puts in place.
        private MotionDetectionExSettings MotionDetectionEx => this.Motion_DetectionEx ?? this.Kept<MotionDetectionExSettings>(nameof(this.Motion_DetectionEx));

        private FaceTrackingSettings FaceTracking => this.Face_Tracking ?? this.Kept<FaceTrackingSettings>(nameof(this.Face_Tracking));

        private DecklinkOutputSettings DecklinkOutput => this.Decklink_Output ?? this.Kept<DecklinkOutputSettings>(nameof(this.Decklink_Output));

        public bool AForge_Motion_Detection_Enabled
        {
            get => this.Motion_DetectionEx != null;
            set
            {
                this.Keep(this.Motion_DetectionEx, nameof(this.Motion_DetectionEx));
                this.Motion_DetectionEx = value ? this.MotionDetectionEx : null;
            }
        }

        public bool FaceTracking_Enabled
        {
            get => this.Face_Tracking != null;
            set
            {
                this.Keep(this.Face_Tracking, nameof(this.Face_Tracking));
                this.Face_Tracking = value ? this.FaceTracking : null;
            }
        }

        public bool Decklink_Output_Enabled
        {
            get => this.Decklink_Output != null;
            set
            {
                this.Keep(this.Decklink_Output, nameof(this.Decklink_Output));
                this.Decklink_Output = value ? this.DecklinkOutput : null;
            }
        }

        // Sources, crop and resize: made where none is set, as the graph makes Video_Crop and Video_Resize.
        private BDASourceSettings BDASource => this.BDA_Source ??= new BDASourceSettings();

        private ScreenCaptureSourceSettings ScreenCapture => this.Screen_Capture_Source ??= new ScreenCaptureSourceSettings();

        private VideoCropSettings VideoCrop => this.Video_Crop ??= new VideoCropSettings();

        private VideoResizeSettings VideoResize => this.Video_Resize ??= new VideoResizeSettings();

        /// <summary>
        /// Gets the video codecs found when the Core started (the names of the video compressors).
        /// </summary>
        public List<string> Video_Codecs() => this._videoCodecs;

        // Motion detection (AForge): Motion_DetectionEx, on while it is set
        public AFMotionDetectorType AForge_Motion_Detection_DetectorType { get => this.MotionDetectionEx.DetectorType; set => this.MotionDetectionEx.DetectorType = value; }
        public int AForge_Motion_Detection_DifferenceThreshold { get => this.MotionDetectionEx.DifferenceThreshold; set => this.MotionDetectionEx.DifferenceThreshold = value; }
        public int AForge_Motion_Detection_GridHeight { get => this.MotionDetectionEx.GridHeight; set => this.MotionDetectionEx.GridHeight = value; }
        public int AForge_Motion_Detection_GridWidth { get => this.MotionDetectionEx.GridWidth; set => this.MotionDetectionEx.GridWidth = value; }
        public System.Drawing.Color AForge_Motion_Detection_HighlightColor { get => this.MotionDetectionEx.HighlightColor; set => this.MotionDetectionEx.HighlightColor = value; }
        public bool AForge_Motion_Detection_HighlightMotionGrid { get => this.MotionDetectionEx.HighlightMotionGrid; set => this.MotionDetectionEx.HighlightMotionGrid = value; }
        public bool AForge_Motion_Detection_HighlightMotionRegions { get => this.MotionDetectionEx.HighlightMotionRegions; set => this.MotionDetectionEx.HighlightMotionRegions = value; }
        public bool AForge_Motion_Detection_KeepObjectsEdges { get => this.MotionDetectionEx.KeepObjectsEdges; set => this.MotionDetectionEx.KeepObjectsEdges = value; }
        public int AForge_Motion_Detection_MinObjectsHeight { get => this.MotionDetectionEx.MinObjectsHeight; set => this.MotionDetectionEx.MinObjectsHeight = value; }
        public int AForge_Motion_Detection_MinObjectsWidth { get => this.MotionDetectionEx.MinObjectsWidth; set => this.MotionDetectionEx.MinObjectsWidth = value; }
        public float AForge_Motion_Detection_MotionAmountToHighlight { get => this.MotionDetectionEx.MotionAmountToHighlight; set => this.MotionDetectionEx.MotionAmountToHighlight = value; }
        public AFMotionProcessorType AForge_Motion_Detection_ProcessorType { get => this.MotionDetectionEx.ProcessorType; set => this.MotionDetectionEx.ProcessorType = value; }
        public bool AForge_Motion_Detection_SuppressNoise { get => this.MotionDetectionEx.SuppressNoise; set => this.MotionDetectionEx.SuppressNoise = value; }

        // Face tracking: Face_Tracking, on while it is set
        public AFCamshiftMode FaceTracking_ColorMode { get => this.FaceTracking.ColorMode; set => this.FaceTracking.ColorMode = value; }
        public bool FaceTracking_Highlight { get => this.FaceTracking.Highlight; set => this.FaceTracking.Highlight = value; }
        public int FaceTracking_MinimumWindowSize { get => this.FaceTracking.MinimumWindowSize; set => this.FaceTracking.MinimumWindowSize = value; }
        public float FaceTracking_ScaleFactor { get => this.FaceTracking.ScaleFactor; set => this.FaceTracking.ScaleFactor = value; }
        public AFObjectDetectorScalingMode FaceTracking_ScalingMode { get => this.FaceTracking.ScalingMode; set => this.FaceTracking.ScalingMode = value; }
        public AFObjectDetectorSearchMode FaceTracking_SearchMode { get => this.FaceTracking.SearchMode; set => this.FaceTracking.SearchMode = value; }

        // Decklink output: Decklink_Output, on while it is set
        public DecklinkAnalogOutput Decklink_Output_AnalogOutput { get => this.DecklinkOutput.AnalogOutput; set => this.DecklinkOutput.AnalogOutput = value; }
        public bool Decklink_Output_AnalogOutputIREUSA { get => this.DecklinkOutput.AnalogOutputIREUSA; set => this.DecklinkOutput.AnalogOutputIREUSA = value; }
        public bool Decklink_Output_AnalogOutputSMPTE { get => this.DecklinkOutput.AnalogOutputSMPTE; set => this.DecklinkOutput.AnalogOutputSMPTE = value; }
        public DecklinkBlackToDeckInCapture Decklink_Output_BlackToDeckInCapture { get => this.DecklinkOutput.BlackToDeckInCapture; set => this.DecklinkOutput.BlackToDeckInCapture = value; }
        public bool Decklink_Output_DV_Encoding { get => this.DecklinkOutput.DVEncoding; set => this.DecklinkOutput.DVEncoding = value; }
        public DecklinkDualLinkMode Decklink_Output_DualLinkOutputMode { get => this.DecklinkOutput.DualLinkOutputMode; set => this.DecklinkOutput.DualLinkOutputMode = value; }
        public DecklinkHDTVPulldownOnOutput Decklink_Output_HDTVPulldownOnOutput { get => this.DecklinkOutput.HDTVPulldownOnOutput; set => this.DecklinkOutput.HDTVPulldownOnOutput = value; }
        public DecklinkSingleFieldOutputForSynchronousFrames Decklink_Output_SingleFieldOutputForSynchronousFrames { get => this.DecklinkOutput.SingleFieldOutputForSynchronousFrames; set => this.DecklinkOutput.SingleFieldOutputForSynchronousFrames = value; }
        public DecklinkVideoOutputDownConversionMode Decklink_Output_VideoOutputDownConversionMode { get => this.DecklinkOutput.VideoOutputDownConversionMode; set => this.DecklinkOutput.VideoOutputDownConversionMode = value; }
        public bool Decklink_Output_VideoOutputDownConversionModeAnalogUsed { get => this.DecklinkOutput.VideoOutputDownConversionModeAnalogUsed; set => this.DecklinkOutput.VideoOutputDownConversionModeAnalogUsed = value; }

        // Digital TV source: BDA_Source
        public string BDA_Receiver_Name { get => this.BDASource.ReceiverName; set => this.BDASource.ReceiverName = value; }
        public VFBDAType BDA_SourceType { get => this.BDASource.SourceType; set => this.BDASource.SourceType = value; }
        public string BDA_Source_Name { get => this.BDASource.SourceName; set => this.BDASource.SourceName = value; }

        // Screen source: Screen_Capture_Source
        public bool Screen_Capture_AllowDesktopDuplicationEngine { get => this.ScreenCapture.AllowDesktopDuplicationEngine; set => this.ScreenCapture.AllowDesktopDuplicationEngine = value; }
        public int Screen_Capture_Bottom { get => this.ScreenCapture.Bottom; set => this.ScreenCapture.Bottom = value; }
        public int Screen_Capture_Display_Index { get => this.ScreenCapture.DisplayIndex; set => this.ScreenCapture.DisplayIndex = value; }
        public double Screen_Capture_FrameRate { get => this.ScreenCapture.FrameRate; set => this.ScreenCapture.FrameRate = value; }
        public bool Screen_Capture_FullScreen { get => this.ScreenCapture.FullScreen; set => this.ScreenCapture.FullScreen = value; }
        public bool Screen_Capture_Grab_Mouse_Cursor { get => this.ScreenCapture.GrabMouseCursor; set => this.ScreenCapture.GrabMouseCursor = value; }
        public int Screen_Capture_Left { get => this.ScreenCapture.Left; set => this.ScreenCapture.Left = value; }
        public VFScreenCaptureMode Screen_Capture_Mode { get => this.ScreenCapture.Mode; set => this.ScreenCapture.Mode = value; }
        public int Screen_Capture_Right { get => this.ScreenCapture.Right; set => this.ScreenCapture.Right = value; }
        public int Screen_Capture_Top { get => this.ScreenCapture.Top; set => this.ScreenCapture.Top = value; }
        public IntPtr Screen_Capture_Window_Handle { get => this.ScreenCapture.WindowHandle; set => this.ScreenCapture.WindowHandle = value; }

        // Crop and resize: Video_Crop, Video_Resize
        public int Video_Crop_Bottom { get => this.VideoCrop.Bottom; set => this.VideoCrop.Bottom = value; }
        public int Video_Crop_Left { get => this.VideoCrop.Left; set => this.VideoCrop.Left = value; }
        public int Video_Crop_Right { get => this.VideoCrop.Right; set => this.VideoCrop.Right = value; }
        public int Video_Crop_Top { get => this.VideoCrop.Top; set => this.VideoCrop.Top = value; }
        public bool Video_Resize_LetterBox { get => this.VideoResize.LetterBox; set => this.VideoResize.LetterBox = value; }
        public VFResizeMode Video_Resize_Mode { get => this.VideoResize.Mode; set => this.VideoResize.Mode = value; }
        public int Video_Resize_NewHeight { get => this.VideoResize.Height; set => this.VideoResize.Height = value; }
        public int Video_Resize_NewWidth { get => this.VideoResize.Width; set => this.VideoResize.Width = value; }

        // Video renderer: Video_Renderer
        public System.Drawing.Color Video_Renderer_BackgroundColor { get => this.Video_Renderer.BackgroundColor; set => this.Video_Renderer.BackgroundColor = value; }
        public bool Video_Renderer_Flip_Horizontal { get => this.Video_Renderer.Flip_Horizontal; set => this.Video_Renderer.Flip_Horizontal = value; }
        public bool Video_Renderer_Flip_Vertical { get => this.Video_Renderer.Flip_Vertical; set => this.Video_Renderer.Flip_Vertical = value; }
        public int Video_Renderer_RotationAngle { get => this.Video_Renderer.RotationAngle; set => this.Video_Renderer.RotationAngle = value; }
        public VFVideoRendererStretchMode Video_Renderer_StretchMode { get => this.Video_Renderer.StretchMode; set => this.Video_Renderer.StretchMode = value; }
        public int Video_Renderer_Zoom_Ratio { get => this.Video_Renderer.Zoom_Ratio; set => this.Video_Renderer.Zoom_Ratio = value; }
        public int Video_Renderer_Zoom_ShiftX { get => this.Video_Renderer.Zoom_ShiftX; set => this.Video_Renderer.Zoom_ShiftX = value; }
        public int Video_Renderer_Zoom_ShiftY { get => this.Video_Renderer.Zoom_ShiftY; set => this.Video_Renderer.Zoom_ShiftY = value; }

        // TV tuner: what the last tuner read found
        public int TVTuner_AudioFrequency => this.tvTunerAudioFrequency;
        public VFTVTunerSubChannel TVTuner_AudioSubChannel => this.tvtuner_current_subchannel_2;
        public int TVTuner_ChannelMin => this.tvtuner_min_channel;
        public bool TVTuner_Signal => this.tvtuner_IsSignalOn;
        public int TVTuner_VideoFrequency => this.tvtuner_current_frequency;
        public VFTVTunerSubChannel TVTuner_VideoSubChannel => this.tvtuner_current_subchannel;

        // Kept only: this Core holds no state for them and its graph reads none of them (the README lists them)
        public int TVTuner_FM_Tuning_StopFrequency { get; set; }
        public string Audio_Decoder { get; set; }
        public string Video_Decoder { get; set; }
        public string DirectCapture_Muxer { get; set; }
        public bool OpenCL_Enabled { get; set; }
        public string VLC_Path { get; set; }
        public bool SBE_Encoder_CaptureMode { get; set; }
        public VFSBEOutputFormat SBE_Encoder_Output_Format { get; set; }
        public IntPtr SBE_Player_Screen_Handle { get; set; }
        public int SBE_Player_Screen_Height { get; set; }
        public int SBE_Player_Screen_Width { get; set; }
        public bool Video_AVI_10_Compatibility { get; set; }
        public VFAVIInterleaving Video_AVI_Interleaving { get; set; }
        public string Video_Codec { get; set; }
    }
}
