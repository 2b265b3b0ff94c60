namespace VisioForge.MediaFramework.Interfaces
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Interface for live source filter control.
    /// </summary>
    [ComImport]
    [Guid("C5290811-4095-42A3-946E-CB872FD98F62")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SuppressUnmanagedCodeSecurity]
    public interface IVFLiveSourceFilter
    {
        /// <summary>
        /// Set pins
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetPins(
            [In] [MarshalAs(UnmanagedType.Bool)] bool videoPin,
            [In] [MarshalAs(UnmanagedType.Bool)] bool audioPin);
    }
}
