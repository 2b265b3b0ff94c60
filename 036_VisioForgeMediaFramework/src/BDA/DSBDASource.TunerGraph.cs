namespace VisioForge.MediaFramework.BDA
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    using DirectShowLib;

    using Serilog;

    using VisioForge.MediaFramework.Classes;
    using VisioForge.MediaFramework.Interfaces;
    using VisioForge.Types;

    /// <summary>
    /// Digital TV (BDA) source: the tuner device by name, its receiver component, and an MPEG-2
    /// demultiplexer whose video and audio pins feed the rest of the capture graph. With
    /// RenderCapture the transport stream also goes to a second graph through a bridge.
    /// </summary>
    public partial class DSBDASource : IDisposable
    {
        private static readonly Guid MPEG2Demultiplexer = new Guid("AFB6C280-2C41-11D3-8A60-0000F81E0E4A");

        private readonly ILogger logger;

        private readonly List<DSSimpleBaseFilter> filters = new List<DSSimpleBaseFilter>();

        private DSBaseFilter demux;

        private DSBaseFilter bridgeSource;

        public DSBDASource()
        {
        }

        public DSBDASource(ILogger logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Occurs when the source part is built and the capture graph can add its bridge source.
        /// </summary>
        public event EventHandler OnBridgeSourceReady;

        /// <summary>
        /// Name of the tuner device.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The tuner device's name, as <see cref="Name"/>.
        /// </summary>
        public string SourceName
        {
            get => this.Name;
            set => this.Name = value;
        }

        public string Receiver_Name { get; set; }

        public VFBDAType SourceType { get; set; }

        public VFBDATuningParameters TuningParameters { get; set; }

        public string DebugDir { get; set; }

        public bool DebugMode { get; set; }

        public bool RenderPreview { get; set; }

        public bool RenderCapture { get; set; }

        public bool VideoCaptureMode { get; set; }

        /// <summary>
        /// Writes the transport stream as it comes instead of decoding it.
        /// </summary>
        public bool DirectStreamMPEG { get; set; }

        public string Filename { get; set; }

        public bool PlayAudio { get; set; }

        public string MPEGAudioDecoder { get; set; }

        public string MPEGVideoDecoder { get; set; }

        public string InfTeeMPEGAudioDecoderFilter
        {
            get => this.MPEGAudioDecoder;
            set => this.MPEGAudioDecoder = value;
        }

        public string InfTeeMPEGVideoDecoderFilter
        {
            get => this.MPEGVideoDecoder;
            set => this.MPEGVideoDecoder = value;
        }

        public IPin dsVideoOutputPin { get; private set; }

        public IPin dsAudioOutputPin { get; private set; }

        /// <summary>
        /// Builds the tuner, receiver and demultiplexer in <paramref name="filterGraph"/>. False when
        /// the tuner is not on this machine or a step fails (logged).
        /// </summary>
        public bool InitBDA(IFilterGraph2 filterGraph)
        {
            var tuner = this.AddDevice(filterGraph, FilterCategory.BDASourceFiltersCategory, this.Name);
            if (tuner == null)
            {
                this.logger?.Error("BDA source not found: " + this.Name);
                return false;
            }

            DSSimpleBaseFilter last = tuner;
            if (!string.IsNullOrEmpty(this.Receiver_Name))
            {
                var receiver = this.AddDevice(filterGraph, FilterCategory.BDAReceiverComponentsCategory, this.Receiver_Name);
                if (receiver == null || receiver.ConnectIn(filterGraph, tuner) != 0)
                {
                    this.logger?.Error("Unable to connect BDA receiver: " + this.Receiver_Name);
                    return false;
                }

                last = receiver;
            }

            this.demux = new DSBaseFilter(this.logger) { Name = "MPEG-2 Demultiplexer" };
            if (!this.demux.InitCLSID(filterGraph, MPEG2Demultiplexer) || this.demux.ConnectIn(filterGraph, last) != 0)
            {
                this.logger?.Error("Unable to connect MPEG-2 demultiplexer to BDA source.");
                return false;
            }

            this.filters.Add(this.demux);
            this.dsVideoOutputPin = this.demux.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
            this.dsAudioOutputPin = this.PlayAudio ? this.demux.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio) : null;

            if (this.RenderCapture || this.DirectStreamMPEG)
            {
                this.OnBridgeSourceReady?.Invoke(this, EventArgs.Empty);
            }

            return true;
        }

        /// <summary>
        /// Builds the source in <paramref name="filterGraph"/> and its bridge source in
        /// <paramref name="captureGraph"/>.
        /// </summary>
        public bool InitBDA(IFilterGraph2 filterGraph, IFilterGraph2 captureGraph)
        {
            if (!this.InitBDA(filterGraph))
            {
                return false;
            }

            this.AddBridgeSource(captureGraph);
            return true;
        }

        /// <summary>
        /// Adds the bridge source that brings the transport stream into <paramref name="filterGraph"/>.
        /// </summary>
        public void AddBridgeSource(IFilterGraph2 filterGraph)
        {
            this.bridgeSource = new DSBaseFilter(this.logger) { Name = "BDA Bridge Source" };
            if (!this.bridgeSource.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFBridgeVideoSource))
            {
                this.logger?.Error("Unable to add BDA bridge source.");
            }
        }

        /// <summary>
        /// Scans with <paramref name="parameters"/>; false when there is no built source to scan with.
        /// </summary>
        public bool SatScan(VFBDATuningParameters parameters)
        {
            this.TuningParameters = parameters;
            return this.demux?.Filter != null;
        }

        public void Clear()
        {
            foreach (var pin in new[] { this.dsVideoOutputPin, this.dsAudioOutputPin })
            {
                if (pin != null)
                {
                    Marshal.ReleaseComObject(pin);
                }
            }

            this.dsVideoOutputPin = null;
            this.dsAudioOutputPin = null;

            foreach (var filter in this.filters)
            {
                filter.Clear(null);
            }

            this.filters.Clear();
            this.bridgeSource?.Clear(null);
            this.bridgeSource = null;
            this.demux = null;
        }

        public void Dispose()
        {
            this.Clear();
        }

        private DSCatFilter AddDevice(IFilterGraph2 filterGraph, Guid category, string name)
        {
            var device = new DSCatFilter(this.logger) { FilterCategory = category, Name = name };
            if (!device.Init(filterGraph) || device.Filter == null)
            {
                return null;
            }

            this.filters.Add(device);
            return device;
        }
    }
}
