// Stands in for the DirectShow .NET wrapper's (DirectShowLib) timecode reader interface and structures, which the
// capture source reads a DV camcorder's timecode through. DirectShow itself is not on this machine.
using System;
using System.Runtime.InteropServices;

namespace DirectShowLib
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Timecode
    {
        public short wFrameRate;
        public short wFrameFract;
        public int dwFrames;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TimecodeSample
    {
        public long qwTick;
        public Timecode timecode;
        public int dwUser;
        public int dwFlags;
    }

    [Guid("9B496CE1-811B-11cf-8C77-00AA006B6814")]
    public interface IAMTimecodeReader
    {
        [PreserveSig]
        int GetTimecode(ref TimecodeSample pTimecodeSample);
    }
}
