namespace VisioForge.MediaFramework.FFMPEGEXEPipes
{
    using System;
    using System.Collections.Concurrent;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.IO.Pipes;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// FFmpeg-based encoder.
    /// </summary>
    public class FFMPEGEXEPipesEncoder
    {
        private Process _process;
        private Stream _audioPipe;
        private NamedPipeServerStream _videoPipe;

        private ConcurrentQueue<FFMPEGEXEPipesEncoderFrame> _queueVideo;
        private ConcurrentQueue<FFMPEGEXEPipesEncoderFrame> _queueVideoUnmanaged;
        private ConcurrentQueue<FFMPEGEXEPipesEncoderFrame> _queueAudioUnmanaged;

        /// <summary>
        /// Indicates that stop of streaming was requested.
        /// </summary>
        private volatile bool _requestStop;

        /// <summary>
        /// Indicates that first frame of video was written.
        /// </summary>
        private bool _firstFrame;

        private int _frameWidth;
        private int _frameHeight;
        private double _frameRate;

        private int _sampleRate;
        private int _sampleChannels;
        private int _sampleBPS;

        private bool _isVideoInitiated;
        private bool _isAudioInitiated;

        private bool _isRunned;
        private bool _isStarted;

        private object _lockObj;

        /// <summary>
        /// Initializes a new instance of the <see cref="FFMPEGEXEPipesEncoder"/> class.
        /// </summary>
        public FFMPEGEXEPipesEncoder()
        {
            this._queueVideo = new ConcurrentQueue<FFMPEGEXEPipesEncoderFrame>();
            this._queueAudioUnmanaged = new ConcurrentQueue<FFMPEGEXEPipesEncoderFrame>();
            this._queueVideoUnmanaged = new ConcurrentQueue<FFMPEGEXEPipesEncoderFrame>();
            this._lockObj = new object();
        }

        /// <summary>
        /// Gets a value indicating whether is video source initiated.
        /// </summary>
        public bool IsVideoInitiated
        {
            get => this._isVideoInitiated;

            private set => this._isVideoInitiated = value;
        }

        /// <summary>
        /// Gets a value indicating whether is audio source initiated.
        /// </summary>
        public bool IsAudioInitiated
        {
            get => this._isAudioInitiated;

            private set => this._isAudioInitiated = value;
        }

        /// <summary>
        /// Gets a value indicating whether is encoder process started.
        /// </summary>
        public bool IsRunned
        {
            get => this._isRunned;

            private set => this._isRunned = value;
        }

        /// <summary>
        /// Gets a value indicating whether is input stream started.
        /// </summary>
        public bool IsStarted
        {
            get => this._isStarted;

            private set => this._isStarted = value;
        }

        /// <summary>
        /// Init video input.
        /// </summary>
        /// <param name="width">Width. Must be divided by 2!</param>
        /// <param name="height">Height. Must be divided by 2!</param>
        /// <param name="frameRate">Frame rate (fps).</param>
        public void InitVideo(int width, int height, double frameRate)
        {
            this._frameWidth = width;
            this._frameHeight = height;
            this._frameRate = frameRate;

            this.IsVideoInitiated = true;
        }

        /// <summary>
        /// Init audio input.
        /// </summary>
        /// <param name="sampleRate">Sample rate.</param>
        /// <param name="channels">Channels count</param>
        /// <param name="bps">Bits per sample.</param>
        public void InitAudio(int sampleRate, int channels, int bps)
        {
            this._sampleRate = sampleRate;
            this._sampleChannels = channels;
            this._sampleBPS = bps;

            this.IsAudioInitiated = true;
        }

