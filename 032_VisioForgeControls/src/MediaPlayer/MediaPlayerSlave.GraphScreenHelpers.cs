/*
 * Static helpers for the slave player. Each takes its arguments as object, casts them to one
 * concrete DirectShow, WinForms, MediaInfo, NLog or filter-wrapper type, and makes a single call,
 * property write or property read. The concrete type is checked only at the cast, so a wrong type
 * throws InvalidCastException inside the helper, and a null reference throws when its member is
 * used. No state is kept here: every method is static and touches only its arguments or
 * EmbeddedData.Instance. The order of graph work (adding filters, finding pins, connecting,
 * rendering, clearing) is set by the callers, and these helpers impose none. Each carries
 * NoInlining, which keeps it as its own call frame instead of being merged into the caller.
 */
namespace VisioForge.Controls.MediaPlayer
{
    using System;
    using System.Collections.Generic;
    using DirectShowLib;
    using System.Runtime.InteropServices.ComTypes;
    using System.Drawing;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Shared.MFP;
    using VisioForge.Tools;
    using VisioForge.Tools.MediaInfo;
    using System.Windows.Forms;

    using VisioForge.Types;

    using VisioForge.MediaFramework;

    using VisioForge.Shared.NAudio.VisioForge;
    using VisioForge.MediaFramework.AudioEffects;
    using VisioForge.MediaFramework.Interfaces;

