namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video deinterlace CAVT effect interface
    /// </summary>
    public interface IVFVideoEffectDeinterlaceCAVT : IVFVideoEffect
    {
        /// <summary>
        /// Deinterlace CAVT threshold
        /// </summary>
        int Threshold { get; set; }

    }
}
