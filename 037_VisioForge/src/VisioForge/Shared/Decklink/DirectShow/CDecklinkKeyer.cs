/*
 * Declares keyer and media-sample bindings, each in a vtable form and a dual form with DispIds.
 * The keyer calls switch alpha blending on or off, set a fixed level or an automatic ramp cycle,
 * run single ramps over a number of frames, query keying support and set a timebase. The
 * media-sample calls hand back a VANC buffer pointer. No method here uses PreserveSig, so a
 * failing HRESULT surfaces as a COMException rather than a return value.
 */
#nullable disable
namespace VisioForge.Shared.Decklink.DirectShow
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Each call goes to the vtable slot matching its position, so this method order must match the
    /// native layout exactly.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("9D63ADFC-8D1A-451D-958E-12FA4B1EFD2F")]
    public interface IDecklinkKeyer
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_AlphaBlendModeOn([In] uint isExternalKey);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_AlphaBlendModeOff();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_AlphaLevel([In] uint alphaLevel);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_AlphaAutoBlendSettings([In] uint rampFrames, [In] uint onFrames, [In] uint offFrames, [In] uint blendProcessRepeats);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void do_AlphaRampOn([In] uint framesDuration);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void do_AlphaRampOff([In] uint framesDuration);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void get_DeviceSupportsKeying();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void get_DeviceSupportsExternalKeying();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_DefaultTimebase([In] int Timebase);
    }

    /// <summary>
    /// The media-sample interfaces sit between the two keyer interfaces but are separate COM
    /// interfaces with their own GUIDs. Their place in the file has no effect on either keyer's
    /// layout.
    /// </summary>
    [ComImport]
    [Guid("5BD0A576-D366-4DFA-96AE-5292971A4999")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComConversionLoss]
    public interface IADecklinkMediaSample
    {
        /// <summary>
        /// ppBuffer is a pointer passed by value, so the caller passes an address for the native
        /// side to write through.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void GetVANCBuffer([Out] nint ppBuffer);
    }

    [Guid("4CAEF6E0-714A-4B4C-902D-BC53AAB2C423")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComConversionLoss]
    [ComImport]
    public interface IDecklinkMediaSample
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetVANCBuffer([Out] nint ppBuffer);
    }

    /// <summary>
    /// DispIds 1 to 9 follow the same method order as IDecklinkKeyer. Both the order and the
    /// DispIds must keep matching the native definition.
    /// </summary>
    [Guid("4DB4A578-7353-46E3-A607-75F2E3B5E539")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IADecklinkKeyer
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void set_AlphaBlendModeOn([In] uint isExternalKey);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void set_AlphaBlendModeOff();

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_AlphaLevel([In] uint alphaLevel);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        void set_AlphaAutoBlendSettings([In] uint rampFrames, [In] uint onFrames, [In] uint offFrames, [In] uint blendProcessRepeats);

        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void do_AlphaRampOn([In] uint framesDuration);

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void do_AlphaRampOff([In] uint framesDuration);

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void get_DeviceSupportsKeying();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        void get_DeviceSupportsExternalKeying();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        void set_DefaultTimebase([In] int Timebase);
    }
}
