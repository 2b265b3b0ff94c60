namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video saturation effect interface
    /// </summary>
    public interface IVFVideoEffectSaturation : IVFVideoEffect
    {
        /// <summary>
        /// Level of saturation, percents
        /// </summary>
        int Value { get; set; }

        /// <summary>
        /// Level of saturation, percents 2
        /// </summary>
        int ValueStop { get; set; }

    }
}
