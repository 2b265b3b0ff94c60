using DirectShowLib;
using NLog;
using System;
using System.Runtime.InteropServices;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Class wrapping the DS animated GIF encoder
    /// </summary>
    public class DSGIFEncoder : DSMostSimpleBaseFilter, IVFAVEncoder, IDisposable
    {
        private DSSampleGrabber m_ColorSpSampleGrabber;

        private DSNullRenderer nullRenderer;

        private GIFEncoder.GIFEncoder gifEncoder;

        private int frameDelay;

        private bool rendered;

        private bool firstTime;

        private long currentFrameTime;

        private long firstFrameTime;

        private bool disposed;

        /// <summary>
        /// Creates the sample grabber that hands each frame to the encoder and the null renderer that
        /// ends its stream.
        /// </summary>
        /// <param name="logger">The logger the filters write to.</param>
        public DSGIFEncoder(Serilog.ILogger logger)
            : base(logger)
        {
            m_ColorSpSampleGrabber = new DSSampleGrabber(logger);
            nullRenderer = new DSNullRenderer(logger);
            firstTime = true;
        }

        /// <summary>
        /// The destination file name for the video
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// The height of the video in pixels.
        /// </summary>
        public int VideoHeight { get; set; }

        /// <summary>
        /// The width of the video in pixels.
        /// </summary>
        public int VideoWidth { get; set; }

        /// <summary>
        /// The framerate of the video.
        /// </summary>
        public double VideoFrameRate { get; set; }

        /// <summary>
        /// The original frame rate of the video.
        /// </summary>
        public double OriginalVideoFrameRate { get; set; }

        /// <summary>
        /// Sets the GIF frame rate, from which Init and InitDES take the delay of each frame.
        /// </summary>
        /// <param name="frameRate">Frames per second.</param>
        public void SetFramerate(double frameRate)
        {
            VideoFrameRate = frameRate;
        }

        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing,
        /// or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch { }           
        }

        /// <summary>
        /// Disposes of the object
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!disposed)
                {
                    // Clear may run only once here. Later Dispose calls do nothing, and any
                    // exceptions are swallowed.
                    this.Clear();

                    disposed = true;
                }
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// Builds the filter into the existing IFilterGraph2
        /// </summary>
        /// <param name="filterGraph">The pointer to the IFilterGraph2.</param>
        /// <returns>Success</returns>
        public bool Build(IFilterGraph2 filterGraph)
        {
            IPin pOutSG = null;

            if (filterGraph == null)
            {
                return false;
            }

            // Make sure we get a clean hookup from the sample grabber to the null renderer
            this.m_ColorSpSampleGrabber.GetOut(out pOutSG);
            // The grabber output must end in a renderer for samples to flow through the graph. A
            // failed connection is only logged, and Build still returns true.
            var hr = this.nullRenderer.ConnectIn(filterGraph, pOutSG, false, false, null);

            // The pin obtained from GetOut is released here after it is used to connect.
            if (pOutSG != null)
                VisioForge.Shared.ComHelper.ReleaseComObject(pOutSG);

            if (hr != 0 && this.Logger != null)
            {
                this.Logger.Error("Unable to connect Null Renderer to Sample Grabber.");
            }

            return true;
        }

        /// <summary>
        /// Releases the filters and the encoder.
        /// </summary>
        public void Clear()
        {
            if (m_ColorSpSampleGrabber != null)
            {
                m_ColorSpSampleGrabber.Clear();
                // The handler is detached before disposal so no further frames reach the encoder
                // during teardown.
                m_ColorSpSampleGrabber.OnBufferCB -= OnBuffer;
                m_ColorSpSampleGrabber.Dispose();
                m_ColorSpSampleGrabber = null;
            }

            if (nullRenderer != null)
            {
                nullRenderer.Clear();
                nullRenderer.Dispose();
                nullRenderer = null;
            }

            if (gifEncoder != null)
            {
                // Finish runs before Dispose so the GIF file is completed. Clear releases the
                // grabber and renderer first, so no frames are still arriving.
                gifEncoder.Finish();
                gifEncoder.Dispose();
                gifEncoder = null;
            }
        }

        /// <summary>
        /// Attach the video input to this filter by creating input pin.
        /// </summary>
        /// <param name="filterGraph">The video capture graph.</param>
        /// <param name="outputPin">The output video pin to be connected to.</param>
        /// <returns>Success</returns>
        public int ConnectVideoIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            var hr = m_ColorSpSampleGrabber.ConnectIn(filterGraph, outputPin, false, false, null);
            
            // Parameters and the media type are applied after the connection, whatever hr it
            // returned.
            m_ColorSpSampleGrabber.ApplyParameters();
            m_ColorSpSampleGrabber.FillMediaType();

            return hr;
        }

        /// <summary>
        /// Attach the video input to this filter by creating input pin.
        /// </summary>
        /// <param name="filterGraph">The video capture graph.</param>
        /// <param name="outputPin">The output video pin to be connected to.</param>
        /// <returns>Success</returns>
        public int ConnectVideoInDES(IFilterGraph2 filterGraph, IPin outputPin)
        {
            var hr = nullRenderer.ConnectIn(filterGraph, outputPin, false, false, null);

            return hr;
        }

        /// <summary>
        /// Add this filter to the IFilterGraph2.
        /// </summary>
        /// <param name="filterGraph">ref to the IFilterGraph2.</param>
        /// <returns>Success</returns>
        public bool Init(IFilterGraph2 filterGraph)
        {
            m_ColorSpSampleGrabber.Name = "GIF sample grabber";
            m_ColorSpSampleGrabber.Init(filterGraph);
            // The grabber delivers RGB24 frames at the chosen size, and OnBuffer passes that
            // buffer to the encoder as is.
            m_ColorSpSampleGrabber.GrabberMediaType = VFSampleGrabberMediaType.RGB24;

            m_ColorSpSampleGrabber.Width = VideoWidth;
            m_ColorSpSampleGrabber.Height = VideoHeight;
            m_ColorSpSampleGrabber.OneShot = false;
            m_ColorSpSampleGrabber.BufferSamples = true;

            // Configure the required media type
            m_ColorSpSampleGrabber.SetMediaType(null);
            // Unsubscribing first keeps a repeated Init from attaching OnBuffer twice, which would
            // add each frame twice.
            m_ColorSpSampleGrabber.OnBufferCB -= OnBuffer;
            m_ColorSpSampleGrabber.OnBufferCB += OnBuffer;
            m_ColorSpSampleGrabber.MethodToCall = 1;

            m_ColorSpSampleGrabber.MediaTypeFilled = false;

            nullRenderer.Init(filterGraph);

            gifEncoder = new GIFEncoder.GIFEncoder(Filename);

            // Delay per GIF frame in milliseconds, truncated: 25 fps gives 40, and 30 fps gives
            // 33. VideoFrameRate must be above zero, or the division gives infinity or a negative
            // value before the cast.
            frameDelay = (int)(1000.0 / VideoFrameRate);
            gifEncoder.DefaultFrameDelay = frameDelay;

            return true;
        }

        /// <summary>
        /// Sets up only the encoder, with no grabber, for the path where ConnectVideoInDES attaches
        /// the null renderer directly.
        /// </summary>
        public bool InitDES()
        {
            gifEncoder = new GIFEncoder.GIFEncoder(Filename);

            frameDelay = (int)(1000.0 / VideoFrameRate);
            gifEncoder.DefaultFrameDelay = frameDelay;

            return true;
        }

        /// <summary>
        /// Change the destination file name at runtime.
        /// </summary>
        /// <param name="filename">The video file name.</param>
        /// <returns>-1, not supported.</returns>
        public int ChangeFilename(string filename)
        {
            return -1;
        }

        /// <summary>
        /// Handles the OnBuffer notification from DirectShow
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args.</param>
        public void OnBuffer(object sender, SampleGrabberBufferCBEventArgs e)
        {   
            if (firstTime)
            {
                // SampleTime is scaled by 1000 to milliseconds so it matches frameDelay. The first
                // sample sets the zero point, which is captured before the rendered and
                // null-encoder checks.
                firstFrameTime = (long)(e.SampleTime * 1000);
                firstTime = false;
            }            

            if (rendered)
                return;

            if (gifEncoder == null)
                return;

            // Throttle: frames whose time since the first sample (in ms) is still behind the next
            // scheduled slot are dropped. At 10 fps the delay is 100 ms, so a 30 fps source keeps
            // about every third frame.
            if (currentFrameTime > (e.SampleTime * 1000) - firstFrameTime)
                return;

            // Advance the schedule by one GIF frame delay, not to the sample time, so the kept
            // frames stay evenly spaced at the chosen rate.
            currentFrameTime += frameDelay;

            // Each frame is resized from the incoming buffer size to VideoWidth x VideoHeight as
            // it is added.
            this.gifEncoder.AddFrame(e.Buffer, e.Width, e.Height, this.VideoWidth, this.VideoHeight, null);
        }
    }
}
