// Private state of MediaPlayerCore that its pieces use under these names and no piece declared: one declaration each,
// typed from the uses (what is assigned to it, what it is passed to, what is called on it). A name that holds the
// same state as another piece's name forwards to it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Serilog;
using Serilog.Sinks.Observable;
using Accord.Vision.Detection;
using Accord.Vision.Tracking;
using DirectShowLib;
using DirectShowLib.DirectX;
using DirectShowLib.Dvd;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.AForge;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DXVideoEffects;
using VisioForge.MediaFramework.MediaInfo;
using VisioForge.Shared.MFP;
using VisioForge.Shared.NAudio.VisioForge;
using VisioForge.Types;
using VisioForge.Types.GPUVideoEffects;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.VideoEffects;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore
    {
        private int lastFrameWidth;
        private List<string> _additionalAudioSources { get => extraAudioFiles; set => extraAudioFiles = value; }
        private int AlFDYdkgmA;
        private int Am8TFEWSjB;
        private EventHandler<VUMeterFFTEventArgs> vuMeterFFTEvent { get => OnVUMeterFFT; set => OnVUMeterFFT = value; }
        private string aSFq8HJUAP;
        private AudioProcessor audioEffectsStream0 { get => audioProcessor0; set => audioProcessor0 = value; }
        private AudioProcessor audioEffectsStream1 { get => audioProcessor1; set => audioProcessor1 = value; }
        private AudioProcessor audioEffectsStream2 { get => audioProcessor2; set => audioProcessor2 = value; }
        private AudioProcessor audioEffectsStream3 { get => audioProcessor3; set => audioProcessor3 = value; }
        private IntPtr audioFormatMemory;
        private EventHandler<AudioLevelEventArgs> AudioLevelMeter_OnAudioVolume { get => audioLevelEvent; set => audioLevelEvent = value; }
        private EventHandler<VUMeterFFTEventArgs> AudioLevelMeter_OnFFTCalculated { get => vuMeterFFTEvent; set => vuMeterFFTEvent = value; }
        private EventHandler<VUMeterMaxSampleEventArgs> AudioLevelMeter_OnMaximumCalculated { get => vuMeterMaxSampleEvent; set => vuMeterMaxSampleEvent = value; }
        private EventHandler<EventArgs> AudioOutput_OnStop;
        private bool _audioPresent { get => audioStreamPresent; set => audioStreamPresent = value; }
        private List<string> audioStreams;
        private int _audioStreams { get => totalAudioStreams; set => totalAudioStreams = value; }
        private int _audioStreamsCount { get => totalAudioStreams; set => totalAudioStreams = value; }
        private IDisposable audioStreamsInfo;
        private DSNDISender ndiSenderFilter;
        private bool[] enhancerNormalize;
        private DSAudioEnhancer audioEnhancer3;
        private IntPtr rendererScreenHandle;
        private EventHandler<BarcodeEventArgs> BarcodeReader_OnBarcode { get => barcodeDetectedEvent; set => barcodeDetectedEvent = value; }
        private IBasicAudio basicAudio;
        private IBaseFilter videoOutputFilter;
        private MFPVideoEffectsProcessor mfpEffectsProcessor;
        private IBaseFilter audioRenderer1;
        private EventHandler<MIDIInfoEventArgs> midiFileInfoEvent;
        private EventHandler<ErrorsEventArgs> errorOccurredEvent { get => OnError; set => OnError = value; }
        private DsDevice[] audioRendererDevices;
        private ICaptureGraphBuilder2 captureGraph { get => captureBuilder; set => captureBuilder = value; }
        private DSAudioChannelMapper audioChannelMapper3;
        private DvdHMSFTimeCode dvdCurrentTime;
        private IFilterGraph2 playerGraph { get => _filterGraph; set => _filterGraph = value; }
        private string ConfigureSentry;
        private PictureBox frameCachePictureBox;
        private EventHandler<FilterEventArgs> CustomFilterHost_OnFilterAdded;
        private DSCatFilter _customVideoDecoder { get => customVideoDecoder; set => customVideoDecoder = value; }
        private EventHandler<MotionDetectionExEventArgs> motionDetectionExEvent;
        private string dPWD7IIkZA;
        private DSAudioChannelMapper dsAudioChannelMapper;
        private IBaseFilter dsAudioCompressor;
        private IBaseFilter dsAudioConverter;
        private IBaseFilter dsAudioDecoder;
        private DSBaseFilter dsAudioDelay;
        private DSAudioEffects dsAudioEffects;
        private DSAudioEnhancer dsAudioEnhancer;
        private DSBaseFilter dsAudioEqualizer;
        private IPin dsAudioInPin;
        private VUMeterProcessor dsAudioLevelMeter { get => proVUMeter; set => proVUMeter = value; }
        private DSBaseFilter dsAudioMixer;
        private IPin dsAudioOutPin;
        private DSAudioOutput dsAudioOutput;
        private DSBaseFilter dsAudioPitchShifter;
        private IBaseFilter dsAudioRenderer;
        private DSBaseFilter dsAudioResampler;
        private DSSampleGrabber dsAudioSampleGrabber;
        private IBaseFilter dsAudioTee;
        private DSBaseFilter dsAudioTempo;
        private DSBaseFilter dsAudioVolume;
        private BarcodeReaderVF dsBarcodeReader { get => frameBarcodeReader; set => frameBarcodeReader = value; }
        private DSBaseFilter dsChromaKey;
        private IBaseFilter dsColorSpaceConverter;
        private DSBaseFilter dsCustomFilterHost;
        private IDisposable dsDXVideoEffects11;
        private VFEventWorker dsEventsFilter;
        private DSBaseFilter dsFaceTracking;
        private IBaseFilter dsFileSourceFilter;
        private MFPMotionDetector dsMotionDetector { get => motionDetectorMFP; set => motionDetectorMFP = value; }
        private IBaseFilter dsNullRenderer;
        private AudioProcessor DSOutput { get => audioProcessor1; set => audioProcessor1 = value; }
        private AudioProcessor DSOutput2 { get => audioProcessor3; set => audioProcessor3 = value; }
        private IBaseFilter dsSource;
        private IPin dsSourceAudioPin;
        private IPin dsSourceVideoPin;
        private IBaseFilter dsSplitter;
        private DSBaseFilter dsSubtitles;
        private DSBaseFilter dsTextOverlay;
        private DSBaseFilter dsVideoCrop;
        private IBaseFilter dsVideoDecoder;
        private DSBaseFilter dsVideoDeinterlace;
        private DSBaseFilter dsVideoDenoise;
        private DSVideoEffectsPro dsVideoEffects { get => videoEffectsProFilter; set => videoEffectsProFilter = value; }
        private DSBaseFilter dsVideoEffectsGPU;
        private IDisposable dsVideoInfo;
        private IPin dsVideoInPin;
        private IDisposable dsVideoMixer;
        private IPin dsVideoOutPin;
        private DSBaseFilter dsVideoRendererFilter;
        private IPin dsVideoRendererPin;
        private DSResize dsVideoResize;
        private DSBaseFilter dsVideoRotate;
        private DSSampleGrabber dsVideoSampleGrabber;
        private IBaseFilter dsVideoTee;
        private DSBaseFilter dsVideoZoom;
        private DSBaseFilter dsVirtualCamera;
        private IBaseFilter dsWMAsfReader;
        private TimeSpan duration;
        private IDvdControl2 dvdControl { get => dvdNavigatorControl; set => dvdNavigatorControl = value; }
        private IDvdInfo2 dvdInfo { get => dvdNavigatorInfo; set => dvdNavigatorInfo = value; }
        private BarcodeReaderVF frameBarcodeReader;
        private int dvdTitle;
        private int EEnT6M6ymk;
        private DSAudioChannelMapper audioChannelMapper4;
        private DSResize preRendererResize;
        private int currentVideoHeight;
        private bool ErrorHappen;
        private EventHandler<VUMeterEventArgs> vuMeterEvent { get => OnVUMeter; set => OnVUMeter = value; }
        private List<string> extraAudioFiles;
        private EventHandler<AudioFrameBufferEventArgs> audioFrameEvent { get => OnAudioFrameBuffer; set => OnAudioFrameBuffer = value; }
        private DSAudioChannelMapper audioChannelMapper1;
        private bool _faceTrackingEnabled;
        private TimeSpan frameDuration;
        private int FChannelCount { get => totalAudioStreams; set => totalAudioStreams = value; }
        private List<IVFVideoEffect> addedVideoEffects;
        private AudioProcessor FDSOutput { get => audioProcessor0; set => audioProcessor0 = value; }
        private AudioProcessor FDSOutput2 { get => audioProcessor2; set => audioProcessor2 = value; }
        private EventHandler<VideoFrameBufferEventArgs> videoFrameBufferWPFEvent { get => OnVideoFrameBufferWPF; set => OnVideoFrameBufferWPF = value; }
        private VFMediaInfoReader _fileInfo { get => sourceFileInfo; set => sourceFileInfo = value; }
        private AudioProcessor filter_music { get => audioProcessor1; set => audioProcessor1 = value; }
        private AudioProcessor filter_post_output { get => audioProcessor3; set => audioProcessor3 = value; }
        private AudioProcessor filter_pre_output { get => audioProcessor2; set => audioProcessor2 = value; }
        private AudioProcessor filter_voice { get => audioProcessor0; set => audioProcessor0 = value; }
        private bool seekInProgress;
        private DSVirtualCameraSink virtualCameraSinkFilter;
        private bool fQcTjckTW6;
        private DSSampleGrabber audioSampleGrabber4;
        private bool frameCacheEnabled { get => reversePlaybackEnabled; set => reversePlaybackEnabled = value; }
        private DSVLCSource vlcSourceFilter;
        private IBasicAudio audioVolume2;
        private HaarObjectDetector haarFaceDetector;
        private VisioForge.Controls.UI.Dialogs.LogDialog debugLogDialog;
        private ILogger gJOmlUXu2O;
        private IFilterGraph2 graphBuilder { get => playerGraph; set => playerGraph = value; }
        private DSSBESource sbeSourceFilter;
        private DSAudioEnhancer audioEnhancer4;
        private int H73T8yUcLp;
        private List<DSVideoRendererBase> multiScreenRenderers;
        private int[] enhancerTimeshifts;
        private VFMeritManager filterMeritManager;
        private DSVUMeter vuMeterFilter;
        private VFDVDInfoReader dvdInfoReader;
        private int receivedFrameCount;
        private EventHandler<VUMeterMaxSampleEventArgs> vuMeterMaxSampleEvent { get => OnVUMeterMaxSample; set => OnVUMeterMaxSample = value; }
        private int IArTEqsvZp;
        private int iFJqbAuSfH;
        private bool sentryInitialized;
        private EventHandler<EventArgs> loopRestartedEvent;
        private int internal_filter_voice_count { get => totalAudioStreams; set => totalAudioStreams = value; }
        private List<MultipleVideoStreamsMap> IRvToMYWey;
        private int ItLTzj4eWt;
        private IBaseFilter audioRenderer4;
        private EventHandler<MotionDetectionEventArgs> motionDetectedEvent { get => OnMotionDetected; set => OnMotionDetected = value; }
        private string jolDed4bPV;
        private IntPtr JVMq1JVmhR;
        private DSSampleGrabber audioSampleGrabber1;
        private IMediaControl graphControl;
        private List<string> blackListedFilters;
        private int Kg5TtW6jbA;
        private AudioProcessor audioProcessor3;
        private AudioProcessor audioProcessor2;
        private List<Guid> KqIDQynKje;
        private int KQwTNGd3aZ;
        private int totalAudioStreams;
        private IDvdControl2 dvdNavigatorControl;
        private VFAudioEnhancerGains[] enhancerOutputGains;
        private Camshift faceTracker;
        private EventHandler<BarcodeEventArgs> barcodeDetectedEvent;
        private Control LGpTAhTo2r;
        private List<IntPtr> loadedModules;
        private bool[] enhancerAutoGain;
        private int lsUTWcBj5W;
        private bool reversePlaybackEnabled;
        private IBasicAudio audioVolume3;
        private int LxFDdl0aKP;
        private IMediaSeeking graphSeeking;
        private IVideoFrameStep graphFrameStep;
        private IDvdInfo2 dvdNavigatorInfo;
        private IMediaControl mediaControl { get => graphControl; set => graphControl = value; }
        private IMediaEventEx mediaEvent;
        private VFMediaInfoReader mediaInfo;
        private IMediaSeeking _mediaSeeking { get => graphSeeking; set => graphSeeking = value; }
        private IMediaSeeking mediaSeeking { get => graphSeeking; set => graphSeeking = value; }
        private bool faceDetectionNeeded;
        private DSInfTee screenInfTee;
        private IBaseFilter audioRenderer2;
        private DSCatFilter customVideoDecoder;
        private List<MultiScreenItem> multiScreenItems = new List<MultiScreenItem>();
        private List<DSVideoRendererBase> _multiscreenWindows { get => multiScreenRenderers; set => multiScreenRenderers = value; }
        private DSNDISender _ndiOutputFilter { get => ndiSenderFilter; set => ndiSenderFilter = value; }
        private int currentVideoWidth;
        private List<ExtraRendererInputEntry> rendererExtraInputs;
        private IBaseFilter colorSpaceConverter;
        private byte[] motionMatrixBytes;
        private bool videoStreamPresent;
        private AFMotionDetector motionDetectorAForge;
        private VFGraphCallbacks graphFilterCallbacks;
        private IBaseFilter sourceSplitter;
        private EventHandler<EventArgs> pauseEvent { get => OnPause; set => OnPause = value; }
        private object videoEffectsLock = new object();
        private List<VFOSDLayer> osdLayerList;
        private DSCatFilter customAudioDecoder4;
        private Control _ownerForm;
        private AudioProcessor audioProcessor0;
        private DSSampleGrabber mainVideoSampleGrabber;
        private VFAudioEnhancerGains[] enhancerInputGains;
        private List<string> _pipSources { get => pipSourceNames; set => pipSourceNames = value; }
        private VFEventWorker playerEventWorker;
        private bool stopInProgress;
        private int Q8RTbLCLFf;
        private MFPMotionDetector motionDetectorMFP;
        private DSNetworkSourceWMV mmsSourceFilter;
        private List<IntPtr> releasePointers { get => loadedModules; set => loadedModules = value; }
        private DSResize _resizeFilter;
        private DSVideoRendererBase mainVideoRenderer;
        private DXVideoEffectsProcessor11 dxEffectsProcessor;
        private List<string> audioRendererDeviceNames;
        private IAsyncExControl asyncExSourceControl;
        // The frame loop's bitmap handlers: OnVideoFrameBitmap's and those of its older name, OnBitmap.
        private EventHandler<VideoFrameBitmapEventArgs> rUMTJIIpsd => OnVideoFrameBitmap + OnBitmap;
        private bool faceTrackingReady;
        private IBaseFilter audioOutputFilter;
        private IBasicAudio audioVolume4;
        private IBaseFilter mainSourceFilter;
        private DSAudioEnhancer audioEnhancer1;
        private DSAudioChannelMapper audioChannelMapper2;
        private PixelFormat lastFramePixelFormat;
        private DSBaseFilter yuvToRgbFilter;
        private int sE1DKxnoFF;
        private IBaseFilter _sourceFilter { get => mainSourceFilter; set => mainSourceFilter = value; }
        private byte[] lastFrameBytes;
        private TimeSpan startPosition;
        private ICaptureGraphBuilder2 captureBuilder;
        private int Tb8Ti79OSk;
        private EventHandler<NewFilePlaybackEventArgs> newFilePlaybackStartedEvent;
        private int lastFrameHeight;
        private List<string> videoFilters;
        private EventHandler<AFFaceDetectionEventArgs> faceDetectedEvent { get => OnFaceDetected; set => OnFaceDetected = value; }
        private int _trialMode;
        private AudioProcessor audioProcessor1;
        private List<string> directShowFilterNames;
        private bool telemetryEnabled;
        private DSSampleGrabber audioSampleGrabber2;
        private DSAudioEnhancer audioEnhancer2;
        private IBasicAudio audioVolume1;
        private IAMStreamSelect streamSelector;
        private bool debugModeEnabled;
        private DSCatFilter customAudioDecoder3;
        private int dvdChapter;
        private bool UvaTvvoGVJ;
        private bool messageDialogsDisabled;
        private IntPtr videoFrameBufferCopy;
        private double currentVideoFrameRate;
        private DSVideoEffectsPro _videoEffectsFilter { get => videoEffectsProFilter; set => videoEffectsProFilter = value; }
        private object _videoEffectsOptions;
        private MFPVideoEffectsProcessor _videoEffectsProcessor { get => mfpEffectsProcessor; set => mfpEffectsProcessor = value; }
        private List<string> _videoFilters { get => videoFilters; set => videoFilters = value; }
        private DSSampleGrabber _videoFormat;
        private IntPtr videoFormatMemory;
        private double _videoFrameRate { get => currentVideoFrameRate; set => currentVideoFrameRate = value; }
        private bool _videoPresent { get => videoStreamPresent; set => videoStreamPresent = value; }
        private DSVideoRendererBase _videoRenderer { get => mainVideoRenderer; set => mainVideoRenderer = value; }
        private DSVideoRendererBase videoRenderer { get => mainVideoRenderer; set => mainVideoRenderer = value; }
        private List<string> videoStreams;
        private IDisposable videoStreamsInfo;
        private Control videoView { get => LGpTAhTo2r; set => LGpTAhTo2r = value; }
        private IVideoWindow videoWindow;
        private string currentFilenameOrURL;
        private int VJeqTTr5yg;
        private VUMeterProcessor proVUMeter;
        private IBaseFilter audioRenderer3;
        private VFMediaInfoReader sourceFileInfo;
        private EventHandler<EventArgs> dvdChapterChangedEvent;
        private DSCatFilter customAudioDecoder1;
        private int frameCacheStepsBack;
        private EventHandler<FilterEventArgs> filterAddedEvent { get => OnFilterAdded; set => OnFilterAdded = value; }
        private DSSampleGrabber audioSampleGrabber3;
        private Queue<IntPtr> frameCache;
        private int vuMeterProVolume;
        private bool audioStreamPresent;
        private TimeSpan firstFrameStartTime;
        private bool frameInProgress;
        private string yaLDhVk0eG;
        private DSCatFilter customAudioDecoder2;
        private DSVideoEffectsPro videoEffectsProFilter;
        private int yjJD37sjKE;
        private EventHandler<AudioLevelEventArgs> audioLevelEvent { get => OnAudioLevel; set => OnAudioLevel = value; }
        private int YQgT55tR9G;
        private VideoRendererSettingsBase rendererSettings { get => _videoRendererSettings; set => _videoRendererSettings = value; }
        private Bitmap lastFrameBitmap;
        private EventHandler<VideoFrameBufferEventArgs> videoFrameBufferEvent { get => OnVideoFrameBuffer; set => OnVideoFrameBuffer = value; }
        private SerilogObservableWorker loggerObserver;
        private List<string> pipSourceNames;
        private string debugFolder;
        private int zUBTfOgx7Z;
    }
}
