using System.Runtime.InteropServices;

namespace VisioForge.MediaFramework.MediaInfo
{
    /// <summary>
    /// Format block of a subtitle stream (its format type is the subtitle info format): offset of
    /// the header data, ISO 639 language code (3 ANSI characters and a zero) and track name in
    /// UTF-16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SUBTITLE_INFO
    {
        public int dwOffset;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.U1)]
        public char[] IsoLang;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256, ArraySubType = UnmanagedType.U2)]
        public char[] TrackName;
    }
}
