/*
 * Holds a time as whole seconds plus a separate microsecond part.
 */
namespace VisioForge.Types.Sensoray
{
    public struct s2253_clock
    {
        public ulong sec;
        public uint usec;
    }
}
