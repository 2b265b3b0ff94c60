// Private state of VideoCaptureSlave that its pieces use under these names and no piece declared: one declaration each,
// typed from the uses (what is assigned to it, what it is passed to, what is called on it).
using System;
using System.Collections.Generic;
using System.Drawing;
using Accord.Vision.Detection;
using Accord.Vision.Tracking;
using DirectShowLib;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.BDA;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.DSP;
using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.Sources;
using VisioForge.Types.VideoEffects;
using DirectShowLib.DirectX;
using VisioForge.Shared.NAudio.VisioForge;

namespace VisioForge.Controls.VideoCapture
{
    public sealed partial class VideoCaptureSlave
    {
        private DirectShowLib.ICaptureGraphBuilder2 _activeCaptureGraphBuilder;
        private DirectShowLib.IFilterGraph2 _activeFilterGraph;
        private System.Collections.Generic.List<string> _audioDecoders;
        private System.Collections.Generic.List<string> _audioEffects;
        private System.Collections.Generic.List<string> _audioEncoders;
        private int _audioFramesCount;
        private VisioForge.MediaFramework.Classes.DSInfTee _audioInfTee;
        private DirectShowLib.IPin _audioOutputPin;
        private DSAudioOutput _audioRenderer;
        private DSSmartTee _audioSmartTee;
        private IGMFBridgeController _bridgeController { get => _graphBridge; set => _graphBridge = value; }
        private DirectShowLib.ICaptureGraphBuilder2 _captureGraphBuilder;
        private System.Timers.Timer _captureTimer;
        private int _droppedFramesCount;
        private string _email;
        private string _encryptorLicenseKey;
        private bool _faceTrackingEnabled;
        private System.Collections.Generic.List<string> _hardwareVideoEncoders;
        private bool _initialized;
        private DirectShowLib.ICaptureGraphBuilder2 _internalTempCaptureGraph;
        private DirectShowLib.IFilterGraph2 _internalTempFilterGraph;
        private DirectShowLib.IPin _ipin;
        private int _lastTimestamp;
        private string _licenseKey;
        private static NLog.Logger _logger => logger;
        private DirectShowLib.IMediaControl _mediaControl;
        private IMediaEvent _mediaEvent;
        private DirectShowLib.IMediaSeeking _mediaSeeking;
        private System.Collections.Generic.List<string> _multiplexers;
        private System.Timers.Timer _outputControl;
        private DsROTEntry _rotEntry;
        private bool _scan_pause;
        private DirectShowLib.ICaptureGraphBuilder2 _separateCaptureGraphBuilder;
        private DirectShowLib.IMediaControl _separateCaptureMediaControl { get => _separateMediaControl; set => _separateMediaControl = value; }
        private DirectShowLib.IFilterGraph2 _separateFilterGraph;
        private DirectShowLib.IMediaControl _separateMediaControl;
        private System.Timers.Timer _sourceControl;
        private bool _stopRequested;
        private int _trialMode;
        private System.Collections.Generic.List<string> _tvformats;
        private string _username;
        private System.Collections.Generic.List<string> _videoCaptureDevices { get => captureDeviceNames; set => captureDeviceNames = value; }
        private System.Collections.Generic.List<string> _videoDecoders;
        private System.Collections.Generic.List<string> _videoEffects;
        private System.Collections.Generic.List<string> _videoEncoders;
        private int _videoFramesCount;
        private VisioForge.MediaFramework.Classes.DSInfTee _videoInfTee;
        private DirectShowLib.IPin _videoOutputPin;
        private DirectShowLib.IPin _videoPreviewPin;
        private DSSmartTee _videoSmartTee;
        private bool _pipAddSampleGrabbers;
        private bool _decklinkOutputAnalogOutputSMPTE;
        private double _screenCaptureFrameRate;
        private string _wmvInternalProfileName;
        private System.IntPtr rgb32FramePointer;
        private byte _wmvCustomAudioQuality;
        private bool _motionDetectionHighlightEnabled;
        private string _wmvExternalProfileText;
        private bool _videoRendererFlipVertical;
        private string separateCaptureFilename;
        private VisioForge.MediaFramework.Classes.DSBaseFilter bridgeVirtualCameraFilter;
        private NASilenceOutput naSilenceOutput;
        private int lastFrameWidth;
        private System.Drawing.Imaging.PixelFormat lastFramePixelFormat;
        private DSAudioEffects audioEffects;
        private System.Collections.Generic.List<VisioForge.MediaFramework.Classes.DSAudioInput> audioInputs;
        private DirectShowLib.IPin audioOutputPin { get => _audioOutputPin; set => _audioOutputPin = value; }
        private VisioForge.MediaFramework.Classes.DSSampleGrabber audioSampleGrabber;
        private DirectShowLib.DsDevice[] audioInputDsDevices;
        private VisioForge.MediaFramework.Classes.DSFileWriter aviFile;
        private System.Drawing.Bitmap pip2FrameBitmap;
        private string aw4j7WCmYj;
        private VisioForge.MediaFramework.AForge.AFMotionDetector aforgeDetector;
        private byte _wmvCustomVideoSmoothness;
        private int frameIntervalMs;
        private VisioForge.Types.VFBDATuningParameters bdaConfiguration;
        private VisioForge.Types.VFBDATuningParameters bdaTuningParameters;
        private DirectShowLib.IGraphBuilder BLWEBM;
        private VisioForge.MediaFramework.Classes.DSBaseFilter bridgeSource { get => bridgeSourceFilter; set => bridgeSourceFilter = value; }
        private VisioForge.Types.VFBDATuningParameters currentBDATuning;
        private VisioForge.MediaFramework.Classes.DSSBEEncoder sbeWriter;
        private int _aforgeMotionDetectionGridWidth;
        private float _aforgeMotionDetectionMotionAmountToHighlight;
        private MFPVideoEffectsProcessor mfpEffectsProcessor;
        private int chromaKeyContrastHigh;
        private int chromaKeyContrastLow;
        private VisioForge.Types.VFWMVMode _wmvMode;
        private VisioForge.MediaFramework.Classes.DSAudioInput audioCaptureInput;
        private bool _multiScreenEnabled;
        private System.Collections.Generic.List<VFCrossBarConnections> crossBarConnections;
        private System.Collections.Generic.List<VFCrossBarInputPin> crossBarInputPins;
        private System.Collections.Generic.List<VFCrossBarOutputPin> crossBarOutputPins;
        private bool tvTuneChannelsStopRequested;
        private DirectShowLib.ICaptureGraphBuilder2 cur_graphBuilder;
        private DSCustomEncoder customEncoder;
        private DSVirtualCameraSink virtualCameraOutputSink;
        private bool faceTrackingActive;
        private VisioForge.Types.VFNetworkStreamingFormat _networkStreamingFormat;
        private int defaultParameterA;
        private int defaultParameterB;
        private int defaultPercentValue;
        private System.Collections.Generic.List<VisioForge.MediaFramework.Classes.DSDeviceProfile> deviceProfiles;
        private VisioForge.MediaFramework.Classes.DSCatFilter directCaptureAudioEncoder;
        private System.Drawing.Bitmap pip4FrameBitmap;
        private VisioForge.MediaFramework.BDA.DSBDASource dsBDASource;
        private VisioForge.MediaFramework.Classes.DSBaseFilter dsVideoEffectsDecoder;
        private string _outputFilename;
        private int _wmvCustomVideoPeakBitRate;
        private System.EventHandler<VisioForge.Types.ClosedCaptionsTextEventArgs> onClosedCaptionsTextHandlers;
        private bool _aforgeMotionDetectionHighlightMotionGrid;
        private DSFFMPEGEncoder _ffmpegDllWriter;
        private byte[] mainFrameBuffer;
        private string _wmvCustomProfileLanguage;
        private bool _decklinkOutputAnalogOutputIREUSA;
        private int EndFreq;
        private DSDVEncoder dvWriter;
        private int _motionDetectionFrameInterval;
        private VisioForge.Types.DecklinkBlackToDeckInCapture _decklinkOutputBlackToDeckInCapture;
        private DirectShowLib.DsDevice[] videoInputDsDevices;
        private byte[] pip2FrameBuffer;
        private VFEventWorker eventWorker;
        private int _aforgeMotionDetectionDifferenceThreshold;
        private int _ffmpegVideoMaxBitrate;
        private int _screenCaptureRight;
        private System.IntPtr _screenCaptureWindowHandle;
        private VisioForge.Types.VFWMVStreamMode _wmvCustomVideoMode;
        private VisioForge.MediaFramework.Classes.DSFileWriter ffmpegExe;
        private int _wmvCustomVideoBitrate;
        private DirectShowLib.IFilterGraph2 filterGraph;
        private System.Collections.Generic.List<string> crossBarOutputNames;
        private DSPIPSource FPIPRenderer;
        private bool _wmvCustomVideoSizeSameAsInput;
        private bool _networkStreamingEnabled;
        private int _screenCaptureBottom;
        private bool _networkStreamingAudioEnabled;
        private bool _videoRendererFlipHorizontal;
        private VisioForge.MediaFramework.Classes.DSVideoCaptureSource _videoInputDevice;
        private int _aforgeMotionDetectionMinObjectsWidth;
        private VisioForge.Types.DecklinkCaptureTimecodeSource _decklinkInputCaptureTimecodeSource;
        private VisioForge.MediaFramework.Classes.DSSampleGrabber audioGrabber { get => audioSampleGrabber; set => audioSampleGrabber = value; }
        private System.Drawing.Bitmap previewFrameBitmap;
        private IDirect3D9 osdDirect3D;
        private byte[] rgb32FrameBuffer;
        private int _ffmpegVideoMinBitrate;
        private int _networkStreamingNetworkPort;
        private IGMFBridgeController graphBridge { get => _graphBridge; set => _graphBridge = value; }
        private VFGraphCallbacks graphCallbacks;
        private VisioForge.MediaFramework.IGMFBridgeController _graphBridge;
        private int _ffmpegAudioChannels;
        private System.Collections.Generic.List<string> tvTunerModeNames;
        private VisioForge.MediaFramework.Classes.DSBaseFilter bridgeSinkFilter;
        private bool _virtualCameraOutputEnabled;
        private DirectShowLib.IFilterGraph2 separateCaptureGraph { get => _separateFilterGraph; set => _separateFilterGraph = value; }
        private System.EventHandler<VUMeterFFTEventArgs> onAudioVUMeterProFFTCalculatedHandlers;
        private int _motionDetectionMatrixHeight;
        private int _ffmpegVideoWidth;
        private System.Drawing.Bitmap pip6FrameBitmap;
        private DSScreenCapture screenCaptureFilter;
        private string _wmvCustomProfileDescription;
        private bool separateCapturePaused;
        private int _aforgeMotionDetectionMinObjectsHeight;
        private System.Collections.Generic.List<VisioForge.MediaFramework.Classes.DSInfTee> infTees;
        private bool _motionDetectionDropFramesEnabled;
        private int _wmvCustomVideoHeight;
        private System.Collections.Generic.List<string> tvTunerNames;
        private int _ffmpegAspectRatioH;
        private System.EventHandler<VisioForge.Types.VideoFrameBufferEventArgs> onVideoFrameBufferWPFHandlers;
        private int _screenCaptureDisplayIndex;
        private D3DDISPLAYMODE osdDisplayMode;
        private bool mainSampleInProgress;
        private IAMDroppedFrames droppedFramesIntf;
        private System.EventHandler<MotionDetectionEventArgs> FireMotionEvent => this.OnMotion;
        private int outputVideoHeight;
        private VisioForge.Types.DecklinkInput _decklinkInput;
        private int lastFrameHeight;
        private DSNetworkSourceFFMPEG ipCameraFFMPEGSource;
        private byte _wmvCustomVideoKeyFrameInterval;
        private int firstSampleTimeMs;
        private System.Drawing.Bitmap pip7FrameBitmap;
        private int _motionDetectionMatrixWidth;
        private System.EventHandler<VisioForge.Types.VideoFrameBufferEventArgs> onStillVideoFrameBufferHandlers;
        private VisioForge.MediaFramework.Classes.DSBaseFilter bridgeVirtualCameraAudioSource;
        private System.EventHandler<System.EventArgs> onDeviceLostHandlers;
        private DirectShowLib.IFilterGraph2 Load_Filter { get => _internalTempFilterGraph; set => _internalTempFilterGraph = value; }
        private System.Resources.ResourceManager LocRM;
        private System.EventHandler<AFFaceDetectionEventArgs> onFaceDetectedHandlers;
        private byte[] pip3FrameBuffer;
        private bool tvTunerSignalPresent;
        private VisioForge.MediaFramework.Classes.DSFileWriter m4aFile;
        private int separateCaptureElapsedMs;
        private System.EventHandler<VisioForge.Types.ClosedCaptionsBufferEventArgs> onClosedCaptionsBufferHandlers;
        private bool _decklinkOutputEnabled;
        private DirectShowLib.IMediaControl m_mediaControl { get => _separateMediaControl; set => _separateMediaControl = value; }
        private int m_set_SP_Height;
        private int m_set_SP_Width;
        private DirectShowLib.IMediaControl mc;
        private DirectShowLib.IAMCameraControl cameraControlInterface;
        private int _screenCaptureTop;
        private VisioForge.MediaFramework.Classes.DSFileWriter mediaOutput;
        private VisioForge.Types.VFFFMPEGOutputFormat _ffmpegOutputFormat;
        private System.Collections.Generic.List<VFMFPVideoEffect> mfpVideoEffects;
        private DecklinkHDTVPulldownOnOutput _decklinkOutputHDTVPulldownOnOutput;
        private VisioForge.Types.VFIPSource mIP_Camera_Type;
        private String mIP_Camera_URL;
        private bool _audioSampleGrabberEnabled;
        private VisioForge.MediaFramework.Classes.DSFileWriter mkvFile;
        private string _wmvCustomVideoCodec;
        private bool MotionDetection_Compare_Blue;
        private bool MotionDetection_Compare_Green;
        private VisioForge.Controls.VideoCapture.VideoCaptureSlave motionDetector;
        private VisioForge.MediaFramework.Classes.DSFileWriter mp4CudaFile;
        private DSH264Encoder mp4Encoder;
        private VisioForge.MediaFramework.Classes.DSFileWriter mp4HwFile;
        private VisioForge.Types.VFScreenCaptureMode _screenCaptureMode;
        private System.Drawing.Bitmap pip5FrameBitmap;
        private int _wmvCustomVideoWidth;
        private byte[] pip5FrameBuffer;
        private bool must_pause;
        private bool _videoStillFramesGrabberEnabled;
        private int mVideoInHeight;
        private int mVideoInWidth;
        private System.EventHandler<VisioForge.Types.ErrorsEventArgs> onErrorHandlers;
        private System.Collections.Generic.List<string> videoCodecNames;
        private System.Collections.Generic.List<string> nameList10;
        private System.Collections.Generic.List<string> nameList11;
        private System.Collections.Generic.List<string> nameList12;
        private System.Collections.Generic.List<string> nameList13;
        private System.Collections.Generic.List<string> nameList14;
        private System.Collections.Generic.List<string> nameList15;
        private System.Collections.Generic.List<string> nameList16;
        private System.Collections.Generic.List<string> nameList17;
        private System.Collections.Generic.List<string> nameList18;
        private System.Collections.Generic.List<string> nameList19;
        private System.Collections.Generic.List<string> nameList1;
        private System.Collections.Generic.List<string> nameList20;
        private System.Collections.Generic.List<string> nameList21;
        private System.Collections.Generic.List<string> nameList22;
        private System.Collections.Generic.List<string> nameList23;
        private System.Collections.Generic.List<string> nameList24;
        private System.Collections.Generic.List<string> nameList25;
        private System.Collections.Generic.List<string> nameList26;
        private System.Collections.Generic.List<string> nameList27;
        private System.Collections.Generic.List<string> nameList28;
        private System.Collections.Generic.List<string> nameList29;
        private System.Collections.Generic.List<string> nameList2;
        private System.Collections.Generic.List<string> nameList3;
        private System.Collections.Generic.List<string> nameList4;
        private System.Collections.Generic.List<string> nameList5;
        private System.Collections.Generic.List<string> nameList6;
        private System.Collections.Generic.List<string> nameList7;
        private System.Collections.Generic.List<string> nameList8;
        private System.Collections.Generic.List<string> nameList9;
        private NAVUMeter naVUMeter;
        private System.EventHandler<VisioForge.Types.VUMeterEventArgs> onAudioVUMeterHandlers;
        private System.EventHandler<VisioForge.Types.AudioFrameBufferEventArgs> onAudioFrameBufferHandlers;
        private DSH264CUDAEncoder networkStreamingCUDAEncoder;
        private DSH264Encoder networkStreamingEncoder;
        private int _ffmpegVideoHeight;
        private double _wmvCustomVideoFrameRate;
        private bool faceDetectionPending;
        private bool _decklinkInputIREUSA;
        private VisioForge.MediaFramework.Classes.DSBaseFilter bridgeVirtualCameraVideoSource;
        private byte[] pip4FrameBuffer;
        private VisioForge.MediaFramework.Classes.DSBaseFilter bridgeSourceFilter;
        private DSOpenCL openCL;
        private DirectShowLib.DsDevice[] audioRendererDsDevices;
        private System.Collections.Generic.List<VFOSDLayer> osdLayers;
        private DSWMVEncoder wmvNetworkWriter;
        private int _aforgeMotionDetectionGridHeight;
        private VFTVTunerSubChannel tvTunerAudioSubChannel;
        private System.IntPtr pData;
        private int pDataSize;
        private VFTVTunerSubChannel tvTunerVideoSubChannel;
        private System.EventHandler<VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs> pip_OnBufferCB0;
        private System.EventHandler<VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs> pip_OnBufferCB1;
        private System.EventHandler<VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs> pip_OnBufferCB2;
        private System.EventHandler<VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs> pip_OnBufferCB3;
        private System.EventHandler<VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs> pip_OnBufferCB4;
        private System.EventHandler<VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs> pip_OnBufferCB5;
        private System.EventHandler<VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs> pip_OnBufferCB6;
        private System.EventHandler<VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs> pip_OnBufferCB7;
        private System.Collections.Generic.List<VisioForge.Controls.VideoCapture.VFPIP> pipSources;
        private string _mpegAudioDecoder;
        private VisioForge.Types.VFMotionCHLColor _motionDetectionHighlightColor;
        private VisioForge.MediaFramework.Classes.DSBaseFilter bridgeVirtualCameraAudioFilter;
        private bool _aforgeMotionDetectionSuppressNoise;
        private byte[] pip7FrameBuffer;
        private string _networkStreamingURL;
        private VisioForge.Types.VFFFMPEGTVSystem _ffmpegTVSystem;
        private System.Drawing.Bitmap pip1FrameBitmap;
        private bool _decklinkInputSMPTE;
        private int _screenCaptureLeft;
        private DSVirtualCameraSink networkStreamingSink;
        private string _networkStreamingWMVProfileFileName;
        private string _wmvExternalProfileFileName;
        private BarcodeReaderVF barcodeReaderVF;
        private DirectShowLib.IFilterGraph2 mainFilterGraph { get => filterGraph; set => filterGraph = value; }
        private DSH264CUDAEncoder h264CUDAWriter;
        private System.EventHandler<VisioForge.Types.VideoFrameBufferEventArgs> onVideoFrameBufferHandlers;
        private DirectShowLib.DsDevice[] videoCodecDsDevices;
        private byte[] pip1FrameBuffer;
        private VisioForge.Types.DecklinkDualLinkMode _decklinkOutputDualLinkOutputMode;
        private DSVideoEffectsPro videoEffectsProFilter;
        private int _ffmpegAspectRatioW;
        private System.EventHandler<VisioForge.Types.VideoFrameBufferEventArgs> onVideoFrameBuffer32Handlers;
        private VisioForge.MediaFramework.Classes.DSSampleGrabber sampleGrabber;
        private string SCFilename;
        private System.Collections.Generic.List<DSScreen> screens;
        private int _networkStreamingWMVMaximumClients;
        private VisioForge.MediaFramework.Classes.DSResize sdxresize;
        private DirectShowLib.DsDevice[] audioCodecDsDevices;
        private VisioForge.MediaFramework.Classes.DSBaseFilter videoEffectsDecoder;
        private bool _motionDetectionCompareGreyscale;
        private bool start2;
        private int StartFreq;
        private int startrec;
        private int stateValue1;
        private int stateValue2;
        private int stateValue3;
        private VisioForge.MediaFramework.Classes.DSNullRenderer stillNullRenderer;
        private DirectShowLib.IPin stillPin;
        private VisioForge.MediaFramework.Classes.DSSampleGrabber stillSampleGrabber;
        private string _mpegVideoDecoder;
        private VideoInfoHeader bridgeVideoInfoHeader;
        private VisioForge.Types.VFWMVTVSystem _wmvCustomVideoTVSystem;
        private byte[] pip6FrameBuffer;
        private bool _aforgeMotionDetectionKeepObjectsEdges;
        private System.Timers.Timer bdaTuningTimer;
        private bool _decklinkOutputDVEncoding;
        private IDirect3DDevice9 osdDirect3DDevice;
        private System.Collections.Generic.List<VisioForge.MediaFramework.Classes.DSTVCountry> tvCountries { get => _tvCountries; set => _tvCountries = value; }
        private bool _wmvCustomAudioStreamPresent;
        private VisioForge.MediaFramework.Classes.DSWMVEncoder wmvFileWriter;
        private VisioForge.MediaFramework.Classes.DSVideoCaptureSource tempVideoCaptureSource;
        private int outputVideoWidth;
        private byte _wmvCustomVideoQuality;
        private DecklinkSingleFieldOutputForSynchronousFrames _decklinkOutputSingleFieldOutputForSynchronousFrames;
        private System.Drawing.Bitmap pip3FrameBitmap;
        private VisioForge.Types.AFMotionProcessorType _aforgeMotionDetectionProcessorType;
        private DSAVIEncoder aviMkvEncoder;
        private bool separateCaptureRunning;
        private DirectShowLib.IAMCrossbar crossbarInterface;
        private byte _wmvCustomVideoPeakBufferSizeSeconds;
        private string _wmvCustomProfileName;
        private System.EventHandler<VideoFrameBitmapEventArgs> onVideoFrameBitmapHandlers;
        private bool _networkStreamingWMVUseMainWMVSettings;
        private DSNetworkSource ipCameraNetworkSource;
        private bool _videoRendererStretch;
        private int _ffmpegAudioBitrate;
        private DecklinkVideoOutputDownConversionMode _decklinkOutputVideoOutputDownConversionMode;
        private DSCustomEncoder customOutputEncoder;
        private System.EventHandler<VisioForge.MediaFramework.Classes.FilterEventArgs> onFilterCreatedHandlers;
        private VisioForge.MediaFramework.Classes.DSVideoCaptureSource videoCaptureSource;
        private IAMVideoControl videoControl;
        private MFPVideoEffectsProcessor videoEffectsProcessor;
        private bool videooutput;
        private int videoRotateHeight;
        private int videoRotateWidth;
        private DirectShowLib.DsDevice[] allFilters;
        private VisioForge.Types.AFMotionDetectorType _aforgeMotionDetectionDetectorType;
        private HaarObjectDetector haarFaceDetector;
        private Camshift camshiftFaceTracker;
        private int _wmvCustomVideoBufferSize;
        private VisioForge.MediaFramework.Classes.DSVUMeter vuMeter;
        private int rgb32FrameSize;
        private char virtualCameraInstance;
        private VisioForge.Types.VFVideoCaptureOutputFormat _outputFormat;
        private VisioForge.Types.VFVorbisMode _webMAudioMode;
        private VisioForge.MediaFramework.Classes.DSInfTee multiscreenTee;
        private VisioForge.MediaFramework.Classes.DSResize videoResizeFilter;
        private VisioForge.MediaFramework.Classes.DSFileWriter webmFile;
        private System.Windows.Forms.Control WindowlessCtrl;
        private System.Collections.Generic.List<string> deinterlaceModeNames;
        private VisioForge.MediaFramework.Classes.DSFileWriter wmaFile;
        private System.Collections.Generic.List<VisioForge.MediaFramework.Classes.DSWMV8Profile> wmv8Profiles;
        private VisioForge.MediaFramework.Classes.DSFileWriter wmv;
        private VisioForge.MediaFramework.DSWMVCustomProfile wmvCustomProfile;
        private System.EventHandler<VideoFrameBufferIntPtrEventArgs> onVideoFrameBufferOriginalHandlers;
        private System.EventHandler<AudioLevelEventArgs> onAudioVUMeterProVolumeHandlers;
        private bool _aforgeMotionDetectionEnabled;
        private string _wmvV8ProfileName;
        private int _motionDetectionDropFramesThreshold;
        private DecklinkAnalogOutput _decklinkOutputAnalogOutput;
        private System.EventHandler<VideoFrameRAWBufferEventArgs> onVideoFrameBufferRAWHandlers;
        private System.Drawing.Color _aforgeMotionDetectionHighlightColor;
        private byte[] previewFrameBuffer;
        private System.Drawing.Bitmap mainFrameBitmap;
        private bool _screenCaptureGrabMouseCursor;
        private string _wmvCustomAudioLanguageID;
        private bool _wmvCustomVideoStreamPresent;
        private DSMSMPEGEncoder msMPEG2Writer;
        private System.EventHandler<VideoFrameBitmapEventArgs> onStillVideoFrameBitmapHandlers;
        private DSFFMPEGConverter ffmpegDirectCaptureConverter;
        private int _ffmpegAudioSampleRate;
        private bool _ffmpegInterlace;
        private bool _motionDetectionCompareRed;
        private bool useGMFBridge;
        private bool _aforgeMotionDetectionHighlightMotionRegions;
        private bool _motionDetectionEnabled;
        private int _ffmpegVideoBitrate;
        private DirectShowLib.DsDevice[] tvTunerDsDevices;
        private VisioForge.Types.VFPIPMode _pipMode;
        private bool _decklinkOutputVideoOutputDownConversionModeAnalogUsed;
        private bool _wmvCustomVideoBufferUseDefault;
        private DSDecklinkRenderer decklinkOutputRenderer;
        private int _motionDetectionHighlightThreshold;
        private System.Windows.Forms.Control videoRendererWindow;
        private bool _screenCaptureFullScreen;
        private int _ffmpegVideoBufferSize;

