namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video red filter effect interface
    /// </summary>
    public interface IVFVideoEffectFilterRed : IVFVideoEffect
    {
        /// <summary>
        /// Minimum value (0-255)
        /// </summary>
        byte Minimum { get; set; }

        /// <summary>
        /// Maximum value (0-255)
        /// </summary>
        byte Maximum { get; set; }

    }
}
