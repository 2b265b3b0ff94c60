/*
 * Implicit numbering runs None 0, Low 1, Main 2, High1440 3, High 4.
 */
using MediaFoundation.Misc;

namespace VisioForge.Shared.MediaFoundation
{
    [UnmanagedName("AM_MPEG2Level")]
    public enum AM_MPEG2Level
    {
        None = 0,
        Low,
        Main,
        High1440,
        High,
    }
}
