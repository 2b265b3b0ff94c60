namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video deinterlace triangle effect interface
    /// </summary>
    public interface IVFVideoEffectDeinterlaceTriangle : IVFVideoEffect
    {
        /// <summary>
        /// Weight to apply. Weight is between 0 and 64. 0 = all even lines, 64 = all odd lines, 32 = 
        /// </summary>
        byte Weight { get; set; }

    }
}
