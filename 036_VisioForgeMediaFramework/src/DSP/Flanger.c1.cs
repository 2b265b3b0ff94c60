namespace VisioForge.MediaFramework.DSP
{
    public partial class Flanger
    {
        /// <summary>
        /// Whether the channels are set one by one, as the capture core passes it with each change; the sweep
        /// is one for all channels either way.
        /// </summary>
        public bool Separate { get; set; }
    }
}
