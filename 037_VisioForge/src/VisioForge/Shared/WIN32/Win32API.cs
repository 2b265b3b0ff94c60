using System;
using System.Runtime.InteropServices;
using System.Security;

namespace VisioForge.Shared.WIN32
{
    /// <summary>
    /// Windows API calls and memory helpers.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public static class Win32API
    {
        /// <summary>
        /// True in a 32-bit process.
        /// </summary>
        public static bool X86
        {
            get { return IntPtr.Size == 4; }
        }

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Allocates task memory of the given size, filled with zeros. Free it with Marshal.FreeCoTaskMem.
        /// </summary>
        public static IntPtr AllocAndZeroMemory(int size)
        {
            IntPtr p = Marshal.AllocCoTaskMem(size);
            MemSet(p, 0, size);
            return p;
        }

        /// <summary>
        /// Fills count bytes at dest with value.
        /// </summary>
        public static void MemSet(IntPtr dest, byte value, int count)
        {
            for (int i = 0; i < count; i++)
            {
                Marshal.WriteByte(dest, i, value);
            }
        }

        /// <summary>
        /// Copies count bytes from source to dest.
        /// </summary>
        public static void CopyMemory(IntPtr dest, IntPtr source, int count)
        {
            byte[] buffer = new byte[count];
            Marshal.Copy(source, buffer, 0, count);
            Marshal.Copy(buffer, 0, dest, count);
        }
    }
}
