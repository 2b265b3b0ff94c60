using System;
using System.Runtime.InteropServices;
using System.Security;
// ReSharper disable UnusedMember.Global

namespace VisioForge.Shared
{
    /// <summary>
    /// Methods are declared in vtable order after IUnknown, so reordering them would call the wrong
    /// native slot.
    /// </summary>
    [ComImport, SuppressUnmanagedCodeSecurity]
    [Guid("46858c3a-0dc6-45e3-b760-d4eef16cb325")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDirectSoundFXWavesReverb
    {
        /// <summary>
        /// The returned int is the native HRESULT, because these methods are marked PreserveSig and
        /// keep their signature as declared; callers must check it.
        /// </summary>
        [PreserveSig]
        int SetAllParameters([MarshalAs(UnmanagedType.Struct), In] DSFXWavesReverb pcDsFxWavesReverb);

        [PreserveSig]
        int GetAllParameters([MarshalAs(UnmanagedType.Struct), Out] out DSFXWavesReverb pDsFxWavesReverb);
    }

    [ComImport, SuppressUnmanagedCodeSecurity]
    [Guid("c03ca9fe-fe90-4204-8078-82334cd177da")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDirectSoundFXParamEq
    {
        [PreserveSig]
        int SetAllParameters(
            [MarshalAs(UnmanagedType.Struct), In]
            DSFXParamEq pcDsFxParamEq);

        /// <summary>
        /// The struct is filled by the native side; on a failing HRESULT its contents should not be
        /// used.
        /// </summary>
        [PreserveSig]
        int GetAllParameters(
            [MarshalAs(UnmanagedType.Struct), Out]
            out DSFXParamEq pDsFxParamEq);
    }
}
