namespace VisioForge.VideoFingerPrinting.Sources.DirectShow
{
    /// <summary>
    /// Sample layouts: integer PCM by bit depth, or 32-bit float.
    /// </summary>
    public enum AudioFormat
    {
        PCM8,

        PCM16,

        PCM24,

        PCM32,

        IEEE32,

        Unknown
    }

    /// <summary>
    /// Controls how frames fill the window when aspect ratios differ.
    /// </summary>
    public enum D2DRendererDisplayMode
    {
        /// <summary>
        /// Scale video to fit render window, keep aspect ratio
        /// </summary>
        KeepAspectRatio,

        /// <summary>
        /// Scale to fit with crop, fill render window
        /// </summary>
        Fill
    }
}
