/*
 * Handles video frames from five picture-in-picture sample grabber callbacks, PIP3 through PIP7,
 * on the slave capture object. Each callback tags the frame with its source name and skips it
 * unless the object is started and the frame has a buffer and a nonzero size. It then applies
 * FlipHorizontalRGB24 to the native buffer, copies the buffer into a per-source managed array, and
 * raises the buffer event and then the bitmap event. Handlers may set UpdateData to have their
 * changes written back, and the same flip call runs again before the method returns. All five
 * methods share the registered handlers and the Status value, but each keeps its own buffer and
 * bitmap fields.
 */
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
        private void OnPIP3SampleProcessing(object e, SampleGrabberBufferCBEventArgs o)
        {
            // All work sits in a try with an empty catch. An exception from any step ends handling
            // of this frame inside this method and is not passed back to the sample grabber that
            // raised it.
            try
            {
                // check if not needed
                if (this.onVideoFrameBufferHandlers == null && this.onVideoFrameBitmapHandlers == null)
                {
                    // With no subscriber to either frame event there is nothing to deliver. The
                    // frame is left exactly as it arrived, and the name and flip steps are skipped
                    // too.
                    return;
                }

                // This is set before the frame checks below, so even a skipped frame carries the
                // name. Both event args pass it on, so a shared handler can tell which source a
                // frame came from.
                o.SourceName = "PIP3";

                // Has video information been set for our stream
                if ((o.Buffer == IntPtr.Zero) || (this.Status != VFVideoCaptureStatus.vcsStarted) || (o.Width == 0)
                    || (o.Height == 0))
                {
                    // Returning here, before the first flip call, leaves the native buffer
                    // untouched. Frames that arrive while the object is not started, or before a
                    // size is known, pass through unchanged.
                    return;
                }

                // Handlers see the pixels as left by this call, and the matching call at the end
                // of the method runs it again on the same buffer. Code added between the two must
                // not return early, or only one of the calls would run.
                MFP.FlipHorizontalRGB24(o.Buffer, o.Width, o.Height);

                // fill array
                if ((this.pip3FrameBuffer == null) || (this.pip3FrameBuffer.Length != o.BufferLen))
                {
                    // The array is kept in a field and reused while the buffer length stays the
                    // same. If BufferLen changes, say from 921600 to 2764800, a new 2764800-byte
                    // array replaces it on that frame.
                    this.pip3FrameBuffer = new byte[o.BufferLen];
                }

                // Make copy to use buffer for other purposes
                if ((this.onVideoFrameBufferHandlers != null) || (this.onVideoFrameBitmapHandlers != null))
                {
                    // Handlers get this managed copy rather than the native pointer. Their edits
                    // stay out of the grabber's memory until a write-back is requested.
                    Marshal.Copy(o.Buffer, this.pip3FrameBuffer, 0, o.BufferLen);
                }

                if (this.onVideoFrameBufferHandlers != null)
                {
                    bool update = false;
                    // The timestamp is SampleTime times 1000, truncated to int: a SampleTime of
                    // 0.0337 gives 33.7, which becomes 33. The argument after it is passed as 0.
                    var fe = new VideoFrameBufferEventArgs(
                        ref this.pip3FrameBuffer,
                        o.Width,
                        o.Height,
                        PixelFormat.Format24bppRgb,
                        (int)(o.SampleTime * 1000),
                        0,
                        ref update,
                        o.SourceName);
                    // Every subscribed buffer handler runs here, on the grabber's calling thread,
                    // and receives the field's array by reference together with the update flag.
                    this.onVideoFrameBufferHandlers(this, fe);

                    // Only a handler that sets UpdateData causes the copy back. Without it, edits
                    // to the array never reach the native buffer, but the bitmap below is still
                    // built from this array.
                    if (fe.UpdateData)
                    {
                        Marshal.Copy(this.pip3FrameBuffer, 0, o.Buffer, o.BufferLen);
                    }
                }

                // Low performance version (event and bitmap is returned)
                if (this.onVideoFrameBitmapHandlers != null)
                {
                    // copy array to bitmap if size identical , or create new one
                    try
                    {
                        // The bitmap is rebuilt only when it is missing or when its width, height
                        // or pixel format no longer match the frame, so a steady stream reuses one
                        // bitmap.
                        if ((this.pip3FrameBitmap == null) || (this.pip3FrameBitmap.Width != o.Width)
                            || (this.pip3FrameBitmap.Height != o.Height)
                            || (this.pip3FrameBitmap.PixelFormat != PixelFormat.Format24bppRgb))
                        {
                            if (this.pip3FrameBitmap != null)
                            {
                                // The old bitmap is disposed before it is replaced, so its GDI+
                                // resources are freed now rather than left for finalization.
                                this.pip3FrameBitmap.Dispose();
                                this.pip3FrameBitmap = null;
                            }

                            this.pip3FrameBitmap = new Bitmap(o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }

                        // The bitmap is filled from the same array the buffer handlers received.
                        // Any in-place edits they made therefore appear here, whether or not they
                        // set UpdateData.
                        ImageHelper.ByteArrayToBitmap(this.pip3FrameBuffer, o.Width, o.Height, PixelFormat.Format24bppRgb, ref this.pip3FrameBitmap);

                        bool update = false;

                        // This event's time values are SampleTime times 1000. A SampleTime of
                        // 2.5 gives 2500.
                        var fe = new VideoFrameBitmapEventArgs(
                            ref this.pip3FrameBitmap,
                            ref update,
                            (long)(o.SampleTime * 1000),
                            (long)(o.SampleTime * 1000),
                            o.SourceName);

                        // Bitmap handlers run only after all buffer handlers, and they receive the
                        // field's bitmap by reference.
                        this.onVideoFrameBitmapHandlers(this, fe);
                        if (fe.UpdateData)
                        {
                            // Writes the bitmap's pixels straight into the native buffer at the
                            // frame's size and 24-bit format. This replaces anything the buffer
                            // handlers wrote back earlier.
                            ImageHelper.BitmapToIntPtr(this.pip3FrameBitmap, o.Buffer, o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(nameof(OnPIP5SampleProcessing) + @" Video Capture (Slave) :" + ex.Message);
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
        private void OnPIP4SampleProcessing(object e, SampleGrabberBufferCBEventArgs o)
        {
            // Same flow as the PIP3 callback. Only the source name and the pip4 buffer and bitmap
            // fields differ.
            try
            {
                // check if not needed
                if (this.onVideoFrameBufferHandlers == null && this.onVideoFrameBitmapHandlers == null)
                {
                    return;
                }

                // Tags the frame before validation, so handlers subscribed to several sources can
                // tell this stream apart.
                o.SourceName = "PIP4";

                // Has video information been set for our stream
                if ((o.Buffer == IntPtr.Zero) || (this.Status != VFVideoCaptureStatus.vcsStarted) || (o.Width == 0)
                    || (o.Height == 0))
                {
                    return;
                }

                // This first flip happens only after every guard has passed, so the closing flip
                // below always has a partner on a normal run.
                MFP.FlipHorizontalRGB24(o.Buffer, o.Width, o.Height);

                if ((this.pip4FrameBuffer == null) || (this.pip4FrameBuffer.Length != o.BufferLen))
                {
                    // The array is reallocated only on the first frame or when the reported length
                    // changes. Otherwise the same array is overwritten each frame.
                    this.pip4FrameBuffer = new byte[o.BufferLen];
                }

                // Make copy to use buffer for other purposes
                if ((this.onVideoFrameBufferHandlers != null) || (this.onVideoFrameBitmapHandlers != null))
                {
                    // Exactly BufferLen bytes are copied, which matches the array length set just
                    // above.
                    Marshal.Copy(o.Buffer, this.pip4FrameBuffer, 0, o.BufferLen);
                }

                if (this.onVideoFrameBufferHandlers != null)
                {
                    bool update = false;
                    // The integer timestamp truncates: a SampleTime of 12.0456 gives 12045.6,
                    // passed as 12045.
                    var fe = new VideoFrameBufferEventArgs(
                        ref this.pip4FrameBuffer,
                        o.Width,
                        o.Height,
                        PixelFormat.Format24bppRgb,
                        (int)(o.SampleTime * 1000),
                        0,
                        ref update,
                        o.SourceName);
                    this.onVideoFrameBufferHandlers(this, fe);

                    // The write-back copies the whole array over the native buffer, so whatever
                    // the array holds after the handlers return becomes the frame's content.
                    if (fe.UpdateData)
                    {
                        Marshal.Copy(this.pip4FrameBuffer, 0, o.Buffer, o.BufferLen);
                    }
                }

                // Low performance version (event and bitmap is returned)
                if (this.onVideoFrameBitmapHandlers != null)
                {
                    // copy array to bitmap if size identical , or create new one
                    try
                    {
                        // Any mismatch in width, height or format triggers a new 24-bit bitmap
                        // sized to the current frame.
                        if ((this.pip4FrameBitmap == null) || (this.pip4FrameBitmap.Width != o.Width)
                            || (this.pip4FrameBitmap.Height != o.Height)
                            || (this.pip4FrameBitmap.PixelFormat != PixelFormat.Format24bppRgb))
                        {
                            if (this.pip4FrameBitmap != null)
                            {
                                // The field is cleared right after disposal, so it never points at
                                // a disposed bitmap if the allocation below throws.
                                this.pip4FrameBitmap.Dispose();
                                this.pip4FrameBitmap = null;
                            }

                            this.pip4FrameBitmap = new Bitmap(o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }

                        // The pixels come from the managed array, not from the native buffer, so
                        // this array must be filled before this call.
                        ImageHelper.ByteArrayToBitmap(this.pip4FrameBuffer, o.Width, o.Height, PixelFormat.Format24bppRgb, ref this.pip4FrameBitmap);

                        bool update = false;

                        // SampleTime times 1000 is used for both time arguments.
                        var fe = new VideoFrameBitmapEventArgs(
                            ref this.pip4FrameBitmap,
                            ref update,
                            (long)(o.SampleTime * 1000),
                            (long)(o.SampleTime * 1000),
                            o.SourceName);

                        // Handlers may edit the bitmap; the flag they set decides whether those
                        // edits reach the native frame.
                        this.onVideoFrameBitmapHandlers(this, fe);
                        if (fe.UpdateData)
                        {
                            // The bitmap is converted back to raw 24-bit data written at the
                            // native pointer, using the frame's width and height.
                            ImageHelper.BitmapToIntPtr(this.pip4FrameBitmap, o.Buffer, o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in the bitmap stage is logged here and not rethrown. The
                        // closing flip call below therefore still runs.
                        _logger.Error(nameof(OnPIP4SampleProcessing) + @" Video Capture (Slave) :" + ex.Message);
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
        private void OnPIP5SampleProcessing(object e, SampleGrabberBufferCBEventArgs o)
        {
            // Same flow as the other PIP callbacks, using the pip5 fields and the PIP5 name.
            try
            {
                // check if not needed
                if (this.onVideoFrameBufferHandlers == null && this.onVideoFrameBitmapHandlers == null)
                {
                    return;
                }

                // This value travels in both event args raised below.
                o.SourceName = "PIP5";

                // Has video information been set for our stream
                if ((o.Buffer == IntPtr.Zero) || (this.Status != VFVideoCaptureStatus.vcsStarted) || (o.Width == 0)
                    || (o.Height == 0))
                {
                    return;
                }

                // The frame is only touched after the object status, pointer and size checks above
                // have all passed.
                MFP.FlipHorizontalRGB24(o.Buffer, o.Width, o.Height);

                if ((this.pip5FrameBuffer == null) || (this.pip5FrameBuffer.Length != o.BufferLen))
                {
                    // Allocation follows BufferLen alone, so the array length always equals the
                    // byte count copied in and out below.
                    this.pip5FrameBuffer = new byte[o.BufferLen];
                }

                // Make copy to use buffer for other purposes
                if ((this.onVideoFrameBufferHandlers != null) || (this.onVideoFrameBitmapHandlers != null))
                {
                    // This snapshot is what both events expose. The native buffer keeps its own
                    // pixels until a handler asks for an update.
                    Marshal.Copy(o.Buffer, this.pip5FrameBuffer, 0, o.BufferLen);
                }

                if (this.onVideoFrameBufferHandlers != null)
                {
                    bool update = false;
                    // The frame is described as 24 bits per pixel RGB with the width and height
                    // from the grabber. The timestamp is SampleTime in milliseconds, cast to int.
                    var fe = new VideoFrameBufferEventArgs(
                        ref this.pip5FrameBuffer,
                        o.Width,
                        o.Height,
                        PixelFormat.Format24bppRgb,
                        (int)(o.SampleTime * 1000),
                        0,
                        ref update,
                        o.SourceName);
                    // All buffer handlers run before any bitmap is built, so the bitmap reflects
                    // their in-place changes to the array.
                    this.onVideoFrameBufferHandlers(this, fe);

                    if (fe.UpdateData)
                    {
                        // This runs only when UpdateData is set, and it overwrites the native
                        // buffer with all BufferLen bytes of the array.
                        Marshal.Copy(this.pip5FrameBuffer, 0, o.Buffer, o.BufferLen);
                    }
                }

                // Low performance version (event and bitmap is returned)
                if (this.onVideoFrameBitmapHandlers != null)
                {
                    // copy array to bitmap if size identical , or create new one
                    try
                    {
                        // When the frame size changes from 640 by 480 to 1280 by 720, this check
                        // fails once and a 1280 by 720 bitmap is created. Later frames reuse it.
                        if ((this.pip5FrameBitmap == null) || (this.pip5FrameBitmap.Width != o.Width)
                            || (this.pip5FrameBitmap.Height != o.Height)
                            || (this.pip5FrameBitmap.PixelFormat != PixelFormat.Format24bppRgb))
                        {
                            if (this.pip5FrameBitmap != null)
                            {
                                this.pip5FrameBitmap.Dispose();
                                this.pip5FrameBitmap = null;
                            }

                            this.pip5FrameBitmap = new Bitmap(o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }

                        // The conversion writes into the existing bitmap through the ref argument.
                        ImageHelper.ByteArrayToBitmap(this.pip5FrameBuffer, o.Width, o.Height, PixelFormat.Format24bppRgb, ref this.pip5FrameBitmap);

                        bool update = false;

                        // Both time values are SampleTime times 1000.
                        var fe = new VideoFrameBitmapEventArgs(
                            ref this.pip5FrameBitmap,
                            ref update,
                            (long)(o.SampleTime * 1000),
                            (long)(o.SampleTime * 1000),
                            o.SourceName);

                        // The bitmap handlers receive the same source name as the buffer handlers
                        // did for this frame.
                        this.onVideoFrameBitmapHandlers(this, fe);
                        if (fe.UpdateData)
                        {
                            // The native buffer is written only when a bitmap handler sets
                            // UpdateData. Otherwise the bitmap is just a copy for viewing.
                            ImageHelper.BitmapToIntPtr(this.pip5FrameBitmap, o.Buffer, o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(nameof(OnPIP5SampleProcessing) + @" Video Capture (Slave) :" + ex.Message);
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
        private void OnPIP6SampleProcessing(object e, SampleGrabberBufferCBEventArgs o)
        {
            // Same flow as the other PIP callbacks, using the pip6 fields and the PIP6 name.
            try
            {
                // check if not needed
                if (this.onVideoFrameBufferHandlers == null && this.onVideoFrameBitmapHandlers == null)
                {
                    return;
                }

                // The name is set on the grabber's args object itself, so it stays on that object
                // after this method returns.
                o.SourceName = "PIP6";

                // Has video information been set for our stream
                if ((o.Buffer == IntPtr.Zero) || (this.Status != VFVideoCaptureStatus.vcsStarted) || (o.Width == 0)
                    || (o.Height == 0))
                {
                    return;
                }

                // The flip runs in place on the native buffer, so the copy into the array below
                // sees the flipped pixels.
                MFP.FlipHorizontalRGB24(o.Buffer, o.Width, o.Height);

                // fill array
                if ((this.pip6FrameBuffer == null) || (this.pip6FrameBuffer.Length != o.BufferLen))
                {
                    // A field rather than a local array is used, so the memory is kept across
                    // frames and only replaced on a length change.
                    this.pip6FrameBuffer = new byte[o.BufferLen];
                }

                // Make copy to use buffer for other purposes
                if ((this.onVideoFrameBufferHandlers != null) || (this.onVideoFrameBitmapHandlers != null))
                {
                    // This copy is what the handlers see. Without it the array would still hold
                    // the previous frame.
                    Marshal.Copy(o.Buffer, this.pip6FrameBuffer, 0, o.BufferLen);
                }

                if (this.onVideoFrameBufferHandlers != null)
                {
                    bool update = false;
                    // The event gets a reference to the field, together with the width, height,
                    // format, millisecond timestamp and source name for this frame.
                    var fe = new VideoFrameBufferEventArgs(
                        ref this.pip6FrameBuffer,
                        o.Width,
                        o.Height,
                        PixelFormat.Format24bppRgb,
                        (int)(o.SampleTime * 1000),
                        0,
                        ref update,
                        o.SourceName);
                    // Handlers run synchronously, so the frame stays with this callback until they
                    // all return.
                    this.onVideoFrameBufferHandlers(this, fe);

                    if (fe.UpdateData)
                    {
                        // Writing back before the bitmap stage means bitmap handlers and the
                        // native buffer agree on the pixels at that point.
                        Marshal.Copy(this.pip6FrameBuffer, 0, o.Buffer, o.BufferLen);
                    }
                }

                // Low performance version (event and bitmap is returned)
                if (this.onVideoFrameBitmapHandlers != null)
                {
                    // copy array to bitmap if size identical , or create new one
                    try
                    {
                        // Any mismatch in width, height or format triggers a new 24-bit bitmap
                        // sized to the current frame.
                        if ((this.pip6FrameBitmap == null) || (this.pip6FrameBitmap.Width != o.Width)
                            || (this.pip6FrameBitmap.Height != o.Height)
                            || (this.pip6FrameBitmap.PixelFormat != PixelFormat.Format24bppRgb))
                        {
                            if (this.pip6FrameBitmap != null)
                            {
                                this.pip6FrameBitmap.Dispose();
                                this.pip6FrameBitmap = null;
                            }

                            // The new bitmap matches the frame's dimensions and the 24-bit format
                            // that the later conversions assume.
                            this.pip6FrameBitmap = new Bitmap(o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }

                        // The array holds BufferLen bytes from this frame and is converted using
                        // the frame's width and height.
                        ImageHelper.ByteArrayToBitmap(this.pip6FrameBuffer, o.Width, o.Height, PixelFormat.Format24bppRgb, ref this.pip6FrameBitmap);

                        bool update = false;

                        // Both time arguments get the same value, SampleTime times 1000 cast to
                        // long: 3.25 gives 3250.
                        var fe = new VideoFrameBitmapEventArgs(
                            ref this.pip6FrameBitmap,
                            ref update,
                            (long)(o.SampleTime * 1000),
                            (long)(o.SampleTime * 1000),
                            o.SourceName);

                        // Every subscribed bitmap handler runs in turn on this thread.
                        this.onVideoFrameBitmapHandlers(this, fe);
                        if (fe.UpdateData)
                        {
                            // The bitmap's pixels replace the native frame only when a handler
                            // asked for it.
                            ImageHelper.BitmapToIntPtr(this.pip6FrameBitmap, o.Buffer, o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(nameof(OnPIP5SampleProcessing) + @" Video Capture (Slave) :" + ex.Message);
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
        private void OnPIP7SampleProcessing(object e, SampleGrabberBufferCBEventArgs o)
        {
            // Same flow as the other PIP callbacks, using the pip7 fields and the PIP7 name.
            try
            {
                // check if not needed
                if (this.onVideoFrameBufferHandlers == null && this.onVideoFrameBitmapHandlers == null)
                {
                    return;
                }

                // Identifies this stream in both events raised below.
                o.SourceName = "PIP7";

                // Has video information been set for our stream
                if ((o.Buffer == IntPtr.Zero) || (this.Status != VFVideoCaptureStatus.vcsStarted) || (o.Width == 0)
                    || (o.Height == 0))
                {
                    return;
                }

                // The closing flip at the end of the method runs the same call again on this
                // buffer before the frame leaves.
                MFP.FlipHorizontalRGB24(o.Buffer, o.Width, o.Height);

                // fill array
                if ((this.pip7FrameBuffer == null) || (this.pip7FrameBuffer.Length != o.BufferLen))
                {
                    // The array is sized from the grabber's reported length, not from width and
                    // height, so each copy below moves exactly that many bytes.
                    this.pip7FrameBuffer = new byte[o.BufferLen];
                }

                // Make copy to use buffer for other purposes
                if ((this.onVideoFrameBufferHandlers != null) || (this.onVideoFrameBitmapHandlers != null))
                {
                    // Snapshot of the flipped frame, shared by both events raised below.
                    Marshal.Copy(o.Buffer, this.pip7FrameBuffer, 0, o.BufferLen);
                }

                if (this.onVideoFrameBufferHandlers != null)
                {
                    bool update = false;
                    // The millisecond timestamp is truncated to int: 0.0337 seconds gives 33.
                    var fe = new VideoFrameBufferEventArgs(
                        ref this.pip7FrameBuffer,
                        o.Width,
                        o.Height,
                        PixelFormat.Format24bppRgb,
                        (int)(o.SampleTime * 1000),
                        0,
                        ref update,
                        o.SourceName);
                    // Handlers receive the pip7 array by reference along with the update flag,
                    // which starts as false.
                    this.onVideoFrameBufferHandlers(this, fe);

                    if (fe.UpdateData)
                    {
                        // All BufferLen bytes of the array replace the native buffer, so partial
                        // edits still rewrite the whole frame.
                        Marshal.Copy(this.pip7FrameBuffer, 0, o.Buffer, o.BufferLen);
                    }
                }

                // Low performance version (event and bitmap is returned)
                if (this.onVideoFrameBitmapHandlers != null)
                {
                    // copy array to bitmap if size identical , or create new one
                    try
                    {
                        // The bitmap is kept across frames and replaced only when its size or
                        // format stops matching.
                        if ((this.pip7FrameBitmap == null) || (this.pip7FrameBitmap.Width != o.Width)
                            || (this.pip7FrameBitmap.Height != o.Height)
                            || (this.pip7FrameBitmap.PixelFormat != PixelFormat.Format24bppRgb))
                        {
                            if (this.pip7FrameBitmap != null)
                            {
                                this.pip7FrameBitmap.Dispose();
                                this.pip7FrameBitmap = null;
                            }

                            this.pip7FrameBitmap = new Bitmap(o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }

                        // The bitmap is refilled on every frame from the array, including any
                        // edits the buffer handlers made to it.
                        ImageHelper.ByteArrayToBitmap(this.pip7FrameBuffer, o.Width, o.Height, PixelFormat.Format24bppRgb, ref this.pip7FrameBitmap);

                        bool update = false;

                        // Both time values equal SampleTime in milliseconds, cast to long.
                        var fe = new VideoFrameBitmapEventArgs(
                            ref this.pip7FrameBitmap,
                            ref update,
                            (long)(o.SampleTime * 1000),
                            (long)(o.SampleTime * 1000),
                            o.SourceName);

                        // Bitmap handlers run after the buffer stage, so they see the frame as the
                        // buffer handlers left it in the array.
                        this.onVideoFrameBitmapHandlers(this, fe);
                        if (fe.UpdateData)
                        {
                            // The bitmap is written back to the native buffer only on request. The
                            // final flip then runs on the written data.
                            ImageHelper.BitmapToIntPtr(this.pip7FrameBitmap, o.Buffer, o.Width, o.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(nameof(OnPIP5SampleProcessing) + @" Video Capture (Slave) :" + ex.Message);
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
