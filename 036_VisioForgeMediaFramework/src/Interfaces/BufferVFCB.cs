/*
 * Buffer callback shaped like BufferCBProc but without width and height, taking updateFrame by
 * reference as a BOOL.
 */
namespace VisioForge.MediaFramework.Interfaces
{
    using System;
    using System.Runtime.InteropServices;
    
    public delegate int BufferVFCB([In] IntPtr handle, [In] uint handle_id, [In] IntPtr pBuffer, int BufferLen, long StartTime, long StopTime, [MarshalAs(UnmanagedType.Bool)] ref bool updateFrame);
}
