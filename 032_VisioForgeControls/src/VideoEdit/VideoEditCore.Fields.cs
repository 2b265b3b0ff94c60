// Private state of VideoEditCore that its pieces use under these names and no piece declared: one declaration each,
// typed from the uses (what is assigned to it, what it is passed to, what is called on it); a name another piece
// keeps the same state under forwards to it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DirectShowLib;
using DirectShowLib.DES;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.AForge;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DXVideoEffects;
using VisioForge.MediaFramework.Helpers;
using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.VideoEffects;
using VisioForge.Controls.VideoEdit.Timeline.Timeline;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditCore
    {
        private VUMeterProcessor proVUMeter;
        private AFMotionDetector aforgeDetector;
        private DSAudioOutput audioRenderer0;
        private DSSampleGrabber audioSampleGrabber2;
        private VisioForge.Shared.MFP.MFPVideoEffectsProcessor mfpEffectsProcessorFirst;
        private DSVirtualCameraSink dsVirtualCameraSink;
        private bool[] enhancerAutoGain = new bool[8];
        private DirectShowLib.ICaptureGraphBuilder2 dsCaptureGraphBuilder;
        private DSMP4Encoder dsMP4Encoder;
        private bool ErrorHappen;
        private int audioGroupCount;
        private DSGIFEncoder dsGIFEncoder;
        private string FneK7eGDUV;
        private bool stopInProgress;
        private int[] enhancerTimeshift = new int[8];
        private DSACMEncoder dsACMEncoder;
        private int grabbedFrameWidth;
        private MFPMotionDetector mfpDetector;
        private DSAudioEnhancer audioEnhancer1;
        private DirectShowLib.DsDevice[] legacyFilters;
        private DSFFMPEGEXEOutput ffmpegNetworkStreamer;
        private DSAudioChannelMapper audioChannelMapper0;
        private string IKpKUsBcAu;
        private DSMFEncoder dsMFEncoder;
        private DSAudioEnhancer audioEnhancer0;
        private List<string> problemFilterNames = new List<string>();
        private List<VFCustomProcessingFilter> customFilterList = new List<VFCustomProcessingFilter>();
        private DirectShowLib.IPin videoOutputPin0;
        private DSBaseFilter rgbToYuvFilter;
        private DSDecklinkRenderer dsDecklinkRenderer;
        private List<string> wmvInternalProfilesData = new List<string>();
        private DSOggVorbisEncoder dsOggVorbisEncoder;
        private DirectShowLib.DsDevice[] audioCompressorDevices;
        private DSMP4CUDAEncoder cudaNetworkStreamer;
        private List<string> deinterlaceModeNames = new List<string>();
        private DSMP4Encoder MP4;
        private int lastProgressPercent;
        private bool skipAudioProgress;
        private List<string> wmvInternalProfilesNames = new List<string>();
        private Bitmap grabbedFrameBitmap;
        private List<string> legacyFilterNames = new List<string>();
        private EventHandler OnVideoRendererCreated;
        private DirectShowLib.DsDevice[] videoCompressorDevices;
        private DSNDISender ndiNetworkStreamer;
        private DSSampleGrabber audioSampleGrabber3;
        private System.IntPtr rgb24Buffer;
        private System.TimeSpan progressTotalDuration;
        private AudioProcessor audioProcessor2;
        private byte[] grabbedFrameBuffer;
        private VFAudioEnhancerGains[] enhancerOutputGains = new VFAudioEnhancerGains[8];
        private DSAudioOutput audioRenderer1;
        private System.IntPtr wpfFrameBuffer;
        private DSAudioChannelMapper audioChannelMapper3;
        private BarcodeReaderVF vfBarcodeReader;
        private object VMl3t5oERh;
        private readonly object videoEffectsLock = new object();
        private DSVideoEffectsPro VidEffectsPro;
        private DirectShowLib.IPin audioOutputPin1;
        private int vuMeterVolume = 100;
        private DirectShowLib.IPin audioOutputPin3;
        private VisioForge.Shared.MFP.MFPVideoEffectsProcessor mfpEffectsProcessorSecond;
        private DSMP4Encoder mp4NetworkStreamer;
        private DSAudioOutput audioRenderer3;
        private IDisposable _audioMixer;
        private static Serilog.ILogger _defaultLogger;
        private System.Threading.Timer _eventTimer;
        private IDisposable _filterAudio;
        private IDisposable _filterOptions;
        private bool _isRunning;
        private bool _isStarting;
        private string _licenseKey = string.Empty;
        private int _licenseLevel;
        private VisioForge.Controls.UI.Dialogs.LogDialog _logDialog;
        private System.IO.TextWriter _logFile;
        private Serilog.Sinks.Observable.SerilogObservableWorker _loggerSink;
        private IDisposable _mediaInfoReader;
        private EventHandler<VUMeterEventArgs> _onAudioVUMeterHandler;
        private EventHandler<BarcodeEventArgs> _onBarcodeDetectedHandler;
        private EventHandler _onFaceDetectedHandler;
        private System.Windows.Forms.MouseEventHandler _onMouseEventHandler;
        private List<TimeSpan> _positionBackups = new List<TimeSpan>();
        private IDisposable _sdMainScreen;
        private IDisposable _sdMainScreen_XAPI;
        private List<string> _transitionNames;
        private string _uniqueName;
        private IDisposable _videoRenderer;
        private DSInfTee audioInfTee;
        private IntPtr audioInfoPtr;
        private AudioProcessor audioProcessorExtra;
        private List<AudioProcessor> audioSettings = new List<AudioProcessor>();
        private bool[] enhancerNormalize = new bool[8];
        private IBaseFilter baseSourceFilter;
        private bool completed;
        private DSMP4CUDAEncoder cudaOutput;
        private DSCustomEncoder customOutput;
        private DSAudioOutput audioRenderer2;
        private List<string> audioCodecNames = new List<string>();
        private DSAudioChannelMapper dsAudioChannelMapper;
        private DSSimpleBaseFilter dsAudioEffects;
        private DSSimpleBaseFilter dsAudioEncoder;
        private DSAudioEnhancer dsAudioEnhancer;
        private DSSimpleBaseFilter dsAudioFilter;
        private DSSimpleBaseFilter dsAudioMixer;
        private DSAudioOutput dsAudioRenderer;
        private DSSampleGrabber dsAudioSampleGrabber;
        private DSSimpleBaseFilter dsAudioVideoSource;
        private DSSimpleBaseFilter dsCaptureSource;
        private DSSimpleBaseFilter dsCatFilterAudio;
        private DSSimpleBaseFilter dsCatFilterSubtitles;
        private DSSimpleBaseFilter dsCatFilterVideo;
        private DSSimpleBaseFilter dsEffectsSource;
        private DSSimpleBaseFilter dsEffectsVideoFilter;
        private DSSimpleBaseFilter dsEncoder;
        private DSSimpleBaseFilter dsInputFilter;
        private DSVideoRendererBase dsMainScreen;
        private DSSimpleBaseFilter dsMainScreenFilter;
        private DSSimpleBaseFilter dsMuxer;
        private DSSimpleBaseFilter dsNetworkSource;
        private DSSimpleBaseFilter dsOutputFilter;
        private DSSimpleBaseFilter dsOutputRenderer;
        private IDisposable dsOverlay;
        private DSSimpleBaseFilter dsPreviewFilter;
        private DSSimpleBaseFilter dsPreviewRenderer;
        private DSSimpleBaseFilter dsPreviewSource;
        private DSSimpleBaseFilter dsRenderFilter;
        private DSSimpleBaseFilter dsResizeFilter;
        private DSSimpleBaseFilter dsResizeSampleGrabber;
        private DSSimpleBaseFilter dsSimpleFilter;
        private DSSimpleBaseFilter dsSimpleSource;
        private DSSimpleBaseFilter dsSourceBase;
        private DSSimpleBaseFilter dsSourceFilter;
        private DSSampleGrabber dsSourceSampleGrabber;
        private DSSimpleBaseFilter dsSourceSplitter;
        private DSSimpleBaseFilter dsStreamFilter;
        private DSVSFilter dsSubtitles;
        private DSInfTee dsTeeFilter;
        private DSResize dsVideoCrop;
        private DSSimpleBaseFilter dsVideoDecoder;
        private DSVideoEffectsPro dsVideoEffects;
        private DSSimpleBaseFilter dsVideoEffectsProcessorOutput;
        private DSSimpleBaseFilter dsVideoEffectsProcessorPreview;
        private DSSimpleBaseFilter dsVideoEffectsSource;
        private DSSimpleBaseFilter dsVideoEncoder;
        private DSSimpleBaseFilter dsVideoMixer;
        private DSSimpleBaseFilter dsVideoRenderer;
        private DSResize dsVideoResizer;
        private DSSampleGrabber dsVideoSampleGrabber24;
        private DSSampleGrabber dsVideoSampleGrabberOutput;
        private DSSampleGrabber dsVideoSampleGrabberPreview;
        private DSDVEncoder dvOutput;
        private AudioProcessor audioProcessor0;
        private VisioForge.Controls.VideoEdit.Timeline.Timeline.DefaultTimeline editTimeline;
        private DESErrorLogCB errorLogCallback;
        private VFEventWorker eventWorker;
        private VFAudioEnhancerGains[] enhancerInputGains = new VFAudioEnhancerGains[8];
        private DSFFMPEGEXEOutput ffmpegOutput;
        private DSFFMPEGEncoder ffmpegDLLOutput;
        private DSFFMPEGEXEPipeOutput ffmpegPipeOutput;
        private DirectShowLib.IFilterGraph2 filterGraph;
        private DSSampleGrabber audioSampleGrabber1;
        private DSVUMeter audioVUMeter;
        private DirectShowLib.IPin audioOutputPin2;
        private bool hasAudio;
        private bool hasVideo;
        private string wmvProfile;
        private VFGraphCallbacks dsGraphCallbacks;
        private List<DSWMV8Profile> wmv8ProfileList = new List<DSWMV8Profile>();
        private AudioProcessor audioProcessor3;
        private DSAudioEnhancer audioEnhancer3;
        private DSWMVEncoder wmvNetworkStreamer;
        private List<string> videoCodecNames = new List<string>();
        private DSFLACEncoder dsFLACEncoder;
        private readonly object stopIntlLock = new object();
        private EventHandler rendererSettingsReady;
        private byte[] motionMatrix;
        private DirectShowLib.IPin audioOutputPin0;
        private VisioForge.Shared.MFP.MFPVideoEffectsProcessor mfpEffectsProcessorThird;
        private List<IntPtr> loadedLibraries = new List<IntPtr>();
        private Serilog.ILogger logger;
        private bool deinterlaceModesFilled;
        private IMediaControl mediaControl;
        private IMediaEventEx mediaEvent;
        private IMediaSeeking mediaSeeking;
        private List<string> knownFilterNames = new List<string>();
        private int inputVideoWidth;
        private DSVirtualCameraSink externalNetworkStreamer;
        private VFVideoEditOutputFormat outputFormat;
        private DSVideoRendererBase outputMainScreen;
        private System.Windows.Forms.Control parentControl;
        private TimeSpan position;
        private DSVideoRendererBase previewMainScreen;
        private long processedFrames;
        private System.IntPtr qYEWq049G;
        private List<Transition> addedTransitions = new List<Transition>();
        private List<string> filterBlacklist = new List<string>();
        private IRenderEngine renderEngine;
        private bool renderEngineReady;
        private DSSpeexEncoder dsSpeexEncoder;
        private AudioProcessor audioProcessor1;
        private DSSampleGrabber audioSampleGrabber0;
        private ISampleGrabber sampleGrabber;
        private DSWMVEncoder dsWMVEncoder;
        private DSSimpleBaseFilter simpleFilter;
        private IBaseFilter sourceFilterWrapper;
        private IntPtr sourceHandle;
        private object sourceInfo;
        private List<IVFVideoEffect> videoEffectList = new List<IVFVideoEffect>();
        private VisioForge.MediaFramework.Classes.DSAVIEncoder dsAVIEncoder;
        private DXVideoEffectsProcessor11 tXvKaGk7fT;
        private List<string> tempFiles = new List<string>();
        private TimeSpan totalDuration;
        private readonly List<VFDESTrack> tracks = new List<VFDESTrack>();
        private int grabbedFrameHeight;
        private VFMeritManager filterMeritManager;
        private bool startedAsync;
        private int videoHeight;
        private DSInfTee videoInfTee;
        private IntPtr videoInfoPtr;
        private int videoWidth;
        private int inputVideoHeight;
        private DSAudioChannelMapper audioChannelMapper1;
        private DSWebMEncoder webm;
        private System.Drawing.Imaging.PixelFormat grabbedPixelFormat;
        private DSLameEncoder dsLameEncoder;
        private DSAudioEnhancer audioEnhancer2;
        private DSAudioChannelMapper audioChannelMapper2;

        // Names the pieces give the same state: forwards to the field that holds it.
        private DSInfTee videoOutputTee { get => videoInfTee; set => videoInfTee = value; }
        private Serilog.ILogger FDebugLogger { get => logger; set => logger = value; }
        private DirectShowLib.IFilterGraph2 FGraph { get => filterGraph; set => filterGraph = value; }
        private int JrdKAw1u1j { get => _licenseLevel; set => _licenseLevel = value; }
        private EventHandler<ProgressEventArgs> progressEvent { get => OnProgress; set => OnProgress = value; }
        private DSFFMPEGEXEOutput ffmpegExeWriter { get => ffmpegOutput; set => ffmpegOutput = value; }
        private IRenderEngine dsRenderEngine { get => renderEngine; set => renderEngine = value; }
        private TimeSpan timelineDuration { get => totalDuration; set => totalDuration = value; }
        private EventHandler<VideoFrameBufferEventArgs> videoFrameBufferEvent { get => OnVideoFrameBuffer; set => OnVideoFrameBuffer = value; }
        private IMediaSeeking dsMediaSeeking { get => mediaSeeking; set => mediaSeeking = value; }
        private bool isRunning { get => _isRunning; set => _isRunning = value; }
        private string Y9HKh0efA0 { get => _licenseKey; set => _licenseKey = value; }
        private DirectShowLib.IFilterGraph2 dsGraph { get => filterGraph; set => filterGraph = value; }
        private AudioProcessor _DSInput0 { get => audioProcessor0; set => audioProcessor0 = value; }
        private AudioProcessor _DSInput1 { get => audioProcessor1; set => audioProcessor1 = value; }
        private AudioProcessor _DSInput2 { get => audioProcessor2; set => audioProcessor2 = value; }
        private AudioProcessor _DSInput3 { get => audioProcessor3; set => audioProcessor3 = value; }
        private bool _audioAvailable { get => hasAudio; set => hasAudio = value; }
        private int _audioEffectsCount { get => audioGroupCount; set => audioGroupCount = value; }
        private AudioProcessor _audioProcessor_1 { get => audioProcessor0; set => audioProcessor0 = value; }
        private AudioProcessor _audioProcessor_2 { get => audioProcessor1; set => audioProcessor1 = value; }
        private AudioProcessor _audioProcessor_3 { get => audioProcessor2; set => audioProcessor2 = value; }
        private AudioProcessor _audioProcessor_4 { get => audioProcessor3; set => audioProcessor3 = value; }
        private int _audioStreamsCount { get => audioGroupCount; set => audioGroupCount = value; }
        private AudioProcessor _changeFilterAudio0Processor { get => audioProcessor0; set => audioProcessor0 = value; }
        private AudioProcessor _changeFilterAudio1Processor { get => audioProcessor1; set => audioProcessor1 = value; }
        private AudioProcessor _changeFilterAudio2Processor { get => audioProcessor2; set => audioProcessor2 = value; }
        private AudioProcessor _changeFilterAudio3Processor { get => audioProcessor3; set => audioProcessor3 = value; }
        private List<VFCustomProcessingFilter> _customFilters { get => customFilterList; set => customFilterList = value; }
        private EventHandler<LicenseEventArgs> _licenseRequirements { get => OnLicenseRequired; set => OnLicenseRequired = value; }
        private Serilog.ILogger _log { get => logger; set => logger = value; }
        private Serilog.ILogger _logger { get => logger; set => logger = value; }
        private EventHandler<AudioFrameBufferEventArgs> _onAudioFrameBufferHandler { get => OnAudioFrameBuffer; set => OnAudioFrameBuffer = value; }
        private EventHandler<ErrorsEventArgs> _onErrorHandler { get => OnError; set => OnError = value; }
        private EventHandler<LicenseEventArgs> _onLicenseRequestHandler { get => OnLicenseRequired; set => OnLicenseRequired = value; }
        private EventHandler<MotionDetectionEventArgs> _onMotionHandler { get => OnMotionDetection; set => OnMotionDetection = value; }
        private EventHandler<ProgressEventArgs> _onProgressHandler { get => OnProgress; set => OnProgress = value; }
        private EventHandler<EventArgs> _onStartHandler { get => OnStart; set => OnStart = value; }
        private EventHandler<VideoEditStopEventArgs> _onStopHandler { get => OnStop; set => OnStop = value; }
        private EventHandler<VideoFrameBitmapEventArgs> _onVideoFrameBitmapHandler { get => OnVideoFrameBitmap; set => OnVideoFrameBitmap = value; }
        private EventHandler<VideoFrameBufferEventArgs> _onVideoFrameBufferHandler { get => OnVideoFrameBuffer; set => OnVideoFrameBuffer = value; }
        private System.Windows.Forms.Control _parentControl { get => parentControl; set => parentControl = value; }
        private int _readStreamsCount { get => audioGroupCount; set => audioGroupCount = value; }
        private List<Transition> _transitions { get => addedTransitions; set => addedTransitions = value; }
        private System.Windows.Forms.Control _videoView { get => parentControl; set => parentControl = value; }
        private AudioProcessor additionalAudioProcessor { get => audioProcessor3; set => audioProcessor3 = value; }
        private AudioProcessor audioProcessorMain { get => audioProcessor0; set => audioProcessor0 = value; }
        private AudioProcessor audioProcessorRead1 { get => audioProcessor1; set => audioProcessor1 = value; }
        private AudioProcessor audioProcessorRead2 { get => audioProcessor2; set => audioProcessor2 = value; }
        private EventHandler<AudioFrameBufferEventArgs> audioSampleHandler { get => OnAudioFrameBuffer; set => OnAudioFrameBuffer = value; }
        private VisioForge.MediaFramework.Classes.DSAVIEncoder aviOutput { get => dsAVIEncoder; set => dsAVIEncoder = value; }
        private VFEventWorker progressEventWorker { get => eventWorker; set => eventWorker = value; }
        private EventHandler<LicenseEventArgs> c1wDpARRB { get => OnLicenseRequired; set => OnLicenseRequired = value; }
        private EventHandler<VideoFrameBitmapEventArgs> videoFrameBitmapEvent { get => OnVideoFrameBitmap; set => OnVideoFrameBitmap = value; }
        private VisioForge.Controls.VideoEdit.Timeline.Timeline.DefaultTimeline defaultTimeline { get => editTimeline; set => editTimeline = value; }
        private DirectShowLib.ICaptureGraphBuilder2 captureGraph { get => dsCaptureGraphBuilder; set => dsCaptureGraphBuilder = value; }
        private EventHandler<VideoFrameBufferEventArgs> videoFrameBufferOriginalEvent { get => OnVideoFrameBufferOriginal; set => OnVideoFrameBufferOriginal = value; }
        private BarcodeReaderVF dsBarcodeReader { get => vfBarcodeReader; set => vfBarcodeReader = value; }
        private DXVideoEffectsProcessor11 dsDXVideoEffects11 { get => tXvKaGk7fT; set => tXvKaGk7fT = value; }
        private DSFFMPEGEXEOutput dsFFMPEGEXE { get => ffmpegOutput; set => ffmpegOutput = value; }
        private DSFFMPEGEXEOutput dsFFMPEGEXENetworkStreamer { get => ffmpegNetworkStreamer; set => ffmpegNetworkStreamer = value; }
        private DSFFMPEGEXEPipeOutput dsFFMPEGEXEPipe { get => ffmpegPipeOutput; set => ffmpegPipeOutput = value; }
        private DSFLACEncoder dsFileWriter { get => dsFLACEncoder; set => dsFLACEncoder = value; }
        private DSGIFEncoder dsGIFEnc { get => dsGIFEncoder; set => dsGIFEncoder = value; }
        private VFGraphCallbacks dsGraphFilter { get => dsGraphCallbacks; set => dsGraphCallbacks = value; }
        private VUMeterProcessor dsNAVUMeter { get => proVUMeter; set => proVUMeter = value; }
        private DSNDISender dsNDIStreamer { get => ndiNetworkStreamer; set => ndiNetworkStreamer = value; }
        private TimeSpan duration { get => totalDuration; set => totalDuration = value; }
        private bool eventWorkerParameter { get => startedAsync; set => startedAsync = value; }
        private DSFFMPEGEXEPipeOutput ffmpegPipeWriter { get => ffmpegPipeOutput; set => ffmpegPipeOutput = value; }
        private DSInfTee audioOutputTee { get => audioInfTee; set => audioInfTee = value; }
        private DSFLACEncoder flacOutput { get => dsFLACEncoder; set => dsFLACEncoder = value; }
        private EventHandler<VideoFrameBufferEventArgs> videoFrameBufferWPFEvent { get => OnVideoFrameBufferWPF; set => OnVideoFrameBufferWPF = value; }
        private DirectShowLib.IFilterGraph2 graphObject { get => filterGraph; set => filterGraph = value; }
        private IMediaControl dsMediaControl { get => mediaControl; set => mediaControl = value; }
        private int lastProgress { get => lastProgressPercent; set => lastProgressPercent = value; }
        private bool startInProgress { get => _isStarting; set => _isStarting = value; }
        private Serilog.ILogger coreLogger { get => logger; set => logger = value; }
        private MFPMotionDetector motionDetector { get => mfpDetector; set => mfpDetector = value; }
        private DSLameEncoder mp3Output { get => dsLameEncoder; set => dsLameEncoder = value; }
        private long processedFrameCount { get => processedFrames; set => processedFrames = value; }
        private DSOggVorbisEncoder oggOutput { get => dsOggVorbisEncoder; set => dsOggVorbisEncoder = value; }
        private TimeSpan progressDuration { get => progressTotalDuration; set => progressTotalDuration = value; }
        private IRenderEngine renderEngineObject { get => renderEngine; set => renderEngine = value; }
        private EventHandler<MotionDetectionEventArgs> motionDetectionEvent { get => OnMotionDetection; set => OnMotionDetection = value; }
        private List<Transition> transitionsList { get => addedTransitions; set => addedTransitions = value; }
        private System.Windows.Forms.Control rendererParent { get => parentControl; set => parentControl = value; }
        private VideoRendererSettingsBase rendererSettings { get => Video_Renderer; set => Video_Renderer = value; }
        private List<IVFVideoEffect> videoEffects { get => videoEffectList; set => videoEffectList = value; }
        private List<VFCustomProcessingFilter> videoEffectsList { get => customFilterList; set => customFilterList = value; }
        private System.Windows.Forms.Control videoView { get => parentControl; set => parentControl = value; }
        private DSACMEncoder wavOutput { get => dsACMEncoder; set => dsACMEncoder = value; }
        private DSWebMEncoder webMOutput { get => webm; set => webm = value; }
        private DSWMVEncoder wmvWriter { get => dsWMVEncoder; set => dsWMVEncoder = value; }
        private bool hasAudioStream { get => hasAudio; set => hasAudio = value; }
        private EventHandler<AudioFrameBufferEventArgs> audioFrameEvent { get => OnAudioFrameBuffer; set => OnAudioFrameBuffer = value; }
        private ref DirectShowLib.IPin IP_A_Mem => ref this.audioOutputPin0;
        private ref DirectShowLib.IPin IP_V_Mem => ref this.videoOutputPin0;
        private ref DirectShowLib.IPin audioOutputPin => ref this.audioOutputPin0;
        private ref DirectShowLib.IPin videoOutputPin => ref this.videoOutputPin0;
        private string State => SDK_State;
    }
}
