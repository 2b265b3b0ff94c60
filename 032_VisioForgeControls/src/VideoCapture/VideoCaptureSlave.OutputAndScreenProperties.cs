/*
 * Exposes the motion-detection, MPEG decoder, network-streaming, virtual-camera, Decklink input
 * and output, output-file, picture-in-picture, screen-capture and video-renderer settings of
 * VideoCaptureSlave as public read/write properties. Each property is a plain pass-through to a
 * private backing field: the getter returns the field and the setter overwrites it. There is no
 * validation, clamping, change event or other side effect. Setting a property therefore does
 * nothing by itself; the stored value matters only when code reads the field. The only attribute,
 * XmlIgnore, keeps Screen_Capture_Window_Handle out of XmlSerializer output.
 */
namespace VisioForge.Controls.VideoCapture
{
    using VisioForge.Shared;
    using VisioForge.Types;
    using System;
    using System.Xml.Serialization;
    using System.Windows.Forms;

    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// The motion-detection flags are stored independently, and no rule here ties one to
        /// another. Enabling both greyscale and red comparison, for example, keeps both values
        /// exactly as set.
        /// </summary>
        public bool MotionDetection_Compare_Greyscale
        {
            get { return _motionDetectionCompareGreyscale; }
            set { _motionDetectionCompareGreyscale = value; }
        }

        public bool MotionDetection_Compare_Red
        {
            get { return _motionDetectionCompareRed; }
            set { _motionDetectionCompareRed = value; }
        }

        /// <summary>
        /// Turning frame dropping on or off does not touch MotionDetection_DropFrames_Threshold, so
        /// the threshold keeps its last value whichever way this flag is set.
        /// </summary>
        public bool MotionDetection_DropFrames_Enabled
        {
            get { return _motionDetectionDropFramesEnabled; }
            set { _motionDetectionDropFramesEnabled = value; }
        }

        /// <summary>
        /// Any int is accepted, including zero and negative values, because the setter enforces no
        /// range.
        /// </summary>
        public int MotionDetection_DropFrames_Threshold
        {
            get { return _motionDetectionDropFramesThreshold; }
            set { _motionDetectionDropFramesThreshold = value; }
        }

        public bool MotionDetection_Enabled
        {
            get { return _motionDetectionEnabled; }
            set { _motionDetectionEnabled = value; }
        }

        /// <summary>
        /// The interval is stored unchecked, so zero or a negative count is kept as given.
        /// </summary>
        public int MotionDetection_FrameInterval
        {
            get { return _motionDetectionFrameInterval; }
            set { _motionDetectionFrameInterval = value; }
        }

        public VFMotionCHLColor MotionDetection_Highlight_Color
        {
            get { return _motionDetectionHighlightColor; }
            set { _motionDetectionHighlightColor = value; }
        }

        /// <summary>
        /// The highlight flag, color and threshold are three separate fields. Disabling
        /// highlighting leaves the color and threshold unchanged.
        /// </summary>
        public bool MotionDetection_Highlight_Enabled
        {
            get { return _motionDetectionHighlightEnabled; }
            set { _motionDetectionHighlightEnabled = value; }
        }

        public int MotionDetection_Highlight_Threshold
        {
            get { return _motionDetectionHighlightThreshold; }
            set { _motionDetectionHighlightThreshold = value; }
        }

        /// <summary>
        /// Matrix height and width are set separately and not checked against each other or against
        /// zero. A height of 0 with a width of 8 is stored as is.
        /// </summary>
        public int MotionDetection_Matrix_Height
        {
            get { return _motionDetectionMatrixHeight; }
            set { _motionDetectionMatrixHeight = value; }
        }

        public int MotionDetection_Matrix_Width
        {
            get { return _motionDetectionMatrixWidth; }
            set { _motionDetectionMatrixWidth = value; }
        }

        /// <summary>
        /// Decoder names are kept verbatim; a null or empty string is stored without complaint.
        /// </summary>
        public string MPEG_Audio_Decoder
        {
            get { return _mpegAudioDecoder; }
            set { _mpegAudioDecoder = value; }
        }

        public string MPEG_Video_Decoder
        {
            get { return _mpegVideoDecoder; }
            set { _mpegVideoDecoder = value; }
        }

        public bool MultiScreen_Enabled
        {
            get { return _multiScreenEnabled; }
            set { _multiScreenEnabled = value; }
        }

        public bool Network_Streaming_Audio_Enabled
        {
            get { return _networkStreamingAudioEnabled; }
            set { _networkStreamingAudioEnabled = value; }
        }

        /// <summary>
        /// Network_Streaming_Enabled and Network_Streaming_Audio_Enabled are separate fields.
        /// Setting one never changes the other.
        /// </summary>
        public bool Network_Streaming_Enabled
        {
            get { return _networkStreamingEnabled; }
            set { _networkStreamingEnabled = value; }
        }

        public VFNetworkStreamingFormat Network_Streaming_Format
        {
            get { return _networkStreamingFormat; }
            set { _networkStreamingFormat = value; }
        }

