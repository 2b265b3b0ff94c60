namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Volume is set per channel, but frequency is one int shared by all channels. Volume is a
    /// ushort, though only 0-100 percent is documented, so larger values fit the type yet fall
    /// outside that range.
    /// </summary>
    public interface IDCTrebleEnhancer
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
        //     Gets the volume.
        //
        // Remarks:
        //     This should be a value between 0 and 100.
        /// <param name="aChannel">     channel id, 0 for master, 1 for left, 2 for right</param>
        /// <param name="aVolume">      treble volume (0-100)%.</param>
        long get_Volume(byte aChannel, out ushort aVolume);

        //
        // Summary:
        //     Sets the volume.
        long set_Volume(byte aChannel, ushort aVolume);

        //
        // Summary:
        //     Gets the frequency.
        long get_Frequency(out int aFrequency);

        //
        // Summary:
        //     Sets the frequency.
        long set_Frequency(int aFrequency);
    }
}
