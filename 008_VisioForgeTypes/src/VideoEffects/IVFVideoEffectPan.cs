namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video pan effect interface
    /// </summary>
    public interface IVFVideoEffectPan : IVFVideoEffect
    {
        /// <summary>
        /// Pan start X
        /// </summary>
        int StartX { get; set; }

        /// <summary>
        /// Pan start Y
        /// </summary>
        int StartY { get; set; }

        /// <summary>
        /// Pan start with
        /// </summary>
        int StartWidth { get; set; }

        /// <summary>
        /// Pan start height
        /// </summary>
        int StartHeight { get; set; }

        /// <summary>
        /// Pan stop X
        /// </summary>
        int StopX { get; set; }

        /// <summary>
        /// Pan stop Y
        /// </summary>
        int StopY { get; set; }

        /// <summary>
        /// Pan stop with
        /// </summary>
        int StopWidth { get; set; }

        /// <summary>
        /// Pan stop height
        /// </summary>
        int StopHeight { get; set; }

    }
}
