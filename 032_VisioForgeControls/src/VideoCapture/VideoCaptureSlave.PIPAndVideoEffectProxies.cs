/*
 * Wraps single member accesses and calls on the video capture library, DirectShow, NLog, Windows
 * Forms and System.Drawing in static methods. The wrapped areas are filter-graph wiring,
 * picture-in-picture entries, crossbar pins, TV tuning, chroma key, video effects, logging setup
 * and bitmap memory. Every method takes its inputs as object, casts them to one fixed concrete
 * type or interface, and does exactly one read, write or call. Results come back as object or as a
 * plain value. No method keeps state of its own, so any required order of calls is set by the
 * types being driven, such as a grabber's settings before its apply step, or a control made
 * visible before its handle is created. A wrong-typed argument fails at the cast with
 * InvalidCastException. A null argument passes the cast and then fails at the member access.
 */
using System;
using DirectShowLib;
using VisioForge.MediaFramework.OpenCL;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.Shared;
using VisioForge.Shared.NAudio.VisioForge;
using System.Collections.Generic;
using VisioForge.Types;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VisioForge.Controls.VideoCapture
{
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Casts the filter to DSSimpleBaseFilter and looks up a free pin by direction and media
        /// type GUID. The pin comes back typed as object, so the caller has to cast it back to the
        /// pin type it expects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FilterGetFreePinByMediaType(object filter, PinDirection direction, System.Guid mediaType)
        {
            // Returns the lookup result unchanged, so if the filter finds no matching pin,
            // whatever it returns for that case reaches the caller as is.
            return ((DSSimpleBaseFilter)filter).GetFreePinByMediaType(direction, mediaType);
        }


        /// <summary>
        /// Each call runs the static method again. Nothing here caches or converts the returned
        /// value; it is only widened to object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText01()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.GE6r2rOBEY();
        }


        /// <summary>
        /// Writes the category GUID into the DSCatFilter. The argument is a value type passed
        /// straight through, so only the filter object can fail the cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCatFilterCategory(object filter, Guid category)
        {
            ((DSCatFilter)filter).FilterCategory = category;
        }


        /// <summary>
        /// Connects a pin into the filter inside a graph. The graph must implement IFilterGraph2,
        /// the pin IPin, and the capture builder ICaptureGraphBuilder2. The two booleans are
        /// forwarded in the same order they arrive, so swapping them at the call site changes the
        /// connect behaviour without any error.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int FilterConnectIn(object filter, object graph, object pin, bool first, bool second, object captureGraph)
        {
            // The integer result is passed through untouched. Any meaning of failure values
            // belongs to ConnectIn itself, because no check is made here.
            return ((DSSimpleBaseFilter)filter).ConnectIn((IFilterGraph2)graph, (IPin)pin, first, second, (ICaptureGraphBuilder2)captureGraph);
        }


        /// <summary>
        /// Returns that static call's result as object and does not cache it, so repeated calls
        /// repeat the work.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText02()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.u3hMAoYcZP();
        }


        /// <summary>
        /// The cast needs exactly a List&lt;VFPIP&gt;. A list of another element type fails even if
        /// its items happen to be VFPIP. Together with RemovePIPAt, valid indexes run from zero to
        /// this count minus one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetPIPCount(object list)
        {
            return ((List<VFPIP>)list).Count;
        }


        /// <summary>
        /// Returns the PIP entry's dsVideoSampleGrabber field as object. The grabber setters below
        /// cast their argument to DSSampleGrabber, so only a value of that type can be given to
        /// them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetPIPSampleGrabber(object pip)
        {
            return ((VFPIP)pip).dsVideoSampleGrabber;
        }


        /// <summary>
        /// Writes the media type into the grabber. It is a plain property write with no check
        /// against the grabber's current state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetGrabberMediaType(object grabber, VFSampleGrabberMediaType mediaType)
        {
            ((DSSampleGrabber)grabber).GrabberMediaType = mediaType;
        }


        /// <summary>
        /// Sets the grabber's OneShot flag. Like the media type, the value is only stored through
        /// the property here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetGrabberOneShot(object grabber, bool oneShot)
        {
            ((DSSampleGrabber)grabber).OneShot = oneShot;
        }


        /// <summary>
        /// Calls ApplyParameters with no arguments. It sees whatever media type and OneShot values
        /// were written through the two setters above before it runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ApplyGrabberParameters(object grabber)
        {
            ((DSSampleGrabber)grabber).ApplyParameters();
        }


        /// <summary>
        /// Variant of FilterConnectIn that picks the connection by integer index rather than by the
        /// two flags and the capture builder. The graph and pin must still implement IFilterGraph2
        /// and IPin.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int FilterConnectInX(object filter, object graph, int index, object pin)
        {
            return ((DSSimpleBaseFilter)filter).ConnectInX((IFilterGraph2)graph, index, (IPin)pin);
        }


        /// <summary>
        /// List.RemoveAt moves every later entry down by one. Removing entries 0 and then 1 from a
        /// three-item list therefore removes the original items 0 and 2. An index below zero or at
        /// least the count throws ArgumentOutOfRangeException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RemovePIPAt(object list, int index)
        {
            ((List<VFPIP>)list).RemoveAt(index);
        }


        /// <summary>
        /// Reads the crossbar input pin's Name and returns it typed as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCrossBarInputPinName(object pin)
        {
            return ((VFCrossBarInputPin)pin).Name;
        }


        /// <summary>
        /// Counts the entries of a List&lt;VFCrossBarInputPin&gt;. Output pin lists are a different
        /// list type and would fail this cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetCrossBarInputPinCount(object list)
        {
            return ((List<VFCrossBarInputPin>)list).Count;
        }


        /// <summary>
        /// Empties the output pin list in place. Any other reference to the same list instance sees
        /// it empty afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearCrossBarOutputPins(object list)
        {
            ((List<VFCrossBarOutputPin>)list).Clear();
        }


        /// <summary>
        /// Same in-place clear for the input pin list. It is kept separate from the output clear
        /// because the two lists have different element types.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearCrossBarInputPins(object list)
        {
            ((List<VFCrossBarInputPin>)list).Clear();
        }


        /// <summary>
        /// Returns the source's Intf member as object. Nothing here checks whether it is set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetPIPSourceInterface(object source)
        {
            return ((DSPIPSource)source).Intf;
        }


        /// <summary>
        /// Writes FlipX on the PIP entry. This setter and the ones that follow each store one
        /// property and do no range or consistency checks.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPIPFlipX(object pip, bool value)
        {
            ((VFPIP)pip).FlipX = value;
        }


        /// <summary>
        /// Returns the device name string as object. A null name comes back as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetPIPVideoCaptureDeviceName(object pip)
        {
            return ((VFPIP)pip).Video_Capture_Device_Name;
        }


        /// <summary>
        /// The name is cast to string, so a null name passes the cast and reaches
        /// FilterGraphTools.AddFilterByName as null. The added filter is returned as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AddFilterByName(object graph, System.Guid category, object name)
        {
            return FilterGraphTools.AddFilterByName((IFilterGraph2)graph, category, (string)name);
        }


        /// <summary>
        /// Stores the source type on the PIP entry. Which of the other PIP settings matter depends
        /// on this value in code that reads it, not here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPIPSourceType(object pip, VFPIPSource value)
        {
            ((VFPIP)pip).SourceType = value;
        }


        /// <summary>
        /// Sets whether the IP camera source also captures audio for this PIP entry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPIPIPCameraAudioCapture(object pip, bool value)
        {
            ((VFPIP)pip).IP_Camera_Audio_Capture = value;
        }


        /// <summary>
        /// The URL must be a string or null. Any other object type throws InvalidCastException
        /// before the property is touched.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPIPIPCameraURL(object pip, object url)
        {
            ((VFPIP)pip).IP_Camera_URL = (string)url;
        }


        /// <summary>
        /// Stores the left offset as given. Negative values or values past the output width are not
        /// rejected here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPIPLeft(object pip, int value)
        {
            ((VFPIP)pip).Left = value;
        }


        /// <summary>
        /// Stores the bottom edge of the screen capture area. This method and the three edge
        /// setters after it do not compare edges with each other, so left greater than right or top
        /// greater than bottom is accepted as is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPIPScreenCaptureBottom(object pip, int value)
        {
            ((VFPIP)pip).Screen_Capture_Bottom = value;
        }


        /// <summary>
        /// Stores the left edge of the screen capture area.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPIPScreenCaptureLeft(object pip, int value)
        {
            ((VFPIP)pip).Screen_Capture_Left = value;
        }


        /// <summary>
        /// Stores the right edge of the screen capture area.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPIPScreenCaptureRight(object pip, int value)
        {
            ((VFPIP)pip).Screen_Capture_Right = value;
        }


        /// <summary>
        /// Stores the top edge of the screen capture area.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPIPScreenCaptureTop(object pip, int value)
        {
            ((VFPIP)pip).Screen_Capture_Top = value;
        }


        /// <summary>
        /// Stores the device name. A null name passes the string cast and is written as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPIPVideoCaptureDeviceName(object pip, object name)
        {
            ((VFPIP)pip).Video_Capture_Device_Name = (string)name;
        }


        /// <summary>
        /// Stores the frame rate as a double, so fractional rates stay exact up to double
        /// precision. Zero or negative values are not checked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPIPVideoCaptureDeviceFrameRate(object pip, double value)
        {
            ((VFPIP)pip).Video_Capture_Device_FrameRate = value;
        }


        /// <summary>
        /// Sets the cursor-capture flag on the screen capture object. UpdateScreenCapture is the
        /// separate call that tells the object to update.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetScreenCaptureGrabMouseCursor(object screenCapture, bool grab)
        {
            ((DSScreenCapture)screenCapture).GrabMouseCursor = grab;
        }


        /// <summary>
        /// Calls Update on the screen capture object. A GrabMouseCursor value set before this call
        /// is already in place when Update runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UpdateScreenCapture(object screenCapture)
        {
            ((DSScreenCapture)screenCapture).Update();
        }


        /// <summary>
        /// Reads the meter's current Volume as an integer and returns it without scaling.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetVUMeterVolume(object meter)
        {
            return ((NAVUMeter)meter).Volume;
        }


        /// <summary>
        /// Sets the upper contrast bound of the chroma key. Neither this nor the lower-bound setter
        /// checks that low stays at or below high.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetChromaKeyContrastHigh(object chromaKey, int value)
        {
            ((MFPChromaKey)chromaKey).ContrastHigh = value;
        }


        /// <summary>
        /// Sets the lower contrast bound of the chroma key.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetChromaKeyContrastLow(object chromaKey, int value)
        {
            ((MFPChromaKey)chromaKey).ContrastLow = value;
        }


        /// <summary>
        /// Sets which key colour the chroma key removes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetChromaKeyColor(object chromaKey, VFChromaColor color)
        {
            ((MFPChromaKey)chromaKey).Color = color;
        }


        /// <summary>
        /// Stores the background image file name. The file's existence is not checked here, and a
        /// null name passes the string cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetChromaKeyImageFilename(object chromaKey, object filename)
        {
            ((MFPChromaKey)chromaKey).ImageFilename = (string)filename;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime()
        {
            // Calls the named static method with no arguments and ignores any result. The name is
            // used as it stands.
            ygLWykUR7bKHe2SVgY.FcE4N5RpbsMycg4ROv.Je957SZzKjJZw();
        }


        /// <summary>
        /// The string cast means a non-string argument throws InvalidCastException before
        /// conversion.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ToLogLayout(object text)
        {
            // Uses NLog's implicit string-to-Layout conversion, so the text is treated as a layout
            // pattern, and ${...} renderers inside it are expanded when messages are written.
            return (NLog.Layouts.Layout)(string)text;
        }


        /// <summary>
        /// Sets the object instance on which the log target will call its method. Paired with
        /// SetLogTargetMethodName, this names both the receiver and the method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLogTargetClassInstance(object target, object instance)
        {
            ((NLogNonStaticMethodTarget)target).ClassInstance = instance;
        }


        /// <summary>
        /// Stores the method name as a string. A name that does not match a method on the instance
        /// set above is not detected here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLogTargetMethodName(object target, object methodName)
        {
            ((NLogNonStaticMethodTarget)target).MethodName = (string)methodName;
        }


        /// <summary>
        /// Assigning NLog's LogManager.Configuration replaces the active configuration for the
        /// whole process, so the targets and rules set up on it take effect for every logger.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLogConfiguration(object configuration)
        {
            // Targets need their class instance and method name set before this assignment,
            // because the configuration is handed over in whatever state it is in at this point.
            NLog.LogManager.Configuration = (NLog.Config.LoggingConfiguration)configuration;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Color GetColorRed()
        {
            return Color.Red;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetProcessorCount()
        {
            // Returns the number of logical processors the runtime reports, which counts hardware
            // threads rather than physical cores.
            return Environment.ProcessorCount;
        }


        /// <summary>
        /// Sets Visible on a Windows Forms control. CreateControl does not create a handle for a
        /// control whose Visible is false, so this has to come before CreateControlHandle when a
        /// handle is needed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlVisible(object control, bool visible)
        {
            ((Control)control).Visible = visible;
        }


        /// <summary>
        /// Forces the control, and its visible children, to be created. Calling it on a control
        /// that is already created does nothing further.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CreateControlHandle(object control)
        {
            ((Control)control).CreateControl();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InitializeStatic()
        {
            // Calls the class's own static method Y2bd6ZX6ek with no arguments; the name is used
            // as it stands.
            Y2bd6ZX6ek();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsOpenCLInitiated(object openCL)
        {
            // Reads the Initiated flag of the DSOpenCL object as a plain boolean, without starting
            // anything.
            return ((DSOpenCL)openCL).Initiated;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsVMR9Supported()
        {
            // Forwards the VMR9 support check to VideoCaptureCore. No instance is needed, so it
            // can be called before any capture object exists.
            return VideoCaptureCore.Filter_Supported_VMR9();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.RuntimeTypeHandle ResolveTypeHandle(int token)
        {
            // Turns an integer token into a RuntimeTypeHandle through the named static helper.
            // GetTypeFromHandle is the next step, from handle to Type.
            return AC9Zq7Vr1BviDO8cKA.sxDB909sc2OqWSPuPu.RFS57SvtT4xlk(token);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Type GetTypeFromHandle(System.RuntimeTypeHandle handle)
        {
            // Type.GetTypeFromHandle returns null for a default, empty handle, so a caller
            // chaining this after ResolveTypeHandle can receive null instead of an exception.
            return System.Type.GetTypeFromHandle(handle);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText03()
        {
            // Like the other stored-text getters, returns the static call's result widened to
            // object.
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.Ui6UFhAEaK();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetTVCountryCount(object list)
        {
            // Counts a List<DSTVCountry>. Valid indexes for the country lookups run from zero to
            // this count minus one.
            return ((List<DSTVCountry>)list).Count;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int SetAnalogVideoDecoderTVFormat(object decoder, AnalogVideoStandard standard)
        {
            // DirectShowLib interface methods return an HRESULT, where a negative value means
            // failure. It is returned as is, so the caller must check it.
            return ((IAMAnalogVideoDecoder)decoder).put_TVFormat(standard);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText04()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.gJ0RiHeCTK();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText05()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.tssfMaUU3o();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText06()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.NO6RWAkP2w();
        }


        /// <summary>
        /// The string cast makes a non-string argument throw InvalidCastException instead of
        /// returning false. Both null and "" return true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsStringNullOrEmpty(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }


        /// <summary>
        /// Returns the country's Name as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTVCountryName(object country)
        {
            return ((DSTVCountry)country).Name;
        }


        /// <summary>
        /// Empties the string list in place. Other holders of the same list see the change.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearStringList(object list)
        {
            ((List<string>)list).Clear();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText07()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.mZwRGmS5ch();
        }


        /// <summary>
        /// Returns the country's AnalogStandard boxed as object, so the caller has to unbox it to
        /// the exact enum type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTVCountryAnalogStandard(object country)
        {
            return ((DSTVCountry)country).AnalogStandard;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText08()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.okOZoy4EQs();
        }


        /// <summary>
        /// Reads Status from a VideoCaptureSlave passed as object. Any other capture type fails the
        /// cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static VFVideoCaptureStatus GetStatus(object capture)
        {
            return ((VideoCaptureSlave)capture).Status;
        }


        /// <summary>
        /// Reads Mode the same way Status is read above.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static VFVideoCaptureMode GetMode(object capture)
        {
            return ((VideoCaptureSlave)capture).Mode;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText09()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.YE3SkexVLP();
        }


        /// <summary>
        /// Returns the dsVideoIn member of the capture source as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetVideoCaptureSourceVideoIn(object source)
        {
            return ((DSVideoCaptureSource)source).dsVideoIn;
        }


        /// <summary>
        /// Tunes the TV tuner to a channel with separate video and audio sub-channel selectors.
        /// These go to put_Channel in video-then-audio order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int SetTVTunerChannel(object tuner, int channel, AMTunerSubChannel videoSubChannel, AMTunerSubChannel audioSubChannel)
        {
            // The HRESULT from put_Channel is returned unchecked. A negative value means the tuner
            // rejected the channel.
            return ((IAMTVTuner)tuner).put_Channel(channel, videoSubChannel, audioSubChannel);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText10()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.DWNU9UuF7u();
        }


        /// <summary>
        /// string.Concat(object, object) treats null as empty and calls ToString on each argument.
        /// For example, "Ch " and 5 give "Ch 5", and null with "x" gives "x". The result is a
        /// string typed as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatObjects(object first, object second)
        {
            return string.Concat(first, second);
        }


        /// <summary>
        /// Reads the FM tuning start value from the capture instance. The step and stop values come
        /// from the same object through the two getters below.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetFMTuningStartFrequency(object capture)
        {
            return ((VideoCaptureSlave)capture).TVTuner_FM_Tuning_StartFrequency;
        }


        /// <summary>
        /// Reads the FM tuning step. A zero step is returned as is; nothing here guards against it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetFMTuningStep(object capture)
        {
            return ((VideoCaptureSlave)capture).TVTuner_FM_Tuning_Step;
        }


        /// <summary>
        /// Reads the FM tuning stop value. No ordering against the start value is checked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetFMTuningStopFrequency(object capture)
        {
            return ((VideoCaptureSlave)capture).TVTuner_FM_Tuning_StopFrequency;
        }


        /// <summary>
        /// Clears the effect list in place, so effect objects still held elsewhere are not
        /// affected.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearVideoEffects(object list)
        {
            ((List<VFMFPVideoEffect>)list).Clear();
        }


        /// <summary>
        /// Writes the effect ID. Uniqueness within the effect list is not checked, so duplicates
        /// are accepted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetEffectID(object effect, int id)
        {
            ((VFMFPVideoEffect)effect).ID = id;
        }


        /// <summary>
        /// Sets whether the effect is enabled. The entry stays in the list either way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetEffectEnabled(object effect, bool enabled)
        {
            ((VFMFPVideoEffect)effect).Enabled = enabled;
        }


        /// <summary>
        /// Sets the start time as an integer. No check ties it to the stop time.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetEffectStartTime(object effect, int time)
        {
            ((VFMFPVideoEffect)effect).StartTime = time;
        }


        /// <summary>
        /// Sets the stop time. A stop time earlier than the start time is stored without complaint.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetEffectStopTime(object effect, int time)
        {
            ((VFMFPVideoEffect)effect).StopTime = time;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Color GetColorTransparent()
        {
            return Color.Transparent;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Color GetColorBlack()
        {
            return Color.Black;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Color GetColorGray()
        {
            return Color.Gray;
        }


        /// <summary>
        /// Reads the effect ID. With GetVideoEffectCount this lets a caller look for an ID across
        /// the list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetEffectID(object effect)
        {
            return ((VFMFPVideoEffect)effect).ID;
        }


        /// <summary>
        /// Counts the effects. RemoveVideoEffectAt accepts indexes from zero to this count minus
        /// one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetVideoEffectCount(object list)
        {
            return ((List<VFMFPVideoEffect>)list).Count;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText11()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.f7uZ3R89p5();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText12()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.TTTZaYuavK();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText13()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.yXDZplx3Ac();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText14()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.rOLZPMH62T();
        }


        /// <summary>
        /// Forwards the width to ImageHelper's RGB24 stride calculation and returns its byte count
        /// unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetStrideRGB24(int width)
        {
            return ImageHelper.GetStrideRGB24(width);
        }


        /// <summary>
        /// Copies the Bitmap into unmanaged memory through ImageHelper, passing false as the third
        /// argument. Nothing in this method checks the pointer or whether the buffer behind it is
        /// large enough.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CopyBitmapToPointer(object bitmap, IntPtr pointer)
        {
            ImageHelper.BitmapToIntPtr((Bitmap)bitmap, pointer, false);
        }


        /// <summary>
        /// Returns the image's PixelFormat, which lets a caller choose between the RGB24 and RGB32
        /// stride helpers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static PixelFormat GetImagePixelFormat(object image)
        {
            return ((Image)image).PixelFormat;
        }


        /// <summary>
        /// Forwards the width to ImageHelper's RGB32 stride calculation.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetStrideRGB32(int width)
        {
            return ImageHelper.GetStrideRGB32(width);
        }


        /// <summary>
        /// Marshal.AllocCoTaskMem returns uninitialised memory, throws OutOfMemoryException when
        /// the allocation fails, and must be released with Marshal.FreeCoTaskMem.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static IntPtr AllocateCoTaskMemory(int size)
        {
            return Marshal.AllocCoTaskMem(size);
        }


        /// <summary>
        /// Returns the image width in pixels, suitable as input to the stride helpers above.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetImageWidth(object image)
        {
            return ((Image)image).Width;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText15()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.OlaZhhhvwH();
        }


        /// <summary>
        /// Removes one effect by index. Later effects shift down by one, so removing several while
        /// walking forward needs the index adjusted after each removal.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RemoveVideoEffectAt(object list, int index)
        {
            ((List<VFMFPVideoEffect>)list).RemoveAt(index);
        }


        /// <summary>
        /// Returns the static call's result as object. This getter and those that follow call a
        /// different static method each time.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText16()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.zUAZxd7lYL();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText17()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.iD3ZAHUOVB();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText18()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.RkYZg5SLMO();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText19()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.MhcZ9tleeh();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText20()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.vPcZ4HfjVq();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText21()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.j1Fx7y08ux();
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText22()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.gJpZGCqbTa();
        }


        /// <summary>
        /// Last of the stored-text getters. Like the others, it returns a fresh call's result with
        /// no caching.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetStoredText23()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.eBgZWNbWJd();
        }
    }
}
