/*
 * Interop callback that receives a raw buffer pointer with its length, frame width and height, and
 * time span.
 */
namespace VisioForge.MediaFramework.Interfaces
{
    using System;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// The handler can set updateFrame because it is passed by reference as a Win32 BOOL.
    /// </summary>
    public delegate int BufferCBProc([In] IntPtr handle, [In] uint handle_id, [In] IntPtr pBuffer, int BufferLen, int width, int height, long StartTime, long StopTime, [MarshalAs(UnmanagedType.Bool)] ref bool updateFrame);
}
