// Written from the capture code that sets and reads them: only the members its uses show.
namespace VisioForge.Types
{
    using System;

    public class AudioPCMConverterSettings
    {
        public int BPS { get; set; }

        public int Channels { get; set; }

        public int SampleRate { get; set; }
    }

    public class AudioMixerValues
    {
        /// <summary>Level 0..1; -1 is automatic gain.</summary>
        public double MixLevel { get; set; }

        public bool Enabled { get; set; }

        public double Bass { get; set; }

        public bool Loudness { get; set; }

        public bool Mono { get; set; }

        public double Pan { get; set; }
    }

    public class DecklinkOutputSettings
    {
        public DecklinkAnalogOutput AnalogOutput { get; set; }

        public bool AnalogOutputIREUSA { get; set; }

        public bool AnalogOutputSMPTE { get; set; }

        /// <summary>
        /// The audio output connectors of the card, as the renderer passes them on.
        /// </summary>
        public int AudioOutputConnectors { get; set; }

        public DecklinkBlackToDeckInCapture BlackToDeckInCapture { get; set; }

        public bool DVEncoding { get; set; }

        public DecklinkDualLinkMode DualLinkOutputMode { get; set; }

        public DecklinkHDTVPulldownOnOutput HDTVPulldownOnOutput { get; set; }

        public DecklinkSingleFieldOutputForSynchronousFrames SingleFieldOutputForSynchronousFrames { get; set; }

        public DecklinkVideoOutputDownConversionMode VideoOutputDownConversionMode { get; set; }

        public bool VideoOutputDownConversionModeAnalogUsed { get; set; }

        public DecklinkVideoMode VideoOutputMode { get; set; }
    }

    public class DecklinkIOFeatures
    {
    }

    public class DecklinkRendererProps
    {
    }

    public class FaceTrackingSettings
    {
        public AFCamshiftMode ColorMode { get; set; }

        /// <summary>Draws the found face's rectangle onto the frame.</summary>
        public bool Highlight { get; set; }

        /// <summary>The detector's smallest window, in pixels of the 160x120 detection image.</summary>
        public int MinimumWindowSize { get; set; }

        public float ScaleFactor { get; set; }

        public AFObjectDetectorSearchMode SearchMode { get; set; }

        public AFObjectDetectorScalingMode ScalingMode { get; set; }
    }

    /// <summary>
    /// The frame-difference motion detector's settings (as the engines hand them to it).
    /// </summary>
    public class MotionDetectionSettings
    {
        public bool Enabled { get; set; }

        public bool Compare_Red { get; set; }

        public bool Compare_Green { get; set; }

        public bool Compare_Blue { get; set; }

        public bool Compare_Greyscale { get; set; }

        public bool Highlight_Enabled { get; set; }

        public VFMotionCHLColor Highlight_Color { get; set; }

        public int Highlight_Threshold { get; set; }

        public int Matrix_Width { get; set; }

        public int Matrix_Height { get; set; }

        public int FrameInterval { get; set; }

        public bool DropFrames_Enabled { get; set; }

        public int DropFrames_Threshold { get; set; }
    }

    /// <summary>
    /// The AForge motion detector's settings (as the engines hand them to it).
    /// </summary>
    public class MotionDetectionExSettings
    {
        public AFMotionDetectorType DetectorType { get; set; }

        public AFMotionProcessorType ProcessorType { get; set; }

        public int DifferenceThreshold { get; set; }

        public bool SuppressNoise { get; set; }

        public bool KeepObjectsEdges { get; set; }

        public System.Drawing.Color HighlightColor { get; set; }

        public bool HighlightMotionRegions { get; set; }

        public bool HighlightMotionGrid { get; set; }

        public int MinObjectsWidth { get; set; }

        public int MinObjectsHeight { get; set; }

        public int GridWidth { get; set; }

        public int GridHeight { get; set; }

        public float MotionAmountToHighlight { get; set; }
    }

    public class VFPIPChromaKeySettings
    {
        public System.Drawing.Color Color { get; set; }

        public int Tolerance1 { get; set; }

        public int Tolerance2 { get; set; }
    }

    public partial class VideoRendererSettingsBase
    {
        public System.Drawing.Color BackgroundColor { get; set; }

        public string Deinterlace { get; set; }

        public EVRDeinterlaceMode Deinterlace_EVR_Mode { get; set; }

        public string Deinterlace_VMR9_Mode { get; set; }

        public bool Deinterlace_VMR9_UseDefault { get; set; }

        public bool Flip_Horizontal { get; set; }

        public bool Flip_Vertical { get; set; }

        public int RotationAngle { get; set; }

        public VFVideoRendererStretchMode StretchMode { get; set; }

        public bool UseDeinterlace { get; set; }

        public VFVideoRendererInternal VideoRendererInternal { get; set; }

        public VFVideoRendererInternal Video_Renderer { get; set; }

        public int Zoom_Ratio { get; set; }

        public int Zoom_ShiftX { get; set; }

        public int Zoom_ShiftY { get; set; }
    }

    public class VideoCaptureDeviceAdjustRanges
    {
        public bool Auto { get; set; }

        public int Default { get; set; }

        public int Step { get; set; }
    }

    public class VideoCaptureDeviceAdjustValue
    {
        public bool Auto { get; set; }

        public int Value { get; set; }
    }

    public class VideoRendererVideoAdjustRanges
    {
        public float Min { get; set; }

        public float Max { get; set; }

        public float Default { get; set; }

        public float Step { get; set; }
    }

    public class VFFileTags
    {
    }
}
