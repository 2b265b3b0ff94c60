using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DirectShowLib;
using Microsoft.Win32;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Video edit slave
    /// </summary>
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Stride of an RGB24 image line
        /// </summary>
        internal static int GetImageStrideRGB24(int width)
        {
            return ImageHelper.GetStrideRGB24(width);
        }

        /// <summary>
        /// Copy bitmap to unmanaged buffer
        /// </summary>
        internal static void CopyBitmapToIntPtr(Bitmap bitmap, IntPtr buffer)
        {
            ImageHelper.BitmapToIntPtr(bitmap, buffer, bitmap.Width, bitmap.Height, bitmap.PixelFormat);
        }

        /// <summary>
        /// Stride of an RGB32 image line
        /// </summary>
        internal static int GetImageStrideRGB32(int width)
        {
            return ImageHelper.GetStrideRGB32(width);
        }

        /// <summary>
        /// White color
        /// </summary>
        internal static Color GetWhiteColor()
        {
            return Color.White;
        }

        /// <summary>
        /// Device context of graphics
        /// </summary>
        internal static IntPtr GetGraphicsHdc(Graphics graphics)
        {
            // Every HDC taken here must be handed back with Graphics.ReleaseHdc. Until then, GDI+
            // drawing calls on the same Graphics object fail, so release it right after the native
            // repaint.
            return graphics.GetHdc();
        }

        /// <summary>
        /// Video renderer of screen
        /// </summary>
        internal static object GetScreenVideoRenderer(DSScreen screen)
        {
            return screen.dsVideoRenderer;
        }

        /// <summary>
        /// Repaint video
        /// </summary>
        internal static int RepaintWindowlessVideo(IVMRWindowlessControl9 control, IntPtr hwnd, IntPtr hdc)
        {
            // A windowless VMR-9 renderer has no window of its own, so the host must call this
            // from its Paint handler or the video area is not redrawn. The HRESULT is returned,
            // not thrown, so callers must check it for failure.
            return control.RepaintVideo(hwnd, hdc);
        }

        /// <summary>
        /// Notify renderer about display mode change
        /// </summary>
        internal static int NotifyDisplayModeChanged(IVMRWindowlessControl9 control)
        {
            // In windowless mode the renderer relies on the host to report display mode changes.
            // The result is an HRESULT that callers must check.
            return control.DisplayModeChanged();
        }

        /// <summary>
        /// Unsubscribe Paint event
        /// </summary>
        internal static void RemovePaintHandler(Control control, PaintEventHandler handler)
        {
            // Removing a handler that is not subscribed does nothing, so this may run more than
            // once during teardown.
            control.Paint -= handler;
        }

        /// <summary>
        /// Unsubscribe Resize event
        /// </summary>
        internal static void RemoveResizeHandler(Control control, EventHandler handler)
        {
            // As with Paint, removing a handler that is not subscribed does nothing.
            control.Resize -= handler;
        }

        /// <summary>
        /// Unsubscribe display settings changed event
        /// </summary>
        internal static void RemoveDisplaySettingsChangedHandler(EventHandler handler)
        {
            // SystemEvents.DisplaySettingsChanged is a static event, so it holds a reference to
            // the handler's target until the handler is removed. Without this call, a disposed
            // instance stays reachable and keeps receiving display notifications.
            SystemEvents.DisplaySettingsChanged -= handler;
        }

        /// <summary>
        /// Count of WMV audio codecs
        /// </summary>
        internal static int GetAudioCodecsCount(List<WMVAudioCodec> codecs)
        {
            // Throws NullReferenceException when the list is null, so callers must pass a list,
            // even an empty one.
            return codecs.Count;
        }

        /// <summary>
        /// WMV profile: audio codec
        /// </summary>
        internal static void SetProfileAudioCodec(DSWMVCustomProfile profile, string value)
        {
            profile.Audio_Codec = value;
        }

        /// <summary>
        /// WMV profile: audio format
        /// </summary>
        internal static void SetProfileAudioFormat(DSWMVCustomProfile profile, string value)
        {
            profile.Audio_Format = value;
        }

        /// <summary>
        /// WMV profile: audio peak bitrate
        /// </summary>
        internal static void SetProfileAudioPeakBitrate(DSWMVCustomProfile profile, int value)
        {
            profile.Audio_PeakBitrate = value;
        }

        /// <summary>
        /// WMV profile: audio quality
        /// </summary>
        internal static void SetProfileAudioQuality(DSWMVCustomProfile profile, int value)
        {
            profile.Audio_Quality = value;
        }

        /// <summary>
        /// WMV profile: audio language
        /// </summary>
        internal static void SetProfileAudioLanguage(DSWMVCustomProfile profile, string value)
        {
            profile.Audio_rfc1766langid = value;
        }

        /// <summary>
        /// WMV profile: video codec
        /// </summary>
        internal static void SetProfileVideoCodec(DSWMVCustomProfile profile, string value)
        {
            profile.Video_Codec = value;
        }

        /// <summary>
        /// WMV profile: video height
        /// </summary>
        internal static void SetProfileVideoHeight(DSWMVCustomProfile profile, int value)
        {
            profile.Video_Height = value;
        }

        /// <summary>
        /// WMV profile: video size same as input
        /// </summary>
        internal static void SetProfileVideoSizeSameAsInput(DSWMVCustomProfile profile, bool value)
        {
            profile.Video_SizeSameAsInput = value;
        }

        /// <summary>
        /// WMV profile: video bitrate
        /// </summary>
        internal static void SetProfileVideoBitrate(DSWMVCustomProfile profile, int value)
        {
            profile.Video_Bitrate = value;
        }

        /// <summary>
        /// WMV profile: video buffer size
        /// </summary>
        internal static void SetProfileVideoBufferSize(DSWMVCustomProfile profile, int value)
        {
            profile.Video_Buffer_Size = value;
        }

        /// <summary>
        /// WMV profile: description
        /// </summary>
        internal static void SetProfileDescription(DSWMVCustomProfile profile, string value)
        {
            profile.Description = value;
        }

        /// <summary>
        /// WMV profile: build
        /// </summary>
        internal static void BuildCustomProfile(DSWMVCustomProfile profile)
        {
            profile.BuildProfile();
        }

        /// <summary>
        /// WMV profile: save to file
        /// </summary>
        internal static void SaveCustomProfileToFile(DSWMVCustomProfile profile, string filename)
        {
            profile.SaveProfileToFile(filename);
        }

        private delegate void ErrorDelegate(ErrorsEventArgs args);

        private delegate void ProgressDelegate(int progress);

        private delegate void CompleteDelegate();
    }
}
