/*
 * Declares a COM interface, matched by its GUID, that passes a source name to a native filter as
 * an ANSI string.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace VisioForge.Shared.ASIO
{
    [ComImport, SuppressUnmanagedCodeSecurity]
    [Guid("AF6BF8C9-8889-436C-A7AB-0C2E3FD91E27")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVFASIOSourceFilter
    {
        /// <summary>
        /// Returns the raw HRESULT instead of throwing; callers must check it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetSourceName([In]  [MarshalAs(UnmanagedType.LPStr)] string sourceName);
    }

}
