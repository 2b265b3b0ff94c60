/*
 * Publishes video and audio frames as an NDI source. Callers push raw buffers through
 * SendVideoFrame and SendAudioFrame, which convert them into NDI frames and put them on two
 * concurrent queues, and a background send thread drains both queues into the underlying Sender. A
 * second background thread polls the receiver count and sets the shared connected flag, so frames
 * are accepted only while at least one receiver was seen at the last poll. The sendStop flag
 * pauses the producers and the send thread while CleanUp discards queued frames; this happens on a
 * new connection and whenever a queue grows past its limit. Audio is cut into chunks sized to the
 * last video frame duration, so a video frame must be converted before any audio can be sent.
 */
namespace VisioForge.MediaFramework.NDI
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Threading;

    using VisioForge.Shared;
    using VisioForge.Shared.MFP;
    using VisioForge.Shared.MediaFoundation;
    using VisioForge.Shared.NDI;
    using Serilog;
    using VisioForge.Types;

    using AudioFrame = VisioForge.Shared.NDI.AudioFrame;
    using VideoFrame = VisioForge.Shared.NDI.VideoFrame;

    /// <summary>
    /// The ndi sender.
    /// </summary>
    public class NDISender : IDisposable
    {
        /// <summary>
        /// Underlying NDI sender; it stays null if its creation fails in the constructor, and it is
        /// set to null on dispose.
        /// </summary>
        private Sender ndiSender;

        /// <summary>
        /// Queued frames belong to the queue until the send thread or CleanUp dequeues and disposes
        /// them.
        /// </summary>
        private readonly ConcurrentQueue<VideoFrame> videoFramesQueue;

        private readonly ConcurrentQueue<AudioFrame> audioFramesQueue;

        private readonly ILogger logger;

        private bool isDisposed;

        private readonly Thread sendThread;

        private readonly Thread connectionCheckThread;

        /// <summary>
        /// Written only by the connection-check thread and read by the producers and the send
        /// thread, hence volatile.
        /// </summary>
        private volatile bool connected;

        /// <summary>
        /// Raised by CleanUp while it drains the queues; while it is set, both Send methods return
        /// early and the send thread spins.
        /// </summary>
        private volatile bool sendStop;

        /// <summary>
        /// Duration of one video frame in 100-nanosecond units, e.g. 400000 at 25 fps; it is zero
        /// until the first video frame is converted, and CreateAudioFrames depends on it.
        /// </summary>
        private long _currentDuration;

        /// <summary>
        /// Timestamp of the first accepted video frame, subtracted from later timestamps so the
        /// stream starts near zero.
        /// </summary>
        private TimeSpan? _playerStartPosition;

        /// <summary>
        /// Initializes a new instance of the <see cref="NDISender"/> class.
        /// </summary>
        /// <param name="logger">
        /// The logger.
        /// </param>
        /// <param name="name">
        /// The name.
        /// </param>
        public NDISender(ILogger logger, string name)
        {
            CustomRedist.ConfigureNDIRedist();

            this.videoFramesQueue = new ConcurrentQueue<VideoFrame>();
            this.audioFramesQueue = new ConcurrentQueue<AudioFrame>();

            this.logger = logger;

            try
            {
                this.ndiSender = new Sender(name, true, false, null, $"{Dns.GetHostName()} (VisioForge NDI sender)");
            }
            catch (Exception ex)
            {
                // When the Sender cannot be created, the constructor returns here with both
                // threads null, so connected stays false and every Send call returns without work.
                this.logger?.Error(ex.Message);
                return;
            }

            this.connected = false;
            this.sendStop = false;

            this.sendThread = new Thread(this.SendThreadProc)
            {
                IsBackground = true,
                Name = "VisioForgeNDISender"
            };
            this.sendThread.Start();

            this.connectionCheckThread = new Thread(this.ConnectionCheckThreadProc)
            {
                IsBackground = true,
                Name = "VisioForgeNDIConnectionCheck"
            };
            this.connectionCheckThread.Start();
        }

        /// <summary>
        /// Pauses intake and sending through sendStop, disposes every queued frame, then holds the
        /// pause 100 ms longer before clearing it.
        /// </summary>
        private void CleanUp()
        {
            this.sendStop = true;

            // Discard pending frames
            while (this.videoFramesQueue.Count > 0)
            {
                if (this.videoFramesQueue.TryDequeue(out VideoFrame frame))
                {
                    frame?.Dispose();
                }
            }

            while (this.audioFramesQueue.Count > 0)
            {
                if (this.audioFramesQueue.TryDequeue(out AudioFrame frame))
                {
                    frame?.Dispose();
                }
            }

            Thread.Sleep(100);

            this.sendStop = false;
        }

        /// <summary>
        /// Returns true when GetConnections reports at least one receiver. When going from no
        /// receiver to a receiver, it first discards stale frames and waits another second;
        /// connected is still false during that time because the caller assigns it after the
        /// return, so no new frames are queued meanwhile.
        /// </summary>
        private bool CheckConnected(int waitTime)
        {
            // Check connected
            if (this.ndiSender.GetConnections(waitTime) >= 1)
            {
                if (!this.connected)
                {
                    this.CleanUp();
                    Thread.Sleep(1000);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns null for a zero frame rate or an empty frame size, otherwise a progressive BGRX
        /// NDI frame filled from the source buffer.
        /// </summary>
        private VideoFrame CreateVideoFrame(VideoFrameBufferEventArgs frame)
        {
            if (frame.FrameRate == 0)
            {
                return null;
            }

            if (frame.Frame.Width == 0 || frame.Frame.Height == 0)
            {
                return null;
            }

            // frame rate
            this._currentDuration = (long)(1e7 / frame.FrameRate);
            MFExtern.MFAverageTimePerFrameToFrameRate(this._currentDuration, out int rateNum, out int rateDenom);

            // calculate aspect ratio
            float Aspect = (float)frame.Frame.Width / frame.Frame.Height;

            // calculate FourCC
            VisioForge.Shared.NDI.Pinvoke.NDIlib.FourCC_type_e fourCC = VisioForge.Shared.NDI.Pinvoke.NDIlib.FourCC_type_e.FourCC_type_BGRX;

            VideoFrame videoFrame = new VideoFrame(frame.Frame.Width, frame.Frame.Height, Aspect, rateNum, rateDenom, fourCC, VisioForge.Shared.NDI.Pinvoke.NDIlib.frame_format_type_e.frame_format_type_progressive);

            // Fallback for when SendVideoFrame has not set a start position; it treats source
            // timestamps as already relative.
            if (!this._playerStartPosition.HasValue)
            {
                this._playerStartPosition = TimeSpan.Zero;
            }

            // Relative time in 100-nanosecond units: a frame 2 s after the first gives 2000 ms *
            // 10000 = 20000000.
            videoFrame.TimeStamp = (long)((frame.Timestamp - this._playerStartPosition.Value).TotalMilliseconds * 10000);
            // The conversion writes into the new frame's buffer, and the flip then works on that
            // buffer in place.
            MFP.RGB24ToRGB32(frame.Frame.Data, videoFrame.BufferPtr, frame.Frame.Width, frame.Frame.Height);
            MFP.FlipHorizontalRGB32(videoFrame.BufferPtr, frame.Frame.Width, frame.Frame.Height);
            return videoFrame;
        }

        /// <summary>
        /// Converts one audio buffer of a supported sample format to interleaved floats and splits
        /// it into NDI audio frames, each spanning about one video frame duration.
        /// </summary>
        private unsafe AudioFrame[] CreateAudioFrames(AudioFrameBufferEventArgs frame)
        {
            if (frame.DataSize == 0 || frame.SampleRate == 0)
            {
                return null;
            }

            if (frame.Channels == 0)
            {
                return null;
            }

            int size;

            float[] buffer = null;

            // size is samples per channel, and buffer holds every interleaved sample as a float;
            // e.g. 7680 bytes of stereo Float gives size 1920 and a 3840-element buffer.
            switch (frame.AudioFormat)
            {
                case AudioFormat.Float:
                    size = frame.DataSize / (4 * frame.Channels);
                    buffer = new float[frame.DataSize / 4];
                    Marshal.Copy(frame.Data, buffer, 0, buffer.Length);
                    break;
                case AudioFormat.Byte:
                    size = frame.DataSize / frame.Channels;
                    buffer = new float[frame.DataSize];
                    DSP.DSPConverter.Convert((byte*)frame.Data.ToPointer(), buffer, frame.DataSize);
                    break;
                case AudioFormat.Short:
                    size = frame.DataSize / (2 * frame.Channels);
                    buffer = new float[frame.DataSize / 2];
                    DSP.DSPConverter.Convert((short*)frame.Data.ToPointer(), buffer, frame.DataSize / 2);
                    break;
                case AudioFormat.Int:
                    size = frame.DataSize / (4 * frame.Channels);
                    buffer = new float[frame.DataSize / 4];
                    DSP.DSPConverter.Convert((int*)frame.Data.ToPointer(), buffer, frame.DataSize / 4);
                    break;
                default:
                    // Any other format value throws.
                    throw new ArgumentOutOfRangeException();
            }

            var result = new List<AudioFrame>();

            // bpm is how many video-frame periods the chunk spans: milliseconds of audio divided
            // by milliseconds per video frame. 1920 samples at 48000 Hz last 40 ms, and at 25 fps
            // a frame lasts 40 ms, so bpm is 1.
            double bpm = size * 1000.0 / frame.SampleRate / (this._currentDuration / 10000.0);
            // Interleaved samples per video period, rounded down to a whole number of channels:
            // 3840 / 1 = 3840 in the example above. A 10 ms chunk gives bpm 0.25 and a frameSize
            // larger than the buffer, so only the remainder frame below is produced.
            int frameSize = (int)(buffer.Length / bpm) / frame.Channels * frame.Channels;

            // While _currentDuration is still zero and the chunk holds samples, bpm is infinite
            // and frameSize becomes 0, so audio is dropped until a video frame has been converted.
            if (frameSize <= 0)
            {
                return null;
            }

            AudioFrame audioFrame;

            int offset = 0;

            // The strict comparison leaves the last piece, even a full one, to the code below, so
            // the final frame always has at least one sample; with 3840 floats the loop does not
            // run and one 1920-sample frame results.
            while (offset + frameSize < buffer.Length)
            {
                // The constructor takes samples per channel, while Marshal.Copy counts floats, not
                // bytes.
                audioFrame = new AudioFrame(frameSize / frame.Channels, frame.SampleRate, frame.Channels);
                Marshal.Copy(buffer, offset, audioFrame.AudioBuffer, frameSize);
                result.Add(audioFrame);
                offset += frameSize;
            }

            frameSize = buffer.Length - offset;
            audioFrame = new AudioFrame(frameSize / frame.Channels, frame.SampleRate, frame.Channels);
            Marshal.Copy(buffer, offset, audioFrame.AudioBuffer, frameSize);
            result.Add(audioFrame);

            return result.ToArray();
        }

        /// <summary>
        /// Send video frame
        /// </summary>
        /// <param name="frame">Frame</param>
        public void SendVideoFrame(VideoFrameBufferEventArgs frame)
        {
            // Frames are dropped silently while disposed, while CleanUp runs, or while no receiver
            // is connected.
            if (this.isDisposed)
            {
                return;
            }

            if (this.sendStop)
            {
                return;
            }

            if (!this.connected)
            {
                return;
            }

            // The first accepted frame fixes the time origin for all later video timestamps.
            if (!this._playerStartPosition.HasValue)
            {
                this._playerStartPosition = frame.Timestamp;
            }

            // Create video frame
            VideoFrame videoFrame = this.CreateVideoFrame(frame);

            // Enqueue to send frame

            if (videoFrame != null)
            {
                // The limit is the frame rate, with a floor of 10. At 30 fps up to 31 frames can
                // wait; the next frame finds 31 queued and triggers CleanUp, which empties both
                // queues and does not queue this frame.
                if (this.videoFramesQueue.Count <= Math.Max(frame.FrameRate, 10))
                {
                    this.videoFramesQueue.Enqueue(videoFrame);
                }
                else
                {
                    this.CleanUp();
                }
            }
            else
            {
                var log = this.logger;
                log?.Error("NDI streamer: Unable to send video frame because it's null.");
            }
        }

        /// <summary>
        /// Send audio frame.
        /// </summary>
        /// <param name="frame">Frame.</param>
        public void SendAudioFrame(AudioFrameBufferEventArgs frame)
        {
            // The same rejection rules apply as in SendVideoFrame.
            if (this.isDisposed)
            {
                return;
            }

            if (this.sendStop)
            {
                return;
            }

            if (!this.connected)
            {
                return;
            }

            AudioFrame[] audioFrames = this.CreateAudioFrames(frame);

            // Also reached while no video frame has yet set the frame duration.
            if (audioFrames == null || audioFrames.Length == 0)
            {
                this.logger?.Error("NDI streamer: Unable to send audio frame because it's null.");
                return;
            }

            // The limit is checked before the whole batch is added, so the queue can exceed 20 by
            // one batch; past that, CleanUp empties both queues and this batch is not queued.
            if (this.audioFramesQueue.Count <= 20)
            {
                foreach (AudioFrame audioFrame in audioFrames)
                {
                    // Enqueue to send queue
                    this.audioFramesQueue.Enqueue(audioFrame);
                }
            }
            else
            {
                this.CleanUp();
            }
        }

        /// <summary>
        /// Polls about every 600 ms (a wait of 100 passed to CheckConnected plus a 500 ms sleep)
        /// until disposal; it is the only writer of connected.
        /// </summary>
        private void ConnectionCheckThreadProc()
        {
            while (true)
            {
                if (this.isDisposed)
                {
                    break;
                }

                this.connected = this.CheckConnected(100);

                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Loops until disposal, taking at most one video and one audio frame per pass so the two
        /// streams interleave; each dequeued frame is disposed whether or not it was sent, so
        /// frames left from before a disconnect are dropped.
        /// </summary>
        private void SendThreadProc()
        {
            while (!this.isDisposed)
            {
                // Holds here while CleanUp drains the queues.
                while (this.sendStop)
                {
                    Thread.Sleep(1);
                }

                if (this.videoFramesQueue.TryDequeue(out VideoFrame videoFrame))
                {
                    if (this.connected)
                    {
                        this.ndiSender.Send(videoFrame);
                    }

                    // Discard received frame
                    videoFrame.Dispose();
                }

                // Send audio frame
                if (this.audioFramesQueue.TryDequeue(out AudioFrame audioFrame))
                {
                    if (this.connected)
                    {
                        this.ndiSender.SendAudioInterleaved(audioFrame);
                    }

                    audioFrame.Dispose();
                }
            }
        }

        private void ReleaseUnmanagedResources()
        {
        }

        /// <summary>
        /// Both threads must leave their loops before the Sender is disposed, because they call
        /// into it. The send thread stops at its next loop check, and the connection thread after
        /// its current poll and sleep. CleanUp then disposes frames still queued; if the
        /// constructor failed, both thread fields are null and the waits are skipped.
        /// </summary>
        private void Dispose(bool disposing)
        {
            this.isDisposed = true;

            while (this.sendThread != null && this.sendThread.IsAlive)
            {
                Thread.Sleep(5);
            }

            if (this.connectionCheckThread != null && this.connectionCheckThread.IsAlive)
            {
                while (this.connectionCheckThread.IsAlive)
                {
                    Thread.Sleep(5);
                }
            }

            this.CleanUp();

            this.ReleaseUnmanagedResources();

            if (disposing)
            {
                this.ndiSender?.Dispose();
                this.ndiSender = null;
            }
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
