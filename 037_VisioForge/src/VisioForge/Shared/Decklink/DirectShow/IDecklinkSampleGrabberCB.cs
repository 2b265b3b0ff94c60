/*
 * Declares the COM callback interface that a managed object implements and passes to
 * IDecklinkSampleGrabber.SetCallback.
 */
using System.Runtime.InteropServices;
using DirectShowLib;

namespace VisioForge.Shared.Decklink.DirectShow
{
    [ComImport, Guid("C23F9F44-2BC3-425A-8F56-CDADA8FCC9E9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDecklinkSampleGrabberCB
    {
        void SampleCB([In] double SampleTime, [In, MarshalAs(UnmanagedType.Interface)] IMediaSample pSample);

        /// <summary>
        /// pBuffer is passed by reference, so the callee gets the address of the first byte;
        /// BufferLen is how many bytes follow it.
        /// </summary>
        void BufferCB([In] double SampleTime, [In] ref byte pBuffer, [In] int BufferLen);
    }
}
