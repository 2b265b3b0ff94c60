/*
 * Gives this partial class two settable IP-camera properties and two read-only input-size
 * properties. It also holds a long run of static helpers that mostly take loosely typed object
 * arguments, cast them to one concrete type, and do a single read, write or call on it. The target
 * types include DSP audio filters, WinForms controls, OSD layers, GDI+ drawing objects, DirectShow
 * and Media Foundation interfaces, the VFPIP descriptor, and capture, screen and network sources.
 * The helpers share no state and need no call order among themselves. Every helper is marked
 * NoInlining, so the JIT keeps it as its own method frame.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DirectShowLib;
using DirectShowLib.DMO;

using VisioForge.MediaFramework.AudioEffects;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;
namespace VisioForge.Controls.VideoCapture
{
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Plain pass-through to mIP_Camera_Type with no checks, so any value of the enum type,
        /// including an undefined numeric value, is stored as given.
        /// </summary>
        public VisioForge.Types.VFIPSource IP_Camera_Type
        {
            get { return mIP_Camera_Type; }
            set { mIP_Camera_Type = value; }
        }

        /// <summary>
        /// Stored exactly as given; null or empty URLs are not rejected here, so whatever consumes
        /// mIP_Camera_URL must handle them.
        /// </summary>
        public String IP_Camera_URL
        {
            get { return mIP_Camera_URL; }
            set { mIP_Camera_URL = value; }
        }

        /// <summary>
        /// Read-only view of mVideoInHeight; this property never changes the field, it only reports
        /// it.
        /// </summary>
        public int VideoInHeight
        {
            get
            {
                return mVideoInHeight;
            }
        }

        /// <summary>
        /// Read-only view of mVideoInWidth, paired with VideoInHeight above.
        /// </summary>
        public int VideoInWidth
        {
            get
            {
                return mVideoInWidth;
            }
        }

        /// <summary>
        /// Like the other DSP setters below, the object argument is cast to VFDSPFilter. A wrong
        /// runtime type throws InvalidCastException, and null passes the cast and then throws
        /// NullReferenceException on the assignment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPhaserStartPhase(object filter, float value)
        {
            ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Phaser_StartPhase = value;
        }

        /// <summary>
        /// The FFT size is an enum value from DCFFTSize and is forwarded unchanged; nothing here
        /// validates it against the other pitch-scale settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPitchScaleFFTSize(object filter, VisioForge.MediaFramework.AudioEffects.DCFFTSize value)
        {
            ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).PitchScale_FFTSize = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPitchScalePitch(object filter, int value)
        {
            ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).PitchScale_Pitch = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPitchScaleSeparate(object filter, bool value)
        {
            ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).PitchScale_Separate = value;
        }

        /// <summary>
        /// Channel is a byte, so callers are limited by type to 0–255; any further range rule
        /// belongs to VFDSPFilter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDSPFilterChannel(object filter, byte value)
        {
            ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).Channel = value;
        }

        /// <summary>
        /// The treble and true-bass helpers come in frequency/separate pairs that write independent
        /// properties, so setting one member of a pair leaves the other as it was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTrebleEnhancerFrequency(object filter, int value)
        {
            ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).TrebleEnhancer_Frequency = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTrebleEnhancerSeparate(object filter, bool value)
        {
            ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).TrebleEnhancer_Separate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTrueBassFrequency(object filter, int value)
        {
            ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).TrueBass_Frequency = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTrueBassSeparate(object filter, bool value)
        {
            ((VisioForge.MediaFramework.AudioEffects.VFDSPFilter)filter).TrueBass_Separate = value;
        }

        /// <summary>
        /// Reads Control.Width in pixels. WinForms controls are meant to be touched from the thread
        /// that created them, so callers should be on that UI thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetControlWidth(object control)
        {
            return ((System.Windows.Forms.Control)control).Width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetControlHeight(object control)
        {
            return ((System.Windows.Forms.Control)control).Height;
        }

        /// <summary>
        /// Setting Control.Width can raise the control's Resize and layout events synchronously, so
        /// handlers on the control may run before this returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlWidth(object control, int value)
        {
            ((System.Windows.Forms.Control)control).Width = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlHeight(object control, int value)
        {
            ((System.Windows.Forms.Control)control).Height = value;
        }

        /// <summary>
        /// The surface comes back as object; callers cast it back to IDirect3DSurface9 to use it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOSDLayerSurface(object layer)
        {
            return ((VisioForge.MediaFramework.Classes.VFOSDLayer)layer).Surface;
        }

        /// <summary>
        /// A null surface passes the interface cast and is stored as null; a non-null object that
        /// is not an IDirect3DSurface9 throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOSDLayerSurface(object layer, object surface)
        {
            ((VisioForge.MediaFramework.Classes.VFOSDLayer)layer).Surface = (DirectShowLib.DirectX.IDirect3DSurface9)surface;
        }

        /// <summary>
        /// Graphics.FromImage throws for images with an indexed pixel format. The returned Graphics
        /// holds GDI+ resources, so the caller owns it and must dispose it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GraphicsFromImage(object image)
        {
            return System.Drawing.Graphics.FromImage((System.Drawing.Image)image);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetOSDLayerHeight(object layer)
        {
            return ((VisioForge.MediaFramework.Classes.VFOSDLayer)layer).Height;
        }

        /// <summary>
        /// After this call the image can no longer be drawn or measured, so it must be the last use
        /// of that image.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeImage(object image)
        {
            ((System.Drawing.Image)image).Dispose();
        }

        /// <summary>
        /// The rectangle is converted to DsRect by the conversion operator. The result is a boxed
        /// value, so callers must unbox it as DsRect and not cast to another rectangle type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RectangleToDsRect(System.Drawing.Rectangle rectangle)
        {
            return (DirectShowLib.DsRect)rectangle;
        }

        /// <summary>
        /// Reads the dsVideoRenderer field directly; the result is whatever DSScreen currently
        /// holds, including null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetScreenVideoRenderer(object screen)
        {
            return ((VisioForge.MediaFramework.Classes.DSScreen)screen).dsVideoRenderer;
        }

        /// <summary>
        /// The message is cast to string before logging, so a non-string message throws
        /// InvalidCastException and nothing is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogError(object logger, object message)
        {
            ((NLog.Logger)logger).Error((string)message);
        }

        /// <summary>
        /// Returns the result of AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.gslU3r0wZv unchanged and
        /// typed as object; the other GetRuntimeObject helpers follow the same pattern with
        /// different target methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRuntimeObject1()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.gslU3r0wZv();
        }

        /// <summary>
        /// Color is a struct, so each caller receives its own copy of the white value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetWhiteColor()
        {
            return System.Drawing.Color.White;
        }

        /// <summary>
        /// Transparency is a byte, so the value read is always in 0–255.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte GetOSDLayerTransparency(object layer)
        {
            return ((VisioForge.MediaFramework.Classes.VFOSDLayer)layer).Transparency;
        }

        /// <summary>
        /// Same pattern as RectangleToDsRect but for Media Foundation: the boxed result must be
        /// unboxed as MFRect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RectangleToMFRect(System.Drawing.Rectangle rectangle)
        {
            return (MediaFoundation.MFRect)rectangle;
        }

        /// <summary>
        /// Returns the HRESULT from SetAlphaBitmap unchecked. Zero or positive means success and
        /// negative means failure, so the caller must test the sign.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SetMixerAlphaBitmap(object mixerBitmap, object alphaBitmap)
        {
            return ((MediaFoundation.EVR.IMFVideoMixerBitmap)mixerBitmap).SetAlphaBitmap((MediaFoundation.EVR.MFVideoAlphaBitmap)alphaBitmap);
        }

        /// <summary>
        /// The argument must be exactly a List of VFOSDLayer or the cast fails. Clear only drops
        /// the references; it does not dispose the layers or their bitmaps and graphics.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearOSDLayers(object layers)
        {
            ((System.Collections.Generic.List<VisioForge.MediaFramework.Classes.VFOSDLayer>)layers).Clear();
        }

        /// <summary>
        /// Returns the ClearAlphaBitmap HRESULT without checking it, following the same convention
        /// as SetMixerAlphaBitmap.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ClearMixerAlphaBitmap(object mixerBitmap)
        {
            return ((MediaFoundation.EVR.IMFVideoMixerBitmap)mixerBitmap).ClearAlphaBitmap();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRuntimeObject2()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.aHYUplqTR1();
        }

        /// <summary>
        /// Writes the layer's Top directly; no bounds check against the layer or video height
        /// happens here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOSDLayerTop(object layer, int value)
        {
            ((VisioForge.MediaFramework.Classes.VFOSDLayer)layer).Top = value;
        }

        /// <summary>
        /// The index must be in 0..Count−1 or List.RemoveAt throws ArgumentOutOfRangeException.
        /// Later layers shift down, so removing index 1 from three layers moves the old index 2 to
        /// index 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveOSDLayerAt(object layers, int index)
        {
            ((System.Collections.Generic.List<VisioForge.MediaFramework.Classes.VFOSDLayer>)layers).RemoveAt(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRuntimeObject3()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.prSMG8r9LI();
        }

        /// <summary>
        /// Height of the image in pixels, read from the Image object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetImageHeight(object image)
        {
            return ((System.Drawing.Image)image).Height;
        }

        /// <summary>
        /// Releases the GDI+ state held by the ImageAttributes; it must come after any
        /// DrawImageWithAttributes call that uses it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeImageAttributes(object attributes)
        {
            ((System.Drawing.Imaging.ImageAttributes)attributes).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOSDLayerGraphics(object layer)
        {
            return ((VisioForge.MediaFramework.Classes.VFOSDLayer)layer).Graphics;
        }

        /// <summary>
        /// Draws the source region (srcX, srcY, srcWidth, srcHeight, measured in srcUnit) scaled
        /// into destRect and filtered through the attributes. For example, a 200×100 source into a
        /// 50×25 destination shrinks the image to a quarter in each direction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawImageWithAttributes(object graphics, object image, System.Drawing.Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, System.Drawing.GraphicsUnit srcUnit, object attributes)
        {
            ((System.Drawing.Graphics)graphics).DrawImage((System.Drawing.Image)image, destRect, srcX, srcY, srcWidth, srcHeight, srcUnit, (System.Drawing.Imaging.ImageAttributes)attributes);
        }

        /// <summary>
        /// The point is the top-left of the text's layout box, not its baseline. Text, font and
        /// brush are cast to string, Font and Brush, so a wrong type throws before anything is
        /// drawn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawText(object graphics, object text, object font, object brush, System.Drawing.PointF point)
        {
            ((System.Drawing.Graphics)graphics).DrawString((string)text, (System.Drawing.Font)font, (System.Drawing.Brush)brush, point);
        }

        /// <summary>
        /// Disposes a GDI+ brush; it must not be passed to DrawText afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeBrush(object brush)
        {
            ((System.Drawing.Brush)brush).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOSDLayerBitmap(object layer)
        {
            return ((VisioForge.MediaFramework.Classes.VFOSDLayer)layer).Bitmap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOSDLayerTransparency(object layer, byte value)
        {
            ((VisioForge.MediaFramework.Classes.VFOSDLayer)layer).Transparency = value;
        }

        /// <summary>
        /// Casting the graph to IFilterGraph2 makes a COM object answer a QueryInterface, so a
        /// graph lacking that interface throws InvalidCastException. Success or failure of Init is
        /// returned as a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitPIPSource(object source, object graph)
        {
            return ((VisioForge.MediaFramework.Classes.DSPIPSource)source).Init((DirectShowLib.IFilterGraph2)graph);
        }

        /// <summary>
        /// Interface setup is a separate bool-returning step from Init, so each call's result must
        /// be checked on its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitPIPSourceInterfaces(object source)
        {
            return ((VisioForge.MediaFramework.Classes.DSPIPSource)source).InitIntf();
        }

        /// <summary>
        /// The index selects which PIP layer the transparency, enabled and stretch values apply to;
        /// all values are forwarded unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPIPLayerSettings(object source, int index, int transparency, bool enabled, bool stretch)
        {
            ((VisioForge.MediaFramework.Classes.DSPIPSource)source).SetLayerSettings(index, transparency, enabled, stretch);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPIPLayerPosition(object source, int index, int left, int top, int width, int height)
        {
            ((VisioForge.MediaFramework.Classes.DSPIPSource)source).SetLayerPosition(index, left, top, width, height);
        }

        /// <summary>
        /// The output name is cast to string; the background colour and frame rate are passed
        /// through as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPIPOutputSettings(object source, int width, int height, System.Drawing.Color backgroundColor, object name, double frameRate)
        {
            ((VisioForge.MediaFramework.Classes.DSPIPSource)source).SetOutputSettings(width, height, backgroundColor, (string)name, frameRate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPIPVideoCaptureDevice(object pip)
        {
            return ((VFPIP)pip).dsVidCapDevice;
        }

        /// <summary>
        /// This and the next four helpers each write one DSVideoCaptureSource property and leave
        /// the others untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDirectCaptureFormat(object source, VisioForge.Types.VFDirectCaptureFormat value)
        {
            ((VisioForge.MediaFramework.Classes.DSVideoCaptureSource)source).DirectCaptureFormat = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDirectCapture(object source, bool value)
        {
            ((VisioForge.MediaFramework.Classes.DSVideoCaptureSource)source).DirectCapture = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDVDecoderVideoResolution(object source, VisioForge.Types.VFDVVideoResolution value)
        {
            ((VisioForge.MediaFramework.Classes.DSVideoCaptureSource)source).DVDecVideoRes = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMPEGAudioDecoder(object source, object value)
        {
            ((VisioForge.MediaFramework.Classes.DSVideoCaptureSource)source).MPEGAudioDecoder = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMPEGVideoDecoder(object source, object value)
        {
            ((VisioForge.MediaFramework.Classes.DSVideoCaptureSource)source).MPEGVideoDecoder = (string)value;
        }

        /// <summary>
        /// The three getters below return exactly the argument types that ApplyCaptureVideoFormat
        /// takes, so a PIP's device format, best-format flag and frame rate can be fed straight
        /// into it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPIPVideoCaptureDeviceFormat(object pip)
        {
            return ((VFPIP)pip).Video_Capture_Device_Format;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetPIPVideoCaptureDeviceUseBestFormat(object pip)
        {
            return ((VFPIP)pip).Video_Capture_Device_UseBestFormat;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPIPVideoCaptureDeviceFrameRate(object pip)
        {
            return ((VFPIP)pip).Video_Capture_Device_FrameRate;
        }

        /// <summary>
        /// The format is cast to string, so a null format passes through as null. The bool result
        /// from ApplyVideoFormat is returned for the caller to act on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ApplyCaptureVideoFormat(object source, object format, bool useBestFormat, double frameRate)
        {
            return ((VisioForge.MediaFramework.Classes.DSVideoCaptureSource)source).ApplyVideoFormat((string)format, useBestFormat, frameRate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRuntimeObject4()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.W8LA9OX9ks();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRuntimeObject5()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.cF7kTtHBST();
        }

        /// <summary>
        /// Calls Clear on the capture source; what gets reset is decided by DSVideoCaptureSource.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearVideoCaptureSource(object source)
        {
            ((VisioForge.MediaFramework.Classes.DSVideoCaptureSource)source).Clear();
        }

        /// <summary>
        /// Width reported by the capture source itself, separate from this class's own
        /// mVideoInWidth field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCaptureSourceVideoInWidth(object source)
        {
            return ((VisioForge.MediaFramework.Classes.DSVideoCaptureSource)source).VideoInWidth;
        }

        /// <summary>
        /// Reads and writes of the PIP's position and size go straight to VFPIP fields or
        /// properties with no clamping.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPIPLeft(object pip)
        {
            return ((VFPIP)pip).Left;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPIPWidth(object pip, int value)
        {
            ((VFPIP)pip).Width = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCaptureSourceVideoInHeight(object source)
        {
            return ((VisioForge.MediaFramework.Classes.DSVideoCaptureSource)source).VideoInHeight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPIPHeight(object pip, int value)
        {
            ((VFPIP)pip).Height = value;
        }

        /// <summary>
        /// Returns the RCW's new reference count; at zero the RCW has let go of its COM reference,
        /// and any later use throws InvalidComObjectException. A non-COM argument throws
        /// ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ReleaseComObject(object comObject)
        {
            return System.Runtime.InteropServices.Marshal.ReleaseComObject(comObject);
        }

        /// <summary>
        /// The screen-capture helpers pair up: getters read the VFPIP Screen_Capture_* values, and
        /// setters write the matching DSScreenCapture edge or frame rate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPIPScreenCaptureBottom(object pip)
        {
            return ((VFPIP)pip).Screen_Capture_Bottom;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetScreenCaptureBottom(object screenCapture, int value)
        {
            ((VisioForge.MediaFramework.Classes.DSScreenCapture)screenCapture).Bottom = value;
        }

        /// <summary>
        /// Returns the PIP's dsScreenSource field as object for callers to cast back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPIPScreenSource(object pip)
        {
            return ((VFPIP)pip).dsScreenSource;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPIPScreenCaptureFrameRate(object pip)
        {
            return ((VFPIP)pip).Screen_Capture_FrameRate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetScreenCaptureFrameRate(object screenCapture, double value)
        {
            ((VisioForge.MediaFramework.Classes.DSScreenCapture)screenCapture).FrameRate = value;
        }

        /// <summary>
        /// The full-screen and mouse-cursor flags are read from the PIP only; no setters for them
        /// on DSScreenCapture are provided here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetPIPScreenCaptureFullScreen(object pip)
        {
            return ((VFPIP)pip).Screen_Capture_FullScreen;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetPIPScreenCaptureGrabMouseCursor(object pip)
        {
            return ((VFPIP)pip).Screen_Capture_Grab_Mouse_Cursor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetScreenCaptureLeft(object screenCapture, int value)
        {
            ((VisioForge.MediaFramework.Classes.DSScreenCapture)screenCapture).Left = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPIPScreenCaptureRight(object pip)
        {
            return ((VFPIP)pip).Screen_Capture_Right;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetScreenCaptureRight(object screenCapture, int value)
        {
            ((VisioForge.MediaFramework.Classes.DSScreenCapture)screenCapture).Right = value;
        }

        /// <summary>
        /// Width and height getters mirror SetPIPWidth and SetPIPHeight above.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPIPWidth(object pip)
        {
            return ((VFPIP)pip).Width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPIPHeight(object pip)
        {
            return ((VFPIP)pip).Height;
        }

        /// <summary>
        /// String concatenation treats a null operand as empty, so "a" plus null gives "a" and two
        /// nulls give "". Non-string arguments throw InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        {
            return (string)first + (string)second;
        }

        /// <summary>
        /// Sets the name on a DSCatFilter; SetBaseFilterName below does the same for
        /// DSMostSimpleBaseFilter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCatFilterName(object filter, object name)
        {
            ((VisioForge.MediaFramework.Classes.DSCatFilter)filter).FilterName = (string)name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBaseFilterName(object filter, object name)
        {
            ((VisioForge.MediaFramework.Classes.DSMostSimpleBaseFilter)filter).Name = (string)name;
        }

        /// <summary>
        /// Same Init pattern as InitPIPSource: the graph must support IFilterGraph2, and the bool
        /// result is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitCatFilter(object filter, object graph)
        {
            return ((VisioForge.MediaFramework.Classes.DSCatFilter)filter).Init((DirectShowLib.IFilterGraph2)graph);
        }

        /// <summary>
        /// The source is passed as object because RenderStream takes any filter or pin there. A
        /// null compressor or renderer passes the cast as null. The returned HRESULT is not checked
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int RenderCaptureStream(object captureGraphBuilder, object pinCategory, object mediaType, object source, object compressor, object renderer)
        {
            return ((DirectShowLib.ICaptureGraphBuilder2)captureGraphBuilder).RenderStream((DirectShowLib.DsGuid)pinCategory, (DirectShowLib.DsGuid)mediaType, source, (DirectShowLib.IBaseFilter)compressor, (DirectShowLib.IBaseFilter)renderer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPIPTop(object pip)
        {
            return ((VFPIP)pip).Top;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPIPColorConverter(object pip)
        {
            return ((VFPIP)pip).dsColorConv;
        }

        /// <summary>
        /// The source type tells the caller which of the PIP's source fields (device, screen, IP or
        /// FFMPEG) is relevant.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static VisioForge.Types.VFPIPSource GetPIPSourceType(object pip)
        {
            return ((VFPIP)pip).SourceType;
        }

        /// <summary>
        /// String equality by value and ordinal: two nulls are equal, but null and "" are not.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringsEqual(object first, object second)
        {
            return (string)first == (string)second;
        }

        /// <summary>
        /// Another pass-through of a static call on the same AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH
        /// type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRuntimeObject6()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.xZiFEPN0Hs();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRuntimeObject7()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.FcBFG4ueIO();
        }

        /// <summary>
        /// The exact negation of StringsEqual, with the same null rules.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringsNotEqual(object first, object second)
        {
            return (string)first != (string)second;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int IndexOfString(object text, object value, System.StringComparison comparison)
        {
            return ((string)text).IndexOf((string)value, comparison);
        }

        /// <summary>
        /// The start index must be 0..Length. For example, inserting "X" at 1 in "abc" gives
        /// "aXbc". A new string is returned and the input is unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InsertString(object text, int startIndex, object value)
        {
            return ((string)text).Insert(startIndex, (string)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPIPIPCameraURL(object pip)
        {
            return ((VFPIP)pip).IP_Camera_URL;
        }

        /// <summary>
        /// Writes the URL to the network source; pairs with GetPIPIPCameraURL to copy a PIP's
        /// address across.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNetworkSourceURL(object source, object url)
        {
            ((VisioForge.MediaFramework.Classes.DSNetworkSource)source).URL = (string)url;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static VisioForge.Types.VFIPSource GetPIPIPCameraType(object pip)
        {
            return ((VFPIP)pip).IP_Camera_Type;
        }

        /// <summary>
        /// A null source passes the cast and clears the PIP's dsFFMPEGSource field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPIPFFMPEGSource(object pip, object source)
        {
            ((VFPIP)pip).dsFFMPEGSource = (VisioForge.MediaFramework.Classes.DSNetworkSourceFFMPEG)source;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPIPFFMPEGSource(object pip)
        {
            return ((VFPIP)pip).dsFFMPEGSource;
        }

        /// <summary>
        /// The source type must be set before InitFFMPEGSource if Init depends on it; this helper
        /// only stores the value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFFMPEGSourceType(object source, VisioForge.Types.VFIPSource value)
        {
            ((VisioForge.MediaFramework.Classes.DSNetworkSourceFFMPEG)source).SourceType = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitFFMPEGSource(object source, object graph)
        {
            return ((VisioForge.MediaFramework.Classes.DSNetworkSourceFFMPEG)source).Init((DirectShowLib.IFilterGraph2)graph);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitFFMPEGSourceInterfaces(object source)
        {
            return ((VisioForge.MediaFramework.Classes.DSNetworkSourceFFMPEG)source).InitIntf();
        }

        /// <summary>
        /// Looks up a free pin matching the direction and media-type GUID and returns it as object;
        /// the result is whatever GetFreePinByMediaType gives, including null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFFMPEGSourceFreePin(object source, DirectShowLib.PinDirection direction, System.Guid mediaType)
        {
            return ((VisioForge.MediaFramework.Classes.DSNetworkSourceFFMPEG)source).GetFreePinByMediaType(direction, mediaType);
        }

        /// <summary>
        /// Returns the exception's Message as object; non-Exception arguments throw
        /// InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExceptionMessage(object exception)
        {
            return ((System.Exception)exception).Message;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPIPIPSource(object pip)
        {
            return ((VFPIP)pip).dsIPSource;
        }

        /// <summary>
        /// Mirrors SetFFMPEGSourceType, but for the non-FFMPEG DSNetworkSource.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNetworkSourceType(object source, VisioForge.Types.VFIPSource value)
        {
            ((VisioForge.MediaFramework.Classes.DSNetworkSource)source).SourceType = value;
        }

        /// <summary>
        /// Same graph cast and bool result as the other Init helpers, here for DSNetworkSource.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool InitNetworkSource(object source, object graph)
        {
            return ((VisioForge.MediaFramework.Classes.DSNetworkSource)source).Init((DirectShowLib.IFilterGraph2)graph);
        }
    }
}
