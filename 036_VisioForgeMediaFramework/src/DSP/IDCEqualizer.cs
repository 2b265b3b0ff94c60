namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// aIndex is a ushort, wide enough for the fts8192 size. aBand is an sbyte, though only -20 to
    /// 20 is documented. Changing the FFT size changes how many band indexes exist, so set the size
    /// before setting bands.
    /// </summary>
    public interface IDCEqualizer
    {
        //
        // Summary:
        //     Gets whether the effect is enabled.
        long get_Enabled(out bool aEnabled);

        //
        // Summary:
        //     Sets whether the effect is enabled.
        long set_Enabled(bool aEnabled);

        //
        // Summary:
        //     Gets whether the effect uses the same values for all channels.
        long get_Seperate(out bool aSeperate);

        //
        // Summary:
        //     Sets whether the effect uses the same values for all channels.
        long set_Seperate(bool aSeperate);

        //
        // Summary:
        //     Gets the FFT Size.
        long get_FFTSize(out VisioForge.MediaFramework.AudioEffects.DCFFTSize aFFTSize);

        //
        // Summary:
        //     Sets the FFT Size.
        long set_FFTSize(VisioForge.MediaFramework.AudioEffects.DCFFTSize aFFTSize);

        //
        // Summary:
        //     Gets a bands value.
        //
        // Remarks:
        //     index can be from 0 to FFTSize - 1
        /// <param name="aIndex">       band index</param>
        /// <param name="aBand">        bandwidth. value from -20 to 20</param>
        long get_Band(byte aChannel, ushort aIndex, out sbyte aBand);

        //
        // Summary:
        //     Sets a bands value.
        long set_Band(byte aChannel, ushort aIndex, sbyte aBand);
    }
}
