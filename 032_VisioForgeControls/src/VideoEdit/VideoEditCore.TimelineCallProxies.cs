/*
 * Static helpers for VideoEditCore that mostly take parameters typed as object, cast them to a
 * concrete media, timeline, DirectShow or WinForms type, and then make one property read, property
 * write or method call on the result. They form groups by the type they use: sample-grabber event
 * arguments, picture-in-picture settings, timeline groups, tracks and clips, DirectShow filter
 * wrappers, the video effects list, the video renderer and window events, and a custom WMV
 * profile. None of the methods keeps state, so any ordering or threading rules come from the
 * wrapped objects. An argument of the wrong runtime type fails with an InvalidCastException at the
 * cast, and a null argument fails with a NullReferenceException when one of its members is used.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using VisioForge.Controls.VideoEdit.Timeline.Timeline;
using VisioForge.Controls.VideoEdit.Timeline.Utilities;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.FFMPEGEXE;
using VisioForge.Shared;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using DirectShowLib.DES;
using VisioForge.Shared.Helpers;
using VisioForge.Shared.MediaFoundation;
using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.VideoEffects;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Reads the presentation time from a sample-grabber callback argument. The getters below
        /// follow the same pattern for length, rate, bit depth, size and stream of the same buffer
        /// event.
        /// </summary>
        internal static TimeSpan GetSampleGrabberSampleTime(object a)
        {
            return ((SampleGrabberBufferCBEventArgs)a).SampleTime;
        }

        /// <summary>
        /// BufferLen is writable through SetSampleGrabberBufferLen, so the value read here includes
        /// any earlier change made to the same event object.
        /// </summary>
        internal static int GetSampleGrabberBufferLen(object a)
        {
            return ((SampleGrabberBufferCBEventArgs)a).BufferLen;
        }

        internal static int GetSampleGrabberSampleRate(object a)
        {
            return ((SampleGrabberBufferCBEventArgs)a).SampleRate;
        }

        /// <summary>
        /// This getter casts to the grabber wrapper itself rather than to its event arguments.
        /// Passing the event object here throws InvalidCastException.
        /// </summary>
        internal static short GetGrabberBitsPerSample(object a)
        {
            return ((DSSampleGrabber)a).BitsPerSample;
        }

        /// <summary>
        /// Hands one audio buffer event to the VU meter. The resulting level is read back later
        /// through GetVUMeterVolume.
        /// </summary>
        internal static void ProcessVUMeterFrame(object a, object b)
        {
            ((VUMeterProcessor)a).ProcessFrame((AudioFrameBufferEventArgs)b);
        }

        /// <summary>
        /// Arguments are in the order logger, exception, message, matching a Debug overload that
        /// takes the exception first. A null exception passes the cast without error.
        /// </summary>
        internal static void LogDebug(object a, object b, object c)
        {
            ((Shared.Serilog.ILogger)a).Debug((Exception)b, (string)c);
        }

        internal static short GetSampleGrabberBPS(object a)
        {
            return ((SampleGrabberBufferCBEventArgs)a).BPS;
        }

        /// <summary>
        /// IntPtr and nint are the same type in current C#, so this is a plain value comparison of
        /// two native addresses or handles.
        /// </summary>
        internal static bool PointersEqual(IntPtr a, nint b)
        {
            return a == b;
        }

        /// <summary>
        /// Changes the length stored on the event object in place. The buffer that the length
        /// describes is not touched here.
        /// </summary>
        internal static void SetSampleGrabberBufferLen(object a, int b)
        {
            ((SampleGrabberBufferCBEventArgs)a).BufferLen = b;
        }

        /// <summary>
        /// Maps a GDI+ pixel format to the raw image colour space enum through the shared helper.
        /// No cast and no object argument are involved.
        /// </summary>
        internal static RAWImageColorSpace ToRawColorSpace(System.Drawing.Imaging.PixelFormat a)
        {
            return Types.RAWImageColorSpaceHelper.ToColorSpace(a);
        }

        internal static int GetSampleGrabberHeight(object a)
        {
            return ((SampleGrabberBufferCBEventArgs)a).Height;
        }

        internal static int GetSampleGrabberWidth(object a)
        {
            return ((SampleGrabberBufferCBEventArgs)a).Width;
        }

        internal static TimeSpan GetEffectStartTime(object a)
        {
            return ((Types.VideoEffects.IVFVideoEffect)a).StartTime;
        }

        internal static TimeSpan GetEffectStopTime(object a)
        {
            return ((Types.VideoEffects.IVFVideoEffect)a).StopTime;
        }

        /// <summary>
        /// Forwards a frame to the effects processor, with b as a native pointer plus the integers
        /// c, e and o, the effect p, the time q and the value s, all in the order Process declares.
        /// The meaning of each integer is set by Process, not here.
        /// </summary>
        internal static void ProcessVideoEffect(object a, nint b, int c, int e, int o, object p, TimeSpan q, long s)
        {
            ((MFPVideoEffectsProcessor)a).Process(b, c, e, o, (IVFVideoEffect)p, q, s);
        }

        internal static VFVideoEffectType GetVideoEffectType(object a)
        {
            return ((Types.VideoEffects.IVFVideoEffect)a).GetEffectType();
        }

        /// <summary>
        /// Monitor.Exit throws SynchronizationLockException if the calling thread does not hold the
        /// lock on a. Every call must therefore pair with an earlier Monitor.Enter on the same
        /// object from the same thread.
        /// </summary>
        internal static void MonitorExit(object a)
        {
            Monitor.Exit(a);
        }

        internal static VFVideoStreamType GetSampleGrabberSourceStream(object a)
        {
            return ((SampleGrabberBufferCBEventArgs)a).SourceStream;
        }

        /// <summary>
        /// Allocates unmanaged memory from the COM task allocator. The caller owns the returned
        /// block and must release it with Marshal.FreeCoTaskMem, and a failed allocation throws
        /// OutOfMemoryException.
        /// </summary>
        internal static nint AllocCoTaskMem(int a)
        {
            return Marshal.AllocCoTaskMem(a);
        }

        /// <summary>
        /// The X offset is read through GetOffsetX, while the Y offset below is read from the
        /// OffsetY property directly. Both values come from the same PIPSettings object.
        /// </summary>
        internal static int GetPIPOffsetX(object a)
        {
            return ((PIPSettings)a).GetOffsetX();
        }

        internal static int GetPIPBorderSoftness(object a)
        {
            return ((PIPSettings)a).BorderSoftness;
        }

        internal static int GetPIPBorderWidth(object a)
        {
            return ((PIPSettings)a).BorderWidth;
        }

        internal static int GetPIPOffsetY(object a)
        {
            return ((PIPSettings)a).OffsetY;
        }

        internal static int GetPIPReplicateX(object a)
        {
            return ((PIPSettings)a).ReplicateX;
        }

        internal static int GetPIPReplicateY(object a)
        {
            return ((PIPSettings)a).ReplicateY;
        }

        internal static double GetPIPScaleX(object a)
        {
            return ((PIPSettings)a).ScaleX;
        }

        /// <summary>
        /// Calls CloneHelper.CopyTo with both arguments still untyped. No type check happens here,
        /// and any rule about compatible types belongs to that helper.
        /// </summary>
        internal static void CopyObject(object a, object b)
        {
            CloneHelper.CopyTo(a, b);
        }

        internal static int GetGroupHeight(object a)
        {
            return ((IGroup)a).Height;
        }

        /// <summary>
        /// Height and width are read through accessor methods, while border and replicate values
        /// are read as properties. The setters below write back through SetHeight and SetWidth on
        /// the same object.
        /// </summary>
        internal static int GetPIPHeight(object a)
        {
            return ((PIPSettings)a).GetHeight();
        }

        internal static void SetPIPHeight(object a, int value)
        {
            ((PIPSettings)a).SetHeight(value);
        }

        internal static int GetPIPWidth(object a)
        {
            return ((PIPSettings)a).GetWidth();
        }

        internal static int GetGroupWidth(object a)
        {
            return ((IGroup)a).Width;
        }

        /// <summary>
        /// Passes the picture-in-picture settings to MadePIPTransition and returns the result
        /// untyped, so callers must cast it back.
        /// </summary>
        internal static object MakePIPTransition(object a)
        {
            return MadePIPTransition((PIPSettings)a);
        }

        internal static bool GetPIPEnabled(object a)
        {
            return ((PIPSettings)a).IsEnabled();
        }

        /// <summary>
        /// Adds a transition to a timeline container at the given offset and duration. swapInputs
        /// is passed on unchanged, and the new transition comes back as object.
        /// </summary>
        internal static object AddTimelineTransition(object a, double offset, double duration, object b, bool swapInputs)
        {
            return ((ITransitionContainer)a).AddTransition(offset, duration, (TransitionDefinition)b, swapInputs);
        }

        internal static int GetClipHeight(object a)
        {
            return ((IClip)a).Height;
        }

        /// <summary>
        /// The four edge setters write left, top, right and bottom separately, so setting a full
        /// rectangle takes four calls on the same settings object.
        /// </summary>
        internal static void SetPIPLeft(object a, int value)
        {
            ((PIPSettings)a).SetLeft(value);
        }

        internal static void SetPIPTop(object a, int value)
        {
            ((PIPSettings)a).SetTop(value);
        }

        internal static void SetPIPRight(object a, int value)
        {
            ((PIPSettings)a).SetRight(value);
        }

        internal static void SetPIPBottom(object a, int value)
        {
            ((PIPSettings)a).SetBottom(value);
        }

        internal static bool GetPIPCustomSize(object a)
        {
            return ((PIPSettings)a).HasCustomSize();
        }

        internal static void SetPIPWidth(object a, int value)
        {
            ((PIPSettings)a).SetWidth(value);
        }

        internal static int GetClipWidth(object a)
        {
            return ((IClip)a).Width;
        }

        internal static int GetPIPLeft(object a)
        {
            return ((PIPSettings)a).GetLeft();
        }

        internal static int GetPIPTop(object a)
        {
            return ((PIPSettings)a).GetTop();
        }

        internal static int GetPIPRight(object a)
        {
            return ((PIPSettings)a).GetRight();
        }

        /// <summary>
        /// Adds a named track to a track container, and b must be a string. priority and
        /// reorderPriorities are passed on as given, and the created track is returned untyped.
        /// </summary>
        internal static object AddTimelineTrack(object a, object b, int priority, bool reorderPriorities)
        {
            return ((ITrackContainer)a).AddTrack((string)b, priority, reorderPriorities);
        }

        internal static System.Drawing.Color GetPIPBorderColor(object a)
        {
            return ((PIPSettings)a).GetBorderColor();
        }

        internal static int GetPIPBottom(object a)
        {
            return ((PIPSettings)a).GetBottom();
        }

        internal static int GetPIPTrackIndex(object a)
        {
            return ((PIPSettings)a).GetTrackIndex();
        }

        /// <summary>
        /// Plain TimeSpan subtraction. For example, 00:00:10 minus 00:00:04 gives 00:00:06, and a b
        /// later than a gives a negative span rather than an error. A result outside the TimeSpan
        /// range throws OverflowException.
        /// </summary>
        internal static TimeSpan SubtractTime(TimeSpan a, TimeSpan b)
        {
            return a - b;
        }

        internal static TimeSpan GetPIPStartTime(object a)
        {
            return ((PIPSettings)a).GetStartTime();
        }

        internal static TimeSpan GetPIPStopTime(object a)
        {
            return ((PIPSettings)a).GetStopTime();
        }

        /// <summary>
        /// Audio fade times are returned as long values, unlike the TimeSpan times used for effects
        /// and picture-in-picture.
        /// </summary>
        internal static long GetAudioFadeStopTime(object a)
        {
            return ((VFAudioFade)a).StopTime;
        }

        /// <summary>
        /// Sets the sub-object GUID on a DirectShow Editing Services timeline object and returns
        /// its HRESULT. Zero or a positive value means success.
        /// </summary>
        internal static int SetTimelineObjSubObjectGuid(object a, Guid b)
        {
            return ((IAMTimelineObj)a).SetSubObjectGUID(b);
        }

        internal static long GetAudioFadeStartTime(object a)
        {
            return ((VFAudioFade)a).StartTime;
        }

        internal static double GetClipOffset(object a)
        {
            return ((IClip)a).Offset;
        }

        /// <summary>
        /// Tracks are held in an AddOnlyCollection while groups are held in a List, so each counter
        /// casts to its own collection type.
        /// </summary>
        internal static int GetTrackCount(object a)
        {
            return ((AddOnlyCollection<ITrack>)a).Count;
        }

        internal static int GetGroupCount(object a)
        {
            return ((List<IGroup>)a).Count;
        }

        internal static int GetCropRight(object a)
        {
            return ((Types.VideoCropSettings)a).Right;
        }

        /// <summary>
        /// The crop getters around this method read from VideoCropSettings, and this setter writes
        /// the right crop onto the resize filter wrapper.
        /// </summary>
        internal static void SetResizeCropRight(object a, int b)
        {
            ((DSResize)a).CropRight = b;
        }

        internal static void SetResizeLetterBox(object a, bool b)
        {
            ((DSResize)a).LetterBox = b;
        }

        internal static int GetCropTop(object a)
        {
            return ((Types.VideoCropSettings)a).Top;
        }

        internal static int GetCropBottom(object a)
        {
            return ((Types.VideoCropSettings)a).Bottom;
        }

        /// <summary>
        /// Attaches the DSVSFilter wrapper to filter graph b and returns the bool from Init. The
        /// file name is set separately through SetVSFilterFilename.
        /// </summary>
        internal static bool InitVSFilter(object a, object b)
        {
            return ((DSVSFilter)a).Init((IFilterGraph2)b);
        }

        internal static void SetVSFilterFilename(object a, object b)
        {
            ((DSVSFilter)a).Filename = (string)b;
        }

        internal static void SetResizeFilterMode(object a, VFResizeFilterMode b)
        {
            ((DSResize)a).FilterMode = b;
        }

        /// <summary>
        /// Returns the bool from the resize wrapper's Init, in the same way as InitVSFilter and
        /// InitVideoEffectsPro.
        /// </summary>
        internal static bool InitResize(object a, object b)
        {
            return ((DSResize)a).Init((IFilterGraph2)b);
        }

        internal static void SetMotionDetectorCHLColor(object a, VFMotionCHLColor b)
        {
            ((MFPMotionDetector)a).CHLColor = b;
        }

        /// <summary>
        /// These getters read motion detection options from the settings object, and the setters
        /// write them onto the MFPMotionDetector. For example, FrameInterval is read by
        /// GetMotionFrameInterval and written by SetMotionDetectorFrameInterval.
        /// </summary>
        internal static bool GetMotionCompareGreyscale(object a)
        {
            return ((Types.MotionDetectionSettings)a).Compare_Greyscale;
        }

        internal static bool GetMotionCompareRed(object a)
        {
            return ((Types.MotionDetectionSettings)a).Compare_Red;
        }

        internal static void SetMotionDetectorDropFrames(object a, bool b)
        {
            ((MFPMotionDetector)a).DropFrames = b;
        }

        internal static int GetMotionFrameInterval(object a)
        {
            return ((Types.MotionDetectionSettings)a).FrameInterval;
        }

        internal static void SetMotionDetectorFrameInterval(object a, int b)
        {
            ((MFPMotionDetector)a).FrameInterval = b;
        }

        /// <summary>
        /// Returns the motion matrix from a detection event untyped. Its element layout is defined
        /// by MotionDetectionEventArgs.
        /// </summary>
        internal static object GetMotionMatrix(object a)
        {
            return ((Types.MotionDetectionEventArgs)a).Matrix;
        }

        internal static void SetSampleGrabberSourceStream(object a, VFVideoStreamType b)
        {
            ((DSSampleGrabber)a).SourceStream = b;
        }

        internal static bool InitVideoEffectsPro(object a, object b)
        {
            return ((DSVideoEffectsPro)a).Init((IFilterGraph2)b);
        }

        internal static void SetVideoEffectsProStreamType(object a, VFVideoStreamType b)
        {
            ((DSVideoEffectsPro)a).SampleGrabberStreamType = b;
        }

        internal static object GetDeviceMoniker(object a)
        {
            return ((DsDevice)a).Mon;
        }

        /// <summary>
        /// Returns a localized resource string typed as object, like the other untyped results.
        /// </summary>
        internal static object GetUnableToAddFilterMessage()
        {
            return Resources.Strings.Unable_to_add_3rd_party_DirectShow_filter;
        }

        /// <summary>
        /// Connects two pins through the filter graph, which may insert intermediate filters. The
        /// HRESULT is returned unchanged.
        /// </summary>
        internal static int ConnectPins(object a, object b, object c)
        {
            return ((IFilterGraph2)a).Connect((IPin)b, (IPin)c);
        }

        internal static int GetCustomFilterCount(object a)
        {
            return ((List<VFCustomProcessingFilter>)a).Count;
        }

        internal static int GetVUMeterVolume(object a)
        {
            return ((VUMeterProcessor)a).Volume;
        }

        internal static void UpdateVideoRenderer(object a, object b)
        {
            ((DSVideoRendererBase)a).Update((IFilterGraph2)b);
        }

        /// <summary>
        /// Configures the custom redistributable location from a string path.
        /// SetCustomRedistEnabled sets a static flag on the same CustomRedist class, so both calls
        /// affect the whole process rather than one instance.
        /// </summary>
        internal static void ConfigureCustomRedistPath(object a)
        {
            CustomRedist.ConfigureCustomRedist((string)a);
        }

        internal static void SetCustomRedistEnabled(bool a)
        {
            CustomRedist.Enabled = a;
        }

        internal static object GetEffectName(object a)
        {
            return ((Types.VideoEffects.IVFVideoEffect)a).Name;
        }

        /// <summary>
        /// Empties the effect list in place, so every holder of the same list reference sees it
        /// cleared. Logo effects are disposed separately through DisposeImageLogo and
        /// DisposeTextLogo.
        /// </summary>
        internal static void ClearEffects(object a)
        {
            ((List<Types.VideoEffects.IVFVideoEffect>)a).Clear();
        }

        internal static object GetVideoEffectsClearMessage()
        {
            return Resources.Strings.E_Video_Effects_Clear;
        }

        internal static void DisposeImageLogo(object a)
        {
            ((VFVideoEffectImageLogo)a).Dispose();
        }

        internal static void DisposeTextLogo(object a)
        {
            ((VFVideoEffectTextLogo)a).Dispose();
        }

        /// <summary>
        /// Removes an effect by index. An index outside 0 to Count-1 throws
        /// ArgumentOutOfRangeException, so a loop that removes entries should run from the end or
        /// re-read GetEffectCount after each removal.
        /// </summary>
        internal static void RemoveEffectAt(object a, int b)
        {
            ((List<IVFVideoEffect>)a).RemoveAt(b);
        }

        internal static int GetEffectCount(object a)
        {
            return ((List<IVFVideoEffect>)a).Count;
        }

        /// <summary>
        /// Gets the Graphics from a paint event. It is valid only while that Paint handler runs.
        /// </summary>
        internal static object GetPaintGraphics(object a)
        {
            return ((PaintEventArgs)a).Graphics;
        }

        /// <summary>
        /// Reading Control.Handle creates the window handle if it does not exist yet. It should be
        /// read on the control's UI thread.
        /// </summary>
        internal static nint GetControlHandle(object a)
        {
            return ((Control)a).Handle;
        }

        /// <summary>
        /// Releases a device context obtained earlier from the same Graphics with GetHdc. The
        /// Graphics cannot be used for drawing until this is called.
        /// </summary>
        internal static void ReleaseGraphicsHdc(object a, nint b)
        {
            ((Graphics)a).ReleaseHdc(b);
        }

        internal static VFVideoRendererInternal GetVideoRendererInternal(object a)
        {
            return ((VideoRendererSettingsBase)a).VideoRendererInternal;
        }

        /// <summary>
        /// Passes source and destination rectangles to the VMR9 wrapper, with e passed on unchanged
        /// as the third argument.
        /// </summary>
        internal static void SetVMR9VideoPosition(object a, object b, object c, bool e)
        {
            ((DSVideoRendererVMR9)a).VMR9SetVideoPosition((DsRect)b, (DsRect)c, e);
        }

        internal static void NotifyVMR9DisplayModeChanged(object a, bool b)
        {
            ((DSVideoRendererVMR9)a).VMR9DisplayModeChanged(b);
        }

        /// <summary>
        /// SystemEvents is static, so a subscribed handler keeps its target alive until
        /// UnsubscribeDisplaySettingsChanged removes the same delegate instance. Removing a
        /// different instance does nothing and raises no error.
        /// </summary>
        internal static void SubscribeDisplaySettingsChanged(object a)
        {
            SystemEvents.DisplaySettingsChanged += (EventHandler)a;
        }

        /// <summary>
        /// The removal takes effect only when b is the same delegate that was added to Paint.
        /// </summary>
        internal static void UnsubscribePaint(object a, object b)
        {
            ((Control)a).Paint -= (PaintEventHandler)b;
        }

        internal static void UnsubscribeDisplaySettingsChanged(object a)
        {
            SystemEvents.DisplaySettingsChanged -= (EventHandler)a;
        }

        internal static object GetWMVAudioCodecName(object a)
        {
            return ((WMVAudioCodec)a).Name;
        }

        internal static int GetWMVAudioFormatCount(object a)
        {
            return ((List<WMVAudioCodecFormat>)a).Count;
        }

        internal static int GetWMVAudioCodecCount(object a)
        {
            return ((List<WMVAudioCodec>)a).Count;
        }

        /// <summary>
        /// Each SetProfile method writes one field of the custom WMV profile. BuildWMVProfile and
        /// SaveWMVProfileToFile use whatever values have been set by the time they are called.
        /// </summary>
        internal static void SetProfileAudioLanguageId(object a, object b)
        {
            ((DSWMVCustomProfile)a).Audio_rfc1766langid = (string)b;
        }

        internal static void SetProfileVideoCodec(object a, object b)
        {
            ((DSWMVCustomProfile)a).Video_Codec = (string)b;
        }

        internal static void SetProfileVideoHeight(object a, int b)
        {
            ((DSWMVCustomProfile)a).Video_Height = b;
        }

        internal static void SetProfileKeyFrameInterval(object a, byte b)
        {
            ((DSWMVCustomProfile)a).Video_KeyFrameInterval = b;
        }

        internal static void SetProfilePeakBufferSize(object a, byte b)
        {
            ((DSWMVCustomProfile)a).Video_PeakBufferSize = b;
        }

        internal static void SetProfileBufferSize(object a, int b)
        {
            ((DSWMVCustomProfile)a).Video_Buffer_Size = b;
        }

        internal static void SetProfileBufferUseDefault(object a, bool b)
        {
            ((DSWMVCustomProfile)a).Video_Buffer_UseDefault = b;
        }

        internal static void SetProfileSmoothness(object a, byte b)
        {
            ((DSWMVCustomProfile)a).Video_Smoothness = b;
        }

        /// <summary>
        /// Reads the TV system from the WMV output settings, which SetProfileTVSystem can then copy
        /// into the profile.
        /// </summary>
        internal static VFWMVTVSystem GetWMVOutputTVSystem(object a)
        {
            return ((VFWMVOutput)a).Custom_Video_TVSystem;
        }

        internal static void SetProfileTVSystem(object a, VFWMVTVSystem b)
        {
            ((DSWMVCustomProfile)a).Video_TVSystem = b;
        }

        internal static void SetProfileVideoStreamPresent(object a, bool b)
        {
            ((DSWMVCustomProfile)a).Video_Stream_Present = b;
        }

        internal static void SetProfileName(object a, object b)
        {
            ((DSWMVCustomProfile)a).Name = (string)b;
        }

        internal static void SetProfileLanguage(object a, object b)
        {
            ((DSWMVCustomProfile)a).Language = (string)b;
        }

        internal static void BuildWMVProfile(object a)
        {
            ((DSWMVCustomProfile)a).BuildProfile();
        }

        internal static void SaveWMVProfileToFile(object a, object b)
        {
            ((DSWMVCustomProfile)a).SaveProfileToFile((string)b);
        }

        internal static int GetPointerListCount(object a)
        {
            return ((List<nint>)a).Count;
        }

        /// <summary>
        /// Copies the list into array b starting at index zero. b must have at least
        /// GetPointerListCount elements or ArgumentException is thrown, and clearing the list
        /// afterwards leaves the copied values in the array.
        /// </summary>
        internal static void CopyPointerList(object a, object b)
        {
            ((List<nint>)a).CopyTo((nint[])b);
        }

        internal static void ClearPointerList(object a)
        {
            ((List<nint>)a).Clear();
        }

        /// <summary>
        /// Both media control calls return the DirectShow HRESULT as an int. Run may return S_FALSE
        /// while the graph is still changing state, so a non-zero success code does not mean
        /// failure.
        /// </summary>
        internal static int StopMediaControlWhenReady(object a)
        {
            return ((IMediaControl)a).StopWhenReady();
        }

        internal static int RunMediaControl(object a)
        {
            return ((IMediaControl)a).Run();
        }
    }
}
