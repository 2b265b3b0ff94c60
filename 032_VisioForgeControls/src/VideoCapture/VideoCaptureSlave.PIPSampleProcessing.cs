namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    using NLog;

    using VisioForge.MediaFramework.Classes;
    using VisioForge.Shared.MFP;
    using VisioForge.Types;

    /// <summary>
    /// Video Capture slave object.
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        ///     CB for V3
        /// </summary>
        /// <param name="e">
        ///     The Sample Grabber.
        /// </param>
        /// <param name="o">
        ///     The Sample Grabber Event Args.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DEQdolST0I(object e, SampleGrabberBufferCBEventArgs o)
        {
            // Frame callback for the "PIP3" source. The frame is flipped for the handlers and
            // flipped back before it returns to the renderer. The outer catch swallows every
            // exception so nothing reaches the sample grabber.
            try
            {
                // check if not needed
                if (this.onVideoFrameBufferHandlers == null && this.onVideoFrameBitmapHandlers == null)
                {
                    // With no buffer or bitmap subscribers, the frame passes through untouched and
                    // unflipped.
                    return;
                }

                // Set before the validity check so every event raised below carries this source
                // label.
                o.SourceName = "PIP3";

                // Has video information been set for our stream
                if ((o.Buffer == IntPtr.Zero) || (this.Status != VFVideoCaptureStatus.vcsStarted) || (o.Width == 0)
                    || (o.Height == 0))
                {
                    // Return before the first flip, so an invalid frame is never left
                    // half-processed in the shared buffer.
                    return;
                }

                // Flip in place inside the renderer's buffer. The matching flip at the end must
                // run on every path that reaches here, or the renderer gets a mirrored frame.
                MFP.FlipHorizontalRGB24(o.Buffer, o.Width, o.Height);

                // fill array
                if ((this.LR2Gi4aGLA == null) || (this.LR2Gi4aGLA.Length != o.BufferLen))
                {
                    // The managed copy is reused across frames and reallocated only when the
                    // sample size changes. For example, 640x480 RGB24 gives a BufferLen of 921600.
                    this.LR2Gi4aGLA = new byte[o.BufferLen];
                }

                // Make copy to use buffer for other purposes
                if ((this.onVideoFrameBufferHandlers != null) || (this.onVideoFrameBitmapHandlers != null))
                {
                    // The handlers work on this managed copy. The native buffer is changed only by
                    // the explicit copy-backs below.
                    Marshal.Copy(o.Buffer, this.LR2Gi4aGLA, 0, o.BufferLen);
                }

                // The byte-array handler runs first. The bitmap below is built from the same
                // array, so it sees any edits made here even when UpdateData stays false.
                if (this.onVideoFrameBufferHandlers != null)
                {
                    bool update = false;
                    // The timestamp is SampleTime times 1000, truncated through int. A SampleTime
                    // of 2.5 gives 2500.
                    var fe = new VideoFrameBufferEventArgs(
                        ref this.LR2Gi4aGLA,
                        o.Width,
                        o.Height,
                        PixelFormat.Format24bppRgb,
                        (long)(int)(o.SampleTime * 1000),
                        0,
                        ref update,
                        o.SourceName);
                    this.onVideoFrameBufferHandlers(this, fe);

                    // Only a handler that sets UpdateData gets its edits written back to the
                    // native frame. Otherwise they stay in the managed copy.
                    if (fe.UpdateData)
                    {
                        Marshal.Copy(this.LR2Gi4aGLA, 0, o.Buffer, o.BufferLen);
                    }
                }

                // Low performance version (event and bitmap is returned)
                if (this.onVideoFrameBitmapHandlers != null)
                {
                    // copy array to bitmap if size identical , or create new one
                    try
                    {
                        // Reuse the cached bitmap while its width, height and format still match
                        // the frame. Otherwise replace it.
                        if ((this.UB6YDvk4Qt == null) || (this.UB6YDvk4Qt.Width != o.Width)
                            || (this.UB6YDvk4Qt.Height != o.Height)
                            || (this.UB6YDvk4Qt.PixelFormat != PixelFormat.Format24bppRgb))
                        {
                            if (this.UB6YDvk4Qt != null)
                            {
                                // Dispose the old bitmap before dropping it so its GDI+ memory is
                                // freed now rather than at finalization.
                                this.UB6YDvk4Qt.Dispose();
                                this.UB6YDvk4Qt = null;
                            }

                            this.UB6YDvk4Qt = new Bitmap(o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }

                        ImageHelper.ByteArrayToBitmap(this.LR2Gi4aGLA, o.Width, o.Height, PixelFormat.Format24bppRgb, ref this.UB6YDvk4Qt);

                        bool update = false;

                        // This event's time values are SampleTime times 1000. A SampleTime of
                        // 2.5 gives 2500.
                        var fe = new VideoFrameBitmapEventArgs(
                            ref this.UB6YDvk4Qt,
                            ref update,
                            (long)(o.SampleTime * 1000),
                            (long)(o.SampleTime * 1000),
                            o.SourceName);

                        this.onVideoFrameBitmapHandlers(this, fe);
                        if (fe.UpdateData)
                        {
                            // Write the handler's bitmap into the native frame only when it asked
                            // for an update. The frame is still in the flipped orientation here.
                            ImageHelper.BitmapToIntPtr(this.UB6YDvk4Qt, o.Buffer, o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures in the bitmap path are caught here so the final flip back still
                        // runs.
                        _logger.Error(nameof(qCZdid7e42) + @" Video Capture (Slave) :" + ex.Message);
                    }
                }

                // the sample relies on this to flip back for the video renderer use
                MFP.FlipHorizontalRGB24(o.Buffer, o.Width, o.Height);
            }
            catch
            {
            }
        }

        /// <summary>
        ///     CB for V3B
        /// </summary>
        /// <param name="e">
        ///     The Sample Grabber.
        /// </param>
        /// <param name="o">
        ///     The Sample Grabber Event Args.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void txgdthSgfv(object e, SampleGrabberBufferCBEventArgs o)
        {
            // Frame callback for the "PIP4" source. Same flow as the other PIP callbacks, using
            // its own array and bitmap fields.
            try
            {
                // check if not needed
                if (this.onVideoFrameBufferHandlers == null && this.onVideoFrameBitmapHandlers == null)
                {
                    return;
                }

                // Set before the validity check so both events carry this label.
                o.SourceName = "PIP4";

                // Has video information been set for our stream
                if ((o.Buffer == IntPtr.Zero) || (this.Status != VFVideoCaptureStatus.vcsStarted) || (o.Width == 0)
                    || (o.Height == 0))
                {
                    return;
                }

                // Flipped here and flipped back at the end. Both flips must stay paired.
                MFP.FlipHorizontalRGB24(o.Buffer, o.Width, o.Height);

                if ((this.o4SGzhxjDF == null) || (this.o4SGzhxjDF.Length != o.BufferLen))
                {
                    // The array is reallocated only when BufferLen changes between frames.
                    this.o4SGzhxjDF = new byte[o.BufferLen];
                }

                // Make copy to use buffer for other purposes
                if ((this.onVideoFrameBufferHandlers != null) || (this.onVideoFrameBitmapHandlers != null))
                {
                    Marshal.Copy(o.Buffer, this.o4SGzhxjDF, 0, o.BufferLen);
                }

                // The byte-array handler runs before the bitmap handler, and its array edits feed
                // the bitmap even without UpdateData.
                if (this.onVideoFrameBufferHandlers != null)
                {
                    bool update = false;
                    // SampleTime times 1000, truncated through int. A SampleTime of 1.25 gives
                    // 1250.
                    var fe = new VideoFrameBufferEventArgs(
                        ref this.o4SGzhxjDF,
                        o.Width,
                        o.Height,
                        PixelFormat.Format24bppRgb,
                        (long)(int)(o.SampleTime * 1000),
                        0,
                        ref update,
                        o.SourceName);
                    this.onVideoFrameBufferHandlers(this, fe);

                    if (fe.UpdateData)
                    {
                        Marshal.Copy(this.o4SGzhxjDF, 0, o.Buffer, o.BufferLen);
                    }
                }

                // Low performance version (event and bitmap is returned)
                if (this.onVideoFrameBitmapHandlers != null)
                {
                    // copy array to bitmap if size identical , or create new one
                    try
                    {
                        // Rebuild the cached bitmap only on a size or format change, disposing the
                        // old one first.
                        if ((this.dmqYda8a6Y == null) || (this.dmqYda8a6Y.Width != o.Width)
                            || (this.dmqYda8a6Y.Height != o.Height)
                            || (this.dmqYda8a6Y.PixelFormat != PixelFormat.Format24bppRgb))
                        {
                            if (this.dmqYda8a6Y != null)
                            {
                                this.dmqYda8a6Y.Dispose();
                                this.dmqYda8a6Y = null;
                            }

                            this.dmqYda8a6Y = new Bitmap(o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }

                        ImageHelper.ByteArrayToBitmap(this.o4SGzhxjDF, o.Width, o.Height, PixelFormat.Format24bppRgb, ref this.dmqYda8a6Y);

                        bool update = false;

                        // SampleTime times 1000 is used for both time arguments.
                        var fe = new VideoFrameBitmapEventArgs(
                            ref this.dmqYda8a6Y,
                            ref update,
                            (long)(o.SampleTime * 1000),
                            (long)(o.SampleTime * 1000),
                            o.SourceName);

                        this.onVideoFrameBitmapHandlers(this, fe);
                        if (fe.UpdateData)
                        {
                            ImageHelper.BitmapToIntPtr(this.dmqYda8a6Y, o.Buffer, o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catching here keeps the closing flip running after a bitmap handler
                        // failure.
                        _logger.Error(nameof(txgdthSgfv) + @" Video Capture (Slave) :" + ex.Message);
                    }
                }

                // the sample relies on this to flip back for the video renderer use
                MFP.FlipHorizontalRGB24(o.Buffer, o.Width, o.Height);
            }
            catch
            {
            }
        }

        /// <summary>
        ///     CB for V4
        /// </summary>
        /// <param name="e">
        ///     The Sample Grabber.
        /// </param>
        /// <param name="o">
        ///     The Sample Grabber Event Args.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void qCZdid7e42(object e, SampleGrabberBufferCBEventArgs o)
        {
            // Frame callback for the "PIP5" source, with its own reusable array and bitmap.
            try
            {
                // check if not needed
                if (this.onVideoFrameBufferHandlers == null && this.onVideoFrameBitmapHandlers == null)
                {
                    return;
                }

                // The label is assigned before the frame is validated.
                o.SourceName = "PIP5";

                // Has video information been set for our stream
                if ((o.Buffer == IntPtr.Zero) || (this.Status != VFVideoCaptureStatus.vcsStarted) || (o.Width == 0)
                    || (o.Height == 0))
                {
                    return;
                }

                // The first of two in-place flips. The closing flip restores the renderer's
                // orientation.
                MFP.FlipHorizontalRGB24(o.Buffer, o.Width, o.Height);

                if ((this.MS2YaSfd8K == null) || (this.MS2YaSfd8K.Length != o.BufferLen))
                {
                    // A new array is allocated only when the frame byte length differs from the
                    // cached one.
                    this.MS2YaSfd8K = new byte[o.BufferLen];
                }

                // Make copy to use buffer for other purposes
                if ((this.onVideoFrameBufferHandlers != null) || (this.onVideoFrameBitmapHandlers != null))
                {
                    Marshal.Copy(o.Buffer, this.MS2YaSfd8K, 0, o.BufferLen);
                }

                if (this.onVideoFrameBufferHandlers != null)
                {
                    bool update = false;
                    // SampleTime times 1000 through int. A SampleTime of 3.0 gives 3000.
                    var fe = new VideoFrameBufferEventArgs(
                        ref this.MS2YaSfd8K,
                        o.Width,
                        o.Height,
                        PixelFormat.Format24bppRgb,
                        (long)(int)(o.SampleTime * 1000),
                        0,
                        ref update,
                        o.SourceName);
                    this.onVideoFrameBufferHandlers(this, fe);

                    // Native memory is overwritten only on request.
                    if (fe.UpdateData)
                    {
                        Marshal.Copy(this.MS2YaSfd8K, 0, o.Buffer, o.BufferLen);
                    }
                }

                // Low performance version (event and bitmap is returned)
                if (this.onVideoFrameBitmapHandlers != null)
                {
                    // copy array to bitmap if size identical , or create new one
                    try
                    {
                        // Replace the cached bitmap when dimensions or format no longer match the
                        // incoming frame.
                        if ((this.MrIYWw6tSx == null) || (this.MrIYWw6tSx.Width != o.Width)
                            || (this.MrIYWw6tSx.Height != o.Height)
                            || (this.MrIYWw6tSx.PixelFormat != PixelFormat.Format24bppRgb))
                        {
                            if (this.MrIYWw6tSx != null)
                            {
                                this.MrIYWw6tSx.Dispose();
                                this.MrIYWw6tSx = null;
                            }

                            this.MrIYWw6tSx = new Bitmap(o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }

                        ImageHelper.ByteArrayToBitmap(this.MS2YaSfd8K, o.Width, o.Height, PixelFormat.Format24bppRgb, ref this.MrIYWw6tSx);

                        bool update = false;

                        // Both time values are SampleTime times 1000.
                        var fe = new VideoFrameBitmapEventArgs(
                            ref this.MrIYWw6tSx,
                            ref update,
                            (long)(o.SampleTime * 1000),
                            (long)(o.SampleTime * 1000),
                            o.SourceName);

                        this.onVideoFrameBitmapHandlers(this, fe);
                        if (fe.UpdateData)
                        {
                            ImageHelper.BitmapToIntPtr(this.MrIYWw6tSx, o.Buffer, o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logged and contained so the closing flip still happens.
                        _logger.Error(nameof(qCZdid7e42) + @" Video Capture (Slave) :" + ex.Message);
                    }
                }

                // the sample relies on this to flip back for the video renderer use
                MFP.FlipHorizontalRGB24(o.Buffer, o.Width, o.Height);
            }
            catch
            {
            }
        }

        /// <summary>
        ///     CB for V6
        /// </summary>
        /// <param name="e">
        ///     The Sample Grabber.
        /// </param>
        /// <param name="o">
        ///     The Sample Grabber Event Args.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HASdzkNC2T(object e, SampleGrabberBufferCBEventArgs o)
        {
            // Frame callback for the "PIP6" source, with its own reusable array and bitmap.
            try
            {
                // check if not needed
                if (this.onVideoFrameBufferHandlers == null && this.onVideoFrameBitmapHandlers == null)
                {
                    return;
                }

                // The label is set before the validity check.
                o.SourceName = "PIP6";

                // Has video information been set for our stream
                if ((o.Buffer == IntPtr.Zero) || (this.Status != VFVideoCaptureStatus.vcsStarted) || (o.Width == 0)
                    || (o.Height == 0))
                {
                    return;
                }

                // Paired with the flip back at the end of the try block.
                MFP.FlipHorizontalRGB24(o.Buffer, o.Width, o.Height);

                // fill array
                if ((this.TFWY5yPoEg == null) || (this.TFWY5yPoEg.Length != o.BufferLen))
                {
                    // The cached array is resized only when BufferLen changes.
                    this.TFWY5yPoEg = new byte[o.BufferLen];
                }

                // Make copy to use buffer for other purposes
                if ((this.onVideoFrameBufferHandlers != null) || (this.onVideoFrameBitmapHandlers != null))
                {
                    Marshal.Copy(o.Buffer, this.TFWY5yPoEg, 0, o.BufferLen);
                }

                if (this.onVideoFrameBufferHandlers != null)
                {
                    bool update = false;
                    // SampleTime times 1000, truncated through int.
                    var fe = new VideoFrameBufferEventArgs(
                        ref this.TFWY5yPoEg,
                        o.Width,
                        o.Height,
                        PixelFormat.Format24bppRgb,
                        (long)(int)(o.SampleTime * 1000),
                        0,
                        ref update,
                        o.SourceName);
                    this.onVideoFrameBufferHandlers(this, fe);

                    if (fe.UpdateData)
                    {
                        Marshal.Copy(this.TFWY5yPoEg, 0, o.Buffer, o.BufferLen);
                    }
                }

                // Low performance version (event and bitmap is returned)
                if (this.onVideoFrameBitmapHandlers != null)
                {
                    // copy array to bitmap if size identical , or create new one
                    try
                    {
                        // Reuse the bitmap unless the size or pixel format changed.
                        if ((this.hmvYIiQYDU == null) || (this.hmvYIiQYDU.Width != o.Width)
                            || (this.hmvYIiQYDU.Height != o.Height)
                            || (this.hmvYIiQYDU.PixelFormat != PixelFormat.Format24bppRgb))
                        {
                            if (this.hmvYIiQYDU != null)
                            {
                                this.hmvYIiQYDU.Dispose();
                                this.hmvYIiQYDU = null;
                            }

                            this.hmvYIiQYDU = new Bitmap(o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }

                        ImageHelper.ByteArrayToBitmap(this.TFWY5yPoEg, o.Width, o.Height, PixelFormat.Format24bppRgb, ref this.hmvYIiQYDU);

                        bool update = false;

                        var fe = new VideoFrameBitmapEventArgs(
                            ref this.hmvYIiQYDU,
                            ref update,
                            (long)(o.SampleTime * 1000),
                            (long)(o.SampleTime * 1000),
                            o.SourceName);

                        this.onVideoFrameBitmapHandlers(this, fe);
                        if (fe.UpdateData)
                        {
                            // Bitmap edits reach the native frame only when UpdateData is set.
                            ImageHelper.BitmapToIntPtr(this.hmvYIiQYDU, o.Buffer, o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Contained so the closing flip still runs.
                        _logger.Error(nameof(qCZdid7e42) + @" Video Capture (Slave) :" + ex.Message);
                    }
                }

                // the sample relies on this to flip back for the video renderer use
                MFP.FlipHorizontalRGB24(o.Buffer, o.Width, o.Height);
            }
            catch
            {
            }
        }

        /// <summary>
        ///     CB for V7
        /// </summary>
        /// <param name="e">
        ///     The Sample Grabber.
        /// </param>
        /// <param name="o">
        ///     The Sample Grabber Event Args.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void rR5Wa9wpA6(object e, SampleGrabberBufferCBEventArgs o)
        {
            // Frame callback for the "PIP7" source, with its own reusable array and bitmap.
            try
            {
                // check if not needed
                if (this.onVideoFrameBufferHandlers == null && this.onVideoFrameBitmapHandlers == null)
                {
                    return;
                }

                // The label is set before the validity check.
                o.SourceName = "PIP7";

                // Has video information been set for our stream
                if ((o.Buffer == IntPtr.Zero) || (this.Status != VFVideoCaptureStatus.vcsStarted) || (o.Width == 0)
                    || (o.Height == 0))
                {
                    return;
                }

                // Paired with the flip back at the end. Removing either flip leaves the rendered
                // frame mirrored.
                MFP.FlipHorizontalRGB24(o.Buffer, o.Width, o.Height);

                // fill array
                if ((this.PUrYpAiq0Q == null) || (this.PUrYpAiq0Q.Length != o.BufferLen))
                {
                    // The cached array is resized only when BufferLen changes.
                    this.PUrYpAiq0Q = new byte[o.BufferLen];
                }

                // Make copy to use buffer for other purposes
                if ((this.onVideoFrameBufferHandlers != null) || (this.onVideoFrameBitmapHandlers != null))
                {
                    Marshal.Copy(o.Buffer, this.PUrYpAiq0Q, 0, o.BufferLen);
                }

                if (this.onVideoFrameBufferHandlers != null)
                {
                    bool update = false;
                    // SampleTime times 1000, truncated through int.
                    var fe = new VideoFrameBufferEventArgs(
                        ref this.PUrYpAiq0Q,
                        o.Width,
                        o.Height,
                        PixelFormat.Format24bppRgb,
                        (long)(int)(o.SampleTime * 1000),
                        0,
                        ref update,
                        o.SourceName);
                    this.onVideoFrameBufferHandlers(this, fe);

                    if (fe.UpdateData)
                    {
                        Marshal.Copy(this.PUrYpAiq0Q, 0, o.Buffer, o.BufferLen);
                    }
                }

                // Low performance version (event and bitmap is returned)
                if (this.onVideoFrameBitmapHandlers != null)
                {
                    // copy array to bitmap if size identical , or create new one
                    try
                    {
                        // Reuse the bitmap unless the size or pixel format changed, disposing the
                        // old one first.
                        if ((this.krYYGW779v == null) || (this.krYYGW779v.Width != o.Width)
                            || (this.krYYGW779v.Height != o.Height)
                            || (this.krYYGW779v.PixelFormat != PixelFormat.Format24bppRgb))
                        {
                            if (this.krYYGW779v != null)
                            {
                                this.krYYGW779v.Dispose();
                                this.krYYGW779v = null;
                            }

                            this.krYYGW779v = new Bitmap(o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }

                        ImageHelper.ByteArrayToBitmap(this.PUrYpAiq0Q, o.Width, o.Height, PixelFormat.Format24bppRgb, ref this.krYYGW779v);

                        bool update = false;

                        var fe = new VideoFrameBitmapEventArgs(
                            ref this.krYYGW779v,
                            ref update,
                            (long)(o.SampleTime * 1000),
                            (long)(o.SampleTime * 1000),
                            o.SourceName);

                        this.onVideoFrameBitmapHandlers(this, fe);
                        if (fe.UpdateData)
                        {
                            // Bitmap edits reach the native frame only when UpdateData is set.
                            ImageHelper.BitmapToIntPtr(this.krYYGW779v, o.Buffer, o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Contained so the closing flip still runs.
                        _logger.Error(nameof(qCZdid7e42) + @" Video Capture (Slave) :" + ex.Message);
                    }
                }

                // the sample relies on this to flip back for the video renderer use
                MFP.FlipHorizontalRGB24(o.Buffer, o.Width, o.Height);
            }
            catch
            {
            }
        }
    }
}
