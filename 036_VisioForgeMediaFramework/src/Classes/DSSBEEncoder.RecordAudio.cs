namespace VisioForge.MediaFramework.Classes
{
    using DirectShowLib;

    /// <summary>
    /// What the capture engine adds to the stream buffer encoder: the RecordAudio name of
    /// AudioEnabled and AddToGraph for Init.
    /// </summary>
    public partial class DSSBEEncoder
    {
        public bool RecordAudio
        {
            get => this.AudioEnabled;
            set => this.AudioEnabled = value;
        }

        /// <summary>
        /// The same step as <see cref="Init"/>.
        /// </summary>
        public bool AddToGraph(IFilterGraph2 filterGraph) => this.Init(filterGraph);
    }
}
