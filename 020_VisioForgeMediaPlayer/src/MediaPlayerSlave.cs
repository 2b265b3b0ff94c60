/*
 * Holds the state of a DirectShow-based media player as fields: graph interfaces, per-stream audio
 * renderers, sample grabbers and effect chains, and display, DVD, motion-detection and chroma-key
 * settings. It also exposes two operations over the four audio effect chains. Both first consult a
 * feature gate, then turn a stream index into a set of chains. An index of -1 selects all four
 * chains, 0 to 3 select one, and anything else is ignored. Neither method reports failure;
 * rejected input simply returns without changing anything.
 */
namespace VisioForge.MediaPlayer
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.Diagnostics.CodeAnalysis;
	using global::System.Drawing;
	using global::System.Drawing.Imaging;
	using global::System.Drawing.Text;
	using global::System.IO;
	using global::System.Reflection;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using global::System.Runtime.InteropServices.ComTypes;
	using global::System.Runtime.Versioning;
	using global::System.Security;
	using global::System.Text;
	using global::System.Text.RegularExpressions;
	using global::System.Threading;
	using global::System.Windows.Forms;
	using global::DirectShowLib;
	using global::DirectShowLib.Dvd;
	using global::DirectShowLib.DirectX;
	using global::NLog;
	using global::VisioForge.MediaFramework;
	using global::VisioForge.MediaFramework.AForge;
	using global::VisioForge.MediaFramework.AudioEffects;
	using global::VisioForge.MediaFramework.Classes;
	using global::VisioForge.MediaFramework.Helpers;
	using global::VisioForge.Tools.MediaInfo;
	using global::VisioForge.Types;
	public sealed partial class MediaPlayerSlave : IDisposable
	{
		/// <summary>
		/// Subscriber lists are kept in private delegate fields; whatever raises them must check
		/// for no subscribers before invoking.
		/// </summary>
		private EventHandler<EventArgs> DVDChapterChanged;
		private EventHandler<DVDDomainChangedEventArgs> DvdDomainChanged;
		private EventHandler<DVDParentalLevelChangedEventArgs> DvdParentalLevelChanged;
		private EventHandler<DVDEventArgs> DVDPlaybackError;
		private EventHandler<EventArgs> DVDTitleChanged;
		private EventHandler<FilterEventArgs> FilterEvent;
		private EventHandler<ErrorsEventArgs> errorHandler;
		private EventHandler<AudioFrameBufferEventArgs> AudioFrameBuffer;
		private EventHandler<VideoFrameBufferEventArgs> VideoFrameBuffer;
		private EventHandler<VideoFrameBitmapEventArgs> VideoFrameBitmap;
		private EventHandler<VUMeterEventArgs> VuMeterUpdated;
		private EventHandler<MotionDetectionEventArgs> MotionDetected;
		private EventHandler<EventArgs> Started;
		private EventHandler<StopEventArgs> Stopped;
		private readonly Control FHost;
		private ICaptureGraphBuilder2 dsCaptureBuilder;
		private IDirect3D9 FDirect3D9;
		private IDirect3DDevice9 FDirect3DDevice;
		private D3DDISPLAYMODE FDirect3DDisplayMode;
		private D3DPRESENT_PARAMETERS FDirect3DPresentParameters;
		private bool FAudioAvailable;
		private List<string> FAudioFiles;
		private List<string> FAudioOutputDevices;
		/// <summary>
		/// Volume and balance are stored as eight numbered pairs, one pair per slot, rather than in
		/// an array, so each slot is read and written by name.
		/// </summary>
		private int FAudioVolume1;
		private int FAudioBalance1;
		private int FAudioVolume2;
		private int FAudioBalance2;
		private int FAudioVolume3;
		private int FAudioBalance3;
		private int FAudioVolume4;
		private int FAudioBalance4;
		private int FAudioVolume5;
		private int FAudioBalance5;
		private int FAudioVolume6;
		private int FAudioBalance6;
		private int FAudioVolume7;
		private int FAudioBalance7;
		private int FAudioVolume8;
		private int FAudioBalance8;
		private Bitmap FCurrentFrame;
		private int FCurrentFrameWidth;
		private int FCurrentFrameHeight;
		private PixelFormat FCurrentFrameFormat;
		private byte[] FCurrentFrameBuffer;
		private MediaInfoNV FInfo;
		private int FDVDCurrentChapter;
		private DvdHMSFTimeCode FDVDCurrentTime;
		private int FDVDCurrentTitle;
		private List<VFVideoEffect> FEffectList;
		private string FSerial;
		private List<VFOSDLayer> FOSDLayers;
		private int FScreenZoomRatio;
		private int FScreenZoomShiftX;
		private int FScreenZoomShiftY;
		private bool FVideoAvailable;
		private int FVideoHeight;
		private int FVideoWidth;
		private int FChromaKeyContrastHigh;
		private int FChromaKeyContrastLow;
		private VFChromaColor FChromaKeyColor;
		private byte[] FMotionBuffer;
		private AFMotionDetector FAFMotDet;
		private IDvdControl2 dsDvdControl2;
		private IFilterGraph2 dsFilterGraph;
		private IAMLine21Decoder dsLine21Decoder;
		private VFGraphCallbacks dsGraphCB;
		private DSScreenRenderer dsMainScreen;
		private IMediaControl dsMediaControl;
		private IMediaSeeking dsMediaSeeking;
		private DSSampleGrabber dsVideoSampleGrabberMain;
		private DSVideoEffectsPro dsVideoEffects;
		private DSCatFilter dsVideoDecoder;
		private DsDevice[] dsAudioOutputDevicesEnum;
		private List<string> FDSFilters;
		private DSNetworkSourceWMV dsMMSSource;
		private IAsyncExControl dsAsyncExIntf;
		/// <summary>
		/// Renderers, sample grabbers, basic-audio interfaces, output pins and effect chains each
		/// come in four numbered fields that line up by slot number.
		/// </summary>
		private IBaseFilter dsAudioRenderer1;
		private IBaseFilter dsAudioRenderer2;
		private IBaseFilter dsAudioRenderer3;
		private IBaseFilter dsAudioRenderer4;
		private DSSampleGrabber dsAudioSampleGrabber1;
		private DSSampleGrabber dsAudioSampleGrabber2;
		private DSSampleGrabber dsAudioSampleGrabber3;
		private DSSampleGrabber dsAudioSampleGrabber4;
		private DSVUMeter dsVUMeter;
		private IBasicAudio dsAudioSettings1;
		private IBasicAudio dsAudioSettings2;
		private IBasicAudio dsAudioSettings3;
		private IBasicAudio dsAudioSettings4;
		private IBasicVideo2 dsBasicVideo;
		private int dsVMREventID;
		private IDvdInfo2 dsDvdInfo2;
		private DSBaseFilter dsDirectVobSub;
		private IAMExtendedSeeking dsExtSeeking;
		private IVideoFrameStep dsFrameStep;
		private IBaseFilter dsSource;
		private IBaseFilter dsSplitter;
		private IAMStreamSelect dsStreamSelect;
		private IPin dsVideoOutPin;
		private IPin dsAudioOut1;
		private IPin dsAudioOut2;
		private IPin dsAudioOut3;
		private IPin dsAudioOut4;
		/// <summary>
		/// The effect chains map to stream indexes by the switches below: dsAudioEffects1 is stream
		/// 0, dsAudioEffects2 is stream 1, and so on up to dsAudioEffects4 as stream 3.
		/// </summary>
		private DSAudioEffects dsAudioEffects1;
		private DSAudioEffects dsAudioEffects2;
		private DSAudioEffects dsAudioEffects3;
		private DSAudioEffects dsAudioEffects4;
		private DSInfTee dsScreenInfTee;
		/// <summary>
		/// Upper bound for the stream index accepted by the audio effect methods. For example, with
		/// a value of 2, indexes 0 and 1 are accepted, and 2 or higher is rejected.
		/// </summary>
		private int FAudioStreamsCount;
		private List<DSScreenRenderer> FScreens;
		private List<string> FVideoRendererDeinterlaceModes;
		private VFEventWorker FEventWorker;
		private long FPreviousInfoFileSize;
		private string FPreviousInfoFileName;
		private bool FPreviousInfoDVD;
		private EventHandler<EventArgs> WPFFillParameters;
		private EventHandler<EventArgs> WPFPropertiesChangedHandlers;
		private EventHandler<EventArgs> WPFNewFrameArrivedHandlers;
		private EventHandler<EventArgs> WPFCloseHandlers;
		private EventHandler<AFMotionDetectionEventArgs> AFMotionDetected;
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
		private string debugDir;
		private bool debugMode;
		private IntPtr FWPFMap;
		private bool FLoop;
		private bool FScreenAspectRatioOverride;
		private int FScreenAspectRatioX;
		private int FScreenAspectRatioY;
		private string FAudioOutputDevice;
		private bool FAudioPlay;
		private bool FAudioEffectsEnabled;
		private bool FAudioSampleGrabberEnabled;
		private bool FAudioVUMeterEnabled;
		private string FFilenameOrURL;
		private bool FFrameSaveResize;
		private int FFrameSaveResizeHeight;
		private int FFrameSaveResizeWidth;
		private double FFrameSaveZoomRatio;
		private bool FScreenFlipHorizontal;
		private bool FScreenFlipVertical;
		private bool FScreenStretch;
		private VFVideoRenderer FVideoRenderer;
		private IStream FSourceStream;
		private VFMediaPlayerSource FSourceMode;
		private int FSourceStreamSize;
		private VFMediaPlayerStatus FStatus;
		private string FVideoRendererDeinterlaceMode;
		private bool FVideoRendererDeinterlaceUseDefault;
		private bool FSelectionActive;
		private int FSelectionStart;
		private int FSelectionStop;
		private bool FSourceStreamAudioPresent;
		private bool FSourceStreamVideoPresent;
		private string FVideoDecoder;
		private bool FVideoEffectsEnabled;
		private bool FMotionDetectionCompareBlue;
		private bool FMotionDetectionCompareGreen;
		private bool FMotionDetectionCompareGreyscale;
		private bool FMotionDetectionCompareRed;
		private bool FMotionDetectionDropFramesEnabled;
		private int FMotionDetectionDropFramesThreshold;
		private bool FMotionDetectionEnabled;
		private int FMotionDetectionFrameInterval;
		private int FMotionDetectionHighlightColor;
		private bool FMotionDetectionHighlightEnabled;
		private int FMotionDetectionHighlightThreshold;
		private int FMotionDetectionMatrixHeight;
		private int FMotionDetectionMatrixWidth;
		private bool FMultiScreenEnabled;
		private bool FAForgeMotionDetectionEnabled;
		private AFMotionProcessorType FAForgeMotionDetectionProcessorType;
		private AFMotionDetectorType FAForgeMotionDetectionDetectorType;
		private int FAForgeMotionDetectionDifferenceThreshold;
		private bool FAForgeMotionDetectionSuppressNoise;
		private bool FAForgeMotionDetectionKeepObjectsEdges;
		private Color FAForgeMotionDetectionHighlightColor;
		private bool FAForgeMotionDetectionHighlightMotionRegions;
		private int FAForgeMotionDetectionMinObjectsHeight;
		private int FAForgeMotionDetectionMinObjectsWidth;
		private int FAForgeMotionDetectionGridHeight;
		private int FAForgeMotionDetectionGridWidth;
		private bool FAForgeMotionDetectionHighlightMotionGrid;
		private float FAForgeMotionDetectionMotionAmountToHighlight;
		private bool FChromaKeyEnabled;
		private string FChromaKeyImageFilename;
		/// <summary>
		/// Appends one new filter of the given effect type to each selected chain. With streamIndex
		/// -1 that is four filters, one per chain; otherwise it is one.
		/// </summary>
		public void Audio_Effects_Add(int streamIndex, VFAudioEffectType effectType, bool enabled)
		{
			// The method does nothing when the gate call returns true for argument 0, so the rest
			// runs only when it returns false.
			if (AppFeatures.FeatureGate.eWgirByVv(0))
			{
				return;
			}
			// Passes -1 or any index from 0 to FAudioStreamsCount - 1. If FAudioStreamsCount is
			// above 4, an index such as 4 passes here but still returns at the switch default,
			// since only four chains exist.
			if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= this.FAudioStreamsCount))
			{
				return;
			}
			// The target array lets a single loop below serve both the single-stream case and the
			// all-streams case.
			DSAudioEffects[] targets;
			switch (streamIndex)
			{
				case -1:
					targets = new DSAudioEffects[] { this.dsAudioEffects1, this.dsAudioEffects2, this.dsAudioEffects3, this.dsAudioEffects4 };
					break;
				case 0:
					targets = new DSAudioEffects[] { this.dsAudioEffects1 };
					break;
				case 1:
					targets = new DSAudioEffects[] { this.dsAudioEffects2 };
					break;
				case 2:
					targets = new DSAudioEffects[] { this.dsAudioEffects3 };
					break;
				case 3:
					targets = new DSAudioEffects[] { this.dsAudioEffects4 };
					break;
				default:
					return;
			}
			// A fresh VFDSPFilter is built on each pass, so each chain receives its own instance
			// rather than one shared object.
			foreach (DSAudioEffects effects in targets)
			{
				VFDSPFilter filter = new VFDSPFilter();
				// The filter type is the effect type's numeric value plus one. For example, an
				// effectType with value 0 becomes DCFilterType value 1, and value 3 becomes 4.
				filter.FilterType = (DCFilterType)(((int)effectType) + 1);
				filter.EnabledDefault = enabled;
				// Start and stop times are both set to -1 for every filter added here.
				filter.StartTime = -1;
				filter.StopTime = -1;
				effects.Filters_Add(filter);
			}
		}
		/// <summary>
		/// Sets the volume and the separate flag on the filter at position id in each selected
		/// chain. The parameters are written directly onto the filter object returned by
		/// Filters_Get.
		/// </summary>
		public void Audio_Effects_Amplify(int streamIndex, int id, int volume, bool separate)
		{
			// Unlike Audio_Effects_Add, this method proceeds only when the gate call returns true,
			// here for argument 4.
			if (!AppFeatures.FeatureGate.eWgirByVv(4))
			{
				return;
			}
			// Every exception raised inside is swallowed. If one chain throws, the chains handled
			// before it keep their new settings and the rest are left unchanged.
			try
			{
				// Uses the same stream-index rule as Audio_Effects_Add: -1 selects every chain, 0
				// to FAudioStreamsCount - 1 selects one, and anything else returns.
				if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= this.FAudioStreamsCount))
				{
					return;
				}
				DSAudioEffects[] targets;
				switch (streamIndex)
				{
					case -1:
						targets = new DSAudioEffects[] { this.dsAudioEffects1, this.dsAudioEffects2, this.dsAudioEffects3, this.dsAudioEffects4 };
						break;
					case 0:
						targets = new DSAudioEffects[] { this.dsAudioEffects1 };
						break;
					case 1:
						targets = new DSAudioEffects[] { this.dsAudioEffects2 };
						break;
					case 2:
						targets = new DSAudioEffects[] { this.dsAudioEffects3 };
						break;
					case 3:
						targets = new DSAudioEffects[] { this.dsAudioEffects4 };
						break;
					default:
						return;
				}
				foreach (DSAudioEffects effects in targets)
				{
					// Each chain is checked against its own filter count. For example, with id 2,
					// a chain holding three filters is updated, while a chain holding two is
					// skipped without error.
					if (id < effects.Filters_Count())
					{
						// Filters_Get is called once per property, so both writes go to whatever
						// object that call returns for id. The separate flag is written before the
						// volume.
						effects.Filters_Get(id).Amplify_Separate = separate;
						effects.Filters_Get(id).Amplify_Volume = volume;
					}
				}
			}
			catch
			{
			}
		}
	}
}
