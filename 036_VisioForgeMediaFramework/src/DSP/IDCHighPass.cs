namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Cutoff is whole hertz as a uint, unlike the bandpass, which takes a float in 1/10000 of the
    /// sample rate. Everything below the cutoff is removed, so 0 removes nothing.
    /// </summary>
    public interface IDCHighPass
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
        //     Gets the cutoff point for the filter (Anything below this will be cut out)
        /// <param name="aChannel">     channel id, 0 for master, 1 for left, 2 for right</param>
        /// <param name="aCutoff">      cutoff point in hz</param>
        long get_Cutoff(byte aChannel, out uint aCutoff);

        //
        // Summary:
        //     Sets the cutoff point for the filter (Anything below this will be cut out)
        long set_Cutoff(byte aChannel, uint aCutoff);
    }
}
