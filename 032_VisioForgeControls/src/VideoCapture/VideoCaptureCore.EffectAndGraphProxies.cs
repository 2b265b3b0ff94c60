/*
 * Exposes the capture core's dependencies through static internal proxies that take arguments
 * typed as object, cast them to a concrete type and perform one member access or call. The types
 * covered include audio DSP effects, Decklink output settings and renderers, BDA sources, video
 * renderer settings and renderers, WinForms controls, DirectShow graph interfaces, encoders and
 * outputs to dispose, Serilog loggers, resource strings, and plain string and pointer operations.
 * Callers chain proxies together, for example reading an option from a settings object and writing
 * it to a renderer, or fetching a resource string and passing it to a concatenation or logging
 * helper. None of the methods keep state, so any required order of calls is up to the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.BDA;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.DSP;
using VisioForge.Shared;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Shared.MFP;
using VisioForge.Shared.NAudio.VisioForge;
using Serilog;
using WindowsMediaLib;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.Sources;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// VideoCaptureCore - advanced Video Capture Core SDK .Net.
    /// </summary>
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
		/// <summary>
		/// Every proxy below follows one pattern: the argument arrives as object, is cast to the
		/// concrete class, and a single member is read, written or called. A wrong runtime type
		/// throws InvalidCastException at the cast. A null argument passes the cast and then throws
		/// NullReferenceException at the member access.
		/// </summary>
		internal static float GetDynamicAmplifyCurrentAmplification(object effect)
		{
			return ((DynamicAmplify)effect).CurrentAmplification;
		}

		/// <summary>
		/// Enabled, StartTime, StopTime and ChannelToProcess are members of BaseAudioEffect, so
		/// these setters accept any effect derived from it. The effect-specific setters require
		/// their exact class or a subclass.
		/// </summary>
		internal static void SetAudioEffectEnabled(object effect, bool enabled)
		{
			((BaseAudioEffect)effect).Enabled = enabled;
		}

		/// <summary>
		/// Band index and gain are passed through unchanged, and any range check is left to the
		/// equalizer. Together with SetEqualizerGain, this allows a read-modify-write of one band.
		/// </summary>
		internal static int GetEqualizerGain(object equalizer, int band)
		{
			return ((EqualizerEffect)equalizer).GetGain(band);
		}

		internal static void SetEqualizerGain(object equalizer, int band, int gain)
		{
			((EqualizerEffect)equalizer).SetGain(band, gain);
		}

		internal static void SetFlangerDelay(object flanger, float delay)
		{
			((Flanger)flanger).SetDelay(delay);
		}

		internal static void SetFlangerPhaseInvert(object flanger, bool invert)
		{
			((Flanger)flanger).SetPhaseInvert(invert);
		}

		internal static void SetFlangerFrequency(object flanger, float frequency)
		{
			((Flanger)flanger).SetFrequency(frequency);
		}

		internal static void SetHighpassCutoff(object filter, uint cutoff)
		{
			((Highpass)filter).SetCutoff(cutoff);
		}

		internal static void SetLowpassCutoff(object filter, uint cutoff)
		{
			((Lowpass)filter).SetCutoff(cutoff);
		}

		internal static void SetNotchCutoff(object filter, uint cutoff)
		{
			((Notch)filter).SetCutoff(cutoff);
		}

		internal static void SetEqualizerPreset(object equalizer, EqualizerPreset preset)
		{
			((EqualizerEffect)equalizer).Preset = preset;
		}

		internal static void SetEqualizerMaxGain(object equalizer, float maxGain)
		{
			((EqualizerEffect)equalizer).MaxGain = maxGain;
		}

		internal static void SetParametricEQGainDB(object equalizer, float gain)
		{
			((ParametricEQ)equalizer).SetGainDB(gain);
		}

		internal static void SetParametricEQQ(object equalizer, float q)
		{
			((ParametricEQ)equalizer).SetQ(q);
		}

		internal static void SetParametricEQFrequency(object equalizer, float frequency)
		{
			((ParametricEQ)equalizer).SetFrequency(frequency);
		}

		internal static void SetPhaseInvertEnabled(object effect, bool invert)
		{
			((PhaseInvert)effect).SetInvert(invert);
		}

		/// <summary>
		/// The byte parameter type limits depth, dry/wet ratio, stages and feedback to 0..255
		/// before the phaser sees them. A caller holding an int must narrow it first.
		/// </summary>
		internal static void SetPhaserDepth(object phaser, byte depth)
		{
			((Phaser)phaser).SetDepth(depth);
		}

		internal static void SetPhaserDryWetRatio(object phaser, byte ratio)
		{
			((Phaser)phaser).SetDryWetRatio(ratio);
		}

		internal static void SetPhaserStages(object phaser, byte stages)
		{
			((Phaser)phaser).SetStages(stages);
		}

		internal static void SetPhaserFeedback(object phaser, byte feedback)
		{
			((Phaser)phaser).SetFeedback(feedback);
		}

		internal static void SetPhaserFrequency(object phaser, float frequency)
		{
			((Phaser)phaser).SetFrequency(frequency);
		}

		internal static void SetPhaserStartPhase(object phaser, float startPhase)
		{
			((Phaser)phaser).SetStartPhase(startPhase);
		}

		/// <summary>
		/// Volumes are uint, so negative values cannot be passed. Start and stop volume are set by
		/// separate calls, and each one changes only its own value.
		/// </summary>
		internal static void SetFadeStartVolume(object fade, uint volume)
		{
			((Fade)fade).SetStartVolume(volume);
		}

		/// <summary>
		/// The time is copied straight to the effect. StartTime and StopTime are set independently,
		/// and nothing here checks that the start comes before the stop.
		/// </summary>
		internal static void SetAudioEffectStopTime(object effect, long time)
		{
			((BaseAudioEffect)effect).StopTime = time;
		}

		internal static void SetAudioEffectStartTime(object effect, long time)
		{
			((BaseAudioEffect)effect).StartTime = time;
		}

		internal static void SetFadeStopVolume(object fade, uint volume)
		{
			((Fade)fade).SetStopVolume(volume);
		}

		/// <summary>
		/// Pitch, Tempo Value and Sound3D Volume are plain property assignments. TrebleEnhancer, by
		/// contrast, goes through setter methods, and TrueBass mixes a Frequency property with a
		/// SetVolume method.
		/// </summary>
		internal static void SetPitchShiftPitch(object effect, float pitch)
		{
			((PitchShift)effect).Pitch = pitch;
		}

		/// <summary>
		/// sbyte holds -128..127, so a channel index held in an int must be narrowed by the caller
		/// before this call.
		/// </summary>
		internal static void SetAudioEffectChannelToProcess(object effect, sbyte channel)
		{
			((BaseAudioEffect)effect).ChannelToProcess = channel;
		}

		internal static void SetSound3DVolume(object effect, uint volume)
		{
			((Sound3D)effect).Volume = volume;
		}

		internal static void SetTempoValue(object effect, int value)
		{
			((Tempo)effect).Value = value;
		}

		internal static void SetTrebleEnhancerFrequency(object effect, int frequency)
		{
			((TrebleEnhancer)effect).SetFrequency(frequency);
		}

		internal static void SetTrebleEnhancerVolume(object effect, ushort volume)
		{
			((TrebleEnhancer)effect).SetVolume(volume);
		}

		internal static void SetTrueBassFrequency(object effect, int frequency)
		{
			((TrueBass)effect).Frequency = frequency;
		}

		internal static void SetTrueBassVolume(object effect, ushort volume)
		{
			((TrueBass)effect).SetVolume(volume);
		}

		/// <summary>
		/// name is cast to string. Any other object type throws InvalidCastException, while null
		/// passes the cast and is assigned as null.
		/// </summary>
		internal static void SetFilterName(object filter, object name)
		{
			((DSMostSimpleBaseFilter)filter).Name = (string)name;
		}

		/// <summary>
		/// The Decklink getters read from DecklinkOutputSettings and the matching setters write to
		/// DSDecklinkRenderer. To copy an option, a caller reads it from the settings and hands the
		/// value to the renderer, for example GetDecklinkBlackToDeckInCapture followed by
		/// SetDecklinkRendererBlackToDeckInCapture.
		/// </summary>
		internal static bool GetDecklinkAnalogOutputSMPTE(object settings)
		{
			return ((DecklinkOutputSettings)settings).AnalogOutputSMPTE;
		}

		internal static void SetDecklinkRendererAnalogOutputIREUSA(object renderer, bool value)
		{
			((DSDecklinkRenderer)renderer).AnalogOutputIREUSA = value;
		}

		internal static DecklinkBlackToDeckInCapture GetDecklinkBlackToDeckInCapture(object settings)
		{
			return ((DecklinkOutputSettings)settings).BlackToDeckInCapture;
		}

		internal static void SetDecklinkRendererBlackToDeckInCapture(object renderer, DecklinkBlackToDeckInCapture blackToDeckInCapture)
		{
			((DSDecklinkRenderer)renderer).BlackToDeckInCapture = blackToDeckInCapture;
		}

		internal static bool GetDecklinkVideoOutputDownConversionModeAnalogUsed(object settings)
		{
			return ((DecklinkOutputSettings)settings).VideoOutputDownConversionModeAnalogUsed;
		}

		internal static DecklinkSingleFieldOutputForSynchronousFrames GetDecklinkSingleFieldOutputForSynchronousFrames(object settings)
		{
			return ((DecklinkOutputSettings)settings).SingleFieldOutputForSynchronousFrames;
		}

		internal static void SetDecklinkRendererSingleFieldOutputForSynchronousFrames(object renderer, DecklinkSingleFieldOutputForSynchronousFrames decklinkSingleFieldOutputForSynchronousFrames)
		{
			((DSDecklinkRenderer)renderer).SingleFieldOutputForSynchronousFrames = decklinkSingleFieldOutputForSynchronousFrames;
		}

		/// <summary>
		/// The message is cast to string and passed to Serilog as a message template, so any braces
		/// in the text are read as property placeholders. LogDebug behaves the same way.
		/// </summary>
		internal static void LogError(object logger, object message)
		{
			((ILogger)logger).Error((string)message);
		}

		/// <summary>
		/// The result is returned as object, and the caller casts it to whatever interface it
		/// expects.
		/// </summary>
		internal static object GetDecklinkVideoQualProps(object renderer)
		{
			return ((DSDecklinkRenderer)renderer).GetVideoQualProps();
		}

		internal static object GetDecklinkAudioQualProps(object renderer)
		{
			return ((DSDecklinkRenderer)renderer).GetAudioQualProps();
		}

		internal static void ConfigureVLCRedist()
		{
			CustomRedist.ConfigureVLCRedist();
		}

		/// <summary>
		/// mode must be a string or null. GetRendererDeinterlaceVMR9Mode reads the same settings
		/// property back as object.
		/// </summary>
		internal static void SetRendererDeinterlaceVMR9Mode(object settings, object mode)
		{
			((VideoRendererSettingsBase)settings).Deinterlace_VMR9_Mode = (string)mode;
		}

		/// <summary>
		/// The OperatingSystem value is returned boxed as object. GetVersionMajor casts its
		/// argument to Version, so the caller must pass this object's Version property rather than
		/// the object itself.
		/// </summary>
		internal static object GetOSVersion()
		{
			return Environment.OSVersion;
		}

		/// <summary>
		/// Only the major component is returned: a version of 6.1 gives 6.
		/// </summary>
		internal static int GetVersionMajor(object version)
		{
			return ((Version)version).Major;
		}

		internal static void SetControlVisible(object control, bool visible)
		{
			((Control)control).Visible = visible;
		}

		internal static object GetSpecialFolderPath(Environment.SpecialFolder folder)
		{
			return Environment.GetFolderPath(folder);
		}

		/// <summary>
		/// Null arguments become null strings, which string.Concat treats as empty, so ("a", null)
		/// yields "a". ConcatThreeStrings and ConcatFourStrings behave the same way.
		/// </summary>
		internal static object ConcatStrings(object first, object second)
		{
			return string.Concat((string)first, (string)second);
		}

		/// <summary>
		/// Each BDA setter copies one value onto the DSBDASource. The matching values are read from
		/// BDASourceSettings by GetBDASourceType and GetBDAReceiverName.
		/// </summary>
		internal static void SetBDASourceName(object source, object name)
		{
			((DSBDASource)source).Name = (string)name;
		}

		internal static void SetBDASourceVideoCaptureMode(object source, bool value)
		{
			((DSBDASource)source).VideoCaptureMode = value;
		}

		internal static void SetBDASourceDirectStreamMPEG(object source, bool value)
		{
			((DSBDASource)source).DirectStreamMPEG = value;
		}

		internal static void SetBDASourceMPEGAudioDecoder(object source, object decoder)
		{
			((DSBDASource)source).MPEGAudioDecoder = (string)decoder;
		}

		internal static void SetBDASourceMPEGVideoDecoder(object source, object decoder)
		{
			((DSBDASource)source).MPEGVideoDecoder = (string)decoder;
		}

		internal static void SetBDASourceTuningParameters(object source, object parameters)
		{
			((DSBDASource)source).TuningParameters = (VFBDATuningParameters)parameters;
		}

		internal static VFBDAType GetBDASourceType(object settings)
		{
			return ((BDASourceSettings)settings).SourceType;
		}

		internal static object GetBDAReceiverName(object settings)
		{
			return ((BDASourceSettings)settings).ReceiverName;
		}

		internal static bool GetRendererFlipHorizontal(object settings)
		{
			return ((VideoRendererSettingsBase)settings).Flip_Horizontal;
		}

		internal static bool GetRendererFlipVertical(object settings)
		{
			return ((VideoRendererSettingsBase)settings).Flip_Vertical;
		}

		internal static void SetVideoRendererFlipVertical(object renderer, bool value)
		{
			((DSVideoRendererBase)renderer).FlipVertical = value;
		}

		internal static void SetVideoRendererRotationAngle(object renderer, int angle)
		{
			((DSVideoRendererBase)renderer).RotationAngle = angle;
		}

		/// <summary>
		/// Color is a value type, so the caller receives a copy of the background color, and
		/// changing that copy does not affect the settings.
		/// </summary>
		internal static Color GetRendererBackgroundColor(object settings)
		{
			return ((VideoRendererSettingsBase)settings).BackgroundColor;
		}

		/// <summary>
		/// Together with GetControlWidth and GetControlHeight, these setters let a caller size the
		/// renderer to its host control. A 640x480 control, for example, gives Width 640 and Height
		/// 480.
		/// </summary>
		internal static void SetVideoRendererHeight(object renderer, int height)
		{
			((DSVideoRendererBase)renderer).Height = height;
		}

		internal static void SetVideoRendererWidth(object renderer, int width)
		{
			((DSVideoRendererBase)renderer).Width = width;
		}

		internal static int GetControlHeight(object control)
		{
			return ((Control)control).Height;
		}

		internal static int GetControlWidth(object control)
		{
			return ((Control)control).Width;
		}

		/// <summary>
		/// The result is true when the call comes from a thread other than the one that created the
		/// control's handle. In that case, the caller goes through InvokeOnControl instead of
		/// touching the control directly.
		/// </summary>
		internal static bool GetControlInvokeRequired(object control)
		{
			return ((Control)control).InvokeRequired;
		}

		/// <summary>
		/// Control.Invoke runs the delegate synchronously on the control's UI thread, blocks until
		/// it finishes, and returns its result (null for a void delegate). No arguments are
		/// supplied, so the delegate must take no parameters.
		/// </summary>
		internal static object InvokeOnControl(object control, object method)
		{
			return ((Control)control).Invoke((Delegate)method);
		}

		internal static void SetVideoRendererScreenHandle(object renderer, IntPtr handle)
		{
			((DSVideoRendererBase)renderer).ScreenHandle = handle;
		}

		internal static VFVideoRendererInternal GetRendererVideoRendererInternal(object settings)
		{
			return ((VideoRendererSettingsBase)settings).VideoRendererInternal;
		}

		internal static VFVideoRendererStretchMode GetRendererStretchMode(object settings)
		{
			return ((VideoRendererSettingsBase)settings).StretchMode;
		}

		internal static void SetVideoRendererZoomShiftY(object renderer, int shift)
		{
			((DSVideoRendererBase)renderer).ZoomShiftY = shift;
		}

		internal static bool GetRendererDeinterlaceVMR9UseDefault(object settings)
		{
			return ((VideoRendererSettingsBase)settings).Deinterlace_VMR9_UseDefault;
		}

		internal static void SetVMR9DeinterlaceUseDefault(object renderer, bool value)
		{
			((DSVideoRendererVMR9)renderer).DeinterlaceVMR9UseDefault = value;
		}

		internal static void SetVideoRendererVideoInWidth(object renderer, int width)
		{
			((DSVideoRendererBase)renderer).VideoInWidth = width;
		}

		/// <summary>
		/// The list casts require the exact generic type: a List&lt;object&gt; holding EntryInfo
		/// items fails the cast. The same holds for the double, string, InfTee and renderer count
		/// helpers.
		/// </summary>
		internal static int GetEntryListCount(object list)
		{
			return ((List<InternalTypes.EntryInfo>)list).Count;
		}

		/// <summary>
		/// GetCaptureSourceCCOutputPin and GetSourceCCOutputPin read the same dsCCOutputPin field
		/// and return it unchanged as object.
		/// </summary>
		internal static object GetCaptureSourceCCOutputPin(object source)
		{
			return ((DSVideoCaptureSource)source).dsCCOutputPin;
		}

		internal static void LogDebug(object logger, object message)
		{
			((ILogger)logger).Debug((string)message);
		}

		internal static object GetSourceCCOutputPin(object source)
		{
			return ((DSVideoCaptureSource)source).dsCCOutputPin;
		}

		/// <summary>
		/// Returns the HRESULT from IFilterGraph2.Connect instead of throwing; a negative value
		/// means the pins were not connected. Connect may insert intermediate filters to complete
		/// the link.
		/// </summary>
		internal static int ConnectPins(object graph, object outputPin, object inputPin)
		{
			return ((IFilterGraph2)graph).Connect((IPin)outputPin, (IPin)inputPin);
		}

		internal static void ClearCaptureSourceDLLCache(object source)
		{
			((DSVideoCaptureSource)source).Clear();
		}

		internal static int GetDoubleListCount(object list)
		{
			return ((List<double>)list).Count;
		}

		/// <summary>
		/// With GetEventWorkerMediaEventEx, a caller can hand the graph's event interface to the
		/// worker and read it back later. A null value passes the interface cast and clears the
		/// field.
		/// </summary>
		internal static void SetEventWorkerMediaEventEx(object worker, object mediaEvent)
		{
			((VFEventWorker)worker).MediaEventEx = (IMediaEventEx)mediaEvent;
		}

		internal static object GetEventWorkerMediaEventEx(object worker)
		{
			return ((VFEventWorker)worker).MediaEventEx;
		}

		/// <summary>
		/// AssignGraphCallbacks attaches the callbacks to a graph and ClearGraphCallbacks detaches
		/// them, and both take the graph as IFilterGraph2.
		/// </summary>
		internal static void AssignGraphCallbacks(object callbacks, object graph)
		{
			((VFGraphCallbacks)callbacks).AssignToGraph((IFilterGraph2)graph);
		}

		internal static bool GetIPCameraAudioCapture(object settings)
		{
			return ((IPCameraSourceSettings)settings).AudioCapture;
		}

		/// <summary>
		/// Null counts as empty, so both a null value and "" return true.
		/// </summary>
		internal static bool IsStringNullOrEmpty(object text)
		{
			return string.IsNullOrEmpty((string)text);
		}

		internal static int GetStringListCount(object list)
		{
			return ((List<string>)list).Count;
		}

		/// <summary>
		/// The resource getters return their text as object, so it can be fed directly to the
		/// string and logging helpers such as ConcatStrings and LogDebug.
		/// </summary>
		internal static object GetDoneString()
		{
			return Resources.Resources.Done;
		}

		internal static void DisposeBaseFilter(object filter)
		{
			((DSBaseFilter)filter).Dispose();
		}

		internal static object GetVideoInfTeeConnectErrorString()
		{
			return Resources.Resources.Unable_to_connect_VideoOutput_pin_to_VideoInfTee_input__NS;
		}

		/// <summary>
		/// Returns the remaining reference count of the runtime callable wrapper; at zero, the
		/// wrapper has released its COM interface. An object that is not a COM object throws
		/// ArgumentException.
		/// </summary>
		internal static int ReleaseComObject(object comObject)
		{
			return Marshal.ReleaseComObject(comObject);
		}

		internal static bool GetFFMPEGEXEUsePipe(object output)
		{
			return ((VFFFMPEGEXEOutput)output).UsePipe;
		}

		/// <summary>
		/// Returns the tee's own connection check for the given graph as a bool.
		/// </summary>
		internal static bool CheckInfTeeConnection(object tee, object graph)
		{
			return ((DSInfTee)tee).CheckConnection((IFilterGraph2)graph);
		}

		internal static object GetNetworkStreamingAudioConnectErrorString()
		{
			return Resources.Resources.Network_streaming__Unable_to_connect_writer_to_source__audio___NS;
		}

		internal static object GetAddingAudioStreamString()
		{
			return Resources.Resources.Adding_audio_stream;
		}

		internal static bool IsCustomRedistEnabled()
		{
			return CustomRedist.Enabled;
		}

		internal static bool GetMP4CUDAEncryption(object output)
		{
			return ((VFMP4CUDAOutput)output).Encryption;
		}

		internal static void SetCatFilterCategory(object filter, Guid category)
		{
			((DSCatFilter)filter).FilterCategory = category;
		}

		/// <summary>
		/// Lower-casing with the invariant culture gives the same result on every machine. Combine
		/// it with StringsEqual for case-insensitive matching, for example "MPEG" and "mpeg" both
		/// become "mpeg".
		/// </summary>
		internal static object StringToLowerInvariant(object text)
		{
			return ((string)text).ToLowerInvariant();
		}

		/// <summary>
		/// String == compares characters ordinally and case-sensitively. Two nulls are equal, but
		/// null and "" are not.
		/// </summary>
		internal static bool StringsEqual(object first, object second)
		{
			return (string)first == (string)second;
		}

		internal static object GetCantAddAudioOutputFilterString()
		{
			return Resources.Resources.Can_t_add_audio_output_filter_;
		}

		internal static object GetMainScreenConnectErrorString()
		{
			return Resources.Resources.Unable_to_connect_main_screen_filter_to_video_output_pin;
		}

		internal static object GetUpdatingVideoRendererDoneString()
		{
			return Resources.Resources.Updating_video_renderer___Done;
		}

		internal static object GetInitiatingVideoEffectsString()
		{
			return Resources.Resources.Initiating_video_effects;
		}

		internal static object GetInitiatingVideoEffectsDoneString()
		{
			return Resources.Resources.Initiating_video_effects___Done;
		}

		internal static bool InitAudioOutputInterface(object output, object graph)
		{
			return ((DSAudioOutput)output).InitIntf((IFilterGraph2)graph);
		}

		internal static void SetAudioOutputVolume(object output, int volume)
		{
			((DSAudioOutput)output).Volume = volume;
		}

		/// <summary>
		/// Both graph-save helpers cast fileName to string and delegate to FilterGraphTools. The
		/// text variant also receives the logger.
		/// </summary>
		internal static void SaveGraphAsText(object graph, object fileName, object logger)
		{
			FilterGraphTools.SaveGraphAsText((IFilterGraph2)graph, (string)fileName, (ILogger)logger);
		}

		/// <summary>
		/// The replacement is ordinal. A null oldValue throws ArgumentNullException, an empty
		/// oldValue throws ArgumentException, and a null newValue deletes every match.
		/// </summary>
		internal static object ReplaceString(object text, object oldValue, object newValue)
		{
			return ((string)text).Replace((string)oldValue, (string)newValue);
		}

		internal static void SaveGraphFile(object graph, object fileName)
		{
			FilterGraphTools.SaveGraphFile((IFilterGraph2)graph, (string)fileName);
		}

		internal static bool GetSBEEncoderIntfAvailable(object encoder)
		{
			return ((DSSBEEncoder)encoder).IntfAvailable;
		}

		internal static int StartSBEEncoder(object encoder)
		{
			return ((DSSBEEncoder)encoder).Start();
		}

		internal static void StartSilenceOutput(object output)
		{
			((NASilenceOutput)output).Start();
		}

		internal static object GetExceptionString()
		{
			return Resources.Resources.Exception;
		}

		internal static bool StartFFMPEGPipeBeforeRun(object output)
		{
			return ((DSFFMPEGEXEPipeOutput)output).StartBeforeRun();
		}

		/// <summary>
		/// IMediaControl.Run returns an HRESULT: zero when the graph is running, S_FALSE (1) while
		/// it is still changing state, and a negative value on failure. Only negative values
		/// indicate an error.
		/// </summary>
		internal static int RunMediaControl(object mediaControl)
		{
			return ((IMediaControl)mediaControl).Run();
		}

		internal static int StartNetworkSourceDirectCapture(object source)
		{
			return ((DSNetworkSourceWMV)source).DirectCaptureStart();
		}

		internal static object ConcatThreeStrings(object first, object second, object third)
		{
			return string.Concat((string)first, (string)second, (string)third);
		}

		internal static TimeSpan GetIPCameraDisconnectEventInterval(object settings)
		{
			return ((IPCameraSourceSettings)settings).DisconnectEventInterval;
		}

		internal static EventCode GetEventCode(object eventArgs)
		{
			return ((DSEventCodeEventArgs)eventArgs).EventCode;
		}

		/// <summary>
		/// The explicit IntPtr-to-int conversion throws OverflowException on a 64-bit process when
		/// the value is outside the int range. Values inside that range convert unchanged.
		/// </summary>
		internal static int IntPtrToInt(IntPtr value)
		{
			return (int)value;
		}

		/// <summary>
		/// Both word helpers pass the value straight to MathHelper and return its uint result.
		/// </summary>
		internal static uint GetLowWord(uint value)
		{
			return MathHelper.LowWord(value);
		}

		internal static uint GetHighWord(uint value)
		{
			return MathHelper.HighWord(value);
		}

		internal static object ConcatFourStrings(object first, object second, object third, object fourth)
		{
			return string.Concat((string)first, (string)second, (string)third, (string)fourth);
		}

		internal static void DisposeROTEntry(object entry)
		{
			((DsROTEntry)entry).Dispose();
		}

		internal static void ClearGraphCallbacks(object callbacks, object graph)
		{
			((VFGraphCallbacks)callbacks).Clear((IFilterGraph2)graph);
		}

		internal static void ClearEventWorker(object worker)
		{
			((VFEventWorker)worker).Clear();
		}

		internal static void RemoveAllGraphFilters(object graph, bool value)
		{
			FilterGraphTools.RemoveAllFilters((IGraphBuilder)graph);
		}

		internal static void MFPRemoveAllFilters(object graph)
		{
			VisioForge.Shared.MFP.MFP.DSRemoveAllFilters((IFilterGraph2)graph);
		}

		internal static void StopSilenceOutput(object output)
		{
			((NASilenceOutput)output).Stop();
		}

		/// <summary>
		/// Each Dispose proxy requires the runtime type to be the named class or a class derived
		/// from it. What happens on a second Dispose depends on that class.
		/// </summary>
		internal static void DisposeFFMPEGEXEOutput(object output)
		{
			((DSFFMPEGEXEOutput)output).Dispose();
		}

		internal static void DisposeFFMPEGEXEPipeOutput(object output)
		{
			((DSFFMPEGEXEPipeOutput)output).Dispose();
		}

		internal static void DisposeNDISender(object sender)
		{
			((DSNDISender)sender).Dispose();
		}

		internal static void DisposeVUMeterProcessor(object processor)
		{
			((VUMeterProcessor)processor).Dispose();
		}

		internal static void DisposeVirtualCameraSink(object sink)
		{
			((DSVirtualCameraSink)sink).Dispose();
		}

		internal static void DisposeRTSPSourceLowLatency(object source)
		{
			((DSRTSPSourceLowLatency)source).Dispose();
		}

		internal static void DisposeCatFilter(object filter)
		{
			((DSCatFilter)filter).Dispose();
		}

		internal static void DisposeMP4CUDAEncoder(object encoder)
		{
			((DSMP4CUDAEncoder)encoder).Dispose();
		}

		internal static void DisposeOggVorbisEncoder(object encoder)
		{
			((DSOggVorbisEncoder)encoder).Dispose();
		}

		internal static void DisposeACMEncoder(object encoder)
		{
			((DSACMEncoder)encoder).Dispose();
		}

		internal static int GetInfTeeListCount(object list)
		{
			return ((List<DSInfTee>)list).Count;
		}

		internal static void DisposeMP4Encoder(object encoder)
		{
			((DSMP4Encoder)encoder).Dispose();
		}

		internal static void DisposeVideoEffectsProcessor(object processor)
		{
			((MFPVideoEffectsProcessor)processor).Dispose();
		}

		internal static void DisposeGIFEncoder(object encoder)
		{
			((DSGIFEncoder)encoder).Dispose();
		}

		internal static void DisposeCustomEncoder(object encoder)
		{
			((DSCustomEncoder)encoder).Dispose();
		}

		internal static void DisposeVLCEXEOutput(object output)
		{
			((DSVLCEXEOutput)output).Dispose();
		}

		/// <summary>
		/// With CloseWMVNetworkSink and SetWMVNetworkSink, a caller can read the encoder's network
		/// sink, close it, and then store a replacement. Null passes the interface cast, so the
		/// field can be cleared this way.
		/// </summary>
		internal static object GetWMVNetworkSink(object encoder)
		{
			return ((DSWMVEncoder)encoder).dsWMWriterNetworkSink;
		}

		internal static int CloseWMVNetworkSink(object sink)
		{
			// Returns the HRESULT from IWMWriterNetworkSink.Close, where a negative value means
			// failure.
			return ((IWMWriterNetworkSink)sink).Close();
		}

		internal static void SetWMVNetworkSink(object encoder, object sink)
		{
			((DSWMVEncoder)encoder).dsWMWriterNetworkSink = (IWMWriterNetworkSink)sink;
		}

		internal static void DisposeImage(object image)
		{
			((Image)image).Dispose();
		}

		internal static bool IntPtrNotEqual(IntPtr first, IntPtr second)
		{
			return first != second;
		}

		/// <summary>
		/// FreeCoTaskMem does nothing for IntPtr.Zero. Freeing the same non-zero pointer twice
		/// corrupts the heap, so a freed pointer must not be passed again.
		/// </summary>
		internal static void FreeCoTaskMem(IntPtr pointer)
		{
			Marshal.FreeCoTaskMem(pointer);
		}

		internal static void DebugPinInfo(object pin)
		{
			PinHelper.DebugPinInfo((IPin)pin);
		}

		internal static void DisposeBDASource(object source)
		{
			((DSBDASource)source).Dispose();
		}

		internal static void DisposeVideoRenderer(object renderer)
		{
			((DSVideoRendererBase)renderer).Dispose();
		}

		/// <summary>
		/// The int result from the tee's ConnectIn is returned to the caller unchanged.
		/// </summary>
		internal static int ConnectInfTeeIn(object tee, object graph, object pin)
		{
			return ((DSInfTee)tee).ConnectIn((IFilterGraph2)graph, (IPin)pin);
		}

		internal static object GetRendererInfTeeConnectErrorString()
		{
			return Resources.Resources.Can_t_connect_video_renderer_Inf_Tee_to_output_video_pin;
		}

		internal static object GetRendererDeinterlaceVMR9Mode(object settings)
		{
			return ((VideoRendererSettingsBase)settings).Deinterlace_VMR9_Mode;
		}

		internal static object GetAdditionalRendererConnectErrorString()
		{
			return Resources.Resources.Can_t_connect_additional_video_renderer;
		}

		internal static object GetToInfTeeString()
		{
			return Resources.Resources.to_Inf_Tee;
		}

		internal static int GetVideoRendererListCount(object list)
		{
			return ((List<DSVideoRendererBase>)list).Count;
		}

		/// <summary>
		/// The two bool flags and the capture graph builder are passed through unchanged, so their
		/// meaning is defined by DSSimpleBaseFilter.ConnectIn. Its int result is returned.
		/// </summary>
		internal static int ConnectSimpleFilterIn(object filter, object graph, object pin, bool firstOption, bool secondOption, object captureGraph)
		{
			return ((DSSimpleBaseFilter)filter).ConnectIn((IFilterGraph2)graph, (IPin)pin, firstOption, secondOption, (ICaptureGraphBuilder2)captureGraph);
		}

		internal static void SetCaptureSourceMPEGAudioDecoder(object source, object decoder)
		{
			((DSVideoCaptureSource)source).MPEGAudioDecoder = (string)decoder;
		}

		internal static void SetWMV8ProfileID(object profile, Guid id)
		{
			((DSWMV8Profile)profile).ID = id;
		}

		internal static int GetStringLength(object text)
		{
			return ((string)text).Length;
		}

		/// <summary>
		/// index must be in 0..Length-1, otherwise IndexOutOfRangeException is thrown. Combined
		/// with GetStringLength, a caller can loop over the characters.
		/// </summary>
		internal static char GetStringChar(object text, int index)
		{
			return ((string)text)[index];
		}

		internal static object StringToUpperInvariant(object text)
		{
			return ((string)text).ToUpperInvariant();
		}

		internal static object GetInvariantCulture()
		{
			return CultureInfo.InvariantCulture;
		}

		/// <summary>
		/// Throws ArgumentOutOfRangeException if startIndex or count is negative or their sum runs
		/// past the end. For example, "abcdef" with (1, 2) gives "adef".
		/// </summary>
		internal static object RemoveFromString(object text, int startIndex, int count)
		{
			return ((string)text).Remove(startIndex, count);
		}

		/// <summary>
		/// Casts the text to string and returns GetSDByteStr's result unchanged as object.
		/// </summary>
		internal static object GetSDByteString(object text)
		{
			return GetSDByteStr((string)text);
		}
	}
}
