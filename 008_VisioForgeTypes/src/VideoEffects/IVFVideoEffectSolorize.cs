namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video solorize effect interface
    /// </summary>
    public interface IVFVideoEffectSolorize : IVFVideoEffect
    {
        /// <summary>
        /// Solorize amount
        /// </summary>
        int Value { get; set; }

        /// <summary>
        /// Solorize amount 2
        /// </summary>
        int ValueStop { get; set; }

    }
}
