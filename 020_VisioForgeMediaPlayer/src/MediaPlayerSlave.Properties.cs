/*
 * Exposes the media player's configuration and state as public properties, each backed by a field
 * of the class. Most setters just store their value, with no validation and no immediate effect on
 * playback from this code. There are two exceptions. Debug_Dir and Debug_Mode rebuild the NLog
 * configuration on every set. The three Screen_Zoom properties also push the new value into
 * dsMainScreen and refresh the renderer against dsFilterGraph whenever Status is not Free. Status
 * can only be changed from inside the class.
 */
using DirectShowLib;
using NLog;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using VisioForge.Types;
using IPersistFile = System.Runtime.InteropServices.ComTypes.IPersistFile;
namespace VisioForge.MediaPlayer
{
	public sealed partial class MediaPlayerSlave : IDisposable
	{
		/// <summary>
		/// Stores the flag only; nothing in this setter adds or removes audio effects.
		/// </summary>
		public bool Audio_Effects_Enabled
		{
			// NoInlining keeps each accessor a real method call that the JIT will not inline;
			// every getter and setter in this file carries the same attribute.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FAudioEffectsEnabled;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FAudioEffectsEnabled = value;
			}
		}
		/// <summary>
		/// Like the other audio flags, setting this only records the choice in its field.
		/// </summary>
		public bool Audio_Sample_Grabber_Enabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FAudioSampleGrabberEnabled;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FAudioSampleGrabberEnabled = value;
			}
		}
		public bool Audio_VUMeter_Enabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FAudioVUMeterEnabled;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FAudioVUMeterEnabled = value;
			}
		}
		/// <summary>
		/// Localizable(false) tells designer tooling not to treat this string as a localizable
		/// resource.
		/// </summary>
		[Localizable(false)]
		public string Debug_Dir
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.debugDir;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The field must be assigned before ConfigureNLog runs so the logging setup reads
				// the new directory. Every set reconfigures logging, even when the value is
				// unchanged.
				this.debugDir = value;
				this.ConfigureNLog();
			}
		}
		public bool Debug_Mode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.debugMode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Same order as Debug_Dir: the mode is stored first, then ConfigureNLog reapplies
				// logging with it, so toggling the flag takes effect without a separate call.
				this.debugMode = value;
				this.ConfigureNLog();
			}
		}
		/// <summary>
		/// Stored as given; an empty or null string is not rejected here.
		/// </summary>
		public string FilenameOrURL
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FFilenameOrURL;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FFilenameOrURL = value;
			}
		}
		/// <summary>
		/// Only a flag. Frame_Save_Resize_Width and Frame_Save_Resize_Height are kept in separate
		/// fields and are not checked against it.
		/// </summary>
		public bool Frame_Save_Resize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FFrameSaveResize;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FFrameSaveResize = value;
			}
		}
		/// <summary>
		/// Any int is accepted, including zero or negative values; no range check is made in this
		/// accessor.
		/// </summary>
		public int Frame_Save_Resize_Height
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FFrameSaveResizeHeight;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FFrameSaveResizeHeight = value;
			}
		}
		public int Frame_Save_Resize_Width
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FFrameSaveResizeWidth;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FFrameSaveResizeWidth = value;
			}
		}
		/// <summary>
		/// A double with no bounds check, so zero or negative ratios are stored as given.
		/// </summary>
		public double Frame_Save_ZoomRatio
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FFrameSaveZoomRatio;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FFrameSaveZoomRatio = value;
			}
		}
		/// <summary>
		/// The two flip flags are independent, so both can be true at once.
		/// </summary>
		public bool Screen_Flip_Horizontal
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FScreenFlipHorizontal;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FScreenFlipHorizontal = value;
			}
		}
		public bool Screen_Flip_Vertical
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FScreenFlipVertical;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FScreenFlipVertical = value;
			}
		}
		/// <summary>
		/// Stored only; unlike the zoom settings, changing it does not call UpdateRenderer.
		/// </summary>
		public bool Screen_Stretch
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FScreenStretch;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FScreenStretch = value;
			}
		}
		/// <summary>
		/// Stores the chosen renderer. This setter does not rebuild or update the running graph.
		/// </summary>
		public VFVideoRenderer Video_Renderer
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FVideoRenderer;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FVideoRenderer = value;
			}
		}
		/// <summary>
		/// Unlike the shift properties, this setter is wrapped in a try with an empty catch, so a
		/// failing renderer update never reaches the caller.
		/// </summary>
		public int Screen_Zoom_Ratio
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FScreenZoomRatio;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				try
				{
					// The field is written first and stays written even if applying it throws, so
					// the getter returns the requested ratio rather than the one actually shown.
					this.FScreenZoomRatio = value;
					// When Status is Free only the field changes; dsMainScreen and dsFilterGraph
					// are left untouched.
					if (this.Status != VFMediaPlayerStatus.Free)
					{
						// The ratio goes onto dsMainScreen before UpdateRenderer is called, so the
						// update uses the new value.
						this.dsMainScreen.ZoomRatio = value;
						this.dsMainScreen.UpdateRenderer(this.dsFilterGraph);
					}
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// Works like Screen_Zoom_Ratio but without a try/catch. An exception from dsMainScreen or
		/// UpdateRenderer propagates to the caller after the field has already been changed.
		/// </summary>
		public int Screen_Zoom_ShiftX
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FScreenZoomShiftX;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FScreenZoomShiftX = value;
				// Example: setting 20 while Status is not Free sets the field to 20, sets
				// dsMainScreen.ZoomShiftX to 20, then calls UpdateRenderer(dsFilterGraph); while
				// Free only the field becomes 20.
				if (this.Status != VFMediaPlayerStatus.Free)
				{
					this.dsMainScreen.ZoomShiftX = value;
					this.dsMainScreen.UpdateRenderer(this.dsFilterGraph);
				}
			}
		}
		/// <summary>
		/// Vertical counterpart of Screen_Zoom_ShiftX, with the same order of steps and the same
		/// lack of exception handling.
		/// </summary>
		public int Screen_Zoom_ShiftY
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FScreenZoomShiftY;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FScreenZoomShiftY = value;
				if (this.Status != VFMediaPlayerStatus.Free)
				{
					this.dsMainScreen.ZoomShiftY = value;
					this.dsMainScreen.UpdateRenderer(this.dsFilterGraph);
				}
			}
		}
		/// <summary>
		/// Holds the COM stream reference. Source_Mode and Source_Stream_Size are separate fields,
		/// and no check here ensures they match this stream.
		/// </summary>
		public IStream Source_Stream
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FSourceStream;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FSourceStream = value;
			}
		}
		/// <summary>
		/// Stored only; setting it does not load or reopen a source.
		/// </summary>
		public VFMediaPlayerSource Source_Mode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FSourceMode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FSourceMode = value;
			}
		}
		/// <summary>
		/// An int, so sizes beyond int.MaxValue cannot be expressed through this property; negative
		/// values are not rejected.
		/// </summary>
		public int Source_Stream_Size
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FSourceStreamSize;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FSourceStreamSize = value;
			}
		}
		/// <summary>
		/// The setter is private, so callers can only read Status. The zoom setters read it to
		/// decide whether to touch the renderer.
		/// </summary>
		public VFMediaPlayerStatus Status
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FStatus;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				this.FStatus = value;
			}
		}
		/// <summary>
		/// The mode string and Video_Renderer_Deinterlace_UseDefault are independent fields; this
		/// code does not enforce which one wins.
		/// </summary>
		public string Video_Renderer_Deinterlace_Mode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FVideoRendererDeinterlaceMode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FVideoRendererDeinterlaceMode = value;
			}
		}
		public bool Video_Renderer_Deinterlace_UseDefault
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FVideoRendererDeinterlaceUseDefault;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FVideoRendererDeinterlaceUseDefault = value;
			}
		}
		/// <summary>
		/// Active flag for the selection; Selection_Start and Selection_Stop are kept separately.
		/// </summary>
		public bool Selection_Active
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FSelectionActive;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FSelectionActive = value;
			}
		}
		/// <summary>
		/// No check keeps Start at or below Selection_Stop; any pair of ints is accepted.
		/// </summary>
		public int Selection_Start
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FSelectionStart;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FSelectionStart = value;
			}
		}
		public int Selection_Stop
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FSelectionStop;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FSelectionStop = value;
			}
		}
		/// <summary>
		/// The audio and video presence flags are plain stored values and are not derived from
		/// Source_Stream here.
		/// </summary>
		public bool Source_Stream_AudioPresent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FSourceStreamAudioPresent;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FSourceStreamAudioPresent = value;
			}
		}
		public bool Source_Stream_VideoPresent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FSourceStreamVideoPresent;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FSourceStreamVideoPresent = value;
			}
		}
		/// <summary>
		/// Stored as a string; an empty or unknown value is not validated in this setter.
		/// </summary>
		public string Video_Decoder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FVideoDecoder;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FVideoDecoder = value;
			}
		}
		/// <summary>
		/// Records the flag only, like Audio_Effects_Enabled.
		/// </summary>
		public bool Video_Effects_Enabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FVideoEffectsEnabled;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FVideoEffectsEnabled = value;
			}
		}
		/// <summary>
		/// The four compare flags are independent, so any combination, including all false, is
		/// accepted here.
		/// </summary>
		public bool MotionDetection_Compare_Blue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FMotionDetectionCompareBlue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FMotionDetectionCompareBlue = value;
			}
		}
		public bool MotionDetection_Compare_Green
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FMotionDetectionCompareGreen;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FMotionDetectionCompareGreen = value;
			}
		}
		public bool MotionDetection_Compare_Greyscale
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FMotionDetectionCompareGreyscale;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FMotionDetectionCompareGreyscale = value;
			}
		}
		public bool MotionDetection_Compare_Red
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FMotionDetectionCompareRed;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FMotionDetectionCompareRed = value;
			}
		}
		/// <summary>
		/// Enable flag; its threshold lives in MotionDetection_DropFrames_Threshold and is not
		/// checked against it.
		/// </summary>
		public bool MotionDetection_DropFrames_Enabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FMotionDetectionDropFramesEnabled;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FMotionDetectionDropFramesEnabled = value;
			}
		}
		/// <summary>
		/// Any int is accepted with no range check.
		/// </summary>
		public int MotionDetection_DropFrames_Threshold
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FMotionDetectionDropFramesThreshold;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FMotionDetectionDropFramesThreshold = value;
			}
		}
		public bool MotionDetection_Enabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FMotionDetectionEnabled;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FMotionDetectionEnabled = value;
			}
		}
		/// <summary>
		/// Zero or negative intervals are stored unchanged.
		/// </summary>
		public int MotionDetection_FrameInterval
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FMotionDetectionFrameInterval;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FMotionDetectionFrameInterval = value;
			}
		}
		/// <summary>
		/// Kept as an int, unlike AForge_Motion_Detection_HighlightColor, which is a Color; the two
		/// are separate fields.
		/// </summary>
		public int MotionDetection_Highlight_Color
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FMotionDetectionHighlightColor;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FMotionDetectionHighlightColor = value;
			}
		}
		public bool MotionDetection_Highlight_Enabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FMotionDetectionHighlightEnabled;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FMotionDetectionHighlightEnabled = value;
			}
		}
		/// <summary>
		/// No bounds are enforced on this threshold.
		/// </summary>
		public int MotionDetection_Highlight_Threshold
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FMotionDetectionHighlightThreshold;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FMotionDetectionHighlightThreshold = value;
			}
		}
		/// <summary>
		/// Matrix height and width are stored separately, and zero or negative sizes are not
		/// rejected here.
		/// </summary>
		public int MotionDetection_Matrix_Height
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FMotionDetectionMatrixHeight;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FMotionDetectionMatrixHeight = value;
			}
		}
		public int MotionDetection_Matrix_Width
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FMotionDetectionMatrixWidth;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FMotionDetectionMatrixWidth = value;
			}
		}
		/// <summary>
		/// Stores the flag only; this setter creates no extra screens.
		/// </summary>
		public bool MultiScreen_Enabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FMultiScreenEnabled;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FMultiScreenEnabled = value;
			}
		}
		/// <summary>
		/// The AForge_Motion_Detection_ settings form a group separate from the MotionDetection_
		/// ones; nothing in this file links or syncs the two groups.
		/// </summary>
		public bool AForge_Motion_Detection_Enabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FAForgeMotionDetectionEnabled;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FAForgeMotionDetectionEnabled = value;
			}
		}
		/// <summary>
		/// Processor and detector types are independent enum fields; no combination is rejected
		/// here.
		/// </summary>
		public AFMotionProcessorType AForge_Motion_Detection_ProcessorType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FAForgeMotionDetectionProcessorType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FAForgeMotionDetectionProcessorType = value;
			}
		}
		public AFMotionDetectorType AForge_Motion_Detection_DetectorType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FAForgeMotionDetectionDetectorType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FAForgeMotionDetectionDetectorType = value;
			}
		}
		/// <summary>
		/// Any int, including negative, is stored as given.
		/// </summary>
		public int AForge_Motion_Detection_DifferenceThreshold
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FAForgeMotionDetectionDifferenceThreshold;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FAForgeMotionDetectionDifferenceThreshold = value;
			}
		}
		public bool AForge_Motion_Detection_SuppressNoise
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FAForgeMotionDetectionSuppressNoise;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FAForgeMotionDetectionSuppressNoise = value;
			}
		}
		public bool AForge_Motion_Detection_KeepObjectsEdges
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FAForgeMotionDetectionKeepObjectsEdges;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FAForgeMotionDetectionKeepObjectsEdges = value;
			}
		}
		/// <summary>
		/// A System.Drawing.Color value.
		/// </summary>
		public Color AForge_Motion_Detection_HighlightColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FAForgeMotionDetectionHighlightColor;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FAForgeMotionDetectionHighlightColor = value;
			}
		}
		public bool AForge_Motion_Detection_HighlightMotionRegions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FAForgeMotionDetectionHighlightMotionRegions;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FAForgeMotionDetectionHighlightMotionRegions = value;
			}
		}
		/// <summary>
		/// Minimum object height and width are separate fields with no validation against each
		/// other or the frame size.
		/// </summary>
		public int AForge_Motion_Detection_MinObjectsHeight
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FAForgeMotionDetectionMinObjectsHeight;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FAForgeMotionDetectionMinObjectsHeight = value;
			}
		}
		public int AForge_Motion_Detection_MinObjectsWidth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FAForgeMotionDetectionMinObjectsWidth;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FAForgeMotionDetectionMinObjectsWidth = value;
			}
		}
		/// <summary>
		/// Grid height and width are stored independently, and zero is not rejected.
		/// </summary>
		public int AForge_Motion_Detection_GridHeight
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FAForgeMotionDetectionGridHeight;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FAForgeMotionDetectionGridHeight = value;
			}
		}
		public int AForge_Motion_Detection_GridWidth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FAForgeMotionDetectionGridWidth;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FAForgeMotionDetectionGridWidth = value;
			}
		}
		/// <summary>
		/// Stored flag only, like the other AForge highlight options.
		/// </summary>
		public bool AForge_Motion_Detection_HighlightMotionGrid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.FAForgeMotionDetectionHighlightMotionGrid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.FAForgeMotionDetectionHighlightMotionGrid = value;
			}
		}
	}
}
