namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Inversion is a per-channel on/off flag with no amount. Channel ids are 0 for master, 1 for
    /// left and 2 for right; other byte values are undocumented.
    /// </summary>
    public interface IDCPhaseInvert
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
        //     Gets whether the phase is inverted on this channel.
        //
        /// <param name="aChannel">     channel id, 0 for master, 1 for left, 2 for right</param>
        /// <param name="aInvert">      phase invert state</param>
        long get_Invert(byte aChannel, out bool aInvert);

        //
        // Summary:
        //     Sets whether the phase is inverted on this channel.
        long set_Invert(byte aChannel, bool aInvert);
    }
}