    /// <summary>
    /// Slave media player for creating video wall.
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Writes the treble enhancer's separate flag on a VFDSPFilter. The filter must be that
        /// exact wrapper type, or the cast throws before any property is touched.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTrebleEnhancerSeparate(object filter, bool value)
        {
            ((VFDSPFilter)filter).TrebleEnhancer_Separate = value;
        }
        /// <summary>
        /// Passes the TrueBass volume through unchanged. No range check happens here, so any limits
        /// on the value are enforced only by VFDSPFilter itself.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTrueBassVolume(object filter, int value)
        {
            ((VFDSPFilter)filter).TrueBass_Volume = value;
        }
        /// <summary>
        /// Passes the TrueBass frequency through unchanged. Like the volume setter, it does no
        /// clamping or validation, so out-of-range numbers reach the filter as given.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTrueBassFrequency(object filter, int value)
        {
            ((VFDSPFilter)filter).TrueBass_Frequency = value;
        }
        /// <summary>
        /// Sets the TrueBass separate flag. It pairs with the treble helper above, and both write
        /// the same-named flag for their own effect on one VFDSPFilter instance.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTrueBassSeparate(object filter, bool value)
        {
            ((VFDSPFilter)filter).TrueBass_Separate = value;
        }
        /// <summary>
        /// Reads a WinForms control's window handle. In WinForms, reading Control.Handle creates
        /// the native window if it does not exist yet, so use IsControlHandleCreated when you only
        /// want to test for one.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static IntPtr GetControlHandle(object control)
        {
            // The handle is returned as a raw IntPtr, so callers can pass it on to DirectShow or
            // screen objects that take window handles, such as SetNotifyWindow or SetScreenHandle.
            return
                ((Control)control).Handle;
        }
        /// <summary>
        /// Forwards to IMediaEventEx.SetNotifyWindow. DirectShow then posts the given message to
        /// that window whenever a graph event is queued, with instanceData as the message's lParam.
        /// The HRESULT comes back as an int for the caller to check.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int SetNotifyWindow(object mediaEvent, IntPtr windowHandle, int message, IntPtr instanceData)
        {
            // A zero window handle passed through here tells DirectShow to stop posting
            // notifications. That is the usual way to detach before the window or graph goes away.
            return
                ((IMediaEventEx)mediaEvent).SetNotifyWindow(windowHandle, message, instanceData);
        }
        /// <summary>
        /// Logs at error level through an NLog.Logger. A message that is not a string throws
        /// InvalidCastException, while a null message passes through the cast as a null string.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void LogError(object logger, object message)
        {
            ((NLog.Logger)logger).Error((string)message);
        }
        /// <summary>
        /// Gets the event code.
        /// </summary>
        /// <returns>Event code.</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static EventCode GetEventCode(object eventArgs)
        {

            // Reads the DirectShow event code carried by a DSEventCodeEventArgs. GetEventParam1
            // reads the first parameter from the same argument object, so one event can be taken
            // apart with the two calls.
            return
                ((DSEventCodeEventArgs)eventArgs).EventCode;
        }
        /// <summary>
        /// Returns the first item from the shared EmbeddedData instance, typed only as object.
        /// GetEmbeddedItem01 through GetEmbeddedItem14 each forward to the same-numbered getter,
        /// and callers cast the result to whatever they expect.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEmbeddedItem01()
        {
            // No caching happens here. Each call goes back to EmbeddedData.Instance, so any reuse
            // or caching of the value is up to EmbeddedData.
            return
                EmbeddedData.Instance.GetItem01();
        }
        /// <summary>
        /// Uses string.Concat(object, object), which converts each argument with ToString and
        /// treats null as empty. For example, 3 and "x" give "3x", and null and "y" give "y",
        /// without throwing.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatObjects(object first, object second)
        {
            // The result is always a string, boxed as object. That differs from ConcatStrings,
            // which rejects non-string arguments.
            return
                string.Concat(first,
                second);
        }
        /// <summary>
        /// Converts a plain long to DirectShowLib's DsLong and hands it back as object. Callers can
        /// then pass it to interop calls without naming the DsLong type themselves.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ToDsLong(long value)
        {
            // Because the result is boxed as object, callers must cast it back to DsLong before
            // using any of its members.
            return
                (DsLong)value;
        }
        /// <summary>
        /// Gets the param1.
        /// </summary>
        /// <returns>Param 1.</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static IntPtr GetEventParam1(object eventArgs)
        {

            // Reads Param1 of the DirectShow event as an IntPtr. What it holds depends on the
            // event code returned by GetEventCode for the same arguments.
            return
                ((DSEventCodeEventArgs)eventArgs).Param1;
        }
        /// <summary>
        /// Reads the source width from the MediaInfoNV DVD title main-attributes fields. Nothing
        /// here selects a title; the value is whatever that object currently holds.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetDvdSourceResolutionX(object mediaInfo)
        {
            // The value comes back as a plain int, with no check for zero or for a title that was
            // never filled in.
            return
                ((MediaInfoNV)mediaInfo).DVD_Title_MainAttributes_VideoAttributes_SourceResolutionX;
        }
        /// <summary>
        /// Updates the renderer.
        /// </summary>
        /// <param name="screen">The screen.</param>
        /// <param name="filterGraph">The filter graph.</param>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UpdateScreenRenderer(object screen, object filterGraph)
        {
            ((DSScreen)screen).UpdateRenderer(
                (IFilterGraph2)filterGraph);
        }
        /// <summary>
        /// Stores the incoming video width on a DSScreen. SetScreenVideoInHeight is the matching
        /// setter, and together they give the screen the source frame size.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetScreenVideoInWidth(object screen, int width)
        {
            ((DSScreen)screen).VideoInWidth =
                width;
        }
        /// <summary>
        /// Passes the title number unchanged to MediaInfoNV.DVD_Fill_Title_Info. Any bounds
        /// checking on the title number happens there.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FillDvdTitleInfo(object mediaInfo, int title)
        {
            ((MediaInfoNV)mediaInfo).DVD_Fill_Title_Info(title);
        }
        /// <summary>
        /// The height counterpart of GetDvdSourceResolutionX, read from the same DVD title
        /// video-attribute group of MediaInfoNV.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetDvdSourceResolutionY(object mediaInfo)
        {
            // Like the X value, this is returned as is, so a zero or stale height is passed
            // straight to the caller.
            return
                ((MediaInfoNV)mediaInfo).DVD_Title_MainAttributes_VideoAttributes_SourceResolutionY;
        }
        /// <summary>
        /// Stores the incoming video height on a DSScreen, alongside the width set by
        /// SetScreenVideoInWidth.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetScreenVideoInHeight(object screen, int height)
        {
            ((DSScreen)screen).VideoInHeight =
                height;
        }
        /// <summary>
        /// Same forwarding pattern as item 01, for the second item. The result is untyped and must
        /// be cast by the caller.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEmbeddedItem02()
        {
            return
                EmbeddedData.Instance.GetItem02();
        }
        /// <summary>
        /// Third embedded item, forwarded directly with no conversion.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEmbeddedItem03()
        {
            return EmbeddedData.Instance.GetItem03();
        }
        /// <summary>
        /// Fourth embedded item, forwarded directly with no conversion.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEmbeddedItem04()
        {
            return EmbeddedData.Instance.GetItem04();
        }
        /// <summary>
        /// Fifth embedded item, forwarded directly with no conversion.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEmbeddedItem05()
        {

            return
                EmbeddedData.Instance.GetItem05();
        }
        /// <summary>
        /// Sixth embedded item, forwarded directly with no conversion.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEmbeddedItem06()
        {
            return EmbeddedData.Instance.GetItem06();
        }
        /// <summary>
        /// Adds the filter by name.
        /// </summary>
        /// <param name="graphBuilder">The graph builder.</param>
        /// <param name="categoryClsid">The category CLSID.</param>
        /// <param name="filterName">Name of the filter.</param>
        /// <returns>
        /// IBaseFilter.
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AddFilterByName(object graphBuilder, Guid categoryClsid, object filterName)
        {
            // Forwards to FilterGraphTools.AddFilterByName, which looks a filter up by category
            // CLSID and name and adds it to the graph. The builder must support IFilterGraph2, and
            // the name must be a string or the cast throws.
            return FilterGraphTools.AddFilterByName(
                (IFilterGraph2)graphBuilder,
                categoryClsid,
                (string)filterName);
        }
        /// <summary>
        /// Casts both arguments to string before joining them, so a non-string throws
        /// InvalidCastException. C# string + treats null as empty, so "a" and null give "a".
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        {
            return
                (string)first +
                (string)second;
        }
        /// <summary>
        /// Forwards all six arguments unchanged to FilterHelper.GetPinWithMediaTypeAndSubtype. The
        /// meaning of the two bool options is defined there, not here.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetPinWithMediaTypeAndSubtype(object filter, PinDirection direction, Guid majorType, Guid subType, bool firstOption, bool secondOption)
        {
            // Only the filter argument is cast, to IBaseFilter; the direction, major type, subtype
            // and both flags are passed through as their own types.
            return VisioForge.Shared.Helpers.FilterHelper.GetPinWithMediaTypeAndSubtype(
            (IBaseFilter)filter,
            direction,
            majorType,
            subType,
            firstOption,
            secondOption);

        }

