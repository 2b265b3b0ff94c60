/*
 * Declares two COM bindings for capture-banner calls, one called through the vtable and one dual
 * with DispIds. Each binding exposes the same two calls: one fetches a frame and one writes black
 * video.
 */
#nullable disable
namespace VisioForge.Shared.Decklink.DirectShow
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport]
    [ComConversionLoss]
    [Guid("26D02C91-B25F-40FF-9B39-63B3FABCC518")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDecklinkCaptureBanner
    {
        /// <summary>
        /// The pointer is passed by value, so the caller supplies an address for the native side to
        /// write through.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetNoInputFrame([Out] nint frame);

        /// <summary>
        /// Each ref byte passes only the address of its first byte, with no length. Callers pass
        /// the first element of a buffer that is large enough.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BlackVideo([In] ref byte bmih, [In] ref byte frame);
    }

    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("9B434A6C-768E-4F55-8EB2-D219EBA85193")]
    [ComConversionLoss]
    public interface IADecklinkCaptureBanner
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void GetNoInputFrame([Out] nint frame);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void BlackVideo([In] ref byte bmih, [In] ref byte frame);
    }
}
