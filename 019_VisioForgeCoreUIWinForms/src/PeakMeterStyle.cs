namespace VisioForge.Core.UI.WinForms
{
    /// <summary>
    /// Indicates the peak meter style.
    /// </summary>
    public enum PeakMeterStyle
    {
        /// <summary>
        /// Horizontal.
        /// </summary>
        Horizontal,

        /// <summary>
        /// Vertical.
        /// </summary>
        Vertical
    }
}
