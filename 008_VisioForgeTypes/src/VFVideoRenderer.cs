namespace VisioForge.Types
{
    /// <summary>
    /// Renderer for video output
    /// </summary>
    public enum VFVideoRenderer
    {
        /// <summary>
        /// Video Renderer (default DirectShow)
        /// </summary>
        VideoRenderer = 0,

        /// <summary>
        /// Video Mixing Renderer 9 (recommended)
        /// </summary>
        VMR9,

        /// <summary>
        /// Enhanced Video Renderer
        /// </summary>
        EVR,

        /// <summary>
        /// Video renderer is disabled
        /// </summary>
        None,

        /// <summary>
        /// Direct2D - For VisioForge.Types.VFWPF component ONLY
        /// </summary>
        Direct2D
    }
}
