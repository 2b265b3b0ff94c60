namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using DirectShowLib;

    using Serilog;

    using VisioForge.MediaFramework.Interfaces;
    using VisioForge.Types;

    /// <summary>
    /// IP camera source through the FFMPEG network source filter: the URL (with login and password),
    /// the audio stream, a forced frame rate and the clock the filter stamps frames with.
    /// </summary>
    public partial class DSNetworkSourceFFMPEG : DSBaseFilter
    {
        private static readonly DSFilterInitInfo FFMPEGSource = new DSFilterInitInfo { Name = "VisioForge FFMPEG Source", CLSID = new Guid("1d141e19-e595-3a36-ac20-11889ca6f62d") };

        private IVFFFMPEGSource intf;

        private bool disposed;

        public DSNetworkSourceFFMPEG()
        {
            this.Name = FFMPEGSource.Name;
        }

        public DSNetworkSourceFFMPEG(ILogger logger)
            : base(logger)
        {
            this.Name = FFMPEGSource.Name;
        }

        /// <summary>
        /// Occurs when the source stops (it is cleared or its stream has ended).
        /// </summary>
        public event EventHandler OnStop;

        [Localizable(false)]
        public string URL { get; set; }

        [Localizable(false)]
        public string Username { get; set; }

        [Localizable(false)]
        public string Password { get; set; }

        public bool AudioCapture { get; set; }

        public VFIPSource SourceType { get; set; }

        /// <summary>
        /// Frame rate the source is forced to; 0 keeps the stream's.
        /// </summary>
        public double ForcedFrameRate { get; set; }

        /// <summary>
        /// The forced frame rate, as <see cref="ForcedFrameRate"/>.
        /// </summary>
        public double ForcedFramerate
        {
            get => this.ForcedFrameRate;
            set => this.ForcedFrameRate = value;
        }

        public char ForceFrameInstanceID { get; set; }

        public bool IndependentGraph { get; set; }

        public bool UseGraphClock { get; set; }

        public void SetSourceType(VFIPSource sourceType)
        {
            this.SourceType = sourceType;
        }

        public bool Init(IFilterGraph2 filterGraph)
        {
            return this.InitCLSID(filterGraph, FFMPEGSource);
        }

        public bool InitIntf()
        {
            this.intf = this.Filter as IVFFFMPEGSource;
            return this.intf != null;
        }

        /// <summary>
        /// Hands the settings to the filter and, with <paramref name="open"/>, opens the URL, after
        /// which the filter has its video (and audio) output pins.
        /// </summary>
        public bool Apply(bool open, IFilterGraph2 filterGraph)
        {
            if (this.intf == null)
            {
                return false;
            }

            this.intf.SetCredentials(this.Username ?? string.Empty, this.Password ?? string.Empty);
            this.intf.SetAudioEnabled(this.AudioCapture);
            this.intf.SetForcedFrameRate(this.ForcedFrameRate, this.IndependentGraph, this.ForceFrameInstanceID);
            this.intf.SetUseGraphClock(this.UseGraphClock);
            this.intf.SetSourceType((int)this.SourceType);

            if (!open)
            {
                return true;
            }

            int hr = (this.Filter as IFileSourceFilter)?.Load(this.URL, null) ?? -1;
            if (hr < 0)
            {
                this.Logger?.Error("Unable to open " + this.URL);
            }

            return hr >= 0;
        }

        public IPin FindPin(PinDirection direction, Guid majorType)
        {
            return this.GetFreePinByMediaType(direction, majorType);
        }

        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                this.Clear(null);
                this.disposed = true;
            }

            base.Dispose(disposing);
        }

        public override void Clear(List<IntPtr> dllCache)
        {
            bool wasRunning = this.Filter != null;
            this.intf = null;
            base.Clear(dllCache);

            if (wasRunning)
            {
                this.OnStop?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
