/*
 * Three 64-bit fields, named for the record, preview and capture streams.
 */
namespace VisioForge.Types.Sensoray
{
    public struct s2253_first_scr
    {
        public ulong @record;
        public ulong preview;
        public ulong capture;
    }
}
