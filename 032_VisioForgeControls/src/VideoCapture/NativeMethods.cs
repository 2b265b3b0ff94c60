using System.Runtime.InteropServices;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Native declarations of the capture core.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// An on-screen display item; the core keeps a list of them and reads no member of it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct VFOSDItem
        {
        }
    }
}
