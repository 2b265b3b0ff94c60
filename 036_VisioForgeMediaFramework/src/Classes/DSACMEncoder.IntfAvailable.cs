namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Whether the encoder's filter is in the graph, as the capture slave's audio-only output asks.
    /// </summary>
    public partial class DSACMEncoder
    {
        public bool IntfAvailable => this.Filter != null;
    }
}
