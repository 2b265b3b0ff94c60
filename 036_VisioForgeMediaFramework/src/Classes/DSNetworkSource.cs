namespace VisioForge.MediaFramework.Classes
{
    using System;

    using DirectShowLib;

    using Serilog;

    using VisioForge.Types;

    /// <summary>
    /// The network source (the Windows Media reader for MMS/HTTP streams) under the name the older
    /// capture code (VideoCaptureSlave, VFPIP) uses.
    /// </summary>
    public partial class DSNetworkSource : DSNetworkSourceWMV
    {
        public DSNetworkSource()
            : base(null)
        {
        }

        public DSNetworkSource(ILogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// The kind of stream, as <see cref="DSNetworkSourceWMV.SourceType"/>.
        /// </summary>
        public VFIPSource KverStreamType
        {
            get => this.SourceType;
            set => this.SourceType = value;
        }

        /// <summary>
        /// Adds the reader to the graph, which then lists the stream's pins.
        /// </summary>
        public bool RetrieveStreams(IFilterGraph2 filterGraph)
        {
            return this.Init(filterGraph);
        }

        public IPin FindPin(PinDirection direction, Guid majorType)
        {
            return this.GetFreePinByMediaType(direction, majorType);
        }

        public new void Clear()
        {
            this.Clear(null);
        }
    }
}
