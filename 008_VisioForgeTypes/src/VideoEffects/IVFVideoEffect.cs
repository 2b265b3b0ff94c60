namespace VisioForge.Types.VideoEffects
{
    /// <summary>
    /// Video effect base interface
    /// </summary>
    public interface IVFVideoEffect
    {
        /// <summary>
        /// Effect start time in frames. 0 - default, from start
        /// </summary>
        long StartTime { get; set; }

        /// <summary>
        /// Effect stop time in frames. 0 - default, to end
        /// </summary>
        long StopTime { get; set; }

        /// <summary>
        /// Effect name
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Effect enabled
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Effect video stream assignment
        /// </summary>
        VFVideoStreamType Stream { get; set; }

        /// <summary>
        /// Return effect type.
        /// </summary>
        /// <returns>VFVideoEffectType</returns>
        VFVideoEffectType GetEffectType();
    }
}
