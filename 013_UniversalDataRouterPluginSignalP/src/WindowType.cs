namespace UniversalDataRouter.Plugin.SignalProcessing.Windows
{
    /// <summary>
    /// Available window functions for spectral analysis
    /// </summary>
    public enum WindowType
    {
        /// <summary>
        /// Values are implicit from zero, so reordering or inserting renumbers them.
        /// </summary>
        Rectangular,
        Hamming,
        Hann,
        Blackman,
        BlackmanHarris,
        FlatTop
    }
}
