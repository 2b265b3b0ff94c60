namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video deinterlace blend effect interface
    /// </summary>
    public interface IVFVideoEffectDeinterlaceBlend : IVFVideoEffect
    {
        /// <summary>
        /// Threshold 1
        /// </summary>
        int Threshold1 { get; set; }

        /// <summary>
        /// Threshold 2
        /// </summary>
        int Threshold2 { get; set; }

        /// <summary>
        /// Thisteria value for threshold 1
        /// </summary>
        double Constants1 { get; set; }

        /// <summary>
        /// Thisteria value for threshold 2
        /// </summary>
        double Constants2 { get; set; }

    }
}
