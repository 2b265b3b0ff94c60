namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Equivalent of the FSoundDSP_PitchShift_Preset() effect with user controllable parameters on a channel by channel basis, not only during FSoundDSP_Create on the master unit.
    /// </summary>
    public interface IDCPitchScale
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
        //     Gets the pitch.
        //
        /// <param name="aChannel">     channel id, 0 for master, 1 for left, 2 for right</param>
        /// <param name="aPitch">       pitch shift value in percent (50 = half pitch, 100 = normal, 200 = double pitch)</param>
        long get_Pitch(byte aChannel, out ushort aPitch);

        //
        // Summary:
        //     Sets the pitch.
        long set_Pitch(byte aChannel, ushort aPitch);

        //
        // Summary:
        //     Gets the quality.
        //
        // Remarks:
        //     values from 1-5
        long get_Quality(byte aChannel, out byte aQuality);

        //
        // Summary:
        //     Sets the quality.
        long set_Quality(byte aChannel, byte aQuality);

        //
        // Summary:
        //     Gets a value that represents the FFT window size before pitch shifting.
        long get_FFTSize(out VisioForge.MediaFramework.AudioEffects.DCFFTSize aFFTSize);

        //
        // Summary:
        //     Sets a value that represents the FFT window size before pitch shifting.
        long set_FFTSize(VisioForge.MediaFramework.AudioEffects.DCFFTSize aFFTSize);
    }
}
