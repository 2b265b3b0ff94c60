using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VisioForge.Controls.WPF
{
    #region VideoCapture

    /// <summary>
    /// Represents VideoCapture component.
    /// </summary>
    public sealed partial class VideoCapture : Grid, IDisposable
    {
        /// <summary>
        /// VideoCapture core
        /// </summary>
        private VisioForge.Controls.VideoCapture.VideoCaptureCore Core;

        # region Custom WMV

        /// <summary>
        /// Gets or sets the peak buffer size seconds. 
        /// </summary>
        /// <value>
        /// The peak buffer size seconds. 
        /// </value>
        [Category("WMV output")]
        public byte WMV_Custom_Video_PeakBufferSizeSeconds
        {
            // Like every property of this control, this keeps no state of its own. The getter and
            // setter go straight to Core, so a read shows whatever Core holds at that moment, and
            // an assignment reaches Core at once. The Category attribute above only groups the
            // property in a designer's property grid and has no effect at run time.
            get
            {
                return Core.WMV_Custom_Video_PeakBufferSizeSeconds;
            }

            set
            {
                // The byte type limits this to 0 through 255 seconds. A caller holding an int must
                // cast it, and an unchecked cast wraps rather than clamps, so 300 arrives here as
                // 44.
                Core.WMV_Custom_Video_PeakBufferSizeSeconds = value;
            }
        }

        /// <summary>
        /// Gets or sets the quality property of custom WMV
        /// </summary>
        [Category("WMV output")]
        public byte WMV_Custom_Video_Quality
        {
            get
            {
                return Core.WMV_Custom_Video_Quality;
            }

            set
            {
                // Also a byte, so 0 through 255. The value is neither scaled nor clamped on the
                // way to Core.
                Core.WMV_Custom_Video_Quality = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the WMV custom video size is the same as the input.
        /// </summary>
        /// <value>
        /// The WMV custom video size same as input.
        /// </value>
        [Category("WMV output")]
        public bool WMV_Custom_Video_SizeSameAsInput
        {
            get
            {
                return Core.WMV_Custom_Video_SizeSameAsInput;
            }

            set
            {
                // Only this flag is forwarded. The wrapper does not clear or adjust
                // WMV_Custom_Video_Width when the flag changes, so both values stay as last set.
                Core.WMV_Custom_Video_SizeSameAsInput = value;
            }
        }

        /// <summary>
        /// Gets or sets the smoothness of custom WMV output.
        /// </summary>
        [Category("WMV output")]
        public byte WMV_Custom_Video_Smoothness
        {
            get
            {
                return Core.WMV_Custom_Video_Smoothness;
            }

            set
            {
                // A byte, like the other custom WMV levels, so anything above 255 cannot be
                // expressed without a cast that wraps.
                Core.WMV_Custom_Video_Smoothness = value;
            }
        }

        /// <summary>
        /// Gets or sets if custom WMV should contains video stream.
        /// </summary>
        [Category("WMV output")]
        public bool WMV_Custom_Video_StreamPresent
        {
            get
            {
                return Core.WMV_Custom_Video_StreamPresent;
            }

            set
            {
                Core.WMV_Custom_Video_StreamPresent = value;
            }
        }

        /// <summary>
        /// Gets or sets WMV output TV system.
        /// </summary>
        [Category("WMV output")]
        public VisioForge.Types.VFWMVTVSystem WMV_Custom_Video_TVSystem
        {
            get
            {
                return Core.WMV_Custom_Video_TVSystem;
            }

            set
            {
                // The enum is passed on unchanged. C# lets any value of the enum's underlying type
                // be cast to it, so a number that names no member also reaches Core from here.
                Core.WMV_Custom_Video_TVSystem = value;
            }
        }

        /// <summary>
        /// Gets or sets image width of custom WMV output.
        /// </summary>
        [Category("WMV output")]
        public int WMV_Custom_Video_Width
        {
            get
            {
                return Core.WMV_Custom_Video_Width;
            }

            set
            {
                // An int with no check in this wrapper, so zero or a negative width is forwarded
                // unchanged.
                Core.WMV_Custom_Video_Width = value;
            }
        }

        /// <summary>
        /// Gets or sets filename of custom WMV profile.
        /// </summary>
        [Category("WMV output")]
        public string WMV_External_Profile_File_Name
        {
            get
            {
                return Core.WMV_External_Profile_File_Name;
            }

            set
            {
                // The string goes to Core as given, including null or empty. Setting the file name
                // here does not clear WMV_External_Profile_Text, and setting the text does not
                // clear the name.
                Core.WMV_External_Profile_File_Name = value;
            }
        }

        /// <summary>
        /// Gets or sets the WMV external profile content.
        /// </summary>
        /// <value>
        /// The WMV external profile text.
        /// </value>
        [Category("WMV output")]
        public string WMV_External_Profile_Text
        {
            get
            {
                return Core.WMV_External_Profile_Text;
            }

            set
            {
                // Profile text is a separate property from the profile file name. Both can hold
                // values at once, because the wrapper never resets one when the other is set.
                Core.WMV_External_Profile_Text = value;
            }
        }

        /// <summary>
        /// Gets or sets name of internal WMV profile.
        /// </summary>
        [Category("WMV output")]
        public string WMV_Internal_Profile_Name
        {
            get
            {
                return Core.WMV_Internal_Profile_Name;
            }

            set
            {
                // Forwarded verbatim, with no trimming or case change, so the name must match what
                // Core expects character for character.
                Core.WMV_Internal_Profile_Name = value;
            }
        }

        /// <summary>
        /// Gets or sets WMV encoding mode.
        /// </summary>
        [Category("WMV output")]
        public VisioForge.Types.VFWMVMode WMV_Mode
        {
            get
            {
                return Core.WMV_Mode;
            }

            set
            {
                // The mode is stored independently of the profile name and file properties above.
                // Changing it here leaves those values in place.
                Core.WMV_Mode = value;
            }
        }

        /// <summary>
        /// Gets or sets the WMV V8 profile name.
        /// </summary>
        /// <value>
        /// The name of the WMV V8 profile.
        /// </value>
        [Category("WMV output")]
        public string WMV_V8_Profile_Name
        {
            get
            {
                return Core.WMV_V8_Profile_Name;
            }
            set
            {
                // Passed through like WMV_Internal_Profile_Name. The two names are separate
                // properties, and setting one leaves the other unchanged.
                Core.WMV_V8_Profile_Name = value;
            }
        }

        #endregion

        #region AForge.NET Motion detection

        /// <summary>
        /// Gets or sets AForge.NET motion detection of output video file or stream.
        /// </summary>
        [Category("AForge")]
        public bool AForge_Motion_Detection_Enabled
        {
            get
            {
                return Core.AForge_Motion_Detection_Enabled;
            }

            set
            {
                // Enabling or disabling is a single forward to Core. The detector, processor and
                // threshold settings below keep their values regardless of this flag.
                Core.AForge_Motion_Detection_Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets AForge motion detection processor class type
        /// </summary>
        [Category("AForge")]
        public VisioForge.Types.AFMotionProcessorType AForge_Motion_Detection_ProcessorType
        {
            get
            {
                return Core.AForge_Motion_Detection_ProcessorType;
            }

            set
            {
                // The processor type and detector type are separate enums forwarded independently.
                // Any combination of the two can be set from here.
                Core.AForge_Motion_Detection_ProcessorType = value;
            }
        }

        /// <summary>
        /// Gets or sets AForge.NET motion detector algorithm type
        /// </summary>
        [Category("AForge")]
        public VisioForge.Types.AFMotionDetectorType AForge_Motion_Detection_DetectorType
        {
            get
            {
                return Core.AForge_Motion_Detection_DetectorType;
            }

            set
            {
                Core.AForge_Motion_Detection_DetectorType = value;
            }
        }

        /// <summary>
        /// Gets or sets AForge.NET motion detection difference threshold.
        /// </summary>
        [Category("AForge")]
        public int AForge_Motion_Detection_DifferenceThreshold
        {
            get
            {
                return Core.AForge_Motion_Detection_DifferenceThreshold;
            }

            set
            {
                // An int with no range applied here, so zero or negative thresholds reach Core
                // unchanged.
                Core.AForge_Motion_Detection_DifferenceThreshold = value;
            }
        }

        /// <summary>
        /// Gets or sets AForge.NET motion detection errosion filter use
        /// </summary>
        [Category("AForge")]
        public bool AForge_Motion_Detection_SuppressNoise
        {
            get
            {
                return Core.AForge_Motion_Detection_SuppressNoise;
            }

            set
            {
                Core.AForge_Motion_Detection_SuppressNoise = value;
            }
        }

        /// <summary>
        /// Gets or sets AForge.NET motion detection preserve motion areas edges.
        /// </summary>
        [Category("AForge")]
        public bool AForge_Motion_Detection_KeepObjectsEdges
        {
            get
            {
                return Core.AForge_Motion_Detection_KeepObjectsEdges;
            }

            set
            {
                Core.AForge_Motion_Detection_KeepObjectsEdges = value;
            }
        }

        /// <summary>
        /// Gets or sets AForge.NET motion detection highlight color.
        /// </summary>
        [Category("AForge")]
        public System.Windows.Media.Color AForge_Motion_Detection_HighlightColor
        {
            get
            {
                // Core's highlight color goes through ColorConv on every read to produce a WPF
                // Color. Nothing is cached in the control, so each read converts again.
                return ColorConv(Core.AForge_Motion_Detection_HighlightColor);
            }

            set
            {
                // The value is converted before Core stores it. A later read therefore returns
                // ColorConv applied twice, and that equals the assigned color only if the two
                // conversions are exact inverses.
                Core.AForge_Motion_Detection_HighlightColor = ColorConv(value);
            }
        }

        /// <summary>
        /// Gets or sets AForge.NET motion detection highlight motion regions use.
        /// </summary>
        [Category("AForge")]
        public bool AForge_Motion_Detection_HighlightMotionRegions
        {
            get
            {
                return Core.AForge_Motion_Detection_HighlightMotionRegions;
            }

            set
            {
                Core.AForge_Motion_Detection_HighlightMotionRegions = value;
            }
        }

        /// <summary>
        /// Gets or sets AForge.NET motion detection min objects height. Object is discarded, if its height is lower, than specified.
        /// </summary>
        [Category("AForge")]
        public int AForge_Motion_Detection_MinObjectsHeight
        {
            get
            {
                return Core.AForge_Motion_Detection_MinObjectsHeight;
            }

            set
            {
                // Objects shorter than this are discarded, per the summary above. The wrapper sets
                // no lower bound, so zero or a negative number is forwarded.
                Core.AForge_Motion_Detection_MinObjectsHeight = value;
            }
        }

        /// <summary>
        /// Gets or sets AForge.NET motion detection min objects width. Object is discarded, if its width is lower, than specified.
        /// </summary>
        [Category("AForge")]
        public int AForge_Motion_Detection_MinObjectsWidth
        {
            get
            {
                return Core.AForge_Motion_Detection_MinObjectsWidth;
            }

            set
            {
                // This is the width counterpart of AForge_Motion_Detection_MinObjectsHeight. Each
                // dimension is set on its own, and setting one never changes the other here.
                Core.AForge_Motion_Detection_MinObjectsWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets AForge.NET motion detection motion grid height.
        /// </summary>
        [Category("AForge")]
        public int AForge_Motion_Detection_GridHeight
        {
            get
            {
                return Core.AForge_Motion_Detection_GridHeight;
            }

            set
            {
                // Grid height and grid width are forwarded separately, so a caller changing the
                // grid shape has to set both.
                Core.AForge_Motion_Detection_GridHeight = value;
            }
        }

        /// <summary>
        /// Gets or sets AForge.NET motion detection motion grid width.
        /// </summary>
        [Category("AForge")]
        public int AForge_Motion_Detection_GridWidth
        {
            get
            {
                return Core.AForge_Motion_Detection_GridWidth;
            }

            set
            {
                // The width half of the motion grid. An int with no check in this wrapper.
                Core.AForge_Motion_Detection_GridWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets AForge.NET motion detection highlight grid.
        /// </summary>
        [Category("AForge")]
        public bool AForge_Motion_Detection_HighlightMotionGrid
        {
            get
            {
                return Core.AForge_Motion_Detection_HighlightMotionGrid;
            }

            set
            {
                // A display flag forwarded as is. It does not change the grid dimensions set
                // above.
                Core.AForge_Motion_Detection_HighlightMotionGrid = value;
            }
        }

        /// <summary>
        /// Gets or sets AForge.NET motion detection motion amount to highlight.
        /// </summary>
        /// <remarks>If current motion level exceeds this value, the frame (grid) is considered to contain motion.</remarks>
        [Category("AForge")]
        public float AForge_Motion_Detection_MotionAmountToHighlight
        {
            get
            {
                return Core.AForge_Motion_Detection_MotionAmountToHighlight;
            }

            set
            {
                // A float, so fractional amounts are accepted. As the remarks say, motion counts
                // only when the level exceeds this value, so a frame exactly at the threshold does
                // not count.
                Core.AForge_Motion_Detection_MotionAmountToHighlight = value;
            }
        }

        #endregion
        #region WebM

        #region General WebM settings

        /// <summary>
        /// Gets or sets WebM audio quality. 
        /// </summary>
        [Category("WebM")]
        public int WebM_Audio_Quality
        {
            get
            {
                return Core.WebM_Audio_Quality;
            }

            set
            {
                // An int passed unchanged. No range is enforced at this layer.
                Core.WebM_Audio_Quality = value;
            }
        }

        /// <summary>
        /// Gets or sets thread count of WebM output.
        /// </summary>
        [Category("WebM")]
        public int WebM_Video_ThreadCount
        {
            get
            {
                return Core.WebM_Video_ThreadCount;
            }

            set
            {
                // Zero or negative thread counts are forwarded unchanged, because the wrapper does
                // not validate them.
                Core.WebM_Video_ThreadCount = value;
            }
        }

        /// <summary>
        /// Gets or sets video bitrate of WebM output.
        /// </summary>
        [Category("WebM")]
        public int WebM_Video_Bitrate
        {
            get
            {
                return Core.WebM_Video_Bitrate;
            }

            set
            {
                // The bitrate goes to Core as given. The unit is whatever Core uses, since nothing
                // here converts it.
                Core.WebM_Video_Bitrate = value;
            }
        }

        /// <summary>
        /// Gets or sets quality mode of WebM output.
        /// </summary>
        [Category("WebM")]
        public VisioForge.Types.VP8QualityMode WebM_Video_Mode
        {
            get
            {
                return Core.WebM_Video_Mode;
            }

            set
            {
                // The quality mode and WebM_Video_EndUsage are separate enums. Setting one does
                // not change the other here.
                Core.WebM_Video_Mode = value;
            }
        }

        /// <summary>
        /// Gets or sets WebM video codec usage type.
        /// </summary>
        [Category("WebM")]
        public VisioForge.Types.VP8EndUsageMode WebM_Video_EndUsage
        {
            get
            {
                return Core.WebM_Video_EndUsage;
            }

            set
            {
                Core.WebM_Video_EndUsage = value;
            }
        }

        /// <summary>
        /// Gets or sets if video codec should use error resilience.
        /// </summary>
        /// <value>
        ///   <c>true</c> if WebM video error resilience is enabled; otherwise, <c>false</c>.
        /// </value>
        [Category("WebM")]
        public bool WebM_Video_ErrorResilient
        {
            get
            {
                return Core.WebM_Video_ErrorResilient;
            }

            set
            {
                Core.WebM_Video_ErrorResilient = value;
            }
        }

        /// <summary>
        /// Gets or sets the drop frame threshold.
        /// </summary>
        /// <value>
        /// The drop frame threshold.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_DropframeThreshold
        {
            get
            {
                return Core.WebM_Video_DropframeThreshold;
            }

            set
            {
                // An int with no bounds applied here.
                Core.WebM_Video_DropframeThreshold = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [WebM video spatial resampling allowed].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [WebM video spatial resampling allowed]; otherwise, <c>false</c>.
        /// </value>
        [Category("WebM")]
        public bool WebM_Video_SpatialResamplingAllowed
        {
            get
            {
                return Core.WebM_Video_SpatialResamplingAllowed;
            }

            set
            {
                // This flag and the two resampling thresholds below are independent properties.
                // Turning the flag off leaves the thresholds as last set.
                Core.WebM_Video_SpatialResamplingAllowed = value;
            }
        }

        /// <summary>
        /// Gets or sets the WebM video spatial resampling up threshold.
        /// </summary>
        /// <value>
        /// The WebM video spatial resampling up threshold.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_SpatialResamplingUpThreshold
        {
            get
            {
                return Core.WebM_Video_SpatialResamplingUpThreshold;
            }

            set
            {
                // The up and down thresholds are forwarded separately. The wrapper does not
                // require any ordering between them.
                Core.WebM_Video_SpatialResamplingUpThreshold = value;
            }
        }

        /// <summary>
        /// Gets or sets the WebM video spatial resampling down threshold.
        /// </summary>
        /// <value>
        /// The WebM video spatial resampling down threshold.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_SpatialResamplingDownThreshold
        {
            get
            {
                return Core.WebM_Video_SpatialResamplingDownThreshold;
            }

            set
            {
                Core.WebM_Video_SpatialResamplingDownThreshold = value;
            }
        }

        /// <summary>
        /// Gets or sets the WebM video lag in frames.
        /// </summary>
        /// <value>
        /// The WebM video lag in frames.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_LagInFrames
        {
            get
            {
                return Core.WebM_Video_LagInFrames;
            }

            set
            {
                // Lag is counted in frames, per the summary. Zero or negative values are passed on
                // unchanged.
                Core.WebM_Video_LagInFrames = value;
            }
        }

        /// <summary>
        /// Gets or sets the WebM video token partition.
        /// </summary>
        /// <value>
        /// The WebM video token partition.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_TokenPartition
        {
            get
            {
                return Core.WebM_Video_TokenPartition;
            }

            set
            {
                Core.WebM_Video_TokenPartition = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum quantizer.
        /// </summary>
        /// <value>
        /// The minimum quantizer.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_MinQuantizer
        {
            get
            {
                return Core.WebM_Video_MinQuantizer;
            }

            set
            {
                // Minimum and maximum quantizer are separate properties, and nothing here checks
                // that the minimum does not exceed the maximum. Set both when changing the range.
                Core.WebM_Video_MinQuantizer = value;
            }
        }

        /// <summary>
        /// Gets or sets the WebM video maximum quantizer.
        /// </summary>
        /// <value>
        /// The WebM video maximum quantizer.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_MaxQuantizer
        {
            get
            {
                return Core.WebM_Video_MaxQuantizer;
            }
            set
            {
                // The upper end of the range that starts at WebM_Video_MinQuantizer. It is
                // forwarded on its own, with no comparison to the minimum.
                Core.WebM_Video_MaxQuantizer = value;
            }
        }

        /// <summary>
        /// Gets or sets the WebM video undershoot percentage.
        /// </summary>
        /// <value>
        /// The WebM video undershoot percentage.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_UndershootPct
        {
            get
            {
                return Core.WebM_Video_UndershootPct;
            }

            set
            {
                // A percentage held in an int. Values below 0 or above 100 are not rejected at
                // this layer.
                Core.WebM_Video_UndershootPct = value;
            }
        }

        /// <summary>
        /// Gets or sets the WebM video overshoot percentage.
        /// </summary>
        /// <value>
        /// The WebM video overshoot percentage.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_OvershootPct
        {
            get
            {
                return Core.WebM_Video_OvershootPct;
            }

            set
            {
                // Forwarded like WebM_Video_UndershootPct. The two percentages are independent
                // here.
                Core.WebM_Video_OvershootPct = value;
            }
        }

        /// <summary>
        /// Gets or sets the WebM video decoder buffer size.
        /// </summary>
        /// <value>
        /// The WebM video decoder buffer size.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_DecoderBufferSize
        {
            get
            {
                return Core.WebM_Video_DecoderBufferSize;
            }

            set
            {
                // This buffer size and the initial and optimal sizes below are three separate
                // values. The wrapper keeps no relation between them.
                Core.WebM_Video_DecoderBufferSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the size of the WebM video decoder buffer initial.
        /// </summary>
        /// <value>
        /// The size of the WebM video decoder buffer initial.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_DecoderBufferInitialSize
        {
            get
            {
                return Core.WebM_Video_DecoderBufferInitialSize;
            }

            set
            {
                // Not checked against WebM_Video_DecoderBufferSize.
                Core.WebM_Video_DecoderBufferInitialSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the size of the WebM video decoder buffer optimal.
        /// </summary>
        /// <value>
        /// The size of the WebM video decoder buffer optimal.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_DecoderBufferOptimalSize
        {
            get
            {
                return Core.WebM_Video_DecoderBufferOptimalSize;
            }

            set
            {
                // Not checked against WebM_Video_DecoderBufferSize or the initial size.
                Core.WebM_Video_DecoderBufferOptimalSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the WebM video keyframe minimum interval.
        /// </summary>
        /// <value>
        /// The WebM video keyframe minimum interval.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_KeyframeMinInterval
        {
            get
            {
                return Core.WebM_Video_KeyframeMinInterval;
            }

            set
            {
                // The minimum and maximum keyframe intervals are forwarded independently. Nothing
                // here prevents the minimum from being set above the maximum.
                Core.WebM_Video_KeyframeMinInterval = value;
            }
        }

        /// <summary>
        /// Gets or sets the WebM video keyframe maximum interval.
        /// </summary>
        /// <value>
        /// The WebM video keyframe maximum interval.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_KeyframeMaxInterval
        {
            get
            {
                return Core.WebM_Video_KeyframeMaxInterval;
            }

            set
            {
                // The maximum half of the keyframe interval pair. It is also independent of
                // WebM_Video_FixedKeyframeInterval and WebM_Video_KeyframeMode.
                Core.WebM_Video_KeyframeMaxInterval = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [WebM video automatic alternative reference].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [WebM video automatic alternative reference]; otherwise, <c>false</c>.
        /// </value>
        [Category("WebM")]
        public bool WebM_Video_AutoAltRef
        {
            get
            {
                return Core.WebM_Video_AutoAltRef;
            }

            set
            {
                // The ARNR values below are stored whether this flag is on or off. Turning it off
                // does not reset them.
                Core.WebM_Video_AutoAltRef = value;
            }
        }

        /// <summary>
        /// Gets or sets the WebM video automatic alternative reference ARNR maximum frames.
        /// </summary>
        /// <value>
        /// The WebM video automatic alternative reference ARNR maximum frames.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_ARNR_MaxFrames
        {
            get
            {
                return Core.WebM_Video_ARNR_MaxFrames;
            }

            set
            {
                // An int forwarded without limits, like the other ARNR settings.
                Core.WebM_Video_ARNR_MaxFrames = value;
            }
        }

        /// <summary>
        /// Gets or sets the WebM video ARNR strength.
        /// </summary>
        /// <value>
        /// The WebM video ARNR strength.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_ARNR_Strength
        {
            get
            {
                return Core.WebM_Video_ARNR_Strength;
            }

            set
            {
                Core.WebM_Video_ARNR_Strength = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the WebM video ARNR.
        /// </summary>
        /// <value>
        /// The type of the WebM video ARNR.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_ARNR_Type
        {
            get
            {
                return Core.WebM_Video_ARNR_Type;
            }

            set
            {
                // Typed as a plain int rather than an enum, so any number reaches Core from here.
                Core.WebM_Video_ARNR_Type = value;
            }
        }

        /// <summary>
        /// Gets or sets the WebM video fixed key frame interval.
        /// </summary>
        /// <value>
        /// The WebM video fixed key frame interval.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_FixedKeyframeInterval
        {
            get
            {
                return Core.WebM_Video_FixedKeyframeInterval;
            }

            set
            {
                // Kept separately from the min and max intervals above. Setting it changes neither
                // of them in this wrapper.
                Core.WebM_Video_FixedKeyframeInterval = value;
            }
        }

        /// <summary>
        /// Gets or sets the WebM video CPU used.
        /// </summary>
        /// <value>
        /// The WebM video CPU used.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_CPUUsed
        {
            get
            {
                return Core.WebM_Video_CPUUsed;
            }

            set
            {
                // An int, so negative values can be set and are forwarded unchanged.
                Core.WebM_Video_CPUUsed = value;
            }
        }

        /// <summary>
        /// Gets or sets the WebM video static threshold.
        /// </summary>
        /// <value>
        /// The WebM video static threshold.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_StaticThreshold
        {
            get
            {
                return Core.WebM_Video_StaticThreshold;
            }

            set
            {
                Core.WebM_Video_StaticThreshold = value;
            }
        }
       
        /// <summary>
        /// Gets or sets the WebM video decimate.
        /// </summary>
        /// <value>
        /// The WebM video decimate.
        /// </value>
        [Category("WebM")]
        public int WebM_Video_Decimate
        {
            get
            {
                return Core.WebM_Video_Decimate;
            }

            set
            {
                Core.WebM_Video_Decimate = value;
            }
        }

        /// <summary>
        /// Gets or sets the WebM video keyframe mode.
        /// </summary>
        /// <value>
        /// The WebM video keyframe mode.
        /// </value>
        [Category("WebM")]
        public VisioForge.Types.VP8KeyframeMode WebM_Video_KeyframeMode
        {
            get
            {
                return Core.WebM_Video_KeyframeMode;
            }

            set
            {
                // The enum is passed on as is. The interval properties above keep their values
                // whatever mode is chosen.
                Core.WebM_Video_KeyframeMode = value;
            }
        }

        /// <summary>
        /// Gets or sets the WebM video encoder.
        /// </summary>
        /// <value>
        /// The WebM video encoder.
        /// </value>
        [Category("WebM")]
        public VisioForge.Types.WebMVideoEncoder WebM_Video_Encoder
        {
            get
            {
                return Core.WebM_Video_Encoder;
            }

            set
            {
                // The encoder choice is forwarded alone. The other WebM settings stay as they are
                // when it changes.
                Core.WebM_Video_Encoder = value;
            }
        }
        #endregion

        #endregion
        #region FFMPEG DLL

        #region Audio

        /// <summary>
        /// Gets or sets bitrate of FFMPEG DLL audio output
        /// </summary>
        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Audio_Bitrate
        {
            get
            {
                return Core.FFMPEG_DLL_Audio_Bitrate;
            }

            set
            {
                // The FFMPEG DLL and FFMPEG EXE settings are separate sets of properties on Core.
                // Changing a DLL value here does not touch its EXE counterpart.
                Core.FFMPEG_DLL_Audio_Bitrate = value;
            }
        }

        /// <summary>
        /// Gets or sets sample rate of FFMPEG DLL audio output
        /// </summary>
        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Audio_SampleRate
        {
            get
            {
                return Core.FFMPEG_DLL_Audio_SampleRate;
            }

            set
            {
                // Forwarded unchanged, so a rate of zero or a negative rate is not caught here.
                Core.FFMPEG_DLL_Audio_SampleRate = value;
            }
        }

        /// <summary>
        /// Gets or sets channels of FFMPEG DLL audio output
        /// </summary>
        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Audio_Channels
        {
            get
            {
                return Core.FFMPEG_DLL_Audio_Channels;
            }

            set
            {
                // A plain int channel count with no range applied in this wrapper.
                Core.FFMPEG_DLL_Audio_Channels = value;
            }
        }

        #endregion

        #region Video

        /// <summary>
        /// Gets or sets video width of FFMPEG DLL video output
        /// </summary>
        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Video_Width
        {
            get
            {
                return Core.FFMPEG_DLL_Video_Width;
            }

            set
            {
                // Width and height are forwarded separately, so a caller changing the frame size
                // has to set both.
                Core.FFMPEG_DLL_Video_Width = value;
            }
        }

        /// <summary>
        /// Gets or sets video height of FFMPEG DLL video output
        /// </summary>
        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Video_Height
        {
            get
            {
                return Core.FFMPEG_DLL_Video_Height;
            }

            set
            {
                Core.FFMPEG_DLL_Video_Height = value;
            }
        }

        /// <summary>
        /// Gets or sets aspect ratio (width part) of FFMPEG DLL video output
        /// </summary>
        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Video_AspectRatioW
        {
            get
            {
                return Core.FFMPEG_DLL_Video_AspectRatioW;
            }

            set
            {
                // Only the width term of the aspect ratio is forwarded here. For 16:9, set this to
                // 16 and FFMPEG_DLL_Video_AspectRatioH to 9. Zero is not rejected at this layer.
                Core.FFMPEG_DLL_Video_AspectRatioW = value;
            }
        }

        /// <summary>
        /// Gets or sets aspect ratio (height part) of FFMPEG DLL video output
        /// </summary>
        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Video_AspectRatioH
        {
            get
            {
                return Core.FFMPEG_DLL_Video_AspectRatioH;
            }

            set
            {
                // The height term of the ratio started by FFMPEG_DLL_Video_AspectRatioW. In the
                // 16:9 example it is 9.
                Core.FFMPEG_DLL_Video_AspectRatioH = value;
            }
        }

        /// <summary>
        /// Gets or sets bitrate of FFMPEG DLL video output
        /// </summary>
        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Video_Bitrate
        {
            get
            {
                return Core.FFMPEG_DLL_Video_Bitrate;
            }

            set
            {
                Core.FFMPEG_DLL_Video_Bitrate = value;
            }
        }

        /// <summary>
        /// Gets or sets maximum bitrate of FFMPEG DLL video output
        /// </summary>
        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Video_MaxBitrate
        {
            get
            {
                return Core.FFMPEG_DLL_Video_MaxBitrate;
            }

            set
            {
                // Maximum, minimum and target bitrate are three independent values. The wrapper
                // does not keep them in order.
                Core.FFMPEG_DLL_Video_MaxBitrate = value;
            }
        }

        /// <summary>
        /// Gets or sets minimum bitrate of FFMPEG DLL video output
        /// </summary>
        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Video_MinBitrate
        {
            get
            {
                return Core.FFMPEG_DLL_Video_MinBitrate;
            }

            set
            {
                // Not compared with FFMPEG_DLL_Video_MaxBitrate or FFMPEG_DLL_Video_Bitrate here.
                Core.FFMPEG_DLL_Video_MinBitrate = value;
            }
        }

        /// <summary>
        /// Gets or sets bitrate buffer size of FFMPEG DLL video output
        /// </summary>
        [Category("FFMPEG DLL")]
        public int FFMPEG_DLL_Video_BufferSize
        {
            get
            {
                return Core.FFMPEG_DLL_Video_BufferSize;
            }

            set
            {
                Core.FFMPEG_DLL_Video_BufferSize = value;
            }
        }

        /// <summary>
        /// Gets or sets if FFMPEG DLL video output should contain interlaced video data
        /// </summary>
        [Category("FFMPEG DLL")]
        public bool FFMPEG_DLL_Video_Interlace
        {
            get
            {
                return Core.FFMPEG_DLL_Video_Interlace;
            }

            set
            {
                Core.FFMPEG_DLL_Video_Interlace = value;
            }
        }

        /// <summary>
        /// Gets or sets TV system of FFMPEG DLL video output
        /// </summary>
        [Category("FFMPEG DLL")]
        public VisioForge.Types.VFFFMPEGDLLTVSystem FFMPEG_DLL_Video_TVSystem
        {
            get
            {
                return Core.FFMPEG_DLL_Video_TVSystem;
            }

            set
            {
                Core.FFMPEG_DLL_Video_TVSystem = value;
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets output file's format
        /// </summary>
        [Category("FFMPEG DLL")]
        public VisioForge.Types.FFMPEGOutputFormat FFMPEG_DLL_OutputFormat
        {
            get
            {
                return Core.FFMPEG_DLL_OutputFormat;
            }

            set
            {
                // The output format is forwarded alone. The audio and video values above keep
                // their settings when it changes.
                Core.FFMPEG_DLL_OutputFormat = value;
            }
        }


        #endregion

        #region FFMPEG EXE

        #region Audio

        /// <summary>
        /// Gets or sets bitrate of FFMPEG EXE audio output
        /// </summary>
        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Audio_Bitrate
        {
            get
            {
                return Core.FFMPEG_EXE_Audio_Bitrate;
            }

            set
            {
                // The EXE audio bitrate is distinct from
                // Network_Streaming_FFMPEG_EXE_Audio_Bitrate. A value set here does not flow into
                // the streaming property through this control.
                Core.FFMPEG_EXE_Audio_Bitrate = value;
            }
        }

        /// <summary>
        /// Gets or sets sample rate of FFMPEG EXE audio output
        /// </summary>
        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Audio_SampleRate
        {
            get
            {
                return Core.FFMPEG_EXE_Audio_SampleRate;
            }

            set
            {
                Core.FFMPEG_EXE_Audio_SampleRate = value;
            }
        }

        /// <summary>
        /// Gets or sets channels of FFMPEG EXE audio output
        /// </summary>
        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Audio_Channels
        {
            get
            {
                return Core.FFMPEG_EXE_Audio_Channels;
            }

            set
            {
                Core.FFMPEG_EXE_Audio_Channels = value;
            }
        }

        #endregion

        #region Video

        /// <summary>
        /// Gets or sets video width of FFMPEG EXE video output
        /// </summary>
        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_Width
        {
            get
            {
                return Core.FFMPEG_EXE_Video_Width;
            }

            set
            {
                Core.FFMPEG_EXE_Video_Width = value;
            }
        }

        /// <summary>
        /// Gets or sets video height of FFMPEG EXE video output
        /// </summary>
        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_Height
        {
            get
            {
                return Core.FFMPEG_EXE_Video_Height;
            }

            set
            {
                Core.FFMPEG_EXE_Video_Height = value;
            }
        }

        /// <summary>
        /// Gets or sets aspect ratio (width part) of FFMPEG EXE video output
        /// </summary>
        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_AspectRatioW
        {
            get
            {
                return Core.FFMPEG_EXE_Video_AspectRatioW;
            }

            set
            {
                // The width term of the EXE aspect ratio. For 4:3, set this to 4 and
                // FFMPEG_EXE_Video_AspectRatioH to 3.
                Core.FFMPEG_EXE_Video_AspectRatioW = value;
            }
        }

        /// <summary>
        /// Gets or sets aspect ratio (height part) of FFMPEG EXE video output
        /// </summary>
        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_AspectRatioH
        {
            get
            {
                return Core.FFMPEG_EXE_Video_AspectRatioH;
            }

            set
            {
                Core.FFMPEG_EXE_Video_AspectRatioH = value;
            }
        }

        /// <summary>
        /// Gets or sets bitrate of FFMPEG EXE video output
        /// </summary>
        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_Bitrate
        {
            get
            {
                return Core.FFMPEG_EXE_Video_Bitrate;
            }

            set
            {
                Core.FFMPEG_EXE_Video_Bitrate = value;
            }
        }

        /// <summary>
        /// Gets or sets maximum bitrate of FFMPEG EXE video output
        /// </summary>
        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_MaxBitrate
        {
            get
            {
                return Core.FFMPEG_EXE_Video_MaxBitrate;
            }

            set
            {
                // Like the DLL bitrates, the EXE maximum, minimum and target are forwarded
                // independently, with no ordering check.
                Core.FFMPEG_EXE_Video_MaxBitrate = value;
            }
        }

        /// <summary>
        /// Gets or sets minimum bitrate of FFMPEG EXE video output
        /// </summary>
        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_MinBitrate
        {
            get
            {
                return Core.FFMPEG_EXE_Video_MinBitrate;
            }

            set
            {
                Core.FFMPEG_EXE_Video_MinBitrate = value;
            }
        }

        /// <summary>
        /// Gets or sets bitrate buffer size of FFMPEG EXE video output
        /// </summary>
        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_BufferSize
        {
            get
            {
                return Core.FFMPEG_EXE_Video_BufferSize;
            }

            set
            {
                Core.FFMPEG_EXE_Video_BufferSize = value;
            }
        }

        /// <summary>
        /// Gets or sets if FFMPEG EXE video output should contain interlaced video data
        /// </summary>
        [Category("FFMPEG EXE")]
        public bool FFMPEG_EXE_Video_Interlace
        {
            get
            {
                return Core.FFMPEG_EXE_Video_Interlace;
            }

            set
            {
                Core.FFMPEG_EXE_Video_Interlace = value;
            }
        }

        /// <summary>
        /// Gets or sets TV system of FFMPEG EXE video output
        /// </summary>
        [Category("FFMPEG EXE")]
        public VisioForge.Types.FFMPEGEXE.TVSystem FFMPEG_EXE_Video_TVSystem
        {
            get
            {
                return Core.FFMPEG_EXE_Video_TVSystem;
            }

            set
            {
                Core.FFMPEG_EXE_Video_TVSystem = value;
            }
        }

        /// <summary>
        /// Gets or sets FFMPEG EXE output muxer
        /// </summary>
        [Category("FFMPEG EXE")]
        public VisioForge.Types.VFFFMPEGEXEOutputMuxer FFMPEG_EXE_OutputMuxer
        {
            get
            {
                return Core.FFMPEG_EXE_OutputMuxer;
            }

            set
            {
                // The muxer, video encoder and audio encoder are three separate enums. This
                // wrapper does not reject any combination of them.
                Core.FFMPEG_EXE_OutputMuxer = value;
            }
        }

        /// <summary>
        /// Gets or sets FFMPEG EXE video encoder
        /// </summary>
        [Category("FFMPEG EXE")]
        public VisioForge.Types.VFFFMPEGEXEVideoEncoder FFMPEG_EXE_Video_Encoder
        {
            get
            {
                return Core.FFMPEG_EXE_Video_Encoder;
            }

            set
            {
                Core.FFMPEG_EXE_Video_Encoder = value;
            }
        }

        /// <summary>
        /// Gets or sets FFMPEG EXE audio encoder
        /// </summary>
        [Category("FFMPEG EXE")]
        public VisioForge.Types.FFMPEGEXE.AudioEncoder FFMPEG_EXE_Audio_Encoder
        {
            get
            {
                return Core.FFMPEG_EXE_Audio_Encoder;
            }

            set
            {
                Core.FFMPEG_EXE_Audio_Encoder = value;
            }
        }

        /// <summary>
        /// Gets or sets FFMPEG EXE H264 encoder profile
        /// </summary>
        [Category("FFMPEG EXE")]
        public VisioForge.Types.FFMPEGEXE.H264Profile FFMPEG_EXE_Video_H264_Profile
        {
            get
            {
                return Core.FFMPEG_EXE_Video_H264_Profile;
            }

            set
            {
                Core.FFMPEG_EXE_Video_H264_Profile = value;
            }
        }

        /// <summary>
        /// Gets or sets FFMPEG EXE H264 encoder profile level
        /// </summary>
        [Category("FFMPEG EXE")]
        public VisioForge.Types.FFMPEGEXE.H264Level FFMPEG_EXE_Video_H264_Level
        {
            get
            {
                return Core.FFMPEG_EXE_Video_H264_Level;
            }

            set
            {
                // The H264 level and profile are forwarded independently. Nothing here checks that
                // the pair is valid together.
                Core.FFMPEG_EXE_Video_H264_Level = value;
            }
        }

        /// <summary>
        /// Returns if FFMPEG EXE video output of H264 codec should contain quick time compatibility settings
        /// </summary>
        [Category("FFMPEG EXE")]
        public bool FFMPEG_EXE_Video_H264_QuickTime_Compatibility
        {
            get
            {
                return Core.FFMPEG_EXE_Video_H264_QuickTime_Compatibility;
            }

            set
            {
                Core.FFMPEG_EXE_Video_H264_QuickTime_Compatibility = value;
            }
        }

        /// <summary>
        /// Returns if zero tolerance should be used with H264 video codec
        /// </summary>
        [Category("FFMPEG EXE")]
        public bool FFMPEG_EXE_Video_H264_ZeroTolerance
        {
            get
            {
                return Core.FFMPEG_EXE_Video_H264_ZeroTolerance;
            }

            set
            {
                Core.FFMPEG_EXE_Video_H264_ZeroTolerance = value;
            }
        }

        /// <summary>
        /// Returns quality preset value for FFMPEG EXE video encoder
        /// </summary>
        [Category("FFMPEG EXE")]
        public VisioForge.Types.VFFFMPEGEXEH264Preset FFMPEG_EXE_Video_H264_Preset
        {
            get
            {
                return Core.FFMPEG_EXE_Video_H264_Preset;
            }

            set
            {
                Core.FFMPEG_EXE_Video_H264_Preset = value;
            }
        }

        /// <summary>
        /// Returns mode of single pass for FFMPEG EXE video encoder
        /// </summary>
        [Category("FFMPEG EXE")]
        public VisioForge.Types.FFMPEGEXE.X264Mode FFMPEG_EXE_Video_H264_Mode
        {
            get
            {
                return Core.FFMPEG_EXE_Video_H264_Mode;
            }

            set
            {
                Core.FFMPEG_EXE_Video_H264_Mode = value;
            }
        }

        /// <summary>
        /// Quantizer value of FFMPEG EXE video encoder single pass mode
        /// </summary>
        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_H264_Quantizer
        {
            get
            {
                return Core.FFMPEG_EXE_Video_H264_Quantizer;
            }

            set
            {
                // An int passed unchanged. The wrapper does not consult FFMPEG_EXE_Video_H264_Mode
                // before storing it.
                Core.FFMPEG_EXE_Video_H264_Quantizer = value;
            }
        }

        /// <summary>
        /// Gets or sets if FFMPEG EXE video output of H264 codec should contain web fast start data
        /// </summary>
        [Category("FFMPEG EXE")]
        public bool FFMPEG_EXE_Video_H264_WebFastStart
        {
            get
            {
                return Core.FFMPEG_EXE_Video_H264_WebFastStart;
            }

            set
            {
                Core.FFMPEG_EXE_Video_H264_WebFastStart = value;
            }
        }

        /// <summary>
        /// Gets or sets if FFMPEG EXE video output should contain letterboxed video data
        /// </summary>
        [Category("FFMPEG EXE")]
        public bool FFMPEG_EXE_Video_Letterbox
        {
            get
            {
                return Core.FFMPEG_EXE_Video_Letterbox;
            }

            set
            {
                Core.FFMPEG_EXE_Video_Letterbox = value;
            }
        }

        /// <summary>
        /// Gets or sets FFMPEG EXE audio mode
        /// </summary>
        [Category("FFMPEG EXE")]
        public VisioForge.Types.FFMPEGEXE.AudioMode FFMPEG_EXE_Audio_Mode
        {
            get
            {
                return Core.FFMPEG_EXE_Audio_Mode;
            }

            set
            {
                Core.FFMPEG_EXE_Audio_Mode = value;
            }
        }

        /// <summary>
        /// Gets or sets FFMPEG EXE audio quality
        /// </summary>
        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Audio_Quality
        {
            get
            {
                return Core.FFMPEG_EXE_Audio_Quality;
            }

            set
            {
                Core.FFMPEG_EXE_Audio_Quality = value;
            }
        }

        /// <summary>
        /// Gets or sets FFMPEG EXE thread count
        /// </summary>
        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_ThreadsCount
        {
            get
            {
                return Core.FFMPEG_EXE_ThreadsCount;
            }

            set
            {
                Core.FFMPEG_EXE_ThreadsCount = value;
            }
        }

        /// <summary>
        /// Gets or sets BFrame value of FFMPEG EXE output
        /// </summary>
        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_BFrames
        {
            get
            {
                return Core.FFMPEG_EXE_Video_BFrames;
            }

            set
            {
                // Zero or negative B-frame counts are forwarded unchanged.
                Core.FFMPEG_EXE_Video_BFrames = value;
            }
        }

        /// <summary>
        /// Gets or sets compressed GOP size of FFMPEG EXE video output
        /// </summary>
        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_GOPSize
        {
            get
            {
                return Core.FFMPEG_EXE_Video_GOPSize;
            }

            set
            {
                // The GOP size is forwarded without limits.
                Core.FFMPEG_EXE_Video_GOPSize = value;
            }
        }

        /// <summary>
        /// Gets or sets quality value of FFMPEG EXE encoder.
        /// </summary>
        [Category("FFMPEG EXE")]
        public int FFMPEG_EXE_Video_Quality
        {
            get
            {
                return Core.FFMPEG_EXE_Video_Quality;
            }

            set
            {
                Core.FFMPEG_EXE_Video_Quality = value;
            }
        }

        /// <summary>
        /// Gets or sets video quality mode of FFMPEG EXE encoder.
        /// </summary>
        [Category("FFMPEG EXE")]
        public VisioForge.Types.FFMPEGEXE.VideoMode FFMPEG_EXE_Video_Mode
        {
            get
            {
                return Core.FFMPEG_EXE_Video_Mode;
            }

            set
            {
                // The mode is stored separately from FFMPEG_EXE_Video_Quality and the bitrate
                // values. Changing it leaves them as set.
                Core.FFMPEG_EXE_Video_Mode = value;
            }
        }

        /// <summary>
        /// Gets or sets additional audio output parameters of FFMPEG EXE (if Custom mode is selected).
        /// </summary>
        [Category("FFMPEG EXE")]
        public string FFMPEG_EXE_Custom_AdditionalAudioArgs
        {
            get
            {
                return Core.FFMPEG_EXE_Custom_AdditionalAudioArgs;
            }

            set
            {
                // The text goes to Core verbatim. This layer adds no quoting, escaping or
                // splitting, so spaces and quote marks arrive exactly as typed.
                Core.FFMPEG_EXE_Custom_AdditionalAudioArgs = value;
            }
        }

        /// <summary>
        /// Gets or sets additional video output parameters of FFMPEG EXE (if Custom mode is selected).
        /// </summary>
        [Category("FFMPEG EXE")]
        public string FFMPEG_EXE_Custom_AdditionalVideoArgs
        {
            get
            {
                return Core.FFMPEG_EXE_Custom_AdditionalVideoArgs;
            }

            set
            {
                // Verbatim, like the audio arguments. Null or empty is forwarded as given.
                Core.FFMPEG_EXE_Custom_AdditionalVideoArgs = value;
            }
        }

        /// <summary>
        /// Gets or sets additional common output parameters of FFMPEG EXE (if Custom mode is selected).
        /// </summary>
        [Category("FFMPEG EXE")]
        public string FFMPEG_EXE_Custom_AdditionalCommonArgs
        {
            get
            {
                return Core.FFMPEG_EXE_Custom_AdditionalCommonArgs;
            }

            set
            {
                // Kept apart from the audio and video argument strings. Setting one does not
                // change the others here.
                Core.FFMPEG_EXE_Custom_AdditionalCommonArgs = value;
            }
        }

        /// <summary>
        /// Gets or sets all output parameters of FFMPEG EXE (if Custom mode is selected).
        /// </summary>
        [Category("FFMPEG EXE")]
        public string FFMPEG_EXE_Custom_AllFFMPEGArgs
        {
            get
            {
                return Core.FFMPEG_EXE_Custom_AllFFMPEGArgs;
            }

            set
            {
                // A single string forwarded unchanged. Setting it does not clear the three partial
                // argument strings above.
                Core.FFMPEG_EXE_Custom_AllFFMPEGArgs = value;
            }
        }

        #endregion

        #endregion

        #region Network streaming

        /// <summary>
        /// Gets or sets if main FFMPEG EXE settings should be used for network stream encoding (if stream is created with FFMPEG EXE encoder)
        /// </summary>
        [Category("Network streaming")]
        public bool Network_Streaming_FFMPEG_EXE_UseMainFFMPEGEXEOutputSettings
        {
            get
            {
                return Core.Network_Streaming_FFMPEG_EXE_UseMainFFMPEGEXEOutputSettings;
            }

            set
            {
                // Only the flag is forwarded. The streaming audio bitrate, sample rate and
                // channels below keep their own values whichever way it is set.
                Core.Network_Streaming_FFMPEG_EXE_UseMainFFMPEGEXEOutputSettings = value;
            }
        }

        /// <summary>
        /// Gets or sets bitrate of FFMPEG EXE audio output (for streaming)
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Audio_Bitrate
        {
            get
            {
                return Core.Network_Streaming_FFMPEG_EXE_Audio_Bitrate;
            }

            set
            {
                // Separate from FFMPEG_EXE_Audio_Bitrate, so the file output and the stream can
                // carry different bitrates.
                Core.Network_Streaming_FFMPEG_EXE_Audio_Bitrate = value;
            }
        }

        /// <summary>
        /// Gets or sets sample rate of FFMPEG EXE audio output (for streaming)
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Audio_SampleRate
        {
            get
            {
                return Core.Network_Streaming_FFMPEG_EXE_Audio_SampleRate;
            }

            set
            {
                // Forwarded unchanged and independent of FFMPEG_EXE_Audio_SampleRate.
                Core.Network_Streaming_FFMPEG_EXE_Audio_SampleRate = value;
            }
        }

        /// <summary>
        /// Gets or sets channels of FFMPEG EXE audio output (for streaming)
        /// </summary>
        [Category("Network streaming")]
        public int Network_Streaming_FFMPEG_EXE_Audio_Channels
        {
            get
            {
                return Core.Network_Streaming_FFMPEG_EXE_Audio_Channels;
            }

            set
            {
                // Independent of FFMPEG_EXE_Audio_Channels. No range is applied here.
                Core.Network_Streaming_FFMPEG_EXE_Audio_Channels = value;
            }
        }       
        #endregion
    }

    #endregion

}
