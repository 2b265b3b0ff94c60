/*
 * Handles each decoded video frame for the editing control and keeps the most recent one available
 * to callers. OnNotifyBuffer works on the native frame buffer in a fixed order: drawing when
 * QualityLevel is above zero, the bitmap overlay, timed video effects, progress reporting and
 * AForge motion detection. It then copies the frame into FrameCurrentBuffer, which feeds the frame
 * processor and the buffer, bitmap and second buffer events, each of which can write changes back.
 * The frame's width, height and pixel format are recorded in shared fields that Frame_GetCurrent,
 * Frame_CopyToClipboard and Frame_Save read later to rebuild images from FrameCurrentBuffer. The
 * motion detection methods create, configure and feed the AForge detector, or push settings to
 * sampleGrabberLite.
 */
namespace VisioForge.Controls.VideoEdit
{
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.AForge;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.Types;

using Encoder = System.Drawing.Imaging.Encoder;

#endregion

/// <summary>
/// Video edit slave class
/// </summary>
public sealed partial class VideoEditSlave : IDisposable
{
    /// <summary>
    /// Sample grabber - NET video callback (very slow)
    /// </summary>
    /// <param name="e">
    /// </param>
    /// <param name="o">
    /// </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnNotifyBuffer(object e, VideoFrameBufferEventArgs2 o)
    {
        // Any exception is logged at the bottom, and the frame continues down the pipeline with
        // whatever changes were already made to its native buffer.
        try
        {
            // A frame without a buffer is skipped entirely, so the recorded size and format still
            // describe the previous frame.
            if (o.Buffer == IntPtr.Zero)
            {
                return;
            }

            // These fields outlive the callback; the Frame_* methods use them to interpret
            // FrameCurrentBuffer, so they must always match the data last copied into it.
            int width = this.Frame_CurrentWidth = o.Width;
            int height = this.Frame_CurrentHeight = o.Height;
            var pixelformat = this.Frame_CurrentFormat = o.PixelFormat;

            if (QualityLevel > 0)
            {
                // Passes WLqJJYSgvc as a 120x30 RGB24 source, with a stride computed for width
                // 120, and the frame buffer with a stride computed from the frame width, at offset
                // 0,0.
                MFP.Draw_RGB24OnRGB24S(this.WLqJJYSgvc, 120, 30, ImageHelper.GetStrideRGB24(120), o.Buffer, width, height, ImageHelper.GetStrideRGB24(width), 0, 0);
            }

            if (this.bitmapOverlay != null)
            {
                // The overlay is applied before the effects loop, so any effect that runs
                // processes the overlaid image.
                this.ApplyBitmapOverlay(o.Buffer);
            }

            if (this.Bitmap_Effect_Manager != null && this.Video_Effects_Enabled)
            {
                // Effects run in list order on the same native buffer, so each one sees the output
                // of the effects before it.
                for (int i = 0; i < this.Video_Effects.Count; i++)
                {
                    if (this.Video_Effects[i].Enabled)
                    {
                        // Effect times are compared after multiplying by 10000, matching the
                        // frame's 100 ns units; an effect from 2000 to 5000 applies to a frame
                        // starting at 25,000,000 and stopping at 25,400,000. An effect with both
                        // times zero applies to every frame.
                        if ((this.Video_Effects[i].StartTime * 10000 <= o.StartTime && this.Video_Effects[i].StopTime * 10000 >= o.StopTime)
                            || (this.Video_Effects[i].StartTime == 0 && this.Video_Effects[i].StopTime == 0))
                        {
                            // A failing effect is logged by type and the loop moves on to the
                            // remaining effects.
                            try
                            {
                                // The frame start is turned back into milliseconds for the effect,
                                // e.g. 25,000,000 becomes 2500 ms.
                                this.Bitmap_Effect_Manager.Process(o.Buffer, width, height, ImageHelper.GetStrideRGB24(width), this.Video_Effects[i], TimeSpan.FromMilliseconds((int)(o.StartTime / 10000)), 0);
                            }
                            catch
                            {
                                Log.Error("Unable to apply video effect: " + this.Video_Effects[i].Type.ToString());
                            }
                        }
                    }
                }
            }

            // Progress is reported only in the default edit mode, with no trim thread running and
            // a file name set.
            if (this.Mode == VFVideoEditMode.EDIT_MODE_DEFAULT && this.Trim_Thread == null && this.FileName != null)
            {
                // The frame start time as a percentage of WorkDuration: a start of 50,000,000 with
                // a WorkDuration of 200,000,000 gives 25. Results of zero are not reported.
                int progressValue = (int)(o.StartTime / (double)WorkDuration * 100);
                if (progressValue > 0)
                {
                    this.FileNameProgressWorker.Invoke(
                        new ProgressDelegate(this.FileNameProgressWorker.ProgressDelegateMethodFF), progressValue);
                }
            }

            // Motion detection reads the native buffer after the overlay and effects, so it sees
            // the frame as modified so far.
            this.AForge_Motion_Detection_ProcessFrame(ref o);

            // The managed array is reallocated only when the buffer length changes; otherwise it
            // is overwritten in place on each frame, which callers holding the array from
            // Frame_GetCurrentAsBuffer will see.
            if (this.FrameCurrentBuffer == null || this.FrameCurrentBuffer.Length != o.BufferLen)
            {
                this.FrameCurrentBuffer = new byte[o.BufferLen];
            }

            Marshal.Copy(o.Buffer, this.FrameCurrentBuffer, 0, o.BufferLen);

            if (this.videoFrameProcessor != null)
            {
                // The processor works on the managed copy; nothing here copies that copy back into
                // the native buffer.
                this.videoFrameProcessor.Process(this.FrameCurrentBuffer, width, height);
            }

            // With no subscribers to any of the three events, the remaining conversion and copying
            // work is skipped.
            if (this.onVideoFrameBitmapHandlers == null && this.onVideoFrameBufferHandlers == null && this.OnVideoFrameBuffer2 == null)
            {
                return;
            }

            if (this.onVideoFrameBufferHandlers != null)
            {
                bool disposed = false;
                var veBuffer = new VideoFrameBufferEventArgs(ref this.FrameCurrentBuffer, width, height, pixelformat, o.StartTime, o.StopTime, ref disposed, string.Empty);
                // Handlers receive the managed array; their edits reach the output only if they
                // set UpdateData, which triggers the copy back below.
                this.onVideoFrameBufferHandlers(this, veBuffer);

                if (veBuffer.UpdateData)
                {
                    Marshal.Copy(this.FrameCurrentBuffer, 0, o.Buffer, o.BufferLen);
                }
            }

            if (this.onVideoFrameBitmapHandlers != null)
            {
                try
                {
                    // FrameCurrent is reused across frames and recreated only when the size or
                    // pixel format changes; Frame_CopyToClipboard uses the same bitmap.
                    if (this.FrameCurrent != null &&
                        (this.FrameCurrent.Width != width || this.FrameCurrent.Height != height || this.FrameCurrent.PixelFormat != pixelformat))
                    {
                        this.FrameCurrent.Dispose();
                        this.FrameCurrent = null;
                    }

                    if (this.FrameCurrent == null)
                    {
                        this.FrameCurrent = new Bitmap(width, height, pixelformat);
                    }

                    // The bitmap is filled from FrameCurrentBuffer, which keeps any edits made by
                    // buffer handlers even when those handlers did not set UpdateData.
                    ImageHelper.ByteArrayToBitmap(this.FrameCurrentBuffer, width, height, pixelformat, ref this.FrameCurrent);

                    bool disposed = false;

                    var veBitmap = new VideoFrameBitmapEventArgs(ref this.FrameCurrent, ref disposed, o.StartTime, o.StopTime, string.Empty);
                    this.onVideoFrameBitmapHandlers(this, veBitmap);

                    if (veBitmap.UpdateData)
                    {
                        // Handler changes to the bitmap are written to the native buffer only when
                        // UpdateData is set.
                        ImageHelper.BitmapToIntPtr(this.FrameCurrent, o.Buffer, width, height, pixelformat);
                    }
                }
                catch (Exception eexc)
                {
                    // Bitmap handler errors are logged only in debug mode, and OnVideoFrameBuffer2
                    // still runs afterwards.
                    if (this.Debug_Mode)
                    {
                        Log.Error("Bitmap modify exception: " + eexc.Message);
                    }
                }
            }

            if (this.OnVideoFrameBuffer2 != null)
            {
                // The buffer is copied again so that this event sees the native frame, including
                // any changes written back by earlier handlers. This copy also becomes what the
                // Frame_* methods return.
                Marshal.Copy(o.Buffer, this.FrameCurrentBuffer, 0, o.BufferLen);

                bool disposed = false;

                var veBuffer = new VideoFrameBufferEventArgs(
                    ref this.FrameCurrentBuffer, width, height, pixelformat, o.StartTime, o.StopTime, ref disposed, string.Empty);
                this.OnVideoFrameBuffer2(this, veBuffer);

                if (veBuffer.UpdateData)
                {
                    Marshal.Copy(this.FrameCurrentBuffer, 0, o.Buffer, o.BufferLen);
                }
            }
        }
        catch (Exception exc)
        {
            this.Log.Error("Frame event crash: " + exc.Message + " | " + exc.StackTrace);
        }
    }

