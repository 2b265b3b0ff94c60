/*
 * Feeds an NDI stream into a DirectShow filter graph. NDI receiver callbacks convert each video
 * frame from RGB32 to flipped RGB24 and each audio frame from float to 16-bit samples, then push
 * them into small bounded queues. Sample grabber callbacks on two placeholder source filters pull
 * from those queues to fill graph buffers. Init needs URL set: it connects, waits for the first
 * video frame to fix size and frame rate (and for the audio format when AudioCapture), then builds
 * and connects the grabbers, whose output pins GetVideoPin and GetAudioPin return. Stop, Clear and
 * Dispose halt callbacks through _stop before unmanaged buffers are freed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.NDI;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Shared.MFP;
using VisioForge.Shared.MFT;
using Serilog;
using VisioForge.Shared.WIN32;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    public partial class DSNDISource : IDisposable
    {
        private readonly ILogger _logger;

        private DSBaseFilter _fakeVideoSource;
        private DSBaseFilter _fakeAudioSource;

        private DSSampleGrabber _videoSampleGrabber;
        private DSSampleGrabber _audioSampleGrabber;

        /// <summary>
        /// Set true only by ApplyAudio when no NDI audio format is known; the audio grabber
        /// callback then writes silence instead of queued samples.
        /// </summary>
        private bool _audioSampleGrabberConfigured;

        /// <summary>
        /// Set to local time on every NDI frame arrival, even while stopped; Init resets both to
        /// null.
        /// </summary>
        private DateTime? _videoSampleGrabberLastFrame;
        private DateTime? _audioSampleGrabberLastFrame;

        public string URL { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public bool AudioCapture { get; set; }

        /// <summary>
        /// Last delivered RGB24 frame (_bufferCapacity bytes, CoTaskMem). It is repeated whenever
        /// no new frame is queued, and it is guarded by _lock.
        /// </summary>
        private IntPtr _backBuffer;
        private int _bufferCapacity;

        /// <summary>
        /// Row length in bytes of an RGB24 frame at _width, from ImageHelper.GetStrideRGB24.
        /// </summary>
        private int _stride;

        private readonly object _lock;

        private int _width;
        private int _height;

        /// <summary>
        /// Converted RGB24 frames, each _bufferCapacity bytes from AllocCoTaskMem; whoever dequeues
        /// a pointer must free it.
        /// </summary>
        private readonly ConcurrentQueue<IntPtr> _srcBuffers;
        /// <summary>
        /// Converted 16-bit audio chunks, capped like the video queue by dropping the oldest one.
        /// </summary>
        private readonly ConcurrentQueue<short[]> _captureAudioBuffers;

        VFMFBaseAudioInfo _audioInfo;

        /// <summary>
        /// Samples left over from the previous audio grabber callback, consumed before new chunks.
        /// </summary>
        private short[] _audioBuffer;

        /// <summary>
        /// Set by the first usable video frame and again at the end of Init; audio frames are not
        /// queued until it is true.
        /// </summary>
        private bool _started;

        private bool _stop;

        private NDIReceiver _ndi;

        /// <summary>
        /// Init keeps waiting until this reaches at least 0.1.
        /// </summary>
        private double _ndi_frameRate = 0;

        private bool _disposed;

        public DSNDISource(ILogger logger)
        {
            _logger = logger;
            _lock = new object();

            _srcBuffers = new ConcurrentQueue<IntPtr>();
            _captureAudioBuffers = new ConcurrentQueue<short[]>();

            _ndi = new NDIReceiver(_logger);

            _ndi.OnVideoFrame += _ndi_OnVideoFrame;
            _ndi.OnAudioFrame += _ndi_OnAudioFrame;
        }

        /// <summary>
        /// The guard makes Clear run once however many times Dispose is called; disposing is not
        /// consulted.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                Clear(null);

                _disposed = true;
            }
        }

        public void Dispose()
        {
            // Не изменяйте этот код. Разместите код очистки в методе "Dispose(bool disposing)".
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stop runs first so the NDI and grabber callbacks return early before their buffers are
        /// freed. dllCache goes to each grabber's Clear. _ndi is set to null here and Init calls it
        /// unchecked, so a cleared instance needs replacing rather than a second Init.
        /// </summary>
        public void Clear(List<IntPtr> dllCache)
        {
            Stop();

            if (_fakeVideoSource != null)
            {
                _fakeVideoSource.Dispose();
                _fakeVideoSource = null;
            }

            if (_fakeAudioSource != null)
            {
                _fakeAudioSource.Dispose();
                _fakeAudioSource = null;
            }

            lock (_lock)
            {
                if (_backBuffer != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(_backBuffer);
                    _backBuffer = IntPtr.Zero;
                }
            }

            // Queued frames were allocated with AllocCoTaskMem, so they are released the same way.
            while (_srcBuffers.TryDequeue(out IntPtr buffer))
            {
                Marshal.FreeCoTaskMem(buffer);
            }

            // Audio chunks are managed arrays and only need dropping from the queue.
            while (_captureAudioBuffers.TryDequeue(out short[] buffer))
            {
                buffer = null;
            }

            if (_videoSampleGrabber != null)
            {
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

            if (_ndi != null)
            {
                _ndi.OnVideoFrame -= _ndi_OnVideoFrame;
                _ndi.OnAudioFrame -= _ndi_OnAudioFrame;
                _ndi.Disconnect();
                _ndi = null;
            }
        }

        /// <summary>
        /// The first frame with a valid rate fixes width, height and frame rate, and becomes the
        /// back buffer without being queued. Later frames are converted into new buffers and
        /// queued.
        /// </summary>
        private void _ndi_OnVideoFrame(object sender, RAWVideoFrameEventArgs args)
        {
            var frame = args.Frame;

            _videoSampleGrabberLastFrame = DateTime.Now;

            if (_stop)
            {
                return;
            }

            if (!_started)
            {
                _width = frame.Info.Width;
                _height = frame.Info.Height;

                // A frame without a frame rate leaves _started false, so the next frame tries
                // again; Init times out if none ever provides one.
                if (frame.Info.FrameRateNum <= 0 || frame.Info.FrameRateDen <= 0)
                {
                    _logger?.Error("IP camera do not provide frame rate.");
                    return;
                }

                // For example, 30000/1001 gives about 29.97 fps, which ApplyVideo passes to the
                // placeholder source.
                _ndi_frameRate = (double)frame.Info.FrameRateNum / frame.Info.FrameRateDen;
                _started = true;

                lock (_lock)
                {
                    if (_backBuffer != IntPtr.Zero)
                    {
                        Marshal.FreeCoTaskMem(_backBuffer);
                    }

                    _stride = ImageHelper.GetStrideRGB24(frame.Info.Width);

                    _bufferCapacity = _stride * frame.Info.Height;
                    _backBuffer = Marshal.AllocCoTaskMem(_bufferCapacity);

                    // Conversion writes _width × _height RGB24 pixels into a buffer sized from the
                    // RGB24 stride. The flip is done in place afterwards, the same as for queued
                    // frames.
                    MFP.RGB32ToRGB24(frame.Data, _backBuffer, _width, _height);

                    MFP.FlipHorizontalRGB24(_backBuffer, _width, _height);
                }

                return;
            }

            // The graph media type is fixed to the first frame's size, so frames of another size
            // are dropped rather than copied into wrong-sized buffers.
            if (frame.Info.Width != _width || frame.Info.Height != _height)
            {
                return;
            }

            // Once more than three frames wait, the oldest is dropped and freed, so the queue
            // holds about four frames. This bounds memory and latency when the graph reads slower
            // than NDI delivers.
            if (_srcBuffers.Count > 3)
            {
                IntPtr oldBuffer;
                if (_srcBuffers.TryDequeue(out oldBuffer))
                {
                    Marshal.FreeCoTaskMem(oldBuffer);
                }
            }

            IntPtr dstBuffer = Marshal.AllocCoTaskMem(_bufferCapacity);
            MFP.RGB32ToRGB24(frame.Data, dstBuffer, _width, _height);
            MFP.FlipHorizontalRGB24(dstBuffer, _width, _height);
            _srcBuffers.Enqueue(dstBuffer);
        }

        /// <summary>
        /// _audioInfo is refreshed on every frame, even before _started, so Init can poll it for
        /// the stream format.
        /// </summary>
        private void _ndi_OnAudioFrame(object sender, RAWAudioFrameEventArgs args)
        {
            RAWAudioFrame frame;
            frame = args.Frame;

            _audioSampleGrabberLastFrame = DateTime.Now;

            if (_stop)
            {
                return;
            }

            if (!AudioCapture)
            {
                return;
            }

            _audioInfo = frame.Info;

            if (!_started)
            {
                return;
            }

            if (frame.Buffer == IntPtr.Zero)
            {
                return;
            }

            if (_captureAudioBuffers.Count > 3)
            {
                _captureAudioBuffers.TryDequeue(out _);
            }

            // A non-float format is only logged; the data is still read as 32-bit floats.
            if (args.Frame.Info.Format != VFMFAudioFormat.Float)
            {
                _logger?.Error("NDI source audio have wrong format.");
            }

            // BufferSize is in bytes, so for example 4096 bytes gives 1024 floats, then 1024
            // shorts after DSPConverter.Convert.
            float[] in_data = new float[frame.BufferSize / 4];
            Marshal.Copy(frame.Buffer, in_data, 0, frame.BufferSize / 4);

            short[] out_data = new short[in_data.Length];
            DSPConverter.Convert(in_data, out_data);
            _captureAudioBuffers.Enqueue(out_data);
        }

        /// <summary>
        /// Callbacks check _stop, so frames arriving during or after disconnect are ignored.
        /// </summary>
        public void Stop()
        {
            _stop = true;
            _ndi?.Disconnect();
        }

        #region InitStart

        /// <summary>
        /// Returns false for an empty URL, a failed placeholder filter, a failed connect, no video
        /// within about 10 s, or no audio format within about 5 s when AudioCapture is set. A URL
        /// that is not an absolute URI makes the Uri constructor throw.
        /// </summary>
        public bool Init(IFilterGraph2 filterGraph)
        {
            int count;
            bool result;

            if (string.IsNullOrEmpty(URL))
            {
                _logger?.Error("URL is empty.");
                return false;
            }

            _backBuffer = IntPtr.Zero;
            _audioSampleGrabberConfigured = false;

            _videoSampleGrabberLastFrame = null;
            _audioSampleGrabberLastFrame = null;

            _stop = false;

            _fakeVideoSource = new DSBaseFilter(_logger);
            // The placeholder sources only drive the graph; every buffer they produce is
            // overwritten in the grabber callbacks.
            result = _fakeVideoSource.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFScreenCapture);
            if (!result)
            {
                return false;
            }

            _fakeAudioSource = new DSBaseFilter(_logger);
            result = _fakeAudioSource.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFFakeAudioSource);
            if (!result)
            {
                return false;
            }

            var connected = _ndi.Connect(new Uri(URL), null);
            if (!connected)
            {
                _started = false;
                _logger?.Error($"Unable to connect to {URL}.");
                Stop();
                return false;
            }

            // wait for source to enumerate frame size and frame rate

            count = 0;
            // Polls up to 1000 times at 10 ms, about 10 s, for the video callback to set size and
            // rate.
            while (_width == 0 || _height == 0 || _ndi_frameRate < 0.1)
            {
                if (count++ >= 1000)
                {
                    break;
                }

                Thread.Sleep(10);
            }

            // Only width is checked; a timeout leaves it 0 because no valid frame arrived.
            if (_width == 0)
            {
                _logger?.Error("Unable to receive video data from NDI source.");
                return false;
            }

            if (AudioCapture)
            {
                count = 0;
                // Up to 500 polls at 10 ms, about 5 s, for the audio callback to set a complete
                // format.
                while (_audioInfo.Channels == 0 || _audioInfo.BPS == 0 || _audioInfo.SampleRate == 0)
                {
                    if (count++ >= 500)
                    {
                        break;
                    }

                    Thread.Sleep(10);
                }

                if (_audioInfo.Channels == 0)
                {
                    _logger?.Error("Unable to receive audio data from NDI source. If your NDI source do not have audio stream please disable audio capture.");
                    return false;
                }
            }

            // Audio is configured only if video succeeded. _started is set either way, and result
            // carries the failure.
            result = ApplyVideo(filterGraph);
            if (result)
            {
                result = ApplyAudio(filterGraph);
            }

            _started = true;
            Thread.Sleep(50);

            return result;
        }

        /// <summary>
        /// Sets the placeholder to a full-frame rectangle at the NDI rate and the grabber to 24bpp
        /// RGB of the same size. Graph buffers then match the converted frames copied in the
        /// callback.
        /// </summary>
        private bool ApplyVideo(IFilterGraph2 filterGraph)
        {
            _videoSampleGrabber = new DSSampleGrabber(_logger) { Name = "Video Sample Grabber (NDI)" };
            if (!_videoSampleGrabber.Init(filterGraph))
            {
                return false;
            }

            _videoSampleGrabber.OnBufferCB += _videoSampleGrabber_OnBufferCB;

            IVFScreenCapture3 capture;

            capture = _fakeVideoSource.Filter as IVFScreenCapture3;
            if (capture == null)
            {
                return false;
            }

            VFRect fullRect = default(VFRect);

            fullRect.Left = 0;
            fullRect.Top = 0;
            fullRect.Right = _width;
            fullRect.Bottom = _height;

            capture.set_rect(fullRect);

            capture.set_fps(_ndi_frameRate);

            capture.set_mode(VFScreenCaptureMode.Video);

            _videoSampleGrabber.GrabberMediaType = VFSampleGrabberMediaType.Video;
            _videoSampleGrabber.Width = _width;
            _videoSampleGrabber.Height = _height;
            _videoSampleGrabber.PixelFormat = System.Drawing.Imaging.PixelFormat.Format24bppRgb;
            _videoSampleGrabber.OneShot = false;
            _videoSampleGrabber.BufferSamples = true;
            _videoSampleGrabber.SetMediaType(null);
            _videoSampleGrabber.MethodToCall = 1;
            _videoSampleGrabber.MediaTypeFilled = false;

            // ConnectIn signals success with 0; any other value aborts the video setup.
            var result = _videoSampleGrabber.ConnectIn(filterGraph, _fakeVideoSource, false, null);
            if (result != 0)
            {
                _logger?.Error("Unable to connect video sample grabber to fake video source.");
                return false;
            }

            _videoSampleGrabber.ApplyParameters();
            _videoSampleGrabber.FillMediaType();

            return true;
        }

        /// <summary>
        /// With no known channel count, falls back to 16-bit stereo at 48 kHz and sets
        /// _audioSampleGrabberConfigured, so the callback outputs silence in that format.
        /// </summary>
        private bool ApplyAudio(IFilterGraph2 filterGraph)
        {
            if (!AudioCapture)
            {
                return true;
            }

            if (_audioInfo.Channels == 0)
            {
                _audioSampleGrabberConfigured = true;

                _audioInfo = new VFMFBaseAudioInfo
                {
                    BPS = 16,
                    Channels = 2,
                    SampleRate = 48000,
                    Format = VFMFAudioFormat.Int16
                };

                _logger?.Error($"Camera do not have audio stream but audio capture enabled. Please disable audio capture.");
            }

            var fakeSource = _fakeAudioSource.Filter as IVFFakeAudioSource;
            if (fakeSource != null)
            {
                // Bits are fixed at 16 to match the shorts produced by DSPConverter.Convert,
                // whatever the NDI sample format.
                fakeSource.set_settings(_audioInfo.Channels, _audioInfo.SampleRate, 16);
            }

            _audioSampleGrabber = new DSSampleGrabber(_logger) { Name = "Audio Sample Grabber (NDI)" };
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

            var result = _audioSampleGrabber.ConnectIn(filterGraph, _fakeAudioSource, false, null);

            if (result != 0)
            {
                _logger?.Error("Unable to connect audio sample grabber to fake audio source.");
                return false;
            }

            _audioSampleGrabber.ApplyParameters();

            _audioSampleGrabber.FillMediaType();

            return true;
        }

        #endregion

        #region For Capture

        /// <summary>
        /// Valid only after a successful Init; before that the grabber is null.
        /// </summary>
        public IPin GetVideoPin()
        {
            _videoSampleGrabber.GetOut(out IPin pin);
            return pin;
        }

        /// <summary>
        /// Also requires AudioCapture, since ApplyAudio creates no grabber otherwise.
        /// </summary>
        public IPin GetAudioPin()
        {
            _audioSampleGrabber.GetOut(out IPin pin);
            return pin;
        }

        #endregion

        #region DS Events

        /// <summary>
        /// Rate or channel mismatches are only logged. The buffer is filled as 16-bit samples
        /// regardless.
        /// </summary>
        private void _audioSampleGrabber_OnBufferCB(object sender, SampleGrabberBufferCBEventArgs e)
        {
            if (!AudioCapture)
            {
                return;
            }

            if (_stop)
            {
                return;
            }

            if (e.SampleRate != _audioInfo.SampleRate)
            {
                _logger?.Error("NDI Source - Wrong sample rate.");
            }

            if (e.Channels != _audioInfo.Channels)
            {
                _logger?.Error("NDI Source - Wrong channels.");
            }

            if (_audioSampleGrabberConfigured)
            {
                Win32API.MemSet(e.Buffer, 0, e.BufferLen);
                return;
            }

            // With nothing queued and no carry-over, silence keeps the graph's audio running.
            if (_captureAudioBuffers.Count == 0 && _audioBuffer == null)
            {
                Win32API.MemSet(e.Buffer, 0, e.BufferLen);
                return;
            }

            // Count of 16-bit samples. For example, a 3840-byte buffer needs 1920 samples. With
            // 1024-sample chunks and no carry-over, two chunks are appended (2048); 1920 are
            // copied and 128 are kept for the next call.
            var srcLen = e.BufferLen / 2;
            if (_audioBuffer == null)
            {
                _audioBuffer = new short[0];
            }

            // If the queue empties partway, chunks already appended stay in _audioBuffer and count
            // toward the next call.
            while (_audioBuffer.Length < srcLen)
            {
                if (_captureAudioBuffers.TryDequeue(out var buffer))
                {
                    _audioBuffer = ArrayHelper.ConcatArrays(_audioBuffer, buffer);
                }
                else
                {
                    // not enough queued audio: output silence, the queued audio waits for the next buffer
                    Win32API.MemSet(e.Buffer, 0, e.BufferLen);
                    return;
                }
            }

            Marshal.Copy(_audioBuffer, 0, e.Buffer, srcLen);
            var rest = new short[_audioBuffer.Length - srcLen];
            Array.Copy(_audioBuffer, srcLen, rest, 0, rest.Length);
            _audioBuffer = rest;
        }

        /// <summary>
        /// Takes the oldest queued frame, copies it to the graph buffer and the back buffer, then
        /// frees it. With an empty queue, the back buffer is repeated so the graph keeps its own
        /// frame rate. The lock keeps Clear from freeing the back buffer during a copy.
        /// </summary>
        private void _videoSampleGrabber_OnBufferCB(object sender, SampleGrabberBufferCBEventArgs e)
        {
            if (_stop)
            {
                return;
            }

            lock (_lock)
            {
                if (_srcBuffers.TryDequeue(out IntPtr buffer))
                {
                    ImageHelper.CopyMemory(e.Buffer, buffer, e.BufferLen);
                    ImageHelper.CopyMemory(_backBuffer, buffer, e.BufferLen);

                    Marshal.FreeCoTaskMem(buffer);
                }
                else if (_backBuffer != IntPtr.Zero)
                {
                    ImageHelper.CopyMemory(e.Buffer, _backBuffer, e.BufferLen);
                }
            }
        }
        #endregion
    }
}
