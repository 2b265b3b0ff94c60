/*
 * Image overlay settings in sequential field order, so native code reads each field at a fixed
 * offset.
 */
using System.Runtime.InteropServices;

namespace VisioForge.Shared.MFP
{
    [StructLayout(LayoutKind.Sequential)]
    public struct VFGraphicalLogo
    {
        public uint X;
        public uint Y;

        public int StretchMode;

        public int HBmp;
        public int TranspLevel;
        public int ColorKey;

        /// <summary>
        /// Marshalled as a 4-byte Win32 BOOL.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool UseColorKey;

        /// <summary>
        /// Marshalled as a COM BSTR.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Filename;
    }
}
