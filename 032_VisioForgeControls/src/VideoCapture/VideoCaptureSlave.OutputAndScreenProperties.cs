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
        /// Each property here only stores and returns its own field. Setting one changes nothing
        /// else and checks no range, so values that must agree, such as a flag and its threshold,
        /// have to be kept in step by the caller.
        /// </summary>
        public bool MotionDetection_Compare_Greyscale
        {
            get { return soOjrs9RHV; }
            set { soOjrs9RHV = value; }
        }

        public bool MotionDetection_Compare_Red
        {
            get { return xYljM8RK20; }
            set { xYljM8RK20 = value; }
        }

        /// <summary>
        /// This flag and MotionDetection_DropFrames_Threshold are stored separately. Setting the
        /// threshold alone does not turn frame dropping on.
        /// </summary>
        public bool MotionDetection_DropFrames_Enabled
        {
            get { return itvjRs2VX9; }
            set { itvjRs2VX9 = value; }
        }

        public int MotionDetection_DropFrames_Threshold
        {
            get { return x0NjUX2wtW; }
            set { x0NjUX2wtW = value; }
        }

        public bool MotionDetection_Enabled
        {
            get { return YJJjS5g0rD; }
            set { YJJjS5g0rD = value; }
        }

        public int MotionDetection_FrameInterval
        {
            get { return EOAjgXGROb; }
            set { EOAjgXGROb = value; }
        }

        public VFMotionCHLColor MotionDetection_Highlight_Color
        {
            get { return PS1jsREes0; }
            set { PS1jsREes0 = value; }
        }

        /// <summary>
        /// The highlight colour and threshold are kept whatever this flag holds. Turning it off
        /// leaves them unchanged for the next time it is turned on.
        /// </summary>
        public bool MotionDetection_Highlight_Enabled
        {
            get { return Ahujl59tcH; }
            set { Ahujl59tcH = value; }
        }

        public int MotionDetection_Highlight_Threshold
        {
            get { return YvwjJPaYbA; }
            set { YvwjJPaYbA = value; }
        }

        /// <summary>
        /// Matrix height and width are separate values. Neither setter keeps the two in any ratio,
        /// and neither rejects zero or negative numbers.
        /// </summary>
        public int MotionDetection_Matrix_Height
        {
            get { return HLhj9el13R; }
            set { HLhj9el13R = value; }
        }

        public int MotionDetection_Matrix_Width
        {
            get { return KZAjqU1xFN; }
            set { KZAjqU1xFN = value; }
        }

        public string MPEG_Audio_Decoder
        {
            get { return PRnj4DMjU1; }
            set { PRnj4DMjU1 = value; }
        }

        public string MPEG_Video_Decoder
        {
            get { return t7sjerBplL; }
            set { t7sjerBplL = value; }
        }

        public bool MultiScreen_Enabled
        {
            get { return cldj6o0EF7; }
            set { cldj6o0EF7 = value; }
        }

        public bool Network_Streaming_Audio_Enabled
        {
            get { return G4gjm164o4; }
            set { G4gjm164o4 = value; }
        }

        public bool Network_Streaming_Enabled
        {
            get { return FUJjTs0tsx; }
            set { FUJjTs0tsx = value; }
        }

        public VFNetworkStreamingFormat Network_Streaming_Format
        {
            get { return dd1jLvgtSE; }
            set { dd1jLvgtSE = value; }
        }

        public int Network_Streaming_WMV_Maximum_Clients
        {
            get { return sDUjuobds7; }
            set { sDUjuobds7 = value; }
        }

        public int Network_Streaming_Network_Port
        {
            get { return Gp9jHcCZ6x; }
            set { Gp9jHcCZ6x = value; }
        }

        public string Network_Streaming_URL
        {
            get { return PXBjQGcuip; }
            set { PXBjQGcuip = value; }
        }

        /// <summary>
        /// This flag and Network_Streaming_WMV_Profile_FileName are both stored as given. Setting
        /// the flag does not clear the profile file name.
        /// </summary>
        public bool Network_Streaming_WMV_UseMain_WMV_Settings
        {
            get { return uYcjO3pSdR; }
            set { uYcjO3pSdR = value; }
        }

        public string Network_Streaming_WMV_Profile_FileName
        {
            get { return QSjj2FxayE; }
            set { QSjj2FxayE = value; }
        }

        public bool Virtual_Camera_Output_Enabled
        {
            get { return hEhjbfBWJ2; }
            set { hEhjbfBWJ2 = value; }
        }

        /// <summary>
        /// The key is held as a plain string property. Because it is public with a getter, it is
        /// serialized along with the other settings.
        /// </summary>
        public string Virtual_Camera_Output_LicenseKey
        {
            get { return aw4j7WCmYj; }
            set { aw4j7WCmYj = value; }
        }

        public DecklinkInput Decklink_Input
        {
            get { return k5VjCeA1yq; }
            set { k5VjCeA1yq = value; }
        }

        /// <summary>
        /// The IRE and SMPTE flags for input are separate from the two analog output flags further
        /// down. Changing one pair leaves the other pair as it was.
        /// </summary>
        public bool Decklink_Input_IREUSA
        {
            get { return NRXj0mbXIQ; }
            set { NRXj0mbXIQ = value; }
        }

        public bool Decklink_Input_SMPTE
        {
            get { return QA1j8H1iE8; }
            set { QA1j8H1iE8 = value; }
        }

        public DecklinkCaptureTimecodeSource Decklink_Input_Capture_Timecode_Source
        {
            get { return GIqjcLDnvj; }
            set { GIqjcLDnvj = value; }
        }

        public bool Decklink_Output_Enabled
        {
            get { return M9ljv6a9LP; }
            set { M9ljv6a9LP = value; }
        }

        public bool Decklink_Output_DV_Encoding
        {
            get { return Tj2jBNxTCZ; }
            set { Tj2jBNxTCZ = value; }
        }

        public DecklinkAnalogOutput Decklink_Output_AnalogOutput
        {
            get { return x73jwluKLI; }
            set { x73jwluKLI = value; }
        }

        public bool Decklink_Output_AnalogOutputIREUSA
        {
            get { return egCjnA6B4Q; }
            set { egCjnA6B4Q = value; }
        }

        public bool Decklink_Output_AnalogOutputSMPTE
        {
            get { return A4kjydr3hX; }
            set { A4kjydr3hX = value; }
        }

        public DecklinkDualLinkMode Decklink_Output_DualLinkOutputMode
        {
            get { return RWcjoBoCEf; }
            set { RWcjoBoCEf = value; }
        }

        public DecklinkSingleFieldOutputForSynchronousFrames Decklink_Output_SingleFieldOutputForSynchronousFrames
        {
            get { return ub6jttLDIV; }
            set { ub6jttLDIV = value; }
        }

        public DecklinkHDTVPulldownOnOutput Decklink_Output_HDTVPulldownOnOutput
        {
            get { return Mh5jiFODj1; }
            set { Mh5jiFODj1 = value; }
        }

        public DecklinkBlackToDeckInCapture Decklink_Output_BlackToDeckInCapture
        {
            get { return EoajzYjNlB; }
            set { EoajzYjNlB = value; }
        }

        public DecklinkVideoOutputDownConversionMode Decklink_Output_VideoOutputDownConversionMode
        {
            get { return v8APaTPxEg; }
            set { v8APaTPxEg = value; }
        }

        public bool Decklink_Output_VideoOutputDownConversionModeAnalogUsed
        {
            get { return yTvP5fpCHT; }
            set { yTvP5fpCHT = value; }
        }

        public bool Video_Still_Frames_Grabber_Enabled
        {
            get { return muZPppgKAj; }
            set { muZPppgKAj = value; }
        }

        /// <summary>
        /// Output_Filename and Output_Format are set independently. Nothing here checks that the
        /// file name matches the chosen format.
        /// </summary>
        public string Output_Filename
        {
            get { return dvEPVA4NPs; }
            set { dvEPVA4NPs = value; }
        }

        public VFVideoCaptureOutputFormat Output_Format
        {
            get { return w55P31kUBO; }
            set { w55P31kUBO = value; }
        }

        public VFPIPMode PIP_Mode
        {
            get { return ySkPNjuDBc; }
            set { ySkPNjuDBc = value; }
        }

        public bool PIP_AddSampleGrabbers
        {
            get { return A0KPDx4Lob; }
            set { A0KPDx4Lob = value; }
        }

        /// <summary>
        /// Left, Top, Right and Bottom are four separate integers. No setter checks that Right is
        /// greater than Left or Bottom greater than Top. For example, Left 0, Right 640, Top 0,
        /// Bottom 480 describes a 640 by 480 area.
        /// </summary>
        public int Screen_Capture_Bottom
        {
            get { return FULPdp4S4b; }
            set { FULPdp4S4b = value; }
        }

        /// <summary>
        /// The frame rate is a double, so fractional rates such as 29.97 can be stored. Zero or
        /// negative values are not rejected here.
        /// </summary>
        public double Screen_Capture_FrameRate
        {
            get { return A7fPWxwZ5W; }
            set { A7fPWxwZ5W = value; }
        }

        /// <summary>
        /// The full-screen flag and the four edge values are kept side by side. Setting this flag
        /// does not clear the stored area.
        /// </summary>
        public bool Screen_Capture_FullScreen
        {
            get { return zk2PIQtkyu; }
            set { zk2PIQtkyu = value; }
        }

        public bool Screen_Capture_Grab_Mouse_Cursor
        {
            get { return XJ2PG59SDi; }
            set { XJ2PG59SDi = value; }
        }

        public int Screen_Capture_Display_Index
        {
            get { return jGZPYW36Ab; }
            set { jGZPYW36Ab = value; }
        }

        public int Screen_Capture_Left
        {
            get { return qJiPEgiK9S; }
            set { qJiPEgiK9S = value; }
        }

        public int Screen_Capture_Right
        {
            get { return FBxPj8hpAi; }
            set { FBxPj8hpAi = value; }
        }

        public int Screen_Capture_Top
        {
            get { return MeaPPPql6h; }
            set { MeaPPPql6h = value; }
        }

        public VFScreenCaptureMode Screen_Capture_Mode
        {
            get { return mq6PXIbQQB; }
            set { mq6PXIbQQB = value; }
        }

        /// <summary>
        /// XmlIgnore keeps this handle out of XML serialization. A window handle only means
        /// something inside the process that created it, so a handle read back from saved settings
        /// would not point at the same window.
        /// </summary>
        [XmlIgnore]
        public IntPtr Screen_Capture_Window_Handle
        {
            get { return feOPhvjp5a; }
            set { feOPhvjp5a = value; }
        }

        /// <summary>
        /// Horizontal and vertical flip are separate flags. Setting both together is allowed and
        /// stored as given.
        /// </summary>
        public bool Video_Renderer_Flip_Horizontal
        {
            get { return gf6PKgJc8d; }
            set { gf6PKgJc8d = value; }
        }

        public bool Video_Renderer_Flip_Vertical
        {
            get { return AmePx92ivn; }
            set { AmePx92ivn = value; }
        }

        public bool Video_Renderer_Stretch
        {
            get { return v3JPZ5NPMx; }
            set { v3JPZ5NPMx = value; }
        }
    }
}
