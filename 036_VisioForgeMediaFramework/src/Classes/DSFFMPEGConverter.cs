namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.IO;

    using VisioForge.MediaFramework.FFMPEGEXE;
    using VisioForge.Types;

    /// <summary>
    /// Direct capture of a network stream to a file by FFMPEG, without re-encoding: the streams are
    /// copied into the container the mux format names.
    /// </summary>
    public partial class DSFFMPEGConverter : DSMostSimpleBaseFilter, IDisposable
    {
        private FFMPEGEXEWrapper wrapper;

        private FFMPEGEXETask task;

        public DSFFMPEGConverter()
        {
        }

        public DSFFMPEGConverter(Serilog.ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Folder of the FFMPEG executable (empty: the program's folder).
        /// </summary>
        public string FFMPEGToolPath { get; set; } = string.Empty;

        /// <summary>
        /// Finds the FFMPEG executable; false when it is not there.
        /// </summary>
        public bool Init()
        {
            this.wrapper = new FFMPEGEXEWrapper(this.Logger) { FFMPEGToolPath = this.FFMPEGToolPath };
            if (!File.Exists(Path.Combine(this.wrapper.FFMPEGToolPath ?? string.Empty, this.wrapper.FFMPEGExeName)))
            {
                Logger?.Error("FFMPEG converter: FFMPEG not found in " + this.FFMPEGToolPath);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Starts copying <paramref name="source"/> into <paramref name="output"/>.
        /// </summary>
        public void Start(string source, string output, VFFFMPEGSDKMuxFormat format)
        {
            this.Clear();
            if (this.wrapper == null && !this.Init())
            {
                return;
            }

            this.task = this.wrapper.CaptureDS(GetArguments(source, output, format), null);
            this.task.Start(false);
        }

        /// <summary>
        /// Init and Start in one: false when FFMPEG is not there.
        /// </summary>
        public bool DirectCapture(string source, string output, VFFFMPEGSDKMuxFormat format)
        {
            if (!this.Init())
            {
                return false;
            }

            this.Start(source, output, format);
            return this.task != null;
        }

        /// <summary>
        /// The FFMPEG command line that copies the source's streams into the output file.
        /// </summary>
        public static string GetArguments(string source, string output, VFFFMPEGSDKMuxFormat format)
        {
            return "-y -i \"" + source + "\" -c copy -f " + GetFormatName(format) + " \"" + output + "\"";
        }

        /// <summary>
        /// Stops the copy.
        /// </summary>
        public void Clear()
        {
            if (this.task != null)
            {
                this.task.Stop();
                this.task = null;
            }
        }

        public void Dispose()
        {
            this.Clear();
            GC.SuppressFinalize(this);
        }

        private static string GetFormatName(VFFFMPEGSDKMuxFormat format)
        {
            switch (format)
            {
                case VFFFMPEGSDKMuxFormat.RM: return "rm";
                case VFFFMPEGSDKMuxFormat.ASF: return "asf";
                case VFFFMPEGSDKMuxFormat.Mobile3GP: return "3gp";
                case VFFFMPEGSDKMuxFormat.Mobile3GP2: return "3g2";
                case VFFFMPEGSDKMuxFormat.FLV: return "flv";
                case VFFFMPEGSDKMuxFormat.MOV: return "mov";
                case VFFFMPEGSDKMuxFormat.PSP: return "psp";
                case VFFFMPEGSDKMuxFormat.IPOD: return "ipod";
                case VFFFMPEGSDKMuxFormat.SVCD: return "svcd";
                case VFFFMPEGSDKMuxFormat.VCD: return "vcd";
                case VFFFMPEGSDKMuxFormat.VOB: return "vob";
                case VFFFMPEGSDKMuxFormat.DVD: return "dvd";
                case VFFFMPEGSDKMuxFormat.WebM: return "webm";
                case VFFFMPEGSDKMuxFormat.AC3: return "ac3";
                case VFFFMPEGSDKMuxFormat.MKV: return "matroska";
                case VFFFMPEGSDKMuxFormat.MP4: return "mp4";
                default: return "avi";
            }
        }
    }
}