        /// <summary>
        /// Start streaming.
        /// </summary>
        /// <returns>True if success, otherwise false.</returns>
        public bool Start()
        {
            lock (this._lockObj)
            {
                if (this.IsStarted)
                {
                    return true;
                }

                if (!this.IsVideoInitiated)
                {
                    throw new Exception("Video source not initiated!");
                }

                if (!this.IsAudioInitiated)
                {
                    throw new Exception("Audio source not initiated!");
                }

                this._requestStop = false;
                this._firstFrame = false;

                // The output path is fixed and relative to the working directory. -y also lets
                // FFmpeg overwrite it.
                if (File.Exists("out.mp4"))
                {
                    File.Delete("out.mp4");
                }

                // Invariant culture with three decimals, so 29.97 becomes "29.970" on every locale
                // and never "29,970".
                var frameRate = this._frameRate.ToString("F3", CultureInfo.InvariantCulture);

                // Raw bgr24 is 3 bytes per pixel with no header. A 640x480 frame is 640*480*3 =
                // 921600 bytes, and FFmpeg splits the byte stream at that size.
                string inputArgs = string.Format(@"-thread_queue_size 512 -framerate {0} -f rawvideo -pix_fmt bgr24 -video_size {1}x{2} -i \\.\pipe\ffpipe_v", frameRate, this._frameWidth, this._frameHeight);

                string audioCodec = string.Empty;

                // Only 16 bits per sample is accepted. Any other InitAudio value throws here.
                switch (this._sampleBPS)
                {
                    case 16:
                        // Interleaved signed 16-bit little-endian PCM read from stdin ("-i -"). At
                        // 48000 Hz stereo that is 48000*2*2 = 192000 bytes per second.
                        audioCodec = string.Format("-thread_queue_size 512 -f s16le -ac {0} -ar {1} -i -", this._sampleChannels, this._sampleRate);
                        break;
                    default:
                        throw new Exception("Unsupported audio format.");
                }

                // yuv420p halves chroma in both directions, which is why InitVideo asks for even
                // width and height. -r keeps the output rate equal to the input rate.
                string remainingArgs = @"-vcodec libx264 -crf 23 -pix_fmt yuv420p -preset ultrafast -r " + frameRate + @" -acodec aac out.mp4";

                // Created before the process starts, so the pipe name exists when FFmpeg tries to
                // open it. It allows one instance and uses 10000-byte in and out buffers.
                this._videoPipe = new NamedPipeServerStream("ffpipe_v", PipeDirection.Out, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 10000, 10000);

                this._process = new Process();

                this._process.StartInfo.FileName = @"ffmpeg_pipe.exe";
                this._process.StartInfo.Arguments = "-y " + inputArgs + " " + audioCodec + " " + remainingArgs;
                this._process.StartInfo.UseShellExecute = false;
                this._process.StartInfo.CreateNoWindow = true;

                this._process.StartInfo.RedirectStandardInput = true;
                this._process.StartInfo.RedirectStandardError = true;
                this._process.EnableRaisingEvents = true;

                this._process.ErrorDataReceived += this._process_ErrorDataReceived;
                // Both worker loops start before the process. They idle in 10 ms sleeps while the
                // pipes are still null.
                Task.Run(() => this.MainQueueThread());
                Task.Run(() => this.ProcessingThread());

                this.IsRunned = this._process.Start();
                this._process.BeginErrorReadLine();

                // open pipes
                this._videoPipe.WaitForConnection();
                // The audio pipe is set only after the video pipe connects. Until then
                // ProcessAudioQueue sleeps, and audio keeps queuing.
                this._audioPipe = this._process.StandardInput.BaseStream;

                // Set only once the pipes are open; Stop clears it.
                this.IsStarted = this.IsRunned;

                return this.IsRunned;
            }
        }

        /// <summary>
        /// Main queue thread: split unmanaged (from capture) to video & audio queues.
        /// </summary>
        private void MainQueueThread()
        {
            // Runs until a stop is requested and the intake queue is empty, so frames queued
            // before Stop are still sorted. WriteAudio also enqueues here, so this is the only
            // place audio and video are separated, by IsAudio.
            while (!this._requestStop || !this._queueVideoUnmanaged.IsEmpty)
            {
                if (this._queueVideoUnmanaged.TryDequeue(out var frame))
                {
                    if (frame.IsAudio)
                    {
                        this._queueAudioUnmanaged.Enqueue(frame);
                    }
                    else
                    {
                        this._queueVideo.Enqueue(frame);
                    }
                }
            }
        }

        /// <summary>
        /// Processing thread.
        /// </summary>
        private void ProcessingThread()
        {
            // Exits only after stop is requested and the intake, video and audio queues are empty.
            while (!this._requestStop || !this._queueVideoUnmanaged.IsEmpty || !this._queueVideo.IsEmpty || !this._queueAudioUnmanaged.IsEmpty)
            {
                // Each pass moves at most one video frame and one audio frame, interleaving the
                // two streams.
                if (!this._queueVideo.IsEmpty || !this._queueAudioUnmanaged.IsEmpty)
                {
                    this.ProcessVideoQueue();
                    this.ProcessAudioQueue();
                }
                else
                {
                    Thread.Sleep(1);
                }
            }
        }

