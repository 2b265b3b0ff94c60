namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Switch of a DirectSound effect DMO hosted by the audio effects filter; its settings are read
    /// through the DMO's own IDirectSoundFX* interface.
    /// </summary>
    public interface IDCDMO
    {
        //
        // Summary:
        //     Gets whether the effect is enabled.
        long get_Enabled(out bool aEnabled);

        long set_Enabled(bool aEnabled);
    }
}
