namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video blue filter effect interface
    /// </summary>
    public interface IVFVideoEffectFilterBlue : IVFVideoEffect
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
