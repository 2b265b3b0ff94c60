namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video posterize effect interface
    /// </summary>
    public interface IVFVideoEffectPosterize : IVFVideoEffect
    {
        /// <summary>
        /// Posterize amount
        /// </summary>
        int Value { get; set; }

        /// <summary>
        /// Posterize amount 2
        /// </summary>
        int ValueStop { get; set; }

    }
}
