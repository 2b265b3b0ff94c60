namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video rotate effect interface
    /// </summary>
    public interface IVFVideoEffectRotate : IVFVideoEffect
    {
        /// <summary>
        /// Rotate angle
        /// </summary>
        double Angle { get; set; }

        /// <summary>
        /// Use stretch after rotate
        /// </summary>
        bool Stretch { get; set; }

    }
}
