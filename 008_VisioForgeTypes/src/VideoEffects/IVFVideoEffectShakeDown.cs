namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video shake down effect interface
    /// </summary>
    public interface IVFVideoEffectShakeDown : IVFVideoEffect
    {
        /// <summary>
        /// Shake intensity/quantity (1-15)
        /// </summary>
        int Factor { get; set; }

        /// <summary>
        /// Shake intensity/quantity (1-15) 2
        /// </summary>
        int FactorStop { get; set; }

    }
}
