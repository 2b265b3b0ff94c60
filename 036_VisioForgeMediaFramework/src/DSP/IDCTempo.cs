namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Tempo is an int percent: 100 keeps the speed and 200 doubles it. Stay within 10-1000.
    /// </summary>
    public interface IDCTempo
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
        //     Gets the tempo.
        //
        // Remarks:
        //     (10-1000%)
        /// <param name="aTempo">       tempo multiplier / %</param>
        long get_Tempo(out int aTempo);

        //
        // Summary:
        //     Sets the tempo.
        long set_Tempo(int aTempo);
    }
}
