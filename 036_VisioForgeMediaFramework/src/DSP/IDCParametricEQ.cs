namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// The ParamEq effect is a digital emulation of a 3 - phase shift resonant filter circuit. Cutoff frequency, bandwidth and gain can all be controlled. using this effect, it is possible to achieve high pass, low pass, band pass and band rejection filters.
    /// </summary>
    public interface IDCParametricEQ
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
        //     Gets the center frequency (the center of the bandpass / band reject)
        /// <param name="aChannel">     channel id, 0 for master, 1 for left, 2 for right</param>
        /// <param name="aFrequency">   frequency value in hertz</param>
        long get_Frequency(byte aChannel, out float aFrequency);

        //
        // Summary:
        //     Sets the center frequency (the center of the bandpass / band reject)
        long set_Frequency(byte aChannel, float aFrequency);

        //
        // Summary:
        //     Gets the amplification of the embossed frequency.
        //
        // Remarks:
        //     Value is in decibels (db)
        long get_Gain(byte aChannel, out float aGain);

        //
        // Summary:
        //     Sets the amplification of the embossed frequency.
        long set_Gain(byte aChannel, float aGain);

        //
        // Summary:
        //     Gets the bandwidth.
        //
        // Remarks:
        //     'width of the frequency embossment, NOTE: this is not the same as bandwidth in
        //     Hz
        long get_Q(byte aChannel, out float aQ);

        //
        // Summary:
        //     Sets the bandwidth.
        long set_Q(byte aChannel, float aQ);
    }
}
