/*
 * Holds a start rectangle and a stop rectangle, each as position and size, in sequential layout
 * for native interop.
 */
using System.Runtime.InteropServices;

namespace VisioForge.Shared.MFP
{
    [StructLayout(LayoutKind.Sequential)]
    public struct VFPan
    {
        public int startX;
        public int startY;
        public int startWidth;
        public int startHeight;
        public int stopX;
        public int stopY;
        public int stopWidth;
        public int stopHeight;
    }
}
