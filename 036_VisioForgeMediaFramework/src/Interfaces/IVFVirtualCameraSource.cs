/*
 * Declares a COM interface, bound by its GUID, for setting a native virtual camera source's video
 * size.
 */
namespace VisioForge.MediaFramework.Interfaces
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// VirtualCameraSource interface.
    /// </summary>
    [ComImport]
    [Guid("9D91D91F-3D2A-4127-9719-AF39DAD4A473")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SuppressUnmanagedCodeSecurity]
    public interface IVFVirtualCameraSource
    {
        /// <summary>
        /// Returns the native HRESULT instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetCustomVideoSize(int width, int height);

        /// <summary>
        /// Takes no arguments and returns an HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int FixResolution();
    }
}
