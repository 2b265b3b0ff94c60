namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Unlike most effects here, there is no Seperate switch; the mapping is set per channel index.
    /// </summary>
    public interface IDCChannelOrder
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
        //     Returns the channel order / mapping.
        long get_Order(byte aChannel, out byte aOrder);

        //
        // Summary:
        //     Sets the channel order / mapping.
        long set_Order(byte aChannel, byte aOrder);
    }
}
