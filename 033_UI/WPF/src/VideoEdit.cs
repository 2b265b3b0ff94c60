using System;
using System.Windows.Controls;
using VisioForge.Controls.VideoCapture;
using VisioForge.Controls.VideoEdit;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;

namespace VisioForge.Controls.UI.WPF
{
    /// <summary>
    /// Video edit control for WPF: every call and event goes to the edit core made for it (the members 031 uses).
    /// </summary>
    public sealed class VideoEdit : Grid, IDisposable, IVideoEditCore
    {
        private readonly VideoEditCore Core;

        private VideoRendererSettingsWPF videoRenderer;

        /// <summary>
        /// Makes the edit core the control forwards to.
        /// </summary>
        public VideoEdit()
        {
            this.Core = new VideoEditCore();
            this.Video_Renderer = new VideoRendererSettingsWPF { Video_Renderer = VFVideoRendererWPF.WPF };
        }

        public VideoEditCore GetCore()
        {
            return this.Core;
        }

        public event EventHandler<ErrorsEventArgs> OnError
        {
            add { this.Core.OnError += value; }
            remove { this.Core.OnError -= value; }
        }

        public event EventHandler<ProgressEventArgs> OnProgress
        {
            add { this.Core.OnProgress += value; }
            remove { this.Core.OnProgress -= value; }
        }

        public event EventHandler<VideoEditStopEventArgs> OnStop
        {
            add { this.Core.OnStop += value; }
            remove { this.Core.OnStop -= value; }
        }

        public string Output_Filename
        {
            get { return this.Core.Output_Filename; }
            set { this.Core.Output_Filename = value; }
        }

        public IVFVCBaseOutput Output_Format
        {
            get { return this.Core.Output_Format; }
            set { this.Core.Output_Format = value; }
        }

        public VFVideoEditStatus Status
        {
            get { return this.Core.Status; }
        }

        /// <summary>
        /// The renderer settings, handed to the Core as they are.
        /// </summary>
        public VideoRendererSettingsWPF Video_Renderer
        {
            get { return this.videoRenderer; }
            set { this.videoRenderer = value; this.Core.Video_Renderer = value; }
        }

        public void SetLicenseKey(string licenseKey, string username, string email)
        {
            this.Core.SetLicenseKey(licenseKey, username, email);
        }

        public void Input_Clear_List()
        {
            this.Core.Input_Clear_List();
        }

        public bool Input_AddVideoFile(string filename)
        {
            return this.Core.Input_AddVideoFile(filename);
        }

        public bool Input_AddAudioFile(string filename, string connectedVideoFile = null)
        {
            return this.Core.Input_AddAudioFile(filename, connectedVideoFile);
        }

        /// <summary>
        /// Starts the job.
        /// </summary>
        public void Start()
        {
            this.Core.Start();
        }

        /// <summary>
        /// Stops the job.
        /// </summary>
        public void Stop()
        {
            this.Core.Stop();
        }

        /// <summary>
        /// Whether the NVENC H264 encoder is there and its GPU can encode (the same filter the capture core probes).
        /// </summary>
        public static bool Filter_Supported_NVENC()
        {
            return VideoCaptureCore.Filter_Supported_NVENC(out _);
        }

        /// <summary>
        /// Stops a running job and releases the core.
        /// </summary>
        public void Dispose()
        {
            this.Core.Dispose();
        }
    }
}
