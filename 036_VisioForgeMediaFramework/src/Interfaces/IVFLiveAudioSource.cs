namespace VisioForge.MediaFramework.Interfaces
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Live audio source interface.
    /// </summary>
    [ComImport]
    [Guid("E77F8F9F-7598-4051-AA12-EBF2E9BF0815")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SuppressUnmanagedCodeSecurity]
    public interface IVFLiveAudioSource
    {
        /// <remarks>
        /// Implements method AddFrame
        /// </remarks>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int AddFrame([In, MarshalAs(UnmanagedType.LPStruct)] AVFrameData frame);

        /// <remarks>
        /// Implements method AddFrame2
        /// </remarks>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int AddFrame2(AVFrameData frame);

        /// <summary>
        /// Set PCM info.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetPCMInfo2(int channels, int bps, int sampleRate);

        /// <summary>
        /// Declaration order fixes the COM vtable slot, so keep this last. PreserveSig hands back
        /// the native HRESULT as the int, and a failure is never thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetFrameDuration(long frameDuration);
    }
}
