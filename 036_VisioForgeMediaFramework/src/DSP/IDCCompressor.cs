namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Interface to control a compressor.
    /// </summary>
    public interface IDCCompressor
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
        //     Returns the attack time.
        /// <param name="aAttackTime">  attack time in seconds</param>
        long get_AttackTime(out float aAttackTime);

        //
        // Summary:
        //     Sets the attack time.
        long set_AttackTime(float aAttackTime);

        //
        // Summary:
        //     Returns the decay time.
        /// <param name="aDecayTime">   decay time in seconds</param>
        long get_DecayTime(out float aDecayTime);

        //
        // Summary:
        //     Sets the decay time.
        long set_DecayTime(float aDecayTime);

        //
        // Summary:
        //     Gets the threshold, above this point the compressor will be enabled.
        /// <param name="aThresholdDB">threshold where compressor gets activated</param>
        long get_ThresholdDB(out float aThresholdDB);

        //
        // Summary:
        //     Sets the compressor threshold.
        long set_ThresholdDB(float aThresholdDB);

        //
        // Summary:
        //     Returns the compressor ratio. For example for a 4:1 ratio aRatio would be 4.
        /// <param name="aRatio">       compression ratio. 10 max</param>
        long get_Ratio(out float aRatio);

        //
        // Summary:
        //     Sets the compressor ratio.
        long set_Ratio(float aRatio);

        //
        // Summary:
        //     Returns the compressor gain. This is the makeup gain that is applied after compression.
        long get_GainDB(out float aGainDB);

        //
        // Summary:
        //     Sets the compressor gain. This is the makeup gain that is applied after compression.
        long set_GainDB(float aGainDB);
    }
}