        /// <summary>
        /// The client limit is stored as any int, with no lower or upper bound applied.
        /// </summary>
        public int Network_Streaming_WMV_Maximum_Clients
        {
            get { return _networkStreamingWMVMaximumClients; }
            set { _networkStreamingWMVMaximumClients = value; }
        }

        /// <summary>
        /// The port is not checked against the 0 to 65535 TCP/UDP range. A value such as 70000 or
        /// -1 is stored unchanged.
        /// </summary>
        public int Network_Streaming_Network_Port
        {
            get { return _networkStreamingNetworkPort; }
            set { _networkStreamingNetworkPort = value; }
        }

        public string Network_Streaming_URL
        {
            get { return _networkStreamingURL; }
            set { _networkStreamingURL = value; }
        }

        /// <summary>
        /// This flag and Network_Streaming_WMV_Profile_FileName are independent. Setting the flag
        /// to true does not clear the profile file name, and the reverse is also true.
        /// </summary>
        public bool Network_Streaming_WMV_UseMain_WMV_Settings
        {
            get { return _networkStreamingWMVUseMainWMVSettings; }
            set { _networkStreamingWMVUseMainWMVSettings = value; }
        }

        public string Network_Streaming_WMV_Profile_FileName
        {
            get { return _networkStreamingWMVProfileFileName; }
            set { _networkStreamingWMVProfileFileName = value; }
        }

        public bool Virtual_Camera_Output_Enabled
        {
            get { return _virtualCameraOutputEnabled; }
            set { _virtualCameraOutputEnabled = value; }
        }

        /// <summary>
        /// The key is held in the field aw4j7WCmYj exactly as passed, including null.
        /// </summary>
        public string Virtual_Camera_Output_LicenseKey
        {
            get { return aw4j7WCmYj; }
            set { aw4j7WCmYj = value; }
        }

        public DecklinkInput Decklink_Input
        {
            get { return _decklinkInput; }
            set { _decklinkInput = value; }
        }

        /// <summary>
        /// The IRE and SMPTE input flags are separate booleans, so both may be true at the same
        /// time.
        /// </summary>
        public bool Decklink_Input_IREUSA
        {
            get { return _decklinkInputIREUSA; }
            set { _decklinkInputIREUSA = value; }
        }

        public bool Decklink_Input_SMPTE
        {
            get { return _decklinkInputSMPTE; }
            set { _decklinkInputSMPTE = value; }
        }

        public DecklinkCaptureTimecodeSource Decklink_Input_Capture_Timecode_Source
        {
            get { return _decklinkInputCaptureTimecodeSource; }
            set { _decklinkInputCaptureTimecodeSource = value; }
        }

        /// <summary>
        /// Enabling Decklink output leaves every other Decklink_Output_ value as last set. The
        /// enum-typed properties accept any value of their enum type without further checks.
        /// </summary>
        public bool Decklink_Output_Enabled
        {
            get { return _decklinkOutputEnabled; }
            set { _decklinkOutputEnabled = value; }
        }

        public bool Decklink_Output_DV_Encoding
        {
            get { return _decklinkOutputDVEncoding; }
            set { _decklinkOutputDVEncoding = value; }
        }

        public DecklinkAnalogOutput Decklink_Output_AnalogOutput
        {
            get { return _decklinkOutputAnalogOutput; }
            set { _decklinkOutputAnalogOutput = value; }
        }

        /// <summary>
        /// The analog IRE and SMPTE output flags are stored apart from Decklink_Output_AnalogOutput
        /// and from each other.
        /// </summary>
        public bool Decklink_Output_AnalogOutputIREUSA
        {
            get { return _decklinkOutputAnalogOutputIREUSA; }
            set { _decklinkOutputAnalogOutputIREUSA = value; }
        }

        public bool Decklink_Output_AnalogOutputSMPTE
        {
            get { return _decklinkOutputAnalogOutputSMPTE; }
            set { _decklinkOutputAnalogOutputSMPTE = value; }
        }

        public DecklinkDualLinkMode Decklink_Output_DualLinkOutputMode
        {
            get { return _decklinkOutputDualLinkOutputMode; }
            set { _decklinkOutputDualLinkOutputMode = value; }
        }

        public DecklinkSingleFieldOutputForSynchronousFrames Decklink_Output_SingleFieldOutputForSynchronousFrames
        {
            get { return _decklinkOutputSingleFieldOutputForSynchronousFrames; }
            set { _decklinkOutputSingleFieldOutputForSynchronousFrames = value; }
        }

        public DecklinkHDTVPulldownOnOutput Decklink_Output_HDTVPulldownOnOutput
        {
            get { return _decklinkOutputHDTVPulldownOnOutput; }
            set { _decklinkOutputHDTVPulldownOnOutput = value; }
        }

        public DecklinkBlackToDeckInCapture Decklink_Output_BlackToDeckInCapture
        {
            get { return _decklinkOutputBlackToDeckInCapture; }
            set { _decklinkOutputBlackToDeckInCapture = value; }
        }

