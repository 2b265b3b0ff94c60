/*
 * Declares a COM interface, bound by its GUID, through which managed code pushes frames into a
 * native live video source and sets their bitmap format and frame rate. Every method returns the
 * native HRESULT instead of throwing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using DirectShowLib;

namespace VisioForge.MediaFramework.Interfaces
{
    /// <summary>
    /// Live video source interface.
    /// </summary>
    [ComImport]
    [Guid("8E1449D8-0106-486A-85F4-FC9A5D52C2B2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SuppressUnmanagedCodeSecurity]
    public interface IVFLiveVideoSource
    {
        /// <summary>
        /// The frame is marshalled as a pointer to the structure, so the native side reads it
        /// through that pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int AddFrame([In, MarshalAs(UnmanagedType.LPStruct)] AVFrameData frame);

        /// <summary>
        /// Same call without LPStruct, so the frame follows AVFrameData's default marshalling.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int AddFrame2([In] AVFrameData frame);

        /// <remarks>
        /// Implements method SetBitmapInfo
        /// </remarks>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetBitmapInfo(BitmapInfoHeader bmi);

        /// <summary>
        /// The rate travels as a double, so fractional rates can be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetFrameRate(double frameRate);
    }
}
