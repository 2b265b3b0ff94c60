namespace VisioForge.Types
{
    /// <summary>
    /// Renderer for video output - Internal use only
    /// </summary>
    public enum VFVideoRendererInternal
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
        /// Custom usage by VisioForge.Video... components
        /// </summary>
        WPFInternalUsage,

        /// <summary>
        /// Video rendery by Direct2D
        /// </summary>
        Direct2D,
    
        Custom,

        EnhancedVideo,

        VideoRendererOld,

        // Values only the capture code uses
        VMR9_AC_Surface,
        EVR_CUSTOM,
        madVideoRenderer,

        // The capture code's names for members above
        VMR7 = VideoRenderer,
        VideoMixingRenderer9 = VMR9,
        IVRUsingEVR = EVR,
        // Names the player pieces of 032 use.
        EnhancedVideoRenderer = EVR,
        MadVR = madVideoRenderer,
        WPF = WPFInternalUsage,
        VMR9_Custom = VMR9_AC_Surface,
        Video_Mixing = VMR9,
        DirectX = 12,
        HaliRenderer = 13,

        // The overlay mixer renderer the editor names
        Overlay,

        // The WinForms player designers' name: the renderer the player core picks by default.
        Default = EVR
}
}
