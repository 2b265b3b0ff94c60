// Stands in for what DirectShow builds for a media file (AddSourceFilter, RenderFile): its source, splitter and
// decoders, through Debian's ffprobe and ffmpeg (on the PATH), as MediaDet does. A file that ffprobe reads gets one
// output pin a video or audio stream: video as uncompressed RGB24, bottom-up as DirectShow's RGB is (a
// VIDEOINFOHEADER of the file's frame size and rate), audio as 16-bit PCM (a WAVEFORMATEX of its rate and channels).
// While the graph runs (or is paused: the first frame), one ffmpeg a stream decodes from the position set (-ss) and
// each frame, and the audio in blocks of 1/10 s, is pushed to the connected pin at real-time pace (by the graph's
// rate), stamped with its position in the file (100 ns units). The graph's seeking reads the file's duration and the
// position of what was sent and moves it here; when every stream has ended (or reached the stop position) the graph
// gets EC_COMPLETE; with no pin connected, the position moves with the clock alone up to the end, as if rendered.
// Nothing is shown or played: the pins end in the graph's null renderers.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace DirectShowLib
{
    public class FileSource : StandInFilter, IFileSourceFilter
    {
        private const int VFW_E_UNKNOWN_FILE_TYPE = unchecked((int)0x80040240);

        private readonly object sync = new object();
        private readonly List<SourceStream> streams = new List<SourceStream>();
        private readonly Stopwatch clock = new Stopwatch();
        private string fileName;
        private long clockBase;
        private double rate = 1.0;
        private long position;
        private long stop;
        private int generation;
        private int streamsRunning;
        private bool started;
        private bool ended;
        private Thread idle;

        /// <summary>The file's length in 100 ns units (0 when ffprobe gives none).</summary>
        public long Duration { get; private set; }

        /// <summary>The position of what was sent (the end of the last sample), or the one set.</summary>
        public long Position
        {
            get { lock (sync) { return idle != null ? Math.Max(position, Math.Min(Now(), stop)) : position; } }
        }

        /// <summary>Where the source ends (the file's end unless set).</summary>
        public long StopPosition
        {
            get { lock (sync) { return stop; } }
        }

        /// <summary>Told when every stream has ended.</summary>
        internal Action Completed { get; set; }

        /// <summary>Whether every stream has ended since the source last started.</summary>
        internal bool Ended
        {
            get { lock (sync) { return ended; } }
        }

        /// <summary>Reads the file's streams through ffprobe and makes a pin for each.</summary>
        public int Load(string filename, AMMediaType pmt)
        {
            Dictionary<string, string> values;
            try
            {
                values = DES.MediaDet.Probe(filename, "stream=index,codec_type,width,height,avg_frame_rate,r_frame_rate,sample_rate,channels,duration:stream_disposition=attached_pic:format=duration");
            }
            catch (Exception ex)
            {
                return ex.HResult;
            }

            double length = DES.MediaDet.Number(values, "format.duration");
            for (int i = 0; values.TryGetValue("streams.stream." + i + ".codec_type", out string type); i++)
            {
                string key = "streams.stream." + i + ".";
                length = Math.Max(length, DES.MediaDet.Number(values, key + "duration"));
                if (type == "video" && DES.MediaDet.Number(values, key + "disposition.attached_pic") == 0)
                {
                    double fps = DES.MediaDet.Rate(values, key + "avg_frame_rate");
                    fps = fps > 0 ? fps : DES.MediaDet.Rate(values, key + "r_frame_rate");
                    AddVideo((int)DES.MediaDet.Number(values, key + "index"), (int)DES.MediaDet.Number(values, key + "width"), (int)DES.MediaDet.Number(values, key + "height"), fps > 0 ? fps : 25);
                }
                else if (type == "audio" && DES.MediaDet.Number(values, key + "channels") > 0)
                {
                    AddAudio((int)DES.MediaDet.Number(values, key + "index"), (int)DES.MediaDet.Number(values, key + "sample_rate"), (int)DES.MediaDet.Number(values, key + "channels"));
                }
            }

            if (streams.Count == 0)
            {
                return VFW_E_UNKNOWN_FILE_TYPE;
            }

            fileName = filename;
            Duration = (long)(length * 10000000);
            stop = Duration > 0 ? Duration : long.MaxValue;
            return 0;
        }

        public override int Run(long tStart)
        {
            lock (sync)
            {
                if (!started)
                {
                    Start();
                }

                clock.Start();
            }

            return base.Run(tStart);
        }

        public override int Pause()
        {
            lock (sync)
            {
                clock.Stop();
                if (!started)
                {
                    Start();
                }
            }

            return base.Pause();
        }

        /// <summary>Ends the decoding; the position stays where it was (a run goes on from it).</summary>
        public override int Stop()
        {
            StopStreams();
            lock (sync)
            {
                clock.Reset();
                clockBase = position;
            }

            return base.Stop();
        }

        /// <summary>Moves the current and stop positions (clamped to the file); a running source decodes again from there.</summary>
        internal void SetPositions(long? current, long? stopAt)
        {
            bool restart;
            lock (sync)
            {
                long end = Duration > 0 ? Duration : long.MaxValue;
                stop = stopAt.HasValue ? Math.Min(Math.Max(0, stopAt.Value), end) : stop;
                if (!current.HasValue)
                {
                    return;
                }

                position = Math.Min(Math.Max(0, current.Value), end);
                restart = started;
            }

            if (restart)
            {
                bool running = clock.IsRunning;
                StopStreams();
                lock (sync)
                {
                    Start();
                    if (running)
                    {
                        clock.Start();
                    }
                }
            }
            else
            {
                lock (sync)
                {
                    clockBase = position;
                    clock.Reset();
                }
            }
        }

        /// <summary>The pace of the pushing: 2 sends twice as fast as real time.</summary>
        internal void SetRate(double value)
        {
            lock (sync)
            {
                clockBase = Now();
                bool running = clock.IsRunning;
                clock.Reset();
                if (running)
                {
                    clock.Start();
                }

                rate = value;
            }
        }

        private void AddVideo(int index, int width, int height, double fps)
        {
            int stride = (width * 3 + 3) & ~3;
            var header = new VideoInfoHeader
            {
                BitRate = (int)Math.Min(int.MaxValue, stride * height * 8 * fps),
                AvgTimePerFrame = (long)(10000000 / fps),
                BmiHeader = new BitmapInfoHeader { Size = Marshal.SizeOf(typeof(BitmapInfoHeader)), Width = width, Height = height, Planes = 1, BitCount = 24, ImageSize = stride * height },
            };
            var type = new AMMediaType { majorType = MediaType.Video, subType = MediaSubType.RGB24, formatType = FormatType.VideoInfo, fixedSizeSamples = true, sampleSize = stride * height };
            SetFormat(type, header);
            // Frames at the rate announced (ffmpeg's own is the stream's r_frame_rate), counted from the position set: frame
            // n is the picture at n / fps there, in a file of variable rate too.
            string args = "-map 0:" + index + " -vf fps=" + fps.ToString("R", CultureInfo.InvariantCulture) + ":start_time=0 -f rawvideo -pix_fmt bgr24";
            Add(new SourceStream { Name = "Video", Type = type, Arguments = args, Width = width, Height = height, Stride = stride, SampleSize = stride * height, SampleTime = header.AvgTimePerFrame });
        }

        private void AddAudio(int index, int sampleRate, int channels)
        {
            var format = new WaveFormatEx { wFormatTag = 1, nChannels = (short)channels, nSamplesPerSec = sampleRate, nAvgBytesPerSec = sampleRate * channels * 2, nBlockAlign = (short)(channels * 2), wBitsPerSample = 16 };
            var type = new AMMediaType { majorType = MediaType.Audio, subType = MediaSubType.PCM, formatType = FormatType.WaveEx, fixedSizeSamples = true, sampleSize = format.nBlockAlign };
            SetFormat(type, format);
            string args = "-map 0:" + index + " -f s16le -acodec pcm_s16le -ar " + sampleRate + " -ac " + channels;
            int samples = Math.Max(1, sampleRate / 10);
            Add(new SourceStream { Name = "Audio", Type = type, Arguments = args, SampleSize = samples * format.nBlockAlign, SampleTime = samples * 10000000L / Math.Max(1, sampleRate) });
        }

        private void Add(SourceStream stream)
        {
            int same = streams.FindAll(s => s.Name == stream.Name).Count;
            stream.Pin = new StandInPin(this, same == 0 ? stream.Name : stream.Name + " " + (same + 1), PinDirection.Output, stream.Type);
            streams.Add(stream);
            Pins.Add(stream.Pin);
        }

        private static void SetFormat(AMMediaType type, object format)
        {
            type.formatSize = Marshal.SizeOf(format);
            type.formatPtr = Marshal.AllocCoTaskMem(type.formatSize);
            Marshal.StructureToPtr(format, type.formatPtr, false);
        }

        /// <summary>The position the clock has reached: where the run started, plus the time run (by the rate).</summary>
        private long Now()
        {
            return clockBase + (long)(clock.Elapsed.Ticks * rate);
        }

        /// <summary>Starts an ffmpeg and a pushing thread for each connected stream, from the position (called under the lock).</summary>
        private void Start()
        {
            started = true;
            ended = false;
            clockBase = position;
            clock.Reset();
            int run = ++generation;
            var connected = streams.FindAll(s => s.Pin.ConnectedTo(out IPin peer) == 0 && peer != null);
            streamsRunning = connected.Count;
            if (connected.Count == 0 || position >= stop)
            {
                // Pins connected to nothing are played by the clock alone: the position moves to the end.
                streamsRunning = 1;
                idle = new Thread(() => Idle(run)) { IsBackground = true, Name = "File source clock" };
                idle.Start();
                return;
            }

            foreach (var stream in connected)
            {
                string seek = (position / 10000000.0).ToString("0.#######", CultureInfo.InvariantCulture);
                var startInfo = new ProcessStartInfo("ffmpeg", "-nostdin -v error -ss " + seek + " -i \"" + fileName + "\" " + stream.Arguments + " -")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true,
                };
                var process = Process.Start(startInfo);
                process.ErrorDataReceived += (s, e) => { };
                process.BeginErrorReadLine();
                long from = position;
                stream.Process = process;
                stream.Thread = new Thread(() => Push(stream, process, from, run)) { IsBackground = true, Name = "File source " + stream.Pin.QueryId(out string _) };
                stream.Thread.Start();
            }
        }

        /// <summary>Reads the stream's samples from its ffmpeg and sends each to the pin once the clock reaches its time.</summary>
        private void Push(SourceStream stream, Process process, long from, int run)
        {
            var data = new byte[stream.SampleSize];
            int rowSize = stream.Width * 3;
            var read = new byte[stream.Stride > 0 ? rowSize * stream.Height : stream.SampleSize];
            IntPtr buffer = Marshal.AllocHGlobal(stream.SampleSize);
            try
            {
                Stream output = process.StandardOutput.BaseStream;
                for (long n = 0; ; n++)
                {
                    int got = 0;
                    while (got < read.Length)
                    {
                        int count = output.Read(read, got, read.Length - got);
                        if (count <= 0)
                        {
                            break;
                        }

                        got += count;
                    }

                    long time = from + n * stream.SampleTime;
                    if (got == 0 || (stream.Stride > 0 && got < read.Length) || time >= StopPosition)
                    {
                        break;
                    }

                    // ffmpeg's rows are top-down and unpadded; DirectShow's RGB rows are bottom-up, 4-byte aligned.
                    if (stream.Stride > 0)
                    {
                        for (int y = 0; y < stream.Height; y++)
                        {
                            Buffer.BlockCopy(read, y * rowSize, data, (stream.Height - 1 - y) * stream.Stride, rowSize);
                        }
                    }
                    else
                    {
                        Buffer.BlockCopy(read, 0, data, 0, got);
                    }

                    while (true)
                    {
                        lock (sync)
                        {
                            if (run != generation || Now() >= time)
                            {
                                break;
                            }
                        }

                        Thread.Sleep(5);
                    }

                    int length = stream.Stride > 0 ? data.Length : got;
                    Marshal.Copy(data, 0, buffer, length);
                    lock (sync)
                    {
                        if (run != generation)
                        {
                            return;
                        }
                    }

                    stream.Pin.Deliver(buffer, length, time);
                    long end = time + (stream.Stride > 0 ? stream.SampleTime : stream.SampleTime * got / data.Length);
                    lock (sync)
                    {
                        if (run != generation)
                        {
                            return;
                        }

                        position = Math.Max(position, Math.Min(end, stop));
                    }
                }
            }
            catch (Exception)
            {
                // A killed ffmpeg (a stop or a seek) or a failing receiver ends the stream.
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }

            lock (sync)
            {
                if (run != generation || --streamsRunning > 0)
                {
                    return;
                }
            }

            End(run);
        }

        /// <summary>Moves the position with the clock up to the stop position (or the file's end), then ends the run.</summary>
        private void Idle(int run)
        {
            while (true)
            {
                lock (sync)
                {
                    if (run != generation)
                    {
                        return;
                    }

                    long now = Now();
                    position = Math.Max(position, Math.Min(now, stop));
                    if (now >= Math.Min(stop, Duration))
                    {
                        streamsRunning = 0;
                        break;
                    }
                }

                Thread.Sleep(10);
            }

            End(run);
        }

        /// <summary>Every stream of the run has ended: the position is at the end, and the graph is told.</summary>
        private void End(int run)
        {
            lock (sync)
            {
                if (run != generation)
                {
                    return;
                }

                ended = true;
                idle = null;
                position = Duration > 0 ? Math.Min(stop, Duration) : position;
            }

            Completed?.Invoke();
        }

        /// <summary>Kills the ffmpegs and waits a moment for their threads (not the calling one: a receiver may stop the graph).</summary>
        private void StopStreams()
        {
            var threads = new List<Thread>();
            lock (sync)
            {
                generation++;
                started = false;
                foreach (var stream in streams)
                {
                    try
                    {
                        if (stream.Process != null && !stream.Process.HasExited)
                        {
                            stream.Process.Kill();
                        }
                    }
                    catch (Exception)
                    {
                        // It ended meanwhile.
                    }

                    stream.Process?.Dispose();
                    stream.Process = null;
                    if (stream.Thread != null && stream.Thread != Thread.CurrentThread)
                    {
                        threads.Add(stream.Thread);
                    }

                    stream.Thread = null;
                }

                if (idle != null && idle != Thread.CurrentThread)
                {
                    threads.Add(idle);
                }

                idle = null;
            }

            foreach (var thread in threads)
            {
                thread.Join(1000);
            }
        }

        /// <summary>One stream of the file: its pin and media type, the ffmpeg output that decodes it, and the size and length of its samples.</summary>
        private class SourceStream
        {
            public string Name;
            public AMMediaType Type;
            public string Arguments;
            public int Width;
            public int Height;
            public int Stride;
            public int SampleSize;
            public long SampleTime;
            public StandInPin Pin;
            public Process Process;
            public Thread Thread;
        }
    }
}
