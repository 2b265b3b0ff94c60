namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video spray effect interface
    /// </summary>
    public interface IVFVideoEffectSpray : IVFVideoEffect
    {
        /// <summary>
        /// Spray size (1-100)
        /// </summary>
        int Value { get; set; }

        /// <summary>
        /// Spray size (1-100) 2
        /// </summary>
        int ValueStop { get; set; }

    }
}
