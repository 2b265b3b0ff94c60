namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Bass boost effect of the audio effects filter.
    /// </summary>
    public interface IDCTrueBass
    {
        //
        // Summary:
        //     Gets whether the effect is enabled.
        long get_Enabled(out bool aEnabled);

        long set_Enabled(bool aEnabled);

        long set_Seperate(bool aSeperate);

        long set_Volume(byte aChannel, ushort aVolume);

        long set_Frequency(int aFrequency);
    }
}
