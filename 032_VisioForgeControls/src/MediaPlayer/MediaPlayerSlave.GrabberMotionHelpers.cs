/*
 * Thin static adapters let the rest of MediaPlayerSlave reach DirectShow filter wrappers, sample
 * grabbers, VU meters, DVD control, MediaInfo and motion detectors through parameters typed as
 * object. Each method casts its arguments to one concrete type and forwards to a single member,
 * passing the result back unchanged, so HRESULT codes, flags, counts and pointers come straight
 * from the wrapped call. No method keeps state or validates input. An argument of the wrong type
 * makes its cast throw InvalidCastException, and a null target throws NullReferenceException once
 * its member is used. NoInlining stops the JIT from folding any of them into their callers, so
 * each stays a separate frame.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DirectShowLib;
using DirectShowLib.Dvd;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.MediaFramework.AForge;
using VisioForge.Shared.NAudio.VisioForge;
using VisioForge.Tools.MediaInfo;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Delegates to DSSampleGrabber.Clear. Other wrapper types have their own Clear helpers
        /// below, because the cast pins each helper to exactly one class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearSampleGrabber(object target)
        {
            ((DSSampleGrabber)target).Clear();
        }

        /// <summary>
        /// Only Dispose is called here. The caller still holds its reference, and any later use of
        /// the disposed filter depends on DSBaseFilter's own rules.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeBaseFilter(object target)
        {
            ((DSBaseFilter)target).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearAudioEffects(object target)
        {
            ((DSAudioEffects)target).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearNetworkSource(object target)
        {
            ((DSNetworkSource)target).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearNetworkSourceFFMPEG(object target)
        {
            ((DSNetworkSourceFFMPEG)target).Clear();
        }

        /// <summary>
        /// Control.Invalidate only marks the whole client area as needing repaint. The actual Paint
        /// runs later through the message loop, so this returns before anything is drawn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvalidateControl(object target)
        {
            ((Control)target).Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetScreenVideoRenderer(object target)
        {
            // Returns the dsVideoRenderer field exactly as it stands, boxed as object. A screen
            // whose renderer field was never assigned yields that field's default rather than an
            // error.
            return ((DSScreen)target).dsVideoRenderer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitInfTee(object target, object graph)
        {
            // The graph must implement IFilterGraph2, or the cast throws before Init runs. The
            // returned bool is Init's own result, with nothing added.
            return ((DSInfTee)target).Init((IFilterGraph2)graph);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPinConnectedTo(object pin)
        {
            // ConnectedTo returns an HRESULT. Only 0 (S_OK) yields the peer pin. For an
            // unconnected pin DirectShow reports a failure code, so the method returns null
            // instead of the out value, e.g. a free output pin gives null.
            return ((IPin)pin).ConnectedTo(out IPin connected) == 0 ? connected : null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int DisconnectPin(object graph, object pin)
        {
            // The raw HRESULT from IFilterGraph2.Disconnect comes back unchanged, 0 meaning
            // success. DirectShow breaks only the given pin's side of a link, so the peer pin,
            // which GetPinConnectedTo can find, needs its own call.
            return ((IFilterGraph2)graph).Disconnect((IPin)pin);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConnectInfTeeIn(object target, object graph, object pin)
        {
            // Both casts happen before ConnectIn is reached. Its int status is returned as is,
            // without being turned into an exception.
            return ((DSInfTee)target).ConnectIn((IFilterGraph2)graph, (IPin)pin);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetScreenCount(object screens)
        {
            // The cast needs exactly List<DSScreen>. Another collection of screens, even one
            // holding the same items, throws InvalidCastException.
            return ((List<DSScreen>)screens).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFilterListItem(object filters, int index)
        {
            // The index goes to the VFFilterList indexer unchecked, so range handling is that
            // indexer's. The item comes back as object.
            return ((VFFilterList)filters)[index];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GuidEquals(Guid left, Guid right)
        {
            // Guid equality compares all sixteen bytes, so two Guids built separately from the
            // same value compare true.
            return left == right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetFilterListCount(object filters)
        {
            // Reads Count live each call; nothing is cached between calls.
            return ((VFFilterList)filters).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsFilterConnected(object filter, bool value)
        {
            // The bool is passed through untouched to FilterHelper.IsFilterConnected, which alone
            // decides what it selects and how connection is judged.
            return VisioForge.Shared.Helpers.FilterHelper.IsFilterConnected((IBaseFilter)filter, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToDsGuid(Guid value)
        {
            // Uses DsGuid's explicit conversion from Guid, and the result is boxed. Callers must
            // unbox or cast it back to DsGuid to use it.
            return (DsGuid)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStoredString1()
        {
            // Returns whatever the static member AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.oSLMBG95Ml
            // yields, typed as object. Every GetStoredString helper has this same shape and
            // differs only in which member of that type it calls.
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.oSLMBG95Ml();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringListCount(object list)
        {
            // The cast requires exactly List<string>. An empty list gives 0, not null.
            return ((List<string>)list).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConvertToString(object value)
        {
            // Convert.ToString(string) hands back its argument, so a string comes back as the same
            // reference and a null string as null. A non-string object fails at the cast before
            // Convert is reached.
            return Convert.ToString((string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStoredString2()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.ciufBIBHcj();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetAudioStreamsCount(object mediaInfo)
        {
            // Asks MediaInfoNV for the count on every call, so the number reflects whatever media
            // it currently has open.
            return ((MediaInfoNV)mediaInfo).Audio_Streams_Count();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStoredString3()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.lUsA2X2em3();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStoredString4()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.cptfifZvfw();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplySampleGrabberParameters(object target)
        {
            ((DSSampleGrabber)target).ApplyParameters();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStoredString5()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.WolAnd3SuT();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FillSampleGrabberMediaType(object target)
        {
            ((DSSampleGrabber)target).FillMediaType();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStoredString6()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.impAoKdRH0();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SetDvdDirectory(object dvdControl, object path)
        {
            // The path must already be a string. The DVD control's HRESULT is returned without
            // interpretation, 0 meaning success.
            return ((IDvdControl2)dvdControl).SetDVDDirectory((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStoredString7()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.v9vR02tsOK();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitCatFilter(object target, object graph)
        {
            // Same shape as InitInfTee but for DSCatFilter. The graph must implement
            // IFilterGraph2, and Init's bool is returned unchanged.
            return ((DSCatFilter)target).Init((IFilterGraph2)graph);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStoredString8()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.hsVMxfkhBN();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeCatFilter(object target)
        {
            ((DSCatFilter)target).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStoredString9()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.zpvF7qXVO1();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessage(object text)
        {
            // MessageBox.Show is modal: this call blocks the calling thread until the user closes
            // the box, then returns the button pressed.
            return MessageBox.Show((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SetDvdOption(object dvdControl, DvdOptionFlag flag, bool value)
        {
            // Flag and value go straight to IDvdControl2.SetOption, and its HRESULT comes back
            // unchanged, so a rejected option shows up as a nonzero return, not an exception.
            return ((IDvdControl2)dvdControl).SetOption(flag, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStoredString10()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.LMa1QQocLw();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStoredString11()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.gJ2A7BmZUg();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitSampleGrabberIntf(object target)
        {
            // Returns InitIntf's bool as is. Whether the grabber can be used after a false result
            // is decided by DSSampleGrabber, not here.
            return ((DSSampleGrabber)target).InitIntf();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSampleGrabberOneShot(object target, bool value)
        {
            ((DSSampleGrabber)target).OneShot = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSampleGrabberMediaTypeFilled(object target, bool value)
        {
            ((DSSampleGrabber)target).MediaTypeFilled = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitSampleGrabber(object target, object graph)
        {
            // Init receives the graph cast to IFilterGraph2, and its bool success result is passed
            // back.
            return ((DSSampleGrabber)target).Init((IFilterGraph2)graph);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSampleGrabberBufferSamples(object target, bool value)
        {
            ((DSSampleGrabber)target).BufferSamples = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSampleGrabberMediaType(object target)
        {
            ((DSSampleGrabber)target).SetMediaType();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSampleGrabberMethodToCall(object target, int value)
        {
            ((DSSampleGrabber)target).MethodToCall = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSampleGrabberSampleRate(object target)
        {
            // The audio format getters here read live grabber properties. For PCM the usual
            // relation is BlockAlign = Channels × BitsPerSample / 8 and BytesPerSecond =
            // SampleRate × BlockAlign, e.g. 2 channels at 16 bits give 4, and 44100 × 4 = 176400.
            return ((DSSampleGrabber)target).SampleRate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSampleGrabberChannels(object target)
        {
            return ((DSSampleGrabber)target).Channels;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSampleGrabberBytesPerSecond(object target)
        {
            return ((DSSampleGrabber)target).BytesPerSecond;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSampleGrabberBitsPerSample(object target)
        {
            return ((DSSampleGrabber)target).BitsPerSample;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVUMeterBitsPerSample(object target, int value)
        {
            ((DSVUMeter)target).BitsPerSample = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSampleGrabberBlockAlign(object target)
        {
            return ((DSSampleGrabber)target).BlockAlign;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNAVUMeterSampleRate(object target, int value)
        {
            ((NAVUMeter)target).SampleRate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNAVUMeterVolume(object target, int value)
        {
            ((NAVUMeter)target).Volume = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitNAVUMeter(object target)
        {
            ((NAVUMeter)target).Init();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitVideoEffectsProIntf(object target)
        {
            // The bool from InitIntf is returned unchanged. IsVideoEffectsProIntfAvailable reads
            // the separate IntfAvailable property.
            return ((DSVideoEffectsPro)target).InitIntf();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetVideoEffectsProEnabled(object target, bool first, bool second, bool third, bool fourth, bool fifth)
        {
            ((DSVideoEffectsPro)target).SetEnabled(first, second, third, fourth, fifth);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMotionEnabled(object target, bool value)
        {
            ((DSVideoEffectsPro)target).MotionEnabled = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMotionGreen(object target, bool value)
        {
            ((DSVideoEffectsPro)target).MotionGreen = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMotionCHLEnabled(object target, bool value)
        {
            ((DSVideoEffectsPro)target).MotionCHLEnabled = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMotionCHLColor(object target, int value)
        {
            ((DSVideoEffectsPro)target).MotionCHLColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMotionMatrixHeight(object target, int value)
        {
            ((DSVideoEffectsPro)target).MotionMatrixHeight = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMotionFrameInterval(object target, int value)
        {
            ((DSVideoEffectsPro)target).MotionFrameInterval = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMotionDropFramesThreshold(object target, int value)
        {
            ((DSVideoEffectsPro)target).MotionDropFramesThreshold = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateMotion(object target)
        {
            ((DSVideoEffectsPro)target).Motion_Update();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStoredString12()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.uubkheNQZ5();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSampleGrabberGrabberMediaType(object target, VFSampleGrabberMediaType value)
        {
            ((DSSampleGrabber)target).GrabberMediaType = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSampleGrabberWidth(object target, int value)
        {
            ((DSSampleGrabber)target).Width = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSampleGrabberHeight(object target, int value)
        {
            ((DSSampleGrabber)target).Height = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsVideoEffectsProIntfAvailable(object target)
        {
            // Reads IntfAvailable fresh each call, so the answer tracks the object's current
            // state.
            return ((DSVideoEffectsPro)target).IntfAvailable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMotionCHLThreshold(object target, int value)
        {
            ((DSVideoEffectsPro)target).MotionCHLThreshold = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMotionMatrixWidth(object target, int value)
        {
            ((DSVideoEffectsPro)target).MotionMatrixWidth = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMotionDropFramesEnabled(object target, bool value)
        {
            ((DSVideoEffectsPro)target).MotionDropFrames = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMFPMotionCHLColor(object target, VFMotionCHLColor value)
        {
            ((MFPMotionDetector)target).CHLColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMFPMotionCHLEnabled(object target, bool value)
        {
            ((MFPMotionDetector)target).CHLEnabled = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMFPMotionCHLThreshold(object target, int value)
        {
            ((MFPMotionDetector)target).CHLThreshold = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMFPMotionCompareBlue(object target, bool value)
        {
            ((MFPMotionDetector)target).CompareBlue = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMFPMotionCompareRed(object target, bool value)
        {
            ((MFPMotionDetector)target).CompareRed = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMFPMotionFrameInterval(object target, int value)
        {
            ((MFPMotionDetector)target).FrameInterval = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMFPMotionLinesX(object target, int value)
        {
            ((MFPMotionDetector)target).MatrixX = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMFPMotionLinesY(object target, int value)
        {
            ((MFPMotionDetector)target).LinesY = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFMotionDifferenceThreshold(object target, int value)
        {
            ((AFMotionDetector)target).DifferenceThreshold = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFMotionGridHeight(object target, int value)
        {
            ((AFMotionDetector)target).GridHeight = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFMotionHighlightColor(object target, Color value)
        {
            ((AFMotionDetector)target).HighlightColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFMotionHighlightMotionRegions(object target, bool value)
        {
            ((AFMotionDetector)target).HighlightMotionRegions = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFMotionMinObjectsWidth(object target, int value)
        {
            ((AFMotionDetector)target).MinObjectsWidth = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFMotionProcessorType(object target, AFMotionProcessorType value)
        {
            ((AFMotionDetector)target).ProcessorType = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFMotionDetectorType(object target, AFMotionDetectorType value)
        {
            ((AFMotionDetector)target).DetectorType = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFMotionGridWidth(object target, int value)
        {
            ((AFMotionDetector)target).GridWidth = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFMotionHighlightMotionGrid(object target, bool value)
        {
            ((AFMotionDetector)target).HighlightMotionGrid = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFMotionMinObjectsHeight(object target, int value)
        {
            ((AFMotionDetector)target).MinObjectsHeight = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAFMotionSuppressNoise(object target, bool value)
        {
            ((AFMotionDetector)target).SuppressNoise = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr GetVideoFrameBuffer(object args)
        {
            // Returns the raw unmanaged pointer from the event args. This helper neither copies
            // nor pins the frame data it refers to.
            return ((VideoFrameBufferEventArgs2)args).Buffer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ProcessAFMotionFrame(object target, IntPtr buffer, int width, int height, PixelFormat pixelFormat)
        {
            ((AFMotionDetector)target).ProcessFrame(buffer, width, height, pixelFormat);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr GetSampleGrabberBuffer(object args)
        {
            return ((SampleGrabberBufferCBEventArgs)args).Buffer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PixelFormat GetSampleGrabberPixelFormat(object args)
        {
            // PixelFormat is the System.Drawing.Imaging enum taken from the callback args,
            // returned as is.
            return ((SampleGrabberBufferCBEventArgs)args).PixelFormat;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IntPtrEquals(IntPtr left, IntPtr right)
        {
            // Compares the addresses only, not the bytes behind them: two pointers to separate
            // buffers holding equal data compare false, and any pointer equals IntPtr.Zero only
            // when it is zero.
            return left == right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSampleGrabberBufferLen(object args)
        {
            // BufferLen comes straight from the callback args. This helper does not relate it to
            // the buffer's width or height.
            return ((SampleGrabberBufferCBEventArgs)args).BufferLen;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ProcessNAVUMeterFrame(object target, object args)
        {
            ((NAVUMeter)target).ProcessFrame((AudioFrameBufferEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChromaKeyContrastLow(object target, int value)
        {
            ((MFPChromaKey)target).ContrastLow = value;
        }
    }
}
