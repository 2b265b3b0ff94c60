namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video denoise adaptive effect interface
    /// </summary>
    public interface IVFVideoEffectDenoiseAdaptive : IVFVideoEffect
    {
        /// <summary>
        /// Threshold for adaptive noise reduction. Lower values mean less noise reduction.
        /// </summary>
        int Threshold { get; set; }

        /// <summary>
        /// Adaptive noise reduction type
        /// </summary>
        int BlurType { get; set; }
    }
}
