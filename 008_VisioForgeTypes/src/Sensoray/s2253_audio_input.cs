/*
 * Two audio input codes, pinned to the explicit numbers 0 and 1.
 */
namespace VisioForge.Types.Sensoray
{
    public enum s2253_audio_input
    {
        S2253_AUDIO_INPUT_MIC = 0,
        S2253_AUDIO_INPUT_LINE = 1
    }
}
