namespace VisioForge.MediaFramework.DSP
{
    //
    // Summary:
    //     The Flanger effect modulates the pitch of an audio stream over time. It is frequently
    //     used to create a 'sci-fi' or 'Star Trek' type effect.
    public interface IDCFlanger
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
        //     Gets the frequency at which the effect runs. This does not change the pitch, just
        //     how often the delay is applied.
        //
        // Remarks:
        //     (0.01-100hz)
        /// <param name="aFrequency">   frequency in hertz</param>
        long get_Frequency(byte aChannel, out float aFrequency);

        //
        // Summary:
        //     Sets the frequency at which the effect runs. This does not change the pitch, just
        //     how often the delay is applied.
        long set_Frequency(byte aChannel, float aFrequency);

        //
        // Summary:
        //     Gets the delay (which is equal to the pitch change in the signal) used when processing
        //     the audio.
        //
        // Remarks:
        //     (0.1-30ms), default 15 = 15ms.  Higher value means more of a 'shaking' effect
        /// <param name="aDelay">       delay of sound in ms</param>
        long get_Delay(byte aChannel, out float aDelay);

        //
        // Summary:
        //     Sets the delay (which is equal to the pitch change in the signal) used when processing
        //     the audio.
        long set_Delay(byte aChannel, float aDelay);

        //
        // Summary:
        //     Gets whether the phase is inverted on this pair of channels.
        //
        // Remarks:
        //     for stereo left/right, quad left/right, 5.1 left/right (mono phase invert not
        //     supported)
        /// <param name="aPhaseInvert">phase invert state</param>
        long get_PhaseInvert(byte aChannel, out bool aPhaseInvert);

        //
        // Summary:
        //     Sets whether the phase is inverted on this pair of channels.
        //
        // Remarks:
        //     for stereo left/right, quad left/right, 5.1 left/right (mono phase invert not
        //     supported)
        long set_PhaseInvert(byte aChannel, bool aPhaseInvert);
    }
}
