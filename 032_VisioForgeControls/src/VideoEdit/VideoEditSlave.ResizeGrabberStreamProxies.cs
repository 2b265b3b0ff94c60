/*
 * These are internal static helpers on the VideoEditSlave partial class, and nearly all of them
 * perform exactly one operation: they read a property, set a property, or make a single call on an
 * object passed in as object. The targets include transitions, the resize filter, the motion
 * detector, the sample grabber, the DirectShow graph and timeline interfaces, streams, the WMV
 * encoder, media info, the screen renderer, strings and lists. The cast to the concrete type
 * happens inside each helper, so an argument of the wrong runtime type fails with
 * InvalidCastException here, not at the call site. All of them carry NoInlining, so each stays a
 * separate frame in stack traces. Int and bool results from the wrapped members are returned
 * unchecked, and the GetCachedObjectNN helpers hold no value of their own: each one returns its
 * AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH call's result at the moment it is called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DirectShowLib;
using DirectShowLib.DES;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.Tools.MediaInfo;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// This getter and the four that follow each cast e to VFTransition and return one int
        /// property unchanged; a null e gets past the cast and then fails with
        /// NullReferenceException on the property read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int TransitionGetPIPOffsetX(object e)
        {
            return ((VFTransition)e).PIPOffsetX;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int TransitionGetPIPSrcWidth(object e)
        {
            return ((VFTransition)e).PIPSrcWidth;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int TransitionGetPIPSrcHeight(object e)
        {
            return ((VFTransition)e).PIPSrcHeight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int TransitionGetPIPSrcOffsetX(object e)
        {
            return ((VFTransition)e).PIPSrcOffsetX;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int TransitionGetPIPSrcOffsetY(object e)
        {
            return ((VFTransition)e).PIPSrcOffsetY;
        }

        /// <summary>
        /// The graph argument o must be an IFilterGraph2, because it is cast before reaching
        /// DSResize.Init; the bool Init returns is handed back as-is for the caller to test.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResizeInit(object e, object o)
        {
            return ((DSResize)e).Init((IFilterGraph2)o);
        }

        /// <summary>
        /// Unlike ResizeInit, no graph is passed; the bool from DSResize.InitIntf is returned
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ResizeInitIntf(object e)
        {
            return ((DSResize)e).InitIntf();
        }

        /// <summary>
        /// This and the other DSResize setters only assign a property and validate nothing;
        /// applying the values is left to the separate ResizeUpdate call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResizeSetCropRight(object e, int o)
        {
            ((DSResize)e).CropRight = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResizeSetCropTop(object e, int o)
        {
            ((DSResize)e).CropTop = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResizeSetLetterBox(object e, bool o)
        {
            ((DSResize)e).LetterBox = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResizeSetMode(object e, VFResizeMode o)
        {
            ((DSResize)e).Mode = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResizeSetSrcWidth(object e, int o)
        {
            ((DSResize)e).SrcWidth = o;
        }

        /// <summary>
        /// Calls DSResize.Update with no arguments, so the caller decides when it runs relative to
        /// the setters above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResizeUpdate(object e)
        {
            ((DSResize)e).Update();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResizeSetFilterMode(object e, VFResizeFilterMode o)
        {
            ((DSResize)e).FilterMode = o;
        }

        /// <summary>
        /// The MFPMotionDetector setters cast e once per call and assign one property each; no
        /// range or consistency check happens here, so any int or bool value passes straight
        /// through.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MotionDetectorSetCHLColor(object e, VFMotionCHLColor o)
        {
            ((MFPMotionDetector)e).CHLColor = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MotionDetectorSetCompareBlue(object e, bool o)
        {
            ((MFPMotionDetector)e).CompareBlue = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MotionDetectorSetCompareGreyscale(object e, bool o)
        {
            ((MFPMotionDetector)e).CompareGreyscale = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MotionDetectorSetCompareRed(object e, bool o)
        {
            ((MFPMotionDetector)e).CompareRed = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MotionDetectorSetDropFrames(object e, bool o)
        {
            ((MFPMotionDetector)e).DropFrames = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MotionDetectorSetDropFramesThreshold(object e, int o)
        {
            ((MFPMotionDetector)e).DropFramesThreshold = o;
        }

        /// <summary>
        /// The name says LinesX, but the property actually written is MatrixX.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MotionDetectorSetLinesX(object e, int o)
        {
            ((MFPMotionDetector)e).MatrixX = o;
        }

        /// <summary>
        /// e is the MotionDetectionEventArgs delivered with a detection, not the detector itself;
        /// its Level is returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int MotionDetectionGetLevel(object e)
        {
            return ((MotionDetectionEventArgs)e).Level;
        }

        /// <summary>
        /// Same shape as ResizeInit: o is cast to IFilterGraph2, and the bool from
        /// DSSampleGrabber.Init is returned without being checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SampleGrabberInit(object e, object o)
        {
            return ((DSSampleGrabber)e).Init((IFilterGraph2)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SampleGrabberSetGrabberMediaType(object e, VFSampleGrabberMediaType o)
        {
            ((DSSampleGrabber)e).GrabberMediaType = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SampleGrabberSetHeight(object e, int o)
        {
            ((DSSampleGrabber)e).Height = o;
        }

        /// <summary>
        /// SetMediaType, MediaTypeFilled and FillMediaType are exposed as three separate helpers,
        /// so the order in which they run on the grabber is set entirely by the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SampleGrabberSetMediaType(object e)
        {
            ((DSSampleGrabber)e).SetMediaType();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SampleGrabberSetMediaTypeFilled(object e, bool o)
        {
            ((DSSampleGrabber)e).MediaTypeFilled = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SampleGrabberFillMediaType(object e)
        {
            ((DSSampleGrabber)e).FillMediaType();
        }

        /// <summary>
        /// Forwards to FilterGraphTools.AddFilterByName with the graph, the Guid o and q cast to
        /// string; the added filter comes back typed as object, so the caller must cast it again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GraphAddFilterByName(object e, Guid o, object q)
        {
            return FilterGraphTools.AddFilterByName((IFilterGraph2)e, o, (string)q);
        }

        /// <summary>
        /// Returns whatever AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.AEykU7fSsx returns, typed as
        /// object; the other GetCachedObjectNN helpers have the same shape with a different target
        /// method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject01()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.AEykU7fSsx();
        }

        /// <summary>
        /// Connects pin o to pin q through IFilterGraph2.Connect and returns the HRESULT: zero or
        /// positive means success, negative means failure, and this helper turns neither into an
        /// exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GraphConnect(object e, object o, object q)
        {
            return ((IFilterGraph2)e).Connect((IPin)o, (IPin)q);
        }

        /// <summary>
        /// Empties the list in place, so every other reference to the same
        /// List&lt;VFMFPVideoEffect&gt; also sees it empty afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearVideoEffects(object e)
        {
            ((List<VFMFPVideoEffect>)e).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject02()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.aoNkgGTj3E();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject03()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.RKYM7RB9lK();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject04()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.qllMWJIjNX();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject05()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.ddorAC6vIS();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject06()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.MjYrBsCx0M();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject07()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.VcArUWkR4S();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject08()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.HAFMuRSjfi();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject09()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.IDXUaWD2ST();
        }

        /// <summary>
        /// Returns the HRESULT from IAMTimelineSrc.SetDefaultFPS; a caller that discards the int
        /// gets no signal if the call failed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int TimelineSrcSetDefaultFPS(object e, double o)
        {
            return ((IAMTimelineSrc)e).SetDefaultFPS(o);
        }

        /// <summary>
        /// Returns the stream's own VFVideoEditStretchMode, which is not the type
        /// TimelineSrcSetStretchMode accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static VFVideoEditStretchMode StreamGetStretch(object e)
        {
            return ((VFStream)e).Stretch;
        }

        /// <summary>
        /// Takes the DES ResizeFlags type directly, so a mode read through StreamGetStretch has to
        /// be converted to ResizeFlags before this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int TimelineSrcSetStretchMode(object e, ResizeFlags o)
        {
            return ((IAMTimelineSrc)e).SetStretchMode(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject10()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.hwCUPJ86Tm();
        }

        /// <summary>
        /// o and q are the start and stop media times in 100-nanosecond units; for a clip running
        /// from 2 s to 5 s into its file they would be 20,000,000 and 50,000,000.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int TimelineSrcSetMediaTimes(object e, long o, long q)
        {
            return ((IAMTimelineSrc)e).SetMediaTimes(o, q);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long StreamGetFileBeginTime(object e)
        {
            return ((VFStream)e).FileBeginTime;
        }

        /// <summary>
        /// Sets the start time on a VFDESTrack; the stop time is a separate call
        /// (TrackSetStopTime), and neither setter checks that start comes before stop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void TrackSetStartTime(object e, long value)
        {
            ((VFDESTrack)e).StartTime = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void TrackSetStopTime(object e, long value)
        {
            ((VFDESTrack)e).StopTime = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject11()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.ul5AFGDA5r();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject12()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.aQdkk5norl();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject13()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.leBR7y8a4L();
        }

        /// <summary>
        /// Color is a struct, so the caller receives a copy; changing that copy does not change the
        /// stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color StreamGetColor(object e)
        {
            return ((VFStream)e).Color;
        }

        /// <summary>
        /// o is cast to string, so a non-string argument throws here, while a null passes the cast
        /// and is stored as null; the profile-name setter below behaves the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WMVEncoderSetCustomAudioCodec(object e, object o)
        {
            ((DSWMVEncoder)e).WMV_Custom_Audio_Codec = (string)o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject14()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.wpxk3wmZG9();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WMVEncoderSetCustomProfileName(object e, object o)
        {
            ((DSWMVEncoder)e).WMV_Custom_Profile_Name = (string)o;
        }

        /// <summary>
        /// Buffer size and bitrate are plain ints assigned without checks, so zero or negative
        /// values reach the encoder unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WMVEncoderSetCustomVideoBufferSize(object e, int o)
        {
            ((DSWMVEncoder)e).WMV_Custom_Video_Buffer_Size = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WMVEncoderSetCustomVideoBitrate(object e, int o)
        {
            ((DSWMVEncoder)e).WMV_Custom_Video_Bitrate = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WMVEncoderSetCustomVideoFrameRate(object e, double o)
        {
            ((DSWMVEncoder)e).WMV_Custom_Video_FrameRate = o;
        }

        /// <summary>
        /// Quality and smoothness are bytes, so 0 to 255 is the only range the signature enforces;
        /// any narrower limit is not checked here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WMVEncoderSetCustomVideoQuality(object e, byte o)
        {
            ((DSWMVEncoder)e).WMV_Custom_Video_Quality = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WMVEncoderSetCustomVideoSmoothness(object e, byte o)
        {
            ((DSWMVEncoder)e).WMV_Custom_Video_Smoothness = o;
        }

        /// <summary>
        /// Input width and height are set by two independent calls, so after only one of them the
        /// encoder holds a mixed pair of dimensions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WMVEncoderSetInputVideoWidth(object e, int o)
        {
            ((DSWMVEncoder)e).InputVideoWidth = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WMVEncoderSetInputVideoHeight(object e, int o)
        {
            ((DSWMVEncoder)e).InputVideoHeight = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject15()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.gRckDAv1SF();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject16()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.A38AE46EQi();
        }

        /// <summary>
        /// These VFStream setters fill in one field each; the string-typed ones cast o and
        /// therefore accept null, while the long, double and int values are stored without range
        /// checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StreamSetFilename(object e, object o)
        {
            ((VFStream)e).Filename = (string)o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StreamSetFileBeginTime(object e, long value)
        {
            ((VFStream)e).FileBeginTime = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StreamSetTimelineInsertTime(object e, long value)
        {
            ((VFStream)e).TimelineInsertTime = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StreamSetStreamType(object e, VFVideoEditStreamType value)
        {
            ((VFStream)e).StreamType = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StreamSetConnectedVideoFile(object e, object o)
        {
            ((VFStream)e).ConnectedVideoFile = (string)o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StreamSetRate(object e, double value)
        {
            ((VFStream)e).Rate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StreamSetTargetAudioStream(object e, int value)
        {
            ((VFStream)e).TargetAudioStream = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StreamSetStreamNumber(object e, int value)
        {
            ((VFStream)e).StreamNumber = value;
        }

        /// <summary>
        /// e must be an object[]; string.Concat converts each element with ToString and treats null
        /// elements as empty, so { "a", 1, null } yields "a1".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatObjects(object e)
        {
            return string.Concat((object[])e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StreamSetStretch(object e, VFVideoEditStretchMode value)
        {
            ((VFStream)e).Stretch = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject17()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.OFMMpTXmOj();
        }

        /// <summary>
        /// Passes the pin and the Guid o straight to DSHelper.PinHaveThisType and returns its
        /// answer unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PinHasType(object e, Guid o)
        {
            return DSHelper.PinHaveThisType((IPin)e, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject18()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.Et4knkbeDa();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject19()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.xJMko2aoU8();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject20()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.kfIraXZl8y();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject21()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.f0BrpEk6No();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject22()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.ahgrDcy9oO();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject23()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.aaiFDTTYWB();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int StreamGetHeight(object e)
        {
            return ((VFStream)e).Height;
        }

        /// <summary>
        /// The invariant culture makes the result independent of the thread's culture, so a
        /// lowercase i always becomes I.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StringToUpperInvariant(object e)
        {
            return ((string)e).ToUpperInvariant();
        }

        /// <summary>
        /// Copies unmanaged memory at e into a new instance of type o, returned boxed; e must point
        /// to at least as many readable bytes as SizeOfType reports for o.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object PtrToStructure(IntPtr e, Type o)
        {
            return Marshal.PtrToStructure(e, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MediaInfoSetFilename(object e, object o)
        {
            ((MediaInfoNV)e).Filename = (string)o;
        }

        /// <summary>
        /// o is passed unchanged as Video_Width's int argument, and the frame-rate getter below
        /// does the same; the file to inspect is the one set earlier through MediaInfoSetFilename.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int MediaInfoGetVideoWidth(object e, int o)
        {
            return ((MediaInfoNV)e).Video_Width(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double MediaInfoGetVideoFrameRate(object e, int o)
        {
            return ((MediaInfoNV)e).Video_FrameRate(o);
        }

        /// <summary>
        /// Marshal.SizeOf gives the unmanaged layout size, which can differ from the managed size
        /// of the same type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SizeOfType(Type e)
        {
            return Marshal.SizeOf(e);
        }

        /// <summary>
        /// Returns the HRESULT from IAMTimelineGroup.SetOutputFPS without checking it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int TimelineGroupSetOutputFPS(object e, double o)
        {
            return ((IAMTimelineGroup)e).SetOutputFPS(o);
        }

        /// <summary>
        /// e is cast to BitmapInfoHeader and its size is computed by DSHelper.GetBitmapSize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetBitmapSize(object e)
        {
            return DSHelper.GetBitmapSize((BitmapInfoHeader)e);
        }

        /// <summary>
        /// A null list throws NullReferenceException rather than giving zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTransitionsCount(object e)
        {
            return ((List<VFTransition>)e).Count;
        }

        /// <summary>
        /// As with GraphConnect, the int that DSInfTee.ConnectIn returns is passed back unchecked;
        /// o must be the graph and q the upstream pin.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int InfTeeConnectIn(object e, object o, object q)
        {
            return ((DSInfTee)e).ConnectIn((IFilterGraph2)o, (IPin)q);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ScreenSetVideoInWidth(object e, int o)
        {
            ((DSScreen)e).VideoInWidth = o;
        }

        /// <summary>
        /// InitRenderer receives the graph and the int q; the VideoInWidth and VideoInHeight
        /// setters are separate calls, so the caller decides whether they run before or after it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ScreenInitRenderer(object e, object o, int q)
        {
            ((DSScreen)e).InitRenderer((IFilterGraph2)o, q);
        }

        /// <summary>
        /// Returns DSScreen.ConnectIn's int unchanged, using the same graph and pin argument order
        /// as InfTeeConnectIn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ScreenConnectIn(object e, object o, object q)
        {
            return ((DSScreen)e).ConnectIn((IFilterGraph2)o, (IPin)q);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ScreenSetVideoInHeight(object e, int o)
        {
            ((DSScreen)e).VideoInHeight = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCachedObject24()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.MLnR3M97Ej();
        }

        /// <summary>
        /// Replaces every occurrence using an ordinal match, so "a-b-c" with "-" replaced by "_"
        /// becomes "a_b_c".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StringReplace(object e, object o, object q)
        {
            return ((string)e).Replace((string)o, (string)q);
        }

        /// <summary>
        /// string.Concat treats null arguments as empty, so a null in any of the three positions
        /// leaves a gap rather than throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatThree(object e, object o, object q)
        {
            return string.Concat(e, o, q);
        }

        /// <summary>
        /// Writes the graph to the file at path o using FilterGraphTools.SaveGraphFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveGraphFile(object e, object o)
        {
            FilterGraphTools.SaveGraphFile((IFilterGraph2)e, (string)o);
        }

        /// <summary>
        /// Writes a text description of the same graph to path o, with the same argument casts as
        /// SaveGraphFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveGraphAsText(object e, object o)
        {
            FilterGraphTools.SaveGraphAsText((IFilterGraph2)e, (string)o);
        }
    }
}