        private void ProcessVideoQueue()
        {
            if (this._videoPipe != null)
            {
                if (this._queueVideo.TryDequeue(out var frame))
                {
                    this._videoPipe.Write(frame.Data, frame.Offset, frame.DataSize);

                    this._firstFrame = true;
                }
            }
            else
            {
                Thread.Sleep(10);
            }
        }

        private void ProcessAudioQueue()
        {
            if (this._audioPipe != null)
            {
                // Audio frames stay queued until at least one video frame has been handed to the
                // video pipe, or until a stop is requested. When video is written, FFmpeg
                // therefore receives video data before any audio.
                if (this._firstFrame || this._requestStop)
                {
                    if (this._queueAudioUnmanaged.TryDequeue(out var frame))
                    {
                        this._audioPipe.Write(frame.Data, frame.Offset, frame.DataSize);
                    }
                }
            }
            else
            {
                Thread.Sleep(10);
            }
        }

        private void _process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
        }

        /// <summary>
        /// Write video frame.
        /// </summary>
        /// <param name="data">Data.</param>
        /// <param name="offset">Offset.</param>
        /// <param name="count">Count bytes.</param>
        public void WriteVideo(IntPtr data, int offset, int count)
        {
            if (!this._requestStop)
            {
                var buffer = new byte[count];
                // Copies count bytes starting at offset in the native memory into a new array, so the
                // native memory can be released as soon as this returns.
                Marshal.Copy(IntPtr.Add(data, offset), buffer, 0, count);

                this.WriteVideo(buffer, 0, count);
            }
        }

        /// <summary>
        /// Write video frame.
        /// </summary>
        /// <param name="data">Data.</param>
        /// <param name="offset">Offset.</param>
        /// <param name="count">Count bytes.</param>
        public void WriteVideo(byte[] data, int offset, int count)
        {
            if (!this._requestStop)
            {
                // The array is stored by reference, not copied. A caller passing its own buffer
                // must not reuse it until the frame has been written to the pipe.
                var frame = new FFMPEGEXEPipesEncoderFrame
                {
                    Data = data,
                    Offset = offset,
                    DataSize = count,
                    IsAudio = false
                };

                this._queueVideoUnmanaged.Enqueue(frame);
            }
        }

        /// <summary>
        /// Write audio.
        /// </summary>
        /// <param name="data">Data.</param>
        /// <param name="offset">Offset.</param>
        /// <param name="count">Count bytes.</param>
        public void WriteAudio(IntPtr data, int offset, int count)
        {
            if (!this._requestStop)
            {
                var buffer = new byte[count];
                Marshal.Copy(IntPtr.Add(data, offset), buffer, 0, count);
                this.WriteAudio(buffer, 0, count);
            }
        }

        /// <summary>
        /// Write audio.
        /// </summary>
        /// <param name="data">Data.</param>
        /// <param name="offset">Offset.</param>
        /// <param name="count">Count bytes.</param>
        public void WriteAudio(byte[] data, int offset, int count)
        {
            if (!this._requestStop)
            {
                var frame = new FFMPEGEXEPipesEncoderFrame
                {
                    Data = data,
                    Offset = offset,
                    DataSize = count,
                    IsAudio = true
                };

                this._queueVideoUnmanaged.Enqueue(frame);
            }
        }

        /// <summary>
        /// Stop streaming process.
        /// </summary>
        public void Stop()
        {
            // New WriteVideo and WriteAudio calls are ignored from here on. The worker loops begin
            // draining toward exit.
            this._requestStop = true;

            // Gives in-flight enqueues and the sorter a moment before the queue checks.
            Thread.Sleep(200);

            // Stop called without a successful Start has no pipes to close.
            if (this._videoPipe == null)
            {
                return;
            }

            // Waits for every queue to empty so no queued frame is lost when the pipes close.
            while (this._queueVideoUnmanaged.IsEmpty == false)
            {
                Thread.Sleep(10);
            }

            while (this._queueAudioUnmanaged.IsEmpty == false)
            {
                Thread.Sleep(10);
            }

            while (this._queueVideo.IsEmpty == false)
            {
                Thread.Sleep(10);
            }

            this._videoPipe.Flush();
            // Closing both pipes gives FFmpeg end of input on video and audio. It then finishes
            // the MP4 and exits.
            this._videoPipe.Close();
            this._videoPipe.Dispose();
            this._videoPipe = null;

            this._audioPipe.Flush();
            this._audioPipe.Close();
            this._audioPipe.Dispose();
            this._audioPipe = null;

            // Blocks until FFmpeg has written and closed out.mp4.
            this._process.WaitForExit();

            this.IsStarted = false;
        }
    }
}
