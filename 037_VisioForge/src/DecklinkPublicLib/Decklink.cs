/*
 * Declares managed views of native COM interfaces for a Decklink capture filter: sending raw
 * device commands, a sample grabber with its callback, and input status queries. Each interface is
 * bound to its native counterpart by its Guid and is called through IUnknown, so the runtime
 * reaches it on a native object with QueryInterface. The grabber hands samples back by calling an
 * object passed to SetCallback that implements IDecklinkSampleGrabberCB.
 */
namespace DecklinkPublicLib
{
    using DirectShowLib;
    using VisioForge.Shared.Decklink.SDK;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// With ComImport, methods map to vtable slots in declaration order, so reordering or inserting
    /// members in any of these interfaces would call the wrong native method.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("72D62DE6-010F-48E6-A251-78CA285BDFE0")]
    public interface IDecklinkRawDeviceControl
    {
        /// <summary>
        /// command and response are passed by reference to their first byte, so callers pass the
        /// first element of a byte array; lenResponse goes in as a count and may come back changed
        /// by the native side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SendRawCommandSync([In] ref byte command, [In] uint lenCommand, [In, Out] ref byte response, [In, Out] ref uint lenResponse);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SendRawCommandAsync([In, Out] ref DecklinkRawCommandAsync args);
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("CAFA3E5A-16E0-42CE-B064-78DE6C3068F8")]
    public interface IDecklinkSampleGrabber
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetOneShot([In] int OneShot);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetMediaType([In] ref AMMediaType pamt);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetConnectedMediaType(out AMMediaType pamt);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetBufferSamples([In] int BufferThem);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetCurrentBuffer(out int pBufferSize, out int pBuffer);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetCurrentSample([MarshalAs(UnmanagedType.Interface)] out IMediaSample ppSample);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetCallback([In, MarshalAs(UnmanagedType.Interface)] IDecklinkSampleGrabberCB pCallback, [In] int WhichMethodToCallback);
    }

    [ComImport, Guid("C23F9F44-2BC3-425A-8F56-CDADA8FCC9E9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDecklinkSampleGrabberCB
    {
        /// <summary>
        /// Implemented on the managed side and handed to SetCallback; BufferCB gets the buffer as a
        /// reference to its first byte, with BufferLen as its length.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SampleCB([In] double SampleTime, [In, MarshalAs(UnmanagedType.Interface)] IMediaSample pSample);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BufferCB([In] double SampleTime, [In] ref byte pBuffer, [In] int BufferLen);
    }

    [ComImport, Guid("15be165d-bff5-47f8-8e71-de4657abebe5"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDecklinkStatus
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetVideoInputStatus(out int videoStatus, out int genlockStatus);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RegisterVideoStatusChangeEvent([In] uint @event);
    }
}
