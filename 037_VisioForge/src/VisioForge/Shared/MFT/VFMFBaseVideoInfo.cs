using System.Runtime.InteropServices;

namespace VisioForge.Shared.MFT
{
    /// <summary>
    /// VFMF_BaseVideoInfo
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct VFMFBaseVideoInfo
    {
        /// <summary>
        /// Width
        /// </summary>
        public int Width;

        /// <summary>
        /// Height
        /// </summary>
        public int Height;

        /// <summary>
        /// Color space
        /// </summary>
        public VFMFVideoColorSpace Colorspace;

        /// <summary>
        /// Stride
        /// </summary>
        public int Stride;

        /// <summary>
        /// Frame rate numerator
        /// </summary>
        public int FrameRateNum;

        /// <summary>
        /// Frame rate denominator
        /// </summary>
        public int FrameRateDen;
    }
}
