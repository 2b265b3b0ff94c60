using System.Runtime.InteropServices;

namespace VisioForge.Types.Sensoray
{
    /// <summary>
    /// Pack = 1 removes padding, so every field sits at the exact byte offset of the native header.
    /// Removing it would shift all fields after length.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct s2253_payload_header
    {
        public sbyte length; // total header length, even length in bytes
        public char fid;
        public char eof1;
        public char pts; // presentation timestamp present
        public char scr; // system clock reference field present
        public char res;
        public char sti;
        public char err;
        public char eoh; // end of header flag
        unsafe public fixed sbyte PTS[4]; //pts = scr if scrv == 1, scr valid, else pts = pts field and ptsv = 1
        unsafe public fixed sbyte SCR[6]; //scr = (0x23 | [45..0]<<2 | 0x04 | [14..0]<<1 | 0x04 | [29..15]<<0 | 0x01), lower 32 bits of 45-bit 90Khz clock
        /// <summary>
        /// Because of Pack = 1, seq follows the SCR bytes directly with no alignment gap.
        /// </summary>
        public ulong seq;
    }
}
