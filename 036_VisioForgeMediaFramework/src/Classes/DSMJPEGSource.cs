/*
 * Feeds frames from an MJPEG network stream into a DirectShow graph by pairing a screen-capture
 * filter with the sample grabber this class extends. Init starts the stream and adds the capture
 * filter. It then waits for the first frame to learn the frame size, and Apply uses that size to
 * set the capture rectangle, the frame rate and a 24-bit RGB grabber before connecting them. The
 * stream's NewFrame handler puts cloned frames in a small queue, and the grabber's buffer callback
 * dequeues them and paints each one over the samples passing through. Clear undoes Init, and
 * Dispose runs it once.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using VisioForge.MediaFramework.Interfaces;
using AForge.Video;
using DirectShowLib;
using VisioForge.Shared.MFP;
using Serilog;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// MJPEG source filter.
    /// </summary>
    public class DSMJPEGSource : DSSampleGrabber
    {
        /// <summary>
        /// Handoff from the stream's frame events to the grabber callback, kept to at most three
        /// bitmaps by mjpegSource_NewFrame.
        /// </summary>
        private ConcurrentQueue<Bitmap> _frames;

        private DSBaseFilter _filter;

        private VFMJPEGStream _mjpegSource;

        /// <summary>
        /// Set by the first NewFrame call, which Init polls for. Until it is true, frames only
        /// report their size and are not queued.
        /// </summary>
        private bool _bitmapReady;

        /// <summary>
        /// The frame being painted into samples. It is kept between callbacks, so samples keep
        /// showing the last dequeued frame while the queue is empty.
        /// </summary>
        private Bitmap _bitmap;

        private readonly object _locker2 = new object();

        private string _URL;

        private string _username;

        private string _password;

        private bool _IntfAvailable;

        private int _videowidth;

        private int _videoheight;

        private float _videofps;
        private bool disposedValue;

        /// <summary>
        /// MJPEG source URL.
        /// </summary>
        [Localizable(false)]
        public string URL
        {
            get => _URL;

            set
            {
                _URL = value;
            }
        }

        /// <summary>
        /// Logon name if connection requires authentication.
        /// </summary>
        [Localizable(false)]
        public string Username
        {
            get => _username;

            set
            {
                _username = value;
            }
        }

        /// <summary>
        /// Password if connection requires authentication.
        /// </summary>
        [Localizable(false)]
        public string Password
        {
            get => _password;

            set
            {
                _password = value;
            }
        }

        /// <summary>
        /// Returns True if the source filter interface is available.
        /// </summary>
        public bool IntfAvailable
        {
            get => _IntfAvailable;

            private set => _IntfAvailable = value;
        }

        /// <summary>
        /// Video width.
        /// </summary>
        public int VideoWidth
        {
            get => _videowidth;

            set
            {
                _videowidth = value;
            }
        }

        /// <summary>
        /// Video height.
        /// </summary>
        public int VideoHeight
        {
            get => _videoheight;

            set
            {
                _videoheight = value;
            }
        }

        /// <summary>
        /// Video frame rate.
        /// </summary>
        public float VideoFrameRate
        {
            get => _videofps;

            set
            {
                _videofps = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DSMJPEGSource"/> class.
        /// </summary>
        public DSMJPEGSource(ILogger logger)
            : base(logger)
        {
            // Default passed to the capture filter by Apply unless the property is changed before
            // Init.
            VideoFrameRate = 10;

            _frames = new ConcurrentQueue<Bitmap>();

            // Set the Name.
            Name = "VisioForge MJPEG Source";

            _locker2 = new object();
        }

        protected override void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                // Passes no DLL cache on to the filter and base Clear.
                Clear(null);

                disposedValue = true;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Clears resources.
        /// </summary>
        public void Clear(System.Collections.Generic.List<IntPtr> dllCache)
        {
            IntfAvailable = false;

            OnBufferCB -= new EventHandler<SampleGrabberBufferCBEventArgs>(grabber_OnBufferCB);

            if (_mjpegSource != null)
            {
                // Handlers are removed before Stop, so mjpegSource_PlayingFinished cannot restart
                // the stream while it is being torn down.
                _mjpegSource.NewFrame -= new NewFrameEventHandler(mjpegSource_NewFrame);
                _mjpegSource.PlayingFinished -= new PlayingFinishedEventHandler(mjpegSource_PlayingFinished);
                _mjpegSource.VideoSourceError -= new VideoSourceErrorEventHandler(mjpegSource_VideoSourceError);
                _mjpegSource.Stop();
                _mjpegSource = null;
            }

            if (_filter != null)
            {
                _filter.Clear(dllCache);
                _filter.Dispose();
                _filter = null;
            }

            base.Clear(dllCache);
        }

        /// <summary>
        ///  Inits filters.
        /// </summary>
        /// <returns>True if successful.</returns>
        public bool Init(IFilterGraph2 filterGraph)
        {
            if (!base.Init(filterGraph))
            {
                return false;
            }

            // Subscribed before the URL check, so a false return for an empty URL still leaves
            // this handler attached until Clear.
            OnBufferCB += new EventHandler<SampleGrabberBufferCBEventArgs>(grabber_OnBufferCB);

            if (string.IsNullOrEmpty(URL))
            {
                return false;
            }

            _mjpegSource = new VFMJPEGStream(URL);

            _mjpegSource.NewFrame += new NewFrameEventHandler(mjpegSource_NewFrame);

            _mjpegSource.PlayingFinished += new PlayingFinishedEventHandler(mjpegSource_PlayingFinished);

            _mjpegSource.VideoSourceError += new VideoSourceErrorEventHandler(mjpegSource_VideoSourceError);

            _mjpegSource.Login = Username;
            _mjpegSource.Password = Password;

            _bitmapReady = false;

            // Started before the capture filter is created, so frames arriving meanwhile can
            // already set _bitmapReady.
            _mjpegSource.Start();

            _filter = new DSBaseFilter(Logger);

            if (!_filter.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFScreenCapture))
            {
                return false;
            }

            // Polls 100 times at 50 ms, giving the first frame about five seconds to arrive before
            // Init fails.
            int attempts = 0;

            while (!_bitmapReady && attempts < 100)
            {
                Thread.Sleep(50);

                attempts++;
            }

            if (!_bitmapReady)
            {
                Logger?.Error($"Unable to connect to {URL}.");

                return false;
            }

            // Runs only once the first frame has supplied VideoWidth and VideoHeight, which Apply
            // needs to size the rectangle and grabber.
            Apply(filterGraph);

            return true;
        }

        private void grabber_OnBufferCB(object sender, SampleGrabberBufferCBEventArgs e)
        {
            lock (_locker2)
            {
                // Replaces the current bitmap only when a newer one is queued. Otherwise the
                // previous frame is drawn again.
                if (!_frames.IsEmpty)
                {
                    if (_bitmap != null)
                    {
                        _bitmap.Dispose();
                        _bitmap = null;
                    }

                    _frames.TryDequeue(out _bitmap);
                }

                // Samples pass through unchanged when no frame exists yet or the sizes differ. For
                // example, a 640x480 bitmap is never drawn into a 1280x720 sample.
                if (_bitmap == null || _bitmap.Width != e.Width || _bitmap.Height != e.Height)
                {
                    return;
                }

                // Temporary unmanaged buffer of the sample's length that receives the bitmap's
                // pixels before they are drawn onto the sample at offset 0,0. It is freed at the
                // end of each call.
                IntPtr ptr = Marshal.AllocCoTaskMem(e.BufferLen);

                ImageHelper.BitmapToIntPtr(_bitmap, ptr, false);

                VisioForge.Shared.MFP.MFP.Draw_RGB24OnRGB24S(ptr, e.Width, e.Height, e.Stride, e.Buffer, e.Width, e.Height, e.Stride, 0, 0);

                // The flip acts on the sample buffer after drawing, so it applies to the whole
                // painted frame.
                VisioForge.Shared.MFP.MFP.FlipHorizontalRGB24(e.Buffer, e.Width, e.Height);

                Marshal.FreeCoTaskMem(ptr);
            }
        }

        private void mjpegSource_VideoSourceError(object sender, VideoSourceErrorEventArgs e)
        {
            Logger?.Error(e.Description);
        }

        private void mjpegSource_PlayingFinished(object sender, ReasonToFinishPlaying reason)
        {
            // Any other finish reason, such as a failed connection, restarts the same stream.
            if (reason == ReasonToFinishPlaying.StoppedByUser)
            {
                return;
            }

            _mjpegSource?.Start();
        }

        private void mjpegSource_NewFrame(object sender, NewFrameEventArgs e)
        {
            try
            {
                if (_bitmapReady)
                {
                    // When more than two frames are queued, the oldest is disposed and the
                    // incoming frame is dropped. Starting from 3 queued frames, this call leaves
                    // 2, and the next frame is enqueued to make 3 again.
                    if (_frames.Count > 2)
                    {
                        Bitmap oldFrame;
                        if (_frames.TryDequeue(out oldFrame))
                        {
                            if (oldFrame != null)
                            {
                                oldFrame.Dispose();
                            }
                        }
                    }
                    else
                    {
                        // Cloned because e.Frame is disposed in the finally block below.
                        _frames.Enqueue((Bitmap)e.Frame.Clone());
                    }
                }
                else
                {
                    // The first frame only records the size and is then discarded.
                    VideoWidth = e.Frame.Width;
                    VideoHeight = e.Frame.Height;

                    _bitmapReady = true;
                }
            }
            finally
            {
                e.Frame.Dispose();
            }
        }

        private void Apply(IFilterGraph2 filterGraph)
        {
            IVFScreenCapture3 cap3 = _filter.Filter as IVFScreenCapture3;

            if (cap3 == null)
            {
                return;
            }

            // The capture rectangle covers the whole frame, taken from the first frame's size.
            VFRect rect = default(VFRect);
            rect.Left = 0;

            rect.Top = 0;

            rect.Right = VideoWidth;

            rect.Bottom = VideoHeight;

            cap3.set_rect(rect);

            cap3.set_fps(VideoFrameRate);

            cap3.set_mode(VFScreenCaptureMode.Rectangle);

            // Grabber settings are assigned before SetMediaType and ConnectIn so that the
            // connection uses this size and 24-bit RGB format.
            GrabberMediaType = VFSampleGrabberMediaType.Video;
            Width = VideoWidth;

            Height = VideoHeight;
            PixelFormat = PixelFormat.Format24bppRgb;

            OneShot = false;

            BufferSamples = true;

            SetMediaType(null);

            // Selects the buffer callback, which is how grabber_OnBufferCB receives samples.
            MethodToCall = (int) GrabberCallbackType.BufferCB;

            MediaTypeFilled = false;

            int hr = ConnectIn(filterGraph, _filter, false, null);

            // A failed connection is only logged. The parameters are still applied, and Init still
            // returns true.
            if (hr != 0)
            {
                Logger?.Error("Unable to connect sample grabber to MJPEG source.");
            }

            ApplyParameters();

            // Called last so the media type is read after the connection and parameters are in
            // place.
            FillMediaType();
        }
    }
}
