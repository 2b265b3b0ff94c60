/*
 * This part of the MediaPlayerSlave partial class declares the player's per-instance state and
 * three public methods that manage per-stream audio effect chains. The state includes DirectShow
 * graph interfaces and pins, Direct3D objects, event handler fields, and many scalar settings.
 * Four DSAudioEffects chains, numbered 0 to 3, are the ones touched here. A stream index picks one
 * chain, and -1 applies the call to all four. Audio_Effects_Add appends a filter to a chain, and
 * Audio_Effects_Amplify changes a filter already in a chain by its id, so a filter must be added
 * before its amplify settings can take effect.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using DirectShowLib;
using DirectShowLib.DirectX;
using DirectShowLib.Dvd;
using NLog;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.AForge;
using VisioForge.MediaFramework.AudioEffects;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.Shared.NAudio.VisioForge;
using VisioForge.Tools.MediaInfo;
using VisioForge.Types;
namespace VisioForge.Controls.MediaPlayer
{
	public sealed partial class MediaPlayerSlave : IDisposable
	{
		private Queue<IntPtr> pointerQueue;
		private PictureBox pictureBox;
		private EventHandler<EventArgs> eventHandlerA;
		private EventHandler<DVDDomainChangedEventArgs> dvdDomainChangedHandler;
		private EventHandler<DVDParentalLevelChangedEventArgs> dvdParentalLevelChangedHandler;
		private EventHandler<DVDEventArgs> dvdEventHandler;
		private EventHandler<EventArgs> eventHandlerB;
		private EventHandler<FilterEventArgs> filterEventHandler;
		private EventHandler<ErrorsEventArgs> errorHandler;
		private EventHandler<AudioFrameBufferEventArgs> audioFrameBufferHandler;
		private EventHandler<VideoFrameBufferEventArgs> videoFrameBufferHandler;
		private EventHandler<VideoFrameBufferEventArgs2> videoFrameBuffer2Handler;
		private EventHandler<VideoFrameBufferEventArgs> videoFrameBufferHandlerB;
		private EventHandler<VideoFrameBufferEventArgs> videoFrameBufferHandlerC;
		private EventHandler<VideoFrameBitmapEventArgs> videoFrameBitmapHandler;
		private EventHandler<VUMeterEventArgs> vuMeterHandler;
		private EventHandler<AudioLevelEventArgs> audioLevelHandler;
		private EventHandler<VUMeterFFTEventArgs> vuMeterFFTHandler;
		private EventHandler<VUMeterMaxSampleEventArgs> vuMeterMaxSampleHandler;
		private EventHandler<MotionDetectionEventArgs> motionDetectionHandler;
		private EventHandler<EventArgs> eventHandlerC;
		private EventHandler<EventArgs> eventHandlerD;
		private EventHandler<StopEventArgs> stopHandler;
		private Control hostControl;
		private ICaptureGraphBuilder2 captureGraphBuilder;
		private IDirect3D9 direct3D;
		private IDirect3DDevice9 direct3DDevice;
		private D3DDISPLAYMODE displayMode;
		private D3DPRESENT_PARAMETERS presentParameters;
		private List<MultipleVideoStreamsMap> multipleVideoStreamsMaps;
		private bool optionFlag1;
		private List<string> stringList1;
		private List<string> stringList2;
		private int intValue1;
		private int intValue2;
		private int intValue3;
		private int intValue4;
		private int intValue5;
		private int intValue6;
		private int intValue7;
		private int intValue8;
		private int intValue9;
		private int intValue10;
		private int intValue11;
		private int intValue12;
		private int intValue13;
		private int intValue14;
		private int intValue15;
		private int intValue16;
		private Bitmap bitmap;
		private int intValue17;
		private int intValue18;
		private PixelFormat pixelFormat;
		private byte[] byteBuffer1;
		private int intValue19;
		private int intValue20;
		private byte[] byteBuffer2;
		private IntPtr nativePointer1;
		private int intValue21;
		private MediaInfoNV mediaInfo;
		private int intValue22;
		private DvdHMSFTimeCode dvdTimeCode;
		private int intValue23;
		private List<VFMFPVideoEffect> mfpVideoEffects;
		private string stringValue1;
		private string stringValue2;
		private string stringValue3;
		private List<VFOSDLayer> osdLayers;
		private int intValue24;
		private int intValue25;
		private int intValue26;
		private bool optionFlag2;
		private int intValue27;
		private int intValue28;
		private double doubleValue1;
		private int intValue29;
		private int intValue30;
		private VFChromaColor chromaColor;
		private byte[] byteBuffer3;
		/// <summary>
		/// Reads and writes the _customAudioEffectClsids field, so code that uses either name
		/// shares one list of filter CLSIDs.
		/// </summary>
		private List<Guid> customAudioEffectsFilters { get => _customAudioEffectClsids; set => _customAudioEffectClsids = value; }
		private AFMotionDetector afMotionDetector;
		private IDvdControl2 dvdControl;
		private IFilterGraph2 filterGraph;
		private IAMLine21Decoder line21Decoder;
		private VFGraphCallbacks graphCallbacks;
		[XmlIgnore]
		private DSScreen screen;
		private IMediaControl mediaControl;
		private IMediaSeeking mediaSeeking;
		private DSSampleGrabber sampleGrabber;
		private DSVideoEffectsPro videoEffectsPro;
		private DSCatFilter catFilter;
		private DsDevice[] devices;
		private List<string> stringList3;
		private DSNetworkSource networkSource;
		private DSNetworkSourceFFMPEG networkSourceFFMPEG;
		private IAsyncExControl asyncExControl;
		private IBaseFilter baseFilter1;
		private IBaseFilter baseFilter2;
		private IBaseFilter baseFilter3;
		private IBaseFilter baseFilter4;
		private DSSampleGrabber sampleGrabber2;
		private DSSampleGrabber sampleGrabber3;
		private DSSampleGrabber sampleGrabber4;
		private DSSampleGrabber sampleGrabber5;
		private NAVUMeter naVUMeter;
		private DSVUMeter dsVUMeter;
		private IBasicAudio basicAudio1;
		private IBasicAudio basicAudio2;
		private IBasicAudio basicAudio3;
		private IBasicAudio basicAudio4;
		private IBasicVideo2 basicVideo;
		private BarcodeReaderVF barcodeReader;
		private int intValue31;
		private IDvdInfo2 dvdInfo;
		private DSBaseFilter dsBaseFilter;
		private IAMExtendedSeeking extendedSeeking;
		private IVideoFrameStep videoFrameStep;
		private IBaseFilter baseFilter5;
		private IBaseFilter baseFilter6;
		private IBaseFilter baseFilter7;
		private DSScreenCapture screenCapture;
		private IBaseFilter baseFilter8;
		private IAMStreamSelect streamSelect;
		private IPin pin1;
		private IPin pin2;
		private IPin pin3;
		private IPin pin4;
		private IPin pin5;
		private MFPChromaKey mfpChromaKey;
		private MFPMotionDetector mfpMotionDetector;
		private IntPtr nativePointer2;
		private MFPVideoEffectsProcessor mfpVideoEffectsProcessor;
		/// <summary>
		/// Chain for stream 0. This property and the three after it read and write their own
		/// backing fields, so assigning through the property replaces the chain that both names
		/// refer to.
		/// </summary>
		private DSAudioEffects audioEffects0 { get => _audioEffects0; set => _audioEffects0 = value; }
		private DSAudioEffects audioEffects1 { get => _audioEffects1; set => _audioEffects1 = value; }
		private DSAudioEffects audioEffects2 { get => _audioEffects2; set => _audioEffects2 = value; }
		private DSAudioEffects audioEffects3 { get => _audioEffects3; set => _audioEffects3 = value; }
		private DSInfTee infTee;
		/// <summary>
		/// Upper bound, exclusive, for a single stream index in the methods below. The -1 broadcast
		/// path does not read it.
		/// </summary>
		private int audioStreamsCount { get => _audioStreamCount; set => _audioStreamCount = value; }
		private List<DSScreen> screens;
		private List<string> stringList4;
		private VFEventWorker eventWorker;
		private long longValue1;
		private string stringValue4;
		private EventHandler<AFMotionDetectionEventArgs> afMotionDetectionHandler;
		private EventHandler<BarcodeEventArgs> barcodeHandler;
		private bool optionFlag3;
		/// <summary>
		/// One static NLog logger shared by every instance of the class.
		/// </summary>
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();
		private int intValue32;
		private string stringValue5;
		private bool optionFlag4;
		private string stringValue6;
		private bool optionFlag5;
		private string stringValue7;
		private bool optionFlag6;
		private bool optionFlag7;
		private bool optionFlag8;
		private bool optionFlag9;
		private int intValue33;
		private int intValue34;
		private string stringValue8;
		private bool optionFlag10;
		private bool optionFlag11;
		private bool optionFlag12;
		private bool optionFlag13;
		private bool optionFlag14;
		private List<string> stringList5;
		private bool optionFlag15;
		private int intValue35;
		private int intValue36;
		private double doubleValue2;
		private Color colorValue1;
		private bool optionFlag16;
		private bool optionFlag17;
		private bool optionFlag18;
		private int intValue37;
		private VFVideoRendererInternal videoRenderer;
		private System.Runtime.InteropServices.ComTypes.IStream sourceStream;
		private VFMediaPlayerSource source;
		private string stringValue9;
		private long longValue2;
		private VFMediaPlayerStatus status;
		private string stringValue10;
		private bool optionFlag19;
		private bool optionFlag20;
		private int intValue38;
		private int intValue39;
		private bool optionFlag21;
		private bool optionFlag22;
		private string stringValue11;
		private string stringValue12;
		private string stringValue13;
		private int intValue40;
		private bool optionFlag23;
		private bool optionFlag24;
		private bool optionFlag25;
		private bool optionFlag26;
		private bool optionFlag27;
		private bool optionFlag28;
		private bool optionFlag29;
		private int intValue41;
		private bool optionFlag30;
		private int intValue42;
		private VFMotionCHLColor motionHighlightColor;
		private bool optionFlag31;
		private int intValue43;
		private int intValue44;
		private int intValue45;
		private bool optionFlag32;
		private bool optionFlag33;
		private AFMotionProcessorType afMotionProcessorType;
		private AFMotionDetectorType afMotionDetectorType;
		private int intValue46;
		private bool optionFlag34;
		private bool optionFlag35;
		private Color colorValue2;
		private bool optionFlag36;
		private int intValue47;
		private int intValue48;
		private int intValue49;
		private int intValue50;
		private bool optionFlag37;
		private float floatValue1;
		private bool optionFlag38;
		private VFBarcodeType barcodeType;
		private bool optionFlag39;
		private bool optionFlag40;
		private string stringValue14;
		private int intValue51;

		/// <summary>
		/// Replaces the stored CLSID list with the entries of clsidList, in order. Duplicates are
		/// kept, and an empty list leaves the stored list empty. A null clsidList makes the foreach
		/// throw.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Audio_Effects_UseCustomAudioEffectsFilters(List<Guid> clsidList)
		{
			// Clearing first means each call replaces the stored set instead of appending to it.
			this.customAudioEffectsFilters.Clear();
			// Items are copied one by one into the existing list, so later changes to the caller's
			// list do not reach the stored one.
			foreach (Guid item in clsidList)
			{
				this.customAudioEffectsFilters.Add(item);
			}
		}

		/// <summary>
		/// Appends one new filter of the given effect type to one chain, or to all four chains when
		/// streamIndex is -1. An index outside the valid range returns without a change or an
		/// exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Audio_Effects_Add(int streamIndex, VFAudioEffectType effectType, bool enabled)
		{
			// The broadcast path runs before the range check, so it adds to all four chains even
			// when audioStreamsCount is below four.
			if (streamIndex == -1)
			{
				// Each chain gets its own VFDSPFilter instance rather than one shared object. A
				// later change made through one chain therefore does not show up in another.
				VFDSPFilter filter0 = new VFDSPFilter();
				// The enum value is shifted by one when it is converted. An effect type whose
				// value is 0 becomes DCFilterType value 1, and value 3 becomes 4.
				filter0.FilterType = (DCFilterType)(effectType + 1);
				filter0.EnabledDefault = enabled;
				filter0.StartTime = -1;
				filter0.StopTime = -1;
				this.audioEffects0.Filters_Add(filter0);

				VFDSPFilter filter1 = new VFDSPFilter();
				filter1.FilterType = (DCFilterType)(effectType + 1);
				filter1.EnabledDefault = enabled;
				filter1.StartTime = -1;
				filter1.StopTime = -1;
				this.audioEffects1.Filters_Add(filter1);

				VFDSPFilter filter2 = new VFDSPFilter();
				filter2.FilterType = (DCFilterType)(effectType + 1);
				filter2.EnabledDefault = enabled;
				filter2.StartTime = -1;
				filter2.StopTime = -1;
				this.audioEffects2.Filters_Add(filter2);

				VFDSPFilter filter3 = new VFDSPFilter();
				filter3.FilterType = (DCFilterType)(effectType + 1);
				filter3.EnabledDefault = enabled;
				filter3.StartTime = -1;
				filter3.StopTime = -1;
				this.audioEffects3.Filters_Add(filter3);
				return;
			}

			// This rejects any negative index other than -1, and any index at or above
			// audioStreamsCount. For example, with two streams, index 3 returns here and index 1
			// goes on to chain 1.
			if (streamIndex < 0 || streamIndex >= this.audioStreamsCount)
			{
				return;
			}

			// For a single stream, one filter is built and then handed to the chain chosen below.
			VFDSPFilter filter = new VFDSPFilter();
			filter.FilterType = (DCFilterType)(effectType + 1);
			filter.EnabledDefault = enabled;
			filter.StartTime = -1;
			filter.StopTime = -1;
			// Only indices 0 to 3 have a chain. If audioStreamsCount is above four, indices of 4
			// or more pass the range check, but no case matches, so the new filter is dropped
			// without any error.
			switch (streamIndex)
			{
			case 0:
				this.audioEffects0.Filters_Add(filter);
				break;
			case 1:
				this.audioEffects1.Filters_Add(filter);
				break;
			case 2:
				this.audioEffects2.Filters_Add(filter);
				break;
			case 3:
				this.audioEffects3.Filters_Add(filter);
				break;
			}
		}

		/// <summary>
		/// Sets the amplify volume and the separate flag on the filter whose id is given, in one
		/// chain or in all four chains when streamIndex is -1. The id is only compared against
		/// Filters_Count, so an id past the end of a chain skips that chain.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Audio_Effects_Amplify(int streamIndex, int id, int volume, bool separate)
		{
			// Every exception from the calls below is swallowed by the empty catch. A failure
			// while setting a filter leaves the earlier changes in place and is not reported to
			// the caller.
			try
			{
				if (streamIndex == -1)
				{
					// Each chain is checked on its own. For example, with id 2, a chain holding
					// three filters is updated and a chain holding one filter is skipped, without
					// affecting the other chains.
					if (id < this.audioEffects0.Filters_Count())
					{
						// Filters_Get is called once per property. Separate is set before Volume,
						// so if the second call throws, the separate flag has already changed.
						this.audioEffects0.Filters_Get(id).Amplify_Separate = separate;
						this.audioEffects0.Filters_Get(id).Amplify_Volume = volume;
					}
					if (id < this.audioEffects1.Filters_Count())
					{
						this.audioEffects1.Filters_Get(id).Amplify_Separate = separate;
						this.audioEffects1.Filters_Get(id).Amplify_Volume = volume;
					}
					if (id < this.audioEffects2.Filters_Count())
					{
						this.audioEffects2.Filters_Get(id).Amplify_Separate = separate;
						this.audioEffects2.Filters_Get(id).Amplify_Volume = volume;
					}
					if (id < this.audioEffects3.Filters_Count())
					{
						this.audioEffects3.Filters_Get(id).Amplify_Separate = separate;
						this.audioEffects3.Filters_Get(id).Amplify_Volume = volume;
					}
					return;
				}

				// Uses the same range rule as Audio_Effects_Add. Invalid indices return early, and
				// indices of 4 or more that pass the check fall through the switch with no change.
				if (streamIndex < 0 || streamIndex >= this.audioStreamsCount)
				{
					return;
				}

				// Each case repeats the per-chain bounds check from the broadcast path for just
				// the selected chain.
				switch (streamIndex)
				{
				case 0:
					// A negative id passes this check and is passed on to Filters_Get. Whatever
					// that call throws ends up in the empty catch.
					if (id < this.audioEffects0.Filters_Count())
					{
						this.audioEffects0.Filters_Get(id).Amplify_Separate = separate;
						this.audioEffects0.Filters_Get(id).Amplify_Volume = volume;
					}
					break;
				case 1:
					if (id < this.audioEffects1.Filters_Count())
					{
						this.audioEffects1.Filters_Get(id).Amplify_Separate = separate;
						this.audioEffects1.Filters_Get(id).Amplify_Volume = volume;
					}
					break;
				case 2:
					if (id < this.audioEffects2.Filters_Count())
					{
						this.audioEffects2.Filters_Get(id).Amplify_Separate = separate;
						this.audioEffects2.Filters_Get(id).Amplify_Volume = volume;
					}
					break;
				case 3:
					if (id < this.audioEffects3.Filters_Count())
					{
						this.audioEffects3.Filters_Get(id).Amplify_Separate = separate;
						this.audioEffects3.Filters_Get(id).Amplify_Volume = volume;
					}
					break;
				}
			}
			catch
			{
			}
		}
	}
}
