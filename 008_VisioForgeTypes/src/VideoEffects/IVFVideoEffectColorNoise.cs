namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Color noise video effect interface
    /// </summary>
    public interface IVFVideoEffectColorNoise : IVFVideoEffect
    {
        /// <summary>
        /// Video noise value
        /// </summary>
        int Value { get; set; }

        /// <summary>
        /// Video noise  value2
        /// </summary>
        int ValueStop { get; set; }

    }
}