        /// <summary>
        /// Uses IFilterGraph2.Connect, which in DirectShow may insert intermediate filters to make
        /// the two pins fit. Use ConnectPinsDirect when no extra filters should be added.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ConnectPins(object filterGraph, object outputPin, object inputPin)
        {
            // The HRESULT comes back as an int, and a negative value means the connection failed.
            // The output pin must come first and the input pin second.
            return
                ((IFilterGraph2)filterGraph).Connect(
                    (IPin)outputPin,
                    (IPin)inputPin);
        }
        /// <summary>
        /// Marshal.ReleaseComObject lowers the runtime callable wrapper's reference count and
        /// returns the new count. Once that count reaches zero, the managed wrapper can no longer
        /// be used.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ReleaseComObject(object comObject)
        {
            // Passing something that is not a COM object makes Marshal.ReleaseComObject throw
            // ArgumentException.
            return System.Runtime.InteropServices.Marshal.ReleaseComObject(comObject);
        }
        /// <summary>
        /// Counts the entries of a List&lt;MultipleVideoStreamsMap&gt;. Any other list type, even
        /// one with the same items, fails the cast.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetStreamsMapCount(object streamsMaps)
        {
            // An empty list gives 0, and a null argument throws when Count is read.
            return
                ((List<MultipleVideoStreamsMap>)streamsMaps).Count;
        }
        /// <summary>
        /// Like AddFilterByName, but it creates the filter directly from its CLSID. It casts the
        /// builder to IGraphBuilder rather than IFilterGraph2.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AddFilterFromClsid(object graphBuilder, Guid clsid, object filterName)
        {
            // Returns the filter object from FilterGraphTools.AddFilterFromClsid as object, and
            // the name is passed through as the graph's filter name.
            return
                FilterGraphTools.AddFilterFromClsid(
                    (IGraphBuilder)graphBuilder,
                    clsid,
                    (string)filterName);
        }
        /// <summary>
        /// Marshal.StringToCoTaskMemUni copies the string as UTF-16 into memory allocated with
        /// CoTaskMemAlloc. The caller owns that block and must free it with Marshal.FreeCoTaskMem
        /// or hand it to code that does.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static IntPtr StringToCoTaskMemUni(object text)
        {
            // A null string gives IntPtr.Zero rather than an allocation.
            return
                System.Runtime.InteropServices.Marshal.StringToCoTaskMemUni((string)text);
        }
        /// <summary>
        /// Forwards to ICaptureGraphBuilder2.RenderStream. The source goes through uncast because
        /// that interface takes it as object, while category and media type must be DsGuid
        /// instances.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int RenderStream(object captureGraph, object category, object mediaType, object source, object compressor, object renderer)
        {
            // A null category, media type, compressor or renderer passes through the casts as
            // null. DirectShow treats those as unspecified or as no intermediate filter.
            return
                ((ICaptureGraphBuilder2)captureGraph).RenderStream(
                    (DsGuid)category,
                    (DsGuid)mediaType,
                    source,
                    (IBaseFilter)compressor,
                    (IBaseFilter)renderer);
        }
        /// <summary>
        /// Asks DSHelper.PinHaveThisType whether the pin offers the given major media type. The
        /// answer comes back as a plain bool.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool PinHasType(object pin, Guid mediaType)
        {
            // The pin must support IPin, or the cast throws before the check runs.
            return
                DSHelper.PinHaveThisType(
                    (IPin)pin,
                    mediaType);
        }
        /// <summary>
        /// Empties a VFPinList in place. Any COM cleanup for the pins is left to VFPinList.Clear.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearPinList(object pinList)
        {
            ((VFPinList)pinList).Clear();
        }
        /// <summary>
        /// Sets the as registered.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetRegistered(object filter)
        {
            ((IVFRegisterInt)filter).SetRegistered();
        }
        /// <summary>
        /// Casts to string and applies string.IsNullOrEmpty, so null and "" give true and a
        /// non-string argument throws.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsNullOrEmpty(object text)
        {
            // Whitespace counts as content here: "  " gives false.
            return string.IsNullOrEmpty((string)text);
        }
        /// <summary>
        /// Calls IFileSourceFilter.Load with the file name and media type. In DirectShow the media
        /// type may be null, which lets the filter work out the format itself.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int LoadFileSource(object fileSource, object fileName, object mediaType)
        {
            // The HRESULT comes back as an int, and a negative value means the file could not be
            // opened.
            return
                ((IFileSourceFilter)fileSource).Load(
                    (string)fileName,
                    (AMMediaType)mediaType);
        }
        /// <summary>
        /// Forwards to DSHelper.GetFreePinWithMediaType, which looks for an unconnected pin of the
        /// given direction and major type. Its result comes back as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFreePinWithMediaType(object filter, PinDirection direction, Guid mediaType)
        {
            // Only the filter is cast here; the direction and media type are passed as given.
            return
                DSHelper.GetFreePinWithMediaType(
                    (IBaseFilter)filter,
                    direction,
                    mediaType);
        }
        /// <summary>
        /// Has MediaInfoNV fill in its file-format data. GetFileFormat reads the FileFormat
        /// property of the same object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void FillFileFormat(object mediaInfo)
        {
            ((MediaInfoNV)mediaInfo).FillFileFormat();
        }
        /// <summary>
        /// Returns MediaInfoNV.Video_Streams_Count(). The stream numbers given to GetVideoWidth and
        /// GetVideoFrameRate refer to the streams counted here.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetVideoStreamsCount(object mediaInfo)
        {
            // A file with no video gives whatever Video_Streams_Count returns; no special case is
            // applied here.
            return
                ((MediaInfoNV)mediaInfo).Video_Streams_Count();
        }
        /// <summary>
        /// Returns FileFormat boxed as object, so callers can compare it with StringsEqual or test
        /// it with IsNullOrEmpty.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFileFormat(object mediaInfo)
        {
            return
                ((MediaInfoNV)mediaInfo).FileFormat;
        }
        /// <summary>
        /// C# string == compares values ordinally and is case-sensitive. So "MP4" and "mp4" differ,
        /// two nulls are equal, and null differs from "".
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool StringsEqual(object first, object second)
        {
            // Both arguments must be strings or null; any other type throws InvalidCastException.
            return (string)first == (string)second;
        }
        /// <summary>
        /// Forwards to DSHelper.IsX64App and returns its answer unchanged.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsX64App()
        {

            return
                DSHelper.IsX64App();
        }
        /// <summary>
        /// Sets the URL on the FFMPEG-based network source. The value must be a string, and null
        /// passes through as a null URL.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetFFMPEGSourceUrl(object source, object url)
        {
            ((DSNetworkSourceFFMPEG)source).URL = (string)url;
        }
        /// <summary>
        /// Stores the forced frame rate on the FFMPEG network source as given. No check is made for
        /// zero or negative values.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetFFMPEGSourceForcedFrameRate(object source, double frameRate)
        {
            ((DSNetworkSourceFFMPEG)source).ForcedFrameRate = frameRate;
        }
        /// <summary>
        /// Runs DSNetworkSourceFFMPEG.Init against the given graph and returns its bool success
        /// flag. The graph must support IFilterGraph2.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InitFFMPEGSource(object source, object filterGraph)
        {
            return
                ((DSNetworkSourceFFMPEG)source).Init(
                    (IFilterGraph2)filterGraph);
        }
        /// <summary>
        /// Runs InitIntf on the FFMPEG network source and returns its bool result, unlike Init,
        /// which takes the graph as an argument.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InitFFMPEGSourceInterface(object source)
        {
            return
                ((DSNetworkSourceFFMPEG)source).InitIntf();
        }
        /// <summary>
        /// Asks the FFMPEG network source for a free pin of the given direction and media type. The
        /// pin comes back as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFFMPEGSourceFreePin(object source, PinDirection direction, Guid mediaType)
        {
            return
                ((DSNetworkSourceFFMPEG)source).GetFreePinByMediaType(
                    direction,
                    mediaType);
        }
        /// <summary>
        /// Seventh embedded item, forwarded directly with no conversion.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEmbeddedItem07()
        {
            return
                EmbeddedData.Instance.GetItem07();
        }
        /// <summary>
        /// Sets the type of the source.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetNetworkSourceType(object source, VFIPSource sourceType)
        {
            ((DSNetworkSource)source).SourceType =
                sourceType;
        }
        /// <summary>
        /// Runs InitIntf on a DSNetworkSource and returns its bool result. SetNetworkSourceType and
        /// ApplyNetworkSource act on the same object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InitNetworkSourceInterface(object source)
        {
            return
                ((DSNetworkSource)source).InitIntf();
        }
        /// <summary>
        /// Calls DSNetworkSource.Apply. Nothing is returned, so failures surface only as exceptions
        /// from Apply.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ApplyNetworkSource(object source)
        {
            ((DSNetworkSource)source).Apply();
        }
        /// <summary>
        /// Gets the free pin by media type.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="direction">The direction.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSimpleFilterFreePin(object filter, PinDirection direction, Guid type)
        {
            // Casts to DSSimpleBaseFilter, so any of its subclasses work, and asks it for a free
            // pin matching the direction and media type.
            return
                ((DSSimpleBaseFilter)filter).GetFreePinByMediaType(
                    direction,
                    type);
        }
        /// <summary>
        /// Eighth embedded item, forwarded directly with no conversion.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEmbeddedItem08()
        {
            return EmbeddedData.Instance.GetItem08();
        }
        /// <summary>
        /// Reads the width of the given video stream from MediaInfoNV, with the stream number
        /// passed through unchanged.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetVideoWidth(object mediaInfo, int streamNumber)
        {
            return
                ((MediaInfoNV)mediaInfo).Video_Width(streamNumber);
        }
        /// <summary>
        /// Gets the frame rate of the video stream.
        /// </summary>
        /// <param name="mediaInfo">The media info.</param>
        /// <param name="streamNumber">The stream number.</param>
        /// <returns>Video frame rate.</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetVideoFrameRate(object mediaInfo, int streamNumber)
        {
            // Returns the stream's frame rate as a double straight from MediaInfoNV, for example
            // 29.97, with no rounding here.
            return
                ((MediaInfoNV)mediaInfo).Video_FrameRate(streamNumber);
        }
        /// <summary>
        /// Sets FilterName on a DSCatFilter. The name must be a string or null.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCatFilterName(object filter, object filterName)
        {
            ((DSCatFilter)filter).FilterName =
                (string)filterName;
        }
        /// <summary>
        /// Saves the graph to file.
        /// </summary>
        /// <param name="graphBuilder">The graph builder.</param>
        /// <param name="filename">The filename.</param>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SaveGraphFile(object graphBuilder, object filename)
        {
            // Forwards to FilterGraphTools.SaveGraphFile with the graph and target file name.
            // Errors from writing the file come back as exceptions, since nothing is returned.
            FilterGraphTools.SaveGraphFile(
                (IFilterGraph2)graphBuilder,
                (string)filename);
        }
        /// <summary>
        /// Saves the graph as text.
        /// </summary>
        /// <param name="graphBuilder">The graph builder.</param>
        /// <param name="filename">The filename.</param>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SaveGraphAsText(object graphBuilder, object filename)
        {
            // Text counterpart of SaveGraphFile. It takes the same graph and string file name and
            // delegates to FilterGraphTools.SaveGraphAsText.
            FilterGraphTools.SaveGraphAsText(
                (IFilterGraph2)graphBuilder,
                (string)filename);
        }
        /// <summary>
        /// Sets the sync source.
        /// </summary>
        /// <param name="mediaFilter">The media filter.</param>
        /// <param name="syncClock">The sync clock.</param>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int SetSyncSource(object mediaFilter, object syncClock)
        {
            // Calls IMediaFilter.SetSyncSource. In DirectShow, passing null removes the reference
            // clock so the graph runs without clock timing, and the HRESULT comes back as an int.
            return
                ((IMediaFilter)mediaFilter).SetSyncSource(
                    (IReferenceClock)syncClock);
        }
        /// <summary>
        /// Math.Abs on a double: -2.5 gives 2.5, -0.0 gives 0.0, and NaN stays NaN.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double Abs(double value)
        {
            return System.Math.Abs(value);
        }
        /// <summary>
        /// Reads the window handle stored on a MultipleVideoStreamsMap. Callers can pass it on to
        /// SetScreenHandle.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.IntPtr GetMapScreenHandle(object streamsMap)
        {
            return
                ((MultipleVideoStreamsMap)streamsMap).ScreenHandle;
        }
        /// <summary>
        /// Stores the target window handle on a DSScreen. Pairs with GetMapScreenHandle when
        /// screens are built from stream maps.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetScreenHandle(object screen, IntPtr handle)
        {
            ((DSScreen)screen).ScreenHandle =
                handle;
        }
        /// <summary>
        /// Sets which internal video renderer the DSScreen will use.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetScreenRenderer(object screen, VFVideoRendererInternal renderer)
        {
            ((DSScreen)screen).Renderer =
                renderer;
        }
        /// <summary>
        /// Maps the bool to one of two stretch modes: true gives Stretch, false gives Letterbox. No
        /// other VFVideoRendererStretchMode can be chosen through this helper.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetScreenStretch(object screen, bool stretch)
        {
            ((DSScreen)screen).Stretch = stretch ? VFVideoRendererStretchMode.Stretch : VFVideoRendererStretchMode.Letterbox;
        }
        /// <summary>
        /// Reads the screen width stored on a MultipleVideoStreamsMap. SetScreenWidth writes a
        /// width to a DSScreen.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetMapScreenWidth(object streamsMap)
        {
            return
                ((MultipleVideoStreamsMap)streamsMap).ScreenWidth;
        }
        /// <summary>
        /// Sets the width.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetScreenWidth(object screen, int width)
        {
            ((DSScreen)screen).Width =
                width;
        }
        /// <summary>
        /// Reads the screen height stored on a MultipleVideoStreamsMap. SetScreenHeight writes a
        /// height to a DSScreen.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetMapScreenHeight(object streamsMap)
        {
            return
                ((MultipleVideoStreamsMap)streamsMap).ScreenHeight;
        }
        /// <summary>
        /// Sets the screen.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMapScreen(object streamsMap, object screen)
        {
            ((MultipleVideoStreamsMap)streamsMap).Screen =
                (DSScreen)screen;
        }
        /// <summary>
        /// Gets the screen.
        /// </summary>
        /// <returns>Screen.</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMapScreen(object streamsMap)
        {
            // Returns the DSScreen attached to a map through SetMapScreen, as object. It is null
            // if none has been set.
            return
                ((MultipleVideoStreamsMap)streamsMap).Screen;
        }
        /// <summary>
        /// Inits the renderer.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InitScreenRenderer(object screen, object filterGraph, int value)
        {
            ((DSScreen)screen).InitRenderer(
                (IFilterGraph2)filterGraph,
                value);
        }
        /// <summary>
        /// Calls Clear on a DSSimpleBaseFilter wrapper, with whatever release that method does.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearSimpleFilter(object filter)
        {
            ((DSSimpleBaseFilter)filter).Clear();
        }
        /// <summary>
        /// Uses IFilterGraph2.ConnectDirect, which joins exactly these two pins without inserting
        /// intermediate filters. A null media type lets the pins negotiate their own.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ConnectPinsDirect(object filterGraph, object outputPin, object inputPin, object mediaType)
        {
            // The HRESULT comes back as an int, and a negative value means the pins would not
            // connect directly.
            return
                ((IFilterGraph2)filterGraph).ConnectDirect(
                    (IPin)outputPin,
                    (IPin)inputPin,
                    (AMMediaType)mediaType);
        }
        /// <summary>
        /// Sets the DSScreen's vertical flip flag as given.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetScreenFlipVertical(object screen, bool flipVertical)
        {
            ((DSScreen)screen).FlipVertical =
                flipVertical;
        }
        /// <summary>
        /// Sets only the Y part of the DSScreen's aspect ratio.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetScreenAspectRatioY(object screen, int aspectRatioY)
        {
            ((DSScreen)screen).Aspect_Ratio_Y =
                aspectRatioY;
        }
        /// <summary>
        /// Sets the colour the DSScreen uses for its background.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetScreenBackgroundColor(object screen, Color color)
        {
            ((DSScreen)screen).BackgroundColor =
                color;
        }
        /// <summary>
        /// Gets a value indicating whether the control handle is created.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsControlHandleCreated(object control)
        {
            // Reading IsHandleCreated never creates the native window, unlike GetControlHandle. It
            // is the way to check first and avoid creating a window early.
            return
                ((Control)control).IsHandleCreated;
        }
        /// <summary>
        /// Sets the height.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetScreenHeight(object screen, int height)
        {
            ((DSScreen)screen).Height =
                height;
        }
        /// <summary>
        /// Sets the horizontal zoom shift on the DSScreen, passed through unchanged.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetScreenZoomShiftX(object screen, int shiftX)
        {
            ((DSScreen)screen).ZoomShiftX =
                shiftX;
        }
        /// <summary>
        /// Ninth embedded item, forwarded directly with no conversion.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEmbeddedItem09()
        {
            return
                EmbeddedData.Instance.GetItem09();
        }
        /// <summary>
        /// Type.GetTypeFromCLSID returns a COM type for any CLSID without checking that it is
        /// registered. An unregistered class fails only later, when an instance is created.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromClsid(Guid clsid)
        {
            return
                Type.GetTypeFromCLSID(
                    clsid);
        }
        /// <summary>
        /// Tenth embedded item, forwarded directly with no conversion.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEmbeddedItem10()
        {

            return
                EmbeddedData.Instance.GetItem10();
        }
        /// <summary>
        /// Eleventh embedded item, forwarded directly with no conversion.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEmbeddedItem11()
        {
            return EmbeddedData.Instance.GetItem11();
        }
        /// <summary>
        /// Twelfth embedded item, forwarded directly with no conversion.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEmbeddedItem12()
        {
            return EmbeddedData.Instance.GetItem12();
        }
        /// <summary>
        /// Hands a COM IStream, from System.Runtime.InteropServices.ComTypes, and its length to the
        /// async source's SetLoadFromStream. The length is passed through unchanged.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int SetLoadFromStream(object asyncControl, object stream, long length)
        {
            // The HRESULT comes back as an int, and a stream object that does not support IStream
            // throws at the cast.
            return
                ((IAsyncExControl)asyncControl).SetLoadFromStream(
                    (IStream)stream,
                    length);
        }
        /// <summary>
        /// Thirteenth embedded item, forwarded directly with no conversion.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEmbeddedItem13()
        {
            return
                EmbeddedData.Instance.GetItem13();
        }
        /// <summary>
        /// Sets the type of the barcode.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBarcodeType(object barcodeReader, VFBarcodeType barcodeType)
        {
            ((BarcodeReaderVF)barcodeReader).BarcodeType = barcodeType;
        }
        /// <summary>
        /// Sets the name property of the underlying filter.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBaseFilterName(object filter, object name)
        {
            ((DSMostSimpleBaseFilter)filter).Name =
                (string)name;
        }
        /// <summary>
        /// Initializes the filter from CLSID.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InitSimpleFilterCLSID(object filter, object filterGraph, Guid filterClsid)
        {
            // Runs DSSimpleBaseFilter.InitCLSID with the graph and the filter CLSID, and returns
            // its bool result.
            return
                ((DSSimpleBaseFilter)filter).InitCLSID(
                    (IFilterGraph2)filterGraph,
                    filterClsid);
        }
        /// <summary>
        /// Fourteenth and last embedded item, forwarded directly with no conversion.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEmbeddedItem14()
        {
            return EmbeddedData.Instance.GetItem14();
        }
        /// <summary>
        /// Counts a List&lt;Guid&gt;; an empty list gives 0.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetGuidListCount(object guids)
        {
            return
                ((List<Guid>)guids).Count;
        }

