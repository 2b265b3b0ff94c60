using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VisioForge.Controls.VideoCapture;
using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.Types.Sources;
using VisioForge.Types.VideoEffects;

namespace VisioForge.Controls.UI.WinForms
{
    /// <summary>
    /// Video capture panel: the preview is drawn in it, and every setting, call and event goes to the capture core
    /// made for it.
    /// </summary>
    public partial class VideoCapture : Panel, IVideoCaptureCore
    {
        /// <summary>
        /// The capture core, made with this panel as its host and kept for the panel's life.
        /// </summary>
        private readonly VideoCaptureCore Core;

        public VideoCapture()
        {
            this.Core = new VideoCaptureCore(this);

            // The key is applied to each frame before the effects, so the overlays stay unkeyed.
            this.Core.OnVideoFrameBufferBeforeEffects += (sender, e) => this.ChromaKey?.ApplyInPlace(e.Frame.Data, e.Frame.Width, e.Frame.Height);
        }

        /// <summary>
        /// Gets the core this panel forwards to.
        /// </summary>
        public VideoCaptureCore GetCore()
        {
            return this.Core;
        }

        #region Events

        public event EventHandler<ErrorsEventArgs> OnError
        {
            add { this.Core.OnError += value; }
            remove { this.Core.OnError -= value; }
        }

        public event EventHandler<EventArgs> OnStart
        {
            add { this.Core.OnStart += value; }
            remove { this.Core.OnStart -= value; }
        }

        public event EventHandler<EventArgs> OnStop
        {
            add { this.Core.OnStop += value; }
            remove { this.Core.OnStop -= value; }
        }

        #endregion

        #region Main

        [Category("Main")]
        public VFVideoCaptureMode Mode { get { return Core.Mode; } set { Core.Mode = value; } }

        [Category("Main")]
        public bool Debug_Mode { get { return Core.Debug_Mode; } set { Core.Debug_Mode = value; } }

        [Category("Main")]
        public string Debug_Dir { get { return Core.Debug_Dir; } set { Core.Debug_Dir = value; } }

        /// <summary>
        /// Sets the licence key the next Start checks.
        /// </summary>
        public void SetLicenseKey(string licenseKey)
        {
            Core.SetLicenseKey(licenseKey, string.Empty, string.Empty);
        }

        /// <summary>
        /// Starts the capture or preview of Mode.
        /// </summary>
        public void Start()
        {
            Core.Start();
        }

        /// <summary>
        /// Stops the capture or preview.
        /// </summary>
        public void Stop()
        {
            Core.Stop();
        }

        /// <summary>
        /// Gets the current frame.
        /// </summary>
        public Bitmap Frame_GetCurrent()
        {
            return Core.Frame_GetCurrent();
        }

        #endregion

        #region Video source

        [Category("Video source")]
        public List<VideoCaptureDeviceInfo> Video_CaptureDevicesInfo { get { return Core.Video_CaptureDevices(); } }

        [Category("Video source")]
        public string Video_CaptureDevice { get { return Core.Video_CaptureDevice; } set { Core.Video_CaptureDevice = value; } }

        [Category("Video source")]
        public bool Video_CaptureDevice_IsAudioSource { get { return Core.Video_CaptureDevice_IsAudioSource; } set { Core.Video_CaptureDevice_IsAudioSource = value; } }

        [Category("Video source")]
        public string Video_CaptureDevice_Format { get { return Core.Video_CaptureDevice_Format; } set { Core.Video_CaptureDevice_Format = value; } }

        [Category("Video source")]
        public bool Video_CaptureDevice_Format_UseBest { get { return Core.Video_CaptureDevice_Format_UseBest; } set { Core.Video_CaptureDevice_Format_UseBest = value; } }

        [Category("Video source")]
        public double Video_CaptureDevice_FrameRate { get { return Core.Video_CaptureDevice_FrameRate; } set { Core.Video_CaptureDevice_FrameRate = value; } }

        public void Video_CaptureDevice_Formats_Fill()
        {
            Core.Video_CaptureDevice_Formats_Fill();
        }

        public List<string> Video_CaptureDevice_Formats()
        {
            return Core.Video_CaptureDevice_Formats();
        }

        public void Video_CaptureDevice_FrameRates_Fill()
        {
            Core.Video_CaptureDevice_FrameRates_Fill();
        }

        public List<string> Video_CaptureDevice_FrameRates()
        {
            return Core.Video_CaptureDevice_FrameRates();
        }

        [Category("IP camera")]
        public IPCameraSourceSettings IP_Camera_Source { get { return Core.IP_Camera_Source; } set { Core.IP_Camera_Source = value; } }

        #endregion

        #region Audio source

        [Category("Audio source")]
        public List<AudioCaptureDeviceInfo> Audio_CaptureDevicesInfo { get { return Core.Audio_CaptureDevices(); } }

        [Category("Audio source")]
        public string Audio_CaptureDevice { get { return Core.Audio_CaptureDevice; } set { Core.Audio_CaptureDevice = value; } }

        [Category("Audio source")]
        public string Audio_CaptureDevice_Line { get { return Core.Audio_CaptureDevice_Line; } set { Core.Audio_CaptureDevice_Line = value; } }

        [Category("Audio source")]
        public string Audio_CaptureDevice_Format { get { return Core.Audio_CaptureDevice_Format; } set { Core.Audio_CaptureDevice_Format = value; } }

        [Category("Audio source")]
        public bool Audio_CaptureDevice_Format_UseBest { get { return Core.Audio_CaptureDevice_Format_UseBest; } set { Core.Audio_CaptureDevice_Format_UseBest = value; } }

        [Category("Audio output")]
        public bool Audio_PlayAudio { get { return Core.Audio_PlayAudio; } set { Core.Audio_PlayAudio = value; } }

        #endregion

        #region Effects

        [Category("Video effects")]
        public bool Video_Effects_Enabled { get { return Core.Video_Effects_Enabled; } set { Core.Video_Effects_Enabled = value; } }

        public void Video_Effects_Add(IVFVideoEffect effect)
        {
            Core.Video_Effects_Add(effect);
        }

        public IVFVideoEffect Video_Effects_Get(string name)
        {
            return Core.Video_Effects_Get(name);
        }

        public void Video_Effects_Clear()
        {
            Core.Video_Effects_Clear();
        }

        /// <summary>
        /// Chroma key of the preview and capture: the key colour's pixels show the key's picture. The Core's own
        /// ChromaKey is its GPU effect's settings, of another kind; this one the panel applies to the Core's frames.
        /// </summary>
        [Category("Video effects")]
        public MFPChromaKey ChromaKey { get; set; }

        [Category("Audio effects")]
        public bool Audio_Effects_Enabled { get { return Core.Audio_Effects_Enabled; } set { Core.Audio_Effects_Enabled = value; } }

        /// <summary>
        /// Removes the audio effects of every stream.
        /// </summary>
        public void Audio_Effects_Clear()
        {
            Core.Audio_Effects_Clear(-1);
        }

        #endregion

        /// <summary>
        /// Stops a running capture and releases the core, then the panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Core.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
