namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// The Fades effect creates a fade transition between 2 volume levels. A general gain effect is still required.
    /// </summary>
    public interface IDCFades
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
        //     Sets the start volume value (1000 = no amplification)
        long set_StartVolume(byte aChannel, int aStartVolume);

        //
        // Summary:
        //     Sets the stop volume value (1000 = no amplification)
        long set_StopVolume(byte aChannel, int aStopVolume);

        //
        // Summary:
        //     Gets the started volume (1000 = no amplification)
        long get_StartVolume(byte aChannel, out int aStartVolume);

        //
        // Summary:
        //     Gets the stop volume (1000 = no amplification)
        long get_StopVolume(byte aChannel, out int aStopVolume);
    }
}
