/*
 * Output modes are numbered implicitly from 0 to 5, so reordering members changes their codes.
 */
namespace VisioForge.Types.Sensoray
{
    public enum s2253_output_mode
    {
        S2253_OUTPUT_IDLE = 0,
        S2253_OUTPUT_CAPTURE,
        S2253_OUTPUT_COLORBARS,
        S2253_OUTPUT_FLASH,
        S2253_OUTPUT_STREAM,
        S2253_OUTPUT_RAW
    }
}
