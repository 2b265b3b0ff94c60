/*
 * Static forwarders that let the rest of VideoCaptureSlave drive media-framework objects it holds
 * only as object: the custom, DV, LAME and ACM encoders; the network, FFMPEG, VLC, BDA and video
 * capture sources; and the resize, sample grabber, null renderer, VU meter and crossbar types.
 * Each method casts its untyped arguments to one concrete type, with graphs cast to IFilterGraph2
 * and pins to IPin. It then performs a single property get or set or a single method call, and
 * returns any result unchanged. The forwarders share no state and add no checks or ordering of
 * their own, so any rule about which setters must precede Init, Build or Connect belongs to the
 * wrapped classes. Three members return values from static members of
 * AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH and take no arguments.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DirectShowLib;
using VisioForge.MediaFramework.BDA;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework;
using VisioForge.Shared.NAudio.VisioForge;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Casts target to DSCustomEncoder and assigns AudioDS. A target of another type throws
        /// InvalidCastException. A null target passes the cast, because casting null to a class
        /// type succeeds, and then throws NullReferenceException at the assignment. Every instance
        /// forwarder below follows these same cast rules for its own type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetCustomEncoderAudioDS(object target, bool value)
{
   ((VisioForge.MediaFramework.Classes.DSCustomEncoder) target).AudioDS = value;
}
/// <summary>
/// Assigns AudioUseCompression on the DSCustomEncoder target.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetCustomEncoderAudioUseCompression(object target, bool value)
{
   ((VisioForge.MediaFramework.Classes.DSCustomEncoder) target).AudioUseCompression = value;
}
/// <summary>
/// Assigns VideoUseCompression on the DSCustomEncoder target.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetCustomEncoderVideoUseCompression(object target, bool value)
{
   ((VisioForge.MediaFramework.Classes.DSCustomEncoder) target).VideoUseCompression = value;
}
/// <summary>
/// Assigns VideoDS on the DSCustomEncoder target.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetCustomEncoderVideoDS(object target, bool value)
{
   ((VisioForge.MediaFramework.Classes.DSCustomEncoder) target).VideoDS = value;
}
/// <summary>
/// Runs Init on a DSCustomEncoder against the given graph.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static bool InitCustomEncoder(object target, object graph)
{
   // The graph must implement IFilterGraph2; for a COM object the cast asks the object for that
   // interface and throws InvalidCastException if it is not supported. The bool from Init is
   // passed straight back with no logging or retry.
   return ((VisioForge.MediaFramework.Classes.DSCustomEncoder) target).Init((IFilterGraph2) graph);
}
/// <summary>
/// Runs Build on a DSDVEncoder with the graph cast to IFilterGraph2.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static bool BuildDVEncoder(object target, object graph)
{
   // Returns Build's bool unchanged, so callers must check it themselves.
   return ((VisioForge.MediaFramework.Classes.DSDVEncoder) target).Build((IFilterGraph2) graph);
}
/// <summary>
/// Calls Clear on the DSDVEncoder target.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void ClearDVEncoder(object target)
{
   ((VisioForge.MediaFramework.Classes.DSDVEncoder) target).Clear();
}
/// <summary>
/// Calls Dispose on the DSDVEncoder target; the proxy does not null out or track the object
/// afterwards.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void DisposeDVEncoder(object target)
{
   ((VisioForge.MediaFramework.Classes.DSDVEncoder) target).Dispose();
}
/// <summary>
/// Sets the DV encoder's Filename. A null value casts to a null string and is assigned as null,
/// while any non-string object throws InvalidCastException.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetDVEncoderFilename(object target, object value)
{
   ((VisioForge.MediaFramework.Classes.DSDVEncoder) target).Filename = (string) value;
}
/// <summary>
/// Assigns AudioEnabled on the DSDVEncoder target.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetDVEncoderAudioEnabled(object target, bool value)
{
   ((VisioForge.MediaFramework.Classes.DSDVEncoder) target).AudioEnabled = value;
}
/// <summary>
/// Assigns AudioChannels, passing the int through with no range check.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetDVEncoderAudioChannels(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSDVEncoder) target).AudioChannels = value;
}
/// <summary>
/// Assigns AudioSampleRate, passing the int through with no range check.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetDVEncoderAudioSampleRate(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSDVEncoder) target).AudioSampleRate = value;
}
/// <summary>
/// Assigns ForceVideoFormat on the DSDVEncoder target.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetDVEncoderForceVideoFormat(object target, bool value)
{
   ((VisioForge.MediaFramework.Classes.DSDVEncoder) target).ForceVideoFormat = value;
}
/// <summary>
/// Runs Init on a DSDVEncoder with the graph cast to IFilterGraph2.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static bool InitDVEncoder(object target, object graph)
{
   // Returns Init's bool without inspecting it.
   return ((VisioForge.MediaFramework.Classes.DSDVEncoder) target).Init((IFilterGraph2) graph);
}
/// <summary>
/// Connects a pin to the DV encoder's video input through ConnectVideoIn.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static int ConnectDVEncoderVideoIn(object target, object graph, object pin)
{
   // Unlike the bool-returning Init and Build, this returns an int from ConnectVideoIn, passed
   // back as is for the caller to interpret.
   return ((VisioForge.MediaFramework.Classes.DSDVEncoder) target).ConnectVideoIn((IFilterGraph2) graph, (IPin) pin);
}
/// <summary>
/// Takes no arguments and returns, typed as object, whatever NkH1PrIiNf on
/// AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH yields.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static object GetRuntimeHelperValue1()
{
   // No cast is applied, so callers must cast the result to the type they expect.
   return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.NkH1PrIiNf();
}
/// <summary>
/// Reads ForcedVideoHeight from a DSDVEncoder.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static int GetDVEncoderForcedVideoHeight(object target)
{
   // Returns the property value as read; this method computes nothing.
   return ((VisioForge.MediaFramework.Classes.DSDVEncoder) target).ForcedVideoHeight;
}
/// <summary>
/// Assigns UseFFMPEG on a DSNetworkSource.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetNetworkSourceUseFFMPEG(object target, bool value)
{
   ((VisioForge.MediaFramework.Classes.DSNetworkSource) target).UseFFMPEG = value;
}
/// <summary>
/// Sets DebugFilename on a DSNetworkSource; a null value is assigned as null.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetNetworkSourceDebugFilename(object target, object value)
{
   ((VisioForge.MediaFramework.Classes.DSNetworkSource) target).DebugFilename = (string) value;
}
/// <summary>
/// Sets Password on a DSNetworkSourceFFMPEG. This setter and the ones below cast to
/// DSNetworkSourceFFMPEG, not DSNetworkSource, so each setter needs a target of its own named type.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetFFMPEGSourcePassword(object target, object value)
{
   ((VisioForge.MediaFramework.Classes.DSNetworkSourceFFMPEG) target).Password = (string) value;
}
/// <summary>
/// Sets URL on a DSNetworkSourceFFMPEG; the string is not validated here.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetFFMPEGSourceURL(object target, object value)
{
   ((VisioForge.MediaFramework.Classes.DSNetworkSourceFFMPEG) target).URL = (string) value;
}
/// <summary>
/// Assigns ForcedFrameRate as a double, so fractional rates such as 29.97 pass through unchanged.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetFFMPEGSourceForcedFrameRate(object target, double value)
{
   ((VisioForge.MediaFramework.Classes.DSNetworkSourceFFMPEG) target).ForcedFrameRate = value;
}
/// <summary>
/// Assigns IndependentGraph on a DSNetworkSourceFFMPEG.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetFFMPEGSourceIndependentGraph(object target, bool value)
{
   ((VisioForge.MediaFramework.Classes.DSNetworkSourceFFMPEG) target).IndependentGraph = value;
}
/// <summary>
/// Assigns ForceFrameInstanceID, which is typed char.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetFFMPEGSourceForceFrameInstanceID(object target, char value)
{
   ((VisioForge.MediaFramework.Classes.DSNetworkSourceFFMPEG) target).ForceFrameInstanceID = value;
}
/// <summary>
/// Calls Clear on a VFEnumMediaType from the Helpers namespace.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void ClearEnumMediaType(object target)
{
   ((VisioForge.MediaFramework.Helpers.VFEnumMediaType) target).Clear();
}
/// <summary>
/// Wraps string.Contains, which is ordinal and case-sensitive. For example, ("camera01", "era")
/// gives true and ("camera01", "ERA") gives false.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static bool StringContains(object text, object value)
{
   // An empty value returns true. A null value throws ArgumentNullException, and a null text
   // throws NullReferenceException.
   return ((string) text).Contains((string) value);
}
/// <summary>
/// Joins four strings with string.Concat and returns the result typed as object.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static object ConcatStrings(object first, object second, object third, object fourth)
{
   // Concat treats null as empty, so ("a", null, "b", "") gives "ab". Any non-string argument
   // fails the cast before the join.
   return string.Concat((string) first, (string) second, (string) third, (string) fourth);
}
/// <summary>
/// Sets Username on a DSVLCSource.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetVLCSourceUsername(object target, object value)
{
   ((VisioForge.MediaFramework.Classes.DSVLCSource) target).Username = (string) value;
}
/// <summary>
/// Assigns AudioCapture on a DSVLCSource.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetVLCSourceAudioCapture(object target, bool value)
{
   ((VisioForge.MediaFramework.Classes.DSVLCSource) target).AudioCapture = value;
}
/// <summary>
/// Assigns IndependentGraph on a DSVLCSource.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetVLCSourceIndependentGraph(object target, bool value)
{
   ((VisioForge.MediaFramework.Classes.DSVLCSource) target).IndependentGraph = value;
}
/// <summary>
/// Assigns ForceFrameInstanceID on a DSVLCSource, typed char as in the FFMPEG source.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetVLCSourceForceFrameInstanceID(object target, char value)
{
   ((VisioForge.MediaFramework.Classes.DSVLCSource) target).ForceFrameInstanceID = value;
}
/// <summary>
/// Asks a DSVLCSource for a free pin matching the given direction and media type GUID.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static object GetVLCSourceFreePinByMediaType(object target, PinDirection direction, Guid mediaType)
{
   // The direction and GUID go through unchanged, and the returned pin is handed back as object
   // with no cast to IPin.
   return ((VisioForge.MediaFramework.Classes.DSVLCSource) target).GetFreePinByMediaType(direction, mediaType);
}
/// <summary>
/// Runs DirectCapture on a DSFFMPEGConverter, taking the source and output as strings and a mux
/// format.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static bool FFMPEGConverterDirectCapture(object target, object source, object output, VFFFMPEGSDKMuxFormat format)
{
   // A null source or output reaches DirectCapture as null. The bool result is returned unchanged.
   return ((VisioForge.MediaFramework.Classes.DSFFMPEGConverter) target).DirectCapture((string) source, (string) output, format);
}
/// <summary>
/// Calls Clear on a DSLameEncoder.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void ClearLameEncoder(object target)
{
   ((VisioForge.MediaFramework.Classes.DSLameEncoder) target).Clear();
}
/// <summary>
/// Calls Dispose on a DSLameEncoder.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void DisposeLameEncoder(object target)
{
   ((VisioForge.MediaFramework.Classes.DSLameEncoder) target).Dispose();
}
/// <summary>
/// Assigns CBRBitrate as a raw int; the unit is whatever DSLameEncoder expects.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetLameEncoderCBRBitrate(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSLameEncoder) target).CBRBitrate = value;
}
/// <summary>
/// Assigns EnableXingVBRTag on a DSLameEncoder.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetLameEncoderEnableXingVBRTag(object target, bool value)
{
   ((VisioForge.MediaFramework.Classes.DSLameEncoder) target).EnableXingVBRTag = value;
}
/// <summary>
/// Assigns EncodingQuality with no range check.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetLameEncoderEncodingQuality(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSLameEncoder) target).EncodingQuality = value;
}
/// <summary>
/// Assigns ModeFixed on a DSLameEncoder.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetLameEncoderModeFixed(object target, bool value)
{
   ((VisioForge.MediaFramework.Classes.DSLameEncoder) target).ModeFixed = value;
}
/// <summary>
/// Assigns VBRMaxBitrate. Nothing here checks it against VBRMinBitrate.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetLameEncoderVBRMaxBitrate(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSLameEncoder) target).VBRMaxBitrate = value;
}
/// <summary>
/// Assigns VBRMinBitrate with no check against the maximum.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetLameEncoderVBRMinBitrate(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSLameEncoder) target).VBRMinBitrate = value;
}
/// <summary>
/// Assigns VBRQuality with no range check.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetLameEncoderVBRQuality(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSLameEncoder) target).VBRQuality = value;
}
/// <summary>
/// Runs Init on a DSLameEncoder against the graph.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static bool InitLameEncoder(object target, object graph)
{
   // Returns Init's bool unchanged.
   return ((VisioForge.MediaFramework.Classes.DSLameEncoder) target).Init((IFilterGraph2) graph);
}
/// <summary>
/// Connects a pin to the LAME encoder input through ConnectIn.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static int ConnectLameEncoderIn(object target, object graph, object pin)
{
   // Returns ConnectIn's int result as is, like the DV video input.
   return ((VisioForge.MediaFramework.Classes.DSLameEncoder) target).ConnectIn((IFilterGraph2) graph, (IPin) pin);
}
/// <summary>
/// Runs Build on a DSLameEncoder against the graph.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static bool BuildLameEncoder(object target, object graph)
{
   // Returns Build's bool unchanged.
   return ((VisioForge.MediaFramework.Classes.DSLameEncoder) target).Build((IFilterGraph2) graph);
}
/// <summary>
/// Calls Clear on a DSACMEncoder.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void ClearACMEncoder(object target)
{
   ((VisioForge.MediaFramework.Classes.DSACMEncoder) target).Clear();
}
/// <summary>
/// Assigns BPS on a DSACMEncoder.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetACMEncoderBPS(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSACMEncoder) target).BPS = value;
}
/// <summary>
/// Assigns Channels on a DSACMEncoder.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetACMEncoderChannels(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSACMEncoder) target).Channels = value;
}
/// <summary>
/// Sets EncoderName on a DSACMEncoder; a null value is assigned as null.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetACMEncoderName(object target, object value)
{
   ((VisioForge.MediaFramework.Classes.DSACMEncoder) target).EncoderName = (string) value;
}
/// <summary>
/// Assigns AddFileWriter on a DSACMEncoder.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetACMEncoderAddFileWriter(object target, bool value)
{
   ((VisioForge.MediaFramework.Classes.DSACMEncoder) target).AddFileWriter = value;
}
/// <summary>
/// Runs Init on a DSACMEncoder against the graph.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static bool InitACMEncoder(object target, object graph)
{
   // Returns Init's bool unchanged.
   return ((VisioForge.MediaFramework.Classes.DSACMEncoder) target).Init((IFilterGraph2) graph);
}
/// <summary>
/// Calls InitIntf on a DSResize; unlike Init, this call takes no graph.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static bool InitResizeInterface(object target)
{
   // Returns InitIntf's bool unchanged.
   return ((VisioForge.MediaFramework.Classes.DSResize) target).InitIntf();
}
/// <summary>
/// Assigns CropBottom on a DSResize.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetResizeCropBottom(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSResize) target).CropBottom = value;
}
/// <summary>
/// Assigns CropRight on a DSResize.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetResizeCropRight(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSResize) target).CropRight = value;
}
/// <summary>
/// Assigns CropTop on a DSResize; no crop setter in this group takes a left value.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetResizeCropTop(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSResize) target).CropTop = value;
}
/// <summary>
/// Assigns Height on a DSResize.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetResizeHeight(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSResize) target).Height = value;
}
/// <summary>
/// Assigns LetterBox on a DSResize.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetResizeLetterBox(object target, bool value)
{
   ((VisioForge.MediaFramework.Classes.DSResize) target).LetterBox = value;
}
/// <summary>
/// Assigns SrcWidth on a DSResize.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetResizeSrcWidth(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSResize) target).SrcWidth = value;
}
/// <summary>
/// Assigns SrcHeight on a DSResize.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetResizeSrcHeight(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSResize) target).SrcHeight = value;
}
/// <summary>
/// Assigns the VFResizeFilterMode value with no check that it is a defined member of the enum.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetResizeFilterMode(object target, VFResizeFilterMode value)
{
   ((VisioForge.MediaFramework.Classes.DSResize) target).FilterMode = value;
}
/// <summary>
/// Runs Init on a DSResize against the graph.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static bool InitResize(object target, object graph)
{
   // Returns Init's bool unchanged.
   return ((VisioForge.MediaFramework.Classes.DSResize) target).Init((IFilterGraph2) graph);
}
/// <summary>
/// Checks a pin's media type through DSHelper.PinHaveThisType.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static bool PinHasType(object pin, Guid majorType, Guid subType, bool checkSubType)
{
   // Passes the major type, subtype and checkSubType flag through unchanged, so the matching rules
   // are those of DSHelper.
   return DSHelper.PinHaveThisType((IPin) pin, majorType, subType, checkSubType);
}
/// <summary>
/// Calls SetMediaType on a DSSampleGrabber; this overload takes no arguments.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetSampleGrabberMediaType(object target)
{
   ((VisioForge.MediaFramework.Classes.DSSampleGrabber) target).SetMediaType();
}
/// <summary>
/// Assigns MethodToCall as a raw int.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetSampleGrabberMethodToCall(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSSampleGrabber) target).MethodToCall = value;
}
/// <summary>
/// Runs Init on a DSSampleGrabber against the graph.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static bool InitSampleGrabber(object target, object graph)
{
   // Returns Init's bool unchanged.
   return ((VisioForge.MediaFramework.Classes.DSSampleGrabber) target).Init((IFilterGraph2) graph);
}
/// <summary>
/// Assigns Width on a DSSampleGrabber.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetSampleGrabberWidth(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSSampleGrabber) target).Width = value;
}
/// <summary>
/// Assigns Height on a DSSampleGrabber.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetSampleGrabberHeight(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSSampleGrabber) target).Height = value;
}
/// <summary>
/// Assigns BufferSamples on a DSSampleGrabber.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetSampleGrabberBufferSamples(object target, bool value)
{
   ((VisioForge.MediaFramework.Classes.DSSampleGrabber) target).BufferSamples = value;
}
/// <summary>
/// Calls InitIntf on a DSSampleGrabber.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static bool InitSampleGrabberInterface(object target)
{
   // Returns InitIntf's bool unchanged.
   return ((VisioForge.MediaFramework.Classes.DSSampleGrabber) target).InitIntf();
}
/// <summary>
/// Assigns MediaTypeFilled on a DSSampleGrabber.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetSampleGrabberMediaTypeFilled(object target, bool value)
{
   ((VisioForge.MediaFramework.Classes.DSSampleGrabber) target).MediaTypeFilled = value;
}
/// <summary>
/// Runs Init on a DSNullRenderer against the graph.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static bool InitNullRenderer(object target, object graph)
{
   // Returns Init's bool unchanged.
   return ((VisioForge.MediaFramework.Classes.DSNullRenderer) target).Init((IFilterGraph2) graph);
}
/// <summary>
/// Assigns SampleRate on a DSVUMeter.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetVUMeterSampleRate(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSVUMeter) target).SampleRate = value;
}
/// <summary>
/// Assigns Channels on a DSVUMeter.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetVUMeterChannels(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSVUMeter) target).Channels = value;
}
/// <summary>
/// Reads BytesPerSecond from a DSSampleGrabber.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static int GetSampleGrabberBytesPerSecond(object target)
{
   // The getters here read from a DSSampleGrabber, while the neighbouring setters write to a
   // DSVUMeter; any copying between the two is done by the caller.
   return ((VisioForge.MediaFramework.Classes.DSSampleGrabber) target).BytesPerSecond;
}
/// <summary>
/// Reads BitsPerSample from a DSSampleGrabber.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static int GetSampleGrabberBitsPerSample(object target)
{
   // Returns the value as read.
   return ((VisioForge.MediaFramework.Classes.DSSampleGrabber) target).BitsPerSample;
}
/// <summary>
/// Assigns BitsPerSample on a DSVUMeter.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetVUMeterBitsPerSample(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSVUMeter) target).BitsPerSample = value;
}
/// <summary>
/// Reads BlockAlign from a DSSampleGrabber.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static int GetSampleGrabberBlockAlign(object target)
{
   // Returns the value as read.
   return ((VisioForge.MediaFramework.Classes.DSSampleGrabber) target).BlockAlign;
}
/// <summary>
/// Assigns BlockAlign on a DSVUMeter.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetVUMeterBlockAlign(object target, int value)
{
   ((VisioForge.MediaFramework.Classes.DSVUMeter) target).BlockAlign = value;
}
/// <summary>
/// Assigns SampleRate on an NAVUMeter, a different type from DSVUMeter, so a DSVUMeter target fails
/// this cast.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetNAVUMeterSampleRate(object target, int value)
{
   ((VisioForge.Shared.NAudio.VisioForge.NAVUMeter) target).SampleRate = value;
}
/// <summary>
/// Assigns Channels on an NAVUMeter.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetNAVUMeterChannels(object target, int value)
{
   ((VisioForge.Shared.NAudio.VisioForge.NAVUMeter) target).Channels = value;
}
/// <summary>
/// Assigns BitsPerSample on an NAVUMeter.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetNAVUMeterBitsPerSample(object target, int value)
{
   ((VisioForge.Shared.NAudio.VisioForge.NAVUMeter) target).BitsPerSample = value;
}
/// <summary>
/// Assigns Volume on an NAVUMeter as an int.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetNAVUMeterVolume(object target, int value)
{
   ((VisioForge.Shared.NAudio.VisioForge.NAVUMeter) target).Volume = value;
}
/// <summary>
/// Assigns DebugMode on a DSBDASource.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetBDASourceDebugMode(object target, bool value)
{
   ((VisioForge.MediaFramework.BDA.DSBDASource) target).DebugMode = value;
}
/// <summary>
/// Assigns VideoCaptureMode on a DSBDASource.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetBDASourceVideoCaptureMode(object target, bool value)
{
   ((VisioForge.MediaFramework.BDA.DSBDASource) target).VideoCaptureMode = value;
}
/// <summary>
/// Sets Filename on a DSBDASource; a null value is assigned as null.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetBDASourceFilename(object target, object value)
{
   ((VisioForge.MediaFramework.BDA.DSBDASource) target).Filename = (string) value;
}
/// <summary>
/// Assigns PlayAudio on a DSBDASource.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetBDASourcePlayAudio(object target, bool value)
{
   ((VisioForge.MediaFramework.BDA.DSBDASource) target).PlayAudio = value;
}
/// <summary>
/// Calls InitBDA on a DSBDASource with two graphs, each cast to IFilterGraph2. No result is
/// returned, so this proxy reports no outcome.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void InitBDASource(object target, object graph, object secondGraph)
{
   ((VisioForge.MediaFramework.BDA.DSBDASource) target).InitBDA((IFilterGraph2) graph, (IFilterGraph2) secondGraph);
}
/// <summary>
/// Takes no arguments and returns, typed as object, whatever nB5ZiUih1F on
/// AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH yields.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static object GetRuntimeHelperValue2()
{
   // The result is not cast.
   return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.nB5ZiUih1F();
}
/// <summary>
/// Reads the public dsVideoOutputPin field of a DSBDASource.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static object GetBDASourceVideoOutputPin(object target)
{
   // Returns the field's current value typed as object, which may be null if nothing has set it.
   return ((VisioForge.MediaFramework.BDA.DSBDASource) target).dsVideoOutputPin;
}
/// <summary>
/// Calls Dispose on a DSVideoCaptureSource.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void DisposeVideoCaptureSource(object target)
{
   ((VisioForge.MediaFramework.Classes.DSVideoCaptureSource) target).Dispose();
}
/// <summary>
/// Sets Name on a DSVideoCaptureSource; a null value is assigned as null.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetVideoCaptureSourceName(object target, object value)
{
   ((VisioForge.MediaFramework.Classes.DSVideoCaptureSource) target).Name = (string) value;
}
/// <summary>
/// Assigns VideoCaptureMode on a DSVideoCaptureSource.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetVideoCaptureSourceVideoCaptureMode(object target, bool value)
{
   ((VisioForge.MediaFramework.Classes.DSVideoCaptureSource) target).VideoCaptureMode = value;
}
/// <summary>
/// Sets Filename on a DSVideoCaptureSource.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetVideoCaptureSourceFilename(object target, object value)
{
   ((VisioForge.MediaFramework.Classes.DSVideoCaptureSource) target).Filename = (string) value;
}
/// <summary>
/// Assigns the DecklinkInput enum value without validating it.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetVideoCaptureSourceDecklinkInput(object target, VisioForge.Types.DecklinkInput value)
{
   ((VisioForge.MediaFramework.Classes.DSVideoCaptureSource) target).DecklinkInput = value;
}
/// <summary>
/// Assigns DecklinkInputIREUSA on a DSVideoCaptureSource.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetVideoCaptureSourceDecklinkInputIREUSA(object target, bool value)
{
   ((VisioForge.MediaFramework.Classes.DSVideoCaptureSource) target).DecklinkInputIREUSA = value;
}
/// <summary>
/// Assigns DecklinkInputSMPTE on a DSVideoCaptureSource.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static void SetVideoCaptureSourceDecklinkInputSMPTE(object target, bool value)
{
   ((VisioForge.MediaFramework.Classes.DSVideoCaptureSource) target).DecklinkInputSMPTE = value;
}
/// <summary>
/// Takes no arguments and returns, typed as object, whatever rR4UBrbZK8 on
/// AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH yields.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static object GetRuntimeHelperValue3()
{
   // The result is not cast.
   return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.rR4UBrbZK8();
}
/// <summary>
/// Returns the Count of a List&lt;VFCrossBarConnections&gt;.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static int GetCrossBarConnectionsCount(object target)
{
   // Generic lists are invariant, so a List of any other element type fails this cast even if its
   // elements are related types. An empty list gives 0.
   return ((List<VFCrossBarConnections>) target).Count;
}
/// <summary>
/// Reads OutPin from a single VFCrossBarConnections item, not from the list.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
internal static int GetCrossBarConnectionOutPin(object target)
{
   // Returns OutPin as an int, unchanged.
   return ((VisioForge.MediaFramework.Classes.VFCrossBarConnections) target).OutPin;
}
    }
}
