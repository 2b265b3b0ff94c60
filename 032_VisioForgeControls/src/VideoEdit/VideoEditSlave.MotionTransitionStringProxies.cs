/*
 * Static helpers for the VideoEditSlave partial class. Most take their target as a plain Object,
 * cast it to one concrete type, and then do a single thing: read or set a property, call one
 * method, or forward to a library or utility call. A wrong runtime type raises
 * InvalidCastException at the cast, and a null target raises NullReferenceException on member
 * access. The helpers keep no fields and share no state, so they can be called in any order. Some
 * must still be used in sequence, such as CreateAppendWriter, then WriteLineToWriter, then
 * CloseWriter on the same writer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DirectShowLib;
using DirectShowLib.BDA;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.MediaFramework.AForge;
using NLog;
using NLog.Layouts;
using VisioForge.Shared;
using VisioForge.Tools;
using VisioForge.MediaFramework;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        #region Вспомогательные функции

        /// <summary>
        /// NoInlining keeps each helper as its own call frame. Returns Exception.StackTrace, which
        /// is null for an exception object that was created but never thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetExceptionStackTrace(Object e)
        {
            return ( ( Exception ) e ).StackTrace;
        }

        /// <summary>
        /// Returns the image height in pixels; the cast requires a System.Drawing.Image such as a
        /// Bitmap.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 GetImageHeight(Object e)
        {
            return ( ( Image ) e ).Height;
        }

        /// <summary>
        /// Returns the shared ImageFormat.Bmp instance boxed as Object, ready to pass as the third
        /// argument of SaveImage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetBmpImageFormat()
        {
            return ImageFormat.Bmp;
        }

        /// <summary>
        /// Works for any IDisposable. An object that does not implement the interface fails at the
        /// cast rather than being skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(Object e)
        {
            ((IDisposable) e).Dispose();
        }

        /// <summary>
        /// Here e is the image, o the target path and q the format. For example, SaveImage(bmp,
        /// "a.bmp", GetBmpImageFormat()) writes a BMP file whatever the file extension says.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveImage(Object e, Object o, Object q)
        {
            ((Image)e).Save((String)o, (ImageFormat)q); return;
        }

        /// <summary>
        /// This setter and the four after it each assign one MFPMotionDetector property with no
        /// range check here, so any limits come from the property itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMotionDetectorCHLEnabled(Object e, Boolean o)
        {
            ((MFPMotionDetector)e).CHLEnabled = o; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMotionDetectorCHLThreshold(Object e, Int32 o)
        {
            ((MFPMotionDetector)e).CHLThreshold = o; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMotionDetectorCompareGreen(Object e, Boolean o)
        {
            ((MFPMotionDetector)e).CompareGreen = o; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMotionDetectorFrameInterval(Object e, Int32 o)
        {
            ((MFPMotionDetector)e).FrameInterval = o; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMotionDetectorLinesY(Object e, Int32 o)
        {
            ((MFPMotionDetector)e).LinesY = o; return;
        }

        /// <summary>
        /// This setter and the following AF setters configure an AFMotionDetector one property at a
        /// time; each call stands alone and can run in any order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFDetectorType(Object e, AFMotionDetectorType o)
        {
            ((AFMotionDetector)e).DetectorType = o; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFGridHeight(Object e, Int32 o)
        {
            ((AFMotionDetector)e).GridHeight = o; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFHighlightColor(Object e, Color o)
        {
            ((AFMotionDetector)e).HighlightColor = o; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFMinObjectsWidth(Object e, Int32 o)
        {
            ((AFMotionDetector)e).MinObjectsWidth = o; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFProcessorType(Object e, AFMotionProcessorType o)
        {
            ((AFMotionDetector)e).ProcessorType = o; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFSuppressNoise(Object e, Boolean o)
        {
            ((AFMotionDetector)e).SuppressNoise = o; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFHighlightMotionRegions(Object e, Boolean o)
        {
            ((AFMotionDetector)e).HighlightMotionRegions = o; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFKeepObjectsEdges(Object e, Boolean o)
        {
            ((AFMotionDetector)e).KeepObjectsEdges = o; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFMotionAmountToHighlight(Object e, Single o)
        {
            ((AFMotionDetector)e).MotionAmountToHighlight = o; return;
        }

        /// <summary>
        /// Forwards the frame pointer, the two integers and the pixel format unchanged. The memory
        /// behind the pointer must stay valid until ProcessFrame returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AFProcessFrame(Object e, IntPtr o, Int32 q, Int32 v, PixelFormat x)
        {
            ((AFMotionDetector)e).ProcessFrame(o, q, v, x); return;
        }

        /// <summary>
        /// Reads Width from the sample grabber callback arguments; nothing else on the event
        /// arguments is touched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 GetSampleGrabberWidth(Object e)
        {
            return ( ( SampleGrabberBufferCBEventArgs ) e ).Width;
        }

        /// <summary>
        /// Passes the object unchanged to XmlUtility.Obj2XmlStr and returns its result as Object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ObjectToXmlString(Object e)
        {
            return XmlUtility.Obj2XmlStr(e);
        }

        /// <summary>
        /// File.Exists returns false instead of throwing for a null, empty or malformed path, or a
        /// path the caller cannot access.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean FileExists(Object e)
        {
            return File.Exists( ( String ) e ); ;
        }

        /// <summary>
        /// File.Delete does not throw when the file is already absent, but throws on a null path or
        /// on a file that is locked or read-only.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteFile(Object e)
        {
            File.Delete( ( String ) e ); return;
        }

        /// <summary>
        /// e must be a TextWriter, such as one from CreateAppendWriter. A null string writes only
        /// the line terminator.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteLineToWriter(Object e, Object o)
        {
            ((TextWriter)e).WriteLine((String)o); return;
        }

        /// <summary>
        /// Calls the static member exactly as named, with no arguments; no value from it is used
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunInitializer()
        {
            ygLWykUR7bKHe2SVgY.FcE4N5RpbsMycg4ROv.Je957SZzKjJZw(); return;
        }

        /// <summary>
        /// IsHandleCreated is false until the control's window exists, for example before it is
        /// first shown. Callers can check this before marshalling work to the UI thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean IsControlHandleCreated(Object e)
        {
			return ((Control)e).IsHandleCreated; ;
        }

        /// <summary>
        /// Uses NLog's implicit conversion from string to Layout, so text such as "${message}" is
        /// parsed into a layout object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object StringToLayout(Object e)
        {
            return (Layout)(String) e;
        }

        /// <summary>
        /// Sets the method name on the NLog target; the string cast accepts null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTargetMethodName(Object e, Object o)
        {
            ((NLogNonStaticMethodTarget)e).MethodName = (String)o; return;
        }

        /// <summary>
        /// List.Clear removes every profile but keeps the list's capacity.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearProfileList(Object e)
        {
            ((List<DSWMV8Profile>)e).Clear(); ;
        }

        /// <summary>
        /// Forwards the handle, the name cast from Object, the GUID and the page type to
        /// DSHelper.ShowFilterPropertyPage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowFilterPropertyPage(IntPtr e, Object o, Guid q, VFPropertyPage v)
        {
            DSHelper.ShowFilterPropertyPage(e, (String)o, q, v); return;
        }

        /// <summary>
        /// e must be an IGraphBuilder. The filter is created from the CLSID, added to the graph
        /// under the name in q, and the added filter is returned as Object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object AddFilterFromClsid(Object e, Guid o, Object q)
        {
            return FilterGraphTools.AddFilterFromClsid((DirectShowLib.IGraphBuilder)e, o, (String)q);
        }

        /// <summary>
        /// Checks with DSHelper whether the named filter with that GUID offers the requested
        /// property page; the name comes first here, unlike in ShowFilterPropertyPage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean HaveFilterPropertyPage(Object e, Guid o, VFPropertyPage q)
        {
            return DSHelper.HaveFilterPropertyPage((String)e, o, q);
        }

        /// <summary>
        /// Returns the pointer from SharedResources.TVMatrix as is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr GetTVMatrix()
        {
            return SharedResources.TVMatrix();
        }

        /// <summary>
        /// Forwards the category GUID and the flag to DsDevice.GetDevicesOfCat; the result goes
        /// back as Object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetDevicesOfCategory(Guid e, Boolean o)
        {
            return DsDevice.GetDevicesOfCat(e, o);
        }

        /// <summary>
        /// This setter and the next two assign one VFAudioFade field each. StartTime takes a 64-bit
        /// value, while Track and StopValue take 32-bit ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAudioFadeStartTime(Object e, Int64 value)
        {
            ((VFAudioFade)e).StartTime = value; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAudioFadeTrack(Object e, Int32 value)
        {
            ((VFAudioFade)e).Track = value; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAudioFadeStopValue(Object e, Int32 value)
        {
            ((VFAudioFade)e).StopValue = value; return;
        }

        /// <summary>
        /// Sets the volume on a DSAudioOutput with no clamping here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAudioOutputVolume(Object e, Int32 o)
        {
            ((DSAudioOutput)e).Volume = o; return;
        }

        /// <summary>
        /// ArrayList.Add returns the index of the new element. An empty list returns 0, and one
        /// holding three items returns 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 AddToArrayList(Object e, Object o)
        {
            return ( ( ArrayList ) e ).Add( o ); ;
        }

        /// <summary>
        /// Empties a List&lt;String&gt; and keeps its capacity.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearStringList(Object e)
        {
            ((List<String>)e).Clear(); ;
        }

        /// <summary>
        /// IEnumMoniker.Next fills up to o entries of the moniker array q. It returns 0 (S_OK) when
        /// all were fetched and 1 (S_FALSE) when fewer remained. v points to the fetched count and
        /// may be IntPtr.Zero when o is 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 NextMoniker(Object e, Int32 o, Object q, IntPtr v)
        {
            return ( ( System.Runtime.InteropServices.ComTypes.IEnumMoniker ) e )
                .Next( o , ( System.Runtime.InteropServices.ComTypes.IMoniker[] ) q , v ); ;
        }

        /// <summary>
        /// Casts e to a DsDevice array and o to the name, then returns DSHelper.FilterExists for
        /// that pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean FilterExists(Object e, Object o)
        {
			return DSHelper.FilterExists((DirectShowLib.DsDevice[])e, (String)o); ;
        }

        /// <summary>
        /// Sets the stream's end time within its file as a 64-bit value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetStreamFileEndTime(Object e, Int64 value)
        {
            ((VFStream)e).FileEndTime = value; return;
        }

        /// <summary>
        /// Assigns a System.Drawing.Color to the VFStream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetStreamColor(Object e, Color value)
        {
            ((VFStream)e).Color = value; return;
        }

        /// <summary>
        /// Returns the raw HRESULT from IMediaControl.Pause. Negative values mean failure, and the
        /// helper does not check them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 PauseMediaControl(Object e)
        {
			return ((DirectShowLib.IMediaControl)e).Pause(); ;
        }

        /// <summary>
        /// This setter and the ones that follow each assign a single VFTransition property. Start
        /// and stop times are 64-bit, and the PIP and offset values are 32-bit integers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionStartTime(Object e, Int64 value)
        {
			((VFTransition)e).StartTime = value; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionStopTime(Object e, Int64 value)
        {
			((VFTransition)e).StopTime = value; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionPIPOffsetX(Object e, Int32 value)
        {
			((VFTransition)e).PIPOffsetX = value; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionPIPOffsetY(Object e, Int32 value)
        {
			((VFTransition)e).PIPOffsetY = value; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionPIPSrcOffsetX(Object e, Int32 value)
        {
			((VFTransition)e).PIPSrcOffsetX = value; return;
        }

        /// <summary>
        /// o and v must be boxed DsLong values for the current and stop positions, each with its
        /// own flags. In the usual 100-nanosecond units, 10 seconds is 100,000,000. The HRESULT is
        /// returned unchecked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 SetSeekingPositions(Object e, Object o, AMSeekingSeekingFlags q, Object v, AMSeekingSeekingFlags x)
        {
            return ( ( DirectShowLib.IMediaSeeking ) e ).SetPositions( ( DirectShowLib.DsLong ) o , q , ( DirectShowLib.DsLong ) v , x ); ;
        }

        /// <summary>
        /// IMediaControl.Run can return 1 (S_FALSE) while the graph is still changing state; that
        /// value is passed back to the caller unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 RunMediaControl(Object e)
        {
			return ((DirectShowLib.IMediaControl)e).Run(); ;
        }

        /// <summary>
        /// Returns -1 when o is not found and 0 when o is empty. The StringComparison argument
        /// decides case and culture handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 IndexOfString(Object e, Object o, StringComparison q)
        {
			return ((String)e).IndexOf((String)o, q); ;
        }

        /// <summary>
        /// Returns the device's FriendlyName as Object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetDeviceFriendlyName(Object e)
        {
            return ( ( DirectShowLib.DsDevice ) e ).FriendlyName;
        }

        /// <summary>
        /// Casts o to IFilterGraph2 before handing it to DSScreen.UpdateRenderer, so a plain
        /// IGraphBuilder that lacks that interface fails at the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateScreenRenderer(Object e, Object o)
        {
            ( ( DSScreen ) e ).UpdateRenderer( ( DirectShowLib.IFilterGraph2 ) o ); return;
        }

        /// <summary>
        /// Returns Utils.GetObject1 unchanged; the same pattern covers GetObject2 through
        /// GetObject7 below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetUtilsObject1()
        {
            return Utils.GetObject1();
        }

        /// <summary>
        /// FileInfo.AppendText opens a StreamWriter that appends, creating the file if it is
        /// missing. CloseWriter releases it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object CreateAppendWriter(Object e)
        {
            return ( ( System.IO.FileInfo ) e ).AppendText();
        }

        /// <summary>
        /// Closing flushes buffered text and releases the file. After this the writer cannot be
        /// used with WriteLineToWriter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseWriter(Object e)
        {
            ((TextWriter)e).Close(); ;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetUtilsObject2()
        {
            return Utils.GetObject2();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetUtilsObject3()
        {
            return Utils.GetObject3();
        }

        /// <summary>
        /// IVMRFilterConfig9.SetNumberOfStreams takes effect only before any pins of the renderer
        /// are connected. The HRESULT is returned as is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 SetVMRNumberOfStreams(Object e, Int32 o)
        {
            return ( ( DirectShowLib.IVMRFilterConfig9 ) e ).SetNumberOfStreams( o ); ;
        }

        /// <summary>
        /// Passes the four-character code string to DSHelper.MakeFOURCC and returns its integer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 MakeFourCC(Object e)
        {
            return DSHelper.MakeFOURCC((String)e); ;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionID(Object e, Int32 value)
        {
			((VFTransition)e).ID = value; return;
        }

        /// <summary>
        /// Returns Color.Black, the value used where a plain black is needed, such as for borders
        /// or fades.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetBlackColor()
        {
            return Color.Black;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionBorderColor(Object e, Color value)
        {
			((VFTransition)e).BorderColor = value; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionOffsetX(Object e, Int32 value)
        {
			((VFTransition)e).OffsetX = value; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionScaleX(Object e, Double value)
        {
			((VFTransition)e).ScaleX = value; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionScaleY(Object e, Double value)
        {
			((VFTransition)e).ScaleY = value; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionOffsetY(Object e, Int32 value)
        {
			((VFTransition)e).OffsetY = value; return;
        }

        /// <summary>
        /// ReplicateX and Reverse follow the same single-property pattern as the other transition
        /// setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionReplicateX(Object e, Int32 value)
        {
            ( ( VFTransition ) e ).ReplicateX = value; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionReverse(Object e, Boolean value)
        {
            ( ( VFTransition ) e ).Reverse = value; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionBorderWidth(Object e, Int32 value)
        {
			((VFTransition)e).BorderWidth = value; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionBorderSoftness(Object e, Int32 value)
        {
			((VFTransition)e).BorderSoftness = value; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionFadeColor(Object e, Color value)
        {
			((VFTransition)e).FadeColor = value; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionPIPHeight(Object e, Int32 value)
        {
			((VFTransition)e).PIPHeight = value; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionPIPSrcWidth(Object e, Int32 value)
        {
			((VFTransition)e).PIPSrcWidth = value; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTransitionPIPSrcOffsetY(Object e, Int32 value)
        {
			((VFTransition)e).PIPSrcOffsetY = value; return;
        }

        /// <summary>
        /// Forwards the path, the integer and the flag, and fixes the source type to
        /// VFMediaPlayerSource.File_DS.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetFrameFromFile(Object e, Int32 o, Boolean q)
        {
            return DSHelper.GetFrameFromFile((String)e, o, q, VFMediaPlayerSource.File_DS);
        }

        /// <summary>
        /// Disposes a System.ComponentModel.Component; objects of any other type fail at the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeComponent(Object e)
        {
            ((System.ComponentModel.Component)e).Dispose(); ;
        }

        /// <summary>
        /// Indexing outside 0 to Length - 1 throws IndexOutOfRangeException. For "abc" and index 2
        /// the result is 'c'.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Char GetCharAt(Object e, Int32 o)
        {
			return ((String)e)[o]; ;
        }

        /// <summary>
        /// Returns the number of UTF-16 code units in the string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 GetStringLength(Object e)
        {
			return ((String)e).Length; ;
        }

        /// <summary>
        /// Pairs with GetInvariantCulture. With the invariant culture, "i" becomes "I" on every
        /// machine, regardless of the local culture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ToUpperString(Object e, Object o)
        {
            return ( ( String ) e ).ToUpper( ( System.Globalization.CultureInfo ) o ); ;
        }

        /// <summary>
        /// Removes leading and trailing whitespace only; inner spaces stay.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object TrimText(Object e)
        {
            return ((String)e).Trim();
        }

        /// <summary>
        /// Casting null to String succeeds, so a null argument reaches IsNullOrEmpty without
        /// throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean CheckNullOrEmpty(Object e)
        {
            return IsNullOrEmpty((String)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetInvariantCulture()
        {
            return System.Globalization.CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// String != compares values ordinally, not references. Two equal strings give false, and
        /// null against "" gives true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean StringsDiffer(Object e, Object o)
        {
            return ( String ) e != ( String ) o;
        }

        /// <summary>
        /// Takes q characters starting at o, so "abcdef" with 2 and 3 gives "cde". If o + q exceeds
        /// Length, it throws ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object SubstringOf(Object e, Int32 o, Int32 q)
        {
            return ( ( String ) e ).Substring( o , q );
        }

        /// <summary>
        /// Passes the four arguments unchanged to ComputeCheckByte and returns its byte.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Byte ComputeByteProxy(Int64 e, Byte o, Byte q, Byte v)
        {
            return ComputeCheckByte(e, o, q, v);
        }

        /// <summary>
        /// The base must be 2, 8, 10 or 16. ("ff", 16) gives 255, base 16 also accepts a "0x"
        /// prefix, and a null string gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 ParseInt32WithBase(Object e, Int32 o)
        {
            return System.Convert.ToInt32( ( String ) e , o ); ;
        }

        /// <summary>
        /// Returns the encoder's dsWMAddressAccess2 field, which AddAccessEntry then uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetAddressAccess(Object e)
        {
            return ( ( DSWMVEncoder ) e ).dsWMAddressAccess2;
        }

        /// <summary>
        /// q and v are cast to strings and passed to AddAccessEntryEx with the entry type. The
        /// HRESULT is returned unchecked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 AddAccessEntry(Object e, WindowsMediaLib.AEType o, Object q, Object v)
        {
            return ( ( WindowsMediaLib.IWMAddressAccess2 ) e )
                .AddAccessEntryEx( o , ( String ) q , ( String ) v ); ;
        }

        /// <summary>
        /// Returns the encoder's dsWMWriterNetworkSink field as Object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetNetworkSink(Object e)
        {
            return ( ( DSWMVEncoder ) e ).dsWMWriterNetworkSink;
        }

        /// <summary>
        /// Parses with the current culture. A null string gives 0, and non-numeric text throws
        /// FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 ParseInt32(Object e)
        {
            return System.Convert.ToInt32( ( String ) e ); ;
        }

        /// <summary>
        /// Calls Pause on the FastEncrypt instance; nothing is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PauseFastEncrypt(Object e)
        {
            ((VisioForge.Tools.Encryption.FastEncrypt)e).Pause(); ;
        }

        /// <summary>
        /// This setter and the next each set one MFPChromaKey property; the image file name is cast
        /// from Object to String.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChromaKeyContrastHigh(Object e, Int32 o)
        {
            ((MFPChromaKey)e).ContrastHigh = o; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChromaKeyImageFilename(Object e, Object o)
        {
            ((MFPChromaKey)e).ImageFilename=(String)o; return;
        }

        /// <summary>
        /// Switches the barcode reader on or off through its Enabled property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBarcodeReaderEnabled(Object e, Boolean o)
        {
            ((BarcodeReaderVF)e).Enabled = o; return;
        }

        /// <summary>
        /// The effect helpers below set or read ID, Enabled, StartTime and StopTime on a
        /// VFMFPVideoEffect. The times here are 32-bit integers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEffectID(Object e, Int32 o)
        {
            ((VFMFPVideoEffect)e).ID = o; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEffectEnabled(Object e, Boolean o)
        {
            ((VFMFPVideoEffect)e).Enabled = o; return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEffectStopTime(Object e, Int32 o)
        {
            ((VFMFPVideoEffect)e).StopTime = o; return;
        }

        /// <summary>
        /// Reads back the effect ID, for example after SetEffectID has assigned it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Int32 GetEffectID(Object e)
        {
            return ( ( VFMFPVideoEffect ) e ).ID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEffectStartTime(Object e, Int32 o)
        {
            ((VFMFPVideoEffect)e).StartTime = o; return;
        }

        /// <summary>
        /// Returns Utils.GetObject4 unchanged as Object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetUtilsObject4()
        {
            return Utils.GetObject4();
        }

        /// <summary>
        /// Returns Utils.GetObject5 unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetUtilsObject5()
        {
			return Utils.GetObject5(); ;
        }

        /// <summary>
        /// Returns Utils.GetObject6 unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetUtilsObject6()
        {
            return Utils.GetObject6();
        }

        /// <summary>
        /// Returns Utils.GetObject7 unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetUtilsObject7()
        {
            return Utils.GetObject7();
        }
		#endregion
	}
}
