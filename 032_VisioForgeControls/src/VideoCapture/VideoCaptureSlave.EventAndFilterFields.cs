/*
 * Holds the per-instance state of VideoCaptureSlave: delegate fields for the events it raises,
 * DirectShow filter-graph interfaces and filter wrappers, enumerated device lists, frame, overlay
 * and audio buffers, and a large set of device, encoder, motion, barcode, tracking and streaming
 * settings. The declarations themselves initialize only a static logger, two empty lists and one
 * empty string. Every other reference starts null, every number zero, every flag false and every
 * struct or enum at its default until some method assigns it. Several members here, such as Bitmap
 * and DsDevice, are disposable types, which fits the class being declared IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.Serialization;
using Accord.Vision.Tracking;
using DirectShowLib;
using NLog;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.MediaFramework.OpenCL;
using VisioForge.Shared.NAudio.VisioForge;
using VisioForge.Types;
using Accord.Vision.Detection;
using VisioForge.MediaFramework.BDA;
using DirectShowLib.DirectX;
using VisioForge.MediaFramework.AForge;

namespace VisioForge.Controls.VideoCapture
{
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// A Windows Forms control reference; members that touch its handle must run on the thread
        /// that created that handle, so code reaching it from a capture or graph thread has to
        /// marshal through Invoke or BeginInvoke.
        /// </summary>
        private Control _parentWindow;
        /// <summary>
        /// This and the following EventHandler fields each hold a multicast delegate that is null
        /// while nothing is subscribed, so raising one needs a null check or ?.Invoke. Delegates
        /// are immutable, so += and -= replace the stored instance instead of changing it in place.
        /// </summary>
        private EventHandler<FilterEventArgs> _filterEvent;
        private EventHandler<ClosedCaptionsBufferEventArgs> _onClosedCaptionsBuffer;
        private EventHandler<ClosedCaptionsTextEventArgs> _onClosedCaptionsText;
        private EventHandler<ErrorsEventArgs> _onError;
        private EventHandler<EventArgs> _onFilters;
        private EventHandler<AudioFrameBufferEventArgs> _onLADebugFrame;
        /// <summary>
        /// These four debug-frame delegates differ only in their argument type, so each one is
        /// raised separately and a handler on one of them never receives the others' calls.
        /// </summary>
        private EventHandler<VideoFrameBufferIntPtrEventArgs> _onLADebugFrame2;
        private EventHandler<VideoFrameBufferEventArgs> _onLADebugFrame3;
        private EventHandler<VideoFrameBufferEventArgs> _onLADebugFrame4;
        private EventHandler<VideoFrameBufferEventArgs> _onLADebugFrame5;
        private EventHandler<AFFaceDetectionEventArgs> _onLAFaceDetection;
        /// <summary>
        /// Frame notifications come in several argument shapes (raw buffer, bitmap, buffer), each
        /// stored in its own delegate, so a subscriber must attach to the variant whose argument
        /// type it expects.
        /// </summary>
        private EventHandler<VideoFrameRAWBufferEventArgs> _onLAFrame;
        private EventHandler<VideoFrameBitmapEventArgs> _onLAFrameBitmap;
        private EventHandler<VideoFrameBufferEventArgs> _onLAFrameBuffer;
        private EventHandler<VideoFrameBitmapEventArgs> _onLAFrameBuffer_Bitmap;
        /// <summary>
        /// Four separate audio-level delegates, each with its own argument type; subscribing to one
        /// does not subscribe to the others.
        /// </summary>
        private EventHandler<VUMeterEventArgs> _onLAVUData;
        private EventHandler<AudioLevelEventArgs> _onLAVUMeter;
        private EventHandler<VUMeterFFTEventArgs> _onLAVUMeterFFT;
        private EventHandler<VUMeterMaxSampleEventArgs> _onLAVUMeterMaxSample;
        private EventHandler<MotionDetectionEventArgs> _onMotionDetection;
        private EventHandler<TVTunerTuneChannelsEventArgs> _onTVTunerTuneChannel;
        private EventHandler<EventArgs> _onTuningChanged;
        private EventHandler<EventArgs> _onVideoCaptureBufferVideo;
        private EventHandler<EventArgs> _onVideoCaptureMotionDetected;
        private EventHandler<AFMotionDetectionEventArgs> _onVideoCaptureMotionDetection;
        private EventHandler<BarcodeEventArgs> _onVideoCaptureOnBarcode;
        private EventHandler<BDAChannelEventArgs> _onVideoCaptureOnBDAChannelInfo;
        /// <summary>
        /// Both this field and the next use SeparateCaptureFileEventArgs but are distinct
        /// delegates, so a handler added to one is not called when the other is raised.
        /// </summary>
        private EventHandler<SeparateCaptureFileEventArgs> _onVideoCaptureOnNewFile;
        private EventHandler<SeparateCaptureFileEventArgs> _onVideoCaptureOnSeparateCaptureFile;

        /// <summary>
        /// Zero until assigned.
        /// </summary>
        private int _iDTVCaptureProgram;

        private string _stringsCountryISO;

        private bool _bCutAudioEnabled;

        private bool _tDscapActive;

        private int _zmDMO;

        private VFBDATuningParameters _bdaTuningParameters;

        private bool _bBazChecked;

        /// <summary>
        /// A char field starts as '\0' until set.
        /// </summary>
        private char _mvRoGear;

        /// <summary>
        /// DirectShowLib's VideoInfoHeader carries the video format, including AvgTimePerFrame in
        /// 100-nanosecond units; for example 333333 gives 10,000,000 / 333,333, about 30 frames per
        /// second.
        /// </summary>
        private VideoInfoHeader _clVideoInfoHeader;

        private bool _isAudioMultiplexerInput;

        private DSACMEncoder _audioEncoder;

        private NASilenceOutput _naSilenceOutput;

        private MFPChromaKey _chromaKey;

        /// <summary>
        /// Accord's Haar cascade detector scans an image at several scales and returns rectangles
        /// where the cascade matches.
        /// </summary>
        private HaarObjectDetector _haarObjectDetector;

        /// <summary>
        /// Accord's Camshift tracker follows a region across frames by its color histogram and
        /// adapts the window size and orientation as it goes.
        /// </summary>
        private Camshift _camshiftTracker;

        /// <summary>
        /// Both processing flags start false.
        /// </summary>
        private bool _detectionFaceProcessing;

        private bool _motionProcessing;

        private MFPMotionDetector _motionProcessorVF2;

        private DSCatFilter _defaultVideoSourceInstance;

        /// <summary>
        /// DsDevice wraps a device moniker and implements IDisposable; these arrays stay null until
        /// devices are enumerated into them.
        /// </summary>
        private DsDevice[] _audioInputDevicesBDA;

        private DsDevice[] _audioInputDevices;

        private DSAudioInput audioInput;

        private DSInfTee tee;
        private DSAudioOutput audioMixer;
        private DsDevice[] _videoInputDevicesBDA;

        /// <summary>
        /// Pin references are COM interfaces and stay null until a graph connection step stores
        /// one.
        /// </summary>
        private IPin _audioPin;
        private DSSmartTee smartTee;
        private DSAVIEncoder aviEncoder;
        private DSH264Encoder _h264Encoder;
        private DSH264Encoder _vmrwebh264Encoder;
        private DSH264CUDAEncoder _h264CUDAEncoder;
        private DSH264CUDAEncoder _h264CUDAEncoderRAW;
        private IGMFBridgeController _bridge;
        private bool _connectToBridge;
        private int _cropLeftVFInternal;
        private int _cropRightVFInternal;
        private bool _customFrameRate;
        private long _deviceBridgeMode;
        /// <summary>
        /// Null until assigned, so readers must not assume an empty string.
        /// </summary>
        private string _frameRate_data;
        private DSBaseFilter _asfWriter;
        private DSBaseFilter _asfMUXfilter;
        private DSBaseFilter _asfMUXfilterVS;
        
        private DSBaseFilter _infTee;
        private DSBaseFilter _mainROTEntry;
        private DSBaseFilter _ofilter;
        /// <summary>
        /// This field and _graphBuilder further down are separate storage despite the similar
        /// names, so a method must read the same one it or its caller assigned.
        /// </summary>
        private IFilterGraph2 graphBuilder;
        private ICaptureGraphBuilder2 graphCaptureBuilder;
        /// <summary>
        /// IMediaControl runs, pauses and stops the filter graph it was queried from.
        /// </summary>
        private IMediaControl mediaControlGraph;
        private IFilterGraph2 preview_graphBuilder;
        private ICaptureGraphBuilder2 previewgraphCaptureBuilder;
        private DSWebMEncoder _webmEncoder;
        /// <summary>
        /// DsROTEntry registers a filter graph in the Running Object Table so external graph tools
        /// can inspect it while the entry exists.
        /// </summary>
        private DsROTEntry _rottest;

        /// <summary>
        /// A third capture-builder reference alongside graphCaptureBuilder and
        /// _graphCaptureBuilder; each is independent.
        /// </summary>
        private ICaptureGraphBuilder2 GCaptureBuilder;

        private DSCustomEncoder _clCustomEncoder;

        private DSAudioEffects _audioCompressor;

        private BarcodeReaderVF _naBarcodeReader;

        private DSDVEncoder _dvEncoder;

        private int _iSVCaptureProgram;

        private DsDevice[] _videoSources;

        /// <summary>
        /// Distinct from graphBuilder above, with the same interface type.
        /// </summary>
        private IFilterGraph2 _graphBuilder;

        private ICaptureGraphBuilder2 _graphCaptureBuilder;

        private IMediaControl _mediaControlGraph;

        private IFilterGraph2 _pPreviewFG;

        /// <summary>
        /// IAMCrossbar routes a capture card's physical inputs to its outputs, for example
        /// selecting a composite or S-Video input.
        /// </summary>
        private IAMCrossbar _pSVGCrossBar;

        /// <summary>
        /// IAMCameraControl exposes camera properties such as pan, tilt, zoom, exposure and focus
        /// where the device supports them.
        /// </summary>
        private IAMCameraControl _pSVGCameraControl;

        /// <summary>
        /// IAMDroppedFrames reports how many frames a capture filter dropped and how many it
        /// delivered.
        /// </summary>
        private IAMDroppedFrames _pSVGDroppedFrames;

        /// <summary>
        /// IAMExtTransport controls an external transport device, such as a tape deck, through mode
        /// changes like play, stop and rewind.
        /// </summary>
        private IAMExtTransport _pSVGExtTransport;

        private VFGraphCallbacks _callbacks;

        private DSNetworkSource _networkSource;

        private DSNetworkSourceFFMPEG _networkSourceFFMPEG;

        private DSVLCSource _vlcSource;

        private DSScreenCapture _SVGScreenCapture;

        private DSNetworkSource _SVGNetworkSource;
        private DSFFMPEGConverter _converter;
        private DSCatFilter _cyCrossbarFilter;
        private DSLameEncoder _mp3Encoder;
        /// <summary>
        /// These three interfaces act on the same graph object in their own way: IMediaControl
        /// changes run state, IMediaEvent retrieves graph notifications, and IMediaSeeking reads or
        /// sets position and duration.
        /// </summary>
        private IMediaControl _oGMediaControl;
        private IMediaEvent _oGMediaEvent;
        /// <summary>
        /// Under the default media-time format, positions are in 100-nanosecond units, so 5 seconds
        /// is 50,000,000.
        /// </summary>
        private IMediaSeeking _oGMediaSeeking;

        private 
    DSPIPSource _pipSource;
        private DSResize vmr_plus_s_resizer;
        private DSResize plus_s_resizer;
        private DSBaseFilter _plus_renderer;
        private DSSampleGrabber plus_s_grabber;
        private DSSampleGrabber _vmr_plus_s_grabber;
        private DSSampleGrabber plus_grabber;
        private DSNullRenderer plus_s_nullrenderer;
        /// <summary>
        /// IAMVideoControl sets a video pin's mode flags, such as flipping or still-image
        /// triggering.
        /// </summary>
        private IAMVideoControl _pPSVGIAMVideoControl;
        private IPin _pSVGIffPin;
        /// <summary>
        /// One DirectShow level meter and one NAudio-based meter are kept as separate objects.
        /// </summary>
        private DSVUMeter vumeter;
        private NAVUMeter vumeter_a;
        private DSScreenCapture screenCapture;
        private DSInfTee vW;
        private DSInfTee vW2;
        private DSVideoCaptureSource _videoSourceInstance;
        /// <summary>
        /// Device arrays like this one are null until enumeration fills them and are distinct from
        /// _videoSources and the BDA arrays.
        /// </summary>
        private DsDevice[] videoInputDevices;
        private DSVideoCaptureSource previewsourceinstance;
        private DSBDASource bdasource;
        private DsDevice[] BDAInputDevices;
        private DsDevice[] bdaReceiverDevices;
        private DSFFMPEGEncoder _vrff_mp4;
        private DSSBEEncoder _sbeEncoder;
        private DSSBESource _sbeSource;
        private DSCatFilter _audiomapper;
        private DSCatFilter _videomapper;
        private DSMSMPEGEncoder msEncoder;
        private DSVideoEffectsPro videoEffectsPro;
        private DSOpenCL _openclEngine;
        private DSInfTee wT;
        /// <summary>
        /// Pin references taken from smart tees; they are separate from the filter objects that own
        /// them, so both stay set only while that filter is in a graph.
        /// </summary>
        private IPin _smartTeeAudioPin;
        private IPin _smartTeeSecondaryPin;

        private IPin _smartteeMainPin;

        private DSSmartTee smartTee2;
        private DSWMVEncoder _wmvEncoder;
        private DSWMVEncoder _wmvEncoderRAW;
        private DSVirtualCameraSink _virtualSink;
        private DSVirtualCameraSink _virtualSinkPlus;
        private DSDecklinkRenderer _decklinkRenderer;

        /// <summary>
        /// Zero until assigned.
        /// </summary>
        private int _hDevice;

        /// <summary>
        /// These name lists start null, not empty, so any enumeration of them before assignment
        /// would throw.
        /// </summary>
        private List<string> AACEncoders;

        private List<string> VideoCompressors;

        private List<string> AudioCompressors;

        private List<string> VideoInputs;

        private List<string> AudioInputs;

        /// <summary>
        /// Thread limits start at zero until configured.
        /// </summary>
        private int _maxThreadsAudioEncoder;

        private int _maxThreadsMP4Encoder;

        private int _maxThreadsWMVEncoder;

        private VFChromaColor _chromaKeyColor;

        private List<DSTVCountry> _countries;

        /// <summary>
        /// A computed property with no storage of its own: each read returns the current
        /// crossBarOutputNames list object, so reassigning that field changes what this returns and
        /// edits through either name affect the same list.
        /// </summary>
        private List<string> _crossBarOutputPins => crossBarOutputNames;

        private List<VFCrossBarConnections> _crossbarPotCons;

        private List<VFCrossBarInputPin> _crossBarPinDesc;

        private List<string> _capture_guids;

        /// <summary>
        /// Bitmap holds GDI+ resources and implements IDisposable, so replacing one without
        /// disposing it leaves the old resources alive until finalization.
        /// </summary>
        private Bitmap _bitmapGrabber;

        private int _currentLayer;

        /// <summary>
        /// A 64-bit value, zero until assigned.
        /// </summary>
        private long _timestamp;

        /// <summary>
        /// Byte buffers start null; code must allocate before writing and size them to the frame or
        /// sample data it copies.
        /// </summary>
        private byte[] _audioBuffer;

        private bool _bIsSent;

        private byte[] _aPipRenderBuffer;

        /// <summary>
        /// IntPtr fields start as IntPtr.Zero.
        /// </summary>
        private IntPtr _genericMuxPlugInPtr;

        private int _hPlugInInputPins;

        private byte[] _rPipRenderBuffer;

        private byte[] _graphicData;

        private byte[] _mPipRenderBuffer;

        private byte[] _OverlayRenderBufferBG;

        private byte[] _OverlayRenderBufferFG;

        private byte[] _PipRenderBuffer;

        private byte[] _SVGAudioOutputBuffer;

        private byte[] _SVGVideoOutputBuffer;

        /// <summary>
        /// Each background and watermark bitmap is an independent disposable object; a full,
        /// half-size and filtered variant exist side by side and start null.
        /// </summary>
        private Bitmap _vmr_BackgroundBitmap;

        private Bitmap _vmr_BackgroundBitmap2;

        private Bitmap _vmr_BackgroundBitmapFiltered;

        private Bitmap _vmr_BackgroundBitmapHalf;

        private Bitmap _vmr_BackgroundBitmapHalf2;

        private Bitmap _vmr_BackgroundBitmapHalfFiltered;

        private Bitmap _vmr_WatermarkBitmap;

        private Bitmap _vmr_WatermarkBitmapActual;

        /// <summary>
        /// Coordinates start at 0.
        /// </summary>
        private int _x1;

        private int _y1;

        /// <summary>
        /// PixelFormat defaults to its zero value, PixelFormat.Undefined, until set.
        /// </summary>
        private PixelFormat f_Format;        

        /// <summary>
        /// A raw pointer, IntPtr.Zero until assigned.
        /// </summary>
        private IntPtr g_devicePtr;

        /// <summary>
        /// D3DDISPLAYMODE and D3DPRESENT_PARAMETERS are value-type Direct3D 9 structures, so they
        /// exist with zeroed members before any code fills them.
        /// </summary>
        private D3DDISPLAYMODE g_mode;

        private D3DPRESENT_PARAMETERS g_parameters;

        private List<DSDeviceProfile> deviceProfileList;

        private List<string> _tunerList;

        private List<VFMFPVideoEffect> _mfpVideoEffects;

        private VFEventWorker _vfevents;

        /// <summary>
        /// readonly, so it can be assigned only in a field initializer or constructor and never
        /// replaced afterwards.
        /// </summary>
        private readonly VFMeritManager _meritManager;

        /// <summary>
        /// XmlSerializer skips this public field because of XmlIgnore, so it is not written to or
        /// restored from serialized XML.
        /// </summary>
        [XmlIgnore]
        public DSScreen dsMainScreen;

        private byte[] _bmpgr3;

        private List<VFOSDLayer> _lOsdLayers;

        /// <summary>
        /// Direct3D 9 COM interfaces; the device is created from the IDirect3D9 object and both
        /// stay null until then.
        /// </summary>
        private IDirect3D9 _pD3d9;

        private IDirect3DDevice9 _pDevice;

        private List<VFPIP> _pips;

        /// <summary>
        /// A Color field defaults to Color.Empty, which has zero alpha.
        /// </summary>
        private Color _profileBackgroundColor;

        /// <summary>
        /// Profile strings start null.
        /// </summary>
        private string _profileFileName;

        private int _profileI1;

        private int _profileI2;

        private List<string> _profileList;

        private List<DSScreen> _profileScreenList;

        private int _profileX;

        private int _profileY;

        private int _profileX2;

        private string _profileh264MP4Preset;

        private string _profilemp4AppleTvPreset;

        private string _profiletsPreset;

        private string _profilewebmPreset;

        /// <summary>
        /// Each output type keeps its own list; all start null.
        /// </summary>
        private List<string> _programListAVIVS;

        private List<string> _programListMKV;

        private List<string> _programListMP4;

        private List<string> _programListPS;

        private List<string> _programListTS;

        private List<string> _programListVR;

        private List<string> _programListWebM;

        private List<string> _programListWmv;

        private bool _refreshFormatEvent;

        private List<string> _residents;

        private List<string> _screens;

        /// <summary>
        /// Two independent subchannel values of the same type.
        /// </summary>
        private VFTVTunerSubChannel _subchannel;

        private VFTVTunerSubChannel _subchannel2;

        private int _vSAMuxPin;

        private int _vSCodePage;

        private List<string> _videoDisplayModeList;

        private List<string> _videoRunner;

        private bool _useVideoDisplayMode;

        private List<string> _vmCountry;

        private int _vmCountryIndex;

        private List<string> _vministrunner;

        private List<string> _vrAccess;

        private List<string> _vrAccessFormats;

        private bool _vrenabled;

        /// <summary>
        /// Index fields start at 0, which is also a valid first position, so an unset index cannot
        /// be told apart from an explicit choice of the first entry.
        /// </summary>
        private int _audioCompressorIndex;

        private int _audioInputIndex;

        private List<string> audio_compressors;

        private List<DSWMV8Profile> _wmv8Profiles;

        private List<string> audio_list;

        private List<string> audio_sources;

        private VisioForge.MediaFramework.DSWMVCustomProfile customProfile;

        private AFMotionDetector motionProcessor;

        private List<string> profilelist;

        private List<string> profileListAAVIVS;

        /// <summary>
        /// Initialized to empty lists, so they can be added to without a null check unless they are
        /// later reassigned.
        /// </summary>
        private List<DSAudioInput> tLAudioInput = new List<DSAudioInput>();

        private List<DSInfTee> tLTee = new List<DSInfTee>();

        private string vLName;

        private MFPVideoEffectsProcessor _videoEffectsProcessor;

        private bool agf1_errors;

        /// <summary>
        /// One NLog logger shared by every instance, named after this class by
        /// GetCurrentClassLogger.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private bool bLAvoidOutOfMemory;

        private int c_cmp_Hue;

        private int c_cmp_Intens;

        private string c_cmp_Mem;

        private int c_cmp_Quality;

        private string c_cmp_Temp;

        private string c_cmp_audio;

        private bool debug_mode;

        private string c_cmp_video;

        private int encQuality;

        private bool debug2;

        private int encSampleRate;

        private VFLameChannelsMode lameChannelsMode;

        private bool mU;

        private bool useLicenseKey;

        private bool useLicenseKeyRegCode;

        private bool useLicenseKeyWLC;

        private int useWizard;

        private bool useWizardWoAECheck;

        private bool vfri;

        private bool vfrn;

        private bool IsActiveX;

        private int addSharpness;

        private bool advancedNoDv2;

        private bool allowEmptyWMV;

        private bool alwaysUseCircularNExits;

        private int audioBitrate;

        /// <summary>
        /// Zero until assigned.
        /// </summary>
        private int addr_mc_port;

        private bool autoAc3;

        private int cntDevNotifEvent;

        private bool cudaAvailable;

        private string activationCode;

        private bool debug_cuda_to_file;

        private bool debug_new_all_in_one;

        private bool haveScreen;

        private bool haveWME;

        private bool doubleTee;

        private bool doubleTeePlus;

        private string cLicenseKey;

        private bool fAlwaysBDA10;

        private bool fAlwaysEVO;

        private string licenseKey;

        private string lstFriendlyName;

        private bool fAlwaysSBE2;

        private string fStringScreenCaptureWindow;

        private bool fAutoStopPreview;

        private bool fEVO_UseYUY2;

        private int useWizardRAW;

        private int inbuf;

        private bool fForceBDA10;

        private VFDVVideoFormat dvVideoFormat;

        private VFDVVideoResolution dvVideoResolution;

        private bool fForceEVO;

        private int infoChannel;

        private int infoSubChannel;

        /// <summary>
        /// A double limit, 0.0 until set.
        /// </summary>
        private double fCPULimit;

        private VFIPSource ipSource;

        private string n_m_stringIP;

        private string n_p_stringPort;

        private string pin;

        /// <summary>
        /// A double, 0.0 until set.
        /// </summary>
        private double latencyTime;

        /// <summary>
        /// '\0' until assigned.
        /// </summary>
        private char delimiterChar;

        private bool fForceSBE;

        private bool fFullHD;

        private string recorderFilename;

        /// <summary>
        /// Enum fields start at the enum's zero value.
        /// </summary>
        private VFVideoCaptureMode captureMode;

        private bool fGrabInGreyscale;

        private bool fGrabStartupScreenshot;

        private bool fSetPreviewState;

        private bool fShowScreenArea;

        private bool FwithUI;

        private int fGrabMin;

        private bool GettingBDATuners;

        private int iMotionInterval;

        private VFMotionCHLColor motionCHLSensitivyColor;

        /// <summary>
        /// Motion settings start false or zero until configured.
        /// </summary>
        private bool motionDetectionEnabled;

        private int motionSensitivity;

        private int motionSensitivityPercent;

        private int motionDetectionThreshold;

        private string strVLCPlayerPath;

        private string strVLCPlayerOptions;

        private bool newNdi;

        private bool noHardBlend;

        private bool multi_thread;

        private VFNetworkStreamingFormat networkStreamingFormat;

        private int num_audio_inputs;

        private int num_video_inputs;

        private string svsIP;

        private bool svsenabled;

        private string tS_filename;

        private bool playAfterCaptureMP4;

        private string playAfterCaptureMP4File;

        /// <summary>
        /// Decklink enum fields start at their zero values until configured.
        /// </summary>
        private DecklinkInput decklinkInput;

        private bool decklinkInputEmbeddedSync;

        private bool decklinkOutputEmbeddedSync;

        private DecklinkCaptureTimecodeSource decklinkTcSource;

        private bool decodeFullFPS;

        private bool disableMainFilter;

        private DecklinkAnalogOutput DVAnalogOutput;

        private bool DVEnableDRPSupport;

        private bool DVOutputLevel709;

        private DecklinkDualLinkMode DVOutputMode;

        private DecklinkSingleFieldOutputForSynchronousFrames DVSingleFieldOutputForSynchronousFrames;

        private DecklinkHDTVPulldownOnOutput dwHDTVPulldown;

        private DecklinkBlackToDeckInCapture DWLBlackInCaptureToDeck;

        private DecklinkVideoOutputDownConversionMode DWLDownConversionMode;

        private bool DWLEmbeddedSync;

        private bool DWLHFlip;

        private string DWLOutputModeString;

        private VFVideoCaptureOutputFormat DWLPixelFmt;

        private VFPIPMode eyeTVDefaultPIPMode;

        private bool keepratio;

        private int screenCaptureDisplayIndex;

        private double screenCaptureFrameRate;

        private bool screenCapture_IncludeMouse;

        private bool isScreenCapture;

        /// <summary>
        /// Clip-area position and size start at zero.
        /// </summary>
        private int fClipArea_X;

        private int fClipArea_Y;

        private int fWidth;

        private int fHeight;

        private VFScreenCaptureMode fScreenCaptureMode;

        /// <summary>
        /// A window handle, IntPtr.Zero until a window is chosen.
        /// </summary>
        private IntPtr fScreenCapture_Window;

        /// <summary>
        /// Run-state flags start false; captureStatus starts at its enum's zero value.
        /// </summary>
        private bool isPreviewing;

        private bool isOnPause;

        private bool isStartingPause;

        private VFVideoCaptureStatus captureStatus;

        private string tS_path;

        /// <summary>
        /// Width and height start at zero, so any division by them before assignment would throw.
        /// </summary>
        private int rawWidth;

        private int rawHeight;

        private int p_sw_cx;

        private int p_sw_cy;

        private string tvTunerName;

        private string tvTunerInputType;

        private string TVUsePort;

        private VFTVTunerVideoFormat tVVideoFormat;

        private bool tvTunerEnabled;

        private VFAVIInterleaving vAviHowToInterleave;

        private string vLGetAnalogFlags;

        private string vLGetEncType;

        private string vLGetEncTyperead;

        private bool vLav1Check;

        private string vLGetNetRanges;

        private bool hICLowDelay;

        private string vLGetOtherFlags;

        private int vLgraphheight;

        private int vLtop;

        private int vLvwidth;

        private int vLvheight;

        /// <summary>
        /// 0.0 until assigned.
        /// </summary>
        private double rendererZoom;

        private VFVideoRendererInternal vRenderer;

        private IntPtr vRhandle;

        private int vRflags;

        /// <summary>
        /// Defaults to Color.Empty.
        /// </summary>
        private System.Drawing.Color vr_backround_color;

        private string vr_code_page;

        private bool vr_enabled_load_user_conf;

        private bool vr_enabled_main_loop_events;

        private bool vr_enabled_set_up_events;

        private bool rotatInvert;

        private VFResizeMode vResizeMode;

        private int vResizeResolutionX;

        private int vResizeResolutionY;

        private VFRotateMode vRotateMode;

        private bool vSA;

        private bool vSAMux;

        private bool vSMode;

        private bool vSOutputStopInput;

        private bool vSSound;

        private string vSWMVProfilePath;

        private string vSWMVProfileRAWPath;

        private VFWMVStreamMode vSWMVStreamMode1;

        private int vbMode;

        /// <summary>
        /// Byte fields start at 0.
        /// </summary>
        private byte vmrDVBSCII;

        private string vrAccessUserCode;

        private bool vrAllowDVBS;

        private byte vrDVBSCII;

        private string vr_demo_password;

        private string vr_demo_username;

        private string vrmp4_aud_codec;

        private int vrplaynumber;

        private int vLsecSize;

        private bool vrmp4_enable;

        private string vr_h264_codec;

        /// <summary>
        /// 0.0 until assigned.
        /// </summary>
        private double wmvFrameRate;

        private int vLred;

        private byte vrdefaultAudioStream;

        private VFWMVStreamMode vr_s_stream_mode;

        private int vrappcontrol_NumAudiostreams;

        private byte vrstreamAudioStream;

        private byte vrsecondaryAudioStream;

        private bool saveSettings;

        private byte vrAudioStreamIndex;

        private bool sbemultipleGraph;

        private VFWMVTVSystem vr_vm_sel;

        private int vr_vp;

        private string vsServerURL;

        private string vsStreamName;

        private string vr_h264_profile;

        private VFWMVMode vsWMVMode;

        private string vspassword;

        private bool vsuse_passwords;

        /// <summary>
        /// These integers start at 0 until read from elsewhere.
        /// </summary>
        private int wmModelFromFile2005;

        private int wmModelFromFile2008;

        private int wmModelFromFile2012;

        private int wmModelFromFile2013;

        private int wmModelFromFile2015;

        private int wmModelFromFile3G;

        private int wmModelFromFile3GWMV;

        private int wmModelFromFileEnh;

        private int wmModelFromFileTV;

        private int wmModelFromFileTVWMV;

        private int wmModelFromFileV11;

        private bool wmModelFromFileTVON;

        private VFFFMPEGTVSystem ffmpegTVSystem;

        private VFFFMPEGOutputFormat ffmpegOutputFormat;

        private bool ffmpegUseCustom;

        private AFMotionProcessorType motionProcessorType;

        private AFMotionDetectorType motionDetectorType;

        private int motionProcessorInterval;

        private bool motionHighlightEnabled;

        private bool motionCheckEnabled;

        private Color motionHighlightColor;

        private bool motionGridEnabled;

        private int motionGridWidth;

        private int motionGridHeight;

        private int motionFrameWidth;

        private int motionFrameHeight;

        /// <summary>
        /// Vorbis settings: the quality flag chooses between the quality value and the bitrate
        /// fields, and all start at zero or false.
        /// </summary>
        private bool vorbisUseQuality;

        private float vorbisQuality;

        private VFVorbisMode vorbisMode;

        private int vorbisAverageBitrate;

        private int vorbisMinBitrate;

        private int vorbisMaxBitrate;

        /// <summary>
        /// VP8 settings start at zero and their enums at their zero values.
        /// </summary>
        private int vp8Bitrate;

        private int vp8KeyframeInterval;

        private int vp8Threads;

        private VP8QualityMode vp8Quality;

        private VP8EndUsageMode vp8EndUsage;

        private string bdaSourceDevice;

        private string bdaReceiverDevice;

        private VFBDAType bdaType;

        /// <summary>
        /// Thresholds are 64-bit and start at zero.
        /// </summary>
        private bool separateCaptureEnabled;

        private bool separateCaptureAutostart;

        private long separateCaptureTimeThreshold;

        private long separateCaptureFileSizeThreshold;

        private VFSeparateCaptureMode separateCaptureMode;

        private string separateCaptureFilenameMask;

        private string sbeOutputFilename;

        private VFSBEOutputFormat sbeOutputFormat;

        /// <summary>
        /// Barcode detection starts disabled with a null handle and no last value.
        /// </summary>
        private bool barcodeEnabled;

        private IntPtr barcodeHandle;

        private int barcodeSkipFrames;

        private int barcodeMaxCount;

        private string lastBarcode;

        private VFBarcodeType barcodeType;

        /// <summary>
        /// Encryption strings start null.
        /// </summary>
        private string strEncryptionKey;

        private VFEncryptionFormat encryptionFormat;

        private string encryptionKeyFile;

        /// <summary>
        /// Tracking and detector settings start false or zero.
        /// </summary>
        private bool objectTrackingEnabled;

        private int objectDetectorMinSize;

        private AFCamshiftMode _camshiftMode;

        private AFObjectDetectorSearchMode _objDetSearchMode;

        private float _complexity;

        private AFObjectDetectorScalingMode _objDetectorScalingMode;

        private bool _objectDetectorEnabled;

        /// <summary>
        /// Initialized to an empty string, so reading it never yields null unless it is later set
        /// to null.
        /// </summary>
        private string _serverpath = "";

        /// <summary>
        /// CUDA encoder enums start at their zero values until configured.
        /// </summary>
        private VFCUDAH264LevelIDC cuda_Level;

        private VFCUDAH264ProfileIDC cuda_Profile;

        private VFCUDAH264RateControl cuda_rateControl;

        private VFCUDAH264MBEncoding cuda_MBEncoding;

        /// <summary>
        /// Integer encoder parameters start at zero.
        /// </summary>
        private int number_of_mb;

        private bool cuda_LowLatency;

        private bool cuda_SliceMode;

        private bool cuda_disable2;

        private int cuda_sliceCount;

        private int cuda_sliceModeData;

        private VFCUDAVideoEncoder cuda_codec;

        private int cuda_SurfaceCount;

        private bool cuda_b_adapt;

        private bool cuda_imp_b_direct;

        private bool cuda_8LaneDelay;

        private VFCUDAH264FieldEncoding cuda_fieldEncoding;

        private int cuda_AudioBitrate;

        private int cuda_video_bitrate;

        private int cuda_video_gop;

        /// <summary>
        /// Both flags start false.
        /// </summary>
        private bool cudaEncoderConfigure;

        private int cuda_video_bframesCount;

        /// <summary>
        /// AAC settings for the CUDA path, separate from the h264_aac fields below.
        /// </summary>
        private VFAACVersion cuda_aac_version;

        private VFAACObject cuda_aac_object;

        private VFAACOutput cuda_aac_format;

        private int cuda_AudioPresent;

        /// <summary>
        /// Software H.264 enums start at their zero values until configured.
        /// </summary>
        private VFH264Level h264_level;

        private VFH264Profile h264_profile;

        private VFH264TargetUsage h264_preset;

        private VFH264TimeType h264_preset_tune;

        private VFH264RateControl h264_rate_control;

        private VFH264MBEncoding h264_mb_encoding;

        private int h264_prio_level;

        private int h264_vbufsize;

        private int h264_reference_frames;

        /// <summary>
        /// These flags start false.
        /// </summary>
        private bool set_vbr_minmax;

        private bool array_existing;

        private bool constrained_VBR;

        /// <summary>
        /// Bitrate bounds start at zero, so an unset minimum and maximum are equal.
        /// </summary>
        private int h264_bitrate;

        private int h264_max_bitrate;

        private int h264_min_bitrate;

        /// <summary>
        /// AAC settings for this path, independent of the cuda_aac fields.
        /// </summary>
        private VFAACVersion h264_aac_version;

        private VFAACObject h264_aac_object;

        private VFAACOutput h264_aac_format;

        private int h264_audiobr;

        /// <summary>
        /// The picture-type value and its accompanying flag are separate fields and are not updated
        /// together automatically.
        /// </summary>
        private VFH264PictureType h264_keyframes_type_;
        private bool h264_keyframes_type_ok;
    }
}
