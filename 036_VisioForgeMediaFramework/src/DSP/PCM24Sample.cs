/*
 * A 24-bit PCM sample as three sequential bytes, low to high; only HighByte is signed, so it alone
 * carries the sign.
 */
using System.Runtime.InteropServices;

namespace VisioForge.MediaFramework.DSP
{
    [StructLayout(LayoutKind.Sequential, Pack = 0)]
    public struct PCM24Sample
    {
        public byte LowByte;

        public byte MidByte;
        
        public sbyte HighByte;
    }
}
