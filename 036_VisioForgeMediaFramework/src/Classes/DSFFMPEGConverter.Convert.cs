namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;

    using VisioForge.MediaFramework.FFMPEGCore;
    using VisioForge.MediaFramework.FFMPEGEXE;
    using VisioForge.Types;

    /// <summary>
    /// The FFMPEG edit slave's conversion (Convert): the source files' mapped streams into the output file with the
    /// profile's format and encoders and the filter chains, run by the ffmpeg executable (found as
    /// FFMpegArgumentProcessor finds it: its BinaryFolder setting, else the PATH). Unless the video is copied, the first
    /// mapped video stream is decoded to raw RGB32 frames (the fourth byte unused), each handed to OnVideoFrameBufferRAW (whose handlers may
    /// change it) and then encoded with the other mapped streams; progress from the encoder's time, OnStop at the end.
    /// </summary>
    public partial class DSFFMPEGConverter
    {
        private readonly object processLock = new object();

        private Process decoder;

        private Process encoder;

        private Thread convertThread;

        private volatile bool stopping;

        public event EventHandler<VideoFrameRAWBufferEventArgs> OnVideoFrameBufferRAW;

        public event EventHandler<ProgressEventArgs> OnProgress;

        public event EventHandler<ErrorsEventArgs> OnError;

        public event EventHandler<EventArgs> OnStop;

        /// <summary>
        /// Starts the conversion on a thread of its own; OnStop tells its end.
        /// </summary>
        public void Convert(FFConverterParams param)
        {
            this.Stop();
            this.stopping = false;
            this.convertThread = new Thread(() => this.Run(param)) { IsBackground = true, Name = "FFMPEG converter" };
            this.convertThread.Start();
        }

        /// <summary>
        /// Ends a running conversion: the output keeps what was encoded so far.
        /// </summary>
        public void Stop()
        {
            this.stopping = true;
            lock (this.processLock)
            {
                try
                {
                    // Without its decoder the frame pipe ends and the encoder finishes the file; without a frame pipe
                    // ffmpeg reads its keys from its input: "q" ends it.
                    if (this.decoder != null && !this.decoder.HasExited)
                    {
                        this.decoder.Kill();
                    }
                    else if (this.decoder == null && this.encoder != null && !this.encoder.HasExited)
                    {
                        this.encoder.StandardInput.Write("q");
                        this.encoder.StandardInput.Flush();
                    }
                }
                catch (Exception)
                {
                    // The process has ended meanwhile.
                }
            }

            if (this.convertThread != null && this.convertThread != Thread.CurrentThread)
            {
                this.convertThread.Join(30000);
            }

            this.convertThread = null;
        }

        /// <summary>
        /// The output part of the command line: the complex and audio filters, the profile's format and encoders, the
        /// output file (the video filters run where the video is decoded, before the frame handlers).
        /// </summary>
        public static string GetOutputArguments(FFConverterParams param)
        {
            var profile = param.Profile ?? new FFConverterProfile(VFFFMPEGSDKProfile.Custom);
            var args = new StringBuilder();
            bool copyVideo = IsVideoCopied(profile);
            bool copyAudio = profile.Profile == VFFFMPEGSDKProfile.Custom && (profile.CopyAudio == 1 || profile.AudioEncoder == VFFFMPEGSDKAudioEncoder.Copy);
            if (!string.IsNullOrEmpty(param.ComplexFilters))
            {
                args.Append(" -filter_complex \"" + param.ComplexFilters + "\"");
            }

            if (!copyAudio && !string.IsNullOrEmpty(param.AudioFilters))
            {
                args.Append(" -af \"" + AudioFilterChain(param.AudioFilters) + "\"");
            }

            args.Append(" " + (profile.Profile == VFFFMPEGSDKProfile.Custom ? CustomArguments(profile, copyVideo, copyAudio) : PresetArguments(profile.Profile)));
            return args.ToString().Trim() + " \"" + param.DestFile + "\"";
        }

        private static bool IsVideoCopied(FFConverterProfile profile)
        {
            return profile.Profile == VFFFMPEGSDKProfile.Custom && (profile.CopyVideo == 1 || profile.VideoEncoder == VFFFMPEGSDKVideoEncoder.Copy);
        }

        /// <summary>
        /// The slave's audio chain in ffmpeg's filter names: its sox volume and echo items become volume and aecho.
        /// </summary>
        private static string AudioFilterChain(string filters)
        {
            return string.Join(", ", filters.Split(',').Select(f => f.Trim()).Select(f =>
                f.StartsWith("sox=vol ", StringComparison.Ordinal) ? "volume=" + f.Substring(8).Trim()
                : f.StartsWith("sox=echo ", StringComparison.Ordinal) ? "aecho=" + string.Join(":", f.Substring(9).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                : f));
        }

        private static string CustomArguments(FFConverterProfile p, bool copyVideo, bool copyAudio)
        {
            var args = new List<string>();
            if (p.Format != VFFFMPEGSDKMuxFormat.None)
            {
                args.Add("-f " + GetFormatName(p.Format));
            }

            if (copyVideo)
            {
                args.Add("-c:v copy");
            }
            else
            {
                args.Add("-c:v " + VideoEncoderName(p.VideoEncoder));
                AddIf(args, p.VideoBitrate > 0, "-b:v " + p.VideoBitrate + "k");
                AddIf(args, p.VideoBitrateMin > 0, "-minrate " + p.VideoBitrateMin + "k");
                AddIf(args, p.VideoBitrateMax > 0, "-maxrate " + p.VideoBitrateMax + "k");
                AddIf(args, p.VideoBufferSize > 0, "-bufsize " + p.VideoBufferSize + "k");
                AddIf(args, p.VideoWidth > 0 && p.VideoHeight > 0, "-s " + p.VideoWidth + "x" + p.VideoHeight);
                AddIf(args, p.VideoFrameRate != VFFFMPEGSDKFrameRate.frOriginal, "-r " + FrameRateText(p.VideoFrameRate));
                AddIf(args, p.VideoAspectRatio == VFFFMPEGSDKAspectRatio.AR_43, "-aspect 4:3");
            }

            if (copyAudio)
            {
                args.Add("-c:a copy");
            }
            else if (p.AudioEncoder == VFFFMPEGSDKAudioEncoder.Disabled)
            {
                args.Add("-an");
            }
            else
            {
                args.Add("-c:a " + AudioEncoderName(p.AudioEncoder));
                AddIf(args, p.AudioBitrate > 0, "-b:a " + p.AudioBitrate.ToString("0.###", CultureInfo.InvariantCulture) + "k");
                AddIf(args, p.AudioSampleRate > 0, "-ar " + p.AudioSampleRate);
                args.Add("-ac " + (p.AudioChannels == VFFFMPEGSDKAudioChannels.Stereo ? 2 : 1));
            }

            return string.Join(" ", args);
        }

        private static void AddIf(List<string> args, bool condition, string arg)
        {
            if (condition)
            {
                args.Add(arg);
            }
        }

        private static string PresetArguments(VFFFMPEGSDKProfile profile)
        {
            const string H264 = "-c:v libx264 -pix_fmt yuv420p", AAC = "-c:a aac";
            string Mp4(string format, string size) => "-f " + format + " " + H264 + (size == null ? string.Empty : " -s " + size) + " " + AAC;
            switch (profile)
            {
                case VFFFMPEGSDKProfile.MP4: return Mp4("mp4", null);
                case VFFFMPEGSDKProfile.MKV: return Mp4("matroska", null);
                case VFFFMPEGSDKProfile.DVD_PAL: return "-target pal-dvd";
                case VFFFMPEGSDKProfile.DVD_NTSC: return "-target ntsc-dvd";
                case VFFFMPEGSDKProfile.FLV: return "-f flv -c:v flv -c:a libmp3lame -ar 44100";
                case VFFFMPEGSDKProfile.MOV: return Mp4("mov", null);
                case VFFFMPEGSDKProfile.IPad: return Mp4("mp4", "1024x768");
                case VFFFMPEGSDKProfile.IPad_720p: return Mp4("mp4", "1280x720");
                case VFFFMPEGSDKProfile.IPad_1080p: return Mp4("mp4", "1920x1080");
                case VFFFMPEGSDKProfile.IPhone_H264: return Mp4("mp4", "480x320");
                case VFFFMPEGSDKProfile.IPhone_H264_TV: return Mp4("mp4", "640x480");
                case VFFFMPEGSDKProfile.IPod_Low: return Mp4("ipod", "320x240");
                case VFFFMPEGSDKProfile.IPod_Normal: return Mp4("ipod", "480x320");
                case VFFFMPEGSDKProfile.IPod_High: return Mp4("ipod", "640x480");
                case VFFFMPEGSDKProfile.Zune_MPEG4: return "-f mp4 -c:v mpeg4 -s 320x240 " + AAC;
                case VFFFMPEGSDKProfile.Zune_H264: return Mp4("mp4", "320x240");
                case VFFFMPEGSDKProfile.Zune_WMV: return "-f asf -c:v wmv2 -s 320x240 -c:a wmav2";
                case VFFFMPEGSDKProfile.PSP_MPEG4: return "-f psp -c:v mpeg4 -s 320x240 " + AAC + " -ar 48000";
                case VFFFMPEGSDKProfile.PSP_H264: return Mp4("psp", "320x240") + " -ar 48000";
                case VFFFMPEGSDKProfile.PSP_H264_HQ: return Mp4("psp", "480x272") + " -ar 48000";
                case VFFFMPEGSDKProfile.Mobile_3GP: return "-f 3gp -c:v h263 -s 176x144 " + AAC + " -ar 8000 -ac 1";
                case VFFFMPEGSDKProfile.Mobile_3GP2: return "-f 3g2 -c:v mpeg4 -s 176x144 " + AAC + " -ar 22050";
                case VFFFMPEGSDKProfile.Mobile_3GP2_HQ: return "-f 3g2 -c:v mpeg4 -s 352x288 " + AAC + " -ar 44100";
                case VFFFMPEGSDKProfile.PS3: return Mp4("mp4", null);
                case VFFFMPEGSDKProfile.PS3_720p: return Mp4("mp4", "1280x720");
                case VFFFMPEGSDKProfile.PS3_1080p: return Mp4("mp4", "1920x1080");
                case VFFFMPEGSDKProfile.XBox_MPEG2_MCE: return "-f dvd -c:v mpeg2video -c:a ac3";
                case VFFFMPEGSDKProfile.XBox_H264: return Mp4("mp4", null);
                case VFFFMPEGSDKProfile.AppleTV_H264_320p: return Mp4("mp4", "568x320");
                case VFFFMPEGSDKProfile.AppleTV_H264_480p: return Mp4("mp4", "854x480");
                case VFFFMPEGSDKProfile.AppleTV_H264_720p: return Mp4("mp4", "1280x720");
                case VFFFMPEGSDKProfile.AppleTV_H264_1080p: return Mp4("mp4", "1920x1080");
                case VFFFMPEGSDKProfile.AppleTV_MPEG4_320p: return "-f mp4 -c:v mpeg4 -s 568x320 " + AAC;
                case VFFFMPEGSDKProfile.WebM_720p: return "-f webm -c:v libvpx -s 1280x720 -c:a libvorbis";
                case VFFFMPEGSDKProfile.WebM_1080p: return "-f webm -c:v libvpx -s 1920x1080 -c:a libvorbis";
                default: return "-f webm -c:v libvpx -c:a libvorbis";
            }
        }

        private static string VideoEncoderName(VFFFMPEGSDKVideoEncoder encoder)
        {
            switch (encoder)
            {
                case VFFFMPEGSDKVideoEncoder.H263: return "h263";
                case VFFFMPEGSDKVideoEncoder.H264: return "libx264 -pix_fmt yuv420p";
                case VFFFMPEGSDKVideoEncoder.WMV2: return "wmv2";
                case VFFFMPEGSDKVideoEncoder.MPEG2VIDEO: return "mpeg2video";
                case VFFFMPEGSDKVideoEncoder.MSMPEGV3: return "msmpeg4";
                case VFFFMPEGSDKVideoEncoder.RV20: return "rv20";
                case VFFFMPEGSDKVideoEncoder.XVID: return "mpeg4 -vtag xvid";
                case VFFFMPEGSDKVideoEncoder.FLV: return "flv";
                case VFFFMPEGSDKVideoEncoder.VP8: return "libvpx";
                default: return "mpeg4";
            }
        }

        private static string AudioEncoderName(VFFFMPEGSDKAudioEncoder encoder)
        {
            switch (encoder)
            {
                case VFFFMPEGSDKAudioEncoder.WMAV2: return "wmav2";
                case VFFFMPEGSDKAudioEncoder.AC3: return "ac3";
                case VFFFMPEGSDKAudioEncoder.MP2: return "mp2";
                case VFFFMPEGSDKAudioEncoder.MP3: return "libmp3lame";
                case VFFFMPEGSDKAudioEncoder.PCM_S16LE: return "pcm_s16le";
                case VFFFMPEGSDKAudioEncoder.RA1: return "real_144";
                case VFFFMPEGSDKAudioEncoder.AMR_NB: return "libopencore_amrnb";
                case VFFFMPEGSDKAudioEncoder.Vorbis: return "libvorbis";
                default: return "aac";
            }
        }

        private static string FrameRateText(VFFFMPEGSDKFrameRate rate)
        {
            switch (rate)
            {
                case VFFFMPEGSDKFrameRate.fr1499: return "15000/1001";
                case VFFFMPEGSDKFrameRate.fr20: return "20";
                case VFFFMPEGSDKFrameRate.fr2397: return "24000/1001";
                case VFFFMPEGSDKFrameRate.fr24: return "24";
                case VFFFMPEGSDKFrameRate.fr25: return "25";
                case VFFFMPEGSDKFrameRate.fr2997: return "30000/1001";
                default: return "30";
            }
        }

        private void Run(FFConverterParams param)
        {
            try
            {
                var files = param.SourceFiles.Files;
                var probes = files.Select(f => FFProbe.AnalyseAsync(f).Result).ToList();
                double duration = probes.Select(p => p.Duration.TotalSeconds).DefaultIfEmpty(0).Max();

                // "file:stream" pairs; stream -1 (or no mapping) takes every stream of the file.
                var maps = new List<int[]>();
                foreach (var pair in (param.StreamMapping ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var parts = pair.Split(':');
                    maps.Add(new[] { int.Parse(parts[0], CultureInfo.InvariantCulture), int.Parse(parts[1], CultureInfo.InvariantCulture) });
                }

                if (maps.Count == 0)
                {
                    maps.AddRange(files.Select((f, i) => new[] { i, -1 }));
                }

                maps = maps.SelectMany(m => m[1] >= 0 || m[0] >= probes.Count ? new[] { m }
                    : probes[m[0]].VideoStreams.Select(v => v.Index).Concat(probes[m[0]].AudioStreams.Select(a => a.Index)).OrderBy(i => i).Select(i => new[] { m[0], i })).ToList();

                var piped = IsVideoCopied(param.Profile ?? new FFConverterProfile(VFFFMPEGSDKProfile.Custom)) ? null
                    : maps.FirstOrDefault(m => m[0] < probes.Count && probes[m[0]].VideoStreams.Any(v => v.Index == m[1]));
                var video = piped == null ? null : probes[piped[0]].VideoStreams.First(v => v.Index == piped[1]);
                double fps = video == null || video.FrameRate <= 0 ? 25 : video.FrameRate;
                string rate = fps.ToString("0.######", CultureInfo.InvariantCulture);

                var input = new StringBuilder();
                foreach (var file in files)
                {
                    input.Append("-i \"" + file + "\" ");
                }

                int offset = video == null ? 0 : 1;
                // The output ends with the piped video (where Stop ends it too).
                var mapping = string.Concat(maps.Select(m => m == piped ? "-map 0:0 " : "-map " + (m[0] + offset) + ":" + m[1] + "? ")) + (video == null ? string.Empty : "-shortest ");
                int passes = param.Profile?.Profile == VFFFMPEGSDKProfile.Custom && param.Profile.Pass == 2 ? 2 : 1;
                string passLog = Path.Combine(Path.GetTempPath(), "ffconverter" + Guid.NewGuid().ToString("N"));
                string output = GetOutputArguments(param);
                for (int pass = 1; pass <= passes && !this.stopping; pass++)
                {
                    string passArgs = passes == 1 ? output
                        : pass == 1 ? "-pass 1 -passlogfile \"" + passLog + "\" -an " + output.Substring(0, output.LastIndexOf(" \"", StringComparison.Ordinal)) + " -f null -"
                        : "-pass 2 -passlogfile \"" + passLog + "\" " + output;
                    string decodeArgs = piped == null ? null
                        : "-nostdin -hide_banner -nostats -i \"" + files[piped[0]] + "\" -map 0:" + piped[1] + " -an"
                        + (string.IsNullOrEmpty(param.VideoFilters) ? string.Empty : " -vf \"" + param.VideoFilters + "\"") + " -f rawvideo -pix_fmt bgr0 -r " + rate + " pipe:1";
                    this.RunPass(decodeArgs, input + mapping + passArgs, rate, fps, duration, pass - 1, passes);
                }

                foreach (var log in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(passLog) + "*"))
                {
                    File.Delete(log);
                }
            }
            catch (Exception ex)
            {
                this.RaiseError(ex.InnerException?.Message ?? ex.Message);
            }

            this.OnStop?.Invoke(this, EventArgs.Empty);
        }

        private static Process StartProcess(string arguments, bool output)
        {
            return Process.Start(new ProcessStartInfo(FFMpegArgumentProcessor.GetBinary("ffmpeg"), arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardInput = !output,
                RedirectStandardOutput = output,
                RedirectStandardError = true,
            });
        }

        /// <summary>
        /// One encoder run: frames from the decoder (at their size after the video filters, which the decoder names in
        /// its output stream's line) through OnVideoFrameBufferRAW to the encoder when there is a piped video stream;
        /// progress as the encoder's time against the sources' duration.
        /// </summary>
        private void RunPass(string decodeArgs, string encodeArgs, string rate, double fps, double duration, int pass, int passes)
        {
            string lastError = null;
            int width = 0, height = 0;
            if (decodeArgs != null)
            {
                var sized = new ManualResetEvent(false);
                bool output = false;
                lock (this.processLock)
                {
                    this.decoder = StartProcess(decodeArgs, true);
                }

                this.decoder.ErrorDataReceived += (s, e) =>
                {
                    output |= e.Data?.StartsWith("Output #0", StringComparison.Ordinal) == true;
                    var size = output && width == 0 ? Regex.Match(e.Data ?? string.Empty, @"Video: rawvideo.*?, (\d+)x(\d+)") : Match.Empty;
                    if (size.Success)
                    {
                        width = int.Parse(size.Groups[1].Value, CultureInfo.InvariantCulture);
                        height = int.Parse(size.Groups[2].Value, CultureInfo.InvariantCulture);
                    }

                    lastError = e.Data ?? lastError;
                    if (size.Success || e.Data == null)
                    {
                        sized.Set();
                    }
                };
                this.decoder.BeginErrorReadLine();
                sized.WaitOne();
                if (width == 0)
                {
                    this.decoder.WaitForExit();
                    throw new InvalidOperationException("FFMPEG error " + this.decoder.ExitCode + ": " + lastError);
                }

                encodeArgs = "-f rawvideo -pix_fmt bgr0 -s " + width + "x" + height + " -r " + rate + " -i pipe:0 " + encodeArgs;
            }

            lock (this.processLock)
            {
                this.encoder = StartProcess("-y -hide_banner -v error -nostats -progress pipe:2 " + encodeArgs, false);
            }

            this.encoder.ErrorDataReceived += (s, e) =>
            {
                var progress = FFMpegConvertProgressEventArgs.Parse(e.Data);
                if (progress != null && duration > 0)
                {
                    double done = Math.Min(1, progress.Processed.TotalSeconds / duration);
                    this.OnProgress?.Invoke(this, new ProgressEventArgs((int)(((pass + done) * 100) / passes)));
                }
                else if (!string.IsNullOrEmpty(e.Data) && !e.Data.Contains("="))
                {
                    lastError = e.Data;
                }
            };
            this.encoder.BeginErrorReadLine();
            if (this.decoder != null)
            {
                this.PipeFrames(width, height, fps);
                try
                {
                    // The encoder may have ended first (an error, or Stop): nothing reads the decoder any more.
                    if (!this.decoder.HasExited)
                    {
                        this.decoder.Kill();
                    }
                }
                catch (Exception)
                {
                    // It has ended meanwhile.
                }
            }

            this.encoder.WaitForExit();
            this.decoder?.WaitForExit();
            if (this.encoder.ExitCode != 0 && !this.stopping)
            {
                this.RaiseError("FFMPEG error " + this.encoder.ExitCode + ": " + lastError);
            }

            lock (this.processLock)
            {
                this.encoder.Dispose();
                this.decoder?.Dispose();
                this.encoder = this.decoder = null;
            }
        }

        private void PipeFrames(int width, int height, double fps)
        {
            int size = width * height * 4;
            var frame = new byte[size];
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                var source = this.decoder.StandardOutput.BaseStream;
                var target = this.encoder.StandardInput.BaseStream;
                for (long index = 0; !this.stopping; index++)
                {
                    int read = 0;
                    for (int n; read < size && (n = source.Read(frame, read, size - read)) > 0;)
                    {
                        read += n;
                    }

                    if (read < size)
                    {
                        break;
                    }

                    if (this.OnVideoFrameBufferRAW != null)
                    {
                        Marshal.Copy(frame, 0, buffer, size);
                        this.OnVideoFrameBufferRAW(this, new VideoFrameRAWBufferEventArgs(buffer, width, height, PixelFormat.Format32bppRgb, (long)(index * 1000 / fps), (long)((index + 1) * 1000 / fps)));
                        Marshal.Copy(buffer, frame, 0, size);
                    }

                    target.Write(frame, 0, size);
                }
            }
            catch (IOException)
            {
                // The encoder has ended.
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
                try
                {
                    this.encoder.StandardInput.Close();
                }
                catch (Exception)
                {
                    // Closed by Stop already.
                }
            }
        }

        private void RaiseError(string message)
        {
            this.Logger?.Error(message);
            this.OnError?.Invoke(this, new ErrorsEventArgs(DebugLevel.Debug_Level_Error, message));
        }
    }
}
