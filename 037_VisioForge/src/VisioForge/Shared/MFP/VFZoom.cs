/*
 * Holds per-axis zoom factors and integer shifts, in sequential layout for native interop.
 */
using System.Runtime.InteropServices;

namespace VisioForge.Shared.MFP
{
    [StructLayout(LayoutKind.Sequential)]
    public struct VFZoom
    {
        public double zoomX;
        public double zoomY;
        public int shiftX;
        public int shiftY;
    }
}
