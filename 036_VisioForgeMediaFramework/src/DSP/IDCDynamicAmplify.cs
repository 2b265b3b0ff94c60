namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Interface to control Gain more accurately, type uint instead of int
    /// </summary>
    public interface IDCDynamicAmplify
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
        //     Gets attack time in milliseconds (how fast the volume is adjusted up when volume
        //     is too low)
        long get_AttackTime(out uint aAttackTime);

        //
        // Summary:
        //     Sets attack time in milliseconds (how fast the volume is adjusted up when volume
        //     is too low)
        long set_AttackTime(uint aAttackTime);

        //
        // Summary:
        //     Gets release time in milliseconds (how fast the volume is adjusted down when the
        //     volume reaches cMaxAmplification)
        long get_ReleaseTime(out uint aReleaseTime);

        //
        // Summary:
        //     Sets release time in milliseconds (how fast the volume is adjusted down when the
        //     volume reaches cMaxAmplification)
        long set_ReleaseTime(uint aReleaseTime);

        //
        // Summary:
        //     Gets the maximum gain of the effect.
        //
        /// <param name="aMaxAmplification">maximum amplification (100 = 1x)</param>
        long get_MaxAmplification(out uint aMaxAmplification);

        //
        // Summary:
        //     Sets the maximum gain of the effect.
        long set_MaxAmplification(uint aMaxAmplification);

        //
        // Summary:
        //     Gets amplification value that is currently applied to sound samples
        long get_CurrentAmplification(out float aCurrentAmplification);
    }
}
