using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.Serialization;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.AForge;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DXVideoEffects;
using VisioForge.MediaFramework.MediaInfo;
using VisioForge.Shared;
using Accord.Vision.Detection;
using Accord.Vision.Tracking;
using DirectShowLib;
using DirectShowLib.Dvd;
using VisioForge.Shared.Interfaces;
using VisioForge.Shared.MFP;
using Serilog;
using Serilog.Sinks.Observable;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.VideoEffects;
using VisioForge.Controls.UI.Dialogs;
using VisioForge.Types.GPUVideoEffects;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// VisioForge Media Player SDK .Net MAX (media player control without require third-party codecs).
    /// Native .Net player for WindowsForms.
    /// </summary>
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        #region Events

        /// <summary>
        /// This event is fired when a DVD playback position changes (called every 200 ms).
        /// </summary>
        public event EventHandler<EventArgs> OnDVDCurrentPositionChanged;

        /// <summary>
        /// This event is fired when a DVD player changes video domain.
        /// </summary>
        public event EventHandler<DVDDomainChangedEventArgs> OnDVDDomainChanged;

        /// <summary>
        /// This event is fired when a DVD player changes a parental level.
        /// </summary>
        public event EventHandler<DVDParentalLevelChangedEventArgs> OnDVDParentalLevelChanged;

        /// <summary>
        /// This event is fired when a DVD player fired an event.
        /// </summary>
        public event EventHandler<DVDEventArgs> OnDVDEvent;

        /// <summary>
        /// This event is fired when a filter has been loaded/added/created.
        /// </summary>
        public event EventHandler<EventArgs> OnFilterCreated;

        /// <summary>
        /// This event is fired when a filter triggered an error.
        /// </summary>
        public event EventHandler<FilterEventArgs> OnFilterError;

        /// <summary>
        /// This event is fired when an error has occurred.
        /// </summary>
        public event EventHandler<ErrorsEventArgs> OnError;

        /// <summary>
        /// This event is fired when a license error has occurred.
        /// </summary>
        public event EventHandler<LicenseEventArgs> OnLicenseError;

        /// <summary>
        /// This event is fired when an audio buffer is available (24-bit) if you enable it.
        /// </summary>
        [System.Obsolete("Use OnAudioFrameBuffer")]
        public event EventHandler<AudioFrameBufferEventArgs> OnAudioBuffer;

        /// <summary>
        /// This event is fired when a video buffer is available (32-bit) if you enable it.
        /// </summary>
        [System.Obsolete("Use OnVideoFrameBuffer")]
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoBuffer;

        /// <summary>
        /// This event is fired when a video buffer is available (32-bit) if you enable it.
        /// </summary>
        public event EventHandler<VideoFrameBufferEventArgs> OnVideoFrameBuffer;

        /// <summary>
        /// This event is fired when YouTube query is complete.
        /// </summary>
        [System.Obsolete("This feature is deprecated and will be removed in a future version.")]
        public event EventHandler<YouTubeVideoPlaybackEventArgs> OnYouTubeUrlHasBeenReady;

        /// <summary>
        /// This event is fired when a video bitmap is available (32-bit) if you enable it.
        /// </summary>
        public event EventHandler<VideoFrameBitmapEventArgs> OnBitmap;

        /// <summary>
        /// This event is fired when a face is detected if FaceDetectionEnabled in True.
        /// </summary>
        public event EventHandler<AFFaceDetectionEventArgs> OnFaceDetected;

        /// <summary>
        /// This event is fired when VU is available.
        /// </summary>
        public event EventHandler<VUMeterEventArgs> OnVUMeter;

        /// <summary>
        /// This event is fired when audio level is available.
        /// </summary>
        public event EventHandler<AudioLevelEventArgs> OnAudioLevel;

        /// <summary>
        /// This event is fired when a VU FFT data is available if you enable it.
        /// </summary>
        public event EventHandler<VUMeterFFTEventArgs> OnVUMeterFFT;

        /// <summary>
        /// This event is fired when VU max sample data is available if you enable it.
        /// </summary>
        public event EventHandler<VUMeterMaxSampleEventArgs> OnVUMeterMaxSample;

        /// <summary>
        /// This event is fired when a motion detection indication data is available if you enable it.
        /// </summary>
        public event EventHandler<MotionDetectionEventArgs> OnMotionDetected;

        /// <summary>
        /// This event is fired when playback has been paused.
        /// </summary>
        public event EventHandler<EventArgs> OnPause;

        /// <summary>
        /// This event is fired when playback has been started.
        /// </summary>
        public event EventHandler<EventArgs> OnPlay;

        /// <summary>
        /// This event is fired when playback has been stopped.
        /// </summary>
        public event EventHandler<MediaPlayerStopEventArgs> OnStop;

        /// <summary>
        /// This event is fired when playback has timed out. This event is fired on UI thread (it's not blocking).
        /// </summary>
        public event EventHandler<EventArgs> OnTimeout;

        /// <summary>
        /// This event can be fired when a file has been changed if the graph reconstruction with the same settings has been chosen.
        /// </summary>
        public event EventHandler<NewFilePlaybackEventArgs> OnNewFilePlayback;

        /// <summary>
        /// This event is fired when a MIDI file has been loaded.
        /// </summary>
        public event EventHandler<MIDIInfoEventArgs> OnMIDIFileLoaded;

        #endregion

        #region Constants

        /// <summary>
        /// Logger event template.
        /// </summary>
        public const string LoggerEventTemplate = "{Message}{NewLine}{Exception}";

        /// <summary>
        /// Logger file template.
        /// </summary>
        public const string LoggerFileTemplate = "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level}] {Message}{NewLine}{Exception}";

        #endregion

        #region Private fields

        /// <summary>
        /// Holds raw pointers. The garbage collector does not free the memory they point to, so
        /// whatever allocated it has to release it.
        /// </summary>
        private Queue<IntPtr> _sampleBackbufferQueue = new Queue<IntPtr>();

        private Control _videoView;
        private PictureBox _pictureBox;
        private int _selectedDevice = -1; // not selected

        /// <summary>
        /// These flags are volatile so a write on one thread becomes visible to readers on other
        /// threads without a lock. Volatile does not make a read-then-write sequence atomic, so two
        /// threads that test and set the same flag still need a lock.
        /// </summary>
        private volatile bool _stopping;
        private volatile bool _paused;
        private volatile bool _isCompleted;
        private volatile bool _deleted;

        #region Some DirectShow filters

        private ICaptureGraphBuilder2 _captureGraph;
        private List<MultipleVideoStreamsMap> _multipleVideoStreamsMaps;
        private bool _useRedEvrPresenter;
        private List<string> _audioDevices;
        private List<string> _videoDevices;

        #endregion

        #region Audio and video information

        private int _videoWidth { get => currentVideoWidth; set => currentVideoWidth = value; }
        private int _videoHeight { get => currentVideoHeight; set => currentVideoHeight = value; }
        private int _sourceVideoWidth;
        private int _sourceVideoHeight;

        /// <summary>
        /// Frame rate numerator
        /// </summary>
        private int _frameRateX;

        /// <summary>
        /// Frame rate denominator
        /// </summary>
        private int _frameRateY;

        /// <summary>
        /// Image height
        /// </summary>
        private int _bitmapInfoHeader_Height;
        private int _bitmapInfoHeader_Width;

        /// <summary>
        /// Image bitcount
        /// </summary>
        private int _bitmapInfoHeader_BitCount;

        private int _audioChannels;
        private int _audioBitsPerSample;
        private int _audioSamplesPerSecond;

        /// <summary>
        /// Actual audio samples rate
        /// </summary>
        private int _actualAudioSampleRateValue;

        /// <summary>
        /// Actual audio sample size in bits
        /// </summary>
        private int _actualAudioBitsPerSample;

        /// <summary>
        /// Actual audio channels count
        /// </summary>
        private int _actualAudioChannelsCount;
        private int _rotate;
        private bool _rotateGPU;

        #endregion

        #region Grabber

        private Bitmap _grabberBitmapRef;
        /// <summary>
        /// The stride is bytes per row and can exceed width times bytes per pixel, because GDI+
        /// pads each row to a multiple of four bytes. A 24-bit image 641 pixels wide has 1923 bytes
        /// of pixels per row and a stride of 1924. Each row starts one stride after the previous
        /// one, not one width times bytes per pixel after it.
        /// </summary>
        private int _grabberBitmapStride;
        private int _grabberBitmapWidth;
        private int _grabberBitmapHeight;
        private PixelFormat _grabberBitmapPixelFormat;
        byte[] _grabberImageBuffer;

        #endregion

        #region Time related.

        private TimeSpan _videoDuration;
        /// <summary>
        /// Starts at TimeSpan.MinValue, which no real playback position takes, rather than at zero,
        /// which is a valid position.
        /// </summary>
        private TimeSpan _currentPosition = TimeSpan.MinValue;
        /// <summary>
        /// IntPtr.Zero is never a valid window handle, so it marks that no handle is set.
        /// </summary>
        private IntPtr _windowHandle = IntPtr.Zero;
        private IntPtr _captureBring = IntPtr.Zero;

        #endregion

        private VFMediaInfoReader _fileInfoReader;
        private VFDVDInfoReader _dvdInfoReader;

        #region DVD structures

        private int _opCodeNumber; // user operation code

        private DvdHMSFTimeCode _dvdTitleDuration;
        private int _dvdParentalLevel; // DVD's country and parental level

        #endregion

        #region Video effects

        private List<IVFVideoEffect> _effects;

        #endregion

        #region Subtitling

        private string _srcfilename;
        private string _outputfilename;
        private string _forcedsubtitle;

        #endregion

        #region Change data

        private List<VFOSDLayer> _osdLayers;
        private bool _osdEnabled;
        private int _osdTop;
        private int _osdLeft;
        private double _osdOpacity;

        #endregion

        #region Buffer, motion detection

        /// <summary>
        /// GDI frame buffer.
        /// </summary>
        private byte[] _buffer;

        private List<Guid> _customAudioEffectsFilters;
        
        private AFMotionDetector _motionDetector;
        
        #endregion

        #region DVD. IDvdControl2 and  IDvdInfo2 may not be supported in the specified graph.

        private IDvdControl2 _dvdCmd;

        #endregion

        #region DirectShow filters and related interfaces.

        /// <summary>
        /// The graph is created in the field initializer. Every instance therefore builds a
        /// DirectShow filter graph as soon as it is constructed, before any constructor body runs.
        /// The cast queries the COM object for IFilterGraph2 and throws InvalidCastException if
        /// that interface is not available.
        /// </summary>
        private IFilterGraph2 _filterGraph = (IFilterGraph2)new FilterGraph();
        private IAMLine21Decoder _captionDecoder;
        private VFGraphCallbacks _graphEvents;

        [XmlIgnore]
        private DSVideoRendererBase _videoRendererProcessor;

        private DSVirtualCameraSink _virtualCameraSink;
        private DSNDISender _ndiSender;
        private IntPtr _previewWindowHandle = IntPtr.Zero;

        private IMediaControl _graphControl;
        private IMediaSeeking _seek;
        private List<IntPtr> _sampleBackbuffers = new List<IntPtr>();

        private DSSampleGrabber _videoFrameGrabber;
        private DSVideoEffectsPro _videoEffects;
        private DXVideoEffectsProcessor11 _videoEffectsGPU;
        private DSCatFilter _filterTee;
        private DSResize _videoResizer;
        private DSCatFilter _filterSampleGrabberP1;
        private DSCatFilter _filterTeeP2;
        private DSCatFilter _filterTeeP3;
        private DSCatFilter _filterTeeP4;
        private DSAudioChannelMapper _audioMapper1;
        private DSAudioChannelMapper _audioMapper2;
        private DSAudioChannelMapper _audioMapper3;
        private DSAudioChannelMapper _audioMapper4;

        private DsDevice[] _videoCaptureDevices;

        #endregion

        private List<string> _audioCaptureDevicesName;

        // network sources
        private DSNetworkSourceWMV _networkWMVSource;
        private DSNetworkSourceFFMPEG _networkFFMPEGSource;
        private DSVLCSource _networkVLCSource;

        private IAsyncExControl _mif;

        /// <summary>
        /// Merit manager
        /// </summary>
        private VFMeritManager _meritManager;

        #region IMediaPlayer filters

        private IBaseFilter _filterAudioSplitter1;
        private IBaseFilter _filterAudioSplitter2;
        private IBaseFilter _filterAudioSplitter3;
        private IBaseFilter _filterAudioSplitter4;
        private DSSampleGrabber _videoPreviewSampleGrabberF1;
        private DSSampleGrabber _videoPreviewSampleGrabberF2;
        private DSSampleGrabber _videoPreviewSampleGrabberF3;
        private DSSampleGrabber _videoPreviewSampleGrabberF4;
        private VUMeterProcessor _audioMeter;
        private DSVUMeter _vuMeter;
        private IBasicAudio _basicAudio1;
        private IBasicAudio _basicAudio2;
        private IBasicAudio _basicAudio3;
        private IBasicAudio _basicAudio4;

        #endregion

        /// <summary>
        /// Basic video feature.
        /// </summary>
        private IBasicVideo2 _basicVideo;

        private BarcodeReaderVF _barcodeReader;

        #region Crossbar fields.

        /// <summary>
        /// Starts at -1, which lies outside every zero-based device index.
        /// </summary>
        private int _trustedZapDeviceIndex = -1;

        #endregion

        /// <summary>
        /// DVD info.
        /// </summary>
        private IDvdInfo2 _dvdInfo;

        private DSBaseFilter _inputFilter;

        /// <summary>
        /// Video frame step.
        /// </summary>
        private IVideoFrameStep _frameStep;

        /// <summary>
        /// DirectShow filter for network source (SBE 1.0 protocol).
        /// </summary>
        private IBaseFilter _src1;

        /// <summary>
        /// Splitter for network source (SBE 1.0 protocol).
        /// </summary>
        private IBaseFilter _splitterF;

        /// <summary>
        /// Network source.
        /// </summary>
        private DSSBESource _filterNetwork;

        /// <summary>
        /// ASIO source.
        /// </summary>
        private IBaseFilter _filterASIO;

        /// <summary>
        /// ASIO audio compression.
        /// </summary>
        private IBaseFilter _filterACM;

        private DSBaseFilter _muxSBE;

        /// <summary>
        /// DirectShow SBE filter.
        /// </summary>
        private IBaseFilter _filterSBE;

        private IAMStreamSelect _streamSelect;
        private IPin _captionPin;
        private IPin _audioPin;
        private IPin _subtitlePin;
        private IPin _videoRenderPin1;
        private IPin _videoRenderPin2;

        #endregion

        #region Face detection

        private HaarObjectDetector _detector;
        private Camshift _tracker;
        private bool _faceDetectionVideo;
        private bool _faceDetectionInProgress;

        #endregion

        #region Motion detection (MFP)

        private MFPMotionDetector _mdMFP;

        #endregion

        private IntPtr _fe;

        private MFPVideoEffectsProcessor _effectProcessor;

        #region Audio DSP

        /// <summary>
        /// Processors 1 to 4 serve stream indexes 0 to 3 in Audio_Effects_Add, and index -1
        /// addresses all four at once.
        /// </summary>
        private AudioProcessor _audioProcessor1 { get => audioProcessor0; set => audioProcessor0 = value; }
        private AudioProcessor _audioProcessor2 { get => audioProcessor1; set => audioProcessor1 = value; }
        private AudioProcessor _audioProcessor3 { get => audioProcessor2; set => audioProcessor2 = value; }
        private AudioProcessor _audioProcessor4 { get => audioProcessor3; set => audioProcessor3 = value; }
        private DSAudioEnhancer _audioEnhancer1;
        private DSAudioEnhancer _audioEnhancer2;
        private DSAudioEnhancer _audioEnhancer3;
        private DSAudioEnhancer _audioEnhancer4;

        #endregion

        private DSInfTee _infTee;

        #region Multi stream (multiple video, audio) 

        private int _streamCount { get => totalAudioStreams; set => totalAudioStreams = value; }
        private List<DSVideoRendererBase> _videoRenderers;
        private bool _isUsingCustomVideoRenderer;

        #endregion

        private List<string> _virtualCamDevices;

        #region File list mode

        private VFEventWorker _audioLevelEventWorker;
        private long _lastAudioLevelEventTick;
        private string _lastFilename;
        private List<string> _filesList;
        private List<string> _delayedOSDFilesList;

        #endregion

        #region Custom Motion Detection Ex2

        private EventHandler<MotionDetectionExEventArgs> _OnMotionDetectedExSourceMap;

        #endregion

        private EventHandler<BarcodeEventArgs> _OnBarcodeDetectedSourceMap;

        #region VLC API audio/subtitle callbacks

        private string _useVLCWDMFilename;
        private bool _useVLCWDM;
        private bool _isVLCWDMActive;
        private bool _useWindowsDisplaySleepPreventions;

        #endregion

        #region Thumbnail generator

        /// <summary>
        /// Static, so this setting is shared by every player instance in the process and is not
        /// held per control.
        /// </summary>
        private static bool _isThumbnailsModeEnabled;

        #endregion

        #region Serilog logger

        private SerilogObservableWorker _serilogObservableWorker;

        /// <summary>
        /// Logger.
        /// </summary>
        public ILogger Logger;

        /// <summary>
        /// Static and shared by all instances, unlike the per-instance Logger field.
        /// </summary>
        private static ILogger _staticLogger;

        #endregion

        #region Fields

        /// <summary>
        /// Logger log view dialog.
        /// </summary>
        private LogDialog _logDialog;

        private volatile bool _previewWindowActive;

        #endregion

        /// <summary>
        /// Media player source type
        /// </summary>
        [Category("Common")]
        public VFMediaPlayerSource MediaPlayerSource { get; set; }

        /// <summary>
        /// Media player GPU source decoder type
        /// </summary>
        [Category("Common")]
        public VFMediaPlayerSourceGPUDecoder MediaPlayerSourceGPUDecoder { get; set; }

        #region Private fields

        /// <summary>
        /// Readonly so the lock object's identity never changes. Replacing it would let two threads
        /// hold different locks at the same time.
        /// </summary>
        private readonly object _localGPUDecodingLock = new object();

        private bool _stateFlag1;
        private bool _stateFlag2;
        private bool _stateFlag3;
        private string _stateText1;
        private bool _stateFlag4;
        private AudioChannelMapperSettings _audioChannelMapperSettings;
        private bool _stateFlag5;
        private bool _stateFlag6;
        private bool _stateFlag7;
        private bool _stateFlag8;
        private bool _stateFlag9;
        private int _stateValue1;
        private readonly List<string> _stateList;
        private string _stateText2;
        private VideoRendererSettingsBase _videoRendererSettings;
        private System.Runtime.InteropServices.ComTypes.IStream _stream;

        private string _url;
        private long _position;
        private VFMediaPlayerStatus _playerStatus = VFMediaPlayerStatus.None;
        private bool _showAudioStreamInfo;
        private bool _wantsExit;
        private bool _stateFlag10;

        private int _seekGap = -1; // means auto select based on file duration
        private int _stateValue2;
        private bool _stateFlag11;
        private string _registryPath;
        private bool _isDisposed;
        private string _stateText3;
        private string _osdData;
        private int _stateValue3;
        private bool _useMediaBlocks;
        private VFNDIOutput _ndiOutput;
        private string _ipclock;
        private bool _enableBroadcasting;
        private bool _stateFlag12;
        private bool _stateFlag13;
        private MotionDetectionSettings _motionDetectionSettings;
        private string _no_lav_splitter_exceptions;
        private bool _motionDetectionWorkaround;
        private MotionDetectionExSettings _mdSettings;
        private ChromaKeySettings _chromaKeySettings;
        private bool _previewSettingsInProgress;
        private bool _audioGraphCreated;
        private bool[] _audioEqualizerEnabled;
        private bool[] _audioEqualizerBandsNeedUpdate;
        private VFAudioEnhancerGains[] _audioEqualizerParameters;
        private VFAudioEnhancerGains[] _audioCompressorParameters;
        private int[] _effectsIndexes;
        private VFBarcodeType _barcodeReaderOptions;
        private FaceTrackingSettings _fdSettings;
        private bool _fdMode1Recognition;
        private bool _fdMode2Recognition;
        private object _faceDetectedObject; // FaceDetected
        private VFEncryptionKeyType _encryptionKeyType;
        private int _opacity;
        private bool _muxSBEintialized;
        private bool _keepRenderingAfterEOS;
        private bool _keepRenderingAfterLeavingPausedMode;
        private readonly Dictionary<string, string> _audioRendererFilters;
        private bool _isDisposing;
        #endregion

        #region Resources

        private readonly object ResourceStaticObject = new object();
        private static MediaPlayerCore _resourceStatic;

        #endregion

        /// <summary>
        /// Sets the list of custom audio effects filters (CLSIDs) to use.
        /// </summary>
        /// <param name="clsidList">Filters CLSID list.</param>
        public void Audio_Effects_UseCustomAudioEffectsFilters(List<Guid> clsidList)
        {
            // A null list is rejected before the current set is touched, so a failed call keeps
            // the previous filters.
            if (clsidList == null)
            {
                throw new NullReferenceException("clsidList is null");
            }

            // Clearing first makes the call replace the whole set rather than add to it. An empty
            // list therefore removes every custom filter. Duplicate CLSIDs are kept in the order
            // given. The items are copied, so later edits to the caller's list do not reach this
            // one. _customAudioEffectsFilters must already be created.
            _customAudioEffectsFilters.Clear();
            foreach (Guid clsid in clsidList)
            {
                _customAudioEffectsFilters.Add(clsid);
            }
        }

        /// <summary>
        /// Adds an audio effect to the specified stream, or to all streams if the stream index is -1.
        /// </summary>
        /// <param name="streamIndex">Stream index, -1 for all streams.</param>
        /// <param name="effectType">Effect type.</param>
        /// <param name="enabled">Enabled.</param>
        /// <param name="startTime">Start time.</param>
        /// <param name="stopTime">Stop time.</param>
        public void Audio_Effects_Add(int streamIndex, VFAudioEffectType effectType, bool enabled, TimeSpan startTime, TimeSpan stopTime)
        {
            // Only -1 or an index below _streamCount gets past this guard; anything else returns
            // without an error or a log entry. With _streamCount = 2, indexes 0, 1 and -1 pass,
            // while 2 and -5 return here. When _streamCount is zero, only -1 passes. An index of 4
            // or more can pass when _streamCount exceeds four, but the switch below has no case
            // for it, so the call then does nothing.
            if ((streamIndex >= _streamCount || streamIndex < 0) && streamIndex != -1)
            {
                return;
            }

            // Stream index n goes to processor n + 1. There are exactly four slots, the same
            // four-way layout as the other numbered per-stream fields.
            switch (streamIndex)
            {
                // -1 reaches all four processors whatever _streamCount is, so processors with no
                // stream present also get the effect. Each of the four must already exist. A null
                // processor throws NullReferenceException partway through, and the processors
                // before it keep the effect while the ones after it never get it.
                case -1:
                    _audioProcessor1.AddEffect(effectType, enabled, startTime, stopTime);
                    _audioProcessor2.AddEffect(effectType, enabled, startTime, stopTime);
                    _audioProcessor3.AddEffect(effectType, enabled, startTime, stopTime);
                    _audioProcessor4.AddEffect(effectType, enabled, startTime, stopTime);
                    break;
                case 0:
                    _audioProcessor1.AddEffect(effectType, enabled, startTime, stopTime);
                    break;
                case 1:
                    _audioProcessor2.AddEffect(effectType, enabled, startTime, stopTime);
                    break;
                case 2:
                    _audioProcessor3.AddEffect(effectType, enabled, startTime, stopTime);
                    break;
                case 3:
                    _audioProcessor4.AddEffect(effectType, enabled, startTime, stopTime);
                    break;
            }
        }
    }
}
