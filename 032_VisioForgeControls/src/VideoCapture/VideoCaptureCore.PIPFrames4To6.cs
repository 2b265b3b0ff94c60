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
        /// Handles a 24-bit RGB frame from the first picture-in-picture stream and tags it as
        /// Streaming. The frame is flipped, copied aside and handed to the raw-buffer and bitmap
        /// handlers. It is then flipped back, so it leaves in its original orientation plus any
        /// changes written back.
        /// </summary>
        private void FrameBufferCB24SG_PIP4(object sender, MediaFramework.Classes.SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                // With neither handler attached there is nothing to do, and the buffer is left
                // untouched.
                if (this.bD0ZNgNynR == null && this.NDxyKUX1Kc == null)
                {
                    return;
                }

                // This is set before the checks below, so the tag is written even on frames that
                // are then skipped.
                e.SourceStream = VFVideoStreamType.Streaming;

                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                // Frames that arrive while capture is not in the Work state pass through
                // unchanged.
                if (this.Status != VFVideoCaptureStatus.Work)
                {
                    return;
                }

                if (e.Width == 0 || e.Height == 0)
                {
                    return;
                }

                // Every early return above comes before this flip, so none of them needs the
                // closing flip. Both handlers see the frame in this flipped orientation.
                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);

                // The copy array is kept between frames and reallocated only when the buffer
                // length changes. A steady stream with a BufferLen of 921600 keeps the same array.
                if (this.WuaHpCv9YL == null || this.WuaHpCv9YL.Length != e.BufferLen)
                {
                    this.WuaHpCv9YL = new byte[e.BufferLen];
                }

                if (this.bD0ZNgNynR != null || this.NDxyKUX1Kc != null)
                {
                    Marshal.Copy(e.Buffer, this.WuaHpCv9YL, 0, e.BufferLen);
                }

                if (this.bD0ZNgNynR != null)
                {
                    var updateData = false;
                    // The stop time is always 40 ms after the sample time, which is one frame at
                    // 25 frames per second, whatever the stream's actual rate.
                    VideoFrameBufferEventArgs b = new VideoFrameBufferEventArgs(e.Buffer, e.BufferLen, e.Width, e.Height, ImageHelper.GetStrideRGB(e.Width, PixelFormat.Format24bppRgb), RAWImageColorSpace.RGB24, 0, TimeSpan.FromSeconds(e.SampleTime), TimeSpan.FromSeconds(e.SampleTime) + TimeSpan.FromMilliseconds(40), TimeSpan.FromSeconds(e.SampleTime), ref updateData, e.SourceStream);
                    this.bD0ZNgNynR(this, b);

                    // The copy array is refreshed from the frame buffer only when the handler sets
                    // UpdateData.
                    if (b.UpdateData)
                    {
                        Marshal.Copy(e.Buffer, this.WuaHpCv9YL, 0, e.BufferLen);
                    }
                }

                if (this.NDxyKUX1Kc != null)
                {
                    // Bitmap errors are logged and caught here so the closing flip below still
                    // runs.
                    try
                    {
                        var changeBitmap = true;

                        // The bitmap is kept between frames and rebuilt only when the size or
                        // pixel format changes. The old one is disposed first so its GDI+
                        // resources are not held until finalization.
                        if (this.SwdH6YtR7O != null)
                        {
                            if (this.SwdH6YtR7O.Width == e.Width && this.SwdH6YtR7O.Height == e.Height && this.SwdH6YtR7O.PixelFormat == PixelFormat.Format24bppRgb)
                            {
                                changeBitmap = false;
                            }
                        }

                        if (changeBitmap)
                        {
                            if (this.SwdH6YtR7O != null)
                            {
                                this.SwdH6YtR7O.Dispose();
                                this.SwdH6YtR7O = null;
                            }

                            this.SwdH6YtR7O = new Bitmap(e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }

                        // The bitmap is filled from the copy array, not from the frame buffer.
                        ImageHelper.ByteArrayToBitmap(this.WuaHpCv9YL, e.Width, e.Height, PixelFormat.Format24bppRgb, ref this.SwdH6YtR7O, false);

                        var newFrame = false;
                        var bitmapEvent = new VideoFrameBitmapEventArgs(ref this.SwdH6YtR7O, 0, ref newFrame, e.SampleTime, e.SampleTime, e.SourceStream);
                        this.NDxyKUX1Kc(this, bitmapEvent);

                        // The bitmap is written back into the frame buffer only when the handler
                        // sets UpdateData, and it is still in flipped orientation at that point.
                        if (bitmapEvent.UpdateData)
                        {
                            ImageHelper.BitmapToIntPtr(this.SwdH6YtR7O, e.Buffer, e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        this.logger?.Error("FrameBufferCB24SG_PIP4: " + ex.Message);
                    }
                }

                // This second horizontal flip undoes the first, so the frame continues in its
                // original orientation.
                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);
            }
            catch
            {
            }
        }

        #endregion

        #region Video Sample Grabber 5.0

        /// <summary>
        /// Runs the same steps as FrameBufferCB24SG_PIP4 for the second stream, tagged as
        /// ScreenCapture. It has its own copy array and its own bitmap, so the streams never share
        /// a buffer.
        /// </summary>
        private void FrameBufferCB24SG_PIP5(object sender, MediaFramework.Classes.SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                if (this.bD0ZNgNynR == null && this.NDxyKUX1Kc == null)
                {
                    return;
                }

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

                if (this.AHjHi0gPxR == null || this.AHjHi0gPxR.Length != e.BufferLen)
                {
                    this.AHjHi0gPxR = new byte[e.BufferLen];
                }

                if (this.bD0ZNgNynR != null || this.NDxyKUX1Kc != null)
                {
                    Marshal.Copy(e.Buffer, this.AHjHi0gPxR, 0, e.BufferLen);
                }

                if (this.bD0ZNgNynR != null)
                {
                    var updateData = false;
                    VideoFrameBufferEventArgs b = new VideoFrameBufferEventArgs(e.Buffer, e.BufferLen, e.Width, e.Height, ImageHelper.GetStrideRGB(e.Width, PixelFormat.Format24bppRgb), RAWImageColorSpace.RGB24, 0, TimeSpan.FromSeconds(e.SampleTime), TimeSpan.FromSeconds(e.SampleTime) + TimeSpan.FromMilliseconds(40), TimeSpan.FromSeconds(e.SampleTime), ref updateData, e.SourceStream);
                    this.bD0ZNgNynR(this, b);

                    if (b.UpdateData)
                    {
                        Marshal.Copy(e.Buffer, this.AHjHi0gPxR, 0, e.BufferLen);
                    }
                }

                if (this.NDxyKUX1Kc != null)
                {
                    try
                    {
                        // The bitmap is disposed and rebuilt only when its format, width or height
                        // no longer match the frame.
                        if (this.ighHN3p1oc != null)
                        {
                            if (this.ighHN3p1oc.PixelFormat != PixelFormat.Format24bppRgb || this.ighHN3p1oc.Width != e.Width || this.ighHN3p1oc.Height != e.Height)
                            {
                                this.ighHN3p1oc.Dispose();
                                this.ighHN3p1oc = null;
                            }
                        }

                        if (this.ighHN3p1oc == null)
                        {
                            this.ighHN3p1oc = new Bitmap(e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }

                        ImageHelper.ByteArrayToBitmap(this.AHjHi0gPxR, e.Width, e.Height, PixelFormat.Format24bppRgb, ref this.ighHN3p1oc, false);

                        var newFrame = false;
                        var bitmapEvent = new VideoFrameBitmapEventArgs(ref this.ighHN3p1oc, 0, ref newFrame, e.SampleTime, e.SampleTime, e.SourceStream);
                        this.NDxyKUX1Kc(this, bitmapEvent);

                        if (bitmapEvent.UpdateData)
                        {
                            ImageHelper.BitmapToIntPtr(this.ighHN3p1oc, e.Buffer, e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        this.logger?.Error("FrameBufferCB24SG_PIP5: " + ex.Message);
                    }
                }

                // This undoes the first flip; nothing after the inner catch can skip it on bitmap
                // errors.
                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);
            }
            catch
            {
            }
        }

        #endregion

        #region Video Sample Grabber 6.0

        /// <summary>
        /// Runs the same steps as FrameBufferCB24SG_PIP4 for the third stream, tagged as
        /// VirtualCam, with its own copy array and its own bitmap.
        /// </summary>
        private void FrameBufferCB24SG_PIP6(object sender, MediaFramework.Classes.SampleGrabberBufferCBEventArgs e)
        {
            try
            {
                if (this.bD0ZNgNynR == null && this.NDxyKUX1Kc == null)
                {
                    return;
                }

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

                if (this.DewHWcmUhy == null || this.DewHWcmUhy.Length != e.BufferLen)
                {
                    this.DewHWcmUhy = new byte[e.BufferLen];
                }

                if (this.bD0ZNgNynR != null || this.NDxyKUX1Kc != null)
                {
                    Marshal.Copy(e.Buffer, this.DewHWcmUhy, 0, e.BufferLen);
                }

                if (this.bD0ZNgNynR != null)
                {
                    var updateData = false;
                    VideoFrameBufferEventArgs b = new VideoFrameBufferEventArgs(e.Buffer, e.BufferLen, e.Width, e.Height, ImageHelper.GetStrideRGB(e.Width, PixelFormat.Format24bppRgb), RAWImageColorSpace.RGB24, 0, TimeSpan.FromSeconds(e.SampleTime), TimeSpan.FromSeconds(e.SampleTime) + TimeSpan.FromMilliseconds(40), TimeSpan.FromSeconds(e.SampleTime), ref updateData, e.SourceStream);
                    this.bD0ZNgNynR(this, b);

                    if (b.UpdateData)
                    {
                        Marshal.Copy(e.Buffer, this.DewHWcmUhy, 0, e.BufferLen);
                    }
                }

                if (this.NDxyKUX1Kc != null)
                {
                    try
                    {
                        // The bitmap is disposed and rebuilt only when its format, width or height
                        // no longer match the frame.
                        if (this.qZJHEGTpNA != null)
                        {
                            if (this.qZJHEGTpNA.PixelFormat != PixelFormat.Format24bppRgb || this.qZJHEGTpNA.Width != e.Width || this.qZJHEGTpNA.Height != e.Height)
                            {
                                this.qZJHEGTpNA.Dispose();
                                this.qZJHEGTpNA = null;
                            }
                        }

                        if (this.qZJHEGTpNA == null)
                        {
                            this.qZJHEGTpNA = new Bitmap(e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }

                        ImageHelper.ByteArrayToBitmap(this.DewHWcmUhy, e.Width, e.Height, PixelFormat.Format24bppRgb, ref this.qZJHEGTpNA, false);

                        var newFrame = false;
                        var bitmapEvent = new VideoFrameBitmapEventArgs(ref this.qZJHEGTpNA, 0, ref newFrame, e.SampleTime, e.SampleTime, e.SourceStream);
                        this.NDxyKUX1Kc(this, bitmapEvent);

                        if (bitmapEvent.UpdateData)
                        {
                            ImageHelper.BitmapToIntPtr(this.qZJHEGTpNA, e.Buffer, e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception ex)
                    {
                        this.logger?.Error("FrameBufferCB24SG_PIP6: " + ex.Message);
                    }
                }

                // This undoes the first flip so the frame continues in its original orientation.
                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);
            }
            catch
            {
            }
        }

        #endregion
    }
}
