namespace VisioForge.Types
{
    /// <summary>
    /// WPF video rendering engine
    /// </summary>
    public enum VFVideoRendererWPF
    {
        /// <summary>
        /// No video output control
        /// </summary>
        None,

        /// <summary>
        /// Default video output control
        /// </summary>
        WPF,

        /// <summary>
        /// Video output control by Direct2D
        /// </summary>
        Direct2D
    }
}
