namespace VisioForge.MediaFramework.Interfaces
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Implements SG callback function.
    /// </summary>
    [ComImport]
    [Guid("3F3637A1-2AF5-4F8D-8167-BD6BE0DA8A51")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [SuppressUnmanagedCodeSecurity]
    public interface IVFSGCallback
    {
        /// <summary>
        /// Set callback function.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int set_sg_callback([MarshalAs(UnmanagedType.FunctionPtr)] BufferVFCB Callback);
    }
}
