namespace VisioForge.MediaFramework.DSP
{
    using VisioForge.MediaFramework.AudioEffects;

    /// <summary>
    /// The effect chain of the audio effects filter: effects are added at an index and each hands out
    /// its own interface (IDCAmplify, IDCEqualizer, ... or the DirectSound effect of a DMO type).
    /// </summary>
    public interface IDCDSPFilterInterface
    {
        long set_AddFilter(int aIndex, DCFilterType aFilterType);

        long get_FilterInterface(int aIndex, out object aInterface);

        long set_RemoveAllFilters();
    }
}
