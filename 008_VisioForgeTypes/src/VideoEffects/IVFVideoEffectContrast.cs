namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video contrast effect interface
    /// </summary>
    public interface IVFVideoEffectContrast : IVFVideoEffect
    {
        /// <summary>
        /// Контраст
        /// </summary>
        int Value { get; set; }

        /// <summary>
        /// Контраст 2
        /// </summary>
        int ValueStop { get; set; }

    }
}
