namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video darkness effect interface
    /// </summary>
    public interface IVFVideoEffectDarkness : IVFVideoEffect
    {
        /// <summary>
        /// Level of darkness, percents
        /// </summary>
        int Value { get; set; }

        /// <summary>
        /// Level of darkness, percents, 2
        /// </summary>
        int ValueStop { get; set; }

    }
}
