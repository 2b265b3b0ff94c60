namespace VisioForge.MediaFramework.Classes
{
    using System;

    using VisioForge.MediaFramework.Interfaces;
    using DirectShowLib;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Shared.MFP;

    using BitmapInfoHeader = DirectShowLib.BitmapInfoHeader;
    using Serilog;
    using System.Drawing.Imaging;
    using System.Drawing;

    /// <summary>
    /// Represents push video source.
    /// </summary>
    public class DSPushVideoSource : DSBaseFilter
    {
        private bool disposed;

        /// <summary>
        /// Gets interface of the object.
        /// </summary>
        public IVFLiveVideoSource Intf { get; private set; }

        /// <summary>
        /// Gets, if interface is available.
        /// </summary>
        public bool IntfAvailable { get; private set; }

        /// <summary>
        /// Gets or sets video width.
        /// </summary>
        public int VideoWidth { get; set; }

        /// <summary>
        /// Gets or sets video height.
        /// </summary>
        public int VideoHeight { get; set; }

        /// <summary>
        /// Gets or sets video frame rate.
        /// </summary>
        public float VideoFrameRate { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DSPushVideoSource"/> class.
        /// </summary>
        /// <param name="logger">Logger.</param>
        public DSPushVideoSource(ILogger logger)
            : base(logger)
        {
            this.Name = "VisioForge Push Video Source";
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // Clear releases the COM interface before the base class releases its own
                // resources; it runs only once, guarded by the disposed flag, while base.Dispose
                // runs on every call.
                this.Clear(null);

                this.disposed = true;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Destroys filter.
        /// </summary>
        /// <param name="dllCache">DLL cache.</param>
        public new void Clear(System.Collections.Generic.List<IntPtr> dllCache)
        {
            try
            {
                if (this.Intf != null)
                {
                    // Releasing here drops this wrapper's reference; Intf is then nulled so a
                    // second Clear does not release it again.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.Intf);
                    this.Intf = null;
                }
            }
            catch (Exception exception)
            {
                this.Logger?.Error(exception.Message, exception);
            }

            // Reset even when the release throws, so callers never see the interface as available
            // after Clear.
            this.IntfAvailable = false;

            base.Clear(dllCache);
        }

        /// <summary>
        /// Initializes filter with filter graph.
        /// </summary>
        /// <param name="filterGraph">Filter graph</param>
        /// <returns>True if success; otherwise false.</returns>
        public bool Init(IFilterGraph2 filterGraph)
        {
            if (!this.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFPushVideoSource))
            {
                return false;
            }

            // get interface
            return this.InitIntf();
        }

        /// <summary>
        /// Succeeds only when the created filter exposes IVFLiveVideoSource; otherwise
        /// IntfAvailable stays false and Intf stays null.
        /// </summary>
        private bool InitIntf()
        {
            this.IntfAvailable = false;
            this.Intf = this.Filter as IVFLiveVideoSource;

            if (this.Intf == null)
            {
                return false;
            }

            this.IntfAvailable = true;
            return true;
        }

        /// <summary>
        /// Sets video parameters.
        /// </summary>
        public void SetParameters()
        {
            // Does nothing before a successful Init, so width, height and rate must be set first
            // and this called after Init.
            if (this.Intf == null)
            {
                return;
            }

            BitmapInfoHeader bitmap_info = new BitmapInfoHeader();
            bitmap_info.Size = System.Runtime.InteropServices.Marshal.SizeOf(bitmap_info);

            bitmap_info.Width = VideoWidth;
            bitmap_info.Height = VideoHeight;
            bitmap_info.Planes = 1;

            bitmap_info.BitCount = 24;
            bitmap_info.Compression = 0;
            // The value is computed from the rounded-up width, not three bytes per pixel, so it
            // does not equal Width * Height * 3; for 640x480 it gives 80 * 480 * 24 = 921600, the
            // same as 640 * 480 * 3 only because 640 is a multiple of 8.
            bitmap_info.ImageSize = ((bitmap_info.Width + 7) / 8) * bitmap_info.Height * 24;
            bitmap_info.XPelsPerMeter = 0;
            bitmap_info.YPelsPerMeter = 0;
            bitmap_info.ClrUsed = 0;
            bitmap_info.ClrImportant = 0;

            this.Intf.SetBitmapInfo(bitmap_info);

            // The fractional part of the rate is truncated, so 29.97 is sent as 29.
            this.Intf.SetFrameRate((int)this.VideoFrameRate);
        }

        /// <summary>
        /// Puts video frame.
        /// </summary>
        /// <param name="frame">Frame.</param>
        public void PushVideoFrame(Bitmap frame)
        {
            // Frames of another size are dropped silently, with nothing logged or returned.
            if (frame.Width != this.VideoWidth)
            {
                return;
            }

            if (frame.Height != this.VideoHeight)
            {
                return;
            }

            // get frame size
            var frame_size = frame.Width * frame.Height * 3;

            // allocate buffer
            var buf = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(frame_size);

            // convert frame to buf
            ImageHelper.BitmapToIntPtr(frame, buf, this.VideoWidth, this.VideoHeight, PixelFormat.Format24bppRgb);

            // The flip happens in place on the copied buffer after conversion, so the caller's
            // bitmap is left unchanged; the buffer holds exactly Width * Height * 3 bytes, with no
            // row padding assumed.
            MFP.FlipHorizontalRGB24(buf, VideoWidth, VideoHeight);

            // convert buf to frame
            AVFrameData data = new AVFrameData();
            data.Data = buf;
            data.Size = frame_size;
            // Zero start and stop times are passed for every frame.
            data.StartTime = 0;
            data.StopTime = 0;

            // push to filter
            Intf.AddFrame(data);

            // free buffer
            System.Runtime.InteropServices.Marshal.FreeCoTaskMem(buf);
        }

        /// <summary>
        /// Puts video frame.
        /// </summary>
        /// <param name="frame">Frame.</param>
        /// <param name="frameSize">Frame size.</param>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        public void PushVideoFrame(IntPtr frame, int frameSize, int width, int height)
        {
            // Only the stated width and height are checked; frameSize is passed on as given, and
            // the buffer stays owned by the caller, which must keep it valid until AddFrame
            // returns.
            if (width != this.VideoWidth)
            {
                return;
            }

            if (height != this.VideoHeight)
            {
                return;
            }

            AVFrameData data = new AVFrameData();
            data.Data = frame;
            data.Size = frameSize;
            data.StartTime = 0;
            data.StopTime = 0;

            // push to filter
            Intf.AddFrame(data);
        }
    }
}
