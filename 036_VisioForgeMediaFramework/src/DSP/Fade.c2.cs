namespace VisioForge.MediaFramework.DSP
{
    public partial class Fade
    {
        /// <summary>
        /// Gets or sets a value indicating whether the channels have their own start and stop
        /// levels (set by channel) rather than one level for all.
        /// </summary>
        public bool Separate { get; set; }
    }
}
