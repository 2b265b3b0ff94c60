using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace VisioForge.MediaFramework.AudioEffects
{
    /// <summary>
    /// Delay effect interface.
    /// </summary>
    /// <remarks>Used to implement custom delay audio effect that outputs echo when sound plays.</remarks>
    [Guid("F5803607-1B25-422C-B55A-22305FC40C37")] // IID_IDCEchoDelay
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SuppressUnmanagedCodeSecurity]
    [ComImport]
    public interface IDCEchoDelay
    {
        /// <summary>
        /// Gets/sets whether effect is enabled on not.
        /// </summary>
        [PreserveSig]
        int get_Enabled(
            [MarshalAs(UnmanagedType.Bool)] out bool aEnabled);

        /// <summary>
        /// Vtable slot order must match the native interface exactly; each getter sits directly
        /// before its setter, so inserting, removing or reordering any member shifts every later
        /// call to the wrong native method.
        /// </summary>
        [PreserveSig]
        int set_Enabled(
            [In, MarshalAs(UnmanagedType.Bool)] bool aEnabled);

        /// <summary>
        /// Gets/sets kill main audio.
        /// </summary>
        [PreserveSig]
        int get_KillMain(
            [MarshalAs(UnmanagedType.Bool)] out bool aKillMain);

        /// <summary>
        /// Marshalled as a 4-byte Win32 BOOL, not a 1-byte bool; dropping the MarshalAs attribute
        /// would change the native signature.
        /// </summary>
        [PreserveSig]
        int set_KillMain(
            [In, MarshalAs(UnmanagedType.Bool)] bool aKillMain);

        /// <summary>
        /// Gets/sets number of delays.
        /// </summary>
        [PreserveSig]
        int get_NumDelays(
            out byte aNumDelays);

        /// <summary>
        /// Byte parameter limits the value to 0 through 255; larger counts cannot be passed.
        /// </summary>
        [PreserveSig]
        int set_NumDelays(
            [In] byte aNumDelays);

        /// <summary>
        /// Gets/sets highpass.
        /// </summary>
        [PreserveSig]
        int get_Highpass(
            [MarshalAs(UnmanagedType.Bool)] out bool aHighpass);

        [PreserveSig]
        int set_Highpass(
            [In, MarshalAs(UnmanagedType.Bool)] bool aHighpass);

        /// <summary>
        /// Gets/sets delay amp.
        /// </summary>
        [PreserveSig]
        int get_DelayAmp(
            out ushort aDelayAmp);

        [PreserveSig]
        int set_DelayAmp(
            [In] ushort aDelayAmp);

        /// <summary>
        /// Gets/sets delay.
        /// </summary>
        [PreserveSig]
        int get_Delay(
            out ushort aDelay);

        /// <summary>
        /// PreserveSig returns the raw HRESULT instead of throwing, so callers must check the
        /// result themselves.
        /// </summary>
        [PreserveSig]
        int set_Delay(
            [In] ushort aDelay);
    }
}
