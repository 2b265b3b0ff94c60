/*
 * Static helpers that take loosely typed arguments, cast them to concrete framework, DirectShow,
 * Media Foundation, GDI+ and WinForms types, and forward a single call or property access. They
 * keep no state and need no call order. Any value can go into any of them, so a caller that passes
 * the wrong type gets an InvalidCastException from the helper. Handles such as frame buffers,
 * images, graphics objects and encoder parameters stay owned by the caller, who must dispose them
 * through the matching Dispose helpers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using DirectShowLib;
using DirectShowLib.Dvd;
using MediaFoundation.Misc;
using NLog;
using NLog.Config;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Helpers;
using VisioForge.Tools.MediaInfo;
using VisioForge.Types;

namespace VisioForge.MediaPlayer
{
    /// <summary>
    /// VisioForge media player. It is a slave class and cannot be used in the designer. Please use MediaPlayerCore class instead.  
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Compares the raw pointer values, so a handle can be tested against IntPtr.Zero or
        /// against another handle.
        /// </summary>
        internal static bool IntPtrNotEqual(IntPtr first, IntPtr second)
        {
            return first != second;
        }

        /// <summary>
        /// Reads the buffer length from frame event data, which must be a
        /// VideoFrameBufferEventArgs2; GetFrameBuffer, GetFrameHeight, GetFramePixelFormat and
        /// GetFrameStartTime read the other fields of the same object.
        /// </summary>
        internal static int GetFrameBufferLength(object args)
        {
            return ((VideoFrameBufferEventArgs2)args).BufferLen;
        }

        /// <summary>
        /// Forwards to DSHelper.CopyMemory with the destination first, so the order is the reverse
        /// of a source-then-destination copy; length should not exceed the buffer length read from
        /// the frame arguments.
        /// </summary>
        internal static void CopyFrameMemory(IntPtr destination, IntPtr source, int length)
        {
            DSHelper.CopyMemory(destination, source, length);
        }

        internal static int GetFrameHeight(object args)
        {
            return ((VideoFrameBufferEventArgs2)args).Height;
        }

        internal static System.Drawing.Imaging.PixelFormat GetFramePixelFormat(object args)
        {
            return ((VideoFrameBufferEventArgs2)args).PixelFormat;
        }

        internal static IntPtr GetTvMatrix()
        {
            return SharedResources.TVMatrix();
        }

        internal static IntPtr GetFrameBuffer(object args)
        {
            return ((VideoFrameBufferEventArgs2)args).Buffer;
        }

        /// <summary>
        /// StartTime is read as a long exactly as stored in the event data, with no unit
        /// conversion.
        /// </summary>
        internal static long GetFrameStartTime(object args)
        {
            return ((VideoFrameBufferEventArgs2)args).StartTime;
        }

        internal static System.Drawing.Imaging.PixelFormat GetImagePixelFormat(object image)
        {
            return ((Image)image).PixelFormat;
        }

        internal static object GetOnVideoFrameBitmap()
        {
            return Resources.Resources.OnVideoFrameBitmap;
        }

        internal static object GetExceptionMessage(object exception)
        {
            return ((Exception)exception).Message;
        }

        /// <summary>
        /// The motion-detection arguments carry a pointer and a length, like the video frame
        /// arguments.
        /// </summary>
        internal static IntPtr GetMotionBuffer(object args)
        {
            return ((MotionDetectionInternalEventArgs)args).Buffer;
        }

        internal static int GetMotionBufferLength(object args)
        {
            return ((MotionDetectionInternalEventArgs)args).BufferLen;
        }

        /// <summary>
        /// A null or empty oldValue makes string.Replace throw, and a null newValue removes each
        /// match; for example, replacing "a" with "b" in "banana" gives "bbnbnb".
        /// </summary>
        internal static object ReplaceString(object text, object oldValue, object newValue)
        {
            return ((string)text).Replace((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// The returned XmlReader reads from the given TextReader, which stays owned by the caller
        /// and must stay open while the reader is used.
        /// </summary>
        internal static object CreateXmlReader(object reader)
        {
            return XmlReader.Create((TextReader)reader);
        }

        /// <summary>
        /// Setting LogManager.Configuration replaces the NLog configuration for the whole process,
        /// not only for this player.
        /// </summary>
        internal static void SetLoggingConfiguration(object configuration)
        {
            LogManager.Configuration = (LoggingConfiguration)configuration;
        }

        /// <summary>
        /// The DsDevice array is returned boxed; each element is a device registered under the
        /// given category GUID.
        /// </summary>
        internal static object GetDevicesOfCategory(Guid category)
        {
            return DsDevice.GetDevicesOfCat(category);
        }

        internal static void ClearOsdLayerList(object list)
        {
            ((List<VFOSDLayer>)list).Clear();
        }

        /// <summary>
        /// The HRESULT from IMediaControl.Stop is returned unchanged, so a negative value means
        /// failure and the caller must check it.
        /// </summary>
        internal static int StopMediaControl(object mediaControl)
        {
            return ((IMediaControl)mediaControl).Stop();
        }

        internal static void ClearStringList(object list)
        {
            ((List<string>)list).Clear();
        }

        /// <summary>
        /// The DirectShow balance ranges from -10000, full left, to 10000, full right, with 0 as
        /// centre.
        /// </summary>
        internal static int SetAudioBalance(object basicAudio, int balance)
        {
            return ((IBasicAudio)basicAudio).put_Balance(balance);
        }

        /// <summary>
        /// Frees the unmanaged data the media type refers to; call it once for each media type that
        /// was filled, because freeing the same one twice is not allowed.
        /// </summary>
        internal static void FreeMediaType(object mediaType)
        {
            DsUtils.FreeAMMediaType((AMMediaType)mediaType);
        }

        /// <summary>
        /// The value goes straight to IBasicAudio.put_Volume; the HRESULT comes back unchanged.
        /// </summary>
        internal static int SetAudioVolume(object basicAudio, int volume)
        {
            return ((IBasicAudio)basicAudio).put_Volume(volume);
        }

        internal static int ToDirectShowVolume(int volume)
        {
            return ConvVolume(volume);
        }

        internal static object GetUnableToCloseInputMessage()
        {
            return Resources.Resources.Unable_to_close_input_file_or_DVD;
        }

        internal static int ConvertDvdTimeToSeconds(object timeCode)
        {
            return Helpful_DVDTimeToSeconds((DvdHMSFTimeCode)timeCode);
        }

        /// <summary>
        /// IMediaControl.Pause returns 1 (S_FALSE) when the graph has not yet finished the change
        /// of state, so only negative values are failures.
        /// </summary>
        internal static int PauseMediaControl(object mediaControl)
        {
            return ((IMediaControl)mediaControl).Pause();
        }

        internal static bool HasFilterPropertyPage(object filterName, Guid category, VFPropertyPage page)
        {
            return DSHelper.HaveFilterPropertyPage((string)filterName, category, page);
        }

        /// <summary>
        /// The merit manager, filter name and filter id must be a VFMeritManager and two strings;
        /// the merit comes back as an unsigned value.
        /// </summary>
        internal static uint GetFilterMerit2(object meritManager, object filterName, object filterId)
        {
            return ((VFMeritManager)meritManager).GetFilterMerit((string)filterName, (string)filterId);
        }

        /// <summary>
        /// Returns the success flag from VFMeritManager.SetFilterMerit and passes the merit through
        /// unchanged.
        /// </summary>
        internal static bool SetFilterMerit2(object meritManager, object filterName, object filterId, uint merit)
        {
            return ((VFMeritManager)meritManager).SetFilterMerit((string)filterName, (string)filterId, merit);
        }

        /// <summary>
        /// The parent handle is used as the owner window for the property page.
        /// </summary>
        internal static void ShowFilterPropertyPage(IntPtr parentHandle, object filterName, Guid category, VFPropertyPage page)
        {
            DSHelper.ShowFilterPropertyPage(parentHandle, (string)filterName, category, page);
        }

        internal static object GetUnableToGetPositionMessage()
        {
            return Resources.Resources.Unable_to_get_current_position;
        }

        /// <summary>
        /// Uses the object overload of string.Concat, so a null argument adds nothing and any other
        /// value adds its ToString text; for example, "a", null and 5 give "a5".
        /// </summary>
        internal static object ConcatStrings(object first, object second, object third)
        {
            return string.Concat(first, second, third);
        }

        internal static object GetFrameFromFile(object filename, int position)
        {
            return DSHelper.GetFrameFromFileMD((string)filename, position);
        }

        /// <summary>
        /// The string != operator compares by value and in ordinal order, so two null values do not
        /// differ, and a null value and an empty string do.
        /// </summary>
        internal static bool StringsDiffer(object first, object second)
        {
            return (string)first != (string)second;
        }

        internal static void SetMediaInfoFilename(object mediaInfo, object filename)
        {
            ((MediaInfoNV)mediaInfo).Filename = (string)filename;
        }

        internal static void SetScreenWidth(object screen, int width)
        {
            ((DSScreenRenderer)screen).Width = width;
        }

        internal static void ClearScreenList(object list)
        {
            ((List<DSScreenRenderer>)list).Clear();
        }

        /// <summary>
        /// true selects Stretch and false selects Letterbox; the bool cannot express any other
        /// stretch mode.
        /// </summary>
        internal static void SetScreenStretch(object screen, bool stretch)
        {
            ((DSScreenRenderer)screen).Stretch = stretch ? VFVideoRendererStretchMode.Stretch : VFVideoRendererStretchMode.Letterbox;
        }

        internal static void SetScreenFlipVertical(object screen, bool flip)
        {
            ((DSScreenRenderer)screen).FlipVertical = flip;
        }

        internal static int GetStringLength(object text)
        {
            return ((string)text).Length;
        }

        internal static object GetInvariantCulture()
        {
            return CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// The culture is cast to CultureInfo; GetInvariantCulture supplies one, so the case
        /// mapping does not depend on the machine locale.
        /// </summary>
        internal static object ToUpperWithCulture(object text, object culture)
        {
            return ((string)text).ToUpper((CultureInfo)culture);
        }

        /// <summary>
        /// Passes seed and the three bytes unchanged to GetSDByte and returns its result.
        /// </summary>
        internal static byte GetSeededByte(long seed, byte first, byte second, byte third)
        {
            return GetSDByte(seed, first, second, third);
        }

        /// <summary>
        /// Substring throws ArgumentOutOfRangeException if startIndex plus length goes past the
        /// end; for example, "abcdef" with 2 and 3 gives "cde".
        /// </summary>
        internal static object GetSubstring(object text, int startIndex, int length)
        {
            return ((string)text).Substring(startIndex, length);
        }

        /// <summary>
        /// Convert.ToInt32 accepts only bases 2, 8, 10 and 16; for example, "1F" in base 16 gives
        /// 31 and "101" in base 2 gives 5.
        /// </summary>
        internal static int ParseIntWithBase(object text, int fromBase)
        {
            return Convert.ToInt32((string)text, fromBase);
        }

        /// <summary>
        /// File.Exists returns false, and does not throw, for a null or invalid path or when access
        /// is denied.
        /// </summary>
        internal static bool FileExists(object path)
        {
            return File.Exists((string)path);
        }

        internal static object GetUnableToFindInputMessage()
        {
            return Resources.Resources.Unable_to_find_input_file;
        }

        internal static bool DirectoryExists(object path)
        {
            return Directory.Exists((string)path);
        }

        internal static void SetControlWidth(object control, int width)
        {
            ((Control)control).Width = width;
        }

        internal static object GetUnablePlayMessage()
        {
            return Resources.Resources.Unable_to_play_file_or_DVD;
        }

        internal static object GetSeekFormatFrameMessage()
        {
            return Resources.Resources.Unable_to_set_seeking_time_format__Frame__Some_decoders_do_not_support_it__Please_get_time_in_milliseconds;
        }

        internal static object GetUnableResumeMessage()
        {
            return Resources.Resources.Unable_to_resume_playback;
        }

        internal static object GetUnableSetDvdPositionMessage()
        {
            return Resources.Resources.Unable_to_set_DVD_position;
        }

        internal static object GetUnableSetCurrentPositionMessage()
        {
            return Resources.Resources.Unable_to_set_current_position;
        }

        internal static object GetSeekFormatMediaTimeMessage()
        {
            return Resources.Resources.Unable_to_set_seeking_time_format__MediaTime;
        }

        /// <summary>
        /// SetNumberOfStreams puts VMR-9 into mixing mode and has to be called before any input pin
        /// is connected; the HRESULT is returned unchanged.
        /// </summary>
        internal static int SetVmrStreamCount(object filterConfig, int count)
        {
            return ((IVMRFilterConfig9)filterConfig).SetNumberOfStreams(count);
        }

        /// <summary>
        /// Used with GetMarshalSize to get the unmanaged size of a type from its handle.
        /// </summary>
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Marshal.SizeOf throws ArgumentException for a type that has no unmanaged layout.
        /// </summary>
        internal static int GetMarshalSize(Type type)
        {
            return Marshal.SizeOf(type);
        }

        internal static int GetImageWidth(object image)
        {
            return ((Image)image).Width;
        }

        internal static int GetImageHeight(object image)
        {
            return ((Image)image).Height;
        }

        /// <summary>
        /// Clipboard.SetImage works only on a single-threaded apartment thread and throws
        /// ThreadStateException on any other.
        /// </summary>
        internal static void SetClipboardImage(object image)
        {
            Clipboard.SetImage((Image)image);
        }

        internal static void DisposeImage(object image)
        {
            ((Image)image).Dispose();
        }

        internal static object GetBmpImageFormat()
        {
            return ImageFormat.Bmp;
        }

        internal static object GetJpegImageFormat()
        {
            return ImageFormat.Jpeg;
        }

        internal static object GetPngImageFormat()
        {
            return ImageFormat.Png;
        }

        internal static object GetTiffImageFormat()
        {
            return ImageFormat.Tiff;
        }

        /// <summary>
        /// Graphics.FromImage throws for images with an indexed pixel format; the Graphics object
        /// that comes back must be released with DisposeGraphics or DisposeObject.
        /// </summary>
        internal static object CreateGraphicsFromImage(object image)
        {
            return Graphics.FromImage((Image)image);
        }

        /// <summary>
        /// The image is scaled to fit the given width and height at x, y, whatever its own size is.
        /// </summary>
        internal static void DrawImageAt(object graphics, object image, int x, int y, int width, int height)
        {
            ((Graphics)graphics).DrawImage((Image)image, x, y, width, height);
        }

        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        internal static void SaveImageWithFormat(object image, object filename, object format)
        {
            ((Image)image).Save((string)filename, (ImageFormat)format);
        }

        /// <summary>
        /// The encoder parameters stay owned by the caller and are released separately with
        /// DisposeEncoderParameters.
        /// </summary>
        internal static void SaveImageWithEncoder(object image, object filename, object encoder, object encoderParameters)
        {
            ((Image)image).Save((string)filename, (ImageCodecInfo)encoder, (System.Drawing.Imaging.EncoderParameters)encoderParameters);
        }

        internal static void DisposeEncoderParameters(object encoderParameters)
        {
            ((System.Drawing.Imaging.EncoderParameters)encoderParameters).Dispose();
        }

        /// <summary>
        /// Direct3DCreate9 returns null when the SDK version does not match the installed runtime,
        /// so the result has to be checked before use.
        /// </summary>
        internal static object CreateDirect3D9(ushort sdkVersion)
        {
            return DirectShowLib.DirectX.Direct3D.Direct3DCreate9(sdkVersion);
        }

        internal static int GetControlWidth(object control)
        {
            return ((Control)control).Width;
        }

        internal static object GetOsdLayerBitmap(object layer)
        {
            return ((VFOSDLayer)layer).Bitmap;
        }

        internal static int GetOsdLayerLeft(object layer)
        {
            return ((VFOSDLayer)layer).Left;
        }

        internal static int GetOsdLayerHeight(object layer)
        {
            return ((VFOSDLayer)layer).Height;
        }

        internal static object GetOsdLayerSurface(object layer)
        {
            return ((VFOSDLayer)layer).Surface;
        }

        internal static Color GetGreenYellowColor()
        {
            return Color.GreenYellow;
        }

        /// <summary>
        /// Relies on the explicit conversion from Rectangle defined by DsRect; the result is
        /// returned boxed.
        /// </summary>
        internal static object ToDsRect2(Rectangle rectangle)
        {
            return (DsRect)rectangle;
        }

        internal static object GetOsdAlphaVmr9Message()
        {
            return Resources.Resources.Unable_to_set_OSD_alpha_bitmap__VMR_9;
        }

        /// <summary>
        /// Same conversion as ToDsRect2, but to the Media Foundation rectangle type.
        /// </summary>
        internal static object ToMfRect(Rectangle rectangle)
        {
            return (MediaFoundation.MFRect)rectangle;
        }

        internal static object GetOsdAlphaEvrMessage()
        {
            return Resources.Resources.Unable_to_set_OSD_alpha_bitmap__EVR;
        }

        internal static void DisposeGraphics(object graphics)
        {
            ((Graphics)graphics).Dispose();
        }

        internal static Color GetWhiteColor()
        {
            return Color.White;
        }

        internal static object GetOsdNullMessage()
        {
            return Resources.Resources.OSD__IVMRMixerBitmap9_is_null;
        }

        internal static void SetOsdLayerTop(object layer, int top)
        {
            ((VFOSDLayer)layer).Top = top;
        }

        internal static void SetOsdLayerWidth(object layer, int width)
        {
            ((VFOSDLayer)layer).Width = width;
        }

        internal static void SetOsdLayerHeight(object layer, int height)
        {
            ((VFOSDLayer)layer).Height = height;
        }

        internal static void RemoveOsdLayerAt(object list, int index)
        {
            ((List<VFOSDLayer>)list).RemoveAt(index);
        }

        /// <summary>
        /// The part of the image given by srcX, srcY, srcWidth and srcHeight, in the given unit, is
        /// scaled into destination and drawn with the given ImageAttributes.
        /// </summary>
        internal static void DrawImageWithAttributes(object graphics, object image, Rectangle destination, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit unit, object attributes)
        {
            ((Graphics)graphics).DrawImage((Image)image, destination, srcX, srcY, srcWidth, srcHeight, unit, (ImageAttributes)attributes);
        }

        internal static void DisposeImageAttributes(object attributes)
        {
            ((ImageAttributes)attributes).Dispose();
        }

        internal static object GetOsdLayerGraphics(object layer)
        {
            return ((VFOSDLayer)layer).Graphics;
        }

        internal static void DisposeBrush(object brush)
        {
            ((Brush)brush).Dispose();
        }

        /// <summary>
        /// The transparency is stored on the layer as a byte, so it ranges from 0 to 255.
        /// </summary>
        internal static void SetOsdLayerTransparency(object layer, byte transparency)
        {
            ((VFOSDLayer)layer).Transparency = transparency;
        }

        internal static void SetChromaColorMode(object effects, VFChromaColor mode)
        {
            ((DSVideoEffectsPro)effects).ChromaColorMode = mode;
        }

        internal static bool IsIntfAvailable(object effects)
        {
            return ((DSVideoEffectsPro)effects).IntfAvailable;
        }

        /// <summary>
        /// Removes one effect from the IVFEffects45 interface by its integer id.
        /// </summary>
        internal static void SubtractEffect(object effects, int effect)
        {
            ((VisioForge.MediaFramework.Classes.IVFEffects45)effects).remove_effect(effect);
        }

        internal static void ClearEffects(object effects)
        {
            ((VisioForge.MediaFramework.Classes.IVFEffects45)effects).clear_effects();
        }

        internal static void ClearVideoEffectList(object list)
        {
            ((List<VisioForge.MediaFramework.Classes.VFVideoEffect>)list).Clear();
        }

        /// <summary>
        /// Assigns the whole settings structure to effect_settings in a single step.
        /// </summary>
        internal static void SetEffectSettings(object effects, VisioForge.MediaFramework.Classes.VFVideoEffectSimple settings)
        {
            ((VisioForge.MediaFramework.Classes.IVFEffects45)effects).effect_settings = settings;
        }

        internal static int GetVideoEffectCount(object list)
        {
            return ((List<VisioForge.MediaFramework.Classes.VFVideoEffect>)list).Count;
        }

        internal static object GetDeinterlaceCavtMessage()
        {
            return Resources.Resources.E_Video_Effects_Deinterlace_CAVT;
        }
    }
}
