namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Exposes only the enable switch; no other parameters can be set here.
    /// </summary>
    public interface IDCDownMix
    {
        //
        // Summary:
        //     Gets whether the effect is enabled.
        long get_Enabled(out bool aEnabled);

        //
        // Summary:
        //     Sets whether the effect is enabled.
        long set_Enabled(bool aEnabled);
    }
}
