namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// What the editor's Slave reads and sets on the AVI writer: the first audio stream's switch and the muxer.
    /// </summary>
    public partial class DSAVIEncoder
    {
        public bool AudioStreamEnabled1 { get; set; } = true;

        public DSBaseFilter dsAVIMux => this.mux;
    }
}
