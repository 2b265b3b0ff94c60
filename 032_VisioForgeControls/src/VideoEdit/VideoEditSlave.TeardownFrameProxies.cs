/*
 * Static helpers let the rest of VideoEditSlave reach members of DirectShow and DES interfaces,
 * framework filters, WinForms controls, timers, lists and frame event arguments through untyped
 * object references. Most helpers cast their first argument to one concrete type and make a single
 * member access or call. A target of the wrong type therefore raises InvalidCastException inside
 * the helper, and a null target raises NullReferenceException there. NoInlining keeps every helper
 * in its own stack frame. No helper keeps or shares state, and none enforces a call order, so the
 * order of stopping, clearing and disposing is left to the callers.
 */
namespace VisioForge.Controls.VideoEdit
{
    using global::VisioForge.MediaFramework.Classes;
    using global::VisioForge.Types;
    using global::VisioForge.Shared.MFP;
    using global::VisioForge.MediaFramework;
    using global::VisioForge.Tools;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using global::DirectShowLib.DES;
    using global::DirectShowLib;
    using System.Runtime.CompilerServices;

    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Returns the AVI mux filter held by a DSAVIEncoder. The value is read straight from the
        /// field, so if that field is null the caller gets null and no error is raised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DSBaseFilter GetAviEncoderMux(object e)
        {
            return ((global::VisioForge.MediaFramework.Classes.DSAVIEncoder)e).dsAVIMux;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DSBaseFilter GetAcmEncoderWavDest(object e)
        {
            return ((global::VisioForge.MediaFramework.Classes.DSACMEncoder)e).dsWavDest;
        }

        /// <summary>
        /// Returns the Ogg mux typed only as object, so callers must cast it back themselves. The
        /// WebM getter below does the same for its muxer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOggVorbisEncoderMux(object e)
        {
            return ((global::VisioForge.MediaFramework.Classes.DSOggVorbisEncoder)e).dsOggMux;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWebMEncoderMuxer(object e)
        {
            return ((global::VisioForge.MediaFramework.Classes.DSWebMEncoder)e).dsMuxer;
        }

        /// <summary>
        /// Forwards the preview-mode flag to a DES timeline group and returns the COM status code
        /// unchanged. A failure shows up only in that integer; no exception is thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SetTimelineGroupPreviewMode(object e, bool o)
        {
            return ((global::DirectShowLib.DES.IAMTimelineGroup)e).SetPreviewMode(o);
        }

        /// <summary>
        /// Casts o to IMediaEventEx before storing it on the event worker. A null o is stored as
        /// null. An object of any other type throws, and in that case the worker's current value
        /// stays in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEventWorkerMediaEventEx(object e, object o)
        {
            ((global::VisioForge.MediaFramework.Classes.VFEventWorker)e).MediaEventEx = (global::DirectShowLib.IMediaEventEx)o;
        }

        /// <summary>
        /// Calls Timer.Change with due time o and period q in milliseconds. Passing
        /// Timeout.Infinite (-1) for o stops further callbacks, and -1 for q makes the timer fire
        /// only once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ChangeTimer(object e, int o, int q)
        {
            return ((global::System.Threading.Timer)e).Change(o, q);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEventWorkerMediaEventEx(object e)
        {
            return ((global::VisioForge.MediaFramework.Classes.VFEventWorker)e).MediaEventEx;
        }

        /// <summary>
        /// Stops the filter graph through IMediaControl and passes back its status code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int StopMediaControl(object e)
        {
            return ((global::DirectShowLib.IMediaControl)e).Stop();
        }

        /// <summary>
        /// List.Clear only drops the references and sets Count to 0 while keeping capacity. Nothing
        /// owned by the removed transitions is released here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearTransitionList(object e)
        {
            ((global::System.Collections.Generic.List<VFTransition>)e).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetScreenVideoWindow(object e)
        {
            return ((global::VisioForge.MediaFramework.Classes.DSScreen)e).dsVideoWindow;
        }

        /// <summary>
        /// Message is a struct, so the caller receives its own copy. Changes made to that copy do
        /// not reach the event args.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static global::System.Windows.Forms.Message GetMessageEventMessage(object e)
        {
            return ((global::VisioForge.MediaFramework.MessageEventArgs)e).Message;
        }

        /// <summary>
        /// Passes a window message on to the video window. The arguments go through in
        /// NotifyOwnerMessage order: o is the owner handle, q the message id, and v and x the two
        /// message parameters. The COM status code is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int NotifyVideoWindowOwnerMessage(object e, global::System.IntPtr o, int q, global::System.IntPtr v, global::System.IntPtr x)
        {
            return ((global::DirectShowLib.IVideoWindow)e).NotifyOwnerMessage(o, q, v, x);
        }

        /// <summary>
        /// Sets the DES render engine's dynamic reconnect level from the ConnectFDynamic flags and
        /// returns the status code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SetRenderEngineDynamicReconnectLevel(object e, global::DirectShowLib.DES.ConnectFDynamic o)
        {
            return ((global::DirectShowLib.DES.IRenderEngine)e).SetDynamicReconnectLevel(o);
        }

        /// <summary>
        /// GetStaticValue1 through GetStaticValue7 take no arguments and each returns, as object,
        /// the result of a different static method on AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStaticValue1()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.GrhRniNxhA();
        }

        /// <summary>
        /// Compares the two GUIDs by value. Any GUID compared with itself gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GuidsDiffer(global::System.Guid e, global::System.Guid o)
        {
            return e != o;
        }

        /// <summary>
        /// Unlike the other render-engine helpers, this one casts to IRenderEngine2. For a COM
        /// object that cast is a QueryInterface, so an engine lacking the interface throws
        /// InvalidCastException here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SetRenderEngineResizerGuid(object e, global::System.Guid o)
        {
            return ((global::DirectShowLib.DES.IRenderEngine2)e).SetResizerGUID(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStaticValue2()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.CSqR20Yafv();
        }

        /// <summary>
        /// Discards the render engine's current graph through ScrapIt and returns the status code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ScrapRenderEngine(object e)
        {
            return ((global::DirectShowLib.DES.IRenderEngine)e).ScrapIt();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStaticValue3()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.tihRMyCQo7();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStaticValue4()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.x5IUhIQmbB();
        }

        /// <summary>
        /// Asks the render engine to build its front end through ConnectFrontEnd and returns the
        /// status code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConnectRenderEngineFrontEnd(object e)
        {
            return ((global::DirectShowLib.DES.IRenderEngine)e).ConnectFrontEnd();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStaticValue5()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.prLrxbap22();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStaticValue6()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.wjir9QwOY2();
        }

        /// <summary>
        /// Hands the filter graph to a capture graph builder. o must implement IGraphBuilder or the
        /// cast throws before the call is made.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SetCaptureGraphBuilderFilterGraph(object e, object o)
        {
            return ((global::DirectShowLib.ICaptureGraphBuilder2)e).SetFiltergraph((global::DirectShowLib.IGraphBuilder)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStaticValue7()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.tW1RoSN1Nv();
        }

        /// <summary>
        /// Attaches the callbacks object to the graph. o must implement IFilterGraph2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AssignGraphCallbacksToGraph(object e, object o)
        {
            ((global::VisioForge.MediaFramework.VFGraphCallbacks)e).AssignToGraph((global::DirectShowLib.IFilterGraph2)o);
        }

        /// <summary>
        /// Dispose and Clear are separate members. DSDecklinkRenderer and MFPVideoEffectsProcessor
        /// have a wrapper for each, so callers choose which of the two to run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeScreen(object e)
        {
            ((global::VisioForge.MediaFramework.Classes.DSScreen)e).Dispose();
        }

        /// <summary>
        /// Disposes the timer. A callback that is already running or queued on a pool thread can
        /// still execute after this returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeTimer(object e)
        {
            ((global::System.Threading.Timer)e).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearFfmpegEncoder(object e)
        {
            ((global::VisioForge.MediaFramework.Classes.DSFFMPEGEncoder)e).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeFfmpegConverter(object e)
        {
            ((global::VisioForge.MediaFramework.Classes.DSFFMPEGConverter)e).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeVirtualCameraSink(object e)
        {
            ((global::VisioForge.MediaFramework.Classes.DSVirtualCameraSink)e).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearDecklinkRenderer(object e)
        {
            ((global::VisioForge.MediaFramework.Classes.DSDecklinkRenderer)e).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeDecklinkRenderer(object e)
        {
            ((global::VisioForge.MediaFramework.Classes.DSDecklinkRenderer)e).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearSimpleBaseFilter(object e)
        {
            ((global::VisioForge.MediaFramework.Classes.DSSimpleBaseFilter)e).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearVideoEffectsProcessor(object e)
        {
            ((VisioForge.Shared.MFP.MFPVideoEffectsProcessor)e).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeVideoEffectsProcessor(object e)
        {
            ((VisioForge.Shared.MFP.MFPVideoEffectsProcessor)e).Dispose();
        }

        /// <summary>
        /// Removes every group from the DES timeline through ClearAllGroups and returns the status
        /// code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ClearTimelineGroups(object e)
        {
            return ((global::DirectShowLib.DES.IAMTimeline)e).ClearAllGroups();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearSampleGrabber(object e)
        {
            ((global::VisioForge.MediaFramework.Classes.DSSampleGrabber)e).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearResize(object e)
        {
            ((global::VisioForge.MediaFramework.Classes.DSResize)e).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearInfTee(object e)
        {
            ((global::VisioForge.MediaFramework.Classes.DSInfTee)e).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearDesTrack(object e)
        {
            ((VFDESTrack)e).Clear();
        }

        /// <summary>
        /// Empties the list without calling Clear on each track. ClearDesTrack above is the
        /// per-track call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearDesTrackList(object e)
        {
            ((global::System.Collections.Generic.List<VFDESTrack>)e).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearAcmEncoder(object e)
        {
            ((global::VisioForge.MediaFramework.Classes.DSACMEncoder)e).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearLameEncoder(object e)
        {
            ((global::VisioForge.MediaFramework.Classes.DSLameEncoder)e).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearOggVorbisEncoder(object e)
        {
            ((global::VisioForge.MediaFramework.Classes.DSOggVorbisEncoder)e).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearAudioEffects(object e)
        {
            ((global::VisioForge.MediaFramework.Classes.DSAudioEffects)e).Clear();
        }

        /// <summary>
        /// Marks the control's whole client area for repainting. The painting itself happens later,
        /// when the paint message is processed, not inside this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvalidateControl(object e)
        {
            ((global::System.Windows.Forms.Control)e).Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetImageWidth(object e)
        {
            return ((global::System.Drawing.Image)e).Width;
        }

        /// <summary>
        /// List.Sort uses the default string comparer, which is culture-sensitive and not stable.
        /// Equal strings may swap places, and the order can change with the current culture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SortStringList(object e)
        {
            ((global::System.Collections.Generic.List<String>)e).Sort();
        }

        /// <summary>
        /// This setter and the DSScreen setters after it each write one property and return
        /// nothing. Any validation or side effect belongs to DSScreen itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetScreenFlipHorizontal(object e, bool o)
        {
            ((global::VisioForge.MediaFramework.Classes.DSScreen)e).FlipHorizontal = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetScreenFlipVertical(object e, bool o)
        {
            ((global::VisioForge.MediaFramework.Classes.DSScreen)e).FlipVertical = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetScreenBackgroundColor(object e, global::System.Drawing.Color o)
        {
            ((global::VisioForge.MediaFramework.Classes.DSScreen)e).BackgroundColor = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetControlWidth(object e)
        {
            return ((global::System.Windows.Forms.Control)e).Width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetScreenWidth(object e, int o)
        {
            ((global::VisioForge.MediaFramework.Classes.DSScreen)e).Width = o;
        }

        /// <summary>
        /// Reading Handle creates the control's window handle if it does not exist yet, so this
        /// getter can have that side effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.IntPtr GetControlHandle(object e)
        {
            return ((global::System.Windows.Forms.Control)e).Handle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetScreenHandle(object e, global::System.IntPtr o)
        {
            ((global::VisioForge.MediaFramework.Classes.DSScreen)e).ScreenHandle = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetScreenZoomRatio(object e, int o)
        {
            ((global::VisioForge.MediaFramework.Classes.DSScreen)e).ZoomRatio = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetScreenZoomShiftX(object e, int o)
        {
            ((global::VisioForge.MediaFramework.Classes.DSScreen)e).ZoomShiftX = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetScreenZoomShiftY(object e, int o)
        {
            ((global::VisioForge.MediaFramework.Classes.DSScreen)e).ZoomShiftY = o;
        }

        /// <summary>
        /// Casts the mode to string. A null argument is stored as null, and a non-string throws
        /// InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetScreenDeinterlaceMode(object e, object o)
        {
            ((global::VisioForge.MediaFramework.Classes.DSScreen)e).DeinterlaceMode = (String)o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetScreenDeinterlaceUseDefault(object e, bool o)
        {
            ((global::VisioForge.MediaFramework.Classes.DSScreen)e).DeinterlaceUseDefault = o;
        }

        /// <summary>
        /// Runs the sample grabber's interface setup and returns the bool it reports.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitSampleGrabberInterfaces(object e)
        {
            return ((global::VisioForge.MediaFramework.Classes.DSSampleGrabber)e).InitIntf();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSampleGrabberBufferSamples(object e, bool o)
        {
            ((global::VisioForge.MediaFramework.Classes.DSSampleGrabber)e).BufferSamples = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSampleGrabberMethodToCall(object e, int o)
        {
            ((global::VisioForge.MediaFramework.Classes.DSSampleGrabber)e).MethodToCall = o;
        }

        /// <summary>
        /// This getter and the later grabber, motion-detection and frame getters read values from
        /// event argument objects. Pointers are returned as they are, with no copy of the memory
        /// behind them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetGrabberBufferLength(object e)
        {
            return ((global::VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs)e).BufferLen;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSampleGrabberSampleRate(object e)
        {
            return ((global::VisioForge.MediaFramework.Classes.DSSampleGrabber)e).SampleRate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSampleGrabberBitsPerSample(object e)
        {
            return ((global::VisioForge.MediaFramework.Classes.DSSampleGrabber)e).BitsPerSample;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMotionDetectionBufferLength(object e)
        {
            return ((global::VisioForge.MediaFramework.Classes.MotionDetectionInternalEventArgs)e).BufferLen;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static global::System.IntPtr GetMotionDetectionBuffer(object e)
        {
            return ((global::VisioForge.MediaFramework.Classes.MotionDetectionInternalEventArgs)e).Buffer;
        }

        /// <summary>
        /// Compares the two IntPtr values, so two pointers holding the same address give true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PointersEqual(global::System.IntPtr e, global::System.IntPtr o)
        {
            return e == o;
        }

        /// <summary>
        /// Writes the GUID into the WMV profile's ID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetWmvProfileId(object e, global::System.Guid o)
        {
            ((global::VisioForge.MediaFramework.Classes.DSWMV8Profile)e).ID = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetProgressValue(object e)
        {
            return ((global::VisioForge.Types.ProgressEventArgs)e).Progress;
        }

        /// <summary>
        /// Processes every message currently waiting in this thread's queue before returning. Other
        /// event handlers, including ones that call back into this class, can run inside this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ProcessApplicationEvents()
        {
            Application.DoEvents();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChromaKeyContrastLow(object e, int o)
        {
            ((VisioForge.Shared.MFP.MFPChromaKey)e).ContrastLow = o;
        }

        /// <summary>
        /// ApplyInPlace overwrites the pixels at o. q and v are passed through in ApplyInPlace's
        /// argument order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ProcessChromaKey(object e, global::System.IntPtr o, int q, int v)
        {
            ((VisioForge.Shared.MFP.MFPChromaKey)e).ApplyInPlace(o, q, v);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static global::System.IntPtr GetGrabberBuffer(object e)
        {
            return ((global::VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs)e).Buffer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetGrabberHeight(object e)
        {
            return ((global::VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs)e).Height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetGrabberSampleTime(object e)
        {
            return ((global::VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs)e).SampleTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetImageInTrackStartTime(object e)
        {
            return ((VFImageInTrack)e).StartTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsImageInTrackLoaded(object e)
        {
            return ((VFImageInTrack)e).Loaded;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static global::System.IntPtr GetImageInTrackBuffer(object e)
        {
            return ((VFImageInTrack)e).Buffer;
        }

        /// <summary>
        /// Draws the RGB24 image at e onto the one at v. Each buffer's stride comes from
        /// ImageHelper.GetStrideRGB24 of the int that follows its pointer (o for e, x for v), so
        /// both buffers must use that row layout. q, y, z and aa are passed through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawRgb24OnRgb24(global::System.IntPtr e, int o, int q, global::System.IntPtr v, int x, int y, int z, int aa)
        {
            VisioForge.Shared.MFP.MFP.Draw_RGB24OnRGB24S(e, o, q, VisioForge.Shared.MFP.ImageHelper.GetStrideRGB24(o), v, x, y, VisioForge.Shared.MFP.ImageHelper.GetStrideRGB24(x), z, aa);
        }

        /// <summary>
        /// Narrows the effect's StartTime to int with an explicit cast. GetEffectStopTime below
        /// does the same for StopTime.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetEffectStartTime(object e)
        {
            return (int)((VisioForge.MediaFramework.Classes.VFMFPVideoEffect)e).StartTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetEffectStopTime(object e)
        {
            return (int)((VisioForge.MediaFramework.Classes.VFMFPVideoEffect)e).StopTime;
        }

        /// <summary>
        /// Copies v bytes from unmanaged memory at e into the array, starting at index q. If q + v
        /// exceeds the array length, Marshal.Copy throws ArgumentOutOfRangeException; for example,
        /// a 100-byte array with q 90 and v 20 throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopyPointerToBytes(global::System.IntPtr e, object o, int q, int v)
        {
            global::System.Runtime.InteropServices.Marshal.Copy(e, (byte[])o, q, v);
        }

        /// <summary>
        /// Copies v bytes from the array, starting at index o, to unmanaged memory at q. Only the
        /// array side is bounds-checked, so the target block must hold v bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopyBytesToPointer(object e, int o, global::System.IntPtr q, int v)
        {
            global::System.Runtime.InteropServices.Marshal.Copy((byte[])e, o, q, v);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static global::System.Drawing.Imaging.PixelFormat GetImagePixelFormat(object e)
        {
            return ((global::System.Drawing.Image)e).PixelFormat;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeImage(object e)
        {
            ((global::System.Drawing.Image)e).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetBitmapFrameUpdateData(object e)
        {
            return ((global::VisioForge.Types.VideoFrameBitmapEventArgs)e).UpdateData;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetBufferFrameUpdateData(object e)
        {
            return ((global::VisioForge.Types.VideoFrameBufferEventArgs)e).UpdateData;
        }

        /// <summary>
        /// Hands both pointers and both ints to the native MFP converter. RGB24 uses 3 bytes per
        /// pixel and RGB32 uses 4, so before row padding 200 pixels take 600 bytes as RGB24 and 800
        /// bytes as RGB32.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConvertRgb24ToRgb32(global::System.IntPtr e, global::System.IntPtr o, int q, int v)
        {
            VisioForge.Shared.MFP.MFP.RGB24ToRGB32(e, o, q, v);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConvertRgb32ToRgb24(global::System.IntPtr e, global::System.IntPtr o, int q, int v)
        {
            VisioForge.Shared.MFP.MFP.RGB32ToRGB24(e, o, q, v);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetFrameHeight(object e)
        {
            return ((global::VisioForge.Types.VideoFrameBufferEventArgs2)e).Height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static global::System.Drawing.Imaging.PixelFormat GetFramePixelFormat(object e)
        {
            return ((global::VisioForge.Types.VideoFrameBufferEventArgs2)e).PixelFormat;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static global::System.IntPtr GetFrameBuffer(object e)
        {
            return ((global::VisioForge.Types.VideoFrameBufferEventArgs2)e).Buffer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsEffectEnabled(object e)
        {
            return ((VisioForge.MediaFramework.Classes.VFMFPVideoEffect)e).Enabled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetFrameStartTime(object e)
        {
            return ((global::VisioForge.Types.VideoFrameBufferEventArgs2)e).StartTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetFrameStopTime(object e)
        {
            return ((global::VisioForge.Types.VideoFrameBufferEventArgs2)e).StopTime;
        }

        /// <summary>
        /// Runs one effect on an RGB24 buffer. The stride is derived from q, and y is read as
        /// milliseconds and turned into a TimeSpan, so 1500 becomes 1.5 seconds. Process always
        /// receives 0 as its last argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ProcessVideoEffect(object e, global::System.IntPtr o, int q, int v, object x, int y)
        {
            ((VisioForge.Shared.MFP.MFPVideoEffectsProcessor)e).Process(o, q, v, VisioForge.Shared.MFP.ImageHelper.GetStrideRGB24(q), (VisioForge.MediaFramework.Classes.VFMFPVideoEffect)x, System.TimeSpan.FromMilliseconds(y), 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetVideoEffectCount(object e)
        {
            return ((global::System.Collections.Generic.List<VFMFPVideoEffect>)e).Count;
        }

        /// <summary>
        /// Posts the delegate, with the given argument array, to the thread that owns the control
        /// and returns without waiting. The IAsyncResult comes back typed as object. If the control
        /// has no handle yet, BeginInvoke throws InvalidOperationException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object BeginInvokeOnControl(object e, object o, object q)
        {
            return ((global::System.Windows.Forms.Control)e).BeginInvoke((global::System.Delegate)o, (object[])q);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetFrameBufferLength(object e)
        {
            return ((global::VisioForge.Types.VideoFrameBufferEventArgs2)e).BufferLen;
        }

        /// <summary>
        /// Returns the exception's Message typed as object, so callers must cast it to string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExceptionMessage(object e)
        {
            return ((global::System.Exception)e).Message;
        }
    }
}
