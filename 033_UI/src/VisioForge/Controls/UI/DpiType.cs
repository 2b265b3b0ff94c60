namespace VisioForge.Controls.UI
{
    /// <summary>
    /// DPI type passed to GetDpiForMonitor.
    /// </summary>
    public enum DpiType
    {
        /// <summary>
        /// Effective DPI (scaling applied).
        /// </summary>
        Effective = 0,

        /// <summary>
        /// Angular DPI.
        /// </summary>
        Angular = 1,

        /// <summary>
        /// Raw DPI of the screen.
        /// </summary>
        Raw = 2
    }
}
