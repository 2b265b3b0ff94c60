namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// What the editor's Slave sets on the AVI writer: the first audio stream's switch.
    /// </summary>
    public partial class DSAVIEncoder
    {
        public bool AudioStreamEnabled1 { get; set; } = true;
    }
}
