/*
 * Declares the managed view of a COM configuration interface, found by its GUID and derived
 * straight from IUnknown, so callers get it by casting a COM object that implements it.
 * PreserveSig on every method hands back the raw HRESULT as an int instead of throwing, so each
 * caller must check the result itself; under COM convention a negative value means failure.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace VisioForge.Types.Sensoray
{
    /// <summary>
    /// With ComImport the order in which the methods are declared fixes their vtable slots, so
    /// adding, removing or reordering members sends every later call to the wrong native method.
    /// </summary>
    [ComImport, Guid("38EBBC00-0569-4351-90A7-87EC39EE6126"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown), SuppressUnmanagedCodeSecurity]
    public interface IS2253Cfg
    {
        [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
        int SetBitrate(
            int bitrate); // initial desired bitrate in bits/sec (1000 to 4000000)

        [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
        int GetBitrate([Out] out int bitrate);

        [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
        int SetClock(s2253_clock clk); // epoch time in seconds (since midnight 1/1/1970) and microseconds

        [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
        int GetClock(s2253_clock clk);

        [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
        int SetOsd(s2253_osd osd);

        [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
        int GetOsd(s2253_osd osd);

        /// <summary>
        /// param is a plain int, so an s2253_parameter value has to be cast when passed.
        /// </summary>
        [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
        int SetParam(int param, int val);

        [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
        int GetParam(int param, out int val);

        [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
        int GetSerialNumber([Out] [MarshalAs(UnmanagedType.LPWStr)] string wsSerialNumber);

        /// <summary>
        /// The pointer is passed as is: the caller allocates at least size bytes, keeps them alive
        /// for the call and frees them afterwards.
        /// </summary>
        [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
        int GetParamExt(int param, int size, IntPtr data);

        [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
        int WaitGpioHigh(int timeout, out int res);

        [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
        int WaitGpioLow(int timeout, out int res);

        [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
        int WaitGpioChange(int timeout, out int res);

        [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
        int SetMp4fParams(int idx, s2253_mp4f_type type);

        [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
        int SetOverlayImage(s2253_overlay_image ovl, IntPtr data);

        [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
        int SetParamExt(int param, int size, IntPtr data);

        [PreserveSig, MethodImpl(MethodImplOptions.PreserveSig)]
        int SetTsAudio(int idx, s2253_ts_audio aud);
    }
}
