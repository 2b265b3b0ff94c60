/*
 * Gives the rest of VideoEditSlave a flat set of static helpers that take loosely typed object
 * arguments, cast them to a concrete filter, encoder, logger, COM interface or list type, and pass
 * one property write, getter or method call straight through. The groups cover the DSP audio
 * filter's bass and treble settings, Decklink, virtual camera and WMV encoder setup, audio effects
 * and output filters, unmanaged memory marshaling, and DirectShow Editing Services timeline
 * building from stream and audio fade lists. The helpers keep no state of their own; all state
 * lives in the objects passed in. A wrong argument type throws InvalidCastException, and a null
 * target throws NullReferenceException once a member is touched. DirectShow results come back
 * unchanged as HRESULT integers, where zero means success and negative values mean failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;

using DirectShowLib;
using DirectShowLib.DES;
using DirectShowLib.SBE;

using Microsoft.Win32;

using NLog;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.AudioEffects;
using VisioForge.MediaFramework.Classes;
using VisioForge.Tools;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;

using Timer = System.Timers.Timer;

#pragma warning disable 0168

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
                /// <summary>
                /// Each DSP setter writes one value onto a VFDSPFilter as given; no range check
                /// happens here, so any limits depend on the filter property itself.
                /// </summary>
                internal static void SetTrebleEnhancerVolume(object e, int o)
                {
                    ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)e).TrebleEnhancer_Volume = o;
                }
                internal static void SetTrueBassVolume(object e, int o)
                {
                    ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)e).TrueBass_Volume = o;
                }
                internal static void SetTrueBassFrequency(object e, int o)
                {
                    ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)e).TrueBass_Frequency = o;
                }
                /// <summary>
                /// The bool goes straight to TrueBass_Separate with no conversion.
                /// </summary>
                internal static void SetTrueBassSeparate(object e, bool o)
                {
                    ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)e).TrueBass_Separate = o;
                }
                /// <summary>
                /// Both operands are cast to string before ==, so the comparison is by character
                /// content, not by reference; two nulls compare equal, and a non-string argument
                /// throws InvalidCastException.
                /// </summary>
                internal static bool StringEquals(object e, object o)
                {
                    return (string)e == (string)o;
                }
                /// <summary>
                /// Selects which barcode symbology the reader object is set to look for.
                /// </summary>
                internal static void SetBarcodeType(object e, VisioForge.Types.VFBarcodeType o)
                {
                    ((VisioForge.MediaFramework.Classes.BarcodeReaderVF)e).BarcodeType = o;
                }
                internal static void ClearVirtualCameraSink(object e)
                {
                    ((VisioForge.MediaFramework.Classes.DSVirtualCameraSink)e).Clear();
                }
                /// <summary>
                /// Disposes the base filter passed in; the caller must not use that object
                /// afterward.
                /// </summary>
                internal static void DisposeBaseFilter(object e)
                {
                    ((VisioForge.MediaFramework.Classes.DSBaseFilter)e).Dispose();
                }
                /// <summary>
                /// Arguments are cast in order to the graph (IFilterGraph2), the upstream output
                /// pin (IPin) and the capture graph builder (ICaptureGraphBuilder2), while the two
                /// bool flags pass through untouched; the int result comes back as given for the
                /// caller to test.
                /// </summary>
                internal static int ConnectFilterIn(object e, object o, object q, bool v, bool x, object y)
                {
                    return ((VisioForge.MediaFramework.Classes.DSSimpleBaseFilter)e).ConnectIn((DirectShowLib.IFilterGraph2)o, (DirectShowLib.IPin)q, v, x, (DirectShowLib.ICaptureGraphBuilder2)y);
                }
                /// <summary>
                /// Returns the reference count left on the runtime callable wrapper after one
                /// release; zero means the wrapper no longer holds the COM object, and a non-COM
                /// argument throws ArgumentException.
                /// </summary>
                internal static int ReleaseComObject(object e)
                {
                    return System.Runtime.InteropServices.Marshal.ReleaseComObject(e);
                }
                /// <summary>
                /// Writes the message at Error level through the NLog logger passed as e; the
                /// message must be a string or null.
                /// </summary>
                internal static void LogError(object e, object o)
                {
                    ((NLog.Logger)e).Error((string)o);
                }
                internal static void SetFilterName(object e, object o)
                {
                    ((VisioForge.MediaFramework.Classes.DSMostSimpleBaseFilter)e).Name = (string)o;
                }
                /// <summary>
                /// The Decklink setters write output options onto DSDecklinkRenderer; ApplyDecklink
                /// is the separate call that runs the renderer's Apply method.
                /// </summary>
                internal static void SetDecklinkAnalogOutputSMPTE(object e, bool o)
                {
                    ((VisioForge.MediaFramework.Classes.DSDecklinkRenderer)e).AnalogOutputSMPTE = o;
                }
                internal static void SetDecklinkDualLinkOutputMode(object e, VisioForge.Types.DecklinkDualLinkMode o)
                {
                    ((VisioForge.MediaFramework.Classes.DSDecklinkRenderer)e).DualLinkOutputMode = o;
                }
                internal static void SetDecklinkHDTVPulldownOnOutput(object e, VisioForge.Types.DecklinkHDTVPulldownOnOutput o)
                {
                    ((VisioForge.MediaFramework.Classes.DSDecklinkRenderer)e).HDTVPulldownOnOutput = o;
                }
                internal static void SetDecklinkDownConversionModeAnalogUsed(object e, bool o)
                {
                    ((VisioForge.MediaFramework.Classes.DSDecklinkRenderer)e).VideoOutputDownConversionModeAnalogUsed = o;
                }
                /// <summary>
                /// Returns the renderer's own success flag from InitIntf unchanged.
                /// </summary>
                internal static bool InitDecklinkInterface(object e)
                {
                    return ((VisioForge.MediaFramework.Classes.DSDecklinkRenderer)e).InitIntf();
                }
                internal static void ApplyDecklink(object e)
                {
                    ((VisioForge.MediaFramework.Classes.DSDecklinkRenderer)e).Apply();
                }
                /// <summary>
                /// Connects the upstream video pin to the renderer inside the given graph and
                /// returns the renderer's int result.
                /// </summary>
                internal static int ConnectDecklinkVideoIn(object e, object o, object q)
                {
                    return ((VisioForge.MediaFramework.Classes.DSDecklinkRenderer)e).ConnectVideoIn((DirectShowLib.IFilterGraph2)o, (DirectShowLib.IPin)q);
                }
                /// <summary>
                /// Lets a caller check whether audio is enabled on the renderer before it calls
                /// ConnectDecklinkAudioIn.
                /// </summary>
                internal static bool GetDecklinkAudioEnabled(object e)
                {
                    return ((VisioForge.MediaFramework.Classes.DSDecklinkRenderer)e).AudioEnabled;
                }
                internal static int ConnectDecklinkAudioIn(object e, object o, object q)
                {
                    return ((VisioForge.MediaFramework.Classes.DSDecklinkRenderer)e).ConnectAudioIn((DirectShowLib.IFilterGraph2)o, (DirectShowLib.IPin)q);
                }
                /// <summary>
                /// Initializes the virtual camera sink against the given graph and returns its
                /// success flag.
                /// </summary>
                internal static bool InitVirtualCameraSink(object e, object o)
                {
                    return ((VisioForge.MediaFramework.Classes.DSVirtualCameraSink)e).Init((DirectShowLib.IFilterGraph2)o);
                }
                internal static int ConnectVirtualCameraAudioIn(object e, object o, object q)
                {
                    return ((VisioForge.MediaFramework.Classes.DSVirtualCameraSink)e).ConnectAudioIn((DirectShowLib.IFilterGraph2)o, (DirectShowLib.IPin)q);
                }
                /// <summary>
                /// Clears the WMV encoder object passed in.
                /// </summary>
                internal static void ClearWMVEncoder(object e)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).Clear();
                }
                /// <summary>
                /// In the WMV setters, string values arrive as object and are cast to string, so
                /// null passes through as a null string while any other non-string type throws.
                /// </summary>
                internal static void SetWMVCustomAudioPeakBitrate(object e, int o)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).WMV_Custom_Audio_PeakBitrate = o;
                }
                /// <summary>
                /// Stores the audio language identifier string in Custom_Audio_rfc1766langid.
                /// </summary>
                internal static void SetWMVCustomAudioLanguageId(object e, object o)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).Custom_Audio_rfc1766langid = (string)o;
                }
                internal static void SetWMVCustomProfileDescription(object e, object o)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).WMV_Custom_Profile_Description = (string)o;
                }
                internal static void SetWMVCustomProfileLanguage(object e, object o)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).WMV_Custom_Profile_Language = (string)o;
                }
                internal static void SetWMVCustomVideoBufferUseDefault(object e, bool o)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).WMV_Custom_Video_Buffer_UseDefault = o;
                }
                internal static void SetWMVCustomVideoCodec(object e, object o)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).WMV_Custom_Video_Codec = (string)o;
                }
                internal static void SetWMVCustomVideoHeight(object e, int o)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).WMV_Custom_Video_Height = o;
                }
                internal static void SetWMVCustomVideoPeakBitRate(object e, int o)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).WMV_Custom_Video_PeakBitRate = o;
                }
                /// <summary>
                /// The byte parameter restricts the value to 0 through 255 at compile time.
                /// </summary>
                internal static void SetWMVCustomVideoPeakBufferSizeSeconds(object e, byte o)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).WMV_Custom_Video_PeakBufferSizeSeconds = o;
                }
                internal static void SetWMVCustomVideoSizeSameAsInput(object e, bool o)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).WMV_Custom_Video_SizeSameAsInput = o;
                }
                internal static void SetWMVCustomVideoStreamPresent(object e, bool o)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).WMV_Custom_Video_StreamPresent = o;
                }
                /// <summary>
                /// Stores the path of an external profile file on the encoder.
                /// </summary>
                internal static void SetWMVExternalProfileFileName(object e, object o)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).WMV_External_Profile_File_Name = (string)o;
                }
                internal static void SetWMVInternalProfileName(object e, object o)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).WMV_Internal_Profile_Name = (string)o;
                }
                /// <summary>
                /// The VFWMVMode value selects the encoder's mode and is stored as given.
                /// </summary>
                internal static void SetWMVMode(object e, VisioForge.Types.VFWMVMode o)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).WMV_Mode = o;
                }
                internal static void SetWMVV8ProfileName(object e, object o)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).WMV_V8_Profile_Name = (string)o;
                }
                /// <summary>
                /// Network streaming settings: the maximum client count and the port number are
                /// stored as plain integers with no validation here.
                /// </summary>
                internal static void SetWMVNetworkMaximumClients(object e, int o)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).Network_Streaming_WMV_Maximum_Clients = o;
                }
                internal static void SetWMVNetworkPort(object e, int o)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).Network_Streaming_Network_Port = o;
                }
                /// <summary>
                /// Path.GetTempPath returns the current user's temp folder with a trailing
                /// directory separator, so a file name can be appended directly with ConcatStrings;
                /// for example "C:\Temp\" plus "out.wmv" gives "C:\Temp\out.wmv".
                /// </summary>
                internal static object GetTempPath()
                {
                    return System.IO.Path.GetTempPath();
                }
                /// <summary>
                /// True for both null and the empty string.
                /// </summary>
                internal static bool IsNullOrEmpty(object e)
                {
                    return string.IsNullOrEmpty((string)e);
                }
                /// <summary>
                /// string.Concat treats a null operand as empty, so ConcatStrings(null, "x") gives
                /// "x" rather than throwing.
                /// </summary>
                internal static object ConcatStrings(object e, object o)
                {
                    return string.Concat((string)e, (string)o);
                }
                /// <summary>
                /// Audio and video presence flags on the encoder; GetWMVAudioPresent and
                /// GetWMVVideoPresent read the same properties back.
                /// </summary>
                internal static void SetWMVAudioPresent(object e, bool o)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).AudioPresent = o;
                }
                internal static void SetWMVVideoPresent(object e, bool o)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).VideoPresent = o;
                }
                /// <summary>
                /// Initializes the encoder inside the given graph and returns its success flag.
                /// </summary>
                internal static bool InitWMVEncoder(object e, object o)
                {
                    return ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).Init((DirectShowLib.IFilterGraph2)o);
                }
                internal static void ApplyWMVParameters(object e)
                {
                    ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).ApplyParameters();
                }
                /// <summary>
                /// Unlike ApplyWMVParameters, this returns a bool so the caller can tell whether
                /// the encoder's network setup succeeded.
                /// </summary>
                internal static bool ApplyWMVNetwork(object e)
                {
                    return ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).ApplyNetwork();
                }
                /// <summary>
                /// Lets a caller check whether the encoder has a video stream before it calls
                /// ConnectWMVVideoIn.
                /// </summary>
                internal static bool GetWMVVideoPresent(object e)
                {
                    return ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).VideoPresent;
                }
                internal static int ConnectWMVVideoIn(object e, object o, object q)
                {
                    return ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).ConnectVideoIn((DirectShowLib.IFilterGraph2)o, (DirectShowLib.IPin)q);
                }
                /// <summary>
                /// Lets a caller check whether the encoder has an audio stream before it calls
                /// ConnectWMVAudioIn.
                /// </summary>
                internal static bool GetWMVAudioPresent(object e)
                {
                    return ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).AudioPresent;
                }
                internal static int ConnectWMVAudioIn(object e, object o, object q)
                {
                    return ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).ConnectAudioIn((DirectShowLib.IFilterGraph2)o, (DirectShowLib.IPin)q);
                }
                /// <summary>
                /// Returns the encoder's Network_Streaming_URL boxed as object; callers cast it
                /// back.
                /// </summary>
                internal static object GetWMVNetworkStreamingURL(object e)
                {
                    return ((VisioForge.MediaFramework.Classes.DSWMVEncoder)e).Network_Streaming_URL;
                }
                /// <summary>
                /// Delegates the 64-bit process check to DSHelper.IsX64App.
                /// </summary>
                internal static bool IsX64App()
                {
                    return VisioForge.MediaFramework.Helpers.DSHelper.IsX64App();
                }
                /// <summary>
                /// Audio effects helpers: each casts to DSAudioEffects and returns that object's
                /// own result, the bool ones as success flags.
                /// </summary>
                internal static bool InitAudioEffectsInterface(object e)
                {
                    return ((VisioForge.MediaFramework.Classes.DSAudioEffects)e).InitIntf();
                }
                internal static void FillAudioEffectsFilters(object e)
                {
                    ((VisioForge.MediaFramework.Classes.DSAudioEffects)e).Filters_Fill();
                }
                internal static bool InitAudioEffects(object e, object o)
                {
                    return ((VisioForge.MediaFramework.Classes.DSAudioEffects)e).Init((DirectShowLib.IFilterGraph2)o);
                }
                internal static void ClearAudioOutput(object e)
                {
                    ((VisioForge.MediaFramework.Classes.DSAudioOutput)e).Clear();
                }
                /// <summary>
                /// The Guid sets which filter category the DSCatFilter works with.
                /// </summary>
                internal static void SetCatFilterCategory(object e, System.Guid o)
                {
                    ((VisioForge.MediaFramework.Classes.DSCatFilter)e).FilterCategory = o;
                }
                /// <summary>
                /// Initializes the category filter inside the given graph and returns its success
                /// flag.
                /// </summary>
                internal static bool InitCatFilter(object e, object o)
                {
                    return ((VisioForge.MediaFramework.Classes.DSCatFilter)e).Init((DirectShowLib.IFilterGraph2)o);
                }
                /// <summary>
                /// Initializes the audio output's interface against the given graph and returns its
                /// success flag.
                /// </summary>
                internal static bool InitAudioOutputInterface(object e, object o)
                {
                    return ((VisioForge.MediaFramework.Classes.DSAudioOutput)e).InitIntf((DirectShowLib.IFilterGraph2)o);
                }
                internal static void DisposeCatFilter(object e)
                {
                    ((VisioForge.MediaFramework.Classes.DSCatFilter)e).Dispose();
                }
                internal static void SetCatFilterName(object e, object o)
                {
                    ((VisioForge.MediaFramework.Classes.DSCatFilter)e).FilterName = (string)o;
                }
                /// <summary>
                /// Marshal.SizeOf gives the unmanaged size of the structure's marshaled layout,
                /// which can differ from its managed size, and throws ArgumentException if the type
                /// has no marshalable layout.
                /// </summary>
                internal static int SizeOfStructure(object e)
                {
                    return System.Runtime.InteropServices.Marshal.SizeOf(e);
                }
                /// <summary>
                /// Memory from AllocCoTaskMem must later be released with Marshal.FreeCoTaskMem;
                /// the call throws OutOfMemoryException if allocation fails.
                /// </summary>
                internal static System.IntPtr AllocCoTaskMem(int e)
                {
                    return System.Runtime.InteropServices.Marshal.AllocCoTaskMem(e);
                }
                /// <summary>
                /// When q is true, StructureToPtr first frees sub-allocations of whatever structure
                /// already sits at the pointer; freshly allocated memory holds no valid structure,
                /// so the usual order is SizeOfStructure, then AllocCoTaskMem with that size, then
                /// StructureToPtr with q false.
                /// </summary>
                internal static void StructureToPtr(object e, System.IntPtr o, bool q)
                {
                    System.Runtime.InteropServices.Marshal.StructureToPtr(e, o, q);
                }
                /// <summary>
                /// Passes the integer token to AC9Zq7Vr1BviDO8cKA.sxDB909sc2OqWSPuPu.RFS57SvtT4xlk
                /// and returns the handle it gives back unchanged.
                /// </summary>
                internal static System.RuntimeTypeHandle ResolveTypeHandle(int token)
                {
                    return AC9Zq7Vr1BviDO8cKA.sxDB909sc2OqWSPuPu.RFS57SvtT4xlk(token);
                }
                internal static System.Type GetTypeFromHandle(System.RuntimeTypeHandle e)
                {
                    // Turns a runtime type handle, such as one from ResolveTypeHandle, into its
                    // Type object.
                    return System.Type.GetTypeFromHandle(e);
                }
                /// <summary>
                /// VFStream getters: each casts to VFStream and reads one field back.
                /// </summary>
                internal static VisioForge.Types.VFVideoEditStreamType GetStreamType(object e)
                {
                    return ((VFStream)e).StreamType;
                }
                internal static int GetStreamTargetAudioStream(object e)
                {
                    return ((VFStream)e).TargetAudioStream;
                }
                /// <summary>
                /// Count of the List&lt;VFStream&gt;; an empty list gives zero.
                /// </summary>
                internal static int GetStreamListCount(object e)
                {
                    return ((System.Collections.Generic.List<VFStream>)e).Count;
                }
                /// <summary>
                /// Sets the AMMediaType on a DES timeline group and returns the HRESULT.
                /// </summary>
                internal static int SetGroupMediaType(object e, object o)
                {
                    return ((DirectShowLib.DES.IAMTimelineGroup)e).SetMediaType((DirectShowLib.AMMediaType)o);
                }
                internal static int AddTimelineGroup(object e, object o)
                {
                    // Adds the group object to the timeline and returns the HRESULT.
                    return ((DirectShowLib.DES.IAMTimeline)e).AddGroup((DirectShowLib.DES.IAMTimelineObj)o);
                }
                internal static object GetStreamFilename(object e)
                {
                    return ((VFStream)e).Filename;
                }
                /// <summary>
                /// Guid equality compares all 16 bytes by value.
                /// </summary>
                internal static bool GuidEquals(System.Guid e, System.Guid o)
                {
                    return e == o;
                }
                internal static int GetStreamMediaType(object e, object o)
                {
                    // IMediaDet fills the AMMediaType for the stream chosen by put_CurrentStream,
                    // so the order is SetMediaDetFilename, then SetMediaDetCurrentStream, then
                    // GetStreamMediaType; the caller owns the filled media type and its format
                    // block afterward.
                    return ((DirectShowLib.DES.IMediaDet)e).get_StreamMediaType((DirectShowLib.AMMediaType)o);
                }
                internal static object GetStreamConnectedVideoFile(object e)
                {
                    return ((VFStream)e).ConnectedVideoFile;
                }
                internal static int SetMediaDetFilename(object e, object o)
                {
                    // Opening a file in IMediaDet resets which stream is current, so the stream
                    // index must be set after this call.
                    return ((DirectShowLib.DES.IMediaDet)e).put_Filename((string)o);
                }
                internal static int SetMediaDetCurrentStream(object e, int o)
                {
                    return ((DirectShowLib.DES.IMediaDet)e).put_CurrentStream(o);
                }
                /// <summary>
                /// The int is the DES priority at which the new video track is inserted; -1 appends
                /// it after the existing tracks.
                /// </summary>
                internal static int InsertVideoTrackBefore(object e, object o, int q)
                {
                    return ((DirectShowLib.DES.IAMTimelineComp)e).VTrackInsBefore((DirectShowLib.DES.IAMTimelineObj)o, q);
                }
                internal static int SetSourceMediaName(object e, object o)
                {
                    // Points the DES source object at the media file it reads.
                    return ((DirectShowLib.DES.IAMTimelineSrc)e).SetMediaName((string)o);
                }
                internal static int GetStreamNumber(object e)
                {
                    return ((VFStream)e).StreamNumber;
                }
                internal static int SetSourceStreamNumber(object e, int o)
                {
                    // Selects which stream inside that media file the source object reads,
                    // typically the value from GetStreamNumber.
                    return ((DirectShowLib.DES.IAMTimelineSrc)e).SetStreamNumber(o);
                }
                internal static long GetStreamFileEndTime(object e)
                {
                    return ((VFStream)e).FileEndTime;
                }
                internal static long GetStreamTimelineInsertTime(object e)
                {
                    return ((VFStream)e).TimelineInsertTime;
                }
                internal static double ToDouble(double e)
                {
                    return System.Convert.ToDouble(e);
                }
                /// <summary>
                /// Reads the stream's playback rate as a double.
                /// </summary>
                internal static double GetStreamRate(object e)
                {
                    return ((VFStream)e).Rate;
                }
                /// <summary>
                /// Start and stop are DES reference times in 100-nanosecond units; for example, a
                /// 5-second clip placed at 2 seconds uses 20,000,000 and 70,000,000.
                /// </summary>
                internal static int SetTimelineObjectStartStop(object e, long o, long q)
                {
                    return ((DirectShowLib.DES.IAMTimelineObj)e).SetStartStop(o, q);
                }
                internal static int AddTrackSource(object e, object o)
                {
                    // Attaches the source object to the track and returns the HRESULT.
                    return ((DirectShowLib.DES.IAMTimelineTrack)e).SrcAdd((DirectShowLib.DES.IAMTimelineObj)o);
                }
                /// <summary>
                /// Audio fade getters: track index, start and stop time, read from a VFAudioFade.
                /// </summary>
                internal static int GetAudioFadeTrack(object e)
                {
                    return ((VFAudioFade)e).Track;
                }
                internal static long GetAudioFadeStopTime(object e)
                {
                    return ((VFAudioFade)e).StopTime;
                }
                internal static long GetAudioFadeStartTime(object e)
                {
                    return ((VFAudioFade)e).StartTime;
                }
                internal static int SetTimelineObjectSubObjectGuid(object e, System.Guid o)
                {
                    // Sets the CLSID of the effect or transition the timeline object will create.
                    return ((DirectShowLib.DES.IAMTimelineObj)e).SetSubObjectGUID(o);
                }
                internal static int InsertEffectBefore(object e, object o, int q)
                {
                    // The int is the effect's DES priority on the track; -1 appends it after
                    // existing effects.
                    return ((DirectShowLib.DES.IAMTimelineEffectable)e).EffectInsBefore((DirectShowLib.DES.IAMTimelineObj)o, q);
                }
                internal static int GetAudioFadeStartValue(object e)
                {
                    // The explicit int cast drops any fractional part toward zero if StartValue is
                    // floating point; StopValue below is treated the same way.
                    return (int)((VFAudioFade)e).StartValue;
                }
                internal static int GetAudioFadeStopValue(object e)
                {
                    return (int)((VFAudioFade)e).StopValue;
                }
                internal static int SetTimelineObjectPropertySetter(object e, object o)
                {
                    // Attaches an IPropertySetter holding the effect's parameter values over time
                    // to the timeline object.
                    return ((DirectShowLib.DES.IAMTimelineObj)e).SetPropertySetter((DirectShowLib.DES.IPropertySetter)o);
                }
                internal static int GetAudioFadeListCount(object e)
                {
                    // Count of the List<VFAudioFade>; an empty list gives zero.
                    return ((System.Collections.Generic.List<VFAudioFade>)e).Count;
                }
    }
}
