/*
 * Three sample-grabber callbacks feed picture-in-picture streams 4, 5 and 6 to the same two user
 * handlers, pipFrameBufferHandler and pipFrameBitmapHandler. Each stream keeps its own managed
 * byte array and Bitmap in pip4/5/6 fields, reused across frames. Per frame, a callback calls
 * FlipHorizontalRGB24 on the native buffer and copies it into the array. It raises the raw-buffer
 * event and then the bitmap event, letting either handler write changes back into the native
 * buffer. It then calls FlipHorizontalRGB24 again before returning.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using VisioForge.Shared.MFP;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// The video capture.
    /// </summary>
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        #region Video Sample Grabber 4.0

        /// <summary>
        /// Runs for every frame delivered on picture-in-picture stream 4 and tags it as Streaming.
        /// It does nothing unless at least one PIP handler is attached, capture is in the Work
        /// state, the buffer pointer is non-zero and both dimensions are non-zero. Exceptions
        /// reaching the outer catch are discarded, so no error ever reaches the grabber.
        /// </summary>
        private void FrameBufferCB24SG_PIP4(object sender, MediaFramework.Classes.SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                if (this.pipFrameBufferHandler == null && this.pipFrameBitmapHandler == null)
                {
                    return;
                }

                // The stream tag is set before the remaining checks, so e carries it even when the
                // method returns early below.
                e.SourceStream = VFVideoStreamType.Streaming;

                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                if (this.Status != VFVideoCaptureStatus.Work)
                {
                    return;
                }

                if (e.Width == 0 || e.Height == 0)
                {
                    return;
                }

                // Flipping the native buffer in place means both handlers and the managed copy see
                // the flipped frame. The matching call at the end runs on the same buffer after
                // both handlers have had their chance to modify it.
                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);

                // The array is only replaced when its length differs from BufferLen. For example,
                // a frame of 921600 bytes reuses the existing array, but a switch to 1382400 bytes
                // allocates a new one.
                if (this.pip4FrameBuffer == null || this.pip4FrameBuffer.Length != e.BufferLen)
                {
                    this.pip4FrameBuffer = new byte[e.BufferLen];
                }

                // Given the guard at the top of the method, this copy runs for every frame that
                // gets this far. The array is the source for the bitmap built below.
                if (this.pipFrameBufferHandler != null || this.pipFrameBitmapHandler != null)
                {
                    Marshal.Copy(e.Buffer, this.pip4FrameBuffer, 0, e.BufferLen);
                }

                if (this.pipFrameBufferHandler != null)
                {
                    var updateData = false;
                    // The buffer event is built over the native pointer, so a handler writing
                    // through it edits the live frame. The stop time is the start plus a fixed 40
                    // ms. For a SampleTime of 2.5 s, start is 2.5 s and stop is 2.54 s. updateData
                    // is passed by ref and starts false.
                    VideoFrameBufferEventArgs b = new VideoFrameBufferEventArgs(e.Buffer, e.BufferLen, e.Width, e.Height, ImageHelper.GetStrideRGB(e.Width, PixelFormat.Format24bppRgb), RAWImageColorSpace.RGB24, 0, TimeSpan.FromSeconds(e.SampleTime), TimeSpan.FromSeconds(e.SampleTime) + TimeSpan.FromMilliseconds(40), TimeSpan.FromSeconds(e.SampleTime), ref updateData, e.SourceStream);
                    this.pipFrameBufferHandler(this, b);

                    // The copy array is refreshed from the frame buffer only when the handler sets
                    // UpdateData.
                    if (b.UpdateData)
                    {
                        // This second copy carries the buffer handler's edits into the bitmap
                        // built below. Without UpdateData, the bitmap handler sees the frame as it
                        // was before the buffer handler ran.
                        Marshal.Copy(e.Buffer, this.pip4FrameBuffer, 0, e.BufferLen);
                    }
                }

                if (this.pipFrameBitmapHandler != null)
                {
                    try
                    {
                        // The cached bitmap is kept only when width, height and 24bpp format all
                        // match the frame. Any mismatch, or no bitmap yet, disposes the old one
                        // and creates a new one.
                        var changeBitmap = true;

                        if (this.pip4FrameBitmap != null)
                        {
                            if (this.pip4FrameBitmap.Width == e.Width && this.pip4FrameBitmap.Height == e.Height && this.pip4FrameBitmap.PixelFormat == PixelFormat.Format24bppRgb)
                            {
                                changeBitmap = false;
                            }
                        }

                        if (changeBitmap)
                        {
                            if (this.pip4FrameBitmap != null)
                            {
                                this.pip4FrameBitmap.Dispose();
                                this.pip4FrameBitmap = null;
                            }

                            this.pip4FrameBitmap = new Bitmap(e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }

                        // The bitmap is filled from the managed array, not from e.Buffer, which is
                        // why the array must be current at this point.
                        ImageHelper.ByteArrayToBitmap(this.pip4FrameBuffer, e.Width, e.Height, PixelFormat.Format24bppRgb, ref this.pip4FrameBitmap, false);

                        var newFrame = false;
                        // Unlike the buffer event, the times are passed as the raw SampleTime for
                        // both start and stop, with no 40 ms duration added.
                        var bitmapEvent = new VideoFrameBitmapEventArgs(ref this.pip4FrameBitmap, 0, ref newFrame, e.SampleTime, e.SampleTime, e.SourceStream);
                        this.pipFrameBitmapHandler(this, bitmapEvent);

                        // When the handler sets UpdateData, the bitmap is written back over the
                        // native buffer, replacing the frame that continues down the graph.
                        if (bitmapEvent.UpdateData)
                        {
                            ImageHelper.BitmapToIntPtr(this.pip4FrameBitmap, e.Buffer, e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Bitmap-stage errors are logged and swallowed here, so the closing flip
                        // below still runs for that frame.
                        this.logger?.Error("FrameBufferCB24SG_PIP4: " + ex.Message);
                    }
                }

                // Same call as at the top, applied after both handlers, to the buffer that leaves
                // the callback.
                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);
            }
            catch
            {
            }
        }

        #endregion

        #region Video Sample Grabber 5.0

        /// <summary>
        /// Same sequence as stream 4, using the pip5 array and bitmap and tagging frames as
        /// ScreenCapture.
        /// </summary>
        private void FrameBufferCB24SG_PIP5(object sender, MediaFramework.Classes.SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                if (this.pipFrameBufferHandler == null && this.pipFrameBitmapHandler == null)
                {
                    return;
                }

                // Frames on this stream are reported as ScreenCapture, set before the early-return
                // checks.
                e.SourceStream = VFVideoStreamType.ScreenCapture;

                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                if (this.Status != VFVideoCaptureStatus.Work)
                {
                    return;
                }

                if (e.Width == 0 || e.Height == 0)
                {
                    return;
                }

                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);

                // The array is reallocated only when BufferLen changes, as for stream 4.
                if (this.pip5FrameBuffer == null || this.pip5FrameBuffer.Length != e.BufferLen)
                {
                    this.pip5FrameBuffer = new byte[e.BufferLen];
                }

                if (this.pipFrameBufferHandler != null || this.pipFrameBitmapHandler != null)
                {
                    Marshal.Copy(e.Buffer, this.pip5FrameBuffer, 0, e.BufferLen);
                }

                if (this.pipFrameBufferHandler != null)
                {
                    var updateData = false;
                    // Same 40 ms stop time and native-pointer event as stream 4.
                    VideoFrameBufferEventArgs b = new VideoFrameBufferEventArgs(e.Buffer, e.BufferLen, e.Width, e.Height, ImageHelper.GetStrideRGB(e.Width, PixelFormat.Format24bppRgb), RAWImageColorSpace.RGB24, 0, TimeSpan.FromSeconds(e.SampleTime), TimeSpan.FromSeconds(e.SampleTime) + TimeSpan.FromMilliseconds(40), TimeSpan.FromSeconds(e.SampleTime), ref updateData, e.SourceStream);
                    this.pipFrameBufferHandler(this, b);

                    if (b.UpdateData)
                    {
                        // Refreshes the copy so the bitmap stage sees the buffer handler's edits.
                        Marshal.Copy(e.Buffer, this.pip5FrameBuffer, 0, e.BufferLen);
                    }
                }

                if (this.pipFrameBitmapHandler != null)
                {
                    try
                    {
                        // The check is written the other way round from stream 4: a mismatched
                        // bitmap is disposed and nulled first, then recreated by the null test
                        // below. The outcome is the same, a 24bpp bitmap matching the frame size.
                        if (this.pip5FrameBitmap != null)
                        {
                            if (this.pip5FrameBitmap.PixelFormat != PixelFormat.Format24bppRgb || this.pip5FrameBitmap.Width != e.Width || this.pip5FrameBitmap.Height != e.Height)
                            {
                                this.pip5FrameBitmap.Dispose();
                                this.pip5FrameBitmap = null;
                            }
                        }

                        if (this.pip5FrameBitmap == null)
                        {
                            this.pip5FrameBitmap = new Bitmap(e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }

                        // Built from the pip5 array, which holds either the pre-handler copy or
                        // the refreshed one.
                        ImageHelper.ByteArrayToBitmap(this.pip5FrameBuffer, e.Width, e.Height, PixelFormat.Format24bppRgb, ref this.pip5FrameBitmap, false);

                        var newFrame = false;
                        var bitmapEvent = new VideoFrameBitmapEventArgs(ref this.pip5FrameBitmap, 0, ref newFrame, e.SampleTime, e.SampleTime, e.SourceStream);
                        this.pipFrameBitmapHandler(this, bitmapEvent);

                        // The write-back replaces the outgoing frame only when the bitmap handler
                        // asks for it.
                        if (bitmapEvent.UpdateData)
                        {
                            ImageHelper.BitmapToIntPtr(this.pip5FrameBitmap, e.Buffer, e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logged and swallowed so the closing flip still runs.
                        this.logger?.Error("FrameBufferCB24SG_PIP5: " + ex.Message);
                    }
                }

                // Second call on the buffer, after both handlers.
                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);
            }
            catch
            {
            }
        }

        #endregion

        #region Video Sample Grabber 6.0

        /// <summary>
        /// Same sequence as stream 4, using the pip6 array and bitmap and tagging frames as
        /// VirtualCam.
        /// </summary>
        private void FrameBufferCB24SG_PIP6(object sender, MediaFramework.Classes.SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                if (this.pipFrameBufferHandler == null && this.pipFrameBitmapHandler == null)
                {
                    return;
                }

                // Frames on this stream are reported as VirtualCam.
                e.SourceStream = VFVideoStreamType.VirtualCam;

                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                if (this.Status != VFVideoCaptureStatus.Work)
                {
                    return;
                }

                if (e.Width == 0 || e.Height == 0)
                {
                    return;
                }

                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);

                // The array is reused while BufferLen stays the same.
                if (this.pip6FrameBuffer == null || this.pip6FrameBuffer.Length != e.BufferLen)
                {
                    this.pip6FrameBuffer = new byte[e.BufferLen];
                }

                if (this.pipFrameBufferHandler != null || this.pipFrameBitmapHandler != null)
                {
                    Marshal.Copy(e.Buffer, this.pip6FrameBuffer, 0, e.BufferLen);
                }

                if (this.pipFrameBufferHandler != null)
                {
                    var updateData = false;
                    // The stop time is again the sample time plus 40 ms.
                    VideoFrameBufferEventArgs b = new VideoFrameBufferEventArgs(e.Buffer, e.BufferLen, e.Width, e.Height, ImageHelper.GetStrideRGB(e.Width, PixelFormat.Format24bppRgb), RAWImageColorSpace.RGB24, 0, TimeSpan.FromSeconds(e.SampleTime), TimeSpan.FromSeconds(e.SampleTime) + TimeSpan.FromMilliseconds(40), TimeSpan.FromSeconds(e.SampleTime), ref updateData, e.SourceStream);
                    this.pipFrameBufferHandler(this, b);

                    if (b.UpdateData)
                    {
                        // Makes buffer-handler edits visible to the bitmap stage.
                        Marshal.Copy(e.Buffer, this.pip6FrameBuffer, 0, e.BufferLen);
                    }
                }

                if (this.pipFrameBitmapHandler != null)
                {
                    try
                    {
                        if (this.pip6FrameBitmap != null)
                        {
                            // Any change in format, width or height disposes the cached bitmap, so
                            // the null test below recreates it at the frame's size.
                            if (this.pip6FrameBitmap.PixelFormat != PixelFormat.Format24bppRgb || this.pip6FrameBitmap.Width != e.Width || this.pip6FrameBitmap.Height != e.Height)
                            {
                                this.pip6FrameBitmap.Dispose();
                                this.pip6FrameBitmap = null;
                            }
                        }

                        if (this.pip6FrameBitmap == null)
                        {
                            this.pip6FrameBitmap = new Bitmap(e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }

                        // Converts from the pip6 array, not from the live pointer.
                        ImageHelper.ByteArrayToBitmap(this.pip6FrameBuffer, e.Width, e.Height, PixelFormat.Format24bppRgb, ref this.pip6FrameBitmap, false);

                        var newFrame = false;
                        var bitmapEvent = new VideoFrameBitmapEventArgs(ref this.pip6FrameBitmap, 0, ref newFrame, e.SampleTime, e.SampleTime, e.SourceStream);
                        this.pipFrameBitmapHandler(this, bitmapEvent);

                        if (bitmapEvent.UpdateData)
                        {
                            // Writes the handler's bitmap back into the native frame.
                            ImageHelper.BitmapToIntPtr(this.pip6FrameBitmap, e.Buffer, e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logged and swallowed, so control still reaches the closing flip.
                        this.logger?.Error("FrameBufferCB24SG_PIP6: " + ex.Message);
                    }
                }

                // Final call on the buffer after both handlers have run.
                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);
            }
            catch
            {
            }
        }

        #endregion
    }
}
