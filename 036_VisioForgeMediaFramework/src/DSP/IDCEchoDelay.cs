namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// There is no channel argument or Seperate switch, so every setting applies to the whole
    /// stream. DelayAmp compounds per echo: with 900, each echo gets 90% of the one before, so the
    /// third echo is 81% of the first. Delay is a ushort, which caps it at 65535 ms. NumDelays is a
    /// byte, though only 1-24 is documented.
    /// </summary>
    public interface IDCEchoDelay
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
        //     Gets whether the master signal should mute while delayed sound is played.
        long get_KillMain(out bool aKillMain);

        //
        // Summary:
        //     Sets whether the master signal should mute while delayed sound is played.
        long set_KillMain(bool aKillMain);

        //
        // Summary:
        //     Gets whether the echo buffer has a lowpass filter applied (prevents very high
        //     frequencies from reverberating) without changing the original signal.
        long get_Highpass(out bool aHighpass);

        //
        // Summary:
        //     Sets whether the echo buffer has a lowpass filter applied (prevents very high
        //     frequencies from reverberating) without changing the original signal.
        long set_Highpass(bool aHighpass);

        //
        // Summary:
        //     Returns the number of echos.
        //
        // Remarks:
        //     numDelays can be from 1-24
        /// <param name="aNumDelays">   number of delays</param>
        long get_NumDelays(out byte aNumDelays);

        //
        // Summary:
        //     Sets the number of echos.
        long set_NumDelays(byte aNumDelays);

        //
        // Summary:
        //     Returns the delayAmp a parameter for this channel.
        /// <param name="aDelayAmp">    multiplier for next delay echo. 1000 means equal to last, 900
        ///     means 90% of last echo, 3000 means 300% of last echo</param>
        long get_DelayAmp(out ushort aDelayAmp);

        //
        // Summary:
        //     Sets the delayAmp value for this channel.
        long set_DelayAmp(ushort aDelayAmp);

        //
        // Summary:
        //     Gets the delay of each echo in milliseconds.
        long get_Delay(out ushort aDelay);

        //
        // Summary:
        //     Sets the delay of each echo in milliseconds.
        long set_Delay(ushort aDelay);
    }
}
