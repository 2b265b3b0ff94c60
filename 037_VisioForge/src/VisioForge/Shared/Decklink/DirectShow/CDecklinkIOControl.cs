/*
 * Declares the board I/O settings as two COM bindings with the same sixteen operations in the same
 * order. IDecklinkIOControl is called through the vtable, and each method returns its HRESULT as
 * an int. IADecklinkIOControl is a dual interface with DispIds 1 to 16, and its methods return
 * nothing. The two differ in how booleans cross the boundary and in how failure reaches the
 * caller. Each must be kept in step with its native layout rather than with the other.
 */
#nullable disable
namespace VisioForge.Shared.Decklink.DirectShow
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Calls on this IUnknown-based interface go by vtable slot, so the methods must stay in native
    /// declaration order. Moving or inserting one would send every later call to the wrong native
    /// method.
    /// </summary>
    [ComImport]
    [Guid("60F58A81-A387-4922-AAAC-998BD9FBE1AA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SuppressUnmanagedCodeSecurity]
    public interface IDecklinkIOControl
    {
        /// <summary>
        /// PreserveSig keeps the HRESULT as the return value instead of throwing, so callers must
        /// check it themselves: 0 is success and any negative value is failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetIOFeatures(out uint features);

        /// <summary>
        /// These flags cross as raw 32-bit ints with no conversion, unlike the Bool-marshalled
        /// parameters further down.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetAnalogueOutput([In] int isComponent, [In] int setupIs75);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetVideoInput([In] int inputIsDigital, [In] int isComponent, [In] int setupIs75);

        /// <summary>
        /// UnmanagedType.Bool marshals the value as a 4-byte Win32 BOOL, with true as 1 and false
        /// as 0. This gives it the same width as the int flag in the dual interface's matching
        /// method.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetDualLinkOutput([In][MarshalAs(UnmanagedType.Bool)] bool enableDualLinkOutput);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetSingleFieldOutputForSynchronousFrames([In][MarshalAs(UnmanagedType.Bool)] bool singleFieldOutput);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetHDTVPulldownOnOutput([In][MarshalAs(UnmanagedType.Bool)] bool enableHDTV32PulldownOnOutput);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetBlackToDeckInCapture([In] uint blackToDeckSetting);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetAFrameReference([In] uint aFrameReference);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetCaptureVANCLines([In] uint vancLine1, [In] uint vancLine2, [In] uint vancLine3);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetVideoOutputDownconversionMode([In] uint downconversionMode);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetAudioInputSource([In] uint audioInputSource);

        /// <summary>
        /// timingOffset is the only signed setting besides the int flags, so negative offsets can
        /// be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetGenlockTiming([In] int timingOffset);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetVideoOutputDownconversionMode2(
          [In] uint downconversionMode,
          [In][MarshalAs(UnmanagedType.Bool)] bool selectVideoOutputConversionOutputs);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetCaptureTimecodeSource([In] uint timecodeSource);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetVideoInput2(
          [In] uint videoSource,
          [In][MarshalAs(UnmanagedType.Bool)] bool setupIs75,
          [In][MarshalAs(UnmanagedType.Bool)] bool componentLevelsSMPTE);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetAnalogueOutput2(
          [In] uint videoOutput,
          [In][MarshalAs(UnmanagedType.Bool)] bool setupIs75,
          [In][MarshalAs(UnmanagedType.Bool)] bool componentLevelsSMPTE);
    }

    /// <summary>
    /// In a dual interface, methods are reached both through the vtable and by IDispatch using the
    /// DispIds. Both the method order and the DispId numbers must keep matching the native
    /// definition.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    [Guid("EF0EE278-DFC0-432F-AD84-E780835B45B3")]
    public interface IADecklinkIOControl
    {
        /// <summary>
        /// Without PreserveSig, a failing HRESULT is thrown as a COMException instead of being
        /// returned, so these methods return nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void GetIOFeatures(out uint features);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void SetAnalogueOutput([In] int isComponent, [In] int setupIs75);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetVideoInput([In] int inputIsDigital, [In] int isComponent, [In] int setupIs75);

        /// <summary>
        /// Booleans here are plain ints, so callers pass 1 or 0 themselves where IDecklinkIOControl
        /// accepts a bool.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDualLinkOutput([In] int enableDualLinkOutput);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        void SetSingleFieldOutputForSynchronousFrames([In] int singleFieldOutput);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        void SetHDTVPulldownOnOutput([In] int enableHDTV32PulldownOnOutput);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        void SetBlackToDeckInCapture([In] uint blackToDeckSetting);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        void SetAFrameReference([In] uint aFrameReference);

        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetCaptureVANCLines([In] uint vancLine1, [In] uint vancLine2, [In] uint vancLine3);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        void SetVideoOutputDownconversionMode([In] uint downconversionMode);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        void SetAudioInputSource([In] uint audioInputSource);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        void SetGenlockTiming([In] int timingOffset);

        /// <summary>
        /// The second argument corresponds to the bool in IDecklinkIOControl's
        /// SetVideoOutputDownconversionMode2 but is typed uint here. Both are 4 bytes, and 1 and 0
        /// stand for true and false.
        /// </summary>
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetVideoOutputDownconversionMode2([In] uint downconversionMode, [In] uint selectVideoOutputConversionOutputs);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        void SetCaptureTimecodeSource([In] uint timecodeSource);

        /// <summary>
        /// setupIs75 and componentLevelsSMPTE are ints here but Bool-marshalled bools in
        /// IDecklinkIOControl. Both are 4 bytes wide, so the native side sees the same layout.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        void SetVideoInput2([In] uint videoSource, [In] int setupIs75, [In] int componentLevelsSMPTE);

        [DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetAnalogueOutput2([In] uint videoOutput, [In] int setupIs75, [In] int componentLevelsSMPTE);
    }
}