        /// <summary>
        /// Delegates to FilterGraphTools.RemoveAllFilters to take every filter out of the graph.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RemoveAllFilters(object filterGraph)
        {
            FilterGraphTools.RemoveAllFilters(
                (IFilterGraph2)filterGraph);
        }
        /// <summary>
        /// Calls ClearVideoWindow on the DSScreen. This is separate from ClearScreen, which calls
        /// the screen's Clear.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearScreenVideoWindow(object screen)
        {
            ((DSScreen)screen).ClearVideoWindow();
        }
        /// <summary>
        /// Calls DSScreen.Clear. Unlike DisposeScreen, it leaves the object itself undisposed.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearScreen(object screen)
        {
            ((DSScreen)screen).Clear();
        }
        /// <summary>
        /// Disposes the DSScreen. It should not be used afterwards, including through any map that
        /// still holds it.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeScreen(object screen)
        {
            ((DSScreen)screen).Dispose();
        }
        /// <summary>
        /// Calls Clear on an NAVUMeter.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearVUMeter(object meter)
        {
            ((NAVUMeter)meter).Clear();
        }
        /// <summary>
        /// Calls Clear on a DSVideoEffectsPro.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearVideoEffectsPro(object effects)
        {
            ((DSVideoEffectsPro)effects).Clear();
        }
        /// <summary>
        /// Calls Clear on an MFPVideoEffectsProcessor.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearMFPVideoEffects(object effects)
        {
            ((MFPVideoEffectsProcessor)effects).Clear();
        }
        /// <summary>
        /// Calls Clear on a DSInfTee.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearInfTee(object tee)
        {
            ((DSInfTee)tee).Clear();
        }
    }
}
