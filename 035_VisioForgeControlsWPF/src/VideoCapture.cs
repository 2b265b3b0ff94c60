namespace VisioForge.Controls.WPF
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Interop;
	using System.Windows.Media;
	using VisioForge.Controls.VideoCapture;
	using VisioForge.Types;

	/// <summary>
	/// Video Capture video control.
	/// </summary>
	public sealed partial class VideoCapture : System.Windows.Controls.Grid, IDisposable
	{
		#region PROPERTIES

		/// <summary>
		/// Gets or sets the MPEG audio decoder.
		/// </summary>
		/// <value>
		/// The MPEG audio decoder.
		/// </value>
		[Category("Main")]
		public string MPEG_Audio_Decoder
		{
			// Like nearly every property in this region, this keeps no state on the control and
			// passes straight through to Core. Reads therefore show the engine's current value.
			// The only values held here are Video_Renderer and the cached background colour.
			get
			{
				return this.Core.MPEG_Audio_Decoder;
			}

			set
			{
				this.Core.MPEG_Audio_Decoder = value;
			}
		}

		/// <summary>
		/// Gets or sets the MPEG video decoder.
		/// </summary>
		/// <value>
		/// The MPEG video decoder.
		/// </value>
		[Category("Main")]
		public string MPEG_Video_Decoder
		{
			get
			{
				return this.Core.MPEG_Video_Decoder;
			}

			set
			{
				this.Core.MPEG_Video_Decoder = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [MultiScreen_ Enabled].
		/// </summary>
		/// <value>MultiScreen enabled.</value>
		[Category("Main")]
		public bool MultiScreen_Enabled
		{
			get
			{
				return this.Core.MultiScreen_Enabled;
			}

			set
			{
				this.Core.MultiScreen_Enabled = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [network streaming audio enabled].
		/// </summary>
		/// <value><c>true</c> if audio streaming enabled; otherwise, <c>false</c>.</value>
		[Category("Network streaming")]
		public bool Network_Streaming_Audio_Enabled
		{
			get
			{
				return this.Core.Network_Streaming_Audio_Enabled;
			}

			set
			{
				this.Core.Network_Streaming_Audio_Enabled = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [network streaming enabled].
		/// </summary>
		/// <value><c>true</c> if streaming is enabled; otherwise, <c>false</c>.</value>
		[Category("Network streaming")]
		public bool Network_Streaming_Enabled
		{
			get
			{
				return this.Core.Network_Streaming_Enabled;
			}

			set
			{
				this.Core.Network_Streaming_Enabled = value;
			}
		}

		/// <summary>
		/// Gets or sets the output format of the file for network streaming.
		/// </summary>
		/// <value>Output network streaming format.</value>
		[Category("Network streaming")]
		public VFNetworkStreamingFormat Network_Streaming_Format
		{
			get
			{
				return this.Core.Network_Streaming_Format;
			}

			set
			{
				this.Core.Network_Streaming_Format = value;
			}
		}

		/// <summary>
		/// Gets or sets the network streaming WMV max clients.
		/// </summary>
		/// <value>Network streaming WMV max clients.</value>
		[Category("Network streaming")]
		public int Network_Streaming_WMV_Maximum_Clients
		{
			get
			{
				return this.Core.Network_Streaming_WMV_Maximum_Clients;
			}

			// No lower or upper bound is applied here, so zero or negative counts reach Core
			// unchanged.
			set
			{
				this.Core.Network_Streaming_WMV_Maximum_Clients = value;
			}
		}

		/// <summary>
		/// Gets or sets the network port for network streaming.
		/// </summary>
		/// <value>Network streaming network port.</value>
		[Category("Network streaming")]
		public int Network_Streaming_Network_Port
		{
			get
			{
				return this.Core.Network_Streaming_Network_Port;
			}

			// The int is passed to Core unchecked. Nothing here enforces the TCP port range of 0
			// to 65535 or rejects negative values.
			set
			{
				this.Core.Network_Streaming_Network_Port = value;
			}
		}

		/// <summary>
		/// Gets or sets the network streaming URL.
		/// </summary>
		/// <value>Network streaming URL.</value>
		[Category("Network streaming")]
		public string Network_Streaming_URL
		{
			get
			{
				return this.Core.Network_Streaming_URL;
			}

			set
			{
				this.Core.Network_Streaming_URL = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [network streaming WMV use main WMV settings].
		/// </summary>
		/// <value><c>true</c> if use main WMV settings; otherwise, <c>false</c>.</value>
		[Category("Network streaming")]
		public bool Network_Streaming_WMV_UseMain_WMV_Settings
		{
			get
			{
				return this.Core.Network_Streaming_WMV_UseMain_WMV_Settings;
			}

			set
			{
				this.Core.Network_Streaming_WMV_UseMain_WMV_Settings = value;
			}
		}

		/// <summary>
		/// Gets or sets the network streaming WMV profile file name.
		/// </summary>
		/// <value>Network streaming WMV profile file name.</value>
		[Category("Network streaming")]
		public string Network_Streaming_WMV_Profile_FileName
		{
			get
			{
				return this.Core.Network_Streaming_WMV_Profile_FileName;
			}

			set
			{
				this.Core.Network_Streaming_WMV_Profile_FileName = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether output to Virtual Camera is enabled.
		/// </summary>
		[Category("Virtual camera")]
		public bool Virtual_Camera_Output_Enabled
		{
			get
			{
				return Core.Virtual_Camera_Output_Enabled;
			}

			set
			{
				Core.Virtual_Camera_Output_Enabled = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether output to Decklink is enabled.
		/// </summary>
		[Category("Decklink")]
		public bool Decklink_Output_Enabled
		{
			get
			{
				return Core.Decklink_Output_Enabled;
			}

			set
			{
				Core.Decklink_Output_Enabled = value;
			}
		}

		/// <summary>
		///  Gets or sets a value indicating whether use DV encoding.
		/// </summary>
		[Category("Decklink")]
		public bool Decklink_Output_DV_Encoding
		{
			get
			{
				return Core.Decklink_Output_DV_Encoding;
			}

			set
			{
				Core.Decklink_Output_DV_Encoding = value;
			}
		}

		/// <summary>
		/// Gets or sets the analog output type.
		/// </summary>
		[Category("Decklink")]
		public DecklinkAnalogOutput Decklink_Output_AnalogOutput
		{
			get
			{
				return Core.Decklink_Output_AnalogOutput;
			}

			set
			{
				Core.Decklink_Output_AnalogOutput = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether use IRE (NTSC)   7.5whitelevel or 10IRE black level (NTSC) flag.
		/// </summary>
		[Category("Decklink")]
		public bool Decklink_Output_AnalogOutputIREUSA
		{
			get
			{
				return Core.Decklink_Output_AnalogOutputIREUSA;
			}

			set
			{
				Core.Decklink_Output_AnalogOutputIREUSA = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether use SMPTE   64to 960 for 8-bit video or 256to 3760 for 10-bit video flag.
		/// </summary>
		[Category("Decklink")]
		public bool Decklink_Output_AnalogOutputSMPTE
		{
			get
			{
				return Core.Decklink_Output_AnalogOutputSMPTE;
			}

			set
			{
				Core.Decklink_Output_AnalogOutputSMPTE = value;
			}
		}

		/// <summary>
		/// Gets or sets the Dual Link Output Mode.
		/// </summary>
		[Category("Decklink")]
		public DecklinkDualLinkMode Decklink_Output_DualLinkOutputMode
		{
			get
			{
				return Core.Decklink_Output_DualLinkOutputMode;
			}

			set
			{
				Core.Decklink_Output_DualLinkOutputMode = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the fill method used when correcting frames not received in a specified timeframe.
		/// </summary>
		[Category("Decklink")]
		public DecklinkSingleFieldOutputForSynchronousFrames Decklink_Output_SingleFieldOutputForSynchronousFrames
		{
			get
			{
				return Core.Decklink_Output_SingleFieldOutputForSynchronousFrames;
			}

			set
			{
				Core.Decklink_Output_SingleFieldOutputForSynchronousFrames = value;
			}
		}

		/// <summary>
		/// Gets or sets the HDTV Pulldown On Output.
		/// </summary>
		[Category("Decklink")]
		public DecklinkHDTVPulldownOnOutput Decklink_Output_HDTVPulldownOnOutput
		{
			get
			{
				return Core.Decklink_Output_HDTVPulldownOnOutput;
			}

			set
			{
				Core.Decklink_Output_HDTVPulldownOnOutput = value;
			}
		}

		/// <summary>
		/// Gets or sets, black to VTR/deck in capture enabled.
		/// </summary>
		[Category("Decklink")]
		public DecklinkBlackToDeckInCapture Decklink_Output_BlackToDeckInCapture
		{
			get
			{
				return Core.Decklink_Output_BlackToDeckInCapture;
			}

			set
			{
				Core.Decklink_Output_BlackToDeckInCapture = value;
			}
		}

		/// <summary>
		/// Gets or sets the Video Output Down-Conversion Mode.
		/// </summary>
		[Category("Decklink")]
		public DecklinkVideoOutputDownConversionMode Decklink_Output_VideoOutputDownConversionMode
		{
			get
			{
				return Core.Decklink_Output_VideoOutputDownConversionMode;
			}

			set
			{
				Core.Decklink_Output_VideoOutputDownConversionMode = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether Video Output Down-Conversion analog used.
		/// </summary>
		[Category("Decklink")]
		public bool Decklink_Output_VideoOutputDownConversionModeAnalogUsed
		{
			get
			{
				return Core.Decklink_Output_VideoOutputDownConversionModeAnalogUsed;
			}

			set
			{
				Core.Decklink_Output_VideoOutputDownConversionModeAnalogUsed = value;
			}
		}

		/// <summary>
		/// Gets or sets the Decklink input interface.
		/// </summary>
		[Category("Decklink")]
		public DecklinkInput Decklink_Input
		{
			get
			{
				return Core.Decklink_Input;
			}

			set
			{
				Core.Decklink_Input = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether use IRE (NTSC)  7.5 whitelevel or 10IRE black level (NTSC) flag.
		/// </summary>
		[Category("Decklink")]
		public bool Decklink_Input_IREUSA
		{
			get
			{
				return Core.Decklink_Input_IREUSA;
			}

			set
			{
				Core.Decklink_Input_IREUSA = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether use SMPTE   64to 960 for 8-bit video or 256to 3760 for 10-bit video flag.
		/// </summary>
		[Category("Decklink")]
		public bool Decklink_Input_SMPTE
		{
			get
			{
				return Core.Decklink_Input_SMPTE;
			}

			set
			{
				Core.Decklink_Input_SMPTE = value;
			}
		}

		/// <summary>
		/// Gets or sets the capture timecode source.
		/// </summary>
		[Category("Decklink")]
		public DecklinkCaptureTimecodeSource Decklink_Input_Capture_Timecode_Source
		{
			get
			{
				return Core.Decklink_Input_Capture_Timecode_Source;
			}

			set
			{
				Core.Decklink_Input_Capture_Timecode_Source = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [video still frames grabber enabled].
		/// </summary>
		[Category("Main")]
		public bool Video_Still_Frames_Grabber_Enabled
		{
			get
			{
				return Core.Video_Still_Frames_Grabber_Enabled;
			}

			set
			{
				Core.Video_Still_Frames_Grabber_Enabled = value;
			}
		}

		/// <summary>
		/// Gets or sets the main output file name.
		/// </summary>
		[Category("Main")]
		public string Output_Filename
		{
			get
			{
				return Core.Output_Filename;
			}

			set
			{
				Core.Output_Filename = value;
			}
		}

		/// <summary>
		/// Gets or sets the main output file format.
		/// </summary>
		[Category("Main")]
		public VFVideoCaptureOutputFormat Output_Format
		{
			get
			{
				return Core.Output_Format_Type;
			}

			set
			{
				Core.Output_Format_Type = value;
			}
		}

		/// <summary>
		/// Gets or sets the PIP mode.
		/// </summary>
		[Category("Picture-In-Picture")]
		public VFPIPMode PIP_Mode
		{
			get
			{
				return Core.PIP_Mode;
			}

			set
			{
				Core.PIP_Mode = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether add sample grabbers for PIP sources.
		/// </summary>
		[Category("Picture-In-Picture")]
		public bool PIP_AddSampleGrabbers
		{
			get
			{
				return Core.PIP_AddSampleGrabbers;
			}

			set
			{
				Core.PIP_AddSampleGrabbers = value;
			}
		}

		/// <summary>
		/// Gets or sets the bottom boundary of the screen capture region.
		/// </summary>
		[Category("Screen capture")]
		public int Screen_Capture_Bottom
		{
			get
			{
				return Core.Screen_Capture_Bottom;
			}

			set
			{
				Core.Screen_Capture_Bottom = value;
			}
		}

		/// <summary>
		/// Gets or sets the screen capture frame rate.
		/// </summary>
		[Category("Screen capture")]
		public double Screen_Capture_FrameRate
		{
			get
			{
				return Core.Screen_Capture_FrameRate;
			}

			set
			{
				Core.Screen_Capture_FrameRate = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [screen capture full screen].
		/// </summary>
		[Category("Screen capture")]
		public bool Screen_Capture_FullScreen
		{
			get
			{
				return Core.Screen_Capture_FullScreen;
			}

			set
			{
				Core.Screen_Capture_FullScreen = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether capture and draw mouse cursor in desktop capture.
		/// </summary>
		[Category("Screen capture")]
		public bool Screen_Capture_Grab_Mouse_Cursor
		{
			get
			{
				return Core.Screen_Capture_Grab_Mouse_Cursor;
			}

			set
			{
				Core.Screen_Capture_Grab_Mouse_Cursor = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether use DXGI desktop duplication engine.
		/// </summary>
		[Category("Screen capture")]
		public bool Screen_Capture_AllowDesktopDuplicationEngine
		{
			get
			{
				return Core.Screen_Capture_AllowDesktopDuplicationEngine;
			}

			set
			{
				Core.Screen_Capture_AllowDesktopDuplicationEngine = value;
			}
		}

		/// <summary>
		/// Gets or sets the left coordinate of the screen capture region.
		/// </summary>
		[Category("Screen capture")]
		public int Screen_Capture_Left
		{
			get
			{
				return Core.Screen_Capture_Left;
			}

			// Left, Top, Right and Bottom are set one at a time, with no check here that Left <
			// Right or Top < Bottom. A region is only consistent once all four are set.
			set
			{
				Core.Screen_Capture_Left = value;
			}
		}

		/// <summary>
		/// Gets or sets the right boundary of the screen capture region.
		/// </summary>
		[Category("Screen capture")]
		public int Screen_Capture_Right
		{
			get
			{
				return Core.Screen_Capture_Right;
			}

			set
			{
				Core.Screen_Capture_Right = value;
			}
		}

		/// <summary>
		/// Gets or sets the top boundary of the screen capture region.
		/// </summary>
		[Category("Screen capture")]
		public int Screen_Capture_Top
		{
			get
			{
				return Core.Screen_Capture_Top;
			}

			set
			{
				Core.Screen_Capture_Top = value;
			}
		}

		/// <summary>
		/// Gets or sets the display index when some display selected for capture. By default 0 is the main display.
		/// </summary>
		[Category("Screen capture")]
		public int Screen_Capture_Display_Index
		{
			get
			{
				return Core.Screen_Capture_Display_Index;
			}

			set
			{
				Core.Screen_Capture_Display_Index = value;
			}
		}

		/// <summary>
		/// Gets or sets the screen capture mode.
		/// </summary>
		[Category("Screen capture")]
		public VFScreenCaptureMode Screen_Capture_Mode
		{
			get
			{
				return Core.Screen_Capture_Mode;
			}

			set
			{
				Core.Screen_Capture_Mode = value;
			}
		}

		/// <summary>
		/// Gets or sets the screen capture window handle.
		/// </summary>
		[Category("Screen capture")]
		public IntPtr Screen_Capture_Window_Handle
		{
			get
			{
				return Core.Screen_Capture_Window_Handle;
			}

			set
			{
				Core.Screen_Capture_Window_Handle = value;
			}
		}

		/// <summary>
		/// Gets the video capture status.
		/// </summary>
		[Category("Main")]
		public VFVideoCaptureStatus Status
		{
			// Status has no setter. It is read from Core each time, so two reads in a row can
			// differ while capture starts or stops.
			get
			{
				return Core.Status;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [start delay enabled].
		/// </summary>
		[Category("Main")]
		public bool Start_DelayEnabled
		{
			get
			{
				return Core.Start_DelayEnabled;
			}

			set
			{
				Core.Start_DelayEnabled = value;
			}
		}

		/// <summary>
		/// Gets the TV tuner audio frequency.
		/// </summary>
		[Category("TV Tuner")]
		public int TVTuner_AudioFrequency
		{
			// Read-only and refreshed from Core on each read. It cannot be written directly
			// through this control.
			get
			{
				return Core.TVTuner_AudioFrequency;
			}
		}

		/// <summary>
		/// Gets the TV tuner audio sub channel.
		/// </summary>
		[Category("TV Tuner")]
		public VFTVTunerSubChannel TVTuner_AudioSubChannel
		{
			get
			{
				return Core.TVTuner_AudioSubChannel;
			}
		}

		/// <summary>
		/// Gets or sets the TV tuner channel.
		/// </summary>
		[Category("TV Tuner")]
		public int TVTuner_Channel
		{
			get
			{
				return Core.TVTuner_Channel;
			}

			// The channel is not clamped to TVTuner_ChannelMin..TVTuner_ChannelMax here. An
			// out-of-range number goes to Core as given.
			set
			{
				Core.TVTuner_Channel = value;
			}
		}

		/// <summary>
		/// Gets the maximum channel number.
		/// </summary>
		[Category("TV Tuner")]
		public int TVTuner_ChannelMax
		{
			get
			{
				return Core.TVTuner_ChannelMax;
			}
		}

		/// <summary>
		/// Gets the minimum channel number.
		/// </summary>
		[Category("TV Tuner")]
		public int TVTuner_ChannelMin
		{
			get
			{
				return Core.TVTuner_ChannelMin;
			}
		}

		/// <summary>
		/// Gets or sets the TV tuner country.
		/// </summary>
		[Category("TV Tuner")]
		public string TVTuner_Country
		{
			get
			{
				return Core.TVTuner_Country;
			}

			set
			{
				Core.TVTuner_Country = value;
			}
		}

		/// <summary>
		/// Gets list of available country names for current TV Tuner.
		/// </summary>
		[Category("TV Tuner")]
		public List<string> TVTuner_Countries
		{
			// Every read calls Core.TVTuner_Countries() again, and no list is kept here. Read it
			// once into a local instead of reading it inside a loop or binding that polls.
			get
			{
				return Core.TVTuner_Countries();
			}
		}

		/// <summary>
		/// Gets list of installed TV Tuner devices.
		/// </summary>
		[Category("TV Tuner")]
		public List<string> TVTuner_Devices
		{
			// Every read calls Core.TVTuner_Devices() again. Two reads may return different list
			// instances, so compare contents, not references.
			get
			{
				return Core.TVTuner_Devices();
			}
		}

		/// <summary>
		/// Gets or sets the start frequency for FM tuning.
		/// </summary>
		[Category("TV Tuner")]
		public int TVTuner_FM_Tuning_StartFrequency
		{
			get
			{
				return Core.TVTuner_FM_Tuning_StartFrequency;
			}

			// No check is made here that the start frequency is at or below
			// TVTuner_FM_Tuning_StopFrequency.
			set
			{
				Core.TVTuner_FM_Tuning_StartFrequency = value;
			}
		}

		/// <summary>
		/// Gets or sets the step for auto tuning.
		/// </summary>
		[Category("TV Tuner")]
		public int TVTuner_FM_Tuning_Step
		{
			get
			{
				return Core.TVTuner_FM_Tuning_Step;
			}

			// The step is passed through without a check for zero or a negative value. Any guard
			// against an endless or reversed scan has to come from Core.
			set
			{
				Core.TVTuner_FM_Tuning_Step = value;
			}
		}

		/// <summary>
		/// Gets or sets the stop frequency for FM tuning.
		/// </summary>
		[Category("TV Tuner")]
		public int TVTuner_FM_Tuning_StopFrequency
		{
			get
			{
				return Core.TVTuner_FM_Tuning_StopFrequency;
			}

			set
			{
				Core.TVTuner_FM_Tuning_StopFrequency = value;
			}
		}

		/// <summary>
		/// Gets or sets the TV tuner frequency.
		/// </summary>
		[Category("TV Tuner")]
		public int TVTuner_Frequency
		{
			get
			{
				return Core.TVTuner_Frequency;
			}

			set
			{
				Core.TVTuner_Frequency = value;
			}
		}

		/// <summary>
		/// Gets or sets the TV tuner input type.
		/// </summary>
		[Category("TV Tuner")]
		public string TVTuner_InputType
		{
			get
			{
				return Core.TVTuner_InputType;
			}

			set
			{
				Core.TVTuner_InputType = value;
			}
		}

		/// <summary>
		/// Gets or sets the TV tuner mode.
		/// </summary>
		[Category("TV Tuner")]
		public string TVTuner_Mode
		{
			get
			{
				return Core.TVTuner_Mode.ToString();
			}

			set
			{
				Core.TVTuner_Mode = Enum.TryParse(value, out VFTVTunerMode mode) ? mode : VFTVTunerMode.Default;
			}
		}

		/// <summary>
		/// Gets or sets the name of this TV tuner.
		/// </summary>
		[Category("TV Tuner")]
		public string TVTuner_Name
		{
			get
			{
				return Core.TVTuner_Name;
			}

			set
			{
				Core.TVTuner_Name = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether tuner has active signal.
		/// </summary>
		[Category("TV Tuner")]
		public bool TVTuner_Signal
		{
			// Read-only and reread from Core on every access. A cached copy may already be out of
			// date.
			get
			{
				return Core.TVTuner_Signal;
			}
		}

		/// <summary>
		/// Gets or sets the TV tuner format.
		/// </summary>
		[Category("TV Tuner")]
		public VFTVTunerVideoFormat TVTuner_TVFormat
		{
			get
			{
				return Core.TVTuner_TVFormat;
			}

			set
			{
				Core.TVTuner_TVFormat = value;
			}
		}

		/// <summary>
		/// Gets the TV tuner video frequency.
		/// </summary>
		[Category("TV Tuner")]
		public int TVTuner_VideoFrequency
		{
			// Read-only. The value comes from Core each time it is read, so it reflects the
			// engine's current tuning.
			get
			{
				return Core.TVTuner_VideoFrequency;
			}
		}

		/// <summary>
		/// Gets the TV tuner video sub channel.
		/// </summary>
		[Category("TV Tuner")]
		public VFTVTunerSubChannel TVTuner_VideoSubChannel
		{
			get
			{
				return Core.TVTuner_VideoSubChannel;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether set compatibility flag for AVI files (RIFF instead of ON2).
		/// </summary>
		[Category("Video capture")]
		public bool Video_AVI_10_Compatibility
		{
			get
			{
				return Core.Video_AVI_10_Compatibility;
			}

			// This flag is one of several AVI settings passed straight to Core. It does not change
			// Video_AVI_Interleaving.
			set
			{
				Core.Video_AVI_10_Compatibility = value;
			}
		}

		/// <summary>
		/// Gets or sets the AVI output interleaving mode.
		/// </summary>
		[Category("Video capture")]
		public VFAVIInterleaving Video_AVI_Interleaving
		{
			get
			{
				return Core.Video_AVI_Interleaving;
			}

			set
			{
				Core.Video_AVI_Interleaving = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the video device.
		/// </summary>
		[Category("Video source")]
		public string Video_CaptureDevice
		{
			get
			{
				return Core.Video_CaptureDevice;
			}

			set
			{
				Core.Video_CaptureDevice = value;
			}
		}

		/// <summary>
		/// Read-only and taken from Core on every read, with no value held here. There is no
		/// setter, so the incoming height cannot be forced through this property.
		/// </summary>
		[Category("Video source")]
		public int VideoInHeight => Core.VideoInHeight;

		/// <summary>
		/// Read-only and taken from Core on every read. It pairs with VideoInHeight, and both come
		/// from the engine rather than from Video_Resize_NewWidth.
		/// </summary>
		[Category("Video source")]
		public int VideoInWidth => Core.VideoInWidth;

		/// <summary>
		/// Gets or sets the video device path (for preferable filter instance).
		/// </summary>
		[Category("Video source")]
		public string Video_CaptureDevice_Path
		{
			get
			{
				return Core.Video_CaptureDevice_Path;
			}

			set
			{
				Core.Video_CaptureDevice_Path = value;
			}
		}

		/// <summary>
		/// Gets list of installed video capture devices.
		/// </summary>
		[Category("Video source")]
		public List<string> Video_CaptureDevices
		{
			// Every read calls Core.Video_CaptureDevices() again, and nothing is cached on the
			// control. Store the result before iterating it and then setting Video_CaptureDevice.
			get
			{
				return Core.Video_CaptureDevices().ConvertAll(device => device.Name);
			}
		}

		/// <summary>
		/// Gets or sets the video capture device internal MPEG encoder name.
		/// </summary>
		[Category("Video source")]
		public string Video_CaptureDevice_InternalMPEGEncoder_Name
		{
			get
			{
				return Core.Video_CaptureDevice_InternalMPEGEncoder_Name;
			}

			// The encoder name is passed to Core as given. Null or empty strings are not filtered
			// here.
			set
			{
				Core.Video_CaptureDevice_InternalMPEGEncoder_Name = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether video capture device is audio source.
		/// </summary>
		[Category("Video source")]
		public bool Video_CaptureDevice_IsAudioSource
		{
			get
			{
				return Core.Video_CaptureDevice_IsAudioSource;
			}

			// The flag is passed straight to Core. Nothing here changes or clears any audio device
			// selection.
			set
			{
				Core.Video_CaptureDevice_IsAudioSource = value;
			}
		}

		/// <summary>
		/// Gets or sets the video source format.
		/// </summary>
		[Category("Video source")]
		public string Video_CaptureFormat
		{
			// The public name differs from the engine's: this reads and writes
			// Core.Video_CaptureDevice_Format, not a member called Video_CaptureFormat.
			get
			{
				return Core.Video_CaptureDevice_Format;
			}

			set
			{
				Core.Video_CaptureDevice_Format = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether use best video source format.
		/// </summary>
		[Category("Video source")]
		public bool Video_CaptureFormat_UseBest
		{
			// Backed by Core.Video_CaptureDevice_Format_UseBest, so search for that name when
			// following this setting into the engine.
			get
			{
				return Core.Video_CaptureDevice_Format_UseBest;
			}

			set
			{
				Core.Video_CaptureDevice_Format_UseBest = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [video capture device use closed captions].
		/// </summary>
		[Category("Video source")]
		public bool Video_CaptureDevice_UseClosedCaptions
		{
			get
			{
				return Core.Video_CaptureDevice_UseClosedCaptions;
			}

			set
			{
				Core.Video_CaptureDevice_UseClosedCaptions = value;
			}
		}

		/// <summary>
		/// Gets or sets the AVI output video codec.
		/// </summary>
		[Category("Video capture")]
		public string Video_Codec
		{
			get
			{
				return Core.Video_Codec;
			}

			set
			{
				Core.Video_Codec = value;
			}
		}

		/// <summary>
		/// Gets the list of all available video codecs.
		/// </summary>
		[Category("Video capture")]
		public List<string> Video_Codecs
		{
			// Every read calls Core.Video_Codecs() again. Keep one result while filling a list and
			// choosing Video_Codec from it.
			get
			{
				return Core.Video_Codecs();
			}
		}

		/// <summary>
		/// Gets or sets the number of pixels to crop from the bottom of the video.
		/// </summary>
		[Category("Crop, resize and rotation")]
		public int Video_Crop_Bottom
		{
			get
			{
				return Core.Video_Crop_Bottom;
			}

			// The crop amounts are per-edge pixel counts and are passed on unchecked. Nothing here
			// stops Top plus Bottom, or Left plus Right, from reaching or exceeding the source
			// size. For example, a 640-wide source with Left 400 and Right 300 asks for a negative
			// width.
			set
			{
				Core.Video_Crop_Bottom = value;
			}
		}

		/// <summary>
		/// Gets or sets the number of pixels to crop from the left of the video.
		/// </summary>
		[Category("Crop, resize and rotation")]
		public int Video_Crop_Left
		{
			get
			{
				return Core.Video_Crop_Left;
			}

			set
			{
				Core.Video_Crop_Left = value;
			}
		}

		/// <summary>
		/// Gets or sets the number of pixels to crop from the right of the video.
		/// </summary>
		[Category("Crop, resize and rotation")]
		public int Video_Crop_Right
		{
			get
			{
				return Core.Video_Crop_Right;
			}

			set
			{
				Core.Video_Crop_Right = value;
			}
		}

		/// <summary>
		/// Gets or sets the number of pixels to crop from the top of the video.
		/// </summary>
		[Category("Crop, resize and rotation")]
		public int Video_Crop_Top
		{
			get
			{
				return Core.Video_Crop_Top;
			}

			set
			{
				Core.Video_Crop_Top = value;
			}
		}

		/// <summary>
		/// Gets or sets the rotation type.
		/// </summary>
		[Category("Crop, resize and rotation")]
		public VFRotateMode Video_Rotation
		{
			get
			{
				return Core.Video_Rotation;
			}

			set
			{
				Core.Video_Rotation = value;
			}
		}

		/// <summary>
		/// Gets or sets the video capture device frame rate in frames per second.
		/// </summary>
		[Category("Video source")]
		public double Video_FrameRate
		{
			// Backed by Core.Video_CaptureDevice_FrameRate. This is the device rate, separate from
			// Screen_Capture_FrameRate and WMV_Custom_Video_FrameRate, which have their own
			// fields.
			get
			{
				return Core.Video_CaptureDevice_FrameRate;
			}

			set
			{
				Core.Video_CaptureDevice_FrameRate = value;
			}
		}

		/// <summary>
		/// Gets or sets video renderer type.
		/// </summary>
		[Category("Video renderer")]
		public VFVideoRendererWPF Video_Renderer { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether use video flip horizontal.
		/// </summary>
		[Category("Video renderer")]
		public bool Video_Renderer_Flip_Horizontal
		{
			get
			{
				return Core.Video_Renderer_Flip_Horizontal;
			}

			set
			{
				Core.Video_Renderer_Flip_Horizontal = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether use video flip vertical.
		/// </summary>
		[Category("Video renderer")]
		public bool Video_Renderer_Flip_Vertical
		{
			get
			{
				return Core.Video_Renderer_Flip_Vertical;
			}

			set
			{
				Core.Video_Renderer_Flip_Vertical = value;
			}
		}

		/// <summary>
		/// Gets or sets the video renderer stretch mode.
		/// </summary>
		[Category("Video renderer")]
		public VFVideoRendererStretchMode Video_Renderer_StretchMode
		{
			get
			{
				return Core.Video_Renderer_StretchMode;
			}

			set
			{
				Core.Video_Renderer_StretchMode = value;
				// When WPFScreen is null, only Core receives the mode. This setter does not come
				// back later to apply it to WPFScreen, so the on-screen scaling keeps whatever
				// Stretch it already had.
				if (this.WPFScreen != null)
				{
					// Each engine stretch mode maps to a WPF Stretch value of the same meaning.
					// For a 1920x1080 picture in an 800x800 area, Letterbox/Uniform scales by
					// 800/1920 to 800x450, leaving 175-pixel bars above and below.
					// Crop/UniformToFill scales by 800/1080 to about 1422x800 and clips about 311
					// pixels from each side. Stretch/Fill draws 800x800 and does not keep the
					// aspect ratio.
					switch (value)
					{
						// A value outside these three cases leaves WPFScreen.Stretch as it was,
						// although Core has already been given the new value above.
						case VFVideoRendererStretchMode.Letterbox:
							this.WPFScreen.Stretch = System.Windows.Media.Stretch.Uniform;
							break;
						case VFVideoRendererStretchMode.Stretch:
							this.WPFScreen.Stretch = System.Windows.Media.Stretch.Fill;
							break;
						case VFVideoRendererStretchMode.LetterboxToFill:
							this.WPFScreen.Stretch = System.Windows.Media.Stretch.UniformToFill;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the video renderer zoom ratio.
		/// </summary>
		[Category("Video renderer")]
		public int Video_Renderer_Zoom_Ratio
		{
			get
			{
				return Core.Video_Renderer_Zoom_Ratio;
			}

			set
			{
				Core.Video_Renderer_Zoom_Ratio = value;
			}
		}

		/// <summary>
		/// Gets or sets the video renderer zoom shift X fraction.
		/// </summary>
		[Category("Video renderer")]
		public int Video_Renderer_Zoom_ShiftX
		{
			get
			{
				return Core.Video_Renderer_Zoom_ShiftX;
			}

			set
			{
				Core.Video_Renderer_Zoom_ShiftX = value;
			}
		}

		/// <summary>
		/// Gets or sets the video renderer zoom shift Y fraction.
		/// </summary>
		[Category("Video renderer")]
		public int Video_Renderer_Zoom_ShiftY
		{
			get
			{
				return Core.Video_Renderer_Zoom_ShiftY;
			}

			set
			{
				Core.Video_Renderer_Zoom_ShiftY = value;
			}
		}

		/// <summary>
		/// Gets or sets the background color for video renderer.
		/// </summary>
		/// <value>An System.Windows.Media.Color that represents the background color of the video renderer.</value>
		[Category("Video renderer")]
		public Color Video_Renderer_BackgroundColor
		{
			get
			{
				// The getter writes the cached field FVideoRendererBackgroundColor, and only when
				// the renderer is EVR. For Default and Sample_Grabber_Based it returns whatever
				// the field last held, which is the colour from the most recent EVR read or the
				// field's initial value.
				switch (Video_Renderer)
				{
					case VFVideoRendererWPF.EVR:
						// Refreshing the cache here means a later read, after Video_Renderer has
						// moved away from EVR, still returns the last colour Core reported.
						FVideoRendererBackgroundColor = ColorConv(Core.Video_Renderer_BackgroundColor);
						break;
					case VFVideoRendererWPF.Default:
						break;
					case VFVideoRendererWPF.Sample_Grabber_Based:
					default:
						break;
				}
				return FVideoRendererBackgroundColor;
			}

			set
			{
				// Only the EVR renderer passes the colour to Core. For the other renderers the
				// assignment has no effect and does not update the cached field, so a following
				// read returns the older colour. Set Video_Renderer before this property.
				switch (Video_Renderer)
				{
					case VFVideoRendererWPF.EVR:
						// ColorConv turns the WPF Color into the type that
						// Core.Video_Renderer_BackgroundColor takes. The getter uses the reverse
						// call.
						Core.Video_Renderer_BackgroundColor = ColorConv(value);
						break;
					case VFVideoRendererWPF.Default:
					case VFVideoRendererWPF.Sample_Grabber_Based:
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Gets or sets the video renderer image rotation angle (in degrees).
		/// </summary>
		[Category("Video renderer")]
		public int Video_Renderer_RotationAngle
		{
			get
			{
				return Core.Video_Renderer_RotationAngle;
			}

			set
			{
				Core.Video_Renderer_RotationAngle = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether video resizer is active.
		/// </summary>
		[Category("Crop, resize and rotation")]
		public bool Video_ResizeOrCrop_Enabled
		{
			get
			{
				return Core.Video_ResizeOrCrop_Enabled;
			}

			set
			{
				Core.Video_ResizeOrCrop_Enabled = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether letter-box is enabled.
		/// </summary>
		[Category("Crop, resize and rotation")]
		public bool Video_Resize_LetterBox
		{
			get
			{
				return Core.Video_Resize_LetterBox;
			}

			set
			{
				Core.Video_Resize_LetterBox = value;
			}
		}

		/// <summary>
		/// Gets or sets the video resizing mode.
		/// </summary>
		[Category("Crop, resize and rotation")]
		public VFResizeMode Video_Resize_Mode
		{
			get
			{
				return Core.Video_Resize_Mode;
			}

			set
			{
				Core.Video_Resize_Mode = value;
			}
		}

		/// <summary>
		/// Gets or sets the new video height.
		/// </summary>
		[Category("Crop, resize and rotation")]
		public int Video_Resize_NewHeight
		{
			get
			{
				return Core.Video_Resize_NewHeight;
			}

			// No check is made here for zero or negative heights. The value goes to Core as given.
			set
			{
				Core.Video_Resize_NewHeight = value;
			}
		}

		/// <summary>
		/// Gets or sets the new video width.
		/// </summary>
		[Category("Crop, resize and rotation")]
		public int Video_Resize_NewWidth
		{
			get
			{
				return Core.Video_Resize_NewWidth;
			}

			// Like the height, the new width is not validated here. Zero or a negative value
			// reaches Core unchanged.
			set
			{
				Core.Video_Resize_NewWidth = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether video effects are enabled.
		/// </summary>
		[Category("Video effects")]
		public bool Video_Effects_Enabled
		{
			get
			{
				return Core.Video_Effects_Enabled;
			}

			set
			{
				Core.Video_Effects_Enabled = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether video sample grabber enabled.
		/// </summary>
		[Category("Main")]
		public bool Video_Sample_Grabber_Enabled
		{
			get
			{
				return Core.Video_Sample_Grabber_Enabled;
			}

			set
			{
				Core.Video_Sample_Grabber_Enabled = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether use video sample grabber for video effects.
		/// </summary>
		[Category("Main")]
		public bool Video_Sample_Grabber_UseForVideoEffects
		{
			get
			{
				return Core.Video_Sample_Grabber_UseForVideoEffects;
			}

			set
			{
				Core.Video_Sample_Grabber_UseForVideoEffects = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to use the output video codec from capture device.
		/// </summary>
		[Category("Video capture")]
		public bool Video_Use_Compression
		{
			get
			{
				return Core.Video_Use_Compression;
			}

			set
			{
				Core.Video_Use_Compression = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [video use compression decode uncompressed to RGB].
		/// </summary>
		[Category("Video capture")]
		public bool Video_Use_Compression_DecodeUncompressedToRGB
		{
			get
			{
				return Core.Video_Use_Compression_DecodeUncompressedToRGB;
			}

			set
			{
				Core.Video_Use_Compression_DecodeUncompressedToRGB = value;
			}
		}

		/// <summary>
		/// Gets or sets the WMV mode custom audio codec name.
		/// </summary>
		[Category("WMV output")]
		public string WMV_Custom_Audio_Codec
		{
			get
			{
				return Core.WMV_Custom_Audio_Codec;
			}

			set
			{
				Core.WMV_Custom_Audio_Codec = value;
			}
		}

		/// <summary>
		/// Gets or sets the WMV mode custom audio format.
		/// </summary>
		[Category("WMV output")]
		public string WMV_Custom_Audio_Format
		{
			get
			{
				return Core.WMV_Custom_Audio_Format;
			}

			set
			{
				Core.WMV_Custom_Audio_Format = value;
			}
		}

		/// <summary>
		/// Gets or sets the WMV mode custom audio stream mode.
		/// </summary>
		[Category("WMV output")]
		public VFWMVStreamMode WMV_Custom_Audio_Mode
		{
			get
			{
				return Core.WMV_Custom_Audio_Mode;
			}

			set
			{
				Core.WMV_Custom_Audio_Mode = value;
			}
		}

		/// <summary>
		/// Gets or sets the WMV mode custom audio peak bitrate.
		/// </summary>
		[Category("WMV output")]
		public int WMV_Custom_Audio_PeakBitrate
		{
			get
			{
				return Core.WMV_Custom_Audio_PeakBitrate;
			}

			set
			{
				Core.WMV_Custom_Audio_PeakBitrate = value;
			}
		}

		/// <summary>
		/// Gets or sets the WMV mode custom audio peak buffer size.
		/// </summary>
		[Category("WMV output")]
		public byte WMV_Custom_Audio_PeakBufferSize
		{
			// The peak buffer size is a byte, so it is limited to 0 to 255. An int must be cast,
			// and in an unchecked context a cast wraps: (byte)300 becomes 44.
			get
			{
				return Core.WMV_Custom_Audio_PeakBufferSize;
			}

			set
			{
				Core.WMV_Custom_Audio_PeakBufferSize = value;
			}
		}

		/// <summary>
		/// Gets or sets the WMV mode custom audio language ID.
		/// </summary>
		[Category("WMV output")]
		public string WMV_Custom_Audio_LanguageID
		{
			get
			{
				return Core.WMV_Custom_Audio_LanguageID;
			}

			set
			{
				Core.WMV_Custom_Audio_LanguageID = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether WMV mode custom audio stream is present.
		/// </summary>
		[Category("WMV output")]
		public bool WMV_Custom_Audio_StreamPresent
		{
			get
			{
				return Core.WMV_Custom_Audio_StreamPresent;
			}

			set
			{
				Core.WMV_Custom_Audio_StreamPresent = value;
			}
		}

		/// <summary>
		/// Gets or sets the WMV mode custom audio quality.
		/// </summary>
		[Category("WMV output")]
		public byte WMV_Custom_Audio_Quality
		{
			// The audio quality is a byte in the range 0 to 255. A cast from a larger int wraps
			// silently instead of failing.
			get
			{
				return Core.WMV_Custom_Audio_Quality;
			}

			set
			{
				Core.WMV_Custom_Audio_Quality = value;
			}
		}

		/// <summary>
		/// Gets or sets the WMV mode custom profile description.
		/// </summary>
		[Category("WMV output")]
		public string WMV_Custom_Profile_Description
		{
			get
			{
				return Core.WMV_Custom_Profile_Description;
			}

			set
			{
				Core.WMV_Custom_Profile_Description = value;
			}
		}

		/// <summary>
		/// Gets or sets the WMV mode custom profile language.
		/// </summary>
		[Category("WMV output")]
		public string WMV_Custom_Profile_Language
		{
			get
			{
				return Core.WMV_Custom_Profile_Language;
			}

			set
			{
				Core.WMV_Custom_Profile_Language = value;
			}
		}

		/// <summary>
		/// Gets or sets the WMV mode custom profile name.
		/// </summary>
		[Category("WMV output")]
		public string WMV_Custom_Profile_Name
		{
			get
			{
				return Core.WMV_Custom_Profile_Name;
			}

			set
			{
				Core.WMV_Custom_Profile_Name = value;
			}
		}

		/// <summary>
		/// Gets or sets the WMV mode custom video bitrate.
		/// </summary>
		[Category("WMV output")]
		public int WMV_Custom_Video_Bitrate
		{
			get
			{
				return Core.WMV_Custom_Video_Bitrate;
			}

			set
			{
				Core.WMV_Custom_Video_Bitrate = value;
			}
		}

		/// <summary>
		/// Gets or sets the WMV mode custom video buffer size.
		/// </summary>
		[Category("WMV output")]
		public int WMV_Custom_Video_Buffer_Size
		{
			get
			{
				return Core.WMV_Custom_Video_Buffer_Size;
			}

			set
			{
				Core.WMV_Custom_Video_Buffer_Size = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [WMV custom video buffer use default].
		/// </summary>
		[Category("WMV output")]
		public bool WMV_Custom_Video_Buffer_UseDefault
		{
			get
			{
				return Core.WMV_Custom_Video_Buffer_UseDefault;
			}

			set
			{
				Core.WMV_Custom_Video_Buffer_UseDefault = value;
			}
		}

		/// <summary>
		/// Gets or sets the WMV mode custom video codec.
		/// </summary>
		[Category("WMV output")]
		public string WMV_Custom_Video_Codec
		{
			get
			{
				return Core.WMV_Custom_Video_Codec;
			}

			set
			{
				Core.WMV_Custom_Video_Codec = value;
			}
		}

		/// <summary>
		/// Gets or sets the WMV mode custom video frame rate.
		/// </summary>
		[Category("WMV output")]
		public double WMV_Custom_Video_FrameRate
		{
			get
			{
				return Core.WMV_Custom_Video_FrameRate;
			}

			set
			{
				Core.WMV_Custom_Video_FrameRate = value;
			}
		}

		/// <summary>
		/// Gets or sets the WMV mode custom video height.
		/// </summary>
		[Category("WMV output")]
		public int WMV_Custom_Video_Height
		{
			get
			{
				return Core.WMV_Custom_Video_Height;
			}

			set
			{
				Core.WMV_Custom_Video_Height = value;
			}
		}

		/// <summary>
		/// Gets or sets the WMV mode custom video key frame interval.
		/// </summary>
		[Category("WMV output")]
		public byte WMV_Custom_Video_KeyFrameInterval
		{
			// The key frame interval is a byte, so the largest value that fits is 255. A cast from
			// int wraps, so 256 becomes 0.
			get
			{
				return Core.WMV_Custom_Video_KeyFrameInterval;
			}

			set
			{
				Core.WMV_Custom_Video_KeyFrameInterval = value;
			}
		}

		/// <summary>
		/// Gets or sets the WMV mode custom video stream mode.
		/// </summary>
		[Category("WMV output")]
		public VFWMVStreamMode WMV_Custom_Video_Mode
		{
			get
			{
				return Core.WMV_Custom_Video_Mode;
			}

			set
			{
				Core.WMV_Custom_Video_Mode = value;
			}
		}

		/// <summary>
		/// Gets or sets the WMV mode custom video peak bitrate.
		/// </summary>
		[Category("WMV output")]
		public int WMV_Custom_Video_PeakBitRate
		{
			get
			{
				return Core.WMV_Custom_Video_PeakBitRate;
			}

			set
			{
				Core.WMV_Custom_Video_PeakBitRate = value;
			}
		}
		#endregion
	}
}
