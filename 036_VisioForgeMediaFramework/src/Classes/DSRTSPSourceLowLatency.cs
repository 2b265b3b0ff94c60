using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Timers;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.RTSPSource;
using DirectShowLib;
using VisioForge.Shared.MediaFoundation;
using VisioForge.Shared.MFP;
using Serilog;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.Helpers;
using VisioForge.Shared.WIN32;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Class for working with IP cameras using RTSP protocol with low latency (no buffering).
    /// </summary>
    /// <seealso cref="System.IDisposable" />
    public partial class DSRTSPSourceLowLatency : IDisposable
    {
        /// <summary>
        /// The log
        /// </summary>
        private readonly ILogger _log;

        /// <summary>
        /// The capture flag.
        /// </summary>
        private bool _capture;

        /// <summary>
        /// Gets or sets a value indicating whether capture video.
        /// </summary>
        /// <value><c>true</c> if this instance is capture video; otherwise, <c>false</c>.</value>
        public bool Capture
        {
            get => _capture;
            set => _capture = value;
        }

        /// <summary>
        /// The video fake source
        /// </summary>
        private DSBaseFilter _videoFakeSourceFilter;

        /// <summary>
        /// The audio fake source
        /// </summary>
        private DSBaseFilter _audioFakeSourceFilter;

        /// <summary>
        /// The video sample grabber
        /// </summary>
        private DSSampleGrabber _videoSampleGrabber;

        /// <summary>
        /// The audio sample grabber
        /// </summary>
        private DSSampleGrabber _audioSampleGrabber;

        /// <summary>
        /// The silent audio flag, set when the camera has no audio stream.
        /// </summary>
        private bool _inited;

        /// <summary>
        /// The realtime video source
        /// </summary>
        private RealtimeVideoSource _realtimeVideoSource;

        /// <summary>
        /// The realtime audio source
        /// </summary>
        private RealtimeAudioSource _realtimeAudioSource;

        /// <summary>
        /// The last video frame time
        /// </summary>
        private DateTime? _lastVideoFrameTime;

        /// <summary>
        /// The last audio frame time
        /// </summary>
        private DateTime? _lastAudioFrameTime;

        /// <summary>
        /// The raw frames source
        /// </summary>
        private RawFramesSource _rawFramesSource;

        /// <summary>
        /// The core
        /// </summary>
        private IntPtr _core;

        /// <summary>
        /// The mux created flag.
        /// </summary>
        private bool _muxCreated;

        /// <summary>
        /// The encoded frames queue.
        /// </summary>
        private readonly ConcurrentQueue<RawFrame> _encodedFramesQueue;

        /// <summary>
        /// Occurs when [status changed].
        /// </summary>
        public event EventHandler<string> StatusChanged;

        /// <summary>
        /// Occurs when [on disconnect].
        /// </summary>
        public event EventHandler<DateTime> OnDisconnect;

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>The URL.</value>
        [Localizable(false)]
        public string URL { get; set; }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>The username.</value>
        [Localizable(false)]
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        [Localizable(false)]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the width of the video.
        /// </summary>
        /// <value>The width of the video.</value>
        public int VideoWidth { get; set; }

        /// <summary>
        /// Gets or sets the height of the video.
        /// </summary>
        /// <value>The height of the video.</value>
        public int VideoHeight { get; set; }

        /// <summary>
        /// Gets or sets the video frame rate.
        /// </summary>
        /// <value>The video frame rate.</value>
        public double VideoFrameRate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DSRTSPSourceLowLatency" /> is video frame rate forced.
        /// </summary>
        /// <value><c>true</c> if video frame rate forced; otherwise, <c>false</c>.</value>
        public bool VideoFrameRateForced { get; set; }

        /// <summary>
        /// Gets or sets the audio capture.
        /// </summary>
        /// <value>The audio capture.</value>
        public bool AudioCapture { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [mpeg2ts udp].
        /// </summary>
        /// <value><c>true</c> if [mpeg2ts udp]; otherwise, <c>false</c>.</value>
        public bool UseUDP { get; set; }

        /// <summary>
        /// The buffer
        /// </summary>
        private IntPtr _buffer = IntPtr.Zero;

        /// <summary>
        /// The buffer size
        /// </summary>
        private int _bufferSize;

        /// <summary>
        /// The copy stride value
        /// </summary>
        private int _copyStride;

        /// <summary>
        /// The width of the frames stored in the buffers.
        /// </summary>
        private int _bufferWidth;

        /// <summary>
        /// The height of the frames stored in the buffers.
        /// </summary>
        private int _bufferHeight;

        /// <summary>
        /// The transform parameters
        /// </summary>
        private TransformParameters _transformParameters;

        /// <summary>
        /// The buffer syncer.
        /// </summary>
        private readonly object _bufferSyncer;

        /// <summary>
        /// The buffers queue
        /// </summary>
        private readonly ConcurrentQueue<IntPtr> _buffersQueue;

        /// <summary>
        /// The audio buffers queue
        /// </summary>
        private readonly ConcurrentQueue<short[]> _audioBuffersQueue;

        /// <summary>
        /// The audio format
        /// </summary>
        private AudioFrameFormat _audioFrameFormat;

        /// <summary>
        /// The audio bufferbuffer
        /// </summary>
        private short[] _audioBuffer;

        /// <summary>
        /// The video info received flag.
        /// </summary>
        private bool _videoInfoReceived;

        /// <summary>
        /// The stopped
        /// </summary>
        private bool _stopped;

        /// <summary>
        /// The disconnect timer
        /// </summary>
        private System.Timers.Timer _disconnectTimer;

        /// <summary>
        /// The disposed flag.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Finalizes an instance of the <see cref="DSRTSPSourceLowLatency"/> class.
        /// </summary>
        ~DSRTSPSourceLowLatency()
        {
            Dispose(false);
        }

        /// <summary>
        /// Disposes the specified disposing.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        public void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            // Dispose passes no DLL cache to Clear.
            Clear(null);

            _disposed = true;
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clears the specified DLL cache.
        /// </summary>
        /// <param name="dllCache">The DLL cache.</param>
        public void Clear(List<IntPtr> dllCache)
        {
            // Stop runs first, so the frame handlers see the stopped flag before buffers are
            // freed.
            Stop();

            if (_videoFakeSourceFilter != null)
            {
                _videoFakeSourceFilter.Dispose();
                _videoFakeSourceFilter = null;
            }

            if (_audioFakeSourceFilter != null)
            {
                _audioFakeSourceFilter.Dispose();
                _audioFakeSourceFilter = null;
            }

            // Freeing under the lock keeps the video grabber callback from copying out of a freed
            // buffer.
            lock (_bufferSyncer)
            {
                if (_buffer != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(_buffer);
                    _buffer = IntPtr.Zero;
                }
            }

            // Frames still queued are unmanaged and must be freed here; the audio queue only needs
            // emptying.
            while (_buffersQueue.TryDequeue(out IntPtr bufferOld))
            {
                Marshal.FreeCoTaskMem(bufferOld);
            }

            while (_audioBuffersQueue.TryDequeue(out short[] _))
            {
            }

            if (_videoSampleGrabber != null)
            {
                // Handlers are detached before the grabbers are cleared, so no callback reaches a
                // disposed object.
                _videoSampleGrabber.OnBufferCB -= _videoSampleGrabber_OnBufferCB;
                _videoSampleGrabber.Clear(dllCache);
                _videoSampleGrabber.Dispose();
                _videoSampleGrabber = null;
            }

            if (_audioSampleGrabber != null)
            {
                _audioSampleGrabber.OnBufferCB -= _audioSampleGrabber_OnBufferCB;
                _audioSampleGrabber.Clear(dllCache);
                _audioSampleGrabber.Dispose();
                _audioSampleGrabber = null;
            }

            if (_realtimeVideoSource != null)
            {
                _realtimeVideoSource.Dispose();
                _realtimeVideoSource = null;
            }

            _realtimeAudioSource = null;

            if (_rawFramesSource != null)
            {
                _rawFramesSource.FrameReceived -= RawFrameReceived;
                _rawFramesSource = null;
            }
        }

        /// <summary>
        /// Starts the specified connection parameters.
        /// </summary>
        /// <param name="connectionParameters">The connection parameters.</param>
        private void Start(ConnectionParameters connectionParameters)
        {
            // Start does nothing while a raw frames source exists. Stop clears it, which allows
            // starting again.
            if (_rawFramesSource != null)
            {
                return;
            }

            _lastVideoFrameTime = null;
            _lastAudioFrameTime = null;

            _stopped = false;

            _rawFramesSource = new RawFramesSource(connectionParameters);
            _rawFramesSource.ConnectionStatusChanged += ConnectionStatusChanged;

            _realtimeVideoSource.SetRawFramesSource(_rawFramesSource);
            _realtimeAudioSource.SetRawFramesSource(_rawFramesSource);

            _realtimeVideoSource.FrameReceived += _realtimeVideoSource_FrameReceived;
            _realtimeAudioSource.FrameReceived += _realtimeAudioSource_FrameReceived;

            _rawFramesSource.Start();

            _disconnectTimer = new System.Timers.Timer(500);
            _disconnectTimer.Elapsed += _disconnectTimer_Elapsed;

            // Without Capture, no raw frame handler or muxer is set up.
            if (!Capture)
            {
                return;
            }

            _rawFramesSource.FrameReceived += RawFrameReceived;

            _core = FFMPEGMux.ffmpeg_mux_create();

            _muxCreated = false;
        }

        /// <summary>
        /// Handles the Elapsed event of the _disconnectTimer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ElapsedEventArgs"/> instance containing the event data.</param>
        private void _disconnectTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the FrameReceived event of the _realtimeVideoSource control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="IDecodedVideoFrame"/> instance containing the event data.</param>
        private void _realtimeVideoSource_FrameReceived(object sender, IDecodedVideoFrame e)
        {
            IntPtr buffer;

            // The frame time is updated even after Stop, before the stopped check.
            _lastVideoFrameTime = DateTime.Now;

            if (_stopped)
            {
                return;
            }

            // The first decoded frame is used only to learn the stream format and fill the
            // fallback buffer. It is never queued, and the method returns inside this block.
            if (!_videoInfoReceived)
            {
                VideoWidth = e.Parameters.Width;
                VideoHeight = e.Parameters.Height;

                if (!VideoFrameRateForced)
                {
                    if (e.Parameters.FrameRate > 0)
                    {
                        VideoFrameRate = e.Parameters.FrameRate;
                    }
                    else
                    {
                        _log?.Error(string.Format("IP camera do not provide frame rate, using {0:F4} as default.", VideoFrameRate));
                    }
                }

                _transformParameters = new TransformParameters(
                    RectangleF.Empty,
                    new Size(e.Parameters.Width, e.Parameters.Height),
                    ScalingPolicy.Stretch,
                    RTSPSource.PixelFormat.Bgr24,
                    ScalingQuality.FastBilinear);

                _videoInfoReceived = true;

                // The disconnect timer runs only once a first video frame has arrived.
                _disconnectTimer.Start();

                lock (_bufferSyncer)
                {
                    if (_buffer != IntPtr.Zero)
                    {
                        Marshal.FreeCoTaskMem(_buffer);
                    }

                    _bufferWidth = e.Parameters.Width;
                    _bufferHeight = e.Parameters.Height;
                    _copyStride = ImageHelper.GetStrideRGB24(_bufferWidth);
                    // Every later frame buffer is allocated with this size and stride.
                    _bufferSize = _copyStride * _bufferHeight;
                    _buffer = Marshal.AllocCoTaskMem(_bufferSize);

                    // The first frame is converted into the fallback buffer. The video grabber
                    // repeats it until queued frames arrive.
                    e.TransformTo(_buffer, _copyStride, _transformParameters);

                    // Every frame is flipped the same way, so the repeated fallback frame matches
                    // the queued ones.
                    MFP.FlipHorizontalRGB24(_buffer, _bufferWidth, _bufferHeight);
                }

                if (!Capture)
                {
                    return;
                }

                if (_muxCreated)
                {
                    return;
                }

                // The frame rate is turned into an average frame duration in 100 ns units, then
                // into a numerator and denominator. For example, 25 fps gives 400000 units.
                MFExtern.MFAverageTimePerFrameToFrameRate((long)(1e+7 / VideoFrameRate), out int n, out int d);

                FFMPEGMux.ffmpeg_mux_init_video_info(_core, e.Parameters.Width, e.Parameters.Height, n, d);

                FFMPEGMux.ffmpeg_mux_init(_core, ((FFmpegVideoDecoder)_realtimeVideoSource.GetDecoder()).GetVideoDecoderContext(), "c:\\vf\\output.mp4", AudioCapture);

                _muxCreated = true;

                return;
            }

            // Once more than 3 frames are waiting, the oldest is dropped and freed to keep latency
            // low. This leaves roughly 4 frames queued after the enqueue below.
            if (_buffersQueue.Count > 3)
            {
                if (_buffersQueue.TryDequeue(out IntPtr bufferOld))
                {
                    Marshal.FreeCoTaskMem(bufferOld);
                }
            }

            // Each queued buffer is unmanaged memory. It is freed by the video grabber callback
            // when dequeued, by the cap above, or by Clear.
            buffer = Marshal.AllocCoTaskMem(_bufferSize);

            e.TransformTo(buffer, _copyStride, _transformParameters);

            MFP.FlipHorizontalRGB24(buffer, _bufferWidth, _bufferHeight);

            _buffersQueue.Enqueue(buffer);
        }

        /// <summary>
        /// Handles the FrameReceived event of the _realtimeAudioSource control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="IDecodedAudioFrame"/> instance containing the event data.</param>
        /// <exception cref="Exception">RTSP LL Source: Unsupported audio format</exception>
        private void _realtimeAudioSource_FrameReceived(object sender, IDecodedAudioFrame e)
        {
            _lastAudioFrameTime = DateTime.Now;

            if (_stopped)
            {
                return;
            }

            if (!AudioCapture)
            {
                return;
            }

            // The format is recorded even before video is ready, so ApplyAudio and the sample-rate
            // checks can use it.
            _audioFrameFormat = e.Format;

            _disconnectTimer.Start();

            // Audio that arrives before the first video frame is discarded.
            if (!_videoInfoReceived)
            {
                return;
            }

            var array = e.DecodedBytes;
            if (array.Array == null)
            {
                return;
            }

            // At most about 11 chunks are kept. The oldest one is dropped to limit latency.
            if (_audioBuffersQueue.Count > 10)
            {
                _audioBuffersQueue.TryDequeue(out short[] _);
            }

            byte[] data = new byte[array.Count];
            Array.Copy(array.Array, array.Offset, data, 0, array.Count);

            var format = e.Format;

            int bitPerSampple = format.BitPerSample;

            short[] buffer;

            // 8-bit audio converts to one short per byte.
            if (bitPerSampple == 8)
            {
                buffer = new short[data.Length];

                DSPConverter.Convert(data, buffer);
            }
            else if (bitPerSampple == 16)
            {
                // 16-bit audio takes two bytes per sample, so 4096 bytes gives 2048 shorts. An odd
                // trailing byte is dropped by the integer division.
                buffer = new short[data.Length / 2];

                ArrayHelper.Copy(data, buffer);
            }
            else if (bitPerSampple == 32)
            {
                // 32-bit audio is read as floats, four bytes each, so 4096 bytes gives 1024
                // floats, which are then converted to shorts.
                var bufferInt = Marshal.AllocCoTaskMem(array.Count);

                Marshal.Copy(array.Array, array.Offset, bufferInt, array.Count);

                // convert.
                var floats = new float[array.Count / 4];

                Marshal.Copy(bufferInt, floats, 0, array.Count / 4);

                Marshal.FreeCoTaskMem(bufferInt);

                buffer = new short[floats.Length];

                DSPConverter.Convert(floats, buffer);
            }
            else
            {
                // Any other bit depth throws from inside the frame event handler.
                throw new Exception("RTSP LL Source: Unsupported audio format");
            }

            _audioBuffersQueue.Enqueue(buffer);
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
            _stopped = true;

            if (_rawFramesSource == null)
            {
                return;
            }

            _rawFramesSource.Stop();

            // The decoders are detached from the raw source before it is dropped.
            _realtimeVideoSource.SetRawFramesSource(null);
            _realtimeAudioSource.SetRawFramesSource(null);

            _rawFramesSource = null;

            _disconnectTimer.Stop();
        }

        /// <summary>
        /// Connections the status changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="s">The s.</param>
        private void ConnectionStatusChanged(object sender, string s)
        {
            StatusChanged?.Invoke(this, s);
        }

        /// <summary>
        /// Initializes the specified filter graph.
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        /// <returns><c>true</c> if success, <c>false</c> otherwise.</returns>
        public bool Init(IFilterGraph2 filterGraph)
        {
            _buffer = IntPtr.Zero;
            _inited = false;

            // An empty URL fails before any connection or filter is created.
            if (string.IsNullOrEmpty(URL))
            {
                return false;
            }

            // A malformed URL throws from the Uri constructor rather than returning false.
            var connectionParameters = new ConnectionParameters(new Uri(URL), new System.Net.NetworkCredential(Username, Password));

            if (UseUDP)
            {
                connectionParameters.RtpTransport = RtpTransportProtocol.UDP;
            }
            else
            {
                connectionParameters.RtpTransport = RtpTransportProtocol.TCP;
            }

            // The connection is started before the filters are created, so frames can already
            // arrive on another thread while the graph is being set up.
            Start(connectionParameters);

            _videoFakeSourceFilter = new DSBaseFilter(_log);
            if (!_videoFakeSourceFilter.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFScreenCapture))
            {
                return false;
            }

            _audioFakeSourceFilter = new DSBaseFilter(_log);
            if (!_audioFakeSourceFilter.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFFakeAudioSource))
            {
                return false;
            }

            var i = 0;
            // Init blocks here until the first decoded video frame has set VideoWidth, VideoHeight
            // and VideoFrameRate, which ApplyVideo needs. It polls every 100 ms for up to 250
            // tries, so it gives up after about 25 seconds and stops the connection.
            while (!_videoInfoReceived)
            {
                if (i >= 250)
                {
                    _log?.Error("Unable to connect to " + URL + ".");
                    Stop();
                    return false;
                }

                Thread.Sleep(100);
                i++;
            }

            var res = ApplyVideo(filterGraph);
            if (!res)
            {
                return false;
            }

            return ApplyAudio(filterGraph);
        }

        /// <summary>
        /// Handles the OnBufferCB event of the _audioSampleGrabber control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SampleGrabberBufferCBEventArgs"/> instance containing the event data.</param>
        private void _audioSampleGrabber_OnBufferCB(object sender, SampleGrabberBufferCBEventArgs e)
        {
            if (!AudioCapture)
            {
                return;
            }

            if (_stopped)
            {
                return;
            }

            // A format mismatch is only logged; the samples are still copied unchanged.
            if (e.SampleRate != _audioFrameFormat.SampleRate)
            {
                _log?.Error("RTSP LL Source - Wrong sample rate.");
            }

            if (e.Channels != _audioFrameFormat.Channels)
            {
                _log?.Error("RTSP LL Source - Wrong channels.");
            }

            // With no audio stream in the camera, silence is always delivered.
            if (_inited)
            {
                Win32API.MemSet(e.Buffer, 0, e.BufferLen);

                return;
            }

            // Nothing has been received yet, so silence is output rather than blocking the graph.
            if ((_audioBuffersQueue.Count == 0) && (_audioBuffer == null))
            {
                Win32API.MemSet(e.Buffer, 0, e.BufferLen);

                return;
            }

            // The graph buffer holds 16-bit samples, matching the 16-bit format set on the fake
            // audio source. For example, 4410 bytes gives 2205 samples.
            int size = e.BufferLen / 2;

            if (_audioBuffer == null)
            {
                _audioBuffer = new short[0];
            }

            // Chunks are appended until one graph buffer can be filled. If the queue runs dry,
            // silence is output and the partial data stays in _audioBuffer for the next call.
            while (_audioBuffer.Length < size)
            {
                if (_audioBuffersQueue.TryDequeue(out short[] buffer2))
                {
                    _audioBuffer = ArrayHelper.ConcatArrays(_audioBuffer, buffer2);
                }
                else
                {
                    Win32API.MemSet(e.Buffer, 0, e.BufferLen);

                    return;
                }
            }

            Marshal.Copy(_audioBuffer, 0, e.Buffer, size);

            // Samples beyond this buffer are kept for the next callback.
            var buffer = new short[_audioBuffer.Length - size];
            Array.Copy(_audioBuffer, size, buffer, 0, buffer.Length);

            _audioBuffer = buffer;
        }

        /// <summary>
        /// Handles the OnBufferCB event of the _videoSampleGrabber control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SampleGrabberBufferCBEventArgs"/> instance containing the event data.</param>
        private void _videoSampleGrabber_OnBufferCB(object sender, SampleGrabberBufferCBEventArgs e)
        {
            if (_stopped)
            {
                return;
            }

            // The lock keeps _buffer from being freed or reallocated, by Clear or the first-frame
            // path, while it is being copied.
            lock (_bufferSyncer)
            {
                // The copy is capped at the smaller of the graph buffer and the decoded frame, so
                // neither side is overrun when their sizes differ.
                int copyLen = Math.Min(e.BufferLen, _bufferSize);

                if (_buffersQueue.TryDequeue(out IntPtr buffer))
                {
                    ImageHelper.CopyMemory(e.Buffer, buffer, copyLen);

                    // The newest frame also replaces the fallback buffer, so the last frame is
                    // repeated when the queue is empty.
                    ImageHelper.CopyMemory(_buffer, buffer, copyLen);

                    Marshal.FreeCoTaskMem(buffer);

                    return;
                }

                // Before the first frame has been decoded, _buffer is zero and the graph buffer is
                // left untouched.
                if (_buffer != IntPtr.Zero)
                {
                    ImageHelper.CopyMemory(e.Buffer, _buffer, copyLen);
                }
            }
        }

        /// <summary>
        /// Applies the video.
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        /// <returns><c>true</c> if success, <c>false</c> otherwise.</returns>
        private bool ApplyVideo(IFilterGraph2 filterGraph)
        {
            _videoSampleGrabber = new DSSampleGrabber(_log) { Name = @"Video Sample Grabber (RTSP)" };

            if (!_videoSampleGrabber.Init(filterGraph))
            {
                return false;
            }

            _videoSampleGrabber.OnBufferCB += _videoSampleGrabber_OnBufferCB;

            // The fake video source must expose IVFScreenCapture3. Its region and rate are set to
            // the stream size and frame rate, so the graph requests frames at that size and pace.
            var vfFakeVideoSource = _videoFakeSourceFilter.Filter as IVFScreenCapture3;
            if (vfFakeVideoSource == null)
            {
                return false;
            }

            var rect = new VFRect
            {
                Left = 0,
                Top = 0,
                Right = VideoWidth,
                Bottom = VideoHeight
            };

            vfFakeVideoSource.set_rect(rect);

            vfFakeVideoSource.set_fps(VideoFrameRate);

            vfFakeVideoSource.set_mode(VFScreenCaptureMode.REGION);

            _videoSampleGrabber.GrabberMediaType = VFSampleGrabberMediaType.Video;

            _videoSampleGrabber.Width = VideoWidth;
            _videoSampleGrabber.Height = VideoHeight;

            _videoSampleGrabber.PixelFormat = System.Drawing.Imaging.PixelFormat.Format24bppRgb;
            _videoSampleGrabber.OneShot = false;
            _videoSampleGrabber.BufferSamples = true;

            _videoSampleGrabber.SetMediaType(null);

            _videoSampleGrabber.MethodToCall = 1;

            _videoSampleGrabber.MediaTypeFilled = false;

            // ConnectIn returns 0 on success. Parameters and the media type are applied only after
            // connecting.
            if (_videoSampleGrabber.ConnectIn(filterGraph, _videoFakeSourceFilter, false, null) == 0)
            {
                _videoSampleGrabber.ApplyParameters();
                _videoSampleGrabber.FillMediaType();
            }
            else
            {
                _log?.Error("Unable to connect video sample grabber to fake video source.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies the audio.
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        /// <returns><c>true</c> if success, <c>false</c> otherwise.</returns>
        private bool ApplyAudio(IFilterGraph2 filterGraph)
        {
            switch (AudioCapture)
            {
                // A channel count of 0 means no audio frame arrived before the wait ended. The
                // source then switches to silence at 44100 Hz, 16-bit stereo, so the fake source
                // still gets a valid format.
                case true when _audioFrameFormat.Channels == 0:
                    _inited = true;
                    _audioFrameFormat = new AudioFrameFormat(44100, 16, 2);

                    _log?.Error("Camera do not have audio stream but audio capture enabled. Please disable audio capture.");
                    break;
                case false:
                    // Without audio capture, no audio grabber is created, so GetAudioPin cannot be
                    // used.
                    return true;
            }

            var vfFakeAudioSource = _audioFakeSourceFilter.Filter as IVFFakeAudioSource;
            if (vfFakeAudioSource != null)
            {
                // The fake audio source is always set to 16 bits per sample, whatever the camera
                // delivers, because the samples are converted to shorts.
                vfFakeAudioSource.set_settings(_audioFrameFormat.Channels, _audioFrameFormat.SampleRate, 16);
            }

            // IP camera audio
            _audioSampleGrabber = new DSSampleGrabber(_log) { Name = @"Audio Sample Grabber (RTSP)" };

            if (!_audioSampleGrabber.Init(filterGraph))
            {
                return false;
            }

            _audioSampleGrabber.OnBufferCB += _audioSampleGrabber_OnBufferCB;

            _audioSampleGrabber.GrabberMediaType = VFSampleGrabberMediaType.Audio;
            _audioSampleGrabber.OneShot = false;
            _audioSampleGrabber.BufferSamples = true;

            _audioSampleGrabber.SetMediaType(null);

            _audioSampleGrabber.MethodToCall = 1;

            _audioSampleGrabber.MediaTypeFilled = false;

            if (_audioSampleGrabber.ConnectIn(filterGraph, _audioFakeSourceFilter, false, null) != 0)
            {
                _log?.Error("Unable to connect audio sample grabber to fake audio source.");
                return false;
            }

            _audioSampleGrabber.ApplyParameters();
            _audioSampleGrabber.FillMediaType();

            return true;
        }

        /// <summary>
        /// Gets the video pin.
        /// </summary>
        /// <returns>The video pin.</returns>
        public IPin GetVideoPin()
        {
            // This is valid only after ApplyVideo has succeeded. Before that the grabber is null.
            _videoSampleGrabber.GetOut(out IPin pin);
            return pin;
        }

        /// <summary>
        /// Gets the audio pin.
        /// </summary>
        /// <returns>The audio pin.</returns>
        public IPin GetAudioPin()
        {
            _audioSampleGrabber.GetOut(out IPin pin);
            return pin;
        }
    }
}
