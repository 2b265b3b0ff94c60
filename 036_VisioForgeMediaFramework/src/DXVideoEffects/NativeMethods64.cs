/*
 * Declares the raw entry points of the native DirectX filter library twice, once for the 64-bit
 * build and once for the 32-bit build, with identical signatures so NativeMethods can forward to
 * either by process bitness. All calls use the Cdecl convention and do not record the Win32 last
 * error, so Marshal.GetLastWin32Error says nothing about them; results show only through return
 * values. The runtime loads a DllImport library on the first call into it. A process that goes
 * only through NativeMethods therefore loads just the build matching its bitness.
 */
#pragma warning disable SA1649 // File name should match first type name
#pragma warning disable SA1300 // Element should begin with upper-case letter
#pragma warning disable SYSLIB1054 // Use 'DllImportAttribute' instead of 'GeneratedDllImportAttribute' to generate P/Invoke marshalling code at compile time
#pragma warning disable SA1401 // Fields should be private

namespace VisioForge.MediaFramework.DXVideoEffects
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Bound to VisioForge_DXP64.dll; calling these from a 32-bit process fails when the runtime
    /// tries to load that library.
    /// </summary>
    public static class NativeMethods64
    {
        [DllImport("VisioForge_DXP64.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr DirectXFilters_InitializeHandle(uint source_width, uint source_height, uint destionation_width, uint destionation_height);

        [DllImport("VisioForge_DXP64.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr DirectXFilters_InitializeHandle2(uint sourceWidth0, uint sourceHeight0, uint sourceWidth1, uint sourceHeight1, uint destinationWidth, uint destinationHeight);

        /// <summary>
        /// FilterDescription holds only value fields, so the array is pinned and passed as a
        /// pointer to its first element for the length of the call.
        /// </summary>
        [DllImport("VisioForge_DXP64.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern int DirectXFilters_TransformHandleDescription(IntPtr handle, NativeMethods.FilterDescription[] filters, uint filter_size, IntPtr sourceMemory, IntPtr destinationMemory);

        [DllImport("VisioForge_DXP64.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern int DirectXFilters_TransformHandleDescription2(IntPtr handle, NativeMethods.FilterDescription[] filters, uint filter_size, IntPtr sourceMemory0, IntPtr sourceMemory1, IntPtr destinationMemory);

        [DllImport("VisioForge_DXP64.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern int DirectXFilters_ShutdownHandle(IntPtr handle);
    }

    /// <summary>
    /// Bound to VisioForge_DXP.dll, the 32-bit build. Its parameter lists must stay identical to
    /// NativeMethods64 so the wrapper can call either with the same arguments.
    /// </summary>
    public static class NativeMethods86
    {
        [DllImport("VisioForge_DXP.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr DirectXFilters_InitializeHandle(uint source_width, uint source_height, uint destionation_width, uint destionation_height);

        [DllImport("VisioForge_DXP.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr DirectXFilters_InitializeHandle2(uint sourceWidth0, uint sourceHeight0, uint sourceWidth1, uint sourceHeight1, uint destinationWidth, uint destinationHeight);

        [DllImport("VisioForge_DXP.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern int DirectXFilters_TransformHandleDescription(IntPtr handle, NativeMethods.FilterDescription[] filters, uint filter_size, IntPtr sourceMemory, IntPtr destinationMemory);

        [DllImport("VisioForge_DXP.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern int DirectXFilters_TransformHandleDescription2(IntPtr handle, NativeMethods.FilterDescription[] filters, uint filter_size, IntPtr sourceMemory0, IntPtr sourceMemory1, IntPtr destinationMemory);

        [DllImport("VisioForge_DXP.dll", SetLastError = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern int DirectXFilters_ShutdownHandle(IntPtr handle);
    }
}
