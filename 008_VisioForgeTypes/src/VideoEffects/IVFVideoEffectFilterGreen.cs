namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video green filter effect interface
    /// </summary>
    public interface IVFVideoEffectFilterGreen : IVFVideoEffect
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
