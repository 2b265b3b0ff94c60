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
            // Any exception, such as an invalid cast or a bad index, is caught below and reported
            // as false, so callers only ever see true or false.
            try
            {
                // The index is 1-based. Zero or a negative value passes this check, throws on the
                // index - 1 lookup, and the catch turns it into false.
                if (index <= _mixerSources.Count)
                {
                    var item = this._mixerSources[index - 1];

                    // True is returned only when the item exists and this object is non-null;
                    // otherwise the source is left unchanged.
                    if (item.VvksNEieuX() != null)
                    {
                        // Position and cursor setting are written both here and to the source
                        // object below, so both keep the same values.
                        item.VvksNEieuX().Left = left;
                        item.VvksNEieuX().Top = top;
                        this.yImTfBwQYvftsB2NFeA(item.VvksNEieuX(), grabMouseCursor);

                        this.oX8lLKJIgpFE6b8gyIf(item.qZlJ9BU2wb, left);
                        item.xW2IUAE1aC().Top = top;
                        ((DSScreenSource)item.qZlJ9BU2wb).GrabMouseCursor = grabMouseCursor;
                        // Called last so it sees the new Top and cursor flag set above.
                        item.xW2IUAE1aC().Update();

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
        /// Handles frames from the first extra video input. The buffer is mirrored only while
        /// subscribers see it and is mirrored back before it returns to the graph.
        /// </summary>
        private void FrameBufferCB24SG_PIP1(object sender, MediaFramework.Classes.SampleGrabberBufferCBEventArgs e)
        {
            // With no subscribers there is nothing to do, so the frame is neither mirrored nor
            // copied.
            if ((this.bD0ZNgNynR == null) && (this.NDxyKUX1Kc == null))
            {
                return;
            }

            try
            {
                // Tagged before the checks below, so the stream type is set even on frames that
                // are skipped.
                e.SourceStream = VFVideoStreamType.PIP1Preview;

                if (e.Buffer == IntPtr.Zero)
                {
                    return;
                }

                // All of these early returns happen before the first flip, so skipped frames pass
                // through unmirrored.
                if (Status != VFVideoCaptureStatus.Work)
                    return;

                if (e.Width == 0)
                    return;

                if (e.Height == 0)
                    return;

                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);

                // Reallocated only when the frame size changes. For example, 640x480 RGB24 with a
                // stride of 1920 needs 921600 bytes.
                if (FJtHoo1p3x == null || this.FJtHoo1p3x.Length != e.BufferLen)
                {
                    this.FJtHoo1p3x = new byte[e.BufferLen];
                }

                System.Runtime.InteropServices.Marshal.Copy(e.Buffer, this.FJtHoo1p3x, 0, e.BufferLen);

                if (this.bD0ZNgNynR != null)
                {
                    bool updateData = false;
                    // The stop time assumes 40 ms per frame, which is 25 fps.
                    VideoFrameBufferEventArgs item = new VideoFrameBufferEventArgs(e.Buffer, e.BufferLen, e.Width,
                        e.Height, ImageHelper.GetStrideRGB(e.Width, PixelFormat.Format24bppRgb), RAWImageColorSpace.CS_RGB,
                        0, TimeSpan.FromSeconds(e.SampleTime), TimeSpan.FromSeconds(e.SampleTime) + TimeSpan.FromMilliseconds(40), TimeSpan.FromSeconds(e.SampleTime), ref updateData, e.SourceStream);

                    this.bD0ZNgNynR(this, item);

                    // A handler sets UpdateData to have its changes to the buffer carried into
                    // the cached copy used below.
                    if (item.UpdateData)
                    {
                        System.Runtime.InteropServices.Marshal.Copy(e.Buffer, this.FJtHoo1p3x, 0, e.BufferLen);
                    }
                }

                if (this.NDxyKUX1Kc != null)
                {
                    try
                    {
                        // The bitmap is reused across frames and rebuilt only on a size or format
                        // change. The old one is disposed first so GDI handles are not leaked.
                        if (this.oshH5T0Co3 == null || this.oshH5T0Co3.Width != e.Width || this.oshH5T0Co3.Height != e.Height || this.oshH5T0Co3.PixelFormat != PixelFormat.Format24bppRgb)
                        {
                            this.oshH5T0Co3?.Dispose();
                            this.oshH5T0Co3 = new Bitmap(e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }

                        ImageHelper.ByteArrayToBitmap(this.FJtHoo1p3x, e.Width, e.Height, PixelFormat.Format24bppRgb, ref this.oshH5T0Co3, false);

                        bool updateBitmap = false;
                        var bmpEventArgs = new VideoFrameBitmapEventArgs(ref oshH5T0Co3, 0, ref updateBitmap, e.SampleTime, e.SampleTime, e.SourceStream);

                        // Handlers get the cached bitmap by reference and must not keep it past
                        // the call, because the next frame overwrites it.
                        NDxyKUX1Kc.Invoke(this, bmpEventArgs);

                        if (bmpEventArgs.UpdateData)
                        {
                            ImageHelper.BitmapToIntPtr(oshH5T0Co3, e.Buffer, e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception exx)
                    {
                        // Caught here so a failing bitmap handler still lets the second flip
                        // restore the frame's orientation.
                        this.logger?.Error("OnVideoFrameBitmap function error: " + exx.Message);
                    }
                }

                // The second horizontal flip undoes the first, so downstream filters get the frame
                // in its original orientation.
                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same flow as the first input's handler, for the second input, with its own buffer and
        /// bitmap.
        /// </summary>
        private void FrameBufferCB24SG_PIP2(object sender, MediaFramework.Classes.SampleGrabberBufferCBEventArgs e)
        {
            if ((this.bD0ZNgNynR == null) && (this.NDxyKUX1Kc == null))
            {
                return;
            }

            try
            {
                e.SourceStream = VFVideoStreamType.PIP2Preview;

                if (e.Buffer == IntPtr.Zero)
                    return;

                if (Status != VFVideoCaptureStatus.Work)
                    return;

                if (e.Width == 0)
                    return;

                if (e.Height == 0)
                    return;

                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);

                if (this.QyDHBUUIW6 == null || this.QyDHBUUIW6.Length != e.BufferLen)
                {
                    this.QyDHBUUIW6 = new byte[e.BufferLen];
                }

                Marshal.Copy(e.Buffer, QyDHBUUIW6, 0, e.BufferLen);

                if (this.bD0ZNgNynR != null)
                {
                    bool updateData = false;
                    VideoFrameBufferEventArgs item = new VideoFrameBufferEventArgs(e.Buffer, e.BufferLen, e.Width, e.Height,
                        ImageHelper.GetStrideRGB(e.Width, PixelFormat.Format24bppRgb), RAWImageColorSpace.CS_RGB,
                        0, TimeSpan.FromSeconds(e.SampleTime), TimeSpan.FromSeconds(e.SampleTime) + TimeSpan.FromMilliseconds(40), TimeSpan.FromSeconds(e.SampleTime), ref updateData, e.SourceStream);

                    this.bD0ZNgNynR(this, item);

                    if (item.UpdateData)
                    {
                        Marshal.Copy(e.Buffer, this.QyDHBUUIW6, 0, e.BufferLen);
                    }
                }

                if (this.NDxyKUX1Kc != null)
                {
                    try
                    {
                        if (this.OGaHbUfPr5 == null || this.OGaHbUfPr5.Width != e.Width || this.OGaHbUfPr5.Height != e.Height || this.OGaHbUfPr5.PixelFormat != PixelFormat.Format24bppRgb)
                        {
                            OGaHbUfPr5?.Dispose();
                            this.OGaHbUfPr5 = new Bitmap(e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }

                        ImageHelper.ByteArrayToBitmap(this.QyDHBUUIW6, e.Width, e.Height, PixelFormat.Format24bppRgb, ref this.OGaHbUfPr5, false);

                        bool updateBitmap = false;
                        var bmpEventArgs = new VideoFrameBitmapEventArgs(ref OGaHbUfPr5, 0, ref updateBitmap, e.SampleTime, e.SampleTime, e.SourceStream);

                        NDxyKUX1Kc.Invoke(this, bmpEventArgs);

                        if (bmpEventArgs.UpdateData)
                        {
                            ImageHelper.BitmapToIntPtr(OGaHbUfPr5, e.Buffer, e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception exx)
                    {
                        this.logger?.Error("OnVideoFrameBitmap function error: " + exx.Message);
                    }
                }

                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same flow as the first input's handler, for the third input, with its own buffer and
        /// bitmap.
        /// </summary>
        private void FrameBufferCB24SG_PIP3(object sender, VisioForge.MediaFramework.Classes.SampleGrabberBufferCBEventArgs e)
        {
            if ((this.bD0ZNgNynR == null) && (this.NDxyKUX1Kc == null))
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

                if (this.wIGHSAyELt == null || this.wIGHSAyELt.Length != e.BufferLen)
                {
                    this.wIGHSAyELt = new byte[e.BufferLen];
                }
                    
                Marshal.Copy(e.Buffer, wIGHSAyELt, 0, e.BufferLen);

                if (this.bD0ZNgNynR != null)
                {
                    bool updateData = false;
                    VideoFrameBufferEventArgs item = new VideoFrameBufferEventArgs(e.Buffer, e.BufferLen, e.Width, e.Height,
                        ImageHelper.GetStrideRGB(e.Width, PixelFormat.Format24bppRgb), RAWImageColorSpace.CS_RGB,
                        0, TimeSpan.FromSeconds(e.SampleTime), TimeSpan.FromSeconds(e.SampleTime) + TimeSpan.FromMilliseconds(40), TimeSpan.FromSeconds(e.SampleTime), ref updateData, e.SourceStream);

                    bD0ZNgNynR(this, item);

                    if (item.UpdateData)
                    {
                        Marshal.Copy(e.Buffer, wIGHSAyELt, 0, e.BufferLen);
                    }
                }
                
                if (this.NDxyKUX1Kc != null)
                {
                    try
                    {
                        if (this.d4gH84lZy3 == null || this.d4gH84lZy3.Width != e.Width || this.d4gH84lZy3.Height != e.Height || this.d4gH84lZy3.PixelFormat != PixelFormat.Format24bppRgb)
                        {
                            this.d4gH84lZy3?.Dispose();
                            this.d4gH84lZy3 = new Bitmap(e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }

                        ImageHelper.ByteArrayToBitmap(this.wIGHSAyELt, e.Width, e.Height, PixelFormat.Format24bppRgb, ref this.d4gH84lZy3, false);

                        bool updateBitmap = false;
                        var bmpEventArgs = new VideoFrameBitmapEventArgs(ref d4gH84lZy3, 0, ref updateBitmap, e.SampleTime, e.SampleTime, e.SourceStream);

                        NDxyKUX1Kc.Invoke(this, bmpEventArgs);
                        if (bmpEventArgs.UpdateData)
                        {
                            ImageHelper.BitmapToIntPtr(d4gH84lZy3, e.Buffer, e.Width, e.Height, PixelFormat.Format24bppRgb);
                        }
                    }
                    catch (Exception exx)
                    {
                        this.logger?.Error("OnVideoFrameBitmap function error: " + exx.Message);
                    }
                }

                MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);
            }
            catch
            {
            }
        }
    }
}
