/*
 * Holds all the state of one VideoCaptureCore: the delegates behind its events, the capture
 * settings, and live references to DirectShow graphs, filters, pins, encoders, frame buffers and
 * bitmaps. Nothing here runs any logic, since every member is a field. Settings fields are plain
 * values and lists, while graph-related fields hold COM interfaces from DirectShowLib and wrapper
 * objects from the media framework. Most fields have no initializer, so reference fields start
 * null and value fields start at their type's default. The few explicit initializers (-1 indexes,
 * IntPtr.Zero pointers, a true firstStart) are the exceptions that matter when reading state
 * before any setup has run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.BDA;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DXVideoEffects;
using VisioForge.Shared;
using Accord.Vision.Detection;
using Accord.Vision.Tracking;
using VisioForge.Shared.ASIO;
using DirectShowLib;
using VisioForge.Shared.MFP;
using VisioForge.Shared.NAudio.VisioForge;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.Sources;
using VisioForge.Types.VideoEffects;
using VisioForge.MediaFramework.AForge;
using VisioForge.Controls.UI.Dialogs;
using VisioForge.Types.GPUVideoEffects;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Class for working with video capture devices
    /// </summary>
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        /// <summary>
        /// Flag for the IDisposable implementation the class declares; with no initializer it
        /// starts false.
        /// </summary>
        private bool disposed;

        private object tag;

        private DSFFMPEGEncoder ffmpegEncoder;

        private Control parentControl;

        /// <summary>
        /// Each private delegate field from here down to the separate-capture handlers stores the
        /// handlers of one event. A field stays null until a handler is added, and invoking a null
        /// delegate directly throws NullReferenceException.
        /// </summary>
        private EventHandler<FilterEventArgs> onFilterUpdate;

        private EventHandler<ClosedCaptionsBufferEventArgs> onClosedCaptionsBuffer;

        private EventHandler<ClosedCaptionsTextEventArgs> onClosedCaptionsText;

        private EventHandler<ErrorsEventArgs> onError;

        private EventHandler<TimeshiftFileEventArgs> onTimeshiftFileCreate;

        private EventHandler<FFMPEGInfoEventArgs> onFFMPEGInfo;

        private EventHandler<LicenseEventArgs> onLicenseCountExceeded;

        private EventHandler<AudioFrameBufferEventArgs> onAudioFrameBuffer;

        /// <summary>
        /// onVideoFrameBuffer, onVideoFrameBuffer2, onVideoFrameBuffer3, onVideoFrameBufferExternal
        /// and onVideoFrameBufferVMR9 share VideoFrameBufferEventArgs but are separate delegates. A
        /// handler added to one is never invoked through another.
        /// </summary>
        private EventHandler<VideoFrameBufferEventArgs> onVideoFrameBuffer;

        private EventHandler<VideoFrameBufferEventArgs> onVideoFrameBuffer2;

        private EventHandler<SourceConnectedEventArgs> onSourceConnected;

        private bool sourceConnected;

        private EventHandler<VideoFrameBufferEventArgs> onVideoFrameBufferExternal;

        private EventHandler<AFFaceDetectionEventArgs> onAFFaceDetected;

        private EventHandler<VideoFrameBufferEventArgs> onVideoFrameBufferVMR9;

        private EventHandler<VideoFrameBitmapEventArgs> onVideoSampleBitmap;

        private EventHandler<VideoFrameBufferEventArgs> onVideoFrameBuffer3;

        /// <summary>
        /// onVideoSampleBitmap and onVideoSampleBitmap3 both carry VideoFrameBitmapEventArgs and
        /// are likewise independent delegate fields.
        /// </summary>
        private EventHandler<VideoFrameBitmapEventArgs> onVideoSampleBitmap3;

        private EventHandler<VUMeterEventArgs> onAudioVUMeter;

        private EventHandler<AudioLevelEventArgs> onAudioLevel;

        private EventHandler<VUMeterFFTEventArgs> onAudioVUMeterFFT;

        private EventHandler<VUMeterMaxSampleEventArgs> onAudioVUMeterMaxSample;

        private EventHandler<MotionDetectionEventArgs> onMotionDetected;

        private EventHandler<TVTunerTuneChannelsEventArgs> onTVTunerTuneChannelsComplete;

        private EventHandler<EventArgs> onStart;

        private EventHandler<EventArgs> onStop;

        private EventHandler<EventArgs> onPause;

        /// <summary>
        /// Private and readonly with its own new object, so no code outside the class can lock on
        /// the same monitor, and the reference can never be swapped while a lock is held.
        /// </summary>
        private readonly object syncLock = new object();

        private EventHandler<DeviceRemovedAddedEventArgs> onDeviceRemovedAdded;

        /// <summary>
        /// A second delegate with the same argument type as onDeviceRemovedAdded; the two hold
        /// separate handler lists.
        /// </summary>
        private EventHandler<DeviceRemovedAddedEventArgs> onDeviceRemovedAdded2;

        private EventHandler<MotionDetectionExEventArgs> onMotionDetected2;

        private EventHandler<BarcodeEventArgs> onBarcodeDetected;

        private EventHandler<BDAChannelEventArgs> onBDAChannelChange;

        private EventHandler<SeparateCaptureFileEventArgs> onSeparateCaptureNextFile;

        private EventHandler<SeparateCaptureFileEventArgs> onSeparateCaptureStartFile;

        private ICustomAudioSourceFilter customAudioSourceFilter;

        private string audioCaptureDevice;

        private string audioCaptureDeviceFormat;

        private string audioCaptureDeviceLine;

        private string audioOutputDevice;

        private bool audioCaptureDeviceFormatUseBest;

        private string audioCaptureDevicePath;

        private int audioOutputVolume;

        private string audioCodecName;

        private bool audioPlay;

        private bool audioRecord;

        private bool audioChannelMapperEnabled;

        private AudioChannelMapperSettings audioChannelMapperSettings;

        private AudioPCMConverterSettings audioPCMConverterSettings;

        private string audioSourceFileName;

        private bool audioEnhancementEnabled;

        private bool audioEffectsEnabled;

        private bool audioVUMeterEnabled;

        private bool audioVUMeterProEnabled;

        private int audioVUMeterProVolume;

        private ChromaKeySettings chromaKeySettings;

        private List<IntPtr> windowHandles;

        private bool dvEncoderEnabled;

        private VFDVVideoResolution dvDecoderResolution;

        private IPCameraSourceSettings ipCameraSourceSettings;

        private VFVideoCaptureMode mode;

        private string debugDir;

        private string tempDir;

        private string outputFilename;

        private bool debugMode;

        private MotionDetectionSettings motionDetectionSettings;

        private bool networkStreamingEnabled;

        private bool networkStreamingAudioEnabled;

        private VFNetworkStreamingFormat networkStreamingFormat;

        private int networkStreamingPort;

        private int networkStreamingMaxUsers;

        private string networkStreamingURL;

        private TimeshiftSettings timeshiftSettings;

        private bool timeshiftEnabled;

        private string timeshiftFilename;

        private bool decklinkInputEnabled;

        private DecklinkInput decklinkInput;

        private bool decklinkTimecodeEnabled;

        private bool decklinkOutputEnabled;

        private DecklinkCaptureTimecodeSource decklinkCaptureTimecodeSource;

        private DecklinkOutputSettings decklinkOutputSettings;

        private bool virtualCameraOutputEnabled;

        private string virtualCameraOutputName;

        /// <summary>
        /// outputFormat and outputFormatType are set independently, and no declaration here keeps
        /// the enum value in step with the object's actual type.
        /// </summary>
        private IVFVCBaseOutput outputFormat;

        private VFVideoCaptureOutputFormat outputFormatType;

        private VFPIPMode pipMode;

        private bool pipEnabled;

        private VFPIPResizeQuality pipResizeQuality;

        private VFPIPChromaKeySettings pipChromaKeySettings;

        private ScreenCaptureSourceSettings screenCaptureSourceSettings;

        private CustomSourceSettings customSourceSettings;

        private PushSourceSettings pushSourceSettings;

        private DecklinkSourceSettings decklinkSourceSettings;

        private VFVideoCaptureStatus status;

        private bool tvTunerEnabled;

        private int tvTunerChannel;

        private string tvTunerName;

        private int tvTunerFrequency;

        private int tvTunerAudioFrequency;

        private int tvTunerCountry;

        private int tvTunerInputIndex;

        private string tvTunerInputType;

        private VFTVTunerMode tvTunerMode;

        private string tvTunerAudioInput;

        private VFTVTunerVideoFormat tvTunerVideoFormat;

        private string tvTunerVideoFormatName;

        private string videoCaptureDevice;

        private string videoCaptureDeviceFormat;

        private bool videoCaptureDeviceFormatUseBest;

        private string videoCaptureDeviceInput;

        private bool videoCaptureDeviceUseClosedCaptions;

        private bool videoCaptureDeviceIsAudioSource;

        private bool videoCaptureDeviceUseRAWSampleGrabber;

        /// <summary>
        /// A double, so fractional rates such as 30000/1001 (about 29.97) fit. An int would
        /// truncate that value to 29.
        /// </summary>
        private double videoCaptureDeviceFrameRate;

        private VideoCropSettings videoCropSettings;

        private VideoResizeSettings videoResizeSettings;

        private VideoRendererSettingsBase videoRendererSettings;

        private bool videoCropEnabled;

        private bool videoResizeEnabled;

        private VFRotateMode videoRotation;

        private bool videoPreviewEnabled;

        private bool videoSampleGrabberEnabled;

        private bool videoEffectsEnabled;

        private bool videoEffectsGPUEnabled;

        private bool motionDetectionEnabled;

        private bool motionDetectionExEnabled;

        private bool objectDetectionEnabled;

        private bool faceTrackingEnabled;

        private IVFNetworkStreamingOutput networkStreamingOutput;

        private MotionDetectionExSettings motionDetectionExSettings;

        private BDASourceSettings bdaSourceSettings;

        [XmlIgnore]
        private VFBDATuningParameters bdaTuningParameters;

        private bool vmr9CallbackEnabled;

        private bool audioSampleGrabberEnabled;

        private bool virtualCameraAudioEnabled;

        private bool frameWatcherEnabled;

        private char decimalSeparator;

        /// <summary>
        /// Written with its full namespace so the name binds to the DirectShowLib type, whatever
        /// the other imported namespaces declare.
        /// </summary>
        private DirectShowLib.VideoInfoHeader videoInfoHeader;

        private bool separateCaptureAutostart;

        /// <summary>
        /// TimeSpan default is TimeSpan.Zero until assigned.
        /// </summary>
        private TimeSpan separateCaptureTimeThreshold;

        private string separateCaptureFilenameMask;

        /// <summary>
        /// As a long it can hold values above int.MaxValue (2,147,483,647).
        /// </summary>
        private long separateCaptureFileSizeThreshold;

        private VFSeparateCaptureMode separateCaptureMode;

        private string separateCaptureCurrentFilename;

        private string separateCaptureNextFilename;

        private string separateCaptureOriginalFilename;

        private bool barcodeDetectionEnabled;

        private VFBarcodeType barcodeType;

        private FaceTrackingSettings faceTrackingSettings;

        private string outputFilenameTemp;

        private VFFileTags fileTags;

        private DSBaseFilter audioEncoderFilter = null;

        private DSACMEncoder acmEncoder;

        private DSFLACEncoder flacEncoder;

        private DSOggVorbisEncoder oggVorbisEncoder;

        private DSSpeexEncoder speexEncoder;

        private NASilenceOutput silenceOutput;

        private DSBaseFilter videoEncoderFilter = null;

        /// <summary>
        /// Accord's HaarObjectDetector finds objects in an image with a Haar cascade; Camshift
        /// tracks a region from frame to frame by its color histogram.
        /// </summary>
        private HaarObjectDetector faceDetector;

        private Camshift camshiftTracker;

        /// <summary>
        /// Both face-tracking flags start false.
        /// </summary>
        private bool faceTrackingDetecting = false;

        private bool faceTrackingTracking = false;

        private MFPMotionDetector mfpMotionDetector;

        /// <summary>
        /// These four flags are volatile, so a write on one thread becomes visible to reads on
        /// other threads without caching. Volatile does not make a check followed by a set atomic;
        /// that still needs a lock.
        /// </summary>
        private volatile bool isStopping = false;

        private volatile bool isStarting = false;

        private volatile bool isPaused = false;

        private volatile bool isDisposing = false;

        private DSCatFilter audioCatFilter = null;

        /// <summary>
        /// DsDevice entries from DirectShowLib wrap COM device monikers and implement IDisposable;
        /// the same holds for the arrays on videoCaptureDevices and bdaDevices.
        /// </summary>
        private DsDevice[] audioCaptureDevices;

        private DSAudioInput audioInput;

        private DSASIOInput asioInput;

        private DSInfTee audioInfTee = null;

        private DSAudioOutput audioOutput;

        private IPin audioOutputPin;

        private DSSmartTee audioSmartTee = null;

        private DSAVIEncoder aviEncoder;

        private DSMP4Encoder mp4Encoder;

        private DSMFEncoder mfEncoder;

        private DSMP4Encoder mp4EncoderSecondary;

        private DSMP4CUDAEncoder mp4CudaEncoder;

        private DSMP4CUDAEncoder mp4CudaEncoderSecondary;

        private IGMFBridgeController gmfBridgeController;

        /// <summary>
        /// Starts false.
        /// </summary>
        private bool gmfBridgeInitialized = false;

        /// <summary>
        /// Both pause TimeSpans start at TimeSpan.Zero.
        /// </summary>
        private TimeSpan pauseStartTime;

        private TimeSpan pauseDuration;

        private bool timeOffsetEnabled = false;

        private TimeSpan timeOffset;

        private string gmfSinkFilename;

        private DSBaseFilter muxerFilter;

        private DSBaseFilter fileWriterFilter;

        private DSBaseFilter videoDecoderFilter;

        private DSBaseFilter audioDecoderFilter;

        private DSBaseFilter customFilter;

        private DSBaseFilter audioRendererFilter = null;

        /// <summary>
        /// The sink side has its own graph, capture graph builder and IMediaControl. The source
        /// side below has a graph and builder but no IMediaControl field of its own.
        /// </summary>
        private IFilterGraph2 gmfSinkGraph;

        private ICaptureGraphBuilder2 gmfSinkCaptureGraphBuilder;

        private IMediaControl gmfSinkMediaControl;

        private IFilterGraph2 gmfSourceGraph;

        private ICaptureGraphBuilder2 gmfSourceCaptureGraphBuilder;

        private DSWebMEncoder webMEncoder;

        private DSGIFEncoder gifEncoder;

        /// <summary>
        /// DirectShowLib's DsROTEntry registers a filter graph in the Running Object Table so
        /// external graph tools can attach to it. Disposing the entry removes that registration.
        /// </summary>
        private DsROTEntry rotEntry;

        private ICaptureGraphBuilder2 captureGraphBuilder;

        private DSCustomEncoder customEncoder;

        private DSAudioPCMConverter audioPCMConverter;

        private AudioProcessor audioEffectsProcessor;

        private AudioProcessor audioEffectsProcessor2;

        private AudioProcessor audioEffectsProcessor3;

        private AudioProcessor audioEffectsProcessor4;

        private DSAudioEnhancer audioEnhancer;

        private DSAudioChannelMapper audioChannelMapper;

        private BarcodeReaderVF barcodeReader;

        private DSDVEncoder dvEncoder;

        private int filterCounter = 0;

        private DsDevice[] videoCaptureDevices;

        /// <summary>
        /// Main graph trio: IFilterGraph2 holds the filters and their connections,
        /// ICaptureGraphBuilder2 builds capture and preview paths into it, and IMediaControl runs,
        /// pauses and stops it.
        /// </summary>
        private IFilterGraph2 filterGraph;

        private ICaptureGraphBuilder2 mainCaptureGraphBuilder;

        private IMediaControl mediaControl;

        /// <summary>
        /// A second filter graph, separate from filterGraph; mediaControl2 is the other
        /// IMediaControl field declared here.
        /// </summary>
        private IFilterGraph2 filterGraphSecondary;

        /// <summary>
        /// IAMCrossbar switches between the physical inputs of a capture card, such as composite,
        /// S-Video or tuner, and routes them to its outputs.
        /// </summary>
        private IAMCrossbar crossbar;

        /// <summary>
        /// IAMCameraControl exposes camera properties such as pan, tilt, zoom, exposure and focus.
        /// </summary>
        private IAMCameraControl cameraControl;

        /// <summary>
        /// IAMDroppedFrames reports how many frames a capture filter has dropped and how many it
        /// has delivered.
        /// </summary>
        private IAMDroppedFrames droppedFrames;

        /// <summary>
        /// IAMExtTransport drives an external transport such as a tape device, with commands like
        /// play, stop and rewind.
        /// </summary>
        private IAMExtTransport extTransport;

        private VFGraphCallbacks graphCallbacks;

        private VFGraphCallbacks graphCallbacks2;

        private FrameWatcher frameWatcher;

        private DSNetworkSourceWMV networkSourceWMV;

        private DSNetworkSourceFFMPEG networkSourceFFMPEG;

        private DSVLCSource vlcSource;

        private DSLAVSource lavSource;

        private DSNDISource ndiSource;

        private DSNDISourceFilter ndiSourceFilter;

        private DSMJPEGSource mjpegSource;

        private DSRTSPSourceLowLatency rtspSourceLowLatency;

        private DSRTSPSourceLive555 rtspSourceLive555;

        private DSScreenSource screenSource;

        private DSNetworkSourceWMV networkSourceWMV2;

        private DSCatFilter videoCatFilter;

        private DSLameEncoder lameEncoder;

        private IMediaControl mediaControl2;

        /// <summary>
        /// IMediaEvent reads graph events such as completion or errors; IMediaSeeking reads and
        /// sets stream positions.
        /// </summary>
        private IMediaEvent mediaEvent;

        private IMediaSeeking mediaSeeking;

        private DSPIPSource pipSource;

        private DSResize resizeFilter;

        private DSResize resizeFilter2;

        private DSBaseFilter deinterlaceFilter;

        private DSSampleGrabber videoSampleGrabber;

        private DSSampleGrabber audioSampleGrabber;

        private DSVideoEffectsPro videoEffects;

        private DSVideoEffectsPro videoEffects2;

        private DSSampleGrabber videoSampleGrabber2;

        private DSNullRenderer nullRenderer;

        /// <summary>
        /// IAMVideoControl can trigger a capture on a device's still pin; stillPin is the IPin
        /// field beside it. Both start null.
        /// </summary>
        private IAMVideoControl videoControl = null;

        private IPin stillPin;

        private DSVUMeter vuMeter;

        private VUMeterProcessor vuMeterProcessor;

        private DSScreenSource screenSource2;

        private DSInfTee videoInfTee;

        private DSVideoCaptureSource videoCaptureSource;

        /// <summary>
        /// Explicit null, the same as the default for a reference field.
        /// </summary>
        private DSVideoCaptureSource videoCaptureSource2 = null;

        private DSCatFilter videoCatFilter2;

        private DSCatFilter videoCatFilter3;

        private DSCatFilter videoCatFilter4;

        private DSPushVideoSource pushVideoSource;

        private DSDecklinkSource decklinkSource;

        private DSBDASource bdaSource;

        private DsDevice[] bdaDevices;

        private DSFFMPEGEXEOutput ffmpegExeOutput;

        private DSVLCEXEOutput vlcExeOutput;

        private DSFFMPEGEXEPipeOutput ffmpegExePipeOutput;

        private DSFFMPEGEXEOutput ffmpegExeStreamingOutput;

        private DSFFMPEGEXEPipeOutput ffmpegExePipeStreamingOutput;

        private DSNDISender ndiSender;

        private DSVLCEXEOutput vlcExeStreamingOutput;

        private DSMFEncoder mfStreamingEncoder;

        private SimpleHTTPServer httpServer;

        private DSSBEEncoder sbeEncoder;

        private DSCatFilter streamingVideoCatFilter;

        private DSCatFilter streamingAudioCatFilter;

        private DSVideoEffectsPro videoEffects3;

        private DXVideoEffectsProcessor11 dxVideoEffectsProcessor;

        private DSInfTee streamingInfTee;

        /// <summary>
        /// Three separate pin references: preview, capture and streaming.
        /// </summary>
        private IPin previewPin;

        private IPin capturePin;

        private IPin streamingPin;

        private DSSmartTee videoSmartTee = null;

        private DSWMVEncoder wmvEncoder;

        private DSWMVEncoder wmvStreamingEncoder;

        private DSVirtualCameraSink virtualCameraSink;

        private DSVirtualCameraSink virtualCameraAudioSink;

        private DSDecklinkRenderer decklinkRenderer;

        /// <summary>
        /// Starts at zero.
        /// </summary>
        private int renderersCount = 0;

        private List<string> tvTunerInputTypes;

        private int tvTunerMinChannel;

        private int tvTunerMaxChannel;

        private List<DSTVCountry> tvTunerCountries;

        private List<VFCrossBarOutputPin> crossbarOutputPins;

        private List<VFCrossBarConnections> crossbarConnections;

        private List<VFCrossBarInputPin> crossbarInputPins;

        private List<string> tvTunerVideoFormats;

        private Bitmap frameBitmap;

        private TimeSpan lastFrameTime;

        /// <summary>
        /// As a long it holds values far beyond int.MaxValue. At 60 increments per second an int
        /// would wrap after about 414 days (2,147,483,647 / 60 is about 35.8 million seconds).
        /// </summary>
        private long frameCounter = 0L;

        private byte[] frameBuffer = null;

        private bool frameBufferReady = false;

        /// <summary>
        /// Native pointers; IntPtr.Zero means no address is held yet.
        /// </summary>
        private IntPtr frameBufferPtr = IntPtr.Zero;

        private IntPtr frameBufferPtr2 = IntPtr.Zero;

        private byte[] tempBuffer;

        /// <summary>
        /// Seven byte buffers (frameBuffer1 to frameBuffer7) and eight bitmaps (bitmap1 to
        /// bitmap8), all null at start. Each Bitmap wraps a GDI+ image and implements IDisposable.
        /// </summary>
        private byte[] frameBuffer1 = null;

        private byte[] frameBuffer2 = null;

        private byte[] frameBuffer3 = null;

        private byte[] frameBuffer4 = null;

        private byte[] frameBuffer5 = null;

        private byte[] frameBuffer6 = null;

        private byte[] frameBuffer7 = null;

        private Bitmap bitmap1 = null;

        private Bitmap bitmap2 = null;

        private Bitmap bitmap3 = null;

        private Bitmap bitmap4 = null;

        private Bitmap bitmap5 = null;

        private Bitmap bitmap6 = null;

        private Bitmap bitmap7 = null;

        private Bitmap bitmap8 = null;

        /// <summary>
        /// Width and height start at -1, a value no real frame dimension can have.
        /// </summary>
        private int frameWidth = -1;

        private int frameHeight = -1;

        /// <summary>
        /// PixelFormat.DontCare names no concrete pixel layout, so it cannot match the format of
        /// any real frame.
        /// </summary>
        private System.Drawing.Imaging.PixelFormat framePixelFormat = System.Drawing.Imaging.PixelFormat.DontCare;

        /// <summary>
        /// IntPtr.Zero means no window handle is held.
        /// </summary>
        private IntPtr windowHandle = IntPtr.Zero;

        private List<DSDeviceProfile> deviceProfiles;

        private List<string> deviceProfileNames;

        private List<IVFVideoEffect> videoEffectsList;

        private VFEventWorker eventWorker;

        private DeviceNotifier deviceNotifier;

        private VFMeritManager meritManager;

        /// <summary>
        /// Public field, so XmlSerializer would otherwise try to write it; [XmlIgnore] keeps it out
        /// of XML output.
        /// </summary>
        [XmlIgnore]
        public DSVideoRendererBase dsMainScreen;

        private List<VFOSDLayer> osdLayers;

        private MediaDevices mediaDevices;

        /// <summary>
        /// Long with an explicit zero start.
        /// </summary>
        private long startTimeTicks = 0L;

        private List<GraphEntry> graphEntries;

        private Color backgroundColor;

        private string lastError;

        /// <summary>
        /// -1 is not a valid list index, so it stays distinct from any real selection; the same
        /// holds for the frame-rate, tuner channel, tuner frequency and video codec indexes.
        /// </summary>
        private int selectedVideoFormatIndex = -1;

        private int selectedFrameRateIndex = -1;

        private List<string> videoFormats;

        private List<DSVideoRendererBase> multiscreenRenderers;

        private string currentVideoInput;

        private string currentAudioInput;

        private string currentCrossbarInput;

        private List<string> videoCaptureDeviceNames;

        private List<string> audioCaptureDeviceNames;

        private List<string> audioOutputDeviceNames;

        private List<string> audioCaptureDeviceFormats;

        private List<string> audioCaptureDeviceLines;

        private List<string> videoCaptureDeviceFormats;

        private List<string> videoCaptureDeviceFrameRates;

        private List<string> videoCaptureDeviceInputs;

        private bool deviceListsLoaded;

        private List<string> tvTunerAudioInputs;

        private List<string> tvTunerModes;

        private VFTVTunerSubChannel tvTunerSubChannel;

        private VFTVTunerSubChannel tvTunerSubChannel2;

        private int tvTunerChannelIndex = -1;

        private int tvTunerFrequencyIndex = -1;

        private List<string> audioCodecs;

        private bool audioCodecsLoaded;

        private List<string> videoCodecs;

        private int videoCodecIndex = -1;

        private List<string> directShowFilters;

        private List<VFCustomProcessingFilter> customProcessingFilters;

        private bool audioEnhancerNormalize;

        private bool audioEnhancerAutoGain;

        private VFAudioEnhancerGains audioEnhancerInputGains;

        private VFAudioEnhancerGains audioEnhancerOutputGains;

        private int audioEnhancerTimeshift;

        private double audioGain;

        private int audioBalance;

        private int audioVolume;

        private List<string> wmvProfileNames;

        private bool wmvProfilesLoaded;

        private List<DSWMV8Profile> wmv8Profiles;

        private List<string> wmvVideoCodecs;

        private List<string> wmvAudioCodecs;

        private DSWMVCustomProfile wmvCustomProfile;

        private AFMotionDetector afMotionDetector;

        private List<string> additionalAudioSources;

        private List<string> additionalAudioSourceFormats;

        /// <summary>
        /// Each entry pairs one DSAudioInput with one DSACMEncoder in a single tuple, so the two
        /// are added and removed together.
        /// </summary>
        private List<Tuple<DSAudioInput, DSACMEncoder>> additionalAudioInputs;

        private List<DSInfTee> additionalAudioInfTees;

        /// <summary>
        /// Three separate MFPVideoEffectsProcessor references, all null at start.
        /// </summary>
        private MFPVideoEffectsProcessor mfpVideoEffectsProcessor;

        private MFPVideoEffectsProcessor mfpVideoEffectsProcessor2;

        private MFPVideoEffectsProcessor mfpVideoEffectsProcessor3;

        private string logFilename;

        /// <summary>
        /// The only bool flag here initialized to true; restartRequired and stopRequested start
        /// false.
        /// </summary>
        private bool firstStart = true;

        private bool restartRequired = false;

        private bool stopRequested = false;

        /// <summary>
        /// Static, so one value is shared by every VideoCaptureCore in the process, not kept per
        /// instance.
        /// </summary>
        private static bool staticInitialized = false;

        private Serilog.Sinks.Observable.SerilogObservableWorker logWorker;

        /// <summary>
        /// logger belongs to one instance, while staticLogger below is static and shared by all
        /// instances.
        /// </summary>
        private Serilog.ILogger logger;

        private static Serilog.ILogger staticLogger;

        private LogDialog logDialog;

        /// <summary>
        /// Readonly with no initializer, so it can only be assigned in a constructor. Until then it
        /// is null, and lock on a null reference throws ArgumentNullException.
        /// </summary>
        private readonly object logLock;

        /// <summary>
        /// Static, so the process has one slot: it holds at most one VideoCaptureCore at a time,
        /// and each assignment replaces the previous one.
        /// </summary>
        internal static VideoCaptureCore instance;
    }
}
