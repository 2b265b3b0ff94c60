namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Equivalent of the PSVAnalogPhaser, pitch shifting effect.
    /// </summary>
    public interface IDCPhaser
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
        //     Gets the dry/wet mix ratio.
        //
        /// <param name="aChannel">     channel id, 0 for master, 1 for left, 2 for right</param>
        /// <param name="aDryWetRatio"> dryMixRatio the amount of 'wet' signal that is mixed with 'dry' (0-100), default: 50 when dryMix is 64, everything else is 127 when wetMix is127, dryMix is 127, otherwise if dryMix is &lt;= wetMix, then everything is 127 otherwise dryMix is (dryMix-wetMix)/dryMix*127.</param>
        long get_DryWetRatio(byte aChannel, out byte aDryWetRatio);

        //
        // Summary:
        //     Sets the dry/wet mix ratio.
        long set_DryWetRatio(byte aChannel, byte aDryWetRatio);

        //
        // Summary:
        //     Gets how much of the output is added back into the input (0-100)
        /// <param name="aChannel">     channel id, 0 for master, 1 for left, 2 for right</param>
        /// <param name="aFeedback">    feedback value</param>
        long get_Feedback(byte aChannel, out byte aFeedback);

        //
        // Summary:
        //     Sets how much of the output is added back into the input (0-100)
        long set_Feedback(byte aChannel, byte aFeedback);

        //
        // Summary:
        //     Gets the number of phaser stages (0-24, clamped to multiples of 2 between 2-24)
        /// <param name="aChannel">     channel id, 0 for master, 1 for left, 2 for right</param>
        /// <param name="aStages">      number of phase stages</param>
        long get_Stages(byte aChannel, out byte aStages);

        //
        // Summary:
        //     Sets the number of phaser stages (0-24, clamped to multiples of 2 between 2-24)
        long set_Stages(byte aChannel, byte aStages);

        //
        // Summary:
        //     Gets the depth of the effect (0-100)
        /// <param name="aChannel">     channel id, 0 for master, 1 for left, 2 for right</param>
        /// <param name="aDepth">       depth amount</param>
        long get_Depth(byte aChannel, out byte aDepth);

        //
        // Summary:
        //     Sets the depth of the effect (0-100)
        long set_Depth(byte aChannel, byte aDepth);

        //
        // Summary:
        //     Gets the start phase of the LFO for this pair of channels (-180 to 180 degrees)
        /// <param name="aChannel">     channel id, 0 for master, 1 for left, 2 for right</param>
        /// <param name="aStartPhase">  start phase in degrees</param>
        long get_StartPhase(byte aChannel, out float aStartPhase);

        //
        // Summary:
        //     Sets the start phase of the LFO for this pair of channels (-180 to 180 degrees)
        long set_StartPhase(byte aChannel, float aStartPhase);

        //
        // Summary:
        //     Gets LFO rate in hz (0.01-100hz)
        /// <param name="aChannel">     channel id, 0 for master, 1 for left, 2 for right</param>
        /// <param name="aFrequency">   value in hertz</param>
        long get_Frequency(byte aChannel, out float aFrequency);

        //
        // Summary:
        //     Sets the LFO rate in hz (0.01-100hz)
        long set_Frequency(byte aChannel, float aFrequency);
    }
}
