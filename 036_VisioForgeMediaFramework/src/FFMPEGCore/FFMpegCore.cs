using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Newtonsoft.Json.Linq;

using VisioForge.MediaFramework.FFMPEGCore.Arguments;
using VisioForge.MediaFramework.FFMPEGCore.Pipes;

namespace VisioForge.MediaFramework.FFMPEGCore
{
    /// <summary>
    /// One plain argument text.
    /// </summary>
    internal class CustomArgument : IArgument
    {
        public CustomArgument(string text)
        {
            this.Text = text;
        }

        public string Text { get; }
    }

    /// <summary>
    /// Options of an input or an output; each call appends its argument.
    /// </summary>
    public class FFMpegArgumentOptions : FFMpegOptionsBase
    {
        public FFMpegArgumentOptions Seek(TimeSpan? seekTo)
        {
            return seekTo.HasValue ? this.WithCustomArgument("-ss " + FormatTime(seekTo.Value)) : this;
        }

        public FFMpegArgumentOptions WithDuration(TimeSpan? duration)
        {
            return duration.HasValue ? this.WithCustomArgument("-t " + FormatTime(duration.Value)) : this;
        }

        public FFMpegArgumentOptions WithCustomArgument(string argument)
        {
            this.ArgumentList.Add(new CustomArgument(argument));
            return this;
        }

        internal string Text => string.Join(" ", this.ArgumentList.Select(a => a.Text));

        internal static string FormatTime(TimeSpan time)
        {
            return time.TotalSeconds.ToString("0.###", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// An ffmpeg command line: input file with its options, and the raw video pipe of a preview as output.
    /// </summary>
    public class FFMpegArguments
    {
        private readonly FFMpegArgumentOptions inputOptions = new FFMpegArgumentOptions();

        private readonly FFMpegArgumentOptions outputOptions = new FFMpegArgumentOptions();

        private string inputFile;

        private FFMpegArguments()
        {
        }

        public FFMpegPreview Preview { get; private set; }

        public static FFMpegArguments FromFileInput(string filePath, bool verifyExists = true, Action<FFMpegArgumentOptions> addArguments = null)
        {
            if (verifyExists && !File.Exists(filePath))
            {
                throw new FileNotFoundException("Input file not found", filePath);
            }

            var arguments = new FFMpegArguments { inputFile = filePath };
            addArguments?.Invoke(arguments.inputOptions);
            return arguments;
        }

        /// <summary>
        /// Sends the decoded frames to the preview through standard output.
        /// </summary>
        public FFMpegArguments SetPreview(FFMpegPreview preview)
        {
            this.Preview = preview;
            preview.GetArgs()(this.outputOptions);
            return this;
        }

        public string Text
        {
            get
            {
                string input = this.inputOptions.Text;
                string output = this.outputOptions.Text;
                return (input.Length > 0 ? input + " " : string.Empty) + "-i \"" + this.inputFile + "\" " + (output.Length > 0 ? output + " " : string.Empty) + (this.Preview != null ? "pipe:1" : "-f null -");
            }
        }
    }

    /// <summary>
    /// Runs ffmpeg (found on the PATH or in <see cref="BinaryFolder"/>) with the arguments.
    /// </summary>
    public class FFMpegArgumentProcessor
    {
        private readonly FFMpegArguments arguments;

        public FFMpegArgumentProcessor(FFMpegArguments arguments)
        {
            this.arguments = arguments;
        }

        public static string BinaryFolder { get; set; } = string.Empty;

        internal static string GetBinary(string name)
        {
            string fileName = Environment.OSVersion.Platform == PlatformID.Win32NT ? name + ".exe" : name;
            return string.IsNullOrEmpty(BinaryFolder) ? fileName : Path.Combine(BinaryFolder, fileName);
        }

        /// <summary>
        /// Runs ffmpeg to its end; true when it exits with 0.
        /// </summary>
        public async Task<bool> ProcessAsynchronously()
        {
            var startInfo = new ProcessStartInfo(GetBinary("ffmpeg"), "-hide_banner -loglevel error " + this.arguments.Text)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                CreateNoWindow = true,
            };

            using (var process = Process.Start(startInfo))
            {
                var errors = process.StandardError.ReadToEndAsync();
                var sink = this.arguments.Preview?.GetSink();
                if (sink != null)
                {
                    await sink.ReadAsync(process.StandardOutput.BaseStream, CancellationToken.None);
                }
                else
                {
                    await process.StandardOutput.ReadToEndAsync();
                }

                await errors;
                await Task.Run(() => process.WaitForExit());
                return process.ExitCode == 0;
            }
        }
    }

    /// <summary>
    /// Media information read with ffprobe's JSON output.
    /// </summary>
    public static class FFProbe
    {
        public static async Task<IMediaAnalysis> AnalyseAsync(string filePath)
        {
            var startInfo = new ProcessStartInfo(FFMpegArgumentProcessor.GetBinary("ffprobe"), "-loglevel error -print_format json -show_format -show_streams \"" + filePath + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true,
            };

            using (var process = Process.Start(startInfo))
            {
                string output = await process.StandardOutput.ReadToEndAsync();
                await Task.Run(() => process.WaitForExit());
                return Parse(filePath, output);
            }
        }

        /// <summary>
        /// Reads ffprobe's JSON (format and streams) into a media analysis.
        /// </summary>
        public static IMediaAnalysis Parse(string filePath, string json)
        {
            var root = JObject.Parse(string.IsNullOrWhiteSpace(json) ? "{}" : json);
            var analysis = new MediaAnalysis(filePath);

            var format = root["format"];
            if (format != null)
            {
                analysis.Format.FormatName = (string)format["format_name"];
                analysis.Format.Duration = ParseSeconds((string)format["duration"]);
                analysis.Format.BitRate = ParseLong((string)format["bit_rate"]);
                analysis.Format.StreamCount = (int?)format["nb_streams"] ?? 0;
            }

            foreach (var stream in root["streams"] ?? new JArray())
            {
                string codecType = (string)stream["codec_type"];
                if (codecType == "video")
                {
                    analysis.VideoStreams.Add(new VideoStream
                    {
                        Index = (int?)stream["index"] ?? 0,
                        CodecName = (string)stream["codec_name"],
                        Width = (int?)stream["width"] ?? 0,
                        Height = (int?)stream["height"] ?? 0,
                        FrameRate = ParseRate((string)stream["avg_frame_rate"]),
                        PixelFormat = (string)stream["pix_fmt"],
                        Duration = ParseSeconds((string)stream["duration"]),
                        BitRate = ParseLong((string)stream["bit_rate"]),
                    });
                }
                else if (codecType == "audio")
                {
                    analysis.AudioStreams.Add(new AudioStream
                    {
                        Index = (int?)stream["index"] ?? 0,
                        CodecName = (string)stream["codec_name"],
                        SampleRateHz = (int)ParseLong((string)stream["sample_rate"]),
                        Channels = (int?)stream["channels"] ?? 0,
                        Duration = ParseSeconds((string)stream["duration"]),
                        BitRate = ParseLong((string)stream["bit_rate"]),
                    });
                }
            }

            return analysis;
        }

        private static TimeSpan ParseSeconds(string value)
        {
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds) ? TimeSpan.FromSeconds(seconds) : TimeSpan.Zero;
        }

        private static long ParseLong(string value)
        {
            return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out long result) ? result : 0;
        }

