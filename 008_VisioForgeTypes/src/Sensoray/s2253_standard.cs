/*
 * Video standard codes: 0 for none, then NTSC 1 and PAL 2.
 */
namespace VisioForge.Types.Sensoray
{
    public enum s2253_standard
    {
        S2253_STANDARD_NONE = 0,
        S2253_STANDARD_NTSC = 1,
        S2253_STANDARD_PAL = 2
    }
}
