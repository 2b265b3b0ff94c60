/*
 * Declares Win32 file-mapping values for interop: access-right flags, page and section protection
 * flags, and the SECURITY_ATTRIBUTES and SECURITY_DESCRIPTOR layouts used when creating a mapping.
 */
namespace VisioForge.VideoFingerPrinting.Sources
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Flags lets access rights be combined by bitwise OR, for example FileMapRead | FileMapWrite
    /// gives 0x0006.
    /// </summary>
    [Flags]
    public enum FileMapAccess : uint
    {
        FileMapCopy = 0x0001,
        FileMapWrite = 0x0002,
        FileMapRead = 0x0004,
        FileMapAllAccess = 0x001f,
        FileMapExecute = 0x0020,
    }

    [Flags]
    public enum FileMapProtection : uint
    {
        PageReadonly = 0x02,
        PageReadWrite = 0x04,
        PageWriteCopy = 0x08,
        PageExecuteRead = 0x20,
        PageExecuteReadWrite = 0x40,
        SectionCommit = 0x8000000,
        SectionImage = 0x1000000,
        SectionNoCache = 0x10000000,
        SectionReserve = 0x4000000,
    }

    /// <summary>
    /// Sequential layout keeps the fields in declared order, so the marshaler passes them in the
    /// layout the native side expects.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SECURITY_ATTRIBUTES
    {
        public int nLength;
        public IntPtr lpSecurityDescriptor;
        public int bInheritHandle;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SECURITY_DESCRIPTOR
    {
        public byte revision;
        public byte size;
        public short control;
        public IntPtr owner;
        public IntPtr group;
        public IntPtr sacl;
        public IntPtr dacl;
    }
}
