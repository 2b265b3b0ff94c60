/*
 * Handles picture-in-picture sources. One method moves a screen-capture source and switches its
 * mouse-cursor capture. Three sample-grabber callbacks handle raw RGB24 frames from the first,
 * second and third PIP sources. Each callback tags the frame with its PIP stream and flips the
 * native buffer. It then keeps a managed copy in its own byte array and passes the frame to the
 * shared buffer handler, then as a cached Bitmap to the shared bitmap handler. The three callbacks
 * share the two handler fields and the logger, but each owns its buffer and bitmap fields, so the
 * streams never overwrite each other's cache.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        // for PIP
        public bool PIP_Sources_ScreenSource_Update(int index, int left, int top, bool grabMouseCursor)
        {
            // Any exception becomes false instead of reaching the caller. Examples are an index of
            // 0 or less hitting the list indexer, or a source filter that is not a DSScreenSource
            // at the cast.
            try
            {
                // The index is 1-based. With three sources, 1 to 3 pass and map to items 0 to 2,
                // while 4 fails here and returns false.
                if (index <= _mixerSources.Count)
                {
                    var item = this._mixerSources[index - 1];

                    // Only sources with screen settings are screen sources; any other kind returns
                    // false without changes.
                    if (item.ScreenSettings() != null)
                    {
                        // The stored settings are written first so the source keeps the new
                        // values, then the same left, top and cursor choice are pushed into the
                        // live filter below.
                        item.ScreenSettings().Left = left;
                        item.ScreenSettings().Top = top;
                        this.SetScreenGrabMouseCursor(item.ScreenSettings(), grabMouseCursor);

                        this.SetScreenLeft(item.ScreenSourceFilter, left);
                        item.ScreenFilter().Top = top;
                        ((DSScreenSource)item.ScreenSourceFilter).GrabMouseCursor = grabMouseCursor;
                        // Update applies the new values to the running filter, and true is
                        // returned only after it completes.
                        item.ScreenFilter().Update();

                        return true;
                    }

                    return false;
                }
                else
                    return false;                
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// This is the sample-grabber callback for the first PIP source. It does nothing unless at
        /// least one PIP frame handler is set, and the outer catch swallows every exception so none
        /// propagates to the caller.
        /// </summary>
        private void FrameBufferCB24SG_PIP1(object sender, MediaFramework.Classes.SampleGrabberBufferCBEventArgs e)
        {
            if ((this.pipFrameBufferHandler == null) && (this.pipFrameBitmapHandler == null))
            {
                return;
            }

            try
            {
                // Marks the frame as PIP 1; this value is passed into both event argument objects
                // below so handlers can tell the sources apart.
                e.SourceStream = VFVideoStreamType.PIP1Preview;

                // Frames with no buffer, zero width or zero height, or that arrive while capture
                // is not in the Work state, are dropped before any memory is touched.
                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                if (Status != VFVideoCaptureStatus.Work)
                    return;

                if (e.Width == 0)
                    return;

                if (e.Height == 0)
                    return;

                // The same call runs again on the same buffer at the end, so handlers see the
                // flipped frame and the buffer is flipped back before it leaves.
                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);

                // The managed copy is reused and reallocated only when the sample length changes,
                // e.g. a 640x480 RGB24 frame needs 640*480*3 = 921600 bytes.
                if (pip1FrameBuffer == null || this.pip1FrameBuffer.Length != e.BufferLen)
                {
                    this.pip1FrameBuffer = new byte[e.BufferLen];
                }

                System.Runtime.InteropServices.Marshal.Copy(e.Buffer, this.pip1FrameBuffer, 0, e.BufferLen);

                if (this.pipFrameBufferHandler != null)
                {
                    bool updateData = false;
                    // The handler gets the native pointer, not the managed copy, so its edits land
                    // in the frame that continues downstream. Stop time is start plus 40 ms, one
                    // frame at 25 fps: a sample at 2.5 s spans 2.5 to 2.54 s.
                    VideoFrameBufferEventArgs item = new VideoFrameBufferEventArgs(e.Buffer, e.BufferLen, e.Width,
                        e.Height, ImageHelper.GetStrideRGB(e.Width, PixelFormat.Format24bppRgb), RAWImageColorSpace.CS_RGB,
                        0, TimeSpan.FromSeconds(e.SampleTime), TimeSpan.FromSeconds(e.SampleTime) + TimeSpan.FromMilliseconds(40), TimeSpan.FromSeconds(e.SampleTime), ref updateData, e.SourceStream);

                    this.pipFrameBufferHandler(this, item);

                    // A handler sets UpdateData to have its changes to the buffer carried into
                    // the cached copy used below.
                    if (item.UpdateData)
                    {
                        System.Runtime.InteropServices.Marshal.Copy(e.Buffer, this.pip1FrameBuffer, 0, e.BufferLen);
                    }
                }

                if (this.pipFrameBitmapHandler != null)
                {
                    try
                    {
                        // The cached bitmap is kept while its width, height and 24-bit format
                        // match. Otherwise the old one is disposed before a new one is made, so
                        // each source holds one bitmap at a time.
                        if (this.pip1FrameBitmap == null || this.pip1FrameBitmap.Width != e.Width || this.pip1FrameBitmap.Height != e.Height || this.pip1FrameBitmap.PixelFormat != PixelFormat.Format24bppRgb)
                        {
                            this.pip1FrameBitmap?.Dispose();
                            this.pip1FrameBitmap = new Bitmap(e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }

                        // The bitmap is filled from the managed copy, which already carries any
                        // buffer-handler edits, not from the native buffer.
                        ImageHelper.ByteArrayToBitmap(this.pip1FrameBuffer, e.Width, e.Height, PixelFormat.Format24bppRgb, ref this.pip1FrameBitmap, false);

                        bool updateBitmap = false;
                        // Both time arguments are the raw sample time in seconds, unlike the
                        // buffer event above, which uses TimeSpans and a 40 ms stop offset.
                        var bmpEventArgs = new VideoFrameBitmapEventArgs(ref pip1FrameBitmap, 0, ref updateBitmap, e.SampleTime, e.SampleTime, e.SourceStream);

                        pipFrameBitmapHandler.Invoke(this, bmpEventArgs);

                        if (bmpEventArgs.UpdateData)
                        {
                            // Bitmap edits are written into the native buffer only.
                            // pip1FrameBuffer keeps the pixels from before the bitmap handler ran.
                            ImageHelper.BitmapToIntPtr(pip1FrameBitmap, e.Buffer, e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception exx)
                    {
                        // A bitmap failure is logged here so it does not skip the closing flip
                        // below.
                        this.logger?.Error("OnVideoFrameBitmap function error: " + exx.Message);
                    }
                }

                // The second flip returns the buffer, including any handler edits, to the
                // orientation it arrived in.
                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same sequence as the PIP 1 callback, but tagged PIP2Preview and using pip2FrameBuffer
        /// and pip2FrameBitmap.
        /// </summary>
        private void FrameBufferCB24SG_PIP2(object sender, MediaFramework.Classes.SampleGrabberBufferCBEventArgs e)
        {
            if ((this.pipFrameBufferHandler == null) && (this.pipFrameBitmapHandler == null))
            {
                return;
            }

            try
            {
                e.SourceStream = VFVideoStreamType.PIP2Preview;

                // Null buffers, non-working capture and zero dimensions end the call before the
                // first flip, so no undo is needed.
                if (e.Buffer == IntPtr.Zero)
                    return;

                if (Status != VFVideoCaptureStatus.Work)
                    return;

                if (e.Width == 0)
                    return;

                if (e.Height == 0)
                    return;

                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);

                // Reallocates only on a length change; equal-sized frames reuse the array.
                if (this.pip2FrameBuffer == null || this.pip2FrameBuffer.Length != e.BufferLen)
                {
                    this.pip2FrameBuffer = new byte[e.BufferLen];
                }

                Marshal.Copy(e.Buffer, pip2FrameBuffer, 0, e.BufferLen);

                if (this.pipFrameBufferHandler != null)
                {
                    bool updateData = false;
                    VideoFrameBufferEventArgs item = new VideoFrameBufferEventArgs(e.Buffer, e.BufferLen, e.Width, e.Height,
                        ImageHelper.GetStrideRGB(e.Width, PixelFormat.Format24bppRgb), RAWImageColorSpace.CS_RGB,
                        0, TimeSpan.FromSeconds(e.SampleTime), TimeSpan.FromSeconds(e.SampleTime) + TimeSpan.FromMilliseconds(40), TimeSpan.FromSeconds(e.SampleTime), ref updateData, e.SourceStream);

                    this.pipFrameBufferHandler(this, item);

                    // Recopies so the bitmap step below sees what the buffer handler wrote into
                    // native memory.
                    if (item.UpdateData)
                    {
                        Marshal.Copy(e.Buffer, this.pip2FrameBuffer, 0, e.BufferLen);
                    }
                }

                if (this.pipFrameBitmapHandler != null)
                {
                    try
                    {
                        // A resolution change on this source replaces only pip2FrameBitmap; the
                        // other PIP bitmaps are untouched.
                        if (this.pip2FrameBitmap == null || this.pip2FrameBitmap.Width != e.Width || this.pip2FrameBitmap.Height != e.Height || this.pip2FrameBitmap.PixelFormat != PixelFormat.Format24bppRgb)
                        {
                            pip2FrameBitmap?.Dispose();
                            this.pip2FrameBitmap = new Bitmap(e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }

                        ImageHelper.ByteArrayToBitmap(this.pip2FrameBuffer, e.Width, e.Height, PixelFormat.Format24bppRgb, ref this.pip2FrameBitmap, false);

                        bool updateBitmap = false;
                        var bmpEventArgs = new VideoFrameBitmapEventArgs(ref pip2FrameBitmap, 0, ref updateBitmap, e.SampleTime, e.SampleTime, e.SourceStream);

                        pipFrameBitmapHandler.Invoke(this, bmpEventArgs);

                        if (bmpEventArgs.UpdateData)
                        {
                            // Writes the handler's drawing back into the frame so it reaches
                            // downstream after the closing flip.
                            ImageHelper.BitmapToIntPtr(pip2FrameBitmap, e.Buffer, e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception exx)
                    {
                        this.logger?.Error("OnVideoFrameBitmap function error: " + exx.Message);
                    }
                }

                // Restores the orientation after both handlers have run.
                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same sequence again for the third PIP source, tagged PIP3Preview and caching in
        /// pip3FrameBuffer and pip3FrameBitmap.
        /// </summary>
        private void FrameBufferCB24SG_PIP3(object sender, VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs e)
        {
            if ((this.pipFrameBufferHandler == null) && (this.pipFrameBitmapHandler == null))
            {
                return;
            }

            try
            {
                e.SourceStream = VFVideoStreamType.PIP3Preview;

                if (e.Buffer == IntPtr.Zero)
                    return;

                if (Status != VFVideoCaptureStatus.Work)
                    return;

                if (e.Width == 0)
                    return;

                if (e.Height == 0)
                    return;

                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);

                // A null array on the first frame also takes this branch, so the copy below always
                // has a target of the right length.
                if (this.pip3FrameBuffer == null || this.pip3FrameBuffer.Length != e.BufferLen)
                {
                    this.pip3FrameBuffer = new byte[e.BufferLen];
                }
                    
                Marshal.Copy(e.Buffer, pip3FrameBuffer, 0, e.BufferLen);

                if (this.pipFrameBufferHandler != null)
                {
                    bool updateData = false;
                    VideoFrameBufferEventArgs item = new VideoFrameBufferEventArgs(e.Buffer, e.BufferLen, e.Width, e.Height,
                        ImageHelper.GetStrideRGB(e.Width, PixelFormat.Format24bppRgb), RAWImageColorSpace.CS_RGB,
                        0, TimeSpan.FromSeconds(e.SampleTime), TimeSpan.FromSeconds(e.SampleTime) + TimeSpan.FromMilliseconds(40), TimeSpan.FromSeconds(e.SampleTime), ref updateData, e.SourceStream);

                    pipFrameBufferHandler(this, item);

                    // Without this recopy, the bitmap handler would see the frame as it was before
                    // the buffer handler ran.
                    if (item.UpdateData)
                    {
                        Marshal.Copy(e.Buffer, pip3FrameBuffer, 0, e.BufferLen);
                    }
                }
                
                if (this.pipFrameBitmapHandler != null)
                {
                    try
                    {
                        if (this.pip3FrameBitmap == null || this.pip3FrameBitmap.Width != e.Width || this.pip3FrameBitmap.Height != e.Height || this.pip3FrameBitmap.PixelFormat != PixelFormat.Format24bppRgb)
                        {
                            this.pip3FrameBitmap?.Dispose();
                            this.pip3FrameBitmap = new Bitmap(e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }

                        ImageHelper.ByteArrayToBitmap(this.pip3FrameBuffer, e.Width, e.Height, PixelFormat.Format24bppRgb, ref this.pip3FrameBitmap, false);

                        bool updateBitmap = false;
                        var bmpEventArgs = new VideoFrameBitmapEventArgs(ref pip3FrameBitmap, 0, ref updateBitmap, e.SampleTime, e.SampleTime, e.SourceStream);

                        pipFrameBitmapHandler.Invoke(this, bmpEventArgs);
                        if (bmpEventArgs.UpdateData)
                        {
                            // Bitmap changes go to native memory only, as in the other two
                            // callbacks.
                            ImageHelper.BitmapToIntPtr(pip3FrameBitmap, e.Buffer, e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception exx)
                    {
                        this.logger?.Error("OnVideoFrameBitmap function error: " + exx.Message);
                    }
                }

                // Undoes the first flip so the frame leaves in its arrival orientation.
                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);
            }
            catch
            {
            }
        }
    }
}
