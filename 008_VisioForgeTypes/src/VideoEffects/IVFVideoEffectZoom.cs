namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video zoom effect interface
    /// </summary>
    public interface IVFVideoEffectZoom : IVFVideoEffect
    {
        /// <summary>
        /// Zoom multiplier X direction
        /// </summary>
        double ZoomX { get; set; }

        /// <summary>
        /// Zoom multiplier Y direction
        /// </summary>
        double ZoomY { get; set; }

        /// <summary>
        /// Image shift X
        /// </summary>
        int ShiftX { get; set; }

        /// <summary>
        /// Image shift Y
        /// </summary>
        int ShiftY { get; set; }

    }
}
