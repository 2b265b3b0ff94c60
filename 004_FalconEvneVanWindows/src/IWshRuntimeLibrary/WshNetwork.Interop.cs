namespace IWshRuntimeLibrary
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.InteropServices;


    [ComImport, DefaultMember("FullName"), TypeIdentifier, Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    public interface IWshShortcut
    {
        [DispId(0)]
        string FullName { [return: MarshalAs(UnmanagedType.BStr)][DispId(0)]get; }
        [DispId(0x3e8)]
        string Arguments { [DispId(0x3e8)][return: MarshalAs(UnmanagedType.BStr)]get; [param: In, MarshalAs(UnmanagedType.BStr)][DispId(0x3e8)]set; }
        [DispId(0x3e9)]
        string Description { [DispId(0x3e9)][return: MarshalAs(UnmanagedType.BStr)]get; [param: In, MarshalAs(UnmanagedType.BStr)][DispId(0x3e9)]set; }
        [DispId(0x3eb)]
        string IconLocation { [DispId(0x3eb)][return: MarshalAs(UnmanagedType.BStr)]get; [param: In, MarshalAs(UnmanagedType.BStr)][DispId(0x3eb)]set; }
        [DispId(0x3ed)]
        string TargetPath { [return: MarshalAs(UnmanagedType.BStr)][DispId(0x3ed)]get; [DispId(0x3ed)][param: In, MarshalAs(UnmanagedType.BStr)]set; }
        [DispId(0x3ee)]
        int WindowStyle { [DispId(0x3ee)]get; [DispId(0x3ee)][param: In]set; }
        [DispId(0x3ef)]
        string WorkingDirectory { [DispId(0x3ef)][return: MarshalAs(UnmanagedType.BStr)]get; [param: In, MarshalAs(UnmanagedType.BStr)][DispId(0x3ef)]set; }
        [DispId(0x7d1)]
        void Save();
    }
}
