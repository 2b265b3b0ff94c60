using System;
using System.Drawing;
using VisioForge.Shared.MFP;
using VisioForge.Types;


namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        #region VideoEditSlave

        #region WMV

        /// <summary>
        /// Specifies the WMV profile encoding name for VisioForge WMV muxer for index generation when profile is instaled locally into system.
        /// </summary>
        public string WMV_Internal_Profile_Name
        {
            // Plain storage; the name is not verified against the installed profiles here.
            get { return wmvInternalProfileName; }
            set { wmvInternalProfileName = value; }
        }

        /// <summary>
        /// Specifies the WMV profile selection mode for WMV muxer for index generation.
        /// </summary>
        public VFWMVMode WMV_Mode
        {
            // The mode is stored on its own; it is not checked against whichever profile name is
            // set.
            get { return wmvModeSetting; }
            set { wmvModeSetting = value; }
        }

        /// <summary>
        /// Specifies the V8 profile encoding name for VisioForge WMV muxer for index generation.
        /// </summary>
        public string WMV_V8_Profile_Name
        {
            get { return wmvV8ProfileNameSetting; }
            set { wmvV8ProfileNameSetting = value; }
        }
        #endregion

        #region MOTION DETECTION

        /// <summary>
        /// Compare Diff on Blue Channel.
        /// </summary>
        public bool MotionDetection_Compare_Blue
        {
            get { return motionDetectionCompareBlue; }
            set { motionDetectionCompareBlue = value; }
        }

        /// <summary>
        /// Compare Diff on Green Channel.
        /// </summary>
        public bool MotionDetection_Compare_Green
        {
            get { return motionDetectionCompareGreen; }
            set { motionDetectionCompareGreen = value; }
        }

        /// <summary>
        /// Compare Diff in Greyscale.
        /// </summary>
        public bool MotionDetection_Compare_Greyscale
        {
            get { return motionDetectionCompareGreyscale; }
            set { motionDetectionCompareGreyscale = value; }
        }

        /// <summary>
        /// Compare Diff on Red Channel.
        /// </summary>
        public bool MotionDetection_Compare_Red
        {
            get { return motionDetectionCompareRed; }
            set { motionDetectionCompareRed = value; }
        }

        /// <summary>
        /// Enable/disable drop video frames.
        /// </summary>
        public bool MotionDetection_DropFrames_Enabled
        {
            get { return motionDetectionDropFramesEnabled; }
            set { motionDetectionDropFramesEnabled = value; }
        }

        /// <summary>
        /// Move detection drop frame threshold.
        /// </summary>
        public int MotionDetection_DropFrames_Threshold
        {
            // No range check; any int, including zero or a negative value, is stored as given.
            get { return motionDetectionDropFramesThreshold; }
            set { motionDetectionDropFramesThreshold = value; }
        }

        /// <summary>
        /// Enable/disable move detection.
        /// </summary>
        public bool MotionDetection_Enabled
        {
            get { return uJ3esi7hir; }
            set { uJ3esi7hir = value; }
        }

        /// <summary>
        /// Move detection check frame interval.
        /// </summary>
        public int MotionDetection_FrameInterval
        {
            // Stored without validation; zero or a negative interval is accepted here.
            get { return motionDetectionFrameInterval; }
            set { motionDetectionFrameInterval = value; }
        }

        /// <summary>
        /// Move detection highlight color.
        /// </summary>
        public VFMotionCHLColor MotionDetection_Highlight_Color
        {
            get { return motionDetectionHighlightColor; }
            set { motionDetectionHighlightColor = value; }
        }

        /// <summary>
        /// Enables the movement checking matric highlighting on video output.
        /// </summary>
        public bool MotionDetection_Highlight_Enabled
        {
            get { return motionDetectionHighlightEnabled; }
            set { motionDetectionHighlightEnabled = value; }
        }

        /// <summary>
        /// Move detection matric difference treshold.
        /// </summary>
        public int MotionDetection_Highlight_Threshold
        {
            get { return motionDetectionHighlightThreshold; }
            set { motionDetectionHighlightThreshold = value; }
        }


        /// <summary>
        /// Move detection Matrix Height.
        /// </summary>
        public int MotionDetection_Matrix_Height
        {
            // The matrix size is kept as two separate values, and neither is checked against the
            // frame size.
            get { return motionDetectionMatrixHeight; }
            set { motionDetectionMatrixHeight = value; }
        }

        /// <summary>
        /// Move detection Matrix Width.
        /// </summary>
        public int MotionDetection_Matrix_Width
        {
            get { return motionDetectionMatrixWidth; }
            set { motionDetectionMatrixWidth = value; }
        }
        #endregion

        #region CHROMA KEY

        /// <summary>
        /// Chroma key high contrast value.
        /// </summary>
        public int ChromaKey_ContrastHigh
        {
            get { return chromaKeyContrastHighSetting; }
            set
            {
                // The field is written before the null check, so the getter returns the new value
                // whether or not chromaKeyProcessor exists yet.
                chromaKeyContrastHighSetting = value;
                // With no chromaKeyProcessor object the value is only stored here; nothing else happens in
                // this setter.
                if (chromaKeyProcessor == null)
                    return;

                // Pushes the value straight into chromaKeyProcessor, so a change made while it exists
                // takes effect at once rather than on the next start.
                chromaKeyProcessor.ContrastHigh = value;
            }
        }

        /// <summary>
        /// Chroma key low contrast value.
        /// </summary>
        public int ChromaKey_ContrastLow
        {
            get { return chromaKeyContrastLowSetting; }
            set
            {
                // Same order as ChromaKey_ContrastHigh: store first, then forward only when
                // chromaKeyProcessor is set.
                chromaKeyContrastLowSetting = value;
                if (chromaKeyProcessor == null)
                    return;

                // No check against ChromaKey_ContrastHigh is made here, so a low value above the
                // high value is passed through unchanged.
                chromaKeyProcessor.ContrastLow = value;
            }
        }

        /// <summary>
        /// Enables the chroma key processing on video.
        /// </summary>
        public bool ChromaKey_Enabled
        {
            get { return i0Je6fRIJ1; }
            // Unlike the other chroma key setters, this one never touches chromaKeyProcessor; toggling it
            // does not reach an existing object from here.
            set { i0Je6fRIJ1 = value; }
        }

        /// <summary>
        /// Color of the chroma keying.
        /// </summary>
        public VFChromaColor ChromaKey_Color
        {
            get { return chromaKeyColorSetting; }
            set
            {
                // Stored before the null check so the getter and chromaKeyProcessor agree after the set.
                chromaKeyColorSetting = value;
                if (chromaKeyProcessor == null)
                    return;

                // Forwards the color to chromaKeyProcessor immediately when it exists.
                chromaKeyProcessor.Color = value;
            }
        }

        /// <summary>
        /// The image filename with background.
        /// </summary>
        public string ChromaKey_ImageFilename
        {
            get { return chromaKeyImageFilename; }
            set
            {
                // The filename is stored as given; null or an empty string is not rejected here.
                chromaKeyImageFilename = value;

                // Only a present chromaKeyProcessor receives the new image, so setting the name before it
                // exists only records it.
                if (chromaKeyProcessor != null)
                {
                    // The image goes through SetChromaKeyImageFilename instead of a direct
                    // property set, with chromaKeyProcessor passed in as the target.
                    SetChromaKeyImageFilename(chromaKeyProcessor, value);
                }
            }
        }

        #endregion

        #region Frame output save resizing

        /// <summary>
        /// Resize frame to save to file.
        /// </summary>
        public bool Frame_Save_Resize
        {
            get { return frameSaveResize; }
            set { frameSaveResize = value; }
        }

        /// <summary>
        /// Enables dynamic reconnection.
        /// </summary>
        public bool Dynamic_Reconnection
        {
            get { return dynamicReconnection; }
            set { dynamicReconnection = value; }
        }

        /// <summary>
        /// Specifies preferred video resizer filter CLSID.
        /// </summary>
        public Guid Video_Custom_Resizer_CLSID
        {
            // Guid.Empty is accepted like any other value.
            get { return videoCustomResizerClsid; }
            set { videoCustomResizerClsid = value; }
        }

        /// <summary>
        /// Destination height for resize frame to save to file.
        /// </summary>
        public int Frame_Save_Resize_Height
        {
            // Used together with Frame_Save_Resize_Width; no check ties either value to
            // Frame_Save_Resize being on.
            get { return frameSaveResizeHeight; }
            set { frameSaveResizeHeight = value; }
        }

        /// <summary>
        /// Destination width for resize frame to save to file.
        /// </summary>
        public int Frame_Save_Resize_Width
        {
            get { return frameSaveResizeWidth; }
            set { frameSaveResizeWidth = value; }
        }

        /// <summary>
        /// Zoom ratio for resize frame.
        /// </summary>
        public double Frame_Save_ZoomRatio
        {
            // Any double, including zero or a negative value, is stored as given.
            get { return frameSaveZoomRatio; }
            set { frameSaveZoomRatio = value; }
        }
        #endregion

        #region FFMPEG

        #region FFMPEG audio

        /// <summary>
        /// FFMPEG Audio Bitrate.
        /// </summary>
        public int FFMPEG_AudioBitrate
        {
            get { return ffmpegAudioBitrateSetting; }
            set { ffmpegAudioBitrateSetting = value; }
        }

        /// <summary>
        /// Specify FFMPEG Audio Sample Rate.
        /// </summary>
        public int FFMPEG_AudioSampleRate
        {
            get { return ffmpegAudioSampleRateSetting; }
            set { ffmpegAudioSampleRateSetting = value; }
        }

        /// <summary>
        /// Specify FFMPEG Audio Channels count.
        /// </summary>
        public int FFMPEG_AudioChannels
        {
            get { return ffmpegAudioChannelsSetting; }
            set { ffmpegAudioChannelsSetting = value; }
        }
        #endregion

        #region FFMPEG Video
        /// <summary>
        /// Specify FFMPEG video frame width.
        /// </summary>
        public int FFMPEG_VideoWidth
        {
            get { return ffmpegVideoWidthSetting; }
            set { ffmpegVideoWidthSetting = value; }
        }

        /// <summary>
        /// Specify FFMPEG video frame height.
        /// </summary>
        public int FFMPEG_VideoHeight
        {
            get { return ffmpegVideoHeightSetting; }
            set { ffmpegVideoHeightSetting = value; }
        }

        /// <summary>
        /// Video Aspect Ratio W (example 4 in 4:3).
        /// </summary>
        public int FFMPEG_AspectRatioW
        {
            // Holds only the numerator of the ratio, for example 16 for 16:9; paired with
            // FFMPEG_AspectRatioH = 9 it gives about 1.78.
            get { return ffmpegAspectRatioW; }
            set { ffmpegAspectRatioW = value; }
        }

        /// <summary>
        /// Video Aspect Ratio H (example 3 in 4:3).
        /// </summary>
        public int FFMPEG_AspectRatioH
        {
            // Holds only the denominator, for example 3 for 4:3, which with FFMPEG_AspectRatioW =
            // 4 gives about 1.33. Zero is not rejected here.
            get { return ffmpegAspectRatioH; }
            set { ffmpegAspectRatioH = value; }
        }

        /// <summary>
        /// Video Bitrate.
        /// </summary>
        public int FFMPEG_VideoBitrate
        {
            get { return ffmpegVideoBitrateSetting; }
            set { ffmpegVideoBitrateSetting = value; }
        }

        /// <summary>
        /// Video Max. Bitrate.
        /// </summary>
        public int FFMPEG_VideoMaxBitrate
        {
            // Stored independently of FFMPEG_VideoBitrate and FFMPEG_VideoMinBitrate; their order
            // is not checked here.
            get { return ffmpegVideoMaxBitrateSetting; }
            set { ffmpegVideoMaxBitrateSetting = value; }
        }

        /// <summary>
        /// Video Min. Bitrate.
        /// </summary>
        public int FFMPEG_VideoMinBitrate
        {
            get { return ffmpegVideoMinBitrateSetting; }
            set { ffmpegVideoMinBitrateSetting = value; }
        }

        /// <summary>
        /// Video Buffer Size.
        /// </summary>
        public int FFMPEG_VideoBufferSize
        {
            get { return ffmpegVideoBufferSizeSetting; }
            set { ffmpegVideoBufferSizeSetting = value; }
        }

        /// <summary>
        /// Video Interlacing.
        /// </summary>
        public bool FFMPEG_Interlace
        {
            get { return ffmpegInterlaceSetting; }
            set { ffmpegInterlaceSetting = value; }
        }

        /// <summary>
        /// TV System.
        /// </summary>
        public VFFFMPEGTVSystem FFMPEG_TVSystem
        {
            get { return ffmpegTVSystemSetting; }
            set { ffmpegTVSystemSetting = value; }
        }
        #endregion

        #region FFMPEG Output format
        /// <summary>
        /// Muxer.
        /// </summary>
        public VFFFMPEGOutputFormat FFMPEG_OutputFormat
        {
            get { return ffmpegOutputFormatSetting; }
            set { ffmpegOutputFormatSetting = value; }
        }
        #endregion
        #endregion
        #endregion

        #region AForge motion detection
        /// <summary>
        /// Separate flag from MotionDetection_Enabled; the two are stored independently and neither
        /// setter changes the other.
        /// </summary>
        public bool AForge_Motion_Detection_Enabled
        {
            get { return aforgeMotionDetectionEnabled; }
            set { aforgeMotionDetectionEnabled = value; }
        }

        /// <summary>
        /// Frame processor type.
        /// </summary>
        public AFMotionProcessorType AForge_Motion_Detection_ProcessorType
        {
            get { return aforgeMotionDetectionProcessorType; }
            set { aforgeMotionDetectionProcessorType = value; }
        }

        /// <summary>
        /// Motion detector type.
        /// </summary>
        public AFMotionDetectorType AForge_Motion_Detection_DetectorType
        {
            get { return aforgeMotionDetectionDetectorType; }
            set { aforgeMotionDetectionDetectorType = value; }
        }

        /// <summary>
        /// Difference threshold value.
        /// </summary>
        public int AForge_Motion_Detection_DifferenceThreshold
        {
            get { return aforgeMotionDetectionDifferenceThreshold; }
            set { aforgeMotionDetectionDifferenceThreshold = value; }
        }

        /// <summary>
        /// Suppress noise in images.
        /// </summary>
        public bool AForge_Motion_Detection_SuppressNoise
        {
            get { return aforgeMotionDetectionSuppressNoise; }
            set { aforgeMotionDetectionSuppressNoise = value; }
        }

        /// <summary>
        /// Keep moving objects edges.
        /// </summary>
        public bool AForge_Motion_Detection_KeepObjectsEdges
        {
            get { return aforgeMotionDetectionKeepObjectsEdges; }
            set { aforgeMotionDetectionKeepObjectsEdges = value; }
        }

        /// <summary>
        /// Highlight color.
        /// </summary>
        public System.Drawing.Color AForge_Motion_Detection_HighlightColor
        {
            get { return aforgeMotionDetectionHighlightColor; }
            set { aforgeMotionDetectionHighlightColor = value; }
        }

        /// <summary>
        /// Highlight motion regions.
        /// </summary>
        public bool AForge_Motion_Detection_HighlightMotionRegions
        {
            get { return aforgeMotionDetectionHighlightMotionRegions; }
            set { aforgeMotionDetectionHighlightMotionRegions = value; }
        }

        // Highlight moving objects
        /// <summary>
        /// Minimum height of object.
        /// </summary>
        public int AForge_Motion_Detection_MinObjectsHeight
        {
            get { return aforgeMotionDetectionMinObjectsHeight; }
            set { aforgeMotionDetectionMinObjectsHeight = value; }
        }

        /// <summary>
        /// Minimum width of object.
        /// </summary>
        public int AForge_Motion_Detection_MinObjectsWidth
        {
            get { return aforgeMotionDetectionMinObjectsWidth; }
            set { aforgeMotionDetectionMinObjectsWidth = value; }
        }
        #endregion

        #region AForge Grid Processing
        /// <summary>
        /// Grid Height.
        /// </summary>
        public int AForge_Motion_Detection_GridHeight
        {
            // Grid size is stored without validation; zero or negative values are accepted.
            get { return aforgeMotionDetectionGridHeight; }
            set { aforgeMotionDetectionGridHeight = value; }
        }

        /// <summary>
        /// Grid Width.
        /// </summary>
        public int AForge_Motion_Detection_GridWidth
        {
            get { return aforgeMotionDetectionGridWidth; }
            set { aforgeMotionDetectionGridWidth = value; }
        }
        #endregion
    }
}
