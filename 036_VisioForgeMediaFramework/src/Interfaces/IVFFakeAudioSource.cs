namespace VisioForge.MediaFramework.Interfaces
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Fake audio source interface.
    /// </summary>
    [ComImport]
    [Guid("7E8774B4-9A64-4837-8A3B-6743B88B1B2B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SuppressUnmanagedCodeSecurity]
    public interface IVFFakeAudioSource
    {
        /// <summary>
        /// Set parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int set_settings(
            int channels,
            int samplerate,
            int bps);
    }
}