        private static double ParseRate(string value)
        {
            var parts = (value ?? string.Empty).Split('/');
            if (parts.Length == 2 && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double num) && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double den) && den != 0)
            {
                return num / den;
            }

            return 0;
        }
    }

    public class MediaAnalysis : IMediaAnalysis
    {
        public MediaAnalysis(string path)
        {
            this.Path = path;
            this.Extension = System.IO.Path.GetExtension(path);
        }

        public string Path { get; }

        public string Extension { get; }

        public TimeSpan Duration => new[] { this.Format.Duration, this.PrimaryVideoStream?.Duration ?? TimeSpan.Zero, this.PrimaryAudioStream?.Duration ?? TimeSpan.Zero }.Max();

        public MediaFormat Format { get; } = new MediaFormat();

        public AudioStream PrimaryAudioStream => this.AudioStreams.FirstOrDefault();

        public VideoStream PrimaryVideoStream => this.VideoStreams.FirstOrDefault();

        public List<VideoStream> VideoStreams { get; } = new List<VideoStream>();

        public List<AudioStream> AudioStreams { get; } = new List<AudioStream>();
    }

    public class MediaFormat
    {
        public string FormatName { get; set; }

        public TimeSpan Duration { get; set; }

        public long BitRate { get; set; }

        public int StreamCount { get; set; }
    }

    public class AudioStream
    {
        public int Index { get; set; }

        public string CodecName { get; set; }

        public int SampleRateHz { get; set; }

        public int Channels { get; set; }

        public TimeSpan Duration { get; set; }

        public long BitRate { get; set; }
    }

    public class VideoStream
    {
        public int Index { get; set; }

        public string CodecName { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public double FrameRate { get; set; }

        public string PixelFormat { get; set; }

        public TimeSpan Duration { get; set; }

        public long BitRate { get; set; }
    }
}

namespace VisioForge.MediaFramework.FFMPEGCore.Pipes
{
    /// <summary>
    /// Byte queue between a writer and a reader thread: Read waits until data is written or the
    /// stream is disposed (then it returns 0).
    /// </summary>
    public class SlidingStream : Stream
    {
        private readonly Queue<byte[]> pending = new Queue<byte[]>();

        private byte[] current;

        private int currentOffset;

        private bool closed;

        public override bool CanRead => true;

        public override bool CanSeek => false;

        public override bool CanWrite => true;

        public override long Length => throw new NotSupportedException();

        public override long Position
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (this.pending)
            {
                while (this.current == null)
                {
                    if (this.pending.Count > 0)
                    {
                        this.current = this.pending.Dequeue();
                        this.currentOffset = 0;
                    }
                    else if (this.closed)
                    {
                        return 0;
                    }
                    else
                    {
                        Monitor.Wait(this.pending);
                    }
                }

                int read = Math.Min(count, this.current.Length - this.currentOffset);
                Array.Copy(this.current, this.currentOffset, buffer, offset, read);
                this.currentOffset += read;
                if (this.currentOffset >= this.current.Length)
                {
                    this.current = null;
                }

                return read;
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (count <= 0)
            {
                return;
            }

            var copy = new byte[count];
            Array.Copy(buffer, offset, copy, 0, count);
            lock (this.pending)
            {
                this.pending.Enqueue(copy);
                Monitor.PulseAll(this.pending);
            }
        }

        public override void Flush()
        {
        }

        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

        public override void SetLength(long value) => throw new NotSupportedException();

        protected override void Dispose(bool disposing)
        {
            lock (this.pending)
            {
                this.closed = true;
                Monitor.PulseAll(this.pending);
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Copies what ffmpeg writes to its output pipe into a stream.
    /// </summary>
    public class StreamPipeSink : IPipeSink
    {
        public StreamPipeSink(Stream destination)
        {
            this.Destination = destination;
        }

        public Stream Destination { get; }

        public string Format { get; set; } = string.Empty;

        public Task ReadAsync(Stream inputStream, CancellationToken cancellationToken)
        {
            return inputStream.CopyToAsync(this.Destination, 81920, cancellationToken);
        }

        public string GetFormat() => this.Format;
    }
}
