namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;

    using DirectShowLib;

    using VisioForge.Shared.Decklink.DirectShow;
    using VisioForge.Types;

    /// <summary>
    /// Output to a Decklink card: the Decklink video renderer (after a DV encoder when the card
    /// takes DV) and audio renderer, with the card's output settings handed over through its I/O
    /// control interface.
    /// </summary>
    public partial class DSDecklinkRenderer : DSMostSimpleBaseFilter, IDisposable
    {
        // The card's filters are not on this machine: as in DSFilterInitInfoConsts, each CLSID is made
        // from the filter's name (name-based GUID).
        private static readonly DSFilterInitInfo VideoRender = new DSFilterInitInfo(new Guid("94c62cc4-538e-381e-9be4-4e3d9c0b319b"), "DecklinkVideoRender");

        private static readonly DSFilterInitInfo AudioRender = new DSFilterInitInfo(new Guid("42a40b12-abf7-3f46-b015-82571aad3bc3"), "DecklinkAudioRender");

        private static readonly DSFilterInitInfo DVVideoEncoder = new DSFilterInitInfo(new Guid("B1B77C00-C3E4-11CF-AF79-00AA00B67A42"), "DV Video Encoder");

        private DSBaseFilter videoRenderer;

        private DSBaseFilter audioRenderer;

        private DSBaseFilter dvEncoder;

        private IDecklinkIOControl ioControl;

        private IFilterGraph2 graph;

        private bool disposed;

        public DSDecklinkRenderer()
        {
        }

        public DSDecklinkRenderer(Serilog.ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// Name the video renderer gets in the graph.
        /// </summary>
        public string DisplayName { get; set; }

        public bool AudioEnabled { get; set; }

        /// <summary>
        /// The card takes DV: the video goes through the DV encoder first.
        /// </summary>
        public bool UseDV { get; set; }

        public DecklinkAnalogOutput AnalogOutput { get; set; }

        public bool AnalogOutputIREUSA { get; set; }

        public bool AnalogOutputSMPTE { get; set; }

        /// <summary>
        /// The card's audio outputs (the card's connector flags).
        /// </summary>
        public int AudioOutputConnectors { get; set; }

        public DecklinkDualLinkMode DualLinkOutputMode { get; set; }

        public DecklinkHDTVPulldownOnOutput HDTVPulldownOnOutput { get; set; }

        public DecklinkVideoOutputDownConversionMode VideoOutputDownConversionMode { get; set; }

        public bool VideoOutputDownConversionModeAnalogUsed { get; set; }

        public DecklinkVideoMode VideoOutputMode { get; set; }

        public DecklinkBlackToDeckInCapture BlackToDeckInCapture { get; set; }

        public DecklinkSingleFieldOutputForSynchronousFrames SingleFieldOutputForSynchronousFrames { get; set; }

        /// <summary>
        /// Properties of the video renderer input (null before Init).
        /// </summary>
        public object PropsVideoIn => this.GetVideoQualProps();

        /// <summary>
        /// Properties of the audio renderer input (null without audio).
        /// </summary>
        public object PropsAudioIn => this.GetAudioQualProps();

        public bool Init(IFilterGraph2 filterGraph)
        {
            if (filterGraph == null)
            {
                return false;
            }

            this.graph = filterGraph;
            this.videoRenderer = new DSBaseFilter(this.Logger) { Name = this.DisplayName };
            if (!this.videoRenderer.InitCLSID(filterGraph, VideoRender))
            {
                Logger?.Error("Decklink: Unable to add video renderer.");
                return false;
            }

            if (this.UseDV)
            {
                this.dvEncoder = new DSBaseFilter(this.Logger);
                if (!this.dvEncoder.InitCLSID(filterGraph, DVVideoEncoder))
                {
                    Logger?.Error("Decklink: Unable to add DV encoder.");
                    this.dvEncoder = null;
                }
            }

            if (this.AudioEnabled)
            {
                this.audioRenderer = new DSBaseFilter(this.Logger);
                if (!this.audioRenderer.InitCLSID(filterGraph, AudioRender))
                {
                    Logger?.Error("Decklink: Unable to add audio renderer.");
                    this.audioRenderer = null;
                }
            }

            return true;
        }

        public bool InitIntf()
        {
            this.ioControl = this.videoRenderer?.Filter as IDecklinkIOControl;
            return this.ioControl != null;
        }

        /// <summary>
        /// Hands the output settings to the card.
        /// </summary>
        public void Apply()
        {
            if (this.ioControl == null)
            {
                return;
            }

            this.ioControl.SetAnalogueOutput2((uint)this.AnalogOutput, this.AnalogOutputIREUSA, this.AnalogOutputSMPTE);
            this.ioControl.SetDualLinkOutput(Convert.ToInt32(this.DualLinkOutputMode) != 0);
            this.ioControl.SetHDTVPulldownOnOutput(Convert.ToInt32(this.HDTVPulldownOnOutput) != 0);
            this.ioControl.SetVideoOutputDownconversionMode2((uint)this.VideoOutputDownConversionMode, this.VideoOutputDownConversionModeAnalogUsed);
            this.ioControl.SetSingleFieldOutputForSynchronousFrames(Convert.ToInt32(this.SingleFieldOutputForSynchronousFrames) != 0);
            this.ioControl.SetBlackToDeckInCapture((uint)this.BlackToDeckInCapture);
        }

        public int ConnectVideoIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            var target = this.dvEncoder ?? this.videoRenderer;
            if (filterGraph == null || outputPin == null || target == null)
            {
                return -1;
            }

            return target.ConnectIn(filterGraph, outputPin);
        }

        public int ConnectAudioIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            if (filterGraph == null || outputPin == null || this.audioRenderer == null)
            {
                return -1;
            }

            return this.audioRenderer.ConnectIn(filterGraph, outputPin);
        }

        /// <summary>
        /// Connects the DV encoder (when used) to the video renderer.
        /// </summary>
        public bool Build(IFilterGraph2 filterGraph)
        {
            if (this.dvEncoder == null)
            {
                return this.videoRenderer != null;
            }

            if (this.videoRenderer.ConnectIn(filterGraph, this.dvEncoder) != 0)
            {
                Logger?.Error("Decklink: Unable to connect DV encoder to video renderer.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Properties of the video renderer; null before Init added it.
        /// </summary>
        public DecklinkRendererProps GetVideoQualProps()
        {
            return this.videoRenderer?.Filter == null ? null : new DecklinkRendererProps();
        }

        /// <summary>
        /// Properties of the audio renderer; null without one.
        /// </summary>
        public DecklinkRendererProps GetAudioQualProps()
        {
            return this.audioRenderer?.Filter == null ? null : new DecklinkRendererProps();
        }

        public void Clear() => this.Clear(null);

        public override void Clear(List<IntPtr> dllCache)
        {
            this.ioControl = null;
            foreach (var filter in new[] { this.dvEncoder, this.videoRenderer, this.audioRenderer })
            {
                EncoderGraphHelper.Remove(this.graph, filter, dllCache);
            }

            this.dvEncoder = this.videoRenderer = this.audioRenderer = null;
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                this.Clear(null);
                this.disposed = true;
            }

            GC.SuppressFinalize(this);
        }
    }
}