    /// <summary>
    /// Sample grabber callback - buffer
    /// </summary>
    /// <param name="e">
    /// </param>
    /// <param name="o">
    /// VideoFrameBufferEventArgs object
    /// </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnNotifyBuffer2(object e, VideoFrameBufferEventArgs2 o)
    {
        try
        {
            if (o.Buffer == IntPtr.Zero)
            {
                return;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Get current frame as bitmap
    /// </summary>
    /// <returns>
    /// Bitmap object
    /// </returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Bitmap Frame_GetCurrent()
    {
        // Before the first frame the recorded width and height are zero, and the Bitmap
        // constructor throws for that size, so null is returned.
        try
        {
            // The returned bitmap is a new instance owned by the caller, so the frame callback
            // never disposes or replaces it.
            var frame = new Bitmap(this.Frame_CurrentWidth, this.Frame_CurrentHeight, this.Frame_CurrentFormat);

            ImageHelper.ByteArrayToBitmap(
                this.FrameCurrentBuffer, this.Frame_CurrentWidth, this.Frame_CurrentHeight, this.Frame_CurrentFormat, ref frame);

            return frame;
        }
        catch
        {
        }

        return null;
    }

    /// <summary>
    /// Copy current frame to clipboard
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Frame_CopyToClipboard()
    {
        // All failures, including Clipboard.SetImage being called from a thread that is not STA,
        // are swallowed and nothing is copied.
        try
        {
            // The shared FrameCurrent bitmap is rebuilt only when it is missing or its size or
            // format no longer matches the recorded frame.
            if (this.FrameCurrent == null || this.FrameCurrent.Width != this.Frame_CurrentWidth ||
                this.FrameCurrent.Height != this.Frame_CurrentHeight || this.FrameCurrent.PixelFormat != this.Frame_CurrentFormat)
            {
                if (this.FrameCurrent != null)
                {
                    this.FrameCurrent.Dispose();
                    this.FrameCurrent = null;
                }

                this.FrameCurrent = new Bitmap(this.Frame_CurrentWidth, this.Frame_CurrentHeight, this.Frame_CurrentFormat);
            }

            ImageHelper.ByteArrayToBitmap(
                this.FrameCurrentBuffer, this.Frame_CurrentWidth, this.Frame_CurrentHeight, this.Frame_CurrentFormat, ref this.FrameCurrent);

            Clipboard.SetImage(this.FrameCurrent);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Get current frame as buffer
    /// </summary>
    /// <returns>
    /// Bitmap object
    /// </returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public byte[] Frame_GetCurrentAsBuffer()
    {
        try
        {
            // Returns the live array itself rather than a copy. Its contents change as new frames
            // arrive, and it is null before the first frame.
            return this.FrameCurrentBuffer;
        }
        catch
        {
        }

        return null;
    }

    /// <summary>
    /// Save current frame to image file
    /// </summary>
    /// <param name="filename">
    /// Image file name
    /// </param>
    /// <param name="format">
    /// Image format
    /// </param>
    /// <param name="quality">
    /// Image quality
    /// </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Localizable(false)]
    public void Frame_Save(string filename, VFImageFormat format, int quality)
    {
        Bitmap resize = null;

        try
        {
            // Before any frame has been captured nothing is saved, and nothing is logged.
            if (this.FrameCurrentBuffer == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(filename))
            {
                return;
            }

            // Collapses doubled backslashes, e.g. "C:\\a\\b.jpg" becomes "C:\a\b.jpg". A leading
            // double backslash of a network path is kept.
            filename = (filename.StartsWith(@"\\") && !filename.StartsWith(@"\\\\") ? @"\" : string.Empty) + filename.Replace(@"\\", @"\");

            Bitmap bmp = null;
            try
            {
                bmp = new Bitmap(this.Frame_CurrentWidth, this.Frame_CurrentHeight, this.Frame_CurrentFormat);
                ImageHelper.ByteArrayToBitmap(
                    this.FrameCurrentBuffer, this.Frame_CurrentWidth, this.Frame_CurrentHeight, this.Frame_CurrentFormat, ref bmp);

                var sourceBitmap = bmp;
                var imageFormat = ImageFormat.Bmp;
                Bitmap sourceBitmap2;

                // Formats not listed here keep the Bmp default set above.
                switch (format)
                {
                    case VFImageFormat.BMP:
                        imageFormat = ImageFormat.Bmp;
                        break;
                    case VFImageFormat.JPEG:
                        imageFormat = ImageFormat.Jpeg;
                        break;
                    case VFImageFormat.PNG:
                        imageFormat = ImageFormat.Png;
                        break;
                    case VFImageFormat.GIF:
                        imageFormat = ImageFormat.Gif;
                        break;
                    case VFImageFormat.TIFF:
                        imageFormat = ImageFormat.Tiff;
                        break;
                }

                // Resizing needs the flag and both dimensions above zero. The image is stretched
                // to exactly that size with no regard for aspect ratio, e.g. 1920x1080 becomes
                // 640x480.
                if (this.Frame_Save_Resize && this.Frame_Save_Resize_Height > 0 && this.Frame_Save_Resize_Width > 0)
                {
                    resize = new Bitmap(this.Frame_Save_Resize_Width, this.Frame_Save_Resize_Height);
                    var graph = Graphics.FromImage(resize);
                    try
                    {
                        graph.DrawImage(sourceBitmap, 0, 0, this.Frame_Save_Resize_Width, this.Frame_Save_Resize_Height);
                    }
                    finally
                    {
                        if (graph != null)
                        {
                            graph.Dispose();
                        }
                    }

                    sourceBitmap2 = resize;
                }
                else
                {
                    sourceBitmap2 = sourceBitmap;
                }

                // The quality argument is used only for JPEG; every other format ignores it.
                switch (format)
                {
                    case VFImageFormat.JPEG:
                        // The JPEG codec is looked up by its MIME type, and quality is passed as
                        // the single encoder parameter.
                        var encoder = ImageHelper.GetEncoderInfo("image/jpeg");
                        var enc = Encoder.Quality;
                        var encoderParameters = new EncoderParameters(1);
                        try
                        {
                            var encoderParameter = new EncoderParameter(enc, quality);
                            encoderParameters.Param[0] = encoderParameter;
                            sourceBitmap2.Save(filename, encoder, encoderParameters);
                        }
                        finally
                        {
                            if (encoderParameters != null)
                            {
                                encoderParameters.Dispose();
                            }
                        }

                        break;
                    default:
                        sourceBitmap2.Save(filename, imageFormat);
                        break;
                }
            }
            finally
            {
                // sourceBitmap and sourceBitmap2 are only aliases, so disposing bmp and resize
                // here releases every bitmap this method created.
                if (bmp != null)
                {
                    bmp.Dispose();
                }

                if (resize != null)
                {
                    resize.Dispose();
                }
            }
        }
        catch (Exception exc)
        {
            // Any failure while converting, resizing or writing the file is logged, and the method
            // returns normally.
            this.Log.Error("Frame save failed: " + exc.Message);
        }
    }

    /// <summary>
    /// Copies the MotionDetection_* settings to sampleGrabberLite; call it after changing them. The
    /// height setting goes to LinesY and the width to MatrixX. Nothing happens while
    /// sampleGrabberLite is null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MotionDetection_Update()
    {
        if (this.sampleGrabberLite == null)
        {
            return;
        }

        this.sampleGrabberLite.CHLColor = this.MotionDetection_Highlight_Color;
        this.sampleGrabberLite.CHLEnabled = this.MotionDetection_Highlight_Enabled;
        this.sampleGrabberLite.CHLThreshold = this.MotionDetection_Highlight_Threshold;
        this.sampleGrabberLite.CompareBlue = this.MotionDetection_Compare_Blue;
        this.sampleGrabberLite.CompareGreen = this.MotionDetection_Compare_Green;
        this.sampleGrabberLite.CompareRed = this.MotionDetection_Compare_Red;
        this.sampleGrabberLite.CompareGreyscale = this.MotionDetection_Compare_Greyscale;
        this.sampleGrabberLite.DropFrames = this.MotionDetection_DropFrames_Enabled;
        this.sampleGrabberLite.DropFramesThreshold = this.MotionDetection_DropFrames_Threshold;
        this.sampleGrabberLite.LinesY = this.MotionDetection_Matrix_Height;
        this.sampleGrabberLite.MatrixX = this.MotionDetection_Matrix_Width;
        this.sampleGrabberLite.FrameInterval = this.MotionDetection_FrameInterval;
    }

    /// <summary>
    /// Initialize AForge motion detector
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AForge_Motion_Detection_Init()
    {
        // Any existing detector is cleaned and dropped first, so each call starts with a fresh
        // detector instead of reusing its state.
        if (this.MotionDetector != null)
        {
            this.MotionDetector.Clean();
        }

        this.MotionDetector = null;

        // When detection is disabled, MotionDetector stays null, and both ProcessFrame overloads
        // then do nothing.
        if (!this.AForge_Motion_Detection_Enabled)
        {
            return;
        }

        if (this.MotionDetector == null)
        {
            this.MotionDetector = new AFMotionDetector
                                       { DetectorType = this.AForge_Motion_Detection_DetectorType,
                                         DifferenceThreshold = this.AForge_Motion_Detection_DifferenceThreshold,
                                         GridHeight = this.AForge_Motion_Detection_GridHeight,
                                         GridWidth = this.AForge_Motion_Detection_GridWidth,
                                         HighlightColor = this.AForge_Motion_Detection_HighlightColor,
                                         HighlightMotionGrid = this.AForge_Motion_Detection_HighlightMotionGrid,
                                         HighlightMotionRegions = this.AForge_Motion_Detection_HighlightMotionRegions,
                                         KeepObjectsEdges = this.AForge_Motion_Detection_KeepObjectsEdges,
                                         MinObjectsHeight = this.AForge_Motion_Detection_MinObjectsHeight,
                                         MinObjectsWidth = this.AForge_Motion_Detection_MinObjectsWidth,
                                         MotionAmountToHighlight = this.AForge_Motion_Detection_MotionAmountToHighlight,
                                         ProcessorType = this.AForge_Motion_Detection_ProcessorType,
                                         SuppressNoise = this.AForge_Motion_Detection_SuppressNoise
                                       };

            // Removing the handler before adding it keeps a single subscription to
            // MotionDetector_OnMotionDetection.
            this.MotionDetector.OnMotionDetection -= this.MotionDetector_OnMotionDetection;
            this.MotionDetector.OnMotionDetection += this.MotionDetector_OnMotionDetection;

            // Init runs after every property has been set from the current settings.
            this.MotionDetector.Init();
        }
    }

    /// <summary>
    /// Update AForge object parameters from settings
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AForge_Motion_Detection_UpdateSettings()
    {
        // Updates the existing detector in place without recreating it; when no detector exists,
        // this does nothing and AForge_Motion_Detection_Init is needed instead.
        if (this.MotionDetector != null)
        {
            this.MotionDetector.DetectorType = this.AForge_Motion_Detection_DetectorType;
            this.MotionDetector.DifferenceThreshold = this.AForge_Motion_Detection_DifferenceThreshold;
            this.MotionDetector.GridHeight = this.AForge_Motion_Detection_GridHeight;
            this.MotionDetector.GridWidth = this.AForge_Motion_Detection_GridWidth;
            this.MotionDetector.HighlightColor = this.AForge_Motion_Detection_HighlightColor;
            this.MotionDetector.HighlightMotionGrid = this.AForge_Motion_Detection_HighlightMotionGrid;
            this.MotionDetector.HighlightMotionRegions = this.AForge_Motion_Detection_HighlightMotionRegions;
            this.MotionDetector.KeepObjectsEdges = this.AForge_Motion_Detection_KeepObjectsEdges;
            this.MotionDetector.MinObjectsHeight = this.AForge_Motion_Detection_MinObjectsHeight;
            this.MotionDetector.MinObjectsWidth = this.AForge_Motion_Detection_MinObjectsWidth;
            this.MotionDetector.MotionAmountToHighlight = this.AForge_Motion_Detection_MotionAmountToHighlight;
            this.MotionDetector.ProcessorType = this.AForge_Motion_Detection_ProcessorType;
            this.MotionDetector.SuppressNoise = this.AForge_Motion_Detection_SuppressNoise;
        }
    }

    /// <summary>
    /// Process AForge motion detection
    /// </summary>
    /// <param name="e">
    /// </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AForge_Motion_Detection_ProcessFrame(ref VideoFrameBufferEventArgs2 e)
    {
        // Requires both a detector and the enabled flag, so clearing the flag after Init stops
        // processing without destroying the detector.
        if (this.MotionDetector != null && this.AForge_Motion_Detection_Enabled)
        {
            this.MotionDetector.ProcessFrame(
                e.Buffer, e.Width, e.Height, e.PixelFormat);
        }
    }

    /// <summary>
    /// Process AForge motion detection
    /// </summary>
    /// <param name="e">
    /// SampleGrabberBufferCBEventArgs object
    /// </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AForge_Motion_Detection_ProcessFrame(ref SampleGrabberBufferCBEventArgs e)
    {
        // The same check as the other overload, for frames delivered as
        // SampleGrabberBufferCBEventArgs.
        if (this.MotionDetector != null && this.AForge_Motion_Detection_Enabled)
        {
            this.MotionDetector.ProcessFrame(
                e.Buffer, e.Width, e.Height, e.PixelFormat);
        }
    }
}
}
