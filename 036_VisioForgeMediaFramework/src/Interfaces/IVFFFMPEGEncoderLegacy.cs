namespace VisioForge.MediaFramework.Interfaces
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Legacy FFMPEG encoder interface.
    /// </summary>
    [ComImport]
    [Guid("17B8FF7D-A67F-45CE-B425-0E4F607D8C60")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SuppressUnmanagedCodeSecurity]
    public interface IVFFFMPEGEncoderLegacy
    {
        /// <summary>
        /// Set settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void set_settings([In] LegacyFFMPEGOutputSettings settings);
    }
}
