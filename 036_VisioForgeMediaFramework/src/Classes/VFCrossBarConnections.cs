namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// A crossbar route to make when the capture starts: input index to output index.
    /// </summary>
    public partial class VFCrossBarConnections
    {
        public int InPin { get; set; }

        public int OutPin { get; set; }
    }
}
