namespace VisioForge.MediaFramework.DSP
{
    //
    // Summary:
    //     Interface to control a bandpass filter
    public interface IDCBandPass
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
        //     Gets the low cutoff frequency.
        /// <param name="aChannel">     channel id, 0 for master, 1 for left, 2 for right</param>
        /// <param name="aCutoff">      cutoff value in 1/10000 of the sample rate</param>
        long get_CutoffLow(byte aChannel, out float aCutoff);

        //
        // Summary:
        //     Sets the low cutoff frequency.
        long set_CutoffLow(byte aChannel, float aCutoff);

        //
        // Summary:
        //     Gets the high cutoff frequency.
        /// <param name="aChannel">     channel id, 0 for master, 1 for left, 2 for right</param>
        /// <param name="aCutoff">      cutoff value in 1/10000 of the sample rate</param>
        long get_CutoffHigh(byte aChannel, out float aCutoff);

        //
        // Summary:
        //     Sets the high cutoff frequency.
        long set_CutoffHigh(byte aChannel, float aCutoff);
    }
}
