namespace VisioForge.MediaFramework.Classes
{
    using System.Collections.Generic;

    using DirectShowLib;

    using VisioForge.Types;

    /// <summary>
    /// The CUDA H.264 MP4 encoder of the capture engine: the MP4 CUDA encoder, with the password
    /// form of its encryption key, the Network_Streaming_ names of its streaming settings, and
    /// removal of the filters it added from its graph.
    /// </summary>
    public partial class DSH264CUDAEncoder : DSMP4CUDAEncoder
    {
        private readonly List<IBaseFilter> added = new List<IBaseFilter>();

        private IFilterGraph2 graph;

        public DSH264CUDAEncoder()
        {
        }

        public DSH264CUDAEncoder(Serilog.ILogger logger)
        {
            this.Logger = logger;
        }

        /// <summary>
        /// Encryption password: the key as a password.
        /// </summary>
        public string Encryption_Password
        {
            get => this.Encryption_Key as string;
            set
            {
                this.Encryption_Key = value;
                this.Encryption_KeyType = VFEncryptionKeyType.Password;
            }
        }

        public bool Network_Streaming_Enabled
        {
            get => this.NetworkStreaming_Enabled;
            set => this.NetworkStreaming_Enabled = value;
        }

        public string Network_Streaming_URL
        {
            get => this.NetworkStreaming_URL;
            set => this.NetworkStreaming_URL = value;
        }

        public VFNetworkStreamingFormat Network_Streaming_Format
        {
            get => this.NetworkStreaming_Format;
            set => this.NetworkStreaming_Format = value;
        }

        /// <summary>
        /// Adds the encoder's filters to the graph, noting which ones it added.
        /// </summary>
        public new bool Init(IFilterGraph2 filterGraph)
        {
            this.graph = filterGraph;
            var before = EncoderGraphHelper.ListFilters(filterGraph);
            bool res = base.Init(filterGraph);
            this.added.AddRange(EncoderGraphHelper.ListFilters(filterGraph).FindAll(f => !before.Contains(f)));
            return res;
        }

        /// <summary>
        /// Takes up the video encoder Init added: finds its settings interfaces for Apply.
        /// </summary>
        public bool AddVideoCapture()
        {
            return this.InitIntf();
        }

        /// <summary>
        /// Takes the filters Init added out of the graph.
        /// </summary>
        public void RemoveFilters()
        {
            foreach (var filter in this.added)
            {
                this.graph?.RemoveFilter(filter);
            }

            this.added.Clear();
        }
    }
}
