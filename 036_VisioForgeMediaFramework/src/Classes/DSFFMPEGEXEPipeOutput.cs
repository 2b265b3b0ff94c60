/*
 * Carries raw video frames and audio samples from a DirectShow graph to an external FFmpeg
 * executable through named pipes. Each connected pin feeds a sample grabber that ends in a null
 * renderer, and the grabber's buffer callback copies every sample. The copy is then written to the
 * pipe right away or queued for a writer thread that drains it. Build derives the pipe names, the
 * input formats (taken from the connected grabbers) and the output options, then stores the
 * command line. StartBeforeRun creates the pipe servers and writer threads and launches the
 * converter, and Stop ends the input streams. The calls must run in order: Init, ConnectVideoIn /
 * ConnectAudioIn, Build, StartBeforeRun, Stop, then Clear or Dispose.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Threading;
using VisioForge.MediaFramework.FFMPEGEXEv2;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.MFP;
using VisioForge.Shared.WIN32;
using VisioForge.Shared.Helpers;
using Serilog;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// FFMPEG.EXE output based on Pipe only (no File mode)
    /// </summary>
    public class DSFFMPEGEXEPipeOutput : DSFFMPEGEXEOutputBase, IDisposable
    {
        /// <summary>
        /// Occurs on FFMPEG info message.
        /// </summary>
        public event EventHandler<FFMPEGInfoEventArgs> OnFFMPEGInfo;

        /// <summary>
        /// Created in ConnectVideoIn and set to deliver RGB24 frames to
        /// VideoSampleGrabber_OnBufferCB; Clear disposes it.
        /// </summary>
        private DSSampleGrabber VideoSampleGrabber;

        /// <summary>
        /// Connected downstream of the video grabber in ConnectVideoIn, so the grabbed branch ends
        /// in a renderer.
        /// </summary>
        private DSNullRenderer VideoNullRenderer;

        private DSSampleGrabber AudioSampleGrabber;

        private DSNullRenderer AudioNullRenderer;

        /// <summary>
        /// Server end of the pipe FFmpeg reads video from, created in StartBeforeRun as a
        /// single-instance, write-only (Out) pipe.
        /// </summary>
        private NamedPipeServerStream pipeStreamVideo;

        private NamedPipeServerStream pipeStreamAudio;

        /// <summary>
        /// Set in Build and used again in StartBeforeRun, so the pipe FFmpeg is told to open is the
        /// one created; Build must run first.
        /// </summary>
        private string pipenameAudio;

        private string pipenameVideo;

        /// <summary>
        /// Created in Build; StartBeforeRun and Stop both use it, so neither can run before Build.
        /// </summary>
        private FFMpegConverter videoConv;

        /// <summary>
        /// Queue-mode hand-off between the video callback (producer) and the video writer thread
        /// (consumer); recreated by each StartBeforeRun.
        /// </summary>
        private ConcurrentQueue<byte[]> frameQueue;

        private ConcurrentQueue<byte[]> audioQueue;

        /// <summary>
        /// Byte length of the most recent video frame, set at the end of each video callback.
        /// </summary>
        private int frameSize;

        /// <summary>
        /// Byte length of the most recent audio buffer, set by each audio callback.
        /// </summary>
        private int sampleSize;

        /// <summary>
        /// Set by Init. When true, callbacks only enqueue copies and writer threads own the pipes.
        /// When false, callbacks write on the graph's thread.
        /// </summary>
        private bool useQueue;

        /// <summary>
        /// Argument string composed by Build and passed to the converter's Invoke in
        /// StartBeforeRun.
        /// </summary>
        private string ExecCommand;

        /// <summary>
        /// Shared by all instances and used only to vary pipe names.
        /// </summary>
        private static Random rnd = new Random();

        /// <summary>
        /// Cleared by StartBeforeRun and set by Stop. Callbacks drop samples while it is set, and
        /// writer loops leave once it is set and their queue is empty.
        /// </summary>
        private bool m_bStop;

        /// <summary>
        /// Private unmanaged copy of the current video frame, so the in-place flip never touches
        /// the grabber's own buffer; m_pBufferLen is its capacity in bytes.
        /// </summary>
        private IntPtr m_pBuffer = IntPtr.Zero;

        private int m_pBufferLen;

        /// <summary>
        /// Managed copy of the flipped frame, kept at exactly the frame's length so its Length is
        /// the write count.
        /// </summary>
        private byte[] m_pBuffer2;

        /// <summary>
        /// Managed copy of the current audio buffer, resized so its length always matches the
        /// incoming buffer.
        /// </summary>
        private byte[] SampleBuffer;

        /// <summary>
        /// Makes Dispose run Clear at most once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="DSFFMPEGEXEPipeOutput"/> class.
        /// </summary>
        /// <param name="logger">Logger.</param>
        public DSFFMPEGEXEPipeOutput(ILogger logger) : base(logger)
        {
        }

        /// <summary>
        /// Called on video buffer.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SampleGrabberBufferCBEventArgs" /> instance containing the event data.</param>
        private void VideoSampleGrabber_OnBufferCB(object sender, SampleGrabberBufferCBEventArgs e)
        {
            // Frames that arrive after Stop are discarded, so nothing is written to a pipe that is
            // shutting down.
            if (m_bStop)
            {
                return;
            }

            if (m_pBuffer == IntPtr.Zero || m_pBufferLen < e.BufferLen)
            {
                // The unmanaged buffer is allocated on the first frame and reallocated only when
                // a later frame is larger. Otherwise it is reused.
                if (m_pBuffer != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(m_pBuffer);
                }

                m_pBuffer = Marshal.AllocCoTaskMem(e.BufferLen);
                m_pBufferLen = e.BufferLen;
            }

            if (m_pBuffer2 == null)
            {
                m_pBuffer2 = new byte[e.BufferLen];
            }

            // Copies the grabber's data into the private buffer before processing. A 640x480 RGB24
            // frame, for example, is 640*480*3 = 921600 bytes.
            Win32API.CopyMemory(m_pBuffer, e.Buffer, e.BufferLen);

            // Flips the frame in place using the input dimensions. DirectShow RGB24 stores each
            // pixel as B,G,R bytes, which matches the bgr24 pixel format Build declares to FFmpeg.
            MFP.FlipHorizontalRGB24(m_pBuffer, VideoInWidth, VideoInHeight);

            // Unlike the unmanaged buffer, this array is replaced whenever the length changes in
            // either direction, so a smaller frame is never padded with stale bytes.
            if (m_pBuffer2.Length != e.BufferLen)
            {
                m_pBuffer2 = new byte[e.BufferLen];
            }

            Marshal.Copy(m_pBuffer, m_pBuffer2, 0, e.BufferLen);

            // The clone is required because m_pBuffer2 is overwritten by the next frame while the
            // queued copy may still be waiting.
            if (useQueue)
            {
                frameQueue.Enqueue((byte[])m_pBuffer2.Clone());
            }
            else
            {
                // In direct mode the first frame blocks the graph's streaming thread until FFmpeg
                // opens the pipe. Each Write then holds the callback until the bytes are accepted,
                // so the graph runs at the encoder's pace.
                if (!pipeStreamVideo.IsConnected)
                {
                    pipeStreamVideo.WaitForConnection();
                }

                pipeStreamVideo.Write((byte[])m_pBuffer2.Clone(), 0, m_pBuffer2.Length);
            }

            frameSize = e.BufferLen;
        }

        /// <summary>
        /// Called on audio buffer.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SampleGrabberBufferCBEventArgs"/> instance containing the event data.</param>
        private void AudioSampleGrabber_OnBufferCB(object sender, SampleGrabberBufferCBEventArgs e)
        {
            // Same rule as video: buffers arriving after Stop are discarded.
            if (m_bStop)
            {
                return;
            }

            if (SampleBuffer == null)
            {
                SampleBuffer = new byte[e.BufferLen];
            }

            // The buffer is reallocated on any size change, so its Length can be used as the write
            // count below.
            if (SampleBuffer.Length != e.BufferLen)
            {
                SampleBuffer = new byte[e.BufferLen];
            }

            sampleSize = e.BufferLen;

            // Audio is passed on untouched as raw PCM; no conversion happens here.
            Marshal.Copy(e.Buffer, SampleBuffer, 0, e.BufferLen);

            if (useQueue)
            {
                // Clone for the same reason as video: SampleBuffer is reused for the next
                // callback.
                audioQueue.Enqueue((byte[]) SampleBuffer.Clone());
                return;
            }

            // Direct mode blocks the audio callback until FFmpeg connects, exactly as the video
            // path does.
            if (!pipeStreamAudio.IsConnected)
            {
                pipeStreamAudio.WaitForConnection();
            }

            pipeStreamAudio.Write((byte[])SampleBuffer.Clone(), 0, SampleBuffer.Length);
        }

        /// <summary>
        /// Build FFMPEG command line and prepare converter.
        /// </summary>
        /// <param name="filterGraph">FGM (FilterGraphManager) instance.</param>
        public void Build(IFilterGraph2 filterGraph)
        {
            // With no executable set, a bare file name is chosen by process bitness.
            // Path.GetDirectoryName then returns an empty string, so the tool path is empty.
            if (string.IsNullOrEmpty(Settings.ExecutableFilename))
            {
                if (Helpers.DSHelper.IsX64App())
                {
                    Settings.ExecutableFilename = "vfffmpeg64.exe";
                }
                else
                {
                    Settings.ExecutableFilename = "vfffmpeg.exe";
                }
            }

            // Limits how many FFmpeg log lines videoConv_LogReceived forwards; see the countdown
            // there.
            logMaxLines = 15;

            videoConv = new FFMpegConverter(Logger);
            videoConv.LogReceived += videoConv_LogReceived;
            videoConv.ConvertProgress += videoConv_ConvertProgress;
            videoConv.FFMpegToolPath = Path.GetDirectoryName(Settings.ExecutableFilename);
            videoConv.FFMpegExeName = Path.GetFileName(Settings.ExecutableFilename);

            // Base options: no stdin reading, overwrite outputs without asking, log errors only,
            // no banner.
            string str = "-nostdin -y -loglevel error -hide_banner";

            // A zero or negative count leaves the thread choice to FFmpeg by omitting -threads.
            if (Settings.ThreadsCount > 0)
            {
                str += " -threads " + Settings.ThreadsCount;
            }

            // The audio input is appended first. When both streams exist, audio is FFmpeg input 0
            // and video is input 1.
            if (AudioAvailable)
            {
                // Produces names like audioInput_42 followed by the current tick count, so
                // concurrent instances are unlikely to collide.
                pipenameAudio = "audioInput_" + rnd.Next(0, 999) + DateTime.Now.Ticks;

                AudioFormat audioFormat = AudioSampleGrabber.AudioFormat;
                // Maps the grabber's negotiated sample format to an FFmpeg raw format name.
                // Unknown adds no -f option, and any value not listed throws.
                switch (audioFormat)
                {
                    case AudioFormat.PCM_8:
                        // 8 bit
                        str += " -f s8";
                        break;
                    case AudioFormat.PCM_16:
                        // 16 bit
                        str += " -f s16le";
                        break;
                    case AudioFormat.PCM_24:
                        // 24 bit
                        str += " -f s24le";
                        break;
                    case AudioFormat.PCM_32:
                        // 32 bit
                        str += " -f s32le";
                        break;
                    case AudioFormat.PCM_Float:
                        // 32 bit
                        str += " -f f32le";
                        break;
                    case AudioFormat.Unknown:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // Channel count and sample rate come from the connected grabber, so ConnectAudioIn
                // must have succeeded before Build.
                str = str + " -ac " + AudioSampleGrabber.Channels;
                str += " -ar " + AudioSampleGrabber.SampleRate;
                // The C# escapes yield the Windows local pipe path \\.\pipe\ followed by the name,
                // which FFmpeg opens as a file.
                str += " -i \\\\.\\pipe\\" + pipenameAudio;
            }

            if (VideoAvailable)
            {
                pipenameVideo = "videoInput_" + rnd.Next(0, 999) + DateTime.Now.Ticks;

                string videoSize = string.Empty;
                // The size option is emitted only when both input dimensions are positive.
                if (VideoInWidth > 0 && VideoInHeight > 0)
                {
                    videoSize = " -video_size " + VideoInWidth + "x" + VideoInHeight;
                }

                string frameRate = string.Empty;
                // Rates at or below 0.1 are omitted. The invariant culture with three decimals
                // always gives a dot separator; 29.97, for example, becomes "29.970".
                if (VideoInFrameRate > 0.1)
                {
                    frameRate = " -framerate " + VideoInFrameRate.ToString("F3", CultureInfo.InvariantCulture);
                }

                str += " -f rawvideo -pix_fmt bgr24";
                str += videoSize;
                str += frameRate;
                str += " -i \\\\.\\pipe\\" + pipenameVideo;

                // Output scaling applies only when both target dimensions are positive.
                if (Settings.Video.Width > 0 && Settings.Video.Height > 0)
                {
                    int width = Settings.Video.Width;
                    int height = Settings.Video.Height;

                    if (Settings.Video.Letterbox)
                    {
                        // Letterboxing scales by the smaller of the two ratios, then pads to the
                        // target with the image centred. For 1920x1080 into 640x480: min(0.333,
                        // 0.444) gives 640x360, with (480-360)/2 = 60 pixels top and bottom. The
                        // \, sequence escapes the comma inside min() for the filter parser.
                        str = str + " -filter:v \"scale =iw*min(" + width + "/iw\\," + height + "/ih):ih*min(" + width + "/iw\\," + height + "/ih), pad="
                              + width + ":" + height
                              + ":(" + width + "-iw*min(" + width + "/iw\\," + height + "/ih))/2:("
                              + height + "-ih*min(" + width + "/iw\\," + height + "/ih))/2\"";
                    }
                    else
                    {
                        // Without letterboxing the frame is stretched to exactly width x height,
                        // whatever the source aspect.
                        str = str + " -vf \"scale = " + width + ":" + height + "\"";
                    }
                }

                if (Settings.Video.AspectRatioW > 0 && Settings.Video.AspectRatioH > 0)
                {
                    // Sets the display aspect ratio in the output only when both parts are
                    // positive.
                    str = str + " -aspect " + Settings.Video.AspectRatioW + ":" + Settings.Video.AspectRatioH;
                }
            }

            // CustomAllFFMPEGArgs replaces codec options, extra arguments and the whole output
            // list; only the input options built above are kept.
            if (!string.IsNullOrEmpty(CustomAllFFMPEGArgs))
            {
                str = str + " " + CustomAllFFMPEGArgs;
            }
            else
            {
                if (VideoAvailable)
                {
                    str += BuildVideoCodecParams();

                    if (!string.IsNullOrEmpty(CustomAdditionalVideoArgs))
                    {
                        str = str + " " + CustomAdditionalVideoArgs;
                    }
                }

                if (AudioAvailable)
                {
                    str += BuildAudioCodecParams();

                    if (!string.IsNullOrEmpty(CustomAdditionalAudioArgs))
                    {
                        str = str + " " + CustomAdditionalAudioArgs;
                    }
                }

                if (!string.IsNullOrEmpty(CustomAdditionalCommonArgs))
                {
                    str = str + " " + CustomAdditionalCommonArgs;
                }

                // Output files pair with OutputMuxers by index, so OutputMuxers needs at least as
                // many entries. A muxer value named MP4, for example, becomes "-f mp4".
                for (int i = 0; i < OutputFiles.Count; i++)
                {
                    str = str + " -f " + OutputMuxers[i].ToString().ToLowerInvariant() + " \"" + OutputFiles[i] + "\"";
                }
            }

            ExecCommand = str;

            // The finished command line is reported to subscribers once per Build.
            if (OnFFMPEGInfo != null)
            {
                OnFFMPEGInfo(this, new FFMPEGInfoEventArgs("Command line: " + str));
            }
        }

        /// <summary>
        /// Start capture (must be called, when graph is building before "Run").
        /// </summary>
        /// <returns></returns>
        public bool StartBeforeRun()
        {
            // Clears the stop flag from any previous session so callbacks accept samples again.
            m_bStop = false;

            // New queues ensure no buffers left from an earlier session are sent.
            audioQueue = new ConcurrentQueue<byte[]>();
            frameQueue = new ConcurrentQueue<byte[]>();

            if (AudioAvailable)
            {
                // The pipe servers exist before FFmpeg is launched below, so the pipe paths on its
                // command line already exist. Each allows one client, writes only, and has
                // 10000-byte in/out buffers.
                this.pipeStreamAudio = new NamedPipeServerStream(this.pipenameAudio, PipeDirection.Out, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 10000, 10000);
            }

            if (VideoAvailable)
            {
                pipeStreamVideo = new NamedPipeServerStream(pipenameVideo, PipeDirection.Out, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 10000, 10000);
            }

            // Writer threads are started only in queue mode; in direct mode the callbacks write
            // themselves.
            if (AudioAvailable)
            {
                if (useQueue)
                {
                    Thread thread = new Thread(new ThreadStart(this.CreateAudioPipeStream));
                    thread.Start();
                }
            }

            if (VideoAvailable)
            {
                if (useQueue)
                {
                    // The video writer waits for FFmpeg to connect, then writes frames in arrival
                    // order. It keeps going after Stop until the queue is empty, then closes the
                    // pipe so FFmpeg reaches end of input. Because every pass sleeps 10 ms, it
                    // writes at most about 100 frames per second.
                    var t = new Thread(() =>
                    {
                        try
                        {
                            this.pipeStreamVideo.WaitForConnection();

                            while (!m_bStop || frameQueue.Count > 0)
                            {
                                try
                                {
                                    if (frameQueue.Count == 0)
                                    {
                                        Thread.Sleep(10);
                                        continue;
                                    }

                                    if (frameQueue.TryDequeue(out var buffer))
                                    {
                                        if (buffer != null)
                                        {
                                            if (pipeStreamVideo != null)
                                            {
                                                pipeStreamVideo.Write(buffer, 0, buffer.Length);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failed write is logged and that frame is lost, but the
                                    // loop continues with the next one.
                                    Logger.Error("Write to pipe failed (0): " + ex.ToString());
                                }

                                Thread.Sleep(10);
                            }

                            // The field is read once into a local so the null check and Close act
                            // on the same object.
                            var pipe = pipeStreamVideo;

                            if (pipe != null)
                            {
                                pipe.Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures outside the loop, such as WaitForConnection throwing when
                            // the pipe is closed unopened, end the thread with a log entry.
                            this.Logger.Error("Write to pipe failed: " + ex.ToString());
                        }
                    });

                    t.Start();
                }
            }

            // The converter runs on its own thread so this method returns at once. Launch errors
            // are only logged, and true is returned regardless.
            var ffmpegThread = new Thread(() =>
            {
                try
                {
                    videoConv.Invoke(ExecCommand);
                }
                catch (Exception ex)
                {
                    Logger.Error("FFMPEG start: " + ex.ToString());
                }
            });

            ffmpegThread.Start();

            return true;
        }

        /// <summary>
        /// Stop capture.
        /// </summary>
        /// <returns></returns>
        public bool Stop()
        {
            // Setting the flag first stops callbacks from producing new buffers while the writers
            // drain what is left.
            m_bStop = true;
            
            Thread.Sleep(200);

            // The log handler is detached before the converter is stopped, so shutdown messages
            // are not forwarded or counted.
            videoConv.LogReceived -= videoConv_LogReceived;

            videoConv.Stop();

            // In queue mode the writer threads drain and close the pipes themselves, so this
            // method waits for the queues to empty. A pipe the encoder never opened has its
            // queue dropped and is closed here, so its waiting thread ends.
            if (useQueue)
            {
                if (frameQueue != null && pipeStreamVideo != null && !pipeStreamVideo.IsConnected)
                {
                    while (frameQueue.TryDequeue(out _))
                    {
                    }

                    pipeStreamVideo.Close();
                }

                if (audioQueue != null && pipeStreamAudio != null && !pipeStreamAudio.IsConnected)
                {
                    while (audioQueue.TryDequeue(out _))
                    {
                    }

                    pipeStreamAudio.Close();
                }

                // These waits have no timeout: Stop returns only after the writer threads have
                // taken every buffer from both queues.
                if (frameQueue != null)
                {
                    while (frameQueue.Count > 0)
                    {
                        Thread.Sleep(50);
                    }
                }

                if (audioQueue != null)
                {
                    while (audioQueue.Count > 0)
                    {
                        Thread.Sleep(50);
                    }
                }

                // In queue mode, connected pipes are left to their writer threads, which close
                // them after draining.
                return true;
            }

            // In direct mode nothing is buffered, so both pipes are closed here, ending FFmpeg's
            // inputs.
            if (pipeStreamAudio != null)
            {
                pipeStreamAudio.Close();
            }

            // The video pipe is read into a local before the null check, as the writer threads
            // also do.
            var stream1 = this.pipeStreamVideo;

            if (stream1 == null)
            {
                return true;
            }

            stream1.Close();

            return true;
        }

        void videoConv_ConvertProgress(object sender, ConvertProgressEventArgs e)
        {
        }

        /// <summary>
        /// Unless DebugMode is on, two frequent FFmpeg messages are dropped before they reach the
        /// countdown.
        /// </summary>
        private void videoConv_LogReceived(object sender, FFMPEGEXE.FFMpegLogEventArgs e)
        {
            if (e.Data != null && !DebugMode)
            {
                if (e.Data.Contains("[video input] too full or near too full"))
                {
                    return;
                }

                if (e.Data.Contains("Last message repeated"))
                {
                    return;
                }
            }

            // Starting from the 15 set in Build, each line is logged as an error and the counter
            // decremented. At 0, one notice is logged and the counter becomes -1. After that,
            // neither branch runs and further lines are silently ignored.
            if (logMaxLines > 0)
            {
                logMaxLines--;
                Logger?.Error(e.Data);
                return;
            }

            if (logMaxLines == 0)
            {
                logMaxLines--;
                Logger?.Error("Maximal FFMPEG errors delivered. Other errors will be available in text log file, if debug mode enabled.");
            }
        }

        /// <summary>
        /// Audio counterpart of the video writer lambda, started on its own thread in queue mode;
        /// it also skips writes when the pipe reports it cannot be written.
        /// </summary>
        void CreateAudioPipeStream()
        {
            try
            {
                pipeStreamAudio.WaitForConnection();

                while (!m_bStop || audioQueue.Count > 0)
                {
                    try
                    {
                        byte[] buffer;

                        if (audioQueue.Count == 0)
                        {
                            Thread.Sleep(10);
                            continue;
                        }

                        // If the dequeue fails, buffer stays null and the null check below skips
                        // the write.
                        audioQueue.TryDequeue(out buffer);
                        if (buffer != null)
                        {
                            if (pipeStreamAudio != null && pipeStreamAudio.CanWrite)
                            {
                                pipeStreamAudio.Write(buffer, 0, buffer.Length);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Write to pipe failed (0): " + ex.ToString());
                    }

                    Thread.Sleep(10);
                }

                var pipe = pipeStreamAudio;

                if (pipe != null)
                {
                    pipe.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Write to pipe failed: " + ex.ToString());
            }
        }

        /// <summary>
        /// Pause.
        /// </summary>
        public bool Pause()
        {
            // Pause and Resume only log a message and return true; capture and encoding continue
            // unchanged.
            if (Logger != null)
            {
                Logger.Error("Pause / resume is not supported by FFMPEG.exe output.");
            }
            
            return true;
        }

        /// <summary>
        /// Resume.
        /// </summary>
        public bool Resume()
        {
            if (Logger != null)
            {
                Logger.Error("Pause / resume is not supported by FFMPEG.exe output.");
            }

            return true;
        }

        /// <summary>
        /// Init samplegrabber stack before graph build start.
        /// </summary>
        /// <param name="filterGraph">FGM (FilterGraphManager).</param>
        /// <param name="useQueue">Use queueing for images.</param>
        /// <returns></returns>
        public bool Init(IFilterGraph2 filterGraph, bool useQueue)
        {
            // Only records the queue mode; filters are created in ConnectVideoIn / ConnectAudioIn.
            // Returns false only when neither stream is available.
            this.useQueue = useQueue;

            if (VideoAvailable)
            {
                return true;
            }

            if (AudioAvailable)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clear.
        /// </summary>
        public void Clear(List<IntPtr> dllCache)
        {
            // Drops the converter reference without stopping it, then disposes the filters and
            // pipes. Each field is nulled, so a second call skips whatever is already released.
            this.videoConv = null;

            if (this.AudioSampleGrabber != null)
            {
                AudioSampleGrabber.Clear(dllCache);
                AudioSampleGrabber.Dispose();
                this.AudioSampleGrabber = null;
            }

            if (this.AudioNullRenderer != null)
            {
                AudioNullRenderer.Clear(dllCache);
                AudioNullRenderer.Dispose();
                this.AudioNullRenderer = null;
            }

            if (this.VideoSampleGrabber != null)
            {
                VideoSampleGrabber.Clear(dllCache);
                VideoSampleGrabber.Dispose();
                this.VideoSampleGrabber = null;
            }

            if (this.VideoNullRenderer != null)
            {
                VideoNullRenderer.Clear(dllCache);
                VideoNullRenderer.Dispose();
                this.VideoNullRenderer = null;
            }

            if (this.pipeStreamAudio != null)
            {
                this.pipeStreamAudio.Dispose();
                this.pipeStreamAudio = null;
            }

            if (this.pipeStreamVideo != null)
            {
                this.pipeStreamVideo.Dispose();
                pipeStreamVideo = null;
            }
        }

        /// <summary>
        /// Connect Video In from VMR9 / etc.
        /// </summary>
        /// <param name="graphBuilder">Graph builder.</param>
        /// <param name="outputPin">Output pin.</param>
        /// <returns></returns>
        public int ConnectVideoIn(IFilterGraph2 graphBuilder, IPin outputPin)
        {
            // Returns 0 on success and -1 on any failure. New filters are created only when
            // VideoAvailable; otherwise the checks below return -1 unless filters already exist.
            if (graphBuilder == null)
            {
                return -1;
            }

            if (this.VideoAvailable)
            {
                this.VideoSampleGrabber = new DSSampleGrabber(Logger);

                if (!this.VideoSampleGrabber.Init(graphBuilder))
                {
                    Logger?.Error("Unable to init video sample grabber filter.");
                    return -1;
                }

                this.VideoNullRenderer = new DSNullRenderer(Logger);

                if (!this.VideoNullRenderer.Init(graphBuilder))
                {
                    Logger?.Error("Unable to init FFMPEG Video Null Renderer filter.");
                    return -1;
                }
            }

            if (this.VideoSampleGrabber == null)
            {
                return -1;
            }

            if (this.VideoSampleGrabber.Filter == null)
            {
                return -1;
            }

            if (this.VideoNullRenderer == null)
            {
                return -1;
            }

            if (this.VideoNullRenderer.Filter == null)
            {
                return -1;
            }

            try
            {
                // Removing before adding keeps exactly one handler attached when this method is
                // called again on the same grabber.
                this.VideoSampleGrabber.OnBufferCB -= VideoSampleGrabber_OnBufferCB;
                this.VideoSampleGrabber.OnBufferCB += VideoSampleGrabber_OnBufferCB;

                // The grabber is set for continuous RGB24 delivery with buffered samples before
                // connecting, and ApplyParameters pushes these settings to the filter.
                this.VideoSampleGrabber.SourceStream = VFVideoStreamType.FFMPEGEXEVideo;
                this.VideoSampleGrabber.Width = VideoInWidth;
                this.VideoSampleGrabber.Height = VideoInHeight;
                this.VideoSampleGrabber.GrabberMediaType = VFSampleGrabberMediaType.RGB24;
                this.VideoSampleGrabber.OneShot = false;
                this.VideoSampleGrabber.BufferSamples = true;
                this.VideoSampleGrabber.SetMediaType(null);
                this.VideoSampleGrabber.MethodToCall = 1;
                this.VideoSampleGrabber.MediaTypeFilled = false;
                this.VideoSampleGrabber.ApplyParameters();

                // Inserts the grabber after the given output pin; a nonzero result aborts the
                // connection.
                if (this.VideoSampleGrabber.ConnectIn(graphBuilder, outputPin, false, false, null) != 0)
                {
                    Logger?.Error("Unable to connect video sample grabber filter");
                    return -1;
                }

                // Called after connecting, so the grabber can record the media type the pins
                // agreed on.
                this.VideoSampleGrabber.FillMediaType();
            }
            catch (Exception ex)
            {
                // Configuration exceptions are logged, not returned, and the method still goes on
                // to connect the null renderer.
                Logger?.Error(ex.Message, ex);
            }

            // The null renderer is attached after the grabber to end the branch; its result
            // decides the return value.
            int ret = this.VideoNullRenderer.ConnectIn(graphBuilder, this.VideoSampleGrabber, false, null);

            if (ret != 0)
            {
                Logger?.Error("Unable to connect video null renderer");
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Connect Audio In from VMR9 / etc.
        /// </summary>
        /// <param name="graphBuilder">graphBuilder</param>
        /// <param name="outputPin">Output Pin</param>
        /// <param name="setAllParameters">Set all extra parameters.</param>
        /// <returns></returns>
        public int ConnectAudioIn(IFilterGraph2 graphBuilder, IPin outputPin, bool setAllParameters)
        {
            // Same contract as ConnectVideoIn: 0 on success, -1 on failure, with new filters only
            // when AudioAvailable.
            if (graphBuilder == null)
            {
                return -1;
            }

            if (this.AudioAvailable)
            {
                this.AudioSampleGrabber = new DSSampleGrabber(Logger);
                if (!this.AudioSampleGrabber.Init(graphBuilder))
                {
                    Logger?.Error("Unable to init audio sample grabber filter.");
                    return -1;
                }

                this.AudioNullRenderer = new DSNullRenderer(Logger);

                if (!this.AudioNullRenderer.Init(graphBuilder))
                {
                    Logger?.Error("Unable to init FFMPEG Audio Null Renderer filter.");
                    return -1;
                }
            }

            if (this.AudioSampleGrabber == null)
            {
                return -1;
            }

            if (this.AudioSampleGrabber.Filter == null)
            {
                return -1;
            }

            if (this.AudioNullRenderer == null)
            {
                return -1;
            }

            if (this.AudioNullRenderer.Filter == null)
            {
                return -1;
            }

            try
            {
                this.AudioSampleGrabber.OnBufferCB -= AudioSampleGrabber_OnBufferCB;
                this.AudioSampleGrabber.OnBufferCB += AudioSampleGrabber_OnBufferCB;

                this.AudioSampleGrabber.SourceStream = VFVideoStreamType.FFMPEGEXEAudio;

                // When setAllParameters is false, the grabber's media type, one-shot and buffering
                // settings are left as they are.
                if (setAllParameters)
                {
                    this.AudioSampleGrabber.GrabberMediaType = VFSampleGrabberMediaType.Audio;
                    this.AudioSampleGrabber.OneShot = false;
                    this.AudioSampleGrabber.BufferSamples = true;
                    this.AudioSampleGrabber.SetMediaType(null);
                }

                this.AudioSampleGrabber.MethodToCall = 1;
                this.AudioSampleGrabber.MediaTypeFilled = false;
                this.AudioSampleGrabber.ApplyParameters();

                if (this.AudioSampleGrabber.ConnectIn(graphBuilder, outputPin, false, false, null) != 0)
                {
                    Logger?.Error("Unable to connect audio sample grabber filter");
                    return -1;
                }
            }
            catch (Exception ex)
            {
                Logger?.Error(ex.Message, ex);
            }

            // Runs even after a logged exception. Build later reads AudioFormat, Channels and
            // SampleRate from this grabber.
            this.AudioSampleGrabber.FillMediaType();

            // Ends the audio branch with the null renderer after the grabber.
            int ret = this.AudioNullRenderer.ConnectIn(graphBuilder, this.AudioSampleGrabber, false, null);

            if (ret != 0)
            {
                Logger?.Error("Unable to connect audio null renderer");
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Dispose class.
        /// </summary>
        /// <param name="disposing">Is disposing?</param>
        private void Dispose(bool disposing)
        {
            // The disposing flag is not consulted: both Dispose paths run Clear once with a null
            // cache and log any exception.
            try
            {
                if (!this.disposed)
                {
                    this.Clear(null);
                    this.disposed = true;
                }
            }
            catch (Exception ex)
            {
                Logger?.Error("DSFFMPEGEXEOutput.Dispose", ex);
            }
        }

        /// <summary>
        /// Dispose class.
        /// </summary>
        public void Dispose()
        {
            // Finalization is suppressed after cleanup has run.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
