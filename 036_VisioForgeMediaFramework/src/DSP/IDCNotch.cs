namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Only one cutoff value is exposed; the width of the range cut around it cannot be set through
    /// this interface. Cutoff is whole hertz per channel.
    /// </summary>
    public interface IDCNotch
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
        //     Gets the cutoff point (Anything falling inside the cutoff range is cut out)
        /// <param name="aChannel">     channel id, 0 for master, 1 for left, 2 for right</param>
        /// <param name="aCutoff">      cutoff in hz</param>
        long get_Cutoff(byte aChannel, out uint aCutoff);

        //
        // Summary:
        //     Sets the cutoff point (Anything falling inside the cutoff range is cut out)
        long set_Cutoff(byte aChannel, uint aCutoff);
    }
}
