/*
 * Declares status bindings in a vtable form and a dual form. They read the current video input and
 * genlock status and register an event for status changes.
 */
#nullable disable
namespace VisioForge.Shared.Decklink.DirectShow
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport]
    [Guid("15BE165D-BFF5-47F8-8E71-DE4657ABEBE5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDecklinkStatus
    {
        /// <summary>
        /// Without PreserveSig, the int return maps to the native method's final out-retval
        /// parameter, and a failing HRESULT throws. So this value is not an HRESULT, and the dual
        /// form has no return value at all.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetVideoInputStatus(out int videoStatus, out int genlockStatus);

        [MethodImpl(MethodImplOptions.InternalCall)]
        int RegisterVideoStatusChangeEvent([In] uint @event);
    }

    [Guid("8E530B1C-8276-4BFA-B8BA-4BD360C79FA7")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IADecklinkStatus
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void GetVideoInputStatus(out int videoStatus, out int genlockStatus);

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RegisterVideoStatusChangeEvent([In] uint @event);
    }
}
