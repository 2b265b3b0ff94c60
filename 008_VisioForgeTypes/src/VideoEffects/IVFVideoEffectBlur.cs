namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video blur effect interface
    /// </summary>
    public interface IVFVideoEffectBlur : IVFVideoEffect
    {
        /// <summary>
        /// Blur value
        /// </summary>
        int Value { get; set; }

    }
}