        public DecklinkVideoOutputDownConversionMode Decklink_Output_VideoOutputDownConversionMode
        {
            get { return _decklinkOutputVideoOutputDownConversionMode; }
            set { _decklinkOutputVideoOutputDownConversionMode = value; }
        }

        /// <summary>
        /// This flag is kept apart from Decklink_Output_VideoOutputDownConversionMode. Changing the
        /// mode does not reset it.
        /// </summary>
        public bool Decklink_Output_VideoOutputDownConversionModeAnalogUsed
        {
            get { return _decklinkOutputVideoOutputDownConversionModeAnalogUsed; }
            set { _decklinkOutputVideoOutputDownConversionModeAnalogUsed = value; }
        }

        public bool Video_Still_Frames_Grabber_Enabled
        {
            get { return _videoStillFramesGrabberEnabled; }
            set { _videoStillFramesGrabberEnabled = value; }
        }

        /// <summary>
        /// The file name and Output_Format are not cross-checked, so a name whose extension does
        /// not match the format is stored as given.
        /// </summary>
        public string Output_Filename
        {
            get { return _outputFilename; }
            set { _outputFilename = value; }
        }

        public VFVideoCaptureOutputFormat Output_Format
        {
            get { return _outputFormat; }
            set { _outputFormat = value; }
        }

        /// <summary>
        /// PIP_Mode and PIP_AddSampleGrabbers are independent. Setting the mode does not change the
        /// sample-grabber flag.
        /// </summary>
        public VFPIPMode PIP_Mode
        {
            get { return _pipMode; }
            set { _pipMode = value; }
        }

        public bool PIP_AddSampleGrabbers
        {
            get { return _pipAddSampleGrabbers; }
            set { _pipAddSampleGrabbers = value; }
        }

        /// <summary>
        /// The four capture edges are separate ints with no ordering check. Left = 100 with Right =
        /// 50 is stored unchanged, and so are negative edges.
        /// </summary>
        public int Screen_Capture_Bottom
        {
            get { return _screenCaptureBottom; }
            set { _screenCaptureBottom = value; }
        }

        /// <summary>
        /// The rate is a double taken as given, so zero, negative values and NaN are all accepted.
        /// </summary>
        public double Screen_Capture_FrameRate
        {
            get { return _screenCaptureFrameRate; }
            set { _screenCaptureFrameRate = value; }
        }

        /// <summary>
        /// Setting full-screen capture does not modify the Left, Top, Right or Bottom values, which
        /// keep their last settings.
        /// </summary>
        public bool Screen_Capture_FullScreen
        {
            get { return _screenCaptureFullScreen; }
            set { _screenCaptureFullScreen = value; }
        }

        public bool Screen_Capture_Grab_Mouse_Cursor
        {
            get { return _screenCaptureGrabMouseCursor; }
            set { _screenCaptureGrabMouseCursor = value; }
        }

        /// <summary>
        /// The display index is not bounded by the number of attached screens or by zero.
        /// </summary>
        public int Screen_Capture_Display_Index
        {
            get { return _screenCaptureDisplayIndex; }
            set { _screenCaptureDisplayIndex = value; }
        }

        public int Screen_Capture_Left
        {
            get { return _screenCaptureLeft; }
            set { _screenCaptureLeft = value; }
        }

        public int Screen_Capture_Right
        {
            get { return _screenCaptureRight; }
            set { _screenCaptureRight = value; }
        }

        public int Screen_Capture_Top
        {
            get { return _screenCaptureTop; }
            set { _screenCaptureTop = value; }
        }

        public VFScreenCaptureMode Screen_Capture_Mode
        {
            get { return _screenCaptureMode; }
            set { _screenCaptureMode = value; }
        }

        /// <summary>
        /// XmlSerializer skips this property. A deserialized object therefore gets no handle from
        /// the XML and keeps whatever value its field already holds.
        /// </summary>
        [XmlIgnore]
        public IntPtr Screen_Capture_Window_Handle
        {
            get { return _screenCaptureWindowHandle; }
            set { _screenCaptureWindowHandle = value; }
        }

        /// <summary>
        /// The horizontal and vertical flip flags are independent, so both may be true at once.
        /// </summary>
        public bool Video_Renderer_Flip_Horizontal
        {
            get { return _videoRendererFlipHorizontal; }
            set { _videoRendererFlipHorizontal = value; }
        }

        public bool Video_Renderer_Flip_Vertical
        {
            get { return _videoRendererFlipVertical; }
            set { _videoRendererFlipVertical = value; }
        }

        /// <summary>
        /// Video_Renderer_Stretch is a plain stored flag. Changing it has no effect here on the
        /// flip settings or on any other field.
        /// </summary>
        public bool Video_Renderer_Stretch
        {
            get { return _videoRendererStretch; }
            set { _videoRendererStretch = value; }
        }
    }
}
