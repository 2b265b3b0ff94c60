/*
 * Holds the instance state of the sealed partial VideoEditSlave class: each field starts at its
 * default (null, zero, false, IntPtr.Zero or Guid.Empty) until code in the class assigns it. The
 * fields fall into four groups: private backing delegates for events, DirectShow and DirectShow
 * Editing Services (DES) COM interfaces for a timeline and its filter graph, wrapper objects for
 * encoders, effects and sinks, and plain setting values for many output formats. The class
 * implements IDisposable, so it owes a Dispose method, and unmanaged memory behind an IntPtr field
 * is never freed by the garbage collector on its own.
 */
using DirectShowLib;
using DirectShowLib.DES;
using NLog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.Tools.Encryption;
using VisioForge.Types;
namespace VisioForge.Controls.VideoEdit
{
	public sealed partial class VideoEditSlave : IDisposable
	{
		/// <summary>
		/// These EventHandler&lt;T&gt; fields stay null until a handler is attached, and invoking a
		/// null delegate throws NullReferenceException, so any raise site has to check for null or
		/// use the ?. operator first.
		/// </summary>
		private EventHandler<FilterEventArgs> onFilterInitialized;
		private EventHandler<ProgressEventArgs> onProgress;
		private EventHandler<ErrorsEventArgs> onError;
		private EventHandler<AudioFrameBufferEventArgs> onAudioFrameBuffer;
		private EventHandler<VideoFrameBufferEventArgs> onVideoFrameBuffer;
		private EventHandler<VideoFrameBufferIntPtrEventArgs> onVideoFrameBufferIntPtr;
		private EventHandler<VideoFrameBufferEventArgs> onVideoFrameBufferAlt1;
		private EventHandler<VideoFrameBufferEventArgs> onVideoFrameBufferAlt2;
		private EventHandler<VideoFrameBitmapEventArgs> onVideoFrameBitmap;
		private EventHandler<VUMeterEventArgs> onVUMeter;
		private EventHandler<MotionDetectionEventArgs> onMotionDetection;
		private EventHandler<EventArgs> onStart;
		private EventHandler<BarcodeEventArgs> onBarcodeDetected;
		private EventHandler<EventArgs> onStop;
		private EventHandler<EventArgs> onPause;
		private EventHandler<EventArgs> onResume;
		private EventHandler<EventArgs> onStateChanged;
		private EventHandler<EventArgs> onCompleted;
		private EventHandler<AFMotionDetectionEventArgs> onAFMotionDetection;
		/// <summary>
		/// A Windows Forms Control may only be touched on the thread that created its handle, so
		/// work arriving from other threads has to go through Invoke or BeginInvoke before it
		/// reaches this control.
		/// </summary>
		private Control parentControl;
		/// <summary>
		/// In DirectShowLib an AMMediaType carries a major type, a subtype and a format block in
		/// unmanaged memory, which is released with DsUtils.FreeAMMediaType rather than by the
		/// garbage collector.
		/// </summary>
		private AMMediaType videoMediaType;
		private byte[] frameBuffer;
		private VisioForge.MediaFramework.AForge.AFMotionDetector afMotionDetector;
		private Bitmap frameBitmap;
		private byte[] frameBufferCopy;
		private byte[] frameBufferTemp;
		/// <summary>
		/// IntPtr starts as IntPtr.Zero and the int beside it as 0, so both read as empty until
		/// they are assigned.
		/// </summary>
		private IntPtr framePointer;
		private int framePointerSize;
		/// <summary>
		/// Width, height and a GDI+ PixelFormat are what a System.Drawing.Bitmap needs to describe
		/// raw pixels; for example, a 640-pixel row in Format24bppRgb takes 640 × 3 = 1920 bytes.
		/// </summary>
		private IntPtr bitmapPointer;
		private int bitmapWidth;
		private int bitmapHeight;
		private System.Drawing.Imaging.PixelFormat bitmapPixelFormat;
		/// <summary>
		/// In DES a timeline holds groups, groups hold compositions and tracks, and tracks hold
		/// source objects, so these IAMTimeline* fields point at different levels of one tree.
		/// </summary>
		private IAMTimelineTrack currentTrack;
		private DSACMEncoder acmEncoder;
		private DsDevice[] videoCompressors;
		private DsDevice[] audioCompressors;
		private IAMTimelineComp timelineComposition;
		private BarcodeReaderVF barcodeReader;
		/// <summary>
		/// There are exactly eight numbered DSAudioEffects slots, matched by eight IPin fields and
		/// eight DSAudioOutput fields below, so supporting a ninth would need new fields in all
		/// three sets.
		/// </summary>
		private DSAudioEffects audioEffects1;
		private DSAudioEffects audioEffects2;
		private DSAudioEffects audioEffects3;
		private DSAudioEffects audioEffects4;
		private DSAudioEffects audioEffects5;
		private DSAudioEffects audioEffects6;
		private DSAudioEffects audioEffects7;
		private DSAudioEffects audioEffects8;
		private IAMTimelineGroup audioGroup;
		private IAMTimelineObj audioGroupObject;
		private IPin audioPin1;
		private IPin audioPin2;
		private IPin audioPin3;
		private IPin audioPin4;
		private IPin audioPin5;
		private IPin audioPin6;
		private IPin audioPin7;
		private IPin audioPin8;
		private DSAudioOutput audioOutput1;
		private DSAudioOutput audioOutput2;
		private DSAudioOutput audioOutput3;
		private DSAudioOutput audioOutput4;
		private DSAudioOutput audioOutput5;
		private DSAudioOutput audioOutput6;
		private DSAudioOutput audioOutput7;
		private DSAudioOutput audioOutput8;
		private IAMTimelineTrack audioTrack;
		private IAMTimelineObj audioTrackObject;
		private DSAVIEncoder aviEncoder;
		/// <summary>
		/// Several wrapper types appear twice, once plain and once with a trailing 2. Each pair
		/// consists of two independent fields, so assigning or clearing one leaves the other
		/// untouched.
		/// </summary>
		private DSH264CUDAEncoder h264CudaEncoder;
		private DSH264CUDAEncoder h264CudaEncoder2;
		private DSH264Encoder h264Encoder;
		private DSH264Encoder h264Encoder2;
		private DSCatFilter catFilter;
		/// <summary>
		/// ICaptureGraphBuilder2 is a DirectShow helper that connects filters within a graph you
		/// give it; it does not create a graph on its own.
		/// </summary>
		private ICaptureGraphBuilder2 captureGraphBuilder;
		private DSCustomEncoder customEncoder;
		private DSDVEncoder dvEncoder;
		private IAMTimelineEffectable timelineEffectable;
		private DsDevice[] audioRenderers;
		private IAMTimelineTrack videoTrack;
		/// <summary>
		/// IFilterGraph2 derives from IGraphBuilder in DirectShow, so the same graph object can be
		/// reached through both this field and graphBuilder.
		/// </summary>
		private IFilterGraph2 filterGraph;
		private VFGraphCallbacks graphCallbacks;
		private IGraphBuilder graphBuilder;
		private IAMTimelineGroup videoGroup;
		private IAMTimelineObj videoGroupObject;
		private DSLameEncoder lameEncoder;
		private IAMTimelineTrack videoTrack2;
		/// <summary>
		/// IMediaControl runs, pauses and stops the whole filter graph at once.
		/// </summary>
		private IMediaControl mediaControl;
		/// <summary>
		/// IMediaSeeking reports positions in 100-nanosecond units under the default media time
		/// format, so 10 seconds reads as 100,000,000.
		/// </summary>
		private IMediaSeeking mediaSeeking;
		private DSOggVorbisEncoder vorbisEncoder;
		/// <summary>
		/// A DES render engine is given a timeline, then connects its front end, and only after
		/// that are its output pins rendered into the graph. That order matters, because rendering
		/// output pins before the front end exists has nothing to attach to.
		/// </summary>
		private IRenderEngine renderEngine;
		/// <summary>
		/// DES source objects take start and stop times as long REFERENCE_TIME values in
		/// 100-nanosecond units.
		/// </summary>
		private IAMTimelineSrc timelineSource;
		private IAMTimelineObj timelineSourceObject;
		private IAMTimeline timeline;
		private DESErrorLogCB errorLogCallback;
		private DSSampleGrabber sampleGrabber;
		private MFPMotionDetector motionDetector;
		private DSResize resize;
		private DSResize resize2;
		private DSVideoEffectsPro videoEffects;
		private IPin outputPin;
		private DSInfTee infTee;
		private DSInfTee infTee2;
		private DSWMVEncoder wmvEncoder;
		private DSVirtualCameraSink virtualCameraSink;
		private DSBaseFilter outputFilter;
		private DSWMVEncoder wmvEncoder2;
		private DSVirtualCameraSink virtualCameraSink2;
		private DSDecklinkRenderer decklinkRenderer;
		private List<string> fileList;
		private List<VFAudioFade> audioFades;
		private bool graphBuilt;
		private List<VFDESTrack> tracks;
		private List<string> filterList;
		private long duration;
		private List<VFMFPVideoEffect> videoEffectsList;
		private List<VFMFPVideoEffect> videoEffectsList2;
		/// <summary>
		/// ArrayList is non-generic, so each item comes back as object and needs a cast, and value
		/// types stored in it are boxed.
		/// </summary>
		private ArrayList objectList;
		private List<VFStream> streams;
		private DSFFMPEGConverter ffmpegConverter;
		/// <summary>
		/// XmlSerializer writes only public fields and properties, and this is the only public
		/// field declared here. XmlIgnore is therefore what keeps it out of serialized XML; the
		/// private fields are skipped anyway.
		/// </summary>
		[XmlIgnore]
		public DSScreen dsMainScreen;
		private DSSampleGrabber sampleGrabber2;
		private List<string> videoCodecs;
		private int renderedFrames;
		private int sourceWidth;
		private int sourceHeight;
		private int sourceFrameRate;
		private string tempFileName;
		private string tempAudioFileName;
		private string tempDirectory;
		private VFTransition currentTransition;
		private List<string> transitionNames;
		private List<VFTransition> transitions;
		private List<string> audioCodecs;
		private bool started;
		private List<string> filters;
		private List<string> audioRendererNames;
		private int trackCount;
		private bool paused;
		private List<string> wmvProfileNames;
		private int wmvProfileIndex;
		private List<DSWMV8Profile> wmv8Profiles;
		private List<string> audioCaptureNames;
		private List<string> videoCaptureNames;
		private DSWMVCustomProfile wmvCustomProfile;
		/// <summary>
		/// This is a second AMMediaType, independent of videoMediaType, with its own unmanaged
		/// format block.
		/// </summary>
		private AMMediaType audioMediaType;
		private int mediaTypeIndex;
		private MFPChromaKey chromaKey;
		private MFPVideoEffectsProcessor videoEffectsProcessor;
		private VFEventWorker eventWorker;
		private VFMeritManager meritManager;
		/// <summary>
		/// A System.Threading.Timer runs its callback on a thread-pool thread, so anything there
		/// that touches parentControl must be marshalled back to the UI thread. Holding the timer
		/// in a field also keeps it reachable, because a timer with no references can be garbage
		/// collected and stop firing.
		/// </summary>
		private System.Threading.Timer progressTimer;
		private DSWebMEncoder webMEncoder;
		private DSFFMPEGEncoder ffmpegEncoder;
		private FastEncrypt fastEncrypt;
		private bool encryptionEnabled;
		/// <summary>
		/// static readonly means one NLog logger is shared by every instance, and
		/// GetCurrentClassLogger names it after this class.
		/// </summary>
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();
		private string chromaKeyImage;
		private bool chromaKeyEnabled;
		private int chromaKeyContrastLow;
		private int chromaKeyContrastHigh;
		private VFChromaColor chromaKeyColor;
		private string audioCodec;
		private bool audioEnabled;
		private int audioBitrate;
		private int audioSampleRate;
		private string videoCodec;
		private int audioChannels;
		private bool lameVbrEnabled;
		private int lameBitrate;
		private VFLameChannelsMode lameChannelsMode;
		private bool lameCrc;
		private bool lameCopyright;
		private bool lameOriginal;
		private bool lamePrivate;
		private int lameVbrQuality;
		private bool lameStrictISO;
		private bool lameDisableShortBlocks;
		private bool lameForceMono;
		private bool lameVoiceMode;
		private int lameSampleRate;
		private bool lameKeepAllFrequencies;
		private bool lameStrictlyEnforceVbrMin;
		private bool lameEnableXingVbrTag;
		private int lameVbrMinBitrate;
		private int lameVbrMaxBitrate;
		private bool lameModeFixed;
		private int lameEncodingQuality;
		private bool vorbisUseQuality;
		private int vorbisQuality;
		private int vorbisMinBitrate;
		private int vorbisMaxBitrate;
		private VFVorbisMode vorbisMode;
		private int vorbisAvgBitrate;
		private bool audioPlayback;
		private bool videoRendererStretch;
		private string audioRendererName;
		private bool audioEffectsEnabled;
		private bool audioVUMeterEnabled;
		private string customVideoFilter;
		private string customAudioFilter;
		private bool customMuxerEnabled;
		private string customMuxer;
		private bool customFileWriterEnabled;
		private int afMotionFrameWidth;
		private int afMotionFrameHeight;
		private bool afMotionInitialized;
		private VFDVVideoFormat dvVideoFormat;
		private VFVideoEditMode mode;
		private string outputFilename;
		private VFVideoEditOutputFormat outputFormat;
		private bool audioOutputEnabled;
		private int outputWidth;
		private int outputHeight;
		private System.Drawing.Color backgroundColor;
		private bool videoResizeEnabled;
		private bool letterboxEnabled;
		private bool debugMode;
		private int frameRate;
		private VFVideoEditStatus status;
		private bool aviInterleavingEnabled;
		private VFAVIInterleaving aviInterleaving;
		private string debugDirectory;
		/// <summary>
		/// outputFrameRate is a double while frameRate and sourceFrameRate are int, so only this
		/// field can hold a fractional rate such as 30000/1001 ≈ 29.97, which an int would truncate
		/// to 29.
		/// </summary>
		private double outputFrameRate;
		private bool videoRendererEnabled;
		private VFVideoRendererInternal videoRenderer;
		private string videoRendererDevice;
		private bool deinterlace;
		private bool flipHorizontal;
		private int zoomRatio;
		private int zoomShiftX;
		private bool flipVertical;
		private int zoomShiftY;
		private int cropLeft;
		private int cropTop;
		private int cropRight;
		private VFRotateMode rotateMode;
		private bool rotateEnabled;
		private bool wmvCustomEnabled;
		private bool wmvUseProfileFile;
		private string wmvProfileFile;
		private string wmvProfileName;
		private VFWMVStreamMode wmvAudioStreamMode;
		private int wmvAudioBitrate;
		/// <summary>
		/// These byte fields range from 0 to 255, so an int value needs an explicit cast to be
		/// stored here. In an unchecked context, 300 would wrap to 44.
		/// </summary>
		private byte wmvAudioQuality;
		private byte wmvAudioPeakQuality;
		private string wmvAudioFormat;
		private bool wmvAudioPeakEnabled;
		private string wmvAudioCodec;
		private string wmvProfileDescription;
		private string wmvProfileTitle;
		private int wmvVideoWidth;
		private int wmvVideoHeight;
		private bool wmvVideoSizeSet;
		private string wmvVideoCodec;
		/// <summary>
		/// wmvVideoFrameRate is a double and can keep fractional rates, unlike the int frame-rate
		/// fields.
		/// </summary>
		private double wmvVideoFrameRate;
		private int wmvVideoBitrate;
		private byte wmvVideoQuality;
		private VFWMVStreamMode wmvVideoStreamMode;
		private int wmvVideoPeakBitrate;
		private byte wmvVideoSmoothness;
		private byte wmvVideoPeakBufferSize;
		private bool wmvVideoPeakEnabled;
		private byte wmvVideoKeyFrameInterval;
		private bool wmvVideoTVSystemEnabled;
		private VFWMVTVSystem wmvTVSystem;
		private int wmvBufferSize;
		private string wmvLanguage;
		private string wmvProfileData;
		private VFWMVMode wmvMode;
		private string wmvV8ProfileName;
		private bool motionDetectionEnabled;
		private bool motionHighlightEnabled;
		private bool motionCompareRed;
		private bool motionCompareGreen;
		private bool motionCompareBlue;
		private int motionFrameInterval;
		private bool motionCompareGreyscale;
		private int motionDifferenceThreshold;
		private VFMotionCHLColor motionHighlightColor;
		private bool motionDropFramesEnabled;
		private int motionDropFramesCount;
		private int motionMatrixWidth;
		private int motionMatrixHeight;
		private bool audioEnhancementEnabled;
		private bool virtualCameraOutput;
		private bool customEncoderEnabled;
		/// <summary>
		/// An unassigned Guid field equals Guid.Empty.
		/// </summary>
		private System.Guid customEncoderGuid;
		private int ffmpegAudioBitrate;
		private int ffmpegAudioChannels;
		/// <summary>
		/// ffmpegAspectRatio is a double, so a ratio is stored as one number, for example 16:9 as
		/// about 1.778.
		/// </summary>
		private double ffmpegAspectRatio;
		private int ffmpegAudioSampleRate;
		private int ffmpegVideoBitrate;
		private int ffmpegVideoBufferSize;
		private int ffmpegVideoGopSize;
		private int ffmpegVideoMaxBitrate;
		private int ffmpegVideoMinBitrate;
		private int ffmpegVideoQuantizer;
		private int ffmpegVideoWidth;
		private int ffmpegVideoHeight;
		private int ffmpegVideoBFrames;
		private int ffmpegVideoFrameRate;
		private bool ffmpegInterlace;
		private VFFFMPEGTVSystem ffmpegTVSystem;
		private VFFFMPEGOutputFormat ffmpegOutputFormat;
		private bool afMotionDetectionEnabled;
		private AFMotionProcessorType afMotionProcessorType;
		private AFMotionDetectorType afMotionDetectorType;
		private int afMotionFrameInterval;
		private bool afMotionSuppressNoise;
		private bool afMotionKeepBackground;
		private System.Drawing.Color afMotionHighlightColor;
		private bool afMotionHighlightRegions;
		private int afMotionDifferenceThreshold;
		private int afMotionGridWidth;
		private int afMotionGridHeight;
		private int afMotionMinObjectSize;
		private bool afMotionProcessingEnabled;
		/// <summary>
		/// afMotionLevelThreshold is the only float here; the other thresholds are int.
		/// </summary>
		private float afMotionLevelThreshold;
		private VFVorbisMode webmVorbisMode;
		private int webmVorbisQuality;
		private int webmVorbisMinBitrate;
		private int webmVorbisMaxBitrate;
		private int webmVorbisAvgBitrate;
		private int webmVideoBitrate;
		private int webmVideoKeyframeInterval;
		private VP8QualityMode webmQualityMode;
		private VP8EndUsageMode webmEndUsageMode;
		private VFCUDAH264LevelIDC cudaLevel;
		private VFCUDAH264ProfileIDC cudaProfile;
		private VFCUDAH264RateControl cudaRateControl;
		private VFCUDAH264MBEncoding cudaMBEncoding;
		private int cudaBitrate;
		private bool cudaDeblocking;
		private bool cudaForceIDR;
		private bool cudaForceIntra;
		private int cudaAudioBitrate;
		private int cudaAudioSampleRate;
		private VFAACVersion cudaAacVersion;
		private VFAACObject cudaAacObject;
		private VFAACOutput cudaAacOutput;
		private int cudaGopLength;
		private VFMP4AudioEncoder cudaAudioEncoder;
		private VFCUDAVideoEncoder cudaVideoEncoder;
		private int cudaPeakBitrate;
		private bool cudaDeinterlace;
		private bool cudaInterlaced;
		private bool cudaLowLatency;
		private VFCUDAH264FieldEncoding cudaFieldEncoding;
		private int cudaIdrPeriod;
		private int cudaBFrames;
		private int cudaDisplayAspectRatio;
		private bool h264Cabac;
		private int h264Bitrate;
		private VFH264Level h264Level;
		private VFH264Profile h264Profile;
		private VFH264TargetUsage h264TargetUsage;
		private VFH264TimeType h264TimeType;
		private VFH264RateControl h264RateControl;
		private VFH264MBEncoding h264MBEncoding;
		private int h264IdrPeriod;
		private int h264PPeriod;
		private int h264MaxBitrate;
		private bool h264Deblocking;
		private bool h264Interlaced;
		private bool h264AutoBitrate;
		private int mp4AudioBitrate;
		private int mp4AudioSampleRate;
		private VFAACVersion mp4AacVersion;
		private VFAACObject mp4AacObject;
		private VFAACOutput mp4AacOutput;
		private int h264MinBitrate;
		private VFH264PictureType h264PictureType;
		private VFMP4AudioEncoder mp4AudioEncoder;
		private bool barcodeEnabled;
		private int barcodeFrameInterval;
		private VFBarcodeType barcodeType;
		/// <summary>
		/// encryptionKey is a plain string held in memory for the lifetime of the instance.
		/// </summary>
		private string encryptionKey;
		private VFEncryptionFormat encryptionFormat;
		private string decklinkOutputDevice;
		private bool decklinkOutputEnabled;
		private DecklinkCaptureTimecodeSource decklinkTimecodeSource;
		private bool decklinkAnalogOutputIREUSA;
		private bool decklinkAnalogOutputSMPTE;
		private DecklinkAnalogOutput decklinkAnalogOutput;
		private bool decklinkComponentLevels;
		private bool decklinkSetupLevel;
		private DecklinkDualLinkMode decklinkDualLinkMode;
		private DecklinkSingleFieldOutputForSynchronousFrames decklinkSingleFieldOutput;
		private DecklinkHDTVPulldownOnOutput decklinkHDTVPulldown;
		private DecklinkBlackToDeckInCapture decklinkBlackToDeck;
		private DecklinkVideoOutputDownConversionMode decklinkDownConversionMode;
		private bool decklinkDownConversionAnalogOutput;
		private bool networkStreamingEnabled;
		private bool networkStreamingAudioEnabled;
		private VFNetworkStreamingFormat networkStreamingFormat;
		/// <summary>
		/// An int can hold values outside the 0 to 65535 range that TCP and UDP port numbers allow.
		/// </summary>
		private int networkStreamingPort;
		private int networkStreamingMaxClients;
		private string networkStreamingUrl;
		private bool networkStreamingUseProfile;
		private string networkStreamingProfileFile;
		private bool virtualCameraEnabled;
		private bool decklinkRendererEnabled;
	}
}
