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
    }

    public class MotionDetectionSettings
    {
    }

    public class MotionDetectionExSettings
    {
    }

    public class VFPIPChromaKeySettings
    {
        public System.Drawing.Color Color { get; set; }

        public int Tolerance1 { get; set; }

        public int Tolerance2 { get; set; }
    }

    public class VideoRendererSettingsBase
    {
        public System.Drawing.Color BackgroundColor { get; set; }

        public string Deinterlace { get; set; }

        public string Deinterlace_EVR_Mode { get; set; }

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
    }

    public class VFFileTags
    {
    }
}
