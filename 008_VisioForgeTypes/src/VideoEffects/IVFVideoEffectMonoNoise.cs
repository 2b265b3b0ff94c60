namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video mono noise effect interface
    /// </summary>
    public interface IVFVideoEffectMonoNoise : IVFVideoEffect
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
