namespace VisioForge.MediaFramework
{
    using System;
    using System.Collections.Generic;

    using DirectShowLib;

    /// <summary>
    /// Stands in for the GMF bridge controller (the GMFBridge filter module, a Windows host component
    /// not on this machine): a sink filter in the source graph and a source filter in the render
    /// graph, one pin pair a stream; each source pin offers the type its sink pin was connected with.
    /// Once bridged, each buffer the sink receives goes out of the source's matching pin.
    /// </summary>
    public partial class GMFBridgeController : IGMFBridgeController
    {
        private const int E_FAIL = unchecked((int)0x80004005);

        private readonly List<bool> streams = new List<bool>();

        private BridgeSink bridgedSink;

        private BridgeSource bridgedSource;

        private IFilterGraph renderGraph;

        /// <summary>
        /// Adds a video or audio stream to the bridge; the filters made afterwards get a pin for it.
        /// </summary>
        public int AddStream(bool bVideo, eFormatType AllowedTypes, bool bDiscardUnconnected)
        {
            this.streams.Add(bVideo);
            return 0;
        }

        public int InsertSinkFilter(IFilterGraph pGraph, out IBaseFilter ppFilter)
        {
            var sink = new BridgeSink(this.streams);
            ppFilter = sink;
            return pGraph == null ? E_FAIL : pGraph.AddFilter(sink, "GMF Bridge Sink");
        }

        public int InsertSourceFilter(IBaseFilter pUnkSourceGraphSinkFilter, IGraphBuilder pRenderGraph, out IBaseFilter ppFilter)
        {
            var source = new BridgeSource(this.streams, pUnkSourceGraphSinkFilter as BridgeSink);
            ppFilter = source;
            return pRenderGraph == null ? E_FAIL : pRenderGraph.AddFilter(source, "GMF Bridge Source");
        }

        public object CreateSourceGraph(string strFile, object pGraph) => null;

        public object CreateRenderGraph(object pSourceGraphSinkFilter, object pRenderGraph) => null;

        /// <summary>
        /// Links the sink to the source (null and null: unlinks them).
        /// </summary>
        public int BridgeGraphs(IBaseFilter pSourceGraphSinkFilter, IBaseFilter pRenderGraphSourceFilter)
        {
            if (this.bridgedSink != null)
            {
                this.bridgedSink.Target = null;
            }

            this.bridgedSink = pSourceGraphSinkFilter as BridgeSink;
            this.bridgedSource = pRenderGraphSourceFilter as BridgeSource;
            if (this.bridgedSink == null || this.bridgedSource == null)
            {
                this.renderGraph = null;
                return pSourceGraphSinkFilter == null && pRenderGraphSourceFilter == null ? 0 : E_FAIL;
            }

            this.bridgedSink.Target = this.bridgedSource;
            this.bridgedSource.QueryFilterInfo(out FilterInfo info);
            this.renderGraph = info.pGraph;
            return 0;
        }

        /// <summary>
        /// Runs the render graph of the current bridge; E_FAIL when there is none.
        /// </summary>
        public int Run()
        {
            return (this.renderGraph as IMediaControl)?.Run() ?? E_FAIL;
        }

        public void SetNotify(IntPtr hwnd, int msg)
        {
        }

        public void SetBufferMinimum(int nMillisecs)
        {
        }

        public void GetSegmentTime(out double pdSeconds)
        {
            pdSeconds = 0;
        }

        public void NoMoreSegments()
        {
        }

        public void GetSegmentOffset(out double pdOffset)
        {
            pdOffset = 0;
        }

        private sealed class BridgeSink : StandInFilter
        {
            public BridgeSink(List<bool> streams)
            {
                for (int i = 0; i < streams.Count; i++)
                {
                    int index = i;
                    this.Pins.Add(new StandInPin(this, (streams[i] ? "Video " : "Audio ") + i, PinDirection.Input, null, (buffer, length, time) => this.Target?.Send(index, buffer, length, time) ?? 0));
                    this.Pins[i].Connected = type => this.Types[index] = type;
                }

                this.Types = new AMMediaType[streams.Count];
            }

            public BridgeSource Target { get; set; }

            /// <summary>The type each input was connected with.</summary>
            public AMMediaType[] Types { get; }
        }

        private sealed class BridgeSource : StandInFilter
        {
            public BridgeSource(List<bool> streams, BridgeSink sink)
            {
                for (int i = 0; i < streams.Count; i++)
                {
                    this.Pins.Add(new StandInPin(this, (streams[i] ? "Video " : "Audio ") + i, PinDirection.Output, sink?.Types[i]));
                }
            }

            public int Send(int index, IntPtr buffer, int length, long time)
            {
                return index < this.Pins.Count ? this.Pins[index].Deliver(buffer, length, time) : 0;
            }
        }
    }
}
