namespace VisioForge.MediaFramework.DS
{
    using System;
    using System.Runtime.InteropServices;

    public static partial class DSHelper
    {
        /// <summary>
        /// OLE entry point that shows a filter's property pages.
        /// </summary>
        private static class NativeMethods
        {
            public const int S_OK = 0;

            [DllImport("oleaut32.dll", CharSet = CharSet.Unicode)]
            public static extern int OleCreatePropertyFrame(
                IntPtr hwndOwner,
                int x,
                int y,
                string lpszCaption,
                int cObjects,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.IUnknown)] object[] ppUnk,
                int cPages,
                IntPtr lpPageClsID,
                int lcid,
                int dwReserved,
                IntPtr lpvReserved);
        }
    }
}

namespace VisioForge.MediaFramework.Helpers
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// OLE entry points.
    /// </summary>
    internal static class OleNative
    {
        internal static class PropertyFrame
        {
            [DllImport("oleaut32.dll", CharSet = CharSet.Unicode)]
            public static extern int OleCreatePropertyFrame(
                IntPtr hwndOwner,
                int x,
                int y,
                string lpszCaption,
                int cObjects,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.IUnknown)] object[] ppUnk,
                int cPages,
                IntPtr lpPageClsID,
                int lcid,
                int dwReserved,
                IntPtr lpvReserved);
        }
    }
}
