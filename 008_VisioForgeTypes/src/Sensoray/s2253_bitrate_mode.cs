/*
 * Rate control codes: 0 for constant and 1 for variable bitrate.
 */
namespace VisioForge.Types.Sensoray
{
    public enum s2253_bitrate_mode
    {
        S2253_BITRATE_MODE_CBR = 0,
        S2253_BITRATE_MODE_VBR = 1
    }
}
