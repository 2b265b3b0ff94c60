namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video lightness effect interface
    /// </summary>
    public interface IVFVideoEffectLightness : IVFVideoEffect
    {
        /// <summary>
        /// Level of lightness, percents для постоянного режима
        /// </summary>
        int Value { get; set; }

        /// <summary>
        /// Level of lightness, percents для постоянного режима
        /// </summary>
        int ValueStop { get; set; }

    }
}
