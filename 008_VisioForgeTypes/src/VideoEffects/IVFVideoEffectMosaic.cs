namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video mosaic effect interface
    /// </summary>
    public interface IVFVideoEffectMosaic : IVFVideoEffect
    {
        /// <summary>
        /// Blur value
        /// </summary>
        int Value { get; set; }

        /// <summary>
        /// Blur value2
        /// </summary>
        int ValueStop { get; set; }

    }
}
