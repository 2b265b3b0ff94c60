/*
 * Forwards calls from code that holds DirectShow graphs, output objects, PIP source entries,
 * filters and event arguments as plain object values to their concrete types, by casting each
 * argument and then reading, writing or invoking one member. Every method is static and the class
 * part declares no fields, so the methods share no state and need no call order among themselves.
 * For the FFMPEG and VLC pairs, the getters read the VF settings types while the setters write to
 * the DS output objects, so moving a value means reading from one object and writing to the other.
 * In the casting methods, an argument of the wrong type throws InvalidCastException at the cast,
 * and a null argument fails once a member is accessed on it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

using VisioForge.Shared;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Shared.MFP;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.DSP;
using VisioForge.Types;
using VisioForge.Types.FFMPEGEXE;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.Sources;
using VisioForge.Types.VideoEffects;
using VisioForge.MediaFramework.AForge;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
		/// <summary>
		/// Reads from the VFFFMPEGEXEOutput settings object, not from the DS output that the FFMPEG
		/// setters below write to, so the two kinds of object cannot stand in for each other.
		/// </summary>
		internal static object GetFFMPEGCustomAdditionalAudioArgs(object output)
		{
			return ((VFFFMPEGEXEOutput)output).Custom_AdditionalAudioArgs;
		}

		/// <summary>
		/// Any subclass of DSFFMPEGEXEOutputBase passes this cast.
		/// </summary>
		internal static void SetFFMPEGVideoAvailable(object output, bool value)
		{
			((DSFFMPEGEXEOutputBase)output).VideoAvailable = value;
		}

		/// <summary>
		/// The value is cast to string, so null is stored as null and a non-string throws
		/// InvalidCastException.
		/// </summary>
		internal static void SetFFMPEGCustomAdditionalVideoArgs(object output, object value)
		{
			((DSFFMPEGEXEOutputBase)output).CustomAdditionalVideoArgs = (string)value;
		}

		/// <summary>
		/// Paired with GetFFMPEGCustomAllArgs: read the full argument string from the settings
		/// object with the getter, then pass that result here to copy it onto the output.
		/// </summary>
		internal static void SetFFMPEGCustomAllArgs(object output, object value)
		{
			((DSFFMPEGEXEOutputBase)output).CustomAllFFMPEGArgs = (string)value;
		}

		/// <summary>
		/// Returns the string typed as object, so the caller casts it back before use.
		/// </summary>
		internal static object GetFFMPEGCustomAllArgs(object output)
		{
			return ((VFFFMPEGEXEOutput)output).Custom_AllFFMPEGArgs;
		}

		/// <summary>
		/// Uses the same string cast rule as the FFMPEG setters, but the target must be a
		/// DSVLCEXEOutput.
		/// </summary>
		internal static void SetVLCCustomAdditionalVideoArgs(object output, object value)
		{
			((DSVLCEXEOutput)output).CustomAdditionalVideoArgs = (string)value;
		}

		internal static void SetVLCCustomAdditionalAudioArgs(object output, object value)
		{
			((DSVLCEXEOutput)output).CustomAdditionalAudioArgs = (string)value;
		}

		/// <summary>
		/// Reads from VFVLCEXEOutput, the settings side of the VLC pair.
		/// </summary>
		internal static object GetVLCCustomAdditionalCommonArgs(object output)
		{
			return ((VFVLCEXEOutput)output).Custom_AdditionalCommonArgs;
		}

		/// <summary>
		/// Stores the value in the DSVLCEXEOutput member named CustomAllFFMPEGArgs.
		/// </summary>
		internal static void SetVLCCustomAllArgs(object output, object value)
		{
			((DSVLCEXEOutput)output).CustomAllFFMPEGArgs = (string)value;
		}

		/// <summary>
		/// The VLC int setters pass values unchanged; no range check happens here.
		/// </summary>
		internal static void SetVLCVideoMinRate(object output, int value)
		{
			((DSVLCEXEOutput)output).VideoMinRate = value;
		}

		internal static void SetVLCVideoWidth(object output, int value)
		{
			((DSVLCEXEOutput)output).VideoWidth = value;
		}

		internal static void SetVLCVideoInWidth(object output, int value)
		{
			((DSVLCEXEOutput)output).VideoInWidth = value;
		}

		/// <summary>
		/// The rate is a double, so a fractional value such as 29.97 keeps its fraction.
		/// </summary>
		internal static void SetVLCVideoInFrameRate(object output, double value)
		{
			((DSVLCEXEOutput)output).VideoInFrameRate = value;
		}

		internal static void SetVLCVideoH264Profile(object output, H264Profile value)
		{
			((DSVLCEXEOutput)output).VideoH264Profile = value;
		}

		/// <summary>
		/// The H264 getters read the VFVLCEXEOutput settings, while SetVLCVideoH264Profile above
		/// and SetVLCVideoH264ZeroTolerance below write to the DSVLCEXEOutput.
		/// </summary>
		internal static H264Level GetVLCVideoH264Level(object output)
        {
			return ((VFVLCEXEOutput)output).Video_H264_Level;
		}

		internal static bool GetVLCVideoH264QuickTimeCompatibility(object output)
		{
			return ((VFVLCEXEOutput)output).Video_H264_QuickTime_Compatibility;
		}

		internal static bool GetVLCVideoH264ZeroTolerance(object output)
		{
			return ((VFVLCEXEOutput)output).Video_H264_ZeroTolerance;
		}

		/// <summary>
		/// Copying the zero-tolerance flag means passing the result of
		/// GetVLCVideoH264ZeroTolerance, read from the settings object, to this setter on the
		/// output object.
		/// </summary>
		internal static void SetVLCVideoH264ZeroTolerance(object output, bool value)
		{
			((DSVLCEXEOutput)output).VideoH264ZeroTolerance = value;
		}

		internal static int GetVLCAudioBitrate(object output)
		{
			return ((VFVLCEXEOutput)output).Audio_Bitrate;
		}

		internal static void SetVLCAudioSampleRate(object output, int value)
		{
			((DSVLCEXEOutput)output).AudioSampleRate = value;
		}

		/// <summary>
		/// Paired with SetVLCAudioQuality, which writes AudioQuality on the output object.
		/// </summary>
		internal static int GetVLCAudioQuality(object output)
		{
			return ((VFVLCEXEOutput)output).Audio_Quality;
		}

		internal static void SetVLCVideoAspectRatioW(object output, int value)
		{
			((DSVLCEXEOutput)output).VideoAspectRatioW = value;
		}

		internal static void SetVLCVideoQuality(object output, int value)
		{
			((DSVLCEXEOutput)output).VideoQuality = value;
		}

		/// <summary>
		/// Returns the value typed as object, so the caller casts it.
		/// </summary>
		internal static object GetVLCRtBufferSize(object output)
		{
			return ((VFVLCEXEOutput)output).RtBufferSize;
		}

		/// <summary>
		/// Casts graph to IFilterGraph2 and pin to IPin, then returns ConnectVideoIn's int result
		/// unchanged.
		/// </summary>
		internal static int ConnectVLCVideoIn(object output, object graph, object pin)
		{
			return ((DSVLCEXEOutput)output).ConnectVideoIn((IFilterGraph2)graph, (IPin)pin);
		}

		/// <summary>
		/// The logger must implement Serilog.ILogger and the message must be a string or null.
		/// DSHelper.CheckHR decides what happens for a failing code.
		/// </summary>
		internal static void CheckHResult(object logger, int hr, object message)
		{
			DSHelper.CheckHR((Serilog.ILogger)logger, hr, (string)message);
		}

		internal static void SetVLCAudioQuality(object output, int value)
		{
			((DSVLCEXEOutput)output).AudioQuality = value;
		}

		/// <summary>
		/// The settings argument must be a VFFFMPEGEXEOutput, the same type the FFMPEG getters
		/// read, and it is stored on the output in one assignment.
		/// </summary>
		internal static void SetFFMPEGSettings(object output, object settings)
		{
			((DSFFMPEGEXEOutputBase)output).Settings = (VFFFMPEGEXEOutput)settings;
		}

		internal static OutputMuxer GetFFMPEGOutputMuxer(object output)
		{
			return ((VFFFMPEGEXEOutput)output).OutputMuxer;
		}

		/// <summary>
		/// The index selects the layer on the DSPIPSource, and the bool from SetLayerSettings is
		/// returned unchanged.
		/// </summary>
		internal static bool SetPIPLayerSettings(object pip, int index, int transparency, bool enabled, bool flipX, bool flipY)
		{
			return ((DSPIPSource)pip).SetLayerSettings(index, transparency, enabled, flipX, flipY);
		}

		/// <summary>
		/// Entry data is read through accessor methods such as GetDeviceName, except for Width and
		/// Height, which are plain properties.
		/// </summary>
		internal static object GetPIPSourceDeviceName(object entry)
		{
			return ((PIPSources.SourceEntry)entry).GetDeviceName();
		}

		internal static void SetCaptureSourceDevicePath(object source, object value)
		{
			((DSVideoCaptureSource)source).DevicePath = (string)value;
		}

		internal static void SetCaptureSourceVideoCaptureMode(object source, bool value)
		{
			((DSVideoCaptureSource)source).VideoCaptureMode = value;
		}

		internal static void SetCaptureSourceInternalMPEGEncoder(object source, object value)
		{
			((DSVideoCaptureSource)source).InternalMPEGEncoder = (string)value;
		}

		internal static object GetPIPSourceVideoFormat(object entry)
		{
			return ((PIPSources.SourceEntry)entry).GetVideoFormat();
		}

		/// <summary>
		/// Casts format to string and devices to MediaDevices; useBest and frameRate pass
		/// unchanged, and ApplyVideoFormat's bool is returned.
		/// </summary>
		internal static bool ApplyCaptureSourceVideoFormat(object source, object graph, object format, bool useBest, double frameRate, object devices)
		{
			return ((DSVideoCaptureSource)source).ApplyVideoFormat((IFilterGraph2)graph, (string)format, useBest, frameRate, (MediaDevices)devices);
		}

		/// <summary>
		/// The message getters return resource strings typed as object.
		/// </summary>
		internal static object GetUnableToInitPIPDeviceMessage()
		{
			return Resources.Resources.Unable_to_init_PIP_device;
		}

		internal static object GetCaptureSourceName(object source)
		{
			return ((DSVideoCaptureSource)source).Name;
		}

		internal static bool GetPIPSourceUseBestFormat(object entry)
		{
			return ((PIPSources.SourceEntry)entry).GetUseBestFormat();
		}

		internal static int GetCaptureSourceVideoInHeight(object source)
		{
			return ((DSVideoCaptureSource)source).VideoInHeight;
		}

		/// <summary>
		/// Left comes from GetLeft, while width and height below come from properties.
		/// </summary>
		internal static int GetPIPSourceLeft(object entry)
		{
			return ((PIPSources.SourceEntry)entry).GetLeft();
		}

		internal static int GetPIPSourceWidth(object entry)
		{
			return ((PIPSources.SourceEntry)entry).Width;
		}

		internal static int GetPIPSourceHeight(object entry)
		{
			return ((PIPSources.SourceEntry)entry).Height;
		}

		/// <summary>
		/// Writes the Width property directly, whereas left, top and the flags are set through Set
		/// methods further down.
		/// </summary>
		internal static void SetPIPSourceWidth(object entry, int value)
		{
			((PIPSources.SourceEntry)entry).Width = value;
		}

		/// <summary>
		/// Only Bottom and Right have setters here.
		/// </summary>
		internal static void SetScreenSourceBottom(object source, int value)
		{
			((DSScreenSource)source).Bottom = value;
		}

		internal static object GetPIPSourceScreenSettings(object entry)
		{
			return ((PIPSources.SourceEntry)entry).GetScreenSettings();
		}

		internal static void SetScreenSourceAllowDesktopDuplicationEngine(object source, bool value)
		{
			((DSScreenSource)source).AllowDesktopDuplicationEngine = value;
		}

		internal static object GetPIPSourceIPCameraSettings(object entry)
		{
			return ((PIPSources.SourceEntry)entry).GetIPCameraSettings();
		}

		internal static void SetScreenSourceRight(object source, int value)
		{
			((DSScreenSource)source).Right = value;
		}

		internal static void SetScreenSourceDisplayIndex(object source, int value)
		{
			((DSScreenSource)source).DisplayIndex = value;
		}

		/// <summary>
		/// To copy the capture mode, read it from ScreenCaptureSourceSettings with this getter and
		/// pass the result to SetScreenSourceMode.
		/// </summary>
		internal static VFScreenCaptureMode GetScreenSettingsMode(object settings)
		{
			return ((ScreenCaptureSourceSettings)settings).Mode;
		}

		internal static void SetScreenSourceMode(object source, VFScreenCaptureMode value)
		{
			((DSScreenSource)source).Mode = value;
		}

		/// <summary>
		/// The handle passes as a native-sized integer without conversion.
		/// </summary>
		internal static void SetScreenSourceWindowHandle(object source, nint value)
		{
			((DSScreenSource)source).WindowHandle = value;
		}

        internal static object GetUnableToInitPIPScreenSourceMessage()
        {
            return Resources.Resources.Unable_to_init_PIP_screen_source;
        }

		internal static bool GetPIPSourceTransparent(object entry)
		{
			return ((PIPSources.SourceEntry)entry).GetTransparent();
		}

		internal static int GetPIPSourceTop(object entry)
		{
			return ((PIPSources.SourceEntry)entry).GetTop();
		}

		/// <summary>
		/// Places layer index on the PIP output at left and top with the given width and height,
		/// returning SetLayerPosition's bool.
		/// </summary>
		internal static bool SetPIPLayerPosition(object pip, int index, int left, int top, int width, int height)
		{
			return ((DSPIPSource)pip).SetLayerPosition(index, left, top, width, height);
		}

		internal static void SetPIPSourceHeight(object entry, int value)
		{
			((PIPSources.SourceEntry)entry).Height = value;
		}

		internal static object GetPIPSourceName(object entry)
		{
			return ((PIPSources.SourceEntry)entry).GetName();
		}

		/// <summary>
		/// Category and type must be DsGuid values. Source passes through uncast because
		/// RenderStream takes any COM object, while compressor and renderer cast to IBaseFilter and
		/// may be null. The HRESULT is returned, with negative values meaning failure, so it can go
		/// to CheckHResult.
		/// </summary>
		internal static int RenderGraphStream(object builder, object category, object type, object source, object compressor, object renderer)
		{
			return ((ICaptureGraphBuilder2)builder).RenderStream((DsGuid)category, (DsGuid)type, source, (IBaseFilter)compressor, (IBaseFilter)renderer);
		}

        internal static object GetUnableToConnectIPCameraPinMessage()
        {
            return Resources.Resources.Unable_to_connect_IP_camera_output_video_pin_to_Color_Space_filter__Please_contact_support;
        }

		internal static bool GetPIPSourceEnabled(object entry)
		{
			return ((PIPSources.SourceEntry)entry).GetEnabled();
		}

		internal static object GetPIPSourceFileName(object entry)
		{
			return ((PIPSources.SourceEntry)entry).GetFileName();
		}

		internal static object GetPIPSourceTag(object entry)
		{
			return ((PIPSources.SourceEntry)entry).GetTag();
		}

		/// <summary>
		/// Writes the DSSampleGrabber Height property.
		/// </summary>
		internal static void SetSampleGrabberHeight(object grabber, int value)
		{
			((DSSampleGrabber)grabber).Height = value;
		}

		/// <summary>
		/// For example, MaxOf(640, 480) returns 640, and equal inputs return that value.
		/// </summary>
		internal static int MaxOf(int first, int second)
		{
			return Math.Max(first, second);
		}

		/// <summary>
		/// backgroundImage is cast to string, so null passes; the other arguments go to
		/// SetOutputSettings unchanged.
		/// </summary>
		internal static void SetPIPOutputSettings(object pip, int width, int height, Color backgroundColor, object backgroundImage, double frameRate, VFPIPResizeQuality quality)
		{
			((DSPIPSource)pip).SetOutputSettings(width, height, backgroundColor, (string)backgroundImage, frameRate, quality);
		}

		internal static object GetUnableToConnectPIPFilterMessage()
		{
			return Resources.Resources.Unable_to_connect_PIP_filter_to_video_output_pin;
		}

		/// <summary>
		/// List.RemoveAt shifts later entries down: removing index 1 of three moves the former
		/// index 2 to 1. An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
		/// </summary>
		internal static void RemovePIPSourceAt(object list, int index)
		{
			((List<PIPSources.SourceEntry>)list).RemoveAt(index);
		}

		internal static void SetPIPSourceLeft(object entry, int value)
		{
			((PIPSources.SourceEntry)entry).SetLeft(value);
		}

		internal static void SetPIPSourceEnabled(object entry, bool value)
		{
			((PIPSources.SourceEntry)entry).SetEnabled(value);
		}

		internal static void SetPIPSourceTransparent(object entry, bool value)
		{
			((PIPSources.SourceEntry)entry).SetTransparent(value);
		}

        /// <summary>
        /// The ranges setters write Step and Default on VideoCaptureDeviceAdjustRanges, and the two
        /// getters below read Value and Auto from VideoCaptureDeviceAdjustValue.
        /// </summary>
        internal static void SetAdjustRangesStep(object ranges, int value)
        {
            ((VideoCaptureDeviceAdjustRanges)ranges).Step = value;
        }

        internal static void SetAdjustRangesDefault(object ranges, int value)
        {
            ((VideoCaptureDeviceAdjustRanges)ranges).Default = value;
        }

        internal static int GetAdjustValue(object adjustValue)
        {
            return ((VideoCaptureDeviceAdjustValue)adjustValue).Value;
        }

        internal static bool GetAdjustValueAuto(object adjustValue)
        {
            return ((VideoCaptureDeviceAdjustValue)adjustValue).Auto;
        }

		/// <summary>
		/// The settings must be an IPCameraSourceSettings, the type matched by
		/// GetPIPSourceIPCameraSettings above.
		/// </summary>
		internal static void SetPIPSourceIPCameraSettings(object entry, object settings)
		{
			((PIPSources.SourceEntry)entry).SetIPCameraSettings((IPCameraSourceSettings)settings);
		}

		internal static void SetPIPSourceScreenSettings(object entry, object settings)
		{
			((PIPSources.SourceEntry)entry).SetScreenSettings((ScreenCaptureSourceSettings)settings);
		}

		internal static void SetPIPSourceTop(object entry, int value)
		{
			((PIPSources.SourceEntry)entry).SetTop(value);
		}

		/// <summary>
		/// SetIndex is the only index setter; no getter for it appears here.
		/// </summary>
		internal static void SetPIPSourceIndex(object entry, int value)
		{
			((PIPSources.SourceEntry)entry).SetIndex(value);
		}

		internal static void SetPIPSourceDeviceName(object entry, object value)
		{
			((PIPSources.SourceEntry)entry).SetDeviceName((string)value);
		}

		internal static void SetScreenSettingsGrabMouseCursor(object settings, bool value)
		{
			((ScreenCaptureSourceSettings)settings).GrabMouseCursor = value;
		}

		/// <summary>
		/// Tags the event arguments with a stream, which GetSampleEventSourceStream reads back.
		/// </summary>
		internal static void SetSampleEventSourceStream(object args, VFVideoStreamType value)
		{
			((SampleGrabberBufferCBEventArgs)args).SourceStream = value;
		}

		internal static int GetSampleEventWidth(object args)
		{
			return ((SampleGrabberBufferCBEventArgs)args).Width;
		}

		internal static int GetSampleEventHeight(object args)
		{
			return ((SampleGrabberBufferCBEventArgs)args).Height;
		}

		internal static int GetSampleEventBufferLen(object args)
		{
			return ((SampleGrabberBufferCBEventArgs)args).BufferLen;
		}

		/// <summary>
		/// SampleTime is taken as seconds, so 1.5 becomes a TimeSpan of 1.5 seconds;
		/// GetVideoEffectStopTime below reads milliseconds instead.
		/// </summary>
		internal static TimeSpan GetSampleEventSampleTime(object args)
		{
			return TimeSpan.FromSeconds(((SampleGrabberBufferCBEventArgs)args).SampleTime);
		}

		/// <summary>
		/// This raw address carries no length, so copies from it should be bounded by
		/// GetSampleEventBufferLen.
		/// </summary>
		internal static nint GetSampleEventBuffer(object args)
		{
			return ((SampleGrabberBufferCBEventArgs)args).Buffer;
		}

		/// <summary>
		/// Marshal.Copy moves length bytes from the array, starting at startIndex, to destination.
		/// It throws ArgumentOutOfRangeException when startIndex plus length passes the array end,
		/// but it cannot check the destination, so the caller must make sure at least length bytes
		/// are writable there.
		/// </summary>
		internal static void CopyBytesToPointer(object source, int startIndex, nint destination, int length)
		{
			Marshal.Copy((byte[])source, startIndex, destination, length);
		}

		internal static bool GetBitmapEventUpdateData(object args)
		{
			return ((VideoFrameBitmapEventArgs)args).UpdateData;
		}

		/// <summary>
		/// The bitmap is cast to Bitmap, and the destination address, size and pixel format pass
		/// unchanged to ImageHelper.BitmapToIntPtr.
		/// </summary>
		internal static void CopyBitmapToPointer(object bitmap, nint destination, int width, int height, PixelFormat pixelFormat)
		{
			ImageHelper.BitmapToIntPtr((Bitmap)bitmap, destination, width, height, pixelFormat);
		}

		internal static object GetOnVideoFrameBitmapName()
		{
			return Resources.Resources.OnVideoFrameBitmap;
		}

		/// <summary>
		/// Compares the two handles by address value, so two zero handles are equal.
		/// </summary>
		internal static bool PointersEqual(IntPtr first, nint second)
		{
			return first == second;
		}

		internal static VFVideoStreamType GetSampleEventSourceStream(object args)
		{
			return ((SampleGrabberBufferCBEventArgs)args).SourceStream;
		}

		/// <summary>
		/// The cast targets the Image base class, so a Bitmap is also accepted.
		/// </summary>
		internal static PixelFormat GetImagePixelFormat(object image)
		{
			return ((System.Drawing.Image)image).PixelFormat;
		}

		/// <summary>
		/// Passes the buffer address with width and height; the buffer must hold RGB24 pixels of
		/// that size.
		/// </summary>
		internal static void FlipHorizontalRGB24(nint buffer, int width, int height)
		{
			MFP.FlipHorizontalRGB24(buffer, width, height);
		}

		/// <summary>
		/// This is the reverse of CopyBytesToPointer: only the array side is bounds-checked, and
		/// the source must hold length readable bytes.
		/// </summary>
		internal static void CopyPointerToBytes(nint source, object destination, int startIndex, int length)
		{
			Marshal.Copy(source, (byte[])destination, startIndex, length);
		}

		internal static bool GetBufferEventUpdateData(object args)
		{
			return ((VideoFrameBufferEventArgs)args).UpdateData;
		}

		/// <summary>
		/// The stride depends on the pixel format as well as the width, and ImageHelper computes
		/// it.
		/// </summary>
		internal static int GetStrideRGB(int width, PixelFormat pixelFormat)
		{
			return ImageHelper.GetStrideRGB(width, pixelFormat);
		}

		/// <summary>
		/// TimeSpan addition throws OverflowException past TimeSpan's range; for example, 1 second
		/// plus 500 milliseconds gives 1.5 seconds.
		/// </summary>
		internal static TimeSpan AddTimeSpans(TimeSpan first, TimeSpan second)
		{
			return first + second;
		}

		internal static void SetBarcodeReaderEnabled(object reader, bool value)
		{
			((BarcodeReaderVF)reader).Enabled = value;
		}

		internal static int GetPCMConverterChannels(object settings)
		{
			return ((AudioPCMConverterSettings)settings).Channels;
		}

		internal static void SetPCMConverterSampleRate(object converter, int value)
		{
			((DSAudioPCMConverter)converter).SampleRate = value;
		}

		/// <summary>
		/// Init takes the graph cast to IFilterGraph2, while InitAudioEnhancerInterface below takes
		/// no graph. Each returns its bool unchanged.
		/// </summary>
		internal static bool InitAudioEnhancer(object enhancer, object graph)
		{
			return ((DSAudioEnhancer)enhancer).Init((IFilterGraph2)graph);
		}

		internal static bool InitAudioEnhancerInterface(object enhancer)
		{
			return ((DSAudioEnhancer)enhancer).InitIntf();
		}

		internal static void SetAudioEnhancerTimeshift(object enhancer, int value)
		{
			((DSAudioEnhancer)enhancer).Timeshift = value;
		}

		internal static void SetChannelMapperOutputChannelsCount(object settings, int value)
		{
			((AudioChannelMapperSettings)settings).OutputChannelsCount = value;
		}

		internal static bool InitResize(object resize, object graph)
		{
			return ((DSResize)resize).Init((IFilterGraph2)graph);
		}

		/// <summary>
		/// Crop values come from VideoCropSettings and go onto DSResize through setters such as
		/// SetResizeCropBottom.
		/// </summary>
		internal static int GetCropBottom(object settings)
		{
			return ((VideoCropSettings)settings).Bottom;
		}

		internal static void SetResizeCropBottom(object resize, int value)
		{
			((DSResize)resize).CropBottom = value;
		}

		internal static int GetResizeWidth(object settings)
		{
			return ((VideoResizeSettings)settings).Width;
		}

		internal static int GetResizeHeight(object settings)
		{
			return ((VideoResizeSettings)settings).Height;
		}

		internal static VFResizeMode GetResizeMode(object settings)
		{
			return ((VideoResizeSettings)settings).Mode;
		}

		internal static void SetResizeSrcHeight(object resize, int value)
		{
			((DSResize)resize).SrcHeight = value;
		}

		internal static int GetCropRight(object settings)
		{
			return ((VideoCropSettings)settings).Right;
		}

		internal static void SetResizeFilterMode(object resize, VFResizeFilterMode value)
		{
			((DSResize)resize).FilterMode = value;
		}

		/// <summary>
		/// The global:: prefix makes the rotate-mode type name resolve from the root namespace, not
		/// from a nearer type with the same name.
		/// </summary>
		internal static void SetResizeRotateMode(object resize, global::VisioForge.Types.VFRotateMode value)
		{
			((DSResize)resize).RotateMode = value;
		}

		/// <summary>
		/// Any subclass of DSSimpleBaseFilter passes this cast.
		/// </summary>
		internal static void ClearFilterDLLCache(object filter)
		{
			((DSSimpleBaseFilter)filter).ClearDLLCache();
		}

		/// <summary>
		/// The media type is given by name and cast to string.
		/// </summary>
		internal static void SetSampleGrabberMediaTypeName(object grabber, object mediaType)
		{
			((DSSampleGrabber)grabber).SetMediaType((string)mediaType);
		}

		internal static void SetSampleGrabberMethodToCall(object grabber, int value)
		{
			((DSSampleGrabber)grabber).MethodToCall = value;
		}

		internal static void ApplySampleGrabberParameters(object grabber)
		{
			((DSSampleGrabber)grabber).ApplyParameters();
		}

		internal static void FillSampleGrabberMediaType(object grabber)
		{
			((DSSampleGrabber)grabber).FillMediaType();
		}

		/// <summary>
		/// Returns DSSampleGrabber.Init's bool for the graph cast to IFilterGraph2.
		/// </summary>
		internal static bool InitSampleGrabber(object grabber, object graph)
		{
			return ((DSSampleGrabber)grabber).Init((IFilterGraph2)graph);
		}

		internal static void SetSampleGrabberGrabberMediaType(object grabber, VFSampleGrabberMediaType value)
		{
			((DSSampleGrabber)grabber).GrabberMediaType = value;
		}

		internal static void SetSampleGrabberOneShot(object grabber, bool value)
		{
			((DSSampleGrabber)grabber).OneShot = value;
		}

		internal static void SetSampleGrabberMediaTypeFilled(object grabber, bool value)
		{
			((DSSampleGrabber)grabber).MediaTypeFilled = value;
		}

		internal static bool InitVideoEffectsPro(object effects, object graph)
		{
			return ((DSVideoEffectsPro)effects).Init((IFilterGraph2)graph);
		}

		/// <summary>
		/// Returns the dsVideoIn field typed as object.
		/// </summary>
		internal static object GetCaptureSourceVideoIn(object source)
		{
			return ((DSVideoCaptureSource)source).dsVideoIn;
		}

		/// <summary>
		/// Narrows BitsPerSample to short, which leaves common depths such as 16 or 24 unchanged.
		/// </summary>
		internal static short GetSampleGrabberBitsPerSample(object grabber)
		{
			return (short)((DSSampleGrabber)grabber).BitsPerSample;
		}

		internal static void SetVUMeterBitsPerSample(object meter, int value)
		{
			((DSVUMeter)meter).BitsPerSample = value;
		}

		internal static void StartVUMeter(object meter)
		{
			((DSVUMeter)meter).Start();
		}

		/// <summary>
		/// The VU meter setters write to two types: bits per sample on DSVUMeter and sample rate on
		/// VUMeterProcessor.
		/// </summary>
		internal static void SetVUMeterProcessorSampleRate(object processor, int value)
		{
			((VUMeterProcessor)processor).SampleRate = value;
		}

		internal static void SetVideoEffectsProStreamType(object effects, VFVideoStreamType value)
		{
			((DSVideoEffectsPro)effects).SampleGrabberStreamType = value;
		}

		internal static object GetCustomFilterName(object filter)
		{
			return ((VFCustomProcessingFilter)filter).Name;
		}

		/// <summary>
		/// DsFindPin.ByDirection counts only pins of the given direction from zero and returns null
		/// when there is no such pin; for example, index 0 with PinDirection.Input gives the first
		/// input pin.
		/// </summary>
		internal static object FindPinByDirection(object filter, PinDirection direction, int index)
		{
			return DsFindPin.ByDirection((IBaseFilter)filter, direction, index);
		}

        internal static object GetUnableToGetThirdPartyFilterInputPinMessage()
        {
            return Resources.Resources.Unable_to_get_3rd_party_DirectShow_filter_input_pin;
        }

		/// <summary>
		/// The list must be a List of VFCustomProcessingFilter, as a different element type fails
		/// the cast.
		/// </summary>
		internal static int GetCustomFilterCount(object list)
		{
			return ((List<VFCustomProcessingFilter>)list).Count;
		}

		internal static bool GetAudioProcessorInitiated(object processor)
		{
			return ((AudioProcessor)processor).Initiated;
		}

		internal static AudioFormat GetSampleEventAudioFormat(object args)
        {
			return ((SampleGrabberBufferCBEventArgs)args).AudioFormat;
		}

		/// <summary>
		/// Sample rate can be read from the event arguments here or from the grabber in
		/// GetSampleGrabberSampleRate.
		/// </summary>
		internal static int GetSampleEventSampleRate(object args)
		{
			return ((SampleGrabberBufferCBEventArgs)args).SampleRate;
		}

		internal static int GetSampleGrabberSampleRate(object grabber)
		{
			return ((DSSampleGrabber)grabber).SampleRate;
		}

		/// <summary>
		/// The args must be AudioFrameBufferEventArgs, not the SampleGrabberBufferCBEventArgs read
		/// above.
		/// </summary>
		internal static void ProcessVUMeterFrame(object processor, object args)
		{
			((VUMeterProcessor)processor).ProcessFrame((AudioFrameBufferEventArgs)args);
		}

		/// <summary>
		/// The detector receives a raw frame address with its width, height and pixel format.
		/// </summary>
		internal static void ProcessMotionDetectorFrame(object detector, nint buffer, int width, int height, PixelFormat pixelFormat)
		{
			((AFMotionDetector)detector).ProcessFrame(buffer, width, height, pixelFormat);
		}

		/// <summary>
		/// DateTime.Now is local time, so differences between readings can jump when the system
		/// clock or daylight saving time changes.
		/// </summary>
		internal static DateTime GetNow()
		{
			return DateTime.Now;
		}

		/// <summary>
		/// FileInfo.Length throws FileNotFoundException if the file is missing, and a FileInfo
		/// keeps the state from its first read until Refresh is called.
		/// </summary>
		internal static long GetFileLength(object fileInfo)
		{
			return ((FileInfo)fileInfo).Length;
		}

		/// <summary>
		/// Control.BeginInvoke queues the delegate on the control's UI thread and returns its
		/// IAsyncResult at once, typed as object. It throws InvalidOperationException when the
		/// control has no window handle.
		/// </summary>
		internal static object BeginInvokeOnControl(object control, object method, object args)
		{
			return ((System.Windows.Forms.Control)control).BeginInvoke((Delegate)method, (object[])args);
		}

		internal static RAWImageColorSpace PixelFormatToColorSpace(PixelFormat pixelFormat)
		{
			return RAWImageColorSpaceHelper.ToColorSpace(pixelFormat);
		}

		/// <summary>
		/// Reads Enabled through the IVFVideoEffect interface; GetVFVideoEffectEnabled below needs
		/// the concrete VFVideoEffect.
		/// </summary>
		internal static bool GetVideoEffectEnabled(object effect)
		{
			return ((IVFVideoEffect)effect).Enabled;
		}

		internal static int GetVideoEffectCount(object list)
		{
			return ((List<IVFVideoEffect>)list).Count;
		}

		internal static VFVideoEffectType GetVideoEffectType(object effect)
		{
			return ((IVFVideoEffect)effect).GetEffectType();
		}

		/// <summary>
		/// The destination buffer and its size come first, then the source buffer and its size, and
		/// left, top and flip pass unchanged.
		/// </summary>
		internal static void DrawRGB32OnRGB24(nint destination, int destinationWidth, int destinationHeight, nint source, int sourceWidth, int sourceHeight, int left, int top, bool flip)
		{
			MFP.Draw_RGB32OnRGB24(destination, destinationWidth, destinationHeight, source, sourceWidth, sourceHeight, left, top, flip);
		}

		internal static VFVideoStreamType GetVideoEffectStream(object effect)
		{
			return ((IVFVideoEffect)effect).Stream;
		}

		/// <summary>
		/// Reads Enabled through the smp member of VFVideoEffect, not through the interface.
		/// </summary>
		internal static bool GetVFVideoEffectEnabled(object effect)
		{
			return ((VFVideoEffect)effect).smp.Enabled;
		}

		internal static int GetStrideRGB32(int width)
		{
			return ImageHelper.GetStrideRGB32(width);
		}

		/// <summary>
		/// The block comes back uninitialised; the caller owns it and must release it with
		/// Marshal.FreeCoTaskMem. A failed allocation throws OutOfMemoryException.
		/// </summary>
		internal static nint AllocCoTaskMemory(int size)
		{
			return Marshal.AllocCoTaskMem(size);
		}

		/// <summary>
		/// StopTime is taken as milliseconds, so 2500 becomes 2.5 seconds.
		/// </summary>
		internal static TimeSpan GetVideoEffectStopTime(object effect)
		{
			return TimeSpan.FromMilliseconds(((IVFVideoEffect)effect).StopTime);
		}
	}
}
