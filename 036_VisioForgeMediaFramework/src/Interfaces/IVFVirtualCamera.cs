/*
 * Declares a COM interface, bound by its GUID, for passing a license string and an instance value
 * to a native virtual camera.
 */
namespace VisioForge.MediaFramework.Interfaces
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Interface for virtual camera functions.
    /// </summary>
    [ComImport]
    [Guid("A96631D2-4AC9-4F09-9F34-FF8229087DEB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SuppressUnmanagedCodeSecurity]
    public interface IVFVirtualCamera
    {
        /// <summary>
        /// The string is marshalled as a null-terminated UTF-16 string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int set_license([MarshalAs(UnmanagedType.LPWStr)] string license);

        /// <summary>
        /// The char is sent as an unsigned 16-bit value.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int set_instance([MarshalAs(UnmanagedType.U2)] char instance);

}
}
