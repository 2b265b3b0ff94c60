/*
 * Runs an FFmpeg-based conversion of one or more source files into Output_Filename, with optional
 * per-frame processing along the way. Callers first set properties and call the Add methods, which
 * store settings or append filter text. Start then checks the license key and makes sure the
 * output path can be written, and ApplyFFMPEGOptions builds the filter strings, creates the
 * processors, fills FFConverterParams and calls Convert. During the conversion, OurBufferCB gets
 * each RGB32 frame, converts it into a shared RGB24 buffer, runs every enabled processor and
 * callback on it, and writes the result back. Stop, or the converter's own OnStop, releases the
 * processors through FreeObjects, and NLog output is routed back into Error, which raises OnError.
 */
using NLog;
using NLog.Config;
using NLog.Targets;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.AForge;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.Shared;
using VisioForge.Tools.MediaInfo;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEditFFMPEG
{
    public partial class VideoEditFFMPEGSlave
    {
        #region Variables

        /// <summary>
        /// Shown by Start in a message box when trial mode is active, the profile is pfCustom and
        /// the video encoder is CopyStream.
        /// </summary>
        private const string TrialModeMessage = "TRIAL_MODE_MESSAGE_PLACEHOLDER";

        /// <summary>
        /// Put in front of exception messages caught around the OnVideoFrameBitmap handler; these
        /// are logged only when Debug_Mode is on.
        /// </summary>
        private const string VideoFrameBitmapErrorPrefix = "VIDEO_FRAME_BITMAP_ERROR_PLACEHOLDER: ";

        /// <summary>
        /// Created once in the static constructor; where its output goes is set by InitNLog.
        /// </summary>
        private static readonly NLog.Logger Logger;

        /// <summary>
        /// Both are set through properties whose setters call InitNLog, so changing either one
        /// rebuilds the NLog configuration.
        /// </summary>
        private string _debugDir;                   private bool _debugMode;

        /// <summary>
        /// Set to true after InitNLog has installed a configuration without throwing.
        /// </summary>
        private bool m_loggerInited;

        /// <summary>
        /// A new converter is created on each ApplyFFMPEGOptions; it is cleared, disposed and set
        /// to null in FreeObjects.
        /// </summary>
        private DSFFMPEGConverter m_ffpMpegConverter;

        // actions

        private bool m_stop;

        // license

        private string m_licenseKey;                private string m_licenseUserName;
        /// <summary>
        /// 0 means no restriction. 1 means none of the three key checks passed, and 2 or 3 mean a
        /// key passed but a restricted profile or feature was chosen. Any value above 0 makes
        /// OurBufferCB draw m_trialLogo onto each frame.
        /// </summary>
        private string m_licenseEmail;              private int m_trialMode;
        /// <summary>
        /// Native image handed to DSHelper.DrawRGBImage as a 120 by 30 image placed at 0,0 of each
        /// frame.
        /// </summary>
        private IntPtr m_trialLogo;

        // frame processing

        private Bitmap m_frameBitmap;
        /// <summary>
        /// Native RGB24 working buffer shared by all per-frame steps. It is allocated with
        /// AllocCoTaskMem in OurBufferCB and sized width*height*3, so a 640x480 frame needs 921,600
        /// bytes. A new one is allocated whenever the frame size changes.
        /// </summary>
        private IntPtr m_rgb24Buffer;               private int m_rgb24BufferSize;
        /// <summary>
        /// Size of the current frame, set in OurBufferCB before the chroma key, motion and effect
        /// helpers run; those helpers read these fields and take no parameters.
        /// </summary>
        private int m_frameWidth;                   private int m_frameHeight;
        /// <summary>
        /// Always set to Format24bppRgb in OurBufferCB.
        /// </summary>
        private PixelFormat m_pixelFormat;

        // sources

        private List<VFFFMPEGSource> m_sources;

        // motion detection

        private bool m_motion_compare_blue;         private bool m_motion_compare_green;
        /// <summary>
        /// These motion settings are copied into MFPMotionDetector by InitMotionDetection at start,
        /// so changes made during a run do not reach the running detector.
        /// </summary>
        private bool m_motion_compare_greyscale;    private bool m_motion_compare_red;
        private bool m_motion_dropFrames;           private int m_motion_dropFramesThreshold;
        private bool m_motion_enabled;              private int m_motion_frame_interval;
        /// <summary>
        /// The reader exists only while a run is active and Barcode_Reader_Enabled was true at
        /// start; the enabled flag is also pushed to a live reader by the property setter.
        /// </summary>
        private BarcodeReaderVF m_barcodeReader;    private bool m_barcodeReaderEnabled;
        private VFBarcodeType m_barcodeReaderType;
        
        /// <summary>
        /// Timestamp of the last frame in milliseconds, computed from the converter's timestamp in
        /// seconds times 1000. It is reset to 0 by ApplyFFMPEGOptions and by FreeObjects.
        /// </summary>
        private long m_positionMS;

        /// <summary>
        /// Created only when MotionDetection_Enabled is true at start; disposed and set to null in
        /// FreeObjects.
        /// </summary>
        private MFPMotionDetector m_vfMotionDetector;

        /// <summary>
        /// Created in InitChromaKey when chroma keying is enabled; disposed and set to null in
        /// FreeObjects.
        /// </summary>
        private MFPChromaKey m_chromaKey;

        // preview

        private bool m_videoPreview;

        // AForge motion detection

        private bool m_AFmotiondetection;                                private AFMotionDetector AFMotionDetector1;
        /// <summary>
        /// The AForge settings below are copied into AFMotionDetector1 by InitAForgeMotionDetection
        /// when a run starts.
        /// </summary>
        private AFMotionProcessorType m_AFmotionprocTypel;               private AFMotionDetectorType m_AFmotiondetectorType;
        private int m_AFmotiondifferenceThreshold;                       private bool m_AFmotionsuppressNoise;
        private bool m_AFmotionkeepObjectsEdges;                         private Color m_AFmotionhighlightColor;
        private bool m_AFmotionhighlightMotionRegions;                   private int m_AFmotionminObjectsHeight;
        private int m_AFmotionminObjectsWidth;                           private int m_AFmotiongridHeight;
        private int m_AFmotiongridWidth;                                 private bool m_AFmotionhighlightMotionGrid;
        private float m_AFmotionmotionAmountToHighlight;

        // effects, logo and text

        private string video_effects;               private string audio_effects;
        /// <summary>
        /// Passed unchanged to param.ComplexFilters; nothing in this class writes it.
        /// </summary>
        private string complex_filters;

        /// <summary>
        /// Number of filled slots in m_imageLogo; ApplyEffectsAndLogos walks only this many slots.
        /// </summary>
        private int m_logoCount;
        /// <summary>
        /// Fixed ten-slot arrays created by Video_Effects_Clear and filled in order;
        /// m_textLogoCount tracks the text slots in use.
        /// </summary>
        private VFTextLogoNet[] m_textLogo;         private int m_textLogoCount;
        private VFImageLogoNet[] m_imageLogo;

        /// <summary>
        /// Effects drawn per frame by ApplyEffectsAndLogos, in the order they were added.
        /// </summary>
        private List<VFMFPVideoEffect> m_MFPEffects;
        /// <summary>
        /// A new processor is created for each run by UpdateCustomCMD and disposed in FreeObjects.
        /// </summary>
        private MFPVideoEffectsProcessor m_videoEffectsProcessor;

        #endregion

        // system
        #region Fields

        private string m_output_ffmpeg_filename;
        /// <summary>
        /// When this is pfCustom, ApplyFFMPEGOptions builds the converter profile from the Output_*
        /// properties. Any other value uses the preset as it is.
        /// </summary>
        private VFFFMPEGSDKProfile m_profile;

        /// <summary>
        /// The output fields below are read only for a pfCustom profile.
        /// </summary>
        private int outputAudioSampleRate;
        /// <summary>
        /// Given in bits per second and divided by 1000 when passed to the converter, so 128000
        /// becomes 128.
        /// </summary>
        private double outputAudioBitrate;
        private VFFFMPEGSDKAudioChannels outputAudioChannels;
        private VFFFMPEGSDKAspectRatio outputVideoAspectRatio;
        private int videoOutputPass;

        /// <summary>
        /// Bitrate fields are given in bits per second and divided by 1000 with integer division,
        /// so 2,500,500 becomes 2500.
        /// </summary>
        private int videoOutputVideoBitrate;
        private int videoOutputVideoBitrateMin;
        private int videoOutputVideoBitrateMax;
        private int videoOutputHeight;
        private int videoOutputWidth;
        private int videoOutputBufferSize;
        private VFFFMPEGSDKVideoEncoder videoOutputVideoEncoder;
        private VFFFMPEGSDKAudioEncoder videoOutputAudioEncoder;
        private VFFFMPEGSDKMuxFormat videoOutputMux;
        private VFFFMPEGSDKFrameRate videoOutputFrameRate;
        private VFFFMPEGRotateMode rotateMode;

        #endregion

        /// <summary>
        /// Creates the shared class logger once, before any instance is used.
        /// </summary>
        static VideoEditFFMPEGSlave()
        {
            Logger = NLog.LogManager.GetCurrentClassLogger();
        }

        #region Properties

        /// <summary>
        /// Output filename
        /// </summary>
        public string Output_Filename
        {
            get { return m_output_ffmpeg_filename; }
            set { m_output_ffmpeg_filename = value; }
        }

        /// <summary>
        /// Selected profile
        /// </summary>
        public VFFFMPEGSDKProfile Profile
        {
            get { return m_profile; }
            set { m_profile = value; }
        }

        /// <summary>
        /// Output audio sample rate
        /// </summary>
        public int Output_Audio_SampleRate
        {
            get { return outputAudioSampleRate; }
            set { outputAudioSampleRate = value; }
        }

        /// <summary>
        /// Output audio bitrate
        /// </summary>
        public double Output_Audio_Bitrate
        {
            get { return outputAudioBitrate; }
            set { outputAudioBitrate = value; }
        }

        /// <summary>
        /// Output audio channels
        /// </summary>
        public VFFFMPEGSDKAudioChannels Output_Audio_Channels
        {
            get { return outputAudioChannels; }
            set { outputAudioChannels = value; }
        }

        /// <summary>
        /// Video aspect ratio
        /// </summary>
        public VFFFMPEGSDKAspectRatio Output_Video_AspectRatio
        {
            get { return outputVideoAspectRatio; }
            set { outputVideoAspectRatio = value; }
        }

        /// <summary>
        /// Video pass (ex: 2-pass encoding)
        /// </summary>
        public int Output_Pass
        {
            get { return videoOutputPass; }
            set { videoOutputPass = value; }
        }

        /// <summary>
        /// Output video bitrate
        /// </summary>
        public int Output_Video_Bitrate
        {
            get { return videoOutputVideoBitrate; }
            set { videoOutputVideoBitrate = value; }
        }

        /// <summary>
        /// Uses the same units as Output_Video_Bitrate and goes through the same division by 1000
        /// for a custom profile.
        /// </summary>
        public int Output_Video_Bitrate_Min
        {
            get { return videoOutputVideoBitrateMin; }
            set { videoOutputVideoBitrateMin = value; }
        }

        public int Output_Video_Bitrate_Max
        {
            get { return videoOutputVideoBitrateMax; }
            set { videoOutputVideoBitrateMax = value; }
        }

        /// <summary>
        /// Output video height
        /// </summary>
        public int Output_Video_Height
        {
            get { return videoOutputHeight; }
            set { videoOutputHeight = value; }
        }

        /// <summary>
        /// Output video width
        /// </summary>
        public int Output_Video_Width
        {
            get { return videoOutputWidth; }
            set { videoOutputWidth = value; }
        }

        /// <summary>
        /// Output video buffer size
        /// </summary>
        public int Output_Video_BufferSize
        {
            get { return videoOutputBufferSize; }
            set { videoOutputBufferSize = value; }
        }

        /// <summary>
        /// Video encoder
        /// </summary>
        public VFFFMPEGSDKVideoEncoder Output_Video_Encoder
        {
            get { return videoOutputVideoEncoder; }
            set { videoOutputVideoEncoder = value; }
        }

        /// <summary>
        /// Output audio encoder
        /// </summary>
        public VFFFMPEGSDKAudioEncoder Output_Audio_Encoder
        {
            get { return videoOutputAudioEncoder; }
            set { videoOutputAudioEncoder = value; }
        }

        /// <summary>
        /// Output format
        /// </summary>
        public VFFFMPEGSDKMuxFormat Output_Muxer
        {
            get { return videoOutputMux; }
            set { videoOutputMux = value; }
        }

        /// <summary>
        /// Output FPS
        /// </summary>
        public VFFFMPEGSDKFrameRate Output_Video_FrameRate
        {
            get { return videoOutputFrameRate; }
            set { videoOutputFrameRate = value; }
        }

        /// <summary>
        /// Video rotation
        /// </summary>
        public VFFFMPEGRotateMode Rotate
        {
            get { return rotateMode; }
            set { rotateMode = value; }
        }

        /// <summary>
        /// Cropping is added only when both width and height are above zero. For example, 320, 240,
        /// left 10 and top 20 become "crop=320:240:10:20" in UpdateCustomCMD.
        /// </summary>
        public int Video_Crop_Width { get; set; }

        public int Video_Crop_Height { get; set; }

        public int Video_Crop_Left { get; set; }

        public int Video_Crop_Top { get; set; }

        #region Debugging

        /// <summary>
        /// Setting this rebuilds the NLog configuration through InitNLog.
        /// </summary>
        [Localizable(false)]
        public string Debug_Dir
        {
            get { return _debugDir; }
            set
            {
                _debugDir = value;
                InitNLog();
            }
        }

        /// <summary>
        /// Turning this on makes InitNLog route Debug-level messages and above; turning it off
        /// routes only Warn and above. Error then applies the same filter before raising OnError.
        /// </summary>
        public bool Debug_Mode
        {
            get { return _debugMode; }
            set
            {
                _debugMode = value;
                InitNLog();
            }
        }

        #endregion

        #region Motion compare

        public bool MotionDetection_Compare_Blue
        {
            get { return m_motion_compare_blue; }
            set { m_motion_compare_blue = value; }
        }

        public bool MotionDetection_Compare_Green
        {
            get { return m_motion_compare_green; }
            set { m_motion_compare_green = value; }
        }

        public bool MotionDetection_Compare_Greyscale
        {
            get { return m_motion_compare_greyscale; }
            set { m_motion_compare_greyscale = value; }
        }

        public bool MotionDetection_Compare_Red
        {
            get { return m_motion_compare_red; }
            set { m_motion_compare_red = value; }
        }

        public bool MotionDetection_DropFrames_Enabled
        {
            get { return m_motion_dropFrames; }
            set { m_motion_dropFrames = value; }
        }

        public int MotionDetection_DropFrames_Threshold
        {
            get { return m_motion_dropFramesThreshold; }
            set { m_motion_dropFramesThreshold = value; }
        }

        public bool MotionDetection_Enabled
        {
            get { return m_motion_enabled; }
            set { m_motion_enabled = value; }
        }

        public int MotionDetection_FrameInterval
        {
            get { return m_motion_frame_interval; }
            set { m_motion_frame_interval = value; }
        }

        /// <summary>
        /// Copied to the detector's CHLColor; the highlight settings below map to its CHLEnabled
        /// and CHLThreshold.
        /// </summary>
        public VFMotionCHLColor MotionDetection_Highlight_Color { get; set; }

        public bool MotionDetection_Highlight_Enabled { get; set; }

        public int MotionDetection_Highlight_Threshold { get; set; }

        /// <summary>
        /// Copied to the detector's LinesY, and Matrix_Width to MatrixX.
        /// </summary>
        public int MotionDetection_Matrix_Height { get; set; }

        public int MotionDetection_Matrix_Width { get; set; }

        #endregion

        #region Barcode recognition

        public bool Barcode_Reader_Enabled
        {
            get { return m_barcodeReaderEnabled; }
            // Updates a reader that already exists as well as the stored flag. A reader is created
            // only at start, so turning this on during a run does not add one.
            set
            {
                m_barcodeReaderEnabled = value;
                if (m_barcodeReader != null)
                {
                    m_barcodeReader.Enabled = value;
                }
            }
        }

        public VFBarcodeType Barcode_Reader_Type
        {
            get { return m_barcodeReaderType; }
            set { m_barcodeReaderType = value; }
        }

        #endregion

        #region Motion Detection (AForge)

        /// <summary>
        /// Also checked on every frame in ProcessAForgeMotionDetection, so turning it off mid-run
        /// stops frame processing even though the detector still exists.
        /// </summary>
        public bool AForge_Motion_Detection_Enabled
        {
            get { return m_AFmotiondetection; }
            set { m_AFmotiondetection = value; }
        }

        public AFMotionProcessorType AForge_Motion_Detection_ProcessorType
        {
            get { return m_AFmotionprocTypel; }
            set { m_AFmotionprocTypel = value; }
        }

        public AFMotionDetectorType AForge_Motion_Detection_DetectorType
        {
            get { return m_AFmotiondetectorType; }
            set { m_AFmotiondetectorType = value; }
        }

        public int AForge_Motion_Detection_DifferenceThreshold
        {
            get { return m_AFmotiondifferenceThreshold; }
            set { m_AFmotiondifferenceThreshold = value; }
        }

        public bool AForge_Motion_Detection_SuppressNoise
        {
            get { return m_AFmotionsuppressNoise; }
            set { m_AFmotionsuppressNoise = value; }
        }

        public bool AForge_Motion_Detection_KeepObjectsEdges
        {
            get { return m_AFmotionkeepObjectsEdges; }
            set { m_AFmotionkeepObjectsEdges = value; }
        }

        public Color AForge_Motion_Detection_HighlightColor
        {
            get { return m_AFmotionhighlightColor; }
            set { m_AFmotionhighlightColor = value; }
        }

        public bool AForge_Motion_Detection_HighlightMotionRegions
        {
            get { return m_AFmotionhighlightMotionRegions; }
            set { m_AFmotionhighlightMotionRegions = value; }
        }

        public int AForge_Motion_Detection_MinObjectsHeight
        {
            get { return m_AFmotionminObjectsHeight; }
            set { m_AFmotionminObjectsHeight = value; }
        }

        public int AForge_Motion_Detection_MinObjectsWidth
        {
            get { return m_AFmotionminObjectsWidth; }
            set { m_AFmotionminObjectsWidth = value; }
        }

        public int AForge_Motion_Detection_GridHeight
        {
            get { return m_AFmotiongridHeight; }
            set { m_AFmotiongridHeight = value; }
        }

        public int AForge_Motion_Detection_GridWidth
        {
            get { return m_AFmotiongridWidth; }
            set { m_AFmotiongridWidth = value; }
        }

        public bool AForge_Motion_Detection_HighlightMotionGrid
        {
            get { return m_AFmotionhighlightMotionGrid; }
            set { m_AFmotionhighlightMotionGrid = value; }
        }

        public float AForge_Motion_Detection_MotionAmountToHighlight
        {
            get { return m_AFmotionmotionAmountToHighlight; }
            set { m_AFmotionmotionAmountToHighlight = value; }
        }

        #endregion

        #region Preview

        public bool Video_Preview_Enabled
        {
            get { return m_videoPreview; }
            set { m_videoPreview = value; }
        }

        #endregion

        #region Chroma key

        /// <summary>
        /// The chroma key values are copied into MFPChromaKey by InitChromaKey at start.
        /// </summary>
        public int ChromaKey_ContrastHigh { get; set; }

        public int ChromaKey_ContrastLow { get; set; }

        public bool ChromaKey_Enabled { get; set; }

        public VFChromaColor ChromaKey_Color { get; set; }

        public string ChromaKey_ImageFilename { get; set; }

        #endregion

        #endregion

        #region Properties functions

        /// <summary>
        /// Strips the trailing ", " separator from the accumulated audio filter text. For
        /// "atempo=1.5, " (length 12), Trim gives "atempo=1.5," and Remove(10) then gives
        /// "atempo=1.5". This works because Remove uses the length before trimming, and exactly one
        /// trailing space was trimmed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckFFMPEGProfile()
        {
            if (!string.IsNullOrEmpty(audio_effects))
            {
                audio_effects = audio_effects.Trim().Remove(audio_effects.Length - 2).Trim();
            }
        }

        #endregion

        #region Audio effects functions

        /// <summary>
        /// Resets only the audio filter text; video filters and logos are cleared separately by
        /// Video_Effects_Clear.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_Clear()
        {
            audio_effects = string.Empty;
        }

        /// <summary>
        /// Appends the raw filter text followed by the ", " separator; the final separator is
        /// removed by CheckFFMPEGProfile at start.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_Add_Custom(string effect)
        {
            audio_effects = audio_effects + effect + ", ";
        }

        /// <summary>
        /// The en-US culture keeps a dot as the decimal mark on any system locale, so 1.5 becomes
        /// "sox=vol 1.5, ".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_Add_Volume(double value)
        {
            var ci = new System.Globalization.CultureInfo("en-US");
            audio_effects = audio_effects + "sox=vol " + value.ToString(ci) + ", ";
        }

        /// <summary>
        /// With the defaults this appends "sox=echo 0.7 0.77 50 0.35, ", with the numbers formatted
        /// in en-US culture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_Add_Echo(double gainIn = 0.7, double gainOut = 0.77, double delay = 50, double decay = 0.35)
        {
            var ci = new System.Globalization.CultureInfo("en-US");
            audio_effects = audio_effects + "sox=echo " + gainIn.ToString(ci) + " " + gainOut.ToString(ci) + " " + delay.ToString(ci) + " " + decay.ToString(ci) + ", ";
        }

        /// <summary>
        /// For example, 2 appends "atempo=2, "; en-US formatting keeps decimals like 0.75 written
        /// with a dot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Effects_Add_Tempo(double value)
        {
            var ci = new System.Globalization.CultureInfo("en-US");
            audio_effects = audio_effects + "atempo=" + value.ToString(ci) + ", ";
        }

        #endregion

        #region Event Functions

        /// <summary>
        /// Fills the source list and the stream mapping of the form "input:stream". With one source
        /// and an explicit StreamIndex the mapping is just "0:index". With one source and
        /// StreamIndex -1, the file is probed and every video and audio stream is mapped, so 1
        /// video and 2 audio streams give "0:0,0:1,0:2". With several sources, each source's
        /// StreamIndex is written as given, without probing; indexes 0 and 1 give "0:0,1:1".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillFFMPEGSourceFiles(ref FFConverterParams param)
        {
            // Resets the mapping and the file list so each call starts from an empty parameter
            // set.
            param.StreamMapping = string.Empty;
            param.SourceFiles = default(FFSourceFiles);

            if (m_sources.Count == 1)
            {
                param.SourceFiles.Add(m_sources[0].SourceFile);
                param.SourceFilesCount = 1;

                if (m_sources[0].StreamIndex != -1)
                {
                    param.StreamMapping = "0:" + m_sources[0].StreamIndex;
                    return;
                }

                // Probes the single file to count its streams; the mapping assumes video and audio
                // streams are numbered 0 to count-1.
                MediaInfoNV miNV = new MediaInfoNV();
                miNV.Filename = m_sources[0].SourceFile;
                miNV.ReadFileInfo(false, string.Empty, true);

                // If the probe finds no streams, the loop does not run and the mapping stays
                // empty.
                int streamsCount = miNV.Video_Streams_Count() + miNV.Audio_Streams_Count();
                string singleMapping = string.Empty;

                for (int k = 0; k < streamsCount; k++)
                {
                    singleMapping += "0:" + k;

                    if (k + 1 < streamsCount)
                    {
                        singleMapping += ",";
                    }
                }

                param.StreamMapping = singleMapping;
                return;
            }

            string streammapping = string.Empty;
            int cnt = 0;

            foreach (VFFFMPEGSource s in m_sources)
            {
                param.SourceFiles.Add(s.SourceFile);

                streammapping += cnt + ":" + s.StreamIndex;

                if (cnt + 1 < m_sources.Count)
                {
                    streammapping += ",";
                }

                cnt++;
            }

            param.StreamMapping = streammapping;
            // SourceFilesCount is set only after the loop; the single-source path sets it to 1
            // itself.
            param.SourceFilesCount = m_sources.Count;
        }

        /// <summary>
        /// Prepares and starts one conversion. It resets the position, creates and initializes a
        /// new converter, builds the filter strings, creates the per-frame processors, fills the
        /// parameters and attaches handlers. Convert is called last, so everything the frame
        /// callback uses already exists when frames arrive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyFFMPEGOptions()
        {
            m_positionMS = 0;

            m_ffpMpegConverter = new DSFFMPEGConverter();
            m_ffpMpegConverter.Init();

            // Saves the user's filter text, because UpdateCustomCMD appends crop and rotate
            // filters and both strings are then trimmed; the saved copies are put back after use.
            string userVideoEffects = video_effects;
            string userAudioEffects = audio_effects;
            UpdateCustomCMD();

            // Trims the audio filter text in place, just as UpdateCustomCMD does for video.
            CheckFFMPEGProfile();

            // The processors must exist before Convert, because OurBufferCB reads them on every
            // frame.
            InitMotionDetection();
            InitBarcodeReader();
            InitAForgeMotionDetection();
            InitChromaKey();

            var param = new FFConverterParams();

            param.DestFile = this.Output_Filename;
            param.VideoFilters = video_effects;
            param.AudioFilters = audio_effects;
            // Restores the user's strings so that a second Start does not append crop and rotate
            // twice or trim text that has already been trimmed.
            video_effects = userVideoEffects;
            audio_effects = userAudioEffects;
            param.ComplexFilters = complex_filters;
            // Default profile built from the preset; it is replaced below when the profile is
            // custom.
            param.Profile = new FFConverterProfile(Profile);

            FillFFMPEGSourceFiles(ref param);

            if (m_profile == VFFFMPEGSDKProfile.pfCustom)
            {
                // Bitrates and buffer size are converted from bits to kilobits by dividing by
                // 1000; width, height, frame rate and encoders pass through as they are.
                param.Profile = new FFConverterProfile(Profile)
                {
                    Format = Output_Muxer,

                    AudioBitrate = Output_Audio_Bitrate / 1000,
                    AudioChannels = Output_Audio_Channels,
                    AudioEncoder = Output_Audio_Encoder,
                    AudioSampleRate = Output_Audio_SampleRate,
                    Pass = Output_Pass,
                    VideoAspectRatio = Output_Video_AspectRatio,
                    VideoBitrate = Output_Video_Bitrate / 1000,
                    VideoBitrateMax = Output_Video_Bitrate_Max / 1000,
                    VideoBitrateMin = Output_Video_Bitrate_Min / 1000,
                    VideoBufferSize = Output_Video_BufferSize / 1000,
                    VideoEncoder = Output_Video_Encoder,
                    VideoFrameRate = Output_Video_FrameRate,
                    VideoHeight = Output_Video_Height,
                    VideoWidth = Output_Video_Width
                };

                // CopyStream as the video encoder makes the converter copy the video stream rather
                // than re-encode it.
                if (Output_Video_Encoder == VFFFMPEGSDKVideoEncoder.CopyStream)
                {
                    param.Profile.CopyVideo = 1;
                }

                // Sets CopyAudio when the audio encoder is Disabled.
                if (Output_Audio_Encoder == VFFFMPEGSDKAudioEncoder.Disabled)
                {
                    param.Profile.CopyAudio = 1;
                }
            }

            // Handlers are attached before Convert so the first frames and progress reports reach
            // this class.
            m_ffpMpegConverter.OnVideoFrameBufferRAW += OurBufferCB;
            m_ffpMpegConverter.OnProgress += FFPMpegConverter_OnProgress;
            m_ffpMpegConverter.OnError += FFPMpegConverter_OnError;
            m_ffpMpegConverter.OnStop += FFPMpegConverter_OnStop;
            m_ffpMpegConverter.Convert(param);
        }

        /// <summary>
        /// Releases the per-run processors first, then tells subscribers the conversion has ended.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FFPMpegConverter_OnStop(object sender, EventArgs e)
        {
            FreeObjects();

            if (OnStop != null)
            {
                OnStop(this, new EventArgs());
            }
        }

        /// <summary>
        /// Sends the converter's error text to the logger; InitNLog's configuration routes it to
        /// Error, which raises OnError.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FFPMpegConverter_OnError(object sender, ErrorsEventArgs e)
        {
            Logger.Error(e.Message);
        }

        /// <summary>
        /// Forwards progress, clamped to at most 100, and reports 0 once Stop has been requested.
        /// Exceptions thrown by subscribers are swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        // Progress event
        private void FFPMpegConverter_OnProgress(object sender, ProgressEventArgs e)
        {
            try
            {
                if (OnProgress == null)
                {
                    return;
                }

                if (m_stop)
                {
                    OnProgress(this, new ProgressEventArgs(0));
                    return;
                }

                int progress = e.Progress;
                
                if (progress > 100)
                {
                    progress = 100;
                }

                OnProgress(this, new ProgressEventArgs(progress));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Keys the RGB24 frame in place. Any exception is swallowed so that one failing frame does
        /// not stop the conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessChromaKey()
        {
            try
            {
                if (m_chromaKey != null)
                {
                    m_chromaKey.ApplyInPlace(m_rgb24Buffer, m_frameWidth, m_frameHeight);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs the detector on the RGB24 frame; the detector raises OnMotion through the handler
        /// attached in InitMotionDetection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessMotionDetection()
        {
            try
            {
                if (m_vfMotionDetector != null)
                {
                    m_vfMotionDetector.RunFilter(m_rgb24Buffer, m_frameWidth, m_frameHeight);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Draws, in this order, MFP effects, then text logos, then image logos, so later items are
        /// drawn over earlier ones. An item with StartTime and StopTime both 0 is drawn on every
        /// frame. Otherwise the window includes both ends: with 1000 to 5000, a frame at 5000 ms is
        /// drawn and one at 5001 ms is not.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyEffectsAndLogos(int timestamp)
        {
            try
            {
                int width = m_frameWidth;
                int height = m_frameHeight;

                for (int i = 0; i < m_MFPEffects.Count; i++)
                {
                    VFMFPVideoEffect effect = m_MFPEffects[i];

                    if ((effect.StartTime == 0 && effect.StopTime == 0) || (effect.StartTime <= timestamp && effect.StopTime >= timestamp))
                    {
                        // The row stride is width*3, because the working buffer is tightly packed
                        // RGB24.
                        m_videoEffectsProcessor.Process(m_rgb24Buffer, width, height, width * 3, effect, TimeSpan.FromMilliseconds(timestamp), 0);
                    }
                }

                for (int i = 0; i < m_textLogoCount; i++)
                {
                    if ((m_textLogo[i].StartTime == 0 && m_textLogo[i].StopTime == 0) || (m_textLogo[i].StartTime <= timestamp && m_textLogo[i].StopTime >= timestamp))
                    {
                        MFP.AddTextLogo(m_rgb24Buffer, width, height, ref m_textLogo[i]);
                    }
                }

                for (int i = 0; i < m_logoCount; i++)
                {
                    if ((m_imageLogo[i].StartTime == 0 && m_imageLogo[i].StopTime == 0) || (m_imageLogo[i].StartTime <= timestamp && m_imageLogo[i].StopTime >= timestamp))
                    {
                        MFP.AddGraphicLogo(m_rgb24Buffer, width, height, ref m_imageLogo[i]);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Per-frame callback from the converter. It flips the RGB32 frame, converts it to the
        /// RGB24 working buffer and applies, in order, chroma key, motion detection, effects and
        /// logos, barcode reading, the trial logo, AForge detection, the bitmap callback and the
        /// buffer callback. It then converts back and flips again, so the converter gets its frame
        /// in the original orientation. Exceptions are swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OurBufferCB(object sender, VideoFrameRAWBufferEventArgs e)
        {
            try
            {
                if (m_stop)
                {
                    return;
                }

                // Position is updated before the null-buffer check, so Position_Get advances even
                // for frames without data; for example, a timestamp of 2.5 seconds gives 2500.
                m_positionMS = (long)(e.Timestamp * 1000);

                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                // Flipped here and flipped back at the end, so the processing in between sees the
                // image in the orientation the MFP helpers expect.
                MFP.FlipHorizontalRGB32(e.Buffer, e.Width, e.Height);

                int width = m_frameWidth = e.Width;
                int height = m_frameHeight = e.Height;
                PixelFormat pixelFormat = m_pixelFormat = PixelFormat.Format24bppRgb;

                // Reallocates when no buffer exists yet or the frame size has changed; for
                // 1280x720 the size is 2,764,800 bytes.
                if (m_rgb24Buffer == IntPtr.Zero || m_rgb24BufferSize != e.Width * e.Height * 3)
                {
                    m_rgb24BufferSize = e.Width * e.Height * 3;
                    m_rgb24Buffer = Marshal.AllocCoTaskMem(m_rgb24BufferSize);
                }

                MFP.RGB32ToRGB24(e.Buffer, m_rgb24Buffer, width, height);

                // Chroma key runs first, so motion detection, effects and all callbacks see the
                // keyed image.
                ProcessChromaKey();
                ProcessMotionDetection();
                ApplyEffectsAndLogos((int)(e.Timestamp * 1000));

                if (m_barcodeReader != null)
                {
                    // The reader takes a managed byte array, so the native frame is copied into a
                    // reused array whose size is kept in step with the frame.
                    if (m_barcodeReader.TempBufferRGB24 == null || m_barcodeReader.TempBufferRGB24.Length != width * height * 3)
                    {
                        m_barcodeReader.TempBufferRGB24 = new byte[width * height * 3];
                    }

                    Marshal.Copy(m_rgb24Buffer, m_barcodeReader.TempBufferRGB24, 0, width * height * 3);
                    m_barcodeReader.Process(m_barcodeReader.TempBufferRGB24, width, height);
                }

                if (m_trialMode > 0)
                {
                    // In trial mode the trial image is drawn after the effects and barcode
                    // reading, so user callbacks and the output contain it.
                    DSHelper.DrawRGBImage(m_trialLogo, 120, 30, m_rgb24Buffer, width, 0, 0, false);
                }

                bool frameFlag = false;
                // These arguments exist only to feed the AForge detector; the stop time is set 40
                // ms after the start time.
                var frameArgs = new VideoFrameBufferEventArgs2(m_rgb24Buffer, m_rgb24BufferSize, width, height, PixelFormat.Format24bppRgb, (int)(e.Timestamp * 1000), (int)(e.Timestamp * 1000) + 40, ref frameFlag, string.Empty);
                ProcessAForgeMotionDetection(ref frameArgs);

                if (OnVideoFrameBitmap != null)
                {
                    try
                    {
                        // The bitmap is reused across frames and recreated only when its size or
                        // pixel format no longer matches.
                        if (m_frameBitmap == null || m_frameBitmap.Width != width || m_frameBitmap.Height != height || m_frameBitmap.PixelFormat != pixelFormat)
                        {
                            if (m_frameBitmap != null)
                            {
                                m_frameBitmap.Dispose();
                                m_frameBitmap = null;
                            }

                            m_frameBitmap = new Bitmap(width, height, pixelFormat);
                        }

                        ImageHelper.ByteArrayToBitmap(m_rgb24Buffer, width, height, pixelFormat, ref m_frameBitmap);

                        bool updateData = false;
                        var bitmapArgs = new VideoFrameBitmapEventArgs(ref m_frameBitmap, ref updateData, (long)(e.Timestamp * 1000), (long)(e.Timestamp * 1000) + 40, string.Empty);
                        OnVideoFrameBitmap(this, bitmapArgs);

                        // A handler that sets UpdateData has its changes to the bitmap copied back
                        // into the working buffer, so they reach the output.
                        if (bitmapArgs.UpdateData)
                        {
                            ImageHelper.BitmapToIntPtr(m_frameBitmap, m_rgb24Buffer, width, height, pixelFormat);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Bitmap callback failures are logged only in debug mode and do not stop
                        // the rest of the frame's processing.
                        if (Debug_Mode)
                        {
                            Logger.Error(VideoFrameBitmapErrorPrefix + ex.Message);
                        }
                    }
                }

                // Subscribers get the native working buffer itself; writes made during the handler
                // end up in the output, because the buffer is converted back next.
                if (OnVideoFrameBuffer != null)
                {
                    bool bufferFlag = false;
                    var bufferArgs = new VideoFrameBufferEventArgs2(m_rgb24Buffer, m_rgb24BufferSize, width, height, pixelFormat, (int)(e.Timestamp * 1000), (int)(e.Timestamp * 1000) + 40, ref bufferFlag, string.Empty);
                    OnVideoFrameBuffer(this, bufferArgs);
                }

                // Converts the processed frame back to RGB32 in the converter's buffer, then
                // undoes the earlier flip.
                MFP.RGB24ToRGB32(m_rgb24Buffer, e.Buffer, width, height);
                MFP.FlipHorizontalRGB32(e.Buffer, e.Width, e.Height);
            }
            catch
            {
            }
        }

        #endregion

        #region Control

        /// <summary>
        /// Starts a conversion. It first works out the trial mode from the license key, then
        /// deletes any existing output file and checks that the path can be created and written. It
        /// returns false only when deleting or creating the output fails. Exceptions from the rest,
        /// including ApplyFFMPEGOptions, are logged, and true is still returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Start()
        {
            m_stop = false;

            try
            {
                m_trialMode = 0;

                // Each check returns 0 for a key that passes that check; any other value counts as
                // failing.
                bool type1Invalid = CheckLicenseKeyType1(m_licenseKey) > 0;
                bool type2Invalid = CheckLicenseKeyType2(m_licenseKey) > 0;
                bool type3Invalid = CheckLicenseKeyType3(m_licenseKey) > 0;

                int profileIndex = (int)Profile;

                // With no passing key every run is in trial mode. A type 1 key restricts pfCustom,
                // profile indexes 7 to 33 and motion detection. A type 2 key restricts profile
                // indexes 9, 26 and 32. A type 3 key, or a type 2 key with another profile, leaves
                // m_trialMode at 0.
                if (type1Invalid && type2Invalid && type3Invalid)
                {
                    m_trialMode = 1;
                }
                else if (!type1Invalid)
                {
                    if (Profile == VFFFMPEGSDKProfile.pfCustom || (profileIndex >= 7 && profileIndex <= 33) || MotionDetection_Enabled)
                    {
                        m_trialMode = 2;
                    }
                }
                else if (!type2Invalid)
                {
                    if (profileIndex == 9 || profileIndex == 26 || profileIndex == 32)
                    {
                        m_trialMode = 3;
                    }
                }

                if (m_trialMode > 0 && Profile == VFFFMPEGSDKProfile.pfCustom && Output_Video_Encoder == VFFFMPEGSDKVideoEncoder.CopyStream)
                {
                    System.Windows.Forms.MessageBox.Show(TrialModeMessage);
                }

                try
                {
                    // Deletes an existing output file first; if that fails the run is not started.
                    if (File.Exists(Output_Filename))
                    {
                        File.Delete(Output_Filename);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                    return false;
                }

                try
                {
                    // Checks that the output can be created by writing a line of text to it, then
                    // deletes the file before conversion begins.
                    var fileInfo = new FileInfo(Output_Filename);
                    StreamWriter writer = fileInfo.AppendText();
                    writer.WriteLine("sample text");
                    writer.Close();
                }
                catch
                {
                    Logger.Error("Unable to create output file");
                    return false;
                }

                if (File.Exists(Output_Filename))
                {
                    File.Delete(Output_Filename);
                }

                // Reached only after the output path has been checked; this starts the conversion.
                ApplyFFMPEGOptions();
            }
            catch (Exception ex)
            {
                Logger.Error("Exception text:" + ex.Message);
            }

            return true;
        }

        /// <summary>
        /// Returns the last frame's time in milliseconds; it is 0 before the first frame and after
        /// FreeObjects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public long Position_Get()
        {
            return m_positionMS;
        }

        /// <summary>
        /// Sets m_stop first, so frame and progress callbacks stop processing at once, then stops
        /// the converter and releases the processors. It always returns true. FreeObjects may also
        /// run from the converter's OnStop; each released field is set to null, so a second release
        /// skips it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Stop()
        {
            m_stop = true;

            try
            {
                if (m_ffpMpegConverter != null)
                {
                    m_ffpMpegConverter.Stop();
                }
            }
            catch
            {
            }

            try
            {
                FreeObjects();
            }
            catch
            {
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Pause()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Resume()
        {
        }

        /// <summary>
        /// A streamIndex of -1 makes FillFFMPEGSourceFiles probe the file and map all its streams,
        /// but only when it is the sole source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Sources_AddFile(string filename, bool containsVideo, bool containsAudio, int streamIndex)
        {
            m_sources.Add(new VFFFMPEGSource(filename, containsVideo, containsAudio, streamIndex));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Sources_Clear()
        {
            m_sources.Clear();
        }

        /// <summary>
        /// Only the key takes part in the checks in Start; the user name and email are stored
        /// alongside it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLicenseKey(string licenseKey, string username, string email)
        {
            m_licenseKey = licenseKey;
            m_licenseUserName = username;
            m_licenseEmail = email;
        }

        #endregion

        #region License

        /// <summary>
        /// Derives one byte from the key value and two shifts. shiftA is reduced modulo 25 and
        /// shiftB modulo 3. An odd shiftA combines the second term with AND against the mask, an
        /// even one with OR, and the low 8 bits of the XOR are returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte GetChecksumByte(long value, byte shiftA, byte shiftB, byte mask)
        {
            try
            {
                shiftA %= 25;
                shiftB %= 3;

                if (shiftA % 2 != 0)
                {
                    return (byte)(((value >> shiftA) & 255) ^ ((value >> shiftB) & mask));
                }

                return (byte)(((value >> shiftA) & 255) ^ ((value >> shiftB) | mask));
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Computes two running sums over the character codes, each kept in range by subtracting
        /// 255 when it goes above 255. The result is packed as high*256+low and formatted as four
        /// uppercase hex digits. A null key throws inside the try and gives an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private static string GetKeyChecksum(string key)
        {
            try
            {
                ushort high = 86;
                ushort low = 175;

                for (int i = 0; i < key.Length; i++)
                {
                    low += (byte)key[i];
                    if (low > 255)
                    {
                        low -= 255;
                    }

                    high += low;
                    if (high > 255)
                    {
                        high -= 255;
                    }
                }

                ushort checksum = (ushort)((high << 8) + low);
                return checksum.ToString("x4").ToUpperInvariant();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Removes dashes, uppercases, and requires exactly 24 characters, the last 4 of which must
        /// equal GetKeyChecksum of the first 20. A null key gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private static bool IsLicenseKeyFormatValid(string licenseKey)
        {
            try
            {
                string key = licenseKey.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                if (key.Length != 24)
                {
                    return false;
                }

                string checksum = key.Substring(20, 4);
                key = key.Remove(20, 4);

                return checksum == GetKeyChecksum(key);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Parses the first 8 characters as hex into an Int32 and widens it to long, so values from
        /// 80000000 upward become negative. Text that does not parse gives false and a value of 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TryGetKeyValue(string key, out long value)
        {
            try
            {
                value = Convert.ToInt32("0x" + key.Substring(0, 8), 16);
                return true;
            }
            catch
            {
                value = 0;
                return false;
            }
        }

        /// <summary>
        /// Compares the two key characters at the offset with the derived byte written as two
        /// uppercase hex digits.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsKeyPartValid(string key, int offset, long value, byte shiftA, byte shiftB, byte mask)
        {
            return key.Substring(offset, 2) == GetChecksumByte(value, shiftA, shiftB, mask).ToString("X2");
        }

        /// <summary>
        /// Returns 1 when the format or checksum is wrong or anything throws, 3 when the value
        /// cannot be read or any of the four byte pairs at offsets 10, 12, 16 and 18 does not
        /// match, and 0 when all match. The three key types share this structure and differ only in
        /// the shift and mask arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private static int CheckLicenseKeyType1(string licenseKey)
        {
            int result;

            try
            {
                result = 1;
                if (!IsLicenseKeyFormatValid(licenseKey))
                {
                    return result;
                }

                string key = licenseKey.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                result = 3;

                long value;
                if (!TryGetKeyValue(key, out value))
                {
                    return result;
                }

                if (!IsKeyPartValid(key, 10, value, 100, 200, 100)
                    || !IsKeyPartValid(key, 12, value, 119, 242, 121)
                    || !IsKeyPartValid(key, 16, value, 13, 174, 211)
                    || !IsKeyPartValid(key, 18, value, 1, 131, 127))
                {
                    return result;
                }

                result = 0;
            }
            catch
            {
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Same steps as type 1; the constants for offset 10 are shared and the other three pairs
        /// use their own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private static int CheckLicenseKeyType2(string licenseKey)
        {
            int result;

            try
            {
                result = 1;
                if (!IsLicenseKeyFormatValid(licenseKey))
                {
                    return result;
                }

                string key = licenseKey.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                result = 3;

                long value;
                if (!TryGetKeyValue(key, out value))
                {
                    return result;
                }

                if (!IsKeyPartValid(key, 10, value, 100, 200, 100)
                    || !IsKeyPartValid(key, 12, value, 151, 22, 121)
                    || !IsKeyPartValid(key, 16, value, 131, 154, 211)
                    || !IsKeyPartValid(key, 18, value, 15, 13, 127))
                {
                    return result;
                }

                result = 0;
            }
            catch
            {
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Same steps as the other two checks, with a third set of constants for offsets 12, 16 and
        /// 18.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private static int CheckLicenseKeyType3(string licenseKey)
        {
            int result;

            try
            {
                result = 1;
                if (!IsLicenseKeyFormatValid(licenseKey))
                {
                    return result;
                }

                string key = licenseKey.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                result = 3;

                long value;
                if (!TryGetKeyValue(key, out value))
                {
                    return result;
                }

                if (!IsKeyPartValid(key, 10, value, 100, 200, 100)
                    || !IsKeyPartValid(key, 12, value, 141, 22, 121)
                    || !IsKeyPartValid(key, 16, value, 131, 41, 211)
                    || !IsKeyPartValid(key, 18, value, 149, 143, 127))
                {
                    return result;
                }

                result = 0;
            }
            catch
            {
                result = 1;
            }

            return result;
        }

        #endregion

        #region Events

        /// <summary>
        /// Event on progress
        /// </summary>
        public event EventHandler<ProgressEventArgs> OnProgress;
        /// <summary>
        /// Event on error
        /// </summary>
        public event EventHandler<ErrorsEventArgs> OnError;
        /// <summary>
        /// Event on audio frame buffer
        /// </summary>
        public event EventHandler<AudioFrameBufferEventArgs> OnAudioFrameBuffer;
        /// <summary>
        /// Event on video frame buffer
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs2> OnVideoFrameBuffer;
        /// <summary>
        /// Event on video frame buffer bitmap (processed after all effects)
        /// </summary>
        public event EventHandler<VideoFrameBitmapEventArgs> OnVideoFrameBitmap;
        /// <summary>
        /// Event on audio VU meter
        /// </summary>
        public event EventHandler<VUMeterEventArgs> OnAudioVUMeter;
        /// <summary>
        /// Event on motion detection
        /// </summary>
        public event EventHandler<MotionDetectionEventArgs> OnMotion;
        /// <summary>
        /// Event on barcode detection
        /// </summary>
        public event EventHandler<BarcodeEventArgs> OnBarcodeDetected;
        /// <summary>
        /// Event on stop
        /// </summary>
        public event EventHandler<EventArgs> OnStop;
        /// <summary>
        /// Event on AForge Motion Detection
        /// </summary>
        public event EventHandler<AFMotionDetectionEventArgs> OnAForgeMotionDetection;

        #endregion

        #region Logging

        /// <summary>
        /// Target method that NLog calls by name with the level and message strings. Without debug
        /// mode only "Error" and "Warn" get through. Level names with no case below, such as "Info"
        /// or "Fatal", pass the filter in debug mode but raise nothing. The event is raised with a
        /// null sender.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Error(string level, string message)
        {
            if (OnError == null)
            {
                return;
            }

            if (!_debugMode && level != "Error" && level != "Warn")
            {
                return;
            }

            switch (level)
            {
                case "Debug":
                    OnError(null, new ErrorsEventArgs(DebugLevel.Debug_Level_Info, message));
                    break;

                case "Error":
                    OnError(null, new ErrorsEventArgs(DebugLevel.Debug_Level_Error, message));
                    break;

                case "Warn":
                    OnError(null, new ErrorsEventArgs(DebugLevel.Debug_Level_Warn, message));
                    break;
            }
        }

        /// <summary>
        /// Replaces the process-wide NLog configuration with one rule that matches every logger and
        /// sends messages to this instance's Error method. The minimum level is Debug in debug mode
        /// and Warn otherwise. It runs on each Debug_Dir or Debug_Mode change, and the last
        /// instance to configure receives all output.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitNLog()
        {
            try
            {
                var config = new LoggingConfiguration();

                if (Debug_Mode)
                {
                    var m_debug = new NLogNonStaticMethodTarget
                    {
                        ClassInstance = this,
                        MethodName = "Error"
                    };

                    m_debug.Parameters.Add(new MethodCallParameter("${level}"));
                    m_debug.Parameters.Add(new MethodCallParameter("${message}"));

                    config.AddTarget("m_debug", m_debug);
                    config.LoggingRules.Add(new LoggingRule("*", NLog.LogLevel.Debug, m_debug));
                }
                else
                {
                    var m_error = new NLogNonStaticMethodTarget
                    {
                        ClassInstance = this,
                        MethodName = "Error"
                    };

                    m_error.Parameters.Add(new MethodCallParameter("${level}"));
                    m_error.Parameters.Add(new MethodCallParameter("${message}"));

                    config.AddTarget("m_error", m_error);
                    config.LoggingRules.Add(new LoggingRule("*", NLog.LogLevel.Warn, m_error));
                }

                NLog.LogManager.Configuration = config;

                m_loggerInited = true;
            }
            catch
            {
                // If the configuration cannot be built, subscribers are told through OnError that
                // error reporting is off.
                if (OnError != null)
                {
                    OnError(this, new ErrorsEventArgs(DebugLevel.Debug_Level_Error, "Unable to init NLog. Error reporting disabled."));   
                }
            }
        }

        /// <summary>
        /// Allocates two 640x480 RGB32 buffers of 1,228,800 bytes each, calls MFP.Init and frees
        /// both buffers; the buffers are not passed to anything.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Test()
        {
            int wnew = 640, hnew = 480;

            // allocate memory for RGB32 source and destination
            IntPtr RGB32_SrcPtr = new IntPtr();
            IntPtr RGB32_DstPtr = new IntPtr();

            RGB32_SrcPtr = Marshal.AllocCoTaskMem(wnew * hnew * 4);

            RGB32_DstPtr = Marshal.AllocCoTaskMem(wnew * hnew * 4);

            MFP.Init();

            Marshal.FreeCoTaskMem(RGB32_SrcPtr);
            Marshal.FreeCoTaskMem(RGB32_DstPtr);
        }

        #endregion

        #region Processors

        /// <summary>
        /// Disposes any detector from an earlier run, then builds a new one only when AForge
        /// detection is enabled. Since the field is null after the first block, only the enabled
        /// flag decides whether to return.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitAForgeMotionDetection()
        {
            if (AFMotionDetector1 != null)
            {
                AFMotionDetector1.Clean();
                AFMotionDetector1 = null;
            }

            if (!AForge_Motion_Detection_Enabled || AFMotionDetector1 != null)
            {
                return;
            }

            AFMotionDetector1 = new AFMotionDetector
            {
                DetectorType = AForge_Motion_Detection_DetectorType,
                DifferenceThreshold = AForge_Motion_Detection_DifferenceThreshold,
                GridHeight = AForge_Motion_Detection_GridHeight,
                GridWidth = AForge_Motion_Detection_GridWidth,
                HighlightColor = AForge_Motion_Detection_HighlightColor,
                HighlightMotionGrid = AForge_Motion_Detection_HighlightMotionGrid,
                HighlightMotionRegions = AForge_Motion_Detection_HighlightMotionRegions,
                KeepObjectsEdges = AForge_Motion_Detection_KeepObjectsEdges,
                MinObjectsHeight = AForge_Motion_Detection_MinObjectsHeight,
                MinObjectsWidth = AForge_Motion_Detection_MinObjectsWidth,
                MotionAmountToHighlight = AForge_Motion_Detection_MotionAmountToHighlight,
                ProcessorType = AForge_Motion_Detection_ProcessorType,
                SuppressNoise = AForge_Motion_Detection_SuppressNoise
            };

            // Removing before adding keeps the handler from being attached twice. The delegate
            // added is the list of OnAForgeMotionDetection subscribers at this moment, so
            // subscribers added after start are not called.
            AFMotionDetector1.OnMotionDetection -= OnAForgeMotionDetection;
            AFMotionDetector1.OnMotionDetection += OnAForgeMotionDetection;

            AFMotionDetector1.Init();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessAForgeMotionDetection(ref VideoFrameBufferEventArgs2 e)
        {
            if (AFMotionDetector1 != null && AForge_Motion_Detection_Enabled)
            {
                AFMotionDetector1.ProcessFrame(e.Buffer, e.Width, e.Height, e.PixelFormat);
            }
        }

        /// <summary>
        /// When disabled, the field is left as it is; FreeObjects sets it to null after each run,
        /// so a disabled run has no chroma key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitChromaKey()
        {
            if (ChromaKey_Enabled)
            {
                m_chromaKey = new MFPChromaKey
                {
                    ImageFilename = ChromaKey_ImageFilename,
                    Color = ChromaKey_Color,
                    ContrastHigh = ChromaKey_ContrastHigh,
                    ContrastLow = ChromaKey_ContrastLow
                };
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitMotionDetection()
        {
            if (!MotionDetection_Enabled)
            {
                return;
            }

            m_vfMotionDetector = new MFPMotionDetector
            {
                CHLColor = MotionDetection_Highlight_Color,
                CHLEnabled = MotionDetection_Highlight_Enabled,
                CHLThreshold = MotionDetection_Highlight_Threshold,
                CompareBlue = MotionDetection_Compare_Blue,
                CompareGreen = MotionDetection_Compare_Green,
                CompareGreyscale = MotionDetection_Compare_Greyscale,
                CompareRed = MotionDetection_Compare_Red,
                DropFrames = MotionDetection_DropFrames_Enabled,
                DropFramesThreshold = MotionDetection_DropFrames_Threshold,
                FrameInterval = MotionDetection_FrameInterval,
                MatrixX = MotionDetection_Matrix_Width,
                LinesY = MotionDetection_Matrix_Height
            };

            // Attaches the current OnMotion subscribers as a single delegate. Handlers added to
            // OnMotion after start are not called, and if there are none yet, nothing is attached.
            m_vfMotionDetector.OnMotion += OnMotion;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitBarcodeReader()
        {
            if (!Barcode_Reader_Enabled)
            {
                return;
            }

            m_barcodeReader = new BarcodeReaderVF
            {
                Enabled = Barcode_Reader_Enabled,
                BarcodeType = Barcode_Reader_Type
            };

            // As with motion, this attaches a snapshot of the OnBarcodeDetected subscribers taken
            // when the run starts.
            m_barcodeReader.OnBarcode += OnBarcodeDetected;
        }

        #endregion

        #region Audio & Video effects

        /// <summary>
        /// Creates the run's effects processor and appends crop and rotate filters to the video
        /// filter text, then strips the final ", ". For example, an empty user string with a
        /// 320x240 crop at 0,0 and rdmRight becomes "crop=320:240:0:0, transpose=1".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateCustomCMD()
        {
            m_videoEffectsProcessor = new MFPVideoEffectsProcessor();

            //crop

            if (Video_Crop_Width > 0 && Video_Crop_Height > 0)
            {
                video_effects += "crop=" + Video_Crop_Width + ":" + Video_Crop_Height + ":" + Video_Crop_Left + ":" + Video_Crop_Top + ", ";
            }

            if (Rotate != VFFFMPEGRotateMode.rdmNone)
            {
                // FFmpeg's transpose=1 turns 90 degrees clockwise and transpose=2 turns 90 degrees
                // counter-clockwise; any other mode adds nothing.
                switch (Rotate)
                {
                    case VFFFMPEGRotateMode.rdmRight:
                        video_effects += "transpose=1, ";
                        break;
                    case VFFFMPEGRotateMode.rdmLeft:
                        video_effects += "transpose=2, ";
                        break;
                }
            }

            if (!string.IsNullOrEmpty(video_effects))
            {
                video_effects = video_effects.Trim().Remove(video_effects.Length - 2).Trim();
            }
        }

        /// <summary>
        /// Releases the per-run objects and resets the position. The barcode reader is only
        /// detached and dropped. The AForge detector, the RGB24 buffer and the frame bitmap are
        /// kept; the AForge detector is cleaned at the next InitAForgeMotionDetection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FreeObjects()
        {
            m_positionMS = 0;

            if (m_vfMotionDetector != null)
            {
                m_vfMotionDetector.Dispose();
                m_vfMotionDetector = null;
            }

            if (m_videoEffectsProcessor != null)
            {
                m_videoEffectsProcessor.Dispose();
                m_videoEffectsProcessor = null;
            }

            if (m_chromaKey != null)
            {
                m_chromaKey.Dispose();
                m_chromaKey = null;
            }

            if (m_barcodeReader != null)
            {
                // Detaches the same delegate that was attached in InitBarcodeReader, as long as
                // OnBarcodeDetected has not changed since then.
                m_barcodeReader.OnBarcode -= OnBarcodeDetected;
                m_barcodeReader = null;
            }

            if (m_ffpMpegConverter != null)
            {
                // Clear is called before Dispose, and the field is set to null so Stop and OnStop
                // do not release the converter twice.
                m_ffpMpegConverter.Clear();
                m_ffpMpegConverter.Dispose();
                m_ffpMpegConverter = null;
            }
        }

        #endregion        

        #region Logo & Text

        /// <summary>
        /// Frees the native bitmap memory held by each existing text and image logo slot. It walks
        /// the whole arrays, not just the filled counts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FreeLogos()
        {
            for (int i = 0; i < m_textLogo.Length; i++)
            {
                if (m_textLogo[i] != null)
                {
                    if (m_textLogo[i].Bitmap != IntPtr.Zero)
                    {
                        Marshal.FreeCoTaskMem(m_textLogo[i].Bitmap);
                    }
                }
            }

            for (int i = 0; i < m_imageLogo.Length; i++)
            {
                if (m_imageLogo[i] != null)
                {
                    if (m_imageLogo[i].Bitmap != IntPtr.Zero)
                    {
                        Marshal.FreeCoTaskMem(m_imageLogo[i].Bitmap);
                    }
                }
            }
        }
        
        /// <summary>
        /// Clear all logos
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Clear()
        {
            // Clears only the video filter text; audio filters are kept until Audio_Effects_Clear.
            video_effects = string.Empty;

            FreeLogos();

            // Fresh ten-slot arrays; the Add logo methods fill them from index 0 using the counts
            // reset here.
            m_textLogo = new VFTextLogoNet[10];
            m_textLogoCount = 0;

            m_imageLogo = new VFImageLogoNet[10];
            m_logoCount = 0;

            m_MFPEffects = new List<VFMFPVideoEffect>();
        }

        /// <summary>
        /// Add video effect (zoom)
        /// </summary>
		/// <param name="startTime">Start time, in milliseconds</param>
		/// <param name="stopTime">Stop time, in milliseconds</param>
		/// <param name="zoomX">Zoom X value</param>
		/// <param name="zoomY">Zoom Y value</param>
		/// <param name="shiftX">Zoom shift X</param>
		/// <param name="shiftY">Zoom shift Y</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_AddZoom(int startTime, int stopTime, double zoomX, double zoomY, int shiftX, int shiftY)
        {
            // The generic value arguments are zero because zoom takes its settings from the Zoom
            // fields set below.
            VFMFPVideoEffect effect = new VFMFPVideoEffect(VFVideoEffectType.vfZoom, startTime, stopTime, 0, 0, 0, false);
            effect.Zoom.zoomX = zoomX;
            effect.Zoom.zoomY = zoomY;
            effect.Zoom.shiftX = shiftX;
            effect.Zoom.shiftY = shiftY;

            m_MFPEffects.Add(effect);
        }

        /// <summary>
        /// Add video effect (pan)
        /// </summary>
        /// <param name="startTime">Start time, in milliseconds</param>
        /// <param name="stopTime">Stop time, in milliseconds</param>
        /// <param name="startX">Start X</param>
        /// <param name="startY">Start Y</param>
        /// <param name="startWidth">Start width</param>
        /// <param name="startHeight">Start height</param>
        /// <param name="stopX">Stop X</param>
        /// <param name="stopY">Stop Y</param>
        /// <param name="stopWidth">Stop width</param>
        /// <param name="stopHeight">Stop height</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_AddPan(int startTime, int stopTime, int startX, int startY, int startWidth, int startHeight, int stopX, int stopY, int stopWidth, int stopHeight)
        {
            // Start and stop rectangles are stored for the processor, which moves between them
            // over the effect's time window.
            VFMFPVideoEffect effect = new VFMFPVideoEffect(VFVideoEffectType.vfPan, startTime, stopTime, 0, 0, 0, false);
            effect.Pan.startX = startX;
            effect.Pan.startY = startY;
            effect.Pan.startWidth = startWidth;
            effect.Pan.startHeight = startHeight;

            effect.Pan.stopX = stopX;
            effect.Pan.stopY = stopY;
            effect.Pan.stopWidth = stopWidth;
            effect.Pan.stopHeight = stopHeight;

            m_MFPEffects.Add(effect);
        }

        /// <summary>
        /// Add video effect
        /// </summary>
		/// <param name="effect">Effect type</param>
		/// <param name="startTime">Start time</param>
		/// <param name="stopTime">Stop time</param>
		/// <param name="value1">Value 1</param>
		/// <param name="value2">Value 2</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_AddSimple(VFVideoEffectType effect, int startTime, int stopTime, double value1, int value2)
        {
            // Accepts only the listed effect types; any other type is logged and not added.
            switch (effect)
            {
                case VFVideoEffectType.vfAroundCircle:
                case VFVideoEffectType.vfEmboss:
                case VFVideoEffectType.vfFrozen:
                case VFVideoEffectType.vfRemoveGamma:
                case VFVideoEffectType.vfGoodBlurry:
                case VFVideoEffectType.vfGrayScale:
                case VFVideoEffectType.vfNoise:
                case VFVideoEffectType.vfInfra:
                case VFVideoEffectType.vfGreen:
                case VFVideoEffectType.vfNightVision:
                case VFVideoEffectType.vfStaticNoise:
                case VFVideoEffectType.vfTryptonal:
                case VFVideoEffectType.vfFly:
                case VFVideoEffectType.vfLightFly:
                case VFVideoEffectType.vfLightNoise:
                case VFVideoEffectType.vfChannelR:
                case VFVideoEffectType.vfChannelG:
                case VFVideoEffectType.vfChannelB:
                case VFVideoEffectType.vfSeria:
                case VFVideoEffectType.vfSotka:
                case VFVideoEffectType.vfRainbow:
                case VFVideoEffectType.vfAdaptiveGamma:
                case VFVideoEffectType.vfPartWise:
                case VFVideoEffectType.vfVflip:
                case VFVideoEffectType.vfHflip:
                case VFVideoEffectType.vfAuto:
                    {
                        // value1 is passed both truncated to int and as a double, so 2.7 gives 2
                        // and 2.7.
                        VFMFPVideoEffect m_VideoEffect = new VFMFPVideoEffect(effect, startTime, stopTime, (int)value1, value2, value1, false);
                        m_MFPEffects.Add(m_VideoEffect);
                    }
                    break;
                default:
                    {
                        Logger.Error("Unable to add effect: " + effect);
                    }
                    break;
            }
        }

        /// <summary>
        /// Add simple video effect - fade in
        /// </summary>
        /// <param name="duration">Duration</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Add_FadeIn(int duration)
        {
            // Appends an FFmpeg fade-in starting at frame 0 and lasting duration frames; 25 gives
            // "fade=in:0:25, ".
            video_effects = video_effects + "fade=in:0:" + duration + ", ";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Add_FadeOut(int startFrame, int duration)
        {
            // Start and length are frame numbers, so startFrame 500 and duration 25 give
            // "fade=out:500:25, ".
            video_effects = video_effects + "fade=out:" + startFrame + ":" + duration + ", ";
        }

        /// <summary>
        /// Add 3D Denoise.
        /// </summary>
        /// <param name="lumaSpatial">Luma spatial value (0.0 - 16.0)</param>
        /// <param name="chromaSpatial">Chroma spatial value (0.0 - 16.0)</param>
        /// <param name="lumaTmp">Luma temporary value (0.0 - 16.0)</param>
        /// <param name="chromaTmp">Chroma temporary value (0.0 - 16.0)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Add_3DDenoise(double lumaSpatial = 4, double chromaSpatial = 3, double lumaTmp = 6, double chromaTmp = 4.5)
        {
            // With the defaults this appends "hqdn3d=4:3:6:4.5, ", formatted in en-US culture.
            var ci = new System.Globalization.CultureInfo("en-US");

            video_effects = video_effects + "hqdn3d=" + lumaSpatial.ToString(ci) + ":" + chromaSpatial.ToString(ci) + ":" + lumaTmp.ToString(ci) + ":" + chromaTmp.ToString(ci) + ", ";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Add_Deinterlace(int mode = 0 /* output 1 frame for each frame */, int parity = -1 /* auto */, int auto = 0 /* 1 - interlaced only */)
        {
            // With the defaults this appends "yadif=0:-1:0, ".
            video_effects = video_effects + "yadif=" + mode + ":" + parity + ":" + auto + ", ";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Add_ImageLogo(int startTime, int stopTime, string filename, int x, int y)
        {
            // The logo is drawn with Fit stretch mode; negative x or y wrap around when cast to
            // uint.
            VFImageLogoNet m_logo = new VFImageLogoNet();

            m_logo.StartTime = startTime;
            m_logo.StopTime = stopTime;
            m_logo.Filename = filename;
            m_logo.StretchMode = VFVideoEffectStretchMode.lmFit;
            m_logo.X = (uint)x;
            m_logo.Y = (uint)y;

            // Fills the next free slot; ApplyEffectsAndLogos draws slots 0 to m_logoCount-1.
            m_imageLogo[m_logoCount] = m_logo;
            m_logoCount++;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_Add_TextLogo(int startTime, int stopTime, string text, int x, int y, System.Drawing.Font font, Color fontColor, Color backgroundColor)
        {
            VFTextLogoNet m_logo = new VFTextLogoNet();

            m_logo.StartTime = startTime;
            m_logo.StopTime = stopTime;
            m_logo.Text = text;
            m_logo.X = x;
            m_logo.Y = y;
            m_logo.Font = font;
            m_logo.FontColor = fontColor;
            m_logo.BGColor = backgroundColor;
            // Color equality also compares named-color state, so only Color.Transparent itself
            // turns this on, not an equal ARGB value made with Color.FromArgb.
            if (backgroundColor == Color.Transparent)
            {
                m_logo.TransparentBg = true;
            }

            // Fills the next free text slot, counted by m_textLogoCount.
            m_textLogo[m_textLogoCount] = m_logo;
            m_textLogoCount++;
        }

        /// <summary>
        /// Add custom video and/or audio effect(or more than one)
        /// </summary>
        /// <param name="effect">The effect</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Effects_AddCustom(string effect)
        {
            // Several filters can be passed in one string; each call appends ", ", and
            // UpdateCustomCMD removes the final separator at start.
            video_effects = video_effects + effect + ", ";
        }

        #endregion
    }
}
