/*
 * Exposes motion-detection and encoder settings of a Panel-based WinForms capture control as
 * designer-visible properties, each one a pass-through to the member of the same name on Core.
 * Every getter reads Core and every setter writes the incoming value to Core unchanged, so the
 * control keeps no copy of these settings and Core is the only place they live. The Category
 * attributes sort the properties into the AForge, WebM, FFMPEG DLL, FFMPEG EXE and Network
 * streaming groups of a property grid. No property here reads or changes another, so as far as
 * this code goes they can be set in any order.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

using VisioForge.Controls.VideoCapture;
using VisioForge.Types;

namespace VisioForge.Controls.UI.WinForms
{
    public partial class VideoCapture : Panel
    {
        #region AForge.Net properties

        /// <summary>
        /// Suppress noise in images
        /// </summary>
        [Category("AForge")]
        public bool AForge_Motion_Detection_SuppressNoise
        {
            // Reads straight through to Core on every access, with nothing cached in the control,
            // so a value changed on Core by any other path shows up here at once.
            get { return Core.AForge_Motion_Detection_SuppressNoise; }
            // The value reaches Core exactly as given. No range check, clamping or change event
            // happens in this control, so whatever Core does with an out-of-range value is what
            // the caller sees. The same holds for every accessor pair below.
            set { Core.AForge_Motion_Detection_SuppressNoise = value; }
        }

        /// <summary>
        /// Keep objects edges
        /// </summary>
        [Category("AForge")]
        public bool AForge_Motion_Detection_KeepObjectsEdges
        {
            // This is a separate bool from SuppressNoise, and setting one leaves the other
            // untouched here, so all four true/false combinations can be stored.
            get { return Core.AForge_Motion_Detection_KeepObjectsEdges; }
            set { Core.AForge_Motion_Detection_KeepObjectsEdges = value; }
        }

        /// <summary>
        /// Motion detection highlight color
        /// </summary>
        [Category("AForge")]
        public Color AForge_Motion_Detection_HighlightColor
        {
            // Color is a struct, so the getter returns a copy of Core's value and the setter
            // stores a copy. Later changes to the caller's variable never reach Core without
            // another assignment.
            get { return Core.AForge_Motion_Detection_HighlightColor; }
            set { Core.AForge_Motion_Detection_HighlightColor = value; }
        }

        /// <summary>
        /// Indicate if need to highlight motion regions
        /// </summary>
        [Category("AForge")]
        public bool AForge_Motion_Detection_HighlightMotionRegions
        {
            // This only stores the flag. This code does not make HighlightColor or
            // MotionAmountToHighlight depend on it, and both stay as set whatever this flag holds.
            get { return Core.AForge_Motion_Detection_HighlightMotionRegions; }
            set { Core.AForge_Motion_Detection_HighlightMotionRegions = value; }
        }

        /// <summary>
        /// Minimum size of object's height to track
        /// </summary>
        [Category("AForge")]
        public int AForge_Motion_Detection_MinObjectsHeight
        {
            // The minimum object size is split into two independent ints. A 20 by 30 minimum takes
            // two assignments, MinObjectsHeight = 20 and MinObjectsWidth = 30. Nothing in this
            // control rejects zero or negative values.
            get { return Core.AForge_Motion_Detection_MinObjectsHeight; }
            set { Core.AForge_Motion_Detection_MinObjectsHeight = value; }
        }

        /// <summary>
        /// Minimum size of the object's width to track
        /// </summary>
        [Category("AForge")]
        public int AForge_Motion_Detection_MinObjectsWidth
        {
            // Setting the width alone leaves the height minimum at its previous value, so a
            // half-updated size pair is possible between the two assignments.
            get { return Core.AForge_Motion_Detection_MinObjectsWidth; }
            set { Core.AForge_Motion_Detection_MinObjectsWidth = value; }
        }

        /// <summary>
        /// Number of grid's rows being used to calculate motion
        /// </summary>
        [Category("AForge")]
        public int AForge_Motion_Detection_GridHeight
        {
            // The grid is set as rows here and columns in GridWidth. A grid of 8 rows and 6
            // columns is GridHeight = 8 and GridWidth = 6. The two properties are not checked
            // against each other or against the frame size.
            get { return Core.AForge_Motion_Detection_GridHeight; }
            set { Core.AForge_Motion_Detection_GridHeight = value; }
        }

        /// <summary>
        /// Number of grid's columns being used to calculate motion
        /// </summary>
        [Category("AForge")]
        public int AForge_Motion_Detection_GridWidth
        {
            get { return Core.AForge_Motion_Detection_GridWidth; }
            set { Core.AForge_Motion_Detection_GridWidth = value; }
        }

        /// <summary>
        /// True if grid should be highlighted on a movement detection 
        /// </summary>
        [Category("AForge")]
        public bool AForge_Motion_Detection_HighlightMotionGrid
        {
            // This control lets this flag and HighlightMotionRegions both be true. Whether both
            // highlights are drawn together is left to Core.
            get { return Core.AForge_Motion_Detection_HighlightMotionGrid; }
            set { Core.AForge_Motion_Detection_HighlightMotionGrid = value; }
        }


        /// <summary>
        /// Set the amount to motion to highlight region.
        /// </summary>
        [Category("AForge")]
        public float AForge_Motion_Detection_MotionAmountToHighlight
        {
            // This is the only float in the AForge group. It is passed on without conversion, so a
            // value such as 0.15f reaches Core at float precision with no rounding to an int.
            get { return Core.AForge_Motion_Detection_MotionAmountToHighlight; }
            set { Core.AForge_Motion_Detection_MotionAmountToHighlight = value; }
        }

        #endregion

        #region WebM

        /// <summary>
        /// Each WebM property is a plain int, bool or enum forwarded to Core. None carries a
        /// DefaultValue attribute or a reset method in this code, so the property grid shows
        /// whatever Core returns at the moment it reads.
        /// </summary>
        [Category("WebM")]
        public int WebM_Audio_Quality
        {
            get { return Core.WebM_Audio_Quality; }
            set { Core.WebM_Audio_Quality = value; }
        }

        [Category("WebM")]
        public int WebM_Video_ThreadCount
        {
            get { return Core.WebM_Video_ThreadCount; }
            set { Core.WebM_Video_ThreadCount = value; }
        }

        [Category("WebM")]
        public int WebM_Video_Bitrate
        {
            get { return Core.WebM_Video_Bitrate; }
            set { Core.WebM_Video_Bitrate = value; }
        }

        /// <summary>
        /// Enum-typed properties accept any value of the enum's underlying type through a cast,
        /// such as (VP8QualityMode)99. This setter does not call Enum.IsDefined, so checking such
        /// values is left to Core.
        /// </summary>
        [Category("WebM")]
        public VP8QualityMode WebM_Video_Mode
        {
            get { return Core.WebM_Video_Mode; }
            set { Core.WebM_Video_Mode = value; }
        }

        [Category("WebM")]
        public VP8EndUsageMode WebM_Video_EndUsage
        {
            // This is stored independently of WebM_Video_Mode and WebM_Video_Bitrate. Changing the
            // end-usage mode here does not change or reset either of them.
            get { return Core.WebM_Video_EndUsage; }
            set { Core.WebM_Video_EndUsage = value; }
        }

        [Category("WebM")]
        public bool WebM_Video_ErrorResilient
        {
            // This is a simple flag forwarded unchanged. It does not alter any of the other WebM
            // values.
            get { return Core.WebM_Video_ErrorResilient; }
            set { Core.WebM_Video_ErrorResilient = value; }
        }

        [Category("WebM")]
        public int WebM_Video_DropframeThreshold
        {
            // This is an int threshold passed as given. Zero and negative values are not filtered
            // here.
            get { return Core.WebM_Video_DropframeThreshold; }
            set { Core.WebM_Video_DropframeThreshold = value; }
        }

        [Category("WebM")]
        public bool WebM_Video_SpatialResamplingAllowed
        {
            get { return Core.WebM_Video_SpatialResamplingAllowed; }
            set { Core.WebM_Video_SpatialResamplingAllowed = value; }
        }

        /// <summary>
        /// The up and down resampling thresholds are two separate properties. Nothing here keeps
        /// one above the other, and SpatialResamplingAllowed does not gate either setter.
        /// </summary>
        [Category("WebM")]
        public int WebM_Video_SpatialResamplingUpThreshold
        {
            get { return Core.WebM_Video_SpatialResamplingUpThreshold; }
            set { Core.WebM_Video_SpatialResamplingUpThreshold = value; }
        }

        [Category("WebM")]
        public int WebM_Video_SpatialResamplingDownThreshold
        {
            // This value is written even when WebM_Video_SpatialResamplingAllowed is false, so it
            // is kept for later use if the flag is turned on.
            get { return Core.WebM_Video_SpatialResamplingDownThreshold; }
            set { Core.WebM_Video_SpatialResamplingDownThreshold = value; }
        }

        [Category("WebM")]
        public int WebM_Video_LagInFrames
        {
            // This is a plain int with no upper bound in this control.
            get { return Core.WebM_Video_LagInFrames; }
            set { Core.WebM_Video_LagInFrames = value; }
        }

        [Category("WebM")]
        public int WebM_Video_TokenPartition
        {
            // This is an int rather than an enum, so any int value reaches Core.
            get { return Core.WebM_Video_TokenPartition; }
            set { Core.WebM_Video_TokenPartition = value; }
        }

        /// <summary>
        /// MinQuantizer and MaxQuantizer are set independently, and this code does not require Min
        /// ≤ Max. Assigning Max = 30 and then Min = 40 leaves exactly those two values in Core.
        /// </summary>
        [Category("WebM")]
        public int WebM_Video_MinQuantizer
        {
            get { return Core.WebM_Video_MinQuantizer; }
            set { Core.WebM_Video_MinQuantizer = value; }
        }

        [Category("WebM")]
        public int WebM_Video_MaxQuantizer
        {
            get { return Core.WebM_Video_MaxQuantizer; }
            set { Core.WebM_Video_MaxQuantizer = value; }
        }

        /// <summary>
        /// The undershoot and overshoot values are separate ints, each forwarded as is. Neither is
        /// derived from the other or from the bitrate.
        /// </summary>
        [Category("WebM")]
        public int WebM_Video_UndershootPct
        {
            get { return Core.WebM_Video_UndershootPct; }
            set { Core.WebM_Video_UndershootPct = value; }
        }

        [Category("WebM")]
        public int WebM_Video_OvershootPct
        {
            get { return Core.WebM_Video_OvershootPct; }
            set { Core.WebM_Video_OvershootPct = value; }
        }

        /// <summary>
        /// The three decoder buffer values (size, initial and optimal) are independent properties.
        /// This control does not check how they relate to each other, for example that initial ≤
        /// size.
        /// </summary>
        [Category("WebM")]
        public int WebM_Video_DecoderBufferSize
        {
            get { return Core.WebM_Video_DecoderBufferSize; }
            set { Core.WebM_Video_DecoderBufferSize = value; }
        }

        [Category("WebM")]
        public int WebM_Video_DecoderBufferInitialSize
        {
            get { return Core.WebM_Video_DecoderBufferInitialSize; }
            set { Core.WebM_Video_DecoderBufferInitialSize = value; }
        }

        [Category("WebM")]
        public int WebM_Video_DecoderBufferOptimalSize
        {
            get { return Core.WebM_Video_DecoderBufferOptimalSize; }
            set { Core.WebM_Video_DecoderBufferOptimalSize = value; }
        }

        /// <summary>
        /// The minimum and maximum keyframe intervals are separate ints with no ordering check
        /// between them. FixedKeyframeInterval and KeyframeMode are also stored independently of
        /// these two.
        /// </summary>
        [Category("WebM")]
        public int WebM_Video_KeyframeMinInterval
        {
            get { return Core.WebM_Video_KeyframeMinInterval; }
            set { Core.WebM_Video_KeyframeMinInterval = value; }
        }

        [Category("WebM")]
        public int WebM_Video_KeyframeMaxInterval
        {
            get { return Core.WebM_Video_KeyframeMaxInterval; }
            set { Core.WebM_Video_KeyframeMaxInterval = value; }
        }

        [Category("WebM")]
        public bool WebM_Video_AutoAltRef
        {
            // This is a flag forwarded unchanged. The ARNR values below are stored whether it is
            // true or false.
            get { return Core.WebM_Video_AutoAltRef; }
            set { Core.WebM_Video_AutoAltRef = value; }
        }

        /// <summary>
        /// The three ARNR values are all ints, including Type, so any integer is accepted here for
        /// each of them.
        /// </summary>
        [Category("WebM")]
        public int WebM_Video_ARNR_MaxFrames
        {
            get { return Core.WebM_Video_ARNR_MaxFrames; }
            set { Core.WebM_Video_ARNR_MaxFrames = value; }
        }

        [Category("WebM")]
        public int WebM_Video_ARNR_Strength
        {
            get { return Core.WebM_Video_ARNR_Strength; }
            set { Core.WebM_Video_ARNR_Strength = value; }
        }

        [Category("WebM")]
        public int WebM_Video_ARNR_Type
        {
            get { return Core.WebM_Video_ARNR_Type; }
            set { Core.WebM_Video_ARNR_Type = value; }
        }

        /// <summary>
        /// This is kept apart from KeyframeMinInterval and KeyframeMaxInterval. Setting it does not
        /// clear them, and which of them takes effect is decided by Core.
        /// </summary>
        [Category("WebM")]
        public int WebM_Video_FixedKeyframeInterval
        {
            get { return Core.WebM_Video_FixedKeyframeInterval; }
            set { Core.WebM_Video_FixedKeyframeInterval = value; }
        }

        [Category("WebM")]
        public int WebM_Video_CPUUsed
        {
            // This is an int passed without range checks, so negative values are stored as given.
            get { return Core.WebM_Video_CPUUsed; }
            set { Core.WebM_Video_CPUUsed = value; }
        }

        [Category("WebM")]
        public int WebM_Video_StaticThreshold
        {
            get { return Core.WebM_Video_StaticThreshold; }
            set { Core.WebM_Video_StaticThreshold = value; }
        }

        [Category("WebM")]
        public int WebM_Video_Decimate
        {
            get { return Core.WebM_Video_Decimate; }
            set { Core.WebM_Video_Decimate = value; }
        }

        /// <summary>
        /// This is an enum property, so the same cast rule as WebM_Video_Mode applies to any
        /// undefined value.
        /// </summary>
        [Category("WebM")]
        public VP8KeyframeMode WebM_Video_KeyframeMode
        {
            get { return Core.WebM_Video_KeyframeMode; }
            set { Core.WebM_Video_KeyframeMode = value; }
        }

        /// <summary>
        /// Changing the encoder here does not reset or revalidate any of the other WebM properties,
        /// which keep their values across the change.
        /// </summary>
        [Category("WebM")]
        public WebMVideoEncoder WebM_Video_Encoder
        {
            get { return Core.WebM_Video_Encoder; }
            set { Core.WebM_Video_Encoder = value; }
        }

        #endregion

        #region FFMPEG DLL properties

        /// <summary>
        /// The FFMPEG DLL group has its own members on Core, separate from the FFMPEG EXE group
        /// below. Setting FFMPEG_DLL_Audio_Bitrate, for example, leaves FFMPEG_EXE_Audio_Bitrate
        /// unchanged.
        /// </summary>
        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Audio_Bitrate
        {
            get { return Core.FFMPEG_DLL_Audio_Bitrate; }
            set { Core.FFMPEG_DLL_Audio_Bitrate = value; }
        }

        /// <summary>
        /// The sample rate and channel count are plain ints. Nothing here limits them to any set of
        /// values.
        /// </summary>
        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Audio_SampleRate
        {
            get { return Core.FFMPEG_DLL_Audio_SampleRate; }
            set { Core.FFMPEG_DLL_Audio_SampleRate = value; }
        }

        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Audio_Channels
        {
            get { return Core.FFMPEG_DLL_Audio_Channels; }
            set { Core.FFMPEG_DLL_Audio_Channels = value; }
        }

        /// <summary>
        /// Width and height are separate ints with no check for zero, sign or parity. A 1280 by 720
        /// frame is two assignments, FFMPEG_DLL_Video_Width = 1280 and FFMPEG_DLL_Video_Height =
        /// 720.
        /// </summary>
        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Video_Width
        {
            get { return Core.FFMPEG_DLL_Video_Width; }
            set { Core.FFMPEG_DLL_Video_Width = value; }
        }

        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Video_Height
        {
            get { return Core.FFMPEG_DLL_Video_Height; }
            set { Core.FFMPEG_DLL_Video_Height = value; }
        }

        /// <summary>
        /// The aspect ratio is stored as two ints rather than as a fraction. A 16:9 ratio is
        /// AspectRatioW = 16 and AspectRatioH = 9, and it is not reduced or compared with the width
        /// and height.
        /// </summary>
        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Video_AspectRatioW
        {
            get { return Core.FFMPEG_DLL_Video_AspectRatioW; }
            set { Core.FFMPEG_DLL_Video_AspectRatioW = value; }
        }

        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Video_AspectRatioH
        {
            get { return Core.FFMPEG_DLL_Video_AspectRatioH; }
            set { Core.FFMPEG_DLL_Video_AspectRatioH = value; }
        }

        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Video_Bitrate
        {
            get { return Core.FFMPEG_DLL_Video_Bitrate; }
            set { Core.FFMPEG_DLL_Video_Bitrate = value; }
        }

        /// <summary>
        /// MaxBitrate and MinBitrate are independent of each other and of FFMPEG_DLL_Video_Bitrate.
        /// This control does not require Min ≤ Bitrate ≤ Max.
        /// </summary>
        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Video_MaxBitrate
        {
            get { return Core.FFMPEG_DLL_Video_MaxBitrate; }
            set { Core.FFMPEG_DLL_Video_MaxBitrate = value; }
        }

        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Video_MinBitrate
        {
            get { return Core.FFMPEG_DLL_Video_MinBitrate; }
            set { Core.FFMPEG_DLL_Video_MinBitrate = value; }
        }

        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Video_BufferSize
        {
            get { return Core.FFMPEG_DLL_Video_BufferSize; }
            set { Core.FFMPEG_DLL_Video_BufferSize = value; }
        }

        /// <summary>
        /// This is a flag forwarded unchanged. It has no link to the TV system setting below.
        /// </summary>
        [Category("FFMPEG DLL")]
        public bool FFMPEG_DLL_Video_Interlace
        {
            get { return Core.FFMPEG_DLL_Video_Interlace; }
            set { Core.FFMPEG_DLL_Video_Interlace = value; }
        }

        /// <summary>
        /// This uses VFFFMPEGDLLTVSystem, a different type from the EXE group's
        /// VisioForge.Types.FFMPEGEXE.TVSystem. A value cannot be copied from one group's TV system
        /// property to the other without a conversion.
        /// </summary>
        [Category("FFMPEG DLL")]
        public VFFFMPEGDLLTVSystem FFMPEG_DLL_Video_TVSystem
        {
            get { return Core.FFMPEG_DLL_Video_TVSystem; }
            set { Core.FFMPEG_DLL_Video_TVSystem = value; }
        }

        [Category("FFMPEG DLL")]
        public FFMPEGOutputFormat FFMPEG_DLL_OutputFormat
        {
            // This is forwarded as given. Changing the output format does not adjust any other
            // FFMPEG DLL property.
            get { return Core.FFMPEG_DLL_OutputFormat; }
            set { Core.FFMPEG_DLL_OutputFormat = value; }
        }

        #endregion

        #region FFMPEG EXE properties

        /// <summary>
        /// The FFMPEG EXE group mirrors the DLL group's audio and video fields but keeps separate
        /// members on Core. It adds encoder, H.264, mode, threading and custom-argument settings.
        /// </summary>
        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Audio_Bitrate
        {
            get { return Core.FFMPEG_EXE_Audio_Bitrate; }
            set { Core.FFMPEG_EXE_Audio_Bitrate = value; }
        }

        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Audio_SampleRate
        {
            get { return Core.FFMPEG_EXE_Audio_SampleRate; }
            set { Core.FFMPEG_EXE_Audio_SampleRate = value; }
        }

        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Audio_Channels
        {
            get { return Core.FFMPEG_EXE_Audio_Channels; }
            set { Core.FFMPEG_EXE_Audio_Channels = value; }
        }

        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_Width
        {
            get { return Core.FFMPEG_EXE_Video_Width; }
            set { Core.FFMPEG_EXE_Video_Width = value; }
        }

        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_Height
        {
            get { return Core.FFMPEG_EXE_Video_Height; }
            set { Core.FFMPEG_EXE_Video_Height = value; }
        }

        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_AspectRatioW
        {
            get { return Core.FFMPEG_EXE_Video_AspectRatioW; }
            set { Core.FFMPEG_EXE_Video_AspectRatioW = value; }
        }

        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_AspectRatioH
        {
            get { return Core.FFMPEG_EXE_Video_AspectRatioH; }
            set { Core.FFMPEG_EXE_Video_AspectRatioH = value; }
        }

        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_Bitrate
        {
            get { return Core.FFMPEG_EXE_Video_Bitrate; }
            set { Core.FFMPEG_EXE_Video_Bitrate = value; }
        }

        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_MaxBitrate
        {
            get { return Core.FFMPEG_EXE_Video_MaxBitrate; }
            set { Core.FFMPEG_EXE_Video_MaxBitrate = value; }
        }

        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_MinBitrate
        {
            get { return Core.FFMPEG_EXE_Video_MinBitrate; }
            set { Core.FFMPEG_EXE_Video_MinBitrate = value; }
        }

        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_BufferSize
        {
            get { return Core.FFMPEG_EXE_Video_BufferSize; }
            set { Core.FFMPEG_EXE_Video_BufferSize = value; }
        }

        [Category("FFMPEG EXE")]
        public bool FFMPEG_EXE_Video_Interlace
        {
            get { return Core.FFMPEG_EXE_Video_Interlace; }
            set { Core.FFMPEG_EXE_Video_Interlace = value; }
        }

        /// <summary>
        /// The full name is written because `using VisioForge.Types;` imports only the types
        /// directly in that namespace and not those in its nested VisioForge.Types.FFMPEGEXE
        /// namespace. The same applies to the other FFMPEGEXE-qualified types in this file.
        /// </summary>
        [Category("FFMPEG EXE")]
        public VisioForge.Types.FFMPEGEXE.TVSystem FFMPEG_EXE_Video_TVSystem
        {
            get { return Core.FFMPEG_EXE_Video_TVSystem; }
            set { Core.FFMPEG_EXE_Video_TVSystem = value; }
        }

        [Category("FFMPEG EXE")]
        public VFFFMPEGEXEOutputMuxer FFMPEG_EXE_OutputMuxer
        {
            get { return Core.FFMPEG_EXE_OutputMuxer; }
            set { Core.FFMPEG_EXE_OutputMuxer = value; }
        }

        [Category("FFMPEG EXE")]
        public VFFFMPEGEXEVideoEncoder FFMPEG_EXE_Video_Encoder
        {
            // Changing the video encoder does not reset the H.264 properties below. They keep
            // their values whichever encoder is chosen.
            get { return Core.FFMPEG_EXE_Video_Encoder; }
            set { Core.FFMPEG_EXE_Video_Encoder = value; }
        }

        [Category("FFMPEG EXE")]
        public VisioForge.Types.FFMPEGEXE.AudioEncoder FFMPEG_EXE_Audio_Encoder
        {
            get { return Core.FFMPEG_EXE_Audio_Encoder; }
            set { Core.FFMPEG_EXE_Audio_Encoder = value; }
        }

        /// <summary>
        /// The profile and level are two separate enum properties. This code does not check that
        /// they form a valid pair.
        /// </summary>
        [Category("FFMPEG EXE")]
        public VisioForge.Types.FFMPEGEXE.H264Profile FFMPEG_EXE_Video_H264_Profile
        {
            get { return Core.FFMPEG_EXE_Video_H264_Profile; }
            set { Core.FFMPEG_EXE_Video_H264_Profile = value; }
        }

        [Category("FFMPEG EXE")]
        public VisioForge.Types.FFMPEGEXE.H264Level FFMPEG_EXE_Video_H264_Level
        {
            get { return Core.FFMPEG_EXE_Video_H264_Level; }
            set { Core.FFMPEG_EXE_Video_H264_Level = value; }
        }

        [Category("FFMPEG EXE")]
        public bool FFMPEG_EXE_Video_H264_QuickTime_Compatibility
        {
            get { return Core.FFMPEG_EXE_Video_H264_QuickTime_Compatibility; }
            set { Core.FFMPEG_EXE_Video_H264_QuickTime_Compatibility = value; }
        }

        [Category("FFMPEG EXE")]
        public bool FFMPEG_EXE_Video_H264_ZeroTolerance
        {
            get { return Core.FFMPEG_EXE_Video_H264_ZeroTolerance; }
            set { Core.FFMPEG_EXE_Video_H264_ZeroTolerance = value; }
        }

        [Category("FFMPEG EXE")]
        public VFFFMPEGEXEH264Preset FFMPEG_EXE_Video_H264_Preset
        {
            get { return Core.FFMPEG_EXE_Video_H264_Preset; }
            set { Core.FFMPEG_EXE_Video_H264_Preset = value; }
        }

        /// <summary>
        /// The mode, quantizer and bitrate are stored independently. Switching the mode does not
        /// clear FFMPEG_EXE_Video_Bitrate or FFMPEG_EXE_Video_H264_Quantizer.
        /// </summary>
        [Category("FFMPEG EXE")]
        public VisioForge.Types.FFMPEGEXE.X264Mode FFMPEG_EXE_Video_H264_Mode
        {
            get { return Core.FFMPEG_EXE_Video_H264_Mode; }
            set { Core.FFMPEG_EXE_Video_H264_Mode = value; }
        }

        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_H264_Quantizer
        {
            // This is an int with no range check here.
            get { return Core.FFMPEG_EXE_Video_H264_Quantizer; }
            set { Core.FFMPEG_EXE_Video_H264_Quantizer = value; }
        }

        [Category("FFMPEG EXE")]
        public bool FFMPEG_EXE_Video_H264_WebFastStart
        {
            get { return Core.FFMPEG_EXE_Video_H264_WebFastStart; }
            set { Core.FFMPEG_EXE_Video_H264_WebFastStart = value; }
        }

        [Category("FFMPEG EXE")]
        public bool FFMPEG_EXE_Video_Letterbox
        {
            get { return Core.FFMPEG_EXE_Video_Letterbox; }
            set { Core.FFMPEG_EXE_Video_Letterbox = value; }
        }

        [Category("FFMPEG EXE")]
        public VisioForge.Types.FFMPEGEXE.AudioMode FFMPEG_EXE_Audio_Mode
        {
            // The audio mode and audio quality are independent, as are the video mode and video
            // quality below. Each value is kept whichever mode is selected.
            get { return Core.FFMPEG_EXE_Audio_Mode; }
            set { Core.FFMPEG_EXE_Audio_Mode = value; }
        }

        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Audio_Quality
        {
            get { return Core.FFMPEG_EXE_Audio_Quality; }
            set { Core.FFMPEG_EXE_Audio_Quality = value; }
        }

        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_ThreadsCount
        {
            // This is forwarded as given, including zero or negative values.
            get { return Core.FFMPEG_EXE_ThreadsCount; }
            set { Core.FFMPEG_EXE_ThreadsCount = value; }
        }

        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_BFrames
        {
            // B-frame count and GOP size are separate ints with no check between them.
            get { return Core.FFMPEG_EXE_Video_BFrames; }
            set { Core.FFMPEG_EXE_Video_BFrames = value; }
        }

        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_GOPSize
        {
            get { return Core.FFMPEG_EXE_Video_GOPSize; }
            set { Core.FFMPEG_EXE_Video_GOPSize = value; }
        }

        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_Quality
        {
            get { return Core.FFMPEG_EXE_Video_Quality; }
            set { Core.FFMPEG_EXE_Video_Quality = value; }
        }

        [Category("FFMPEG EXE")]
        public VisioForge.Types.FFMPEGEXE.VideoMode FFMPEG_EXE_Video_Mode
        {
            get { return Core.FFMPEG_EXE_Video_Mode; }
            set { Core.FFMPEG_EXE_Video_Mode = value; }
        }

        /// <summary>
        /// The custom argument strings pass through unchanged, with null and empty included. This
        /// control does no quoting, trimming, splitting or joining of them.
        /// </summary>
        [Category("FFMPEG EXE")]
        public string FFMPEG_EXE_Custom_AdditionalAudioArgs
        {
            get { return Core.FFMPEG_EXE_Custom_AdditionalAudioArgs; }
            set { Core.FFMPEG_EXE_Custom_AdditionalAudioArgs = value; }
        }

        [Category("FFMPEG EXE")]
        public string FFMPEG_EXE_Custom_AdditionalVideoArgs
        {
            get { return Core.FFMPEG_EXE_Custom_AdditionalVideoArgs; }
            set { Core.FFMPEG_EXE_Custom_AdditionalVideoArgs = value; }
        }

        [Category("FFMPEG EXE")]
        public string FFMPEG_EXE_Custom_AdditionalCommonArgs
        {
            get { return Core.FFMPEG_EXE_Custom_AdditionalCommonArgs; }
            set { Core.FFMPEG_EXE_Custom_AdditionalCommonArgs = value; }
        }

        /// <summary>
        /// This is stored alongside the three Additional*Args strings without clearing them. How
        /// they are combined, or which is preferred, is not decided in this class.
        /// </summary>
        [Category("FFMPEG EXE")]
        public string FFMPEG_EXE_Custom_AllFFMPEGArgs
        {
            get { return Core.FFMPEG_EXE_Custom_AllFFMPEGArgs; }
            set { Core.FFMPEG_EXE_Custom_AllFFMPEGArgs = value; }
        }

        #endregion

        #region Network streaming properties


        /// <summary>
        /// This flag is stored on its own. Setting it to true does not copy the FFMPEG_EXE_* values
        /// into the Network_Streaming_* properties, and those keep their own values either way.
        /// </summary>
        [Category("Network streaming")]
        public bool Network_Streaming_FFMPEG_EXE_UseMainFFMPEGEXEOutputSettings
        {
            get { return Core.Network_Streaming_FFMPEG_EXE_UseMainFFMPEGEXEOutputSettings; }
            set { Core.Network_Streaming_FFMPEG_EXE_UseMainFFMPEGEXEOutputSettings = value; }
        }

        /// <summary>
        /// This is a distinct member from FFMPEG_EXE_Audio_Bitrate. The network and main recording
        /// values can differ, for example 128000 here and 192000 there.
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Audio_Bitrate
        {
            get { return Core.Network_Streaming_FFMPEG_EXE_Audio_Bitrate; }
            set { Core.Network_Streaming_FFMPEG_EXE_Audio_Bitrate = value; }
        }

        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Audio_SampleRate
        {
            get { return Core.Network_Streaming_FFMPEG_EXE_Audio_SampleRate; }
            set { Core.Network_Streaming_FFMPEG_EXE_Audio_SampleRate = value; }
        }

        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Audio_Channels
        {
            get { return Core.Network_Streaming_FFMPEG_EXE_Audio_Channels; }
            set { Core.Network_Streaming_FFMPEG_EXE_Audio_Channels = value; }
        }

        /// <summary>
        /// The network width, height and aspect ratio follow the same independent-int pattern as
        /// the main EXE group. Each needs its own assignment.
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_Width
        {
            get { return Core.Network_Streaming_FFMPEG_EXE_Video_Width; }
            set { Core.Network_Streaming_FFMPEG_EXE_Video_Width = value; }
        }

        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_Height
        {
            get { return Core.Network_Streaming_FFMPEG_EXE_Video_Height; }
            set { Core.Network_Streaming_FFMPEG_EXE_Video_Height = value; }
        }

        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_AspectRatioW
        {
            get { return Core.Network_Streaming_FFMPEG_EXE_Video_AspectRatioW; }
            set { Core.Network_Streaming_FFMPEG_EXE_Video_AspectRatioW = value; }
        }

        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_AspectRatioH
        {
            get { return Core.Network_Streaming_FFMPEG_EXE_Video_AspectRatioH; }
            set { Core.Network_Streaming_FFMPEG_EXE_Video_AspectRatioH = value; }
        }

        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_Bitrate
        {
            get { return Core.Network_Streaming_FFMPEG_EXE_Video_Bitrate; }
            set { Core.Network_Streaming_FFMPEG_EXE_Video_Bitrate = value; }
        }

        /// <summary>
        /// The network max and min bitrates are not checked against each other or against
        /// Network_Streaming_FFMPEG_EXE_Video_Bitrate.
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_MaxBitrate
        {
            get { return Core.Network_Streaming_FFMPEG_EXE_Video_MaxBitrate; }
            set { Core.Network_Streaming_FFMPEG_EXE_Video_MaxBitrate = value; }
        }

        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_MinBitrate
        {
            get { return Core.Network_Streaming_FFMPEG_EXE_Video_MinBitrate; }
            set { Core.Network_Streaming_FFMPEG_EXE_Video_MinBitrate = value; }
        }

        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Video_BufferSize
        {
            get { return Core.Network_Streaming_FFMPEG_EXE_Video_BufferSize; }
            set { Core.Network_Streaming_FFMPEG_EXE_Video_BufferSize = value; }
        }

        [Category("Network streaming")]
        public bool Network_Streaming_FFMPEG_EXE_Video_Interlace
        {
            get { return Core.Network_Streaming_FFMPEG_EXE_Video_Interlace; }
            set { Core.Network_Streaming_FFMPEG_EXE_Video_Interlace = value; }
        }

        /// <summary>
        /// This uses the same FFMPEGEXE TVSystem type as the main EXE group.
        /// Network_Streaming_FFMPEG_EXE_Video_TVSystem = FFMPEG_EXE_Video_TVSystem compiles without
        /// a cast.
        /// </summary>
        [Category("Network streaming")]
        public VisioForge.Types.FFMPEGEXE.TVSystem Network_Streaming_FFMPEG_EXE_Video_TVSystem
        {
            get { return Core.Network_Streaming_FFMPEG_EXE_Video_TVSystem; }
            set { Core.Network_Streaming_FFMPEG_EXE_Video_TVSystem = value; }
        }

        /// <summary>
        /// This shares the VFFFMPEGEXEOutputMuxer type with FFMPEG_EXE_OutputMuxer, so the two can
        /// be assigned to each other directly. Unlike the main EXE group, this group has no
        /// encoder, H.264, quality, thread or custom-argument properties.
        /// </summary>
        [Category("Network streaming")]
        public VFFFMPEGEXEOutputMuxer Network_Streaming_FFMPEG_EXE_OutputMuxer
        {
            get { return Core.Network_Streaming_FFMPEG_EXE_OutputMuxer; }
            set { Core.Network_Streaming_FFMPEG_EXE_OutputMuxer = value; }
        }

        #endregion
    }
}
