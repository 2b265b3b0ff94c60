namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Pitch shifting effect, changes the pitch of a sound by a user value.
    /// </summary>
    public interface IDCPitchShift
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
        //     Gets pitch value.
        //
        // Remarks:
        //     (0 = near zero, 800 = half, 1100 = unchanged, 1600 = double pitch, 2000 = 4
        //     times)
        /// <param name="aPitch">       state of sound</param>
        long get_Pitch(out uint aPitch);

        //
        // Summary:
        //     Sets pitch value.
        long set_Pitch(uint aPitch);
    }
}
