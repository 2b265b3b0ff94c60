/*
 * Routes DirectShow video and audio samples to an NDI sender. For each media kind, a sample
 * grabber filter is attached to an upstream output pin and followed by a null renderer that ends
 * the branch, while the grabber's buffer callback wraps every sample into frame event args and
 * passes it to the NDISender created in the constructor. Callers are expected to run
 * ConnectVideoInStart or ConnectAudioInStart first, which creates, configures and connects the
 * grabber upstream, and then the matching Finish method, which fills the grabber's media type and
 * connects the null renderer. Stop only silences the callbacks, while Clear and Dispose also
 * release the filters and the sender.
 */
using System;
using System.Collections.Generic;

using VisioForge.MediaFramework.NDI;
using VisioForge.Shared;
using DirectShowLib;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.Helpers;
using Serilog;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// NDI sender implementation for DirectShow filters.
    /// </summary>
    /// <seealso cref="T:System.IDisposable" />
    public class DSNDISender : IDisposable
    {
        /// <summary>
        /// May be null; every use in this class goes through the null-conditional operator.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Created in the constructor and set to null only by Clear, which is why the callbacks
        /// reach it through ?. calls.
        /// </summary>
        private NDISender _ndiSender;

        /// <summary>
        /// The video sample grabber.
        /// </summary>
        private DSSampleGrabber _videoSampleGrabber;

        /// <summary>
        /// The video null renderer.
        /// </summary>
        private DSNullRenderer _videoNullRenderer;

        /// <summary>
        /// The audio sample grabber.
        /// </summary>
        private DSSampleGrabber _audioSampleGrabber;

        /// <summary>
        /// The audio null renderer.
        /// </summary>
        private DSNullRenderer _audioNullRenderer;

        /// <summary>
        /// The stop
        /// </summary>
        private bool _stop;

        /// <summary>
        /// Set after the first successful Clear inside Dispose, so later Dispose calls do nothing.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="DSNDISender"/> class.
        /// </summary>
        /// <param name="logger">Logger.</param>
        /// <param name="name">Sender name.</param>
        public DSNDISender(ILogger logger, [NotNull] string name)
        {
            _logger = logger;

            // The NDI sender exists before any graph connection, so samples can be forwarded as
            // soon as a grabber starts calling back.
            _ndiSender = new NDISender(logger, name);
        }

        /// <summary>
        /// Runs for each video sample once ConnectVideoInStart has subscribed it to the video
        /// grabber's OnBufferCB event.
        /// </summary>
        private void VideoSampleGrabber_OnBufferCB(object sender, SampleGrabberBufferCBEventArgs frame)
        {
            // Set by Stop or Clear; this check comes before any use of the sender, so callbacks
            // during teardown do nothing.
            if (_stop)
            {
                return;
            }

            var frameFlag = false;
            // The color space is always RGB24, and the frame rate comes from the grabber. The
            // sample's SampleTime is passed for all three time arguments, and frameFlag is a local
            // whose value after the call is not read.
            var frameData = new VideoFrameBufferEventArgs(frame.Buffer, frame.BufferLen, frame.Width, frame.Height, frame.Stride, RAWImageColorSpace.RGB24, _videoSampleGrabber.FrameRate, frame.SampleTime, frame.SampleTime, frame.SampleTime, ref frameFlag, frame.SourceStream);

            _ndiSender?.SendVideoFrame(frameData);
        }

        private void AudioSampleGrabber_OnBufferCB(object sender, SampleGrabberBufferCBEventArgs e)
        {
            if (_stop)
            {
                return;
            }

            // Buffer, length, sample rate, channels, BPS and audio format are copied unchanged
            // from the grabber event into the audio frame args.
            _ndiSender?.SendAudioFrame(new AudioFrameBufferEventArgs(e.Buffer, e.BufferLen, e.SampleRate, e.Channels, e.BPS, 1, e.SampleTime, e.AudioFormat));
        }

        /// <summary>
        /// Connect the Video Sink Source filter.
        /// </summary>
        /// <param name="filterGraph">Parent filter graph.</param>
        /// <returns>
        ///   <c>True</c> if connection established successfully; otherwise, <c>False</c>.
        /// </returns>
        public bool Init(IFilterGraph2 filterGraph)
        {
            return true;
        }

        /// <summary>
        /// Stops the recording.
        /// </summary>
        public void Stop()
        {
            // Only sets the flag. Filters and the sender stay alive, and later callbacks return
            // early.
            _stop = true;
        }

        /// <summary>
        /// Clears the specified unmanaged DLL cache.
        /// </summary>
        /// <param name="dllCache">The unmanaged DLL cache.</param>
        public void Clear(List<IntPtr> dllCache)
        {
            // The flag is raised first, so callbacks that arrive while objects are disposed return
            // before touching them.
            _stop = true;

            if (_audioSampleGrabber != null)
            {
                // Each block clears, disposes and nulls its object, so a second Clear call skips
                // the blocks that have already run. The same dllCache list, which may be null when
                // called from Dispose, is handed to every filter.
                _audioSampleGrabber.Clear(dllCache);
                _audioSampleGrabber.Dispose();
                _audioSampleGrabber = null;
            }

            if (_audioNullRenderer != null)
            {
                _audioNullRenderer.Clear(dllCache);
                _audioNullRenderer.Dispose();
                _audioNullRenderer = null;
            }

            if (_videoSampleGrabber != null)
            {
                _videoSampleGrabber.Clear(dllCache);
                _videoSampleGrabber.Dispose();
                _videoSampleGrabber = null;
            }

            if (_videoNullRenderer != null)
            {
                _videoNullRenderer.Clear(dllCache);
                _videoNullRenderer.Dispose();
                _videoNullRenderer = null;
            }

            if (_ndiSender != null)
            {
                // The NDI sender is released last, after all four filters.
                _ndiSender.Dispose();
                _ndiSender = null;
            }
        }

        /// <summary>
        /// Connects all blocks, pre-connect step.
        /// </summary>
        /// <param name="graphBuilder">Parent filter graph.</param>
        /// <param name="outputPin">DirectShow pin to connect filter with.</param>
        /// <returns>The <see cref="int" />.</returns>
        public int ConnectVideoInStart([NotNull] IFilterGraph2 graphBuilder, IPin outputPin)
        {
            int w, h;

            // init video filters
            if (graphBuilder == null)
            {
                return -1;
            }

            // The frame size is read from the upstream pin and later assigned to the grabber's
            // Width and Height.
            PinHelper.GetPinVideoInfo(outputPin, out w, out h);

            // A new grabber is created on every call, and the field stays assigned even if Init
            // fails, so Clear can still dispose it.
            _videoSampleGrabber = new DSSampleGrabber(_logger);
            _videoSampleGrabber.Name = @"NDI video sample grabber";

            if (!_videoSampleGrabber.Init(graphBuilder))
            {
                _logger?.Error("Unable to init video sample grabber filter.");
                return -1;
            }

            _videoNullRenderer = new DSNullRenderer(_logger);

            if (!_videoNullRenderer.Init(graphBuilder))
            {
                _logger?.Error("Unable to init NDI Video Null Renderer filter.");
                return -1;
            }

            // Checks that both filters exposed an underlying filter after Init before any
            // configuration is applied.
            if (_videoSampleGrabber?.Filter == null)
            {
                return -1;
            }

            if (_videoNullRenderer?.Filter == null)
            {
                return -1;
            }

            try
            {
                // Removing before adding keeps the handler subscribed exactly once.
                _videoSampleGrabber.OnBufferCB -= VideoSampleGrabber_OnBufferCB;
                _videoSampleGrabber.OnBufferCB += VideoSampleGrabber_OnBufferCB;

                _videoSampleGrabber.SourceStream = VFVideoStreamType.Left;
                _videoSampleGrabber.Width = w;
                _videoSampleGrabber.Height = h;
                _videoSampleGrabber.GrabberMediaType = VFSampleGrabberMediaType.Video;
                _videoSampleGrabber.OneShot = false;
                _videoSampleGrabber.BufferSamples = true;
                // The media type is reset and marked as not filled. ConnectVideoInFinish later
                // fills it through FillMediaType.
                _videoSampleGrabber.SetMediaType(null);
                _videoSampleGrabber.MethodToCall = 1;
                _videoSampleGrabber.MediaTypeFilled = false;
                // Pushes all properties set above to the grabber before it is connected.
                _videoSampleGrabber.ApplyParameters();

                // With a null pin, nothing is connected upstream, and the method still returns 0
                // after configuring the filters.
                if (outputPin != null)
                {
                    if (_videoSampleGrabber.ConnectIn(graphBuilder, outputPin, false, false, null) != 0)
                    {
                        _logger?.Error("Unable to connect video sample grabber filter");
                        return -1;
                    }
                }
            }
            catch (Exception e)
            {
                _logger?.Error(e.Message, e);
            }

            // Returns 0 for success and -1 for failure. For example, a failed grabber Init returns
            // -1 before the null renderer is created.
            return 0;
        }

        /// <summary>
        /// Connects all blocks, post-connect step.
        /// </summary>
        /// <param name="graphBuilder">Parent filter graph.</param>
        /// <returns>
        /// Result of connection process.
        /// </returns>
        public int ConnectVideoInFinish([NotNull] IFilterGraph2 graphBuilder)
        {
            // Requires a successful ConnectVideoInStart, because both video fields are
            // dereferenced here without null checks.
            if (graphBuilder == null)
            {
                return -1;
            }

            // Runs after the upstream connection made in the Start step and before the downstream
            // connection below.
            _videoSampleGrabber.FillMediaType();

            // The null renderer terminates the grabber's output, and any nonzero result from
            // ConnectIn is treated as failure.
            if (_videoNullRenderer.ConnectIn(graphBuilder, _videoSampleGrabber, false, null) != 0)
            {
                _logger?.Error("Unable to connect video null renderer");
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Gets the video filter.
        /// </summary>
        /// <returns>IBaseFilter.</returns>
        public IBaseFilter GetVideoFilter()
        {
            // Null before ConnectVideoInStart has run or after Clear.
            return _videoSampleGrabber?.Filter;
        }

        /// <summary>
        /// Connects all blocks, pre-connect step.
        /// </summary>
        /// <param name="graphBuilder">Parent filter graph.</param>
        /// <param name="outputPin">DirectShow pin to connect filter with.</param>
        /// <returns>The <see cref="int" />.</returns>
        public int ConnectAudioInStart([NotNull] IFilterGraph2 graphBuilder, IPin outputPin)
        {
            // Mirrors ConnectVideoInStart, except that no pin size is read and the grabber media
            // type is set to Audio.
            if (graphBuilder == null)
            {
                return -1;
            }

            _audioSampleGrabber = new DSSampleGrabber(_logger);
            _audioSampleGrabber.Name = @"NDI audio sample grabber";

            if (!_audioSampleGrabber.Init(graphBuilder))
            {
                _logger?.Error("Unable to init audio sample grabber filter.");
                return -1;
            }

            _audioNullRenderer = new DSNullRenderer(_logger);

            if (!_audioNullRenderer.Init(graphBuilder))
            {
                _logger?.Error("Unable to init NDI Audio Null Renderer filter.");
                return -1;
            }

            if (_audioSampleGrabber?.Filter == null)
            {
                return -1;
            }

            if (_audioNullRenderer?.Filter == null)
            {
                return -1;
            }

            try
            {
                // Same unsubscribe-then-subscribe pattern as for video, which keeps a single audio
                // handler.
                _audioSampleGrabber.OnBufferCB -= AudioSampleGrabber_OnBufferCB;
                _audioSampleGrabber.OnBufferCB += AudioSampleGrabber_OnBufferCB;

                _audioSampleGrabber.SourceStream = VFVideoStreamType.Left;
                _audioSampleGrabber.GrabberMediaType = VFSampleGrabberMediaType.Audio;
                _audioSampleGrabber.OneShot = false;
                _audioSampleGrabber.BufferSamples = true;
                _audioSampleGrabber.SetMediaType(null);
                _audioSampleGrabber.MethodToCall = 1;
                _audioSampleGrabber.MediaTypeFilled = false;
                _audioSampleGrabber.ApplyParameters();

                // As with video, a null pin skips the upstream connection and the method still
                // returns 0.
                if (outputPin != null)
                {
                    if (_audioSampleGrabber.ConnectIn(graphBuilder, outputPin, false, false, null) != 0)
                    {
                        _logger?.Error("Unable to connect audio sample grabber filter");
                        return -1;
                    }
                }
            }
            catch (Exception e)
            {
                _logger?.Error(e.Message, e);
            }

            return 0;
        }

        /// <summary>
        /// Connects all blocks, post-connect step.
        /// </summary>
        /// <param name="graphBuilder">Parent filter graph.</param>
        /// <returns>
        /// Result of connection process.
        /// </returns>
        public int ConnectAudioInFinish([NotNull] IFilterGraph2 graphBuilder)
        {
            // Depends on ConnectAudioInStart having created both audio filters.
            if (graphBuilder == null)
            {
                return -1;
            }

            // Audio media type is filled only now, after the upstream connection from the Start
            // step.
            _audioSampleGrabber.FillMediaType();

            if (_audioNullRenderer.ConnectIn(graphBuilder, _audioSampleGrabber, false, null) != 0)
            {
                _logger?.Error("Unable to connect audio null renderer");
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Gets the audio filter.
        /// </summary>
        /// <returns>IBaseFilter.</returns>
        public IBaseFilter GetAudioFilter()
        {
            // Returns null before ConnectAudioInStart has run or after Clear.
            if (_audioSampleGrabber == null)
            {
                return null;
            }

            return _audioSampleGrabber.Filter;
        }

        /// <summary>
        /// The disposing argument is not read, and the same cleanup runs either way.
        /// </summary>
        private void Dispose(bool disposing)
        {
            try
            {
                if (!_disposed)
                {
                    // Passes null as dllCache, so the filters' Clear calls receive no cache list.
                    Clear(null);

                    _disposed = true;
                }
            }
            catch (Exception e)
            {
                // Exceptions during cleanup are logged and not rethrown.
                _logger?.Error(@"DSNDISender.Dispose", e);
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