        // The uses don't show these types yet: each is to be typed from the piece that uses it.
        private System.Collections.Generic.List<string> _additionalAudioSources { get => additionalAudioSourceNames; set => additionalAudioSourceNames = value; }
        private System.Collections.Generic.List<DSScreen> _additionalScreens { get => screens; set => screens = value; }
        private DirectShowLib.DsDevice[] _allFilters { get => allFilters; set => allFilters = value; }
        private int _audioBalance;
        private VisioForge.MediaFramework.Classes.DSACMEncoder _audioOnlyEncoder { get => audioOnlyEncoder; set => audioOnlyEncoder = value; }
        private System.Windows.Forms.Timer _audioOnlyTimer;
        private int _audioVolume;
        private System.Collections.Generic.List<VFCrossBarConnections> _crossBarConnections { get => crossBarConnections; set => crossBarConnections = value; }
        private System.Collections.Generic.List<VFCrossBarInputPin> _crossBarInputPins { get => crossBarInputPins; set => crossBarInputPins = value; }
        private System.Collections.Generic.List<VFCrossBarOutputPin> _crossBarOutputs { get => crossBarOutputPins; set => crossBarOutputPins = value; }
        private DSFFMPEGConverter _directCaptureFilter { get => ffmpegDirectCaptureConverter; set => ffmpegDirectCaptureConverter = value; }
        private VisioForge.MediaFramework.Classes.DSRTSPSourceLive555 _directCaptureOutput;
        private IAMDroppedFrames _droppedFramesIntf;
        private System.Collections.Generic.List<VFMFPVideoEffect> _effects { get => mfpVideoEffects; set => mfpVideoEffects = value; }
        private NLog.Logger _errorHandler { get => logger; }
        private VFEventWorker _eventWindow;
        private DSAudioEffects _filterManager { get => audioEffects; set => audioEffects = value; }
        private System.Collections.Generic.List<VFMFPVideoEffect> _inplaceVideoEffects { get => mfpVideoEffects; set => mfpVideoEffects = value; }
        private DSOpenCL _openClProcessor { get => openCL; set => openCL = value; }
        private int _pipOutputAspectX;
        private int _pipOutputAspectY;
        private VisioForge.MediaFramework.Classes.DSBaseFilter _previousFilter;
        private DSVideoEffectsPro _processingFilter { get => videoEffectsProFilter; set => videoEffectsProFilter = value; }
        private DSScreenCapture _screenCaptureSource { get => screenCaptureFilter; set => screenCaptureFilter = value; }
        private VisioForge.MediaFramework.Classes.DSBaseFilter _separateCaptureMuxer { get => bridgeSourceFilter; set => bridgeSourceFilter = value; }
        private System.Collections.Generic.List<VisioForge.Controls.VideoCapture.VFPIP> _sourcesPIP { get => pipSources; set => pipSources = value; }
        private VisioForge.MediaFramework.Classes.DSVideoCaptureSource _videoCaptureDeviceFilter { get => _videoInputDevice; set => _videoInputDevice = value; }
        private VisioForge.MediaFramework.Classes.DSVideoCaptureSource _videoCaptureSource { get => _videoInputDevice; set => _videoInputDevice = value; }
        private object _videoEffectsForm;
        private System.Windows.Forms.Control _videoRendererWindow { get => videoRendererWindow; set => videoRendererWindow = value; }
        private System.Collections.Generic.List<VisioForge.MediaFramework.Classes.DSVideoCaptureSource> allCS;
        private System.Collections.Generic.List<string> captureDeviceNames;
        private System.Collections.Generic.List<string> tvFormatList;
        private VisioForge.MediaFramework.Classes.DSBaseFilter audio_capture { get => bridgeSinkFilter; set => bridgeSinkFilter = value; }
        private object AudioBufferSample;
        private VisioForge.MediaFramework.Classes.DSCatFilter audioCatFilter;
        private VisioForge.MediaFramework.Classes.DSBaseFilter audioCompressor;
        private VisioForge.MediaFramework.Classes.DSBaseFilter audioEqualizer;
        private object AudioGrabber;
        private object audioLevelMeter;
        private VisioForge.MediaFramework.Classes.DSBaseFilter audioMixSource;
        private object audioProcessor;
        private VisioForge.MediaFramework.Classes.DSBaseFilter audioRendererFilter;
        private object audioRendererInterface;
        private object audioSource;
        private object audioSplitter;
        private BarcodeReaderVF barcodeReader { get => barcodeReaderVF; set => barcodeReaderVF = value; }
        private object BLAudio;
        private object BLAVIR;
        private object BLAVIRT;
        private object BLCapture;
        private object BLCaptureAudio;
        private object BLMP4;
        private object BLMP4x;
        private object BLPreview;
        private object BLPreviewAudio;
        private object BLVideoEffectPreview;
        private VisioForge.MediaFramework.Classes.DSWMVEncoder BLWMV;
        private DSAudioOutput audioOutputRenderer { get => _audioRenderer; set => _audioRenderer = value; }
        private DirectShowLib.ICaptureGraphBuilder2 captureGraphBuilder { get => _captureGraphBuilder; set => _captureGraphBuilder = value; }
        private object captureSettings;
        private VisioForge.Types.VFChromaColor chromaKeyColor;
        private System.Collections.Generic.List<VisioForge.MediaFramework.Classes.DSAudioInput> additionalAudioInputList;
        private VisioForge.MediaFramework.Classes.DSBaseFilter ColorSource;
        private int tvTunerChannelMax;
        private VisioForge.MediaFramework.Classes.DSRTSPSourceLive555 directCapture;
        private VisioForge.MediaFramework.Classes.DSVideoCaptureSource directCaptureSource { get => _videoInputDevice; set => _videoInputDevice = value; }
        private System.Collections.Generic.List<string> additionalAudioSourceFormatList;
        private DSWebMEncoder webMWriter;
        private object error_grabber_not_connected;
        private object error_renderer;
        private System.Collections.Generic.List<string> filterDeviceNames;
        private object EventWindow_OnDSEventCode;
        private System.IDisposable ffmpegDll;
        private DSFFMPEGEncoder ffmpegDllWriter { get => _ffmpegDllWriter; set => _ffmpegDllWriter = value; }
        private System.Collections.Generic.List<VFCrossBarConnections> crossBarConnectionList { get => crossBarConnections; set => crossBarConnections = value; }
        private System.EventHandler<VisioForge.Types.ErrorsEventArgs> FireAsyncErrorsEvent { get => onErrorHandlers; }
        private System.EventHandler<TVTunerTuneChannelsEventArgs> FireTVTunerScanEvent { get => OnTVTunerTuneChannels; }
        private D3DPRESENT_PARAMETERS osdPresentParameters;
        private NAVUMeter naAudioVUMeter { get => naVUMeter; set => naVUMeter = value; }
        private DirectShowLib.ICaptureGraphBuilder2 captureBuilder { get => _captureGraphBuilder; set => _captureGraphBuilder = value; }
        private VisioForge.MediaFramework.BDA.DSBDASource bdaTuningSource;
        private DSOpenCL dsOpenCL { get => openCL; set => openCL = value; }
        private DSOpenCL gpu { get => openCL; set => openCL = value; }
        private VisioForge.MediaFramework.Classes.DSVUMeter vuMeterFilter { get => vuMeter; set => vuMeter = value; }
        private object graphHelper;
        private System.Collections.Generic.List<string> additionalAudioSourceNames;
        private int mainScreenZOrder;
        private object ICompressor;
        private VisioForge.MediaFramework.Classes.DSVLCSource ipCameraVLCSource;
        private VisioForge.MediaFramework.Classes.DSBaseFilter IVideoPositionOverlay;
        private VisioForge.MediaFramework.Classes.DSBaseFilter IVideoPositionTimer;
        private VisioForge.MediaFramework.Classes.DSBaseFilter IVisualRenderer;
        private System.Collections.Generic.List<VFCrossBarOutputPin> crossBarOutputPinList { get => crossBarOutputPins; set => crossBarOutputPins = value; }
        private IAMExtTransport extTransportInterface;
        private System.Collections.Generic.List<VisioForge.MediaFramework.Classes.DSInfTee> wmNetworkAudioTees;
        private string wmvProfile;
        private IMediaControl mediaControl;
        private IMediaEvent mediaEvent;
        private System.Collections.Generic.List<string> wmInternalProfileNames;
        private VisioForge.MediaFramework.Classes.DSMP4Encoder MP4Muxer;
        private VisioForge.MediaFramework.Classes.DSBaseFilter mp4Output;
        private VisioForge.MediaFramework.Classes.DSBaseFilter mp4VideoMuxer;
        private VisioForge.MediaFramework.Classes.DSMSMPEGEncoder mpeg2Encoder;
        private object MPEG2EncoderSource;
        private int tvTunerVideoFrequency;
        private VisioForge.Shared.NAudio.VisioForge.NAVUMeterSettings naVUMeterSettings;
        private ICaptureGraphBuilder2 networkStreamingCaptureGraphBuilder;
        private IFilterGraph2 networkStreamingFilterGraph;
        private DSACMEncoder audioOnlyEncoder;
        private VisioForge.MediaFramework.Classes.DSInfTee dsAudioInfTee { get => _audioInfTee; set => _audioInfTee = value; }
        private System.Collections.Generic.List<DSScreen> screenList { get => screens; set => screens = value; }
        private object outputEncoder;
        private VisioForge.MediaFramework.Classes.DSBaseFilter outputMuxer;
        private object outputSettings;
        private VisioForge.MediaFramework.Classes.DSNetworkSourceFFMPEG outputWriter { get => ipCameraFFMPEGSource; set => ipCameraFFMPEGSource = value; }
        private object owner;
        private VisioForge.MediaFramework.Classes.DSBaseFilter pauseasmux;
        private VisioForge.MediaFramework.Classes.DSSampleGrabber pausegrabber;
        private VisioForge.MediaFramework.Classes.DSBaseFilter pausemux;
        private VisioForge.MediaFramework.Classes.DSBaseFilter pausevideomixer;
        private System.Collections.Generic.List<string> videoFilterNames;
        private object positionGrabber;
        private System.Collections.Generic.List<VFMFPVideoEffect> videoEffectList { get => mfpVideoEffects; set => mfpVideoEffects = value; }
        private object ProcessingFilter_OnBufferEvent24;
        private object ProcessingFilter_OnBufferEvent32;
        private int mainScreenLeft;
        private int tvTunerCurrentChannel;
        private DSAudioEffects captureAudioEffects { get => audioEffects; set => audioEffects = value; }
        private object screenSource;
        private VisioForge.MediaFramework.Classes.DSVideoCaptureSource secondaryCaptureDevice;
        private VisioForge.MediaFramework.Classes.DSBaseFilter secondaryOutput;
        private DSSmartTee dsAudioSmartTee { get => _audioSmartTee; set => _audioSmartTee = value; }
        private int tvTunerChannelMin;
        private System.Collections.Generic.List<VisioForge.MediaFramework.Classes.DSWMV8Profile> wmv8ProfileList { get => wmv8Profiles; set => wmv8Profiles = value; }
        private VisioForge.MediaFramework.Classes.DSASIOInput SourceASIO;
        private VisioForge.MediaFramework.Classes.DSBaseFilter SpliterFilter;
        private VisioForge.MediaFramework.Classes.DSBaseFilter streamOutput;
        private DSSBESource sbePlayerSource;
        private object TS_MPEG2;
        private System.IntPtr tvMatrix;
        private System.Collections.Generic.List<string> audioCodecNames;
        private System.Collections.Generic.List<string> audioOutputNames;
        private System.Collections.Generic.List<VisioForge.Controls.VideoCapture.VFPIP> pipSourceList { get => pipSources; set => pipSources = value; }
        private VisioForge.MediaFramework.Classes.DSBaseFilter VCSecondaryMP4Muxer;
        private VisioForge.MediaFramework.Classes.DSBaseFilter VCSecondaryVideoMuxer;
        private VisioForge.MediaFramework.Classes.DSLameEncoder lameAudioEncoder;
        private VisioForge.MediaFramework.Classes.DSVideoCaptureSource vidCapDevice2;
        private VisioForge.MediaFramework.Classes.DSVideoCaptureSource vidCapDevice;
        private object videoAnalyzer;
        private object VideoCaptureSource2;
        private object VideoCaptureSource;
        private VisioForge.MediaFramework.Classes.DSCatFilter videoCatFilter;
        private VisioForge.MediaFramework.Classes.DSBaseFilter VideoCrossbarFilter;
        private object videoEffectsFilter;
        private object VideoGrabber;
        private VisioForge.MediaFramework.Classes.DSVideoCaptureSource videoInputDevice { get => _videoInputDevice; set => _videoInputDevice = value; }
        private VisioForge.MediaFramework.Classes.DSBaseFilter VideoMixerCapture;
        private VisioForge.MediaFramework.Classes.DSBaseFilter VideoMixerPreview;
        private object VideoMultiRendererFilter;
        private DirectShowLib.IPin videoOutputPin { get => _videoOutputPin; set => _videoOutputPin = value; }
        private object videoPlugins;
        private VisioForge.MediaFramework.Classes.DSBaseFilter VideoRenderer;
        private object videoRendererInterface;
        private object videoSampleBuffer;
        private object videoSplitter;
        private object videoWindow;
        private System.Collections.Generic.List<string> wmInternalProfileData;
        private MFPChromaKey chromaKeyFilter;
        private VisioForge.MediaFramework.Classes.DSWebMEncoder webmMuxer;
        private System.Collections.Generic.List<VFCrossBarInputPin> crossBarInputPinList { get => crossBarInputPins; set => crossBarInputPins = value; }
        private System.Collections.Generic.List<VisioForge.MediaFramework.Classes.DSTVCountry> _tvCountries;
        private int mainScreenTop;
        private System.Collections.Generic.List<VFOSDLayer> osdLayerList { get => osdLayers; set => osdLayers = value; }
        private MFPMotionDetector previewMotionDetector;
        private System.Collections.Generic.List<string> audioInputNames;
        private VisioForge.MediaFramework.Classes.VFEventWorker vfEventWorker { get => eventWorker; set => eventWorker = value; }
    }
}
