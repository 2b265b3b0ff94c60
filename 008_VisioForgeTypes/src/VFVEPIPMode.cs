namespace VisioForge.Types
{
    /// <summary>
    /// Video effects picture in picture (PIP) mode
    /// </summary>
    public enum VFVEPIPMode
    {
        /// <summary>
        /// Custom parameters via effect parameters (default)
        /// </summary>
        Custom = 0,

        /// <summary>
        /// Horizontal display mode
        /// </summary>
        Horizontal,

        /// <summary>
        /// Vertical display mode
        /// </summary>
        Vertical,

        /// <summary>
        /// Display as multiple video streams
        /// </summary>
        MultipleVideoStreams
    }
}
