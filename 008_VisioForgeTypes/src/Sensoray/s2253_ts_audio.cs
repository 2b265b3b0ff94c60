/*
 * Transport stream audio codes; 0 means no audio track.
 */
namespace VisioForge.Types.Sensoray
{
    public enum s2253_ts_audio
    {
        S2253_TSAUD_NONE = 0x00,
        S2253_TSAUD_PCM = 0x01,
        S2253_TSAUD_AAC = 0x02
    }
}
