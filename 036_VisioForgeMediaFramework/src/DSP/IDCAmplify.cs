namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Interface to control Gain more accurately, type uint instead of int
    /// </summary>
    public interface IDCAmplify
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
        //     Gets the volume / amplification.
        /// <param name="aChannel">channel id, 0 for master, 1 for left, 2 for right</param>
        /// <param name="aVolume">amplification value (1000 = no change)</param>
        long get_Volume(byte aChannel, out uint aVolume);

        //
        // Summary:
        //     Sets the volume / amplification.
        long set_Volume(byte aChannel, uint aVolume);
    }
}
