/*
 * Declares raw device-control bindings in a dual form and a vtable form. Each form sends a command
 * byte buffer and waits for a response buffer, or hands a command off asynchronously. The two
 * forms pass the asynchronous command differently.
 */
#nullable disable
namespace VisioForge.Shared.Decklink.DirectShow
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    using VisioForge.Shared.Decklink.SDK;

    [Guid("AF2662C6-3ABE-498E-ADE9-2540B6E30608")]
    [TypeLibType(TypeLibTypeFlags.FDual |
                 TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IADecklinkRawDeviceControl
    {
        /// <summary>
        /// command and response each pass the address of their first byte, and lenCommand gives the
        /// command length. lenResponse goes both ways, so set it before the call and read it
        /// afterwards.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SendRawCommandSync([In] ref byte command, [In] uint lenCommand, [In][Out] ref byte response, [In][Out] ref uint lenResponse);

        /// <summary>
        /// UnmanagedType.Struct marshals the object as a VARIANT, passed in and back out alongside
        /// the cRawCommand count.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SendRawCommandAsync2([In][Out][MarshalAs(UnmanagedType.Struct)] ref object rawCommand, [In] uint cRawCommand);
    }

    [Guid("72D62DE6-010F-48E6-A251-78CA285BDFE0")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDecklinkRawDeviceControl
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SendRawCommandSync([In] ref byte command, [In] uint lenCommand, [In][Out] ref byte response, [In][Out] ref uint lenResponse);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void SendRawCommandAsync([In][Out] ref DecklinkRawCommandAsync args);
    }
}
