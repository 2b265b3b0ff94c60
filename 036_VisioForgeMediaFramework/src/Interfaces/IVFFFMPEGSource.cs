namespace VisioForge.MediaFramework.Interfaces
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Settings interface of the FFMPEG network source filter.
    /// </summary>
    [ComImport]
    [Guid("f12ee5cd-4e54-315a-ae4e-5df4d22fbbc0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SuppressUnmanagedCodeSecurity]
    public interface IVFFFMPEGSource
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetCredentials([MarshalAs(UnmanagedType.LPWStr)] string username, [MarshalAs(UnmanagedType.LPWStr)] string password);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetAudioEnabled([MarshalAs(UnmanagedType.Bool)] bool enabled);

        /// <summary>
        /// A rate above 0 makes the filter give frames at that rate (from an independent graph when
        /// asked); the instance ID tells several such sources apart.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetForcedFrameRate(double frameRate, [MarshalAs(UnmanagedType.Bool)] bool independentGraph, char instanceID);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetUseGraphClock([MarshalAs(UnmanagedType.Bool)] bool useGraphClock);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetSourceType(int sourceType);
    }
}
