/*
 * Declares a native COM interface, bound by its GUID, for configuring a DirectShow sample grabber,
 * reading captured samples, or registering an IDecklinkSampleGrabberCB to receive them.
 */
using System;
using System.Runtime.InteropServices;
using DirectShowLib;

namespace VisioForge.Shared.Decklink.DirectShow
{
    [ComImport, Guid("CAFA3E5A-16E0-42CE-B064-78DE6C3068F8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDecklinkSampleGrabber
    {
        /// <summary>
        /// Keep the methods in this order, since COM calls reach them by vtable slot rather than by
        /// name.
        /// </summary>
        void SetOneShot([In] int OneShot);

        void SetMediaType([In] ref AMMediaType pamt);

        void GetConnectedMediaType([Out] out AMMediaType pamt);

        void SetBufferSamples([In] int BufferThem);

        void GetCurrentBuffer(out int pBufferSize, out int pBuffer);

        void GetCurrentSample([Out, MarshalAs(UnmanagedType.Interface)] out IMediaSample ppSample);

        void SetCallback([In, MarshalAs(UnmanagedType.Interface)] IDecklinkSampleGrabberCB pCallback, [In] int WhichMethodToCallback);
    }
}
