/*
 * Declares the entry points of the native fingerprinting library together with the callback
 * delegate types and an engine choice. The signatures let the pointer returned by VFPSearch_Init2
 * or VFPCompare_Init2 be passed as pDataTmp to the matching Process, Build and Clear calls. Build
 * returns a pointer and a length, and Search and Compare take two such pointer-and-length pairs.
 */
namespace VisioForge.VideoFingerPrinting
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// VFPAPI86 Class wraps VideoFingerPrinting API (32-bit version) into C# style.
    /// </summary>
    public static class VFPAPI86
    {
        /// <summary>
        /// Every import uses StdCall with Unicode strings; LPWStr sends the key as a
        /// null-terminated UTF-16 string.
        /// </summary>
        [DllImport("VisioForge_VideoFingerprinting.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern void VFPSetLicenseKey([In, MarshalAs(UnmanagedType.LPWStr)] string licenseKey);

        /// <summary>
        /// This variant takes a state pointer from the caller, while VFPSearch_Init2 returns one;
        /// both take the same count.
        /// </summary>
        [DllImport("VisioForge_VideoFingerprinting.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern void VFPSearch_Init(int count, IntPtr pDataTmp);

        [DllImport("VisioForge_VideoFingerprinting.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern IntPtr VFPSearch_Init2(int count);

        [DllImport("VisioForge_VideoFingerprinting.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern void VFPSearch_Clear(IntPtr pDataTmp);

        /// <summary>
        /// The frame pointer p is handed to the native code unchanged together with w, h, s and the
        /// time in dTime; the int result is passed back as returned.
        /// </summary>
        [DllImport("VisioForge_VideoFingerprinting.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int VFPSearch_Process(IntPtr p, int w, int h, int s, double dTime, IntPtr pDataTmp);

        /// <summary>
        /// pLen receives the length for the returned pointer; because the return type is IntPtr,
        /// the marshaler does not copy or free that memory.
        /// </summary>
        [DllImport("VisioForge_VideoFingerprinting.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern IntPtr VFPSearch_Build(out int pLen, IntPtr pDataTmp);

        /// <summary>
        /// Each side takes its own pointer, length and skip; pDiff is set through the out
        /// parameter, separately from the int result.
        /// </summary>
        [DllImport("VisioForge_VideoFingerprinting.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int VFPSearch_Search(IntPtr pData1, int iLen1, int iSkip1, IntPtr pData2, int iLen2, int iSkip2, out double pDiff, int maxDiff);

        [DllImport("VisioForge_VideoFingerprinting.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern void VFPCompare_Init(int count, IntPtr pDataTmp);

        [DllImport("VisioForge_VideoFingerprinting.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern IntPtr VFPCompare_Init2(int count);

        [DllImport("VisioForge_VideoFingerprinting.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern void VFPCompare_Clear(IntPtr pDataTmp);

        [DllImport("VisioForge_VideoFingerprinting.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int VFPCompare_Process(IntPtr p, int w, int h, int s, double dTime, IntPtr pDataTmp);

        [DllImport("VisioForge_VideoFingerprinting.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern IntPtr VFPCompare_Build(out int pLen, IntPtr pDataTmp);

        /// <summary>
        /// Unlike VFPSearch_Search, this returns its result as a double and has no out parameter.
        /// </summary>
        [DllImport("VisioForge_VideoFingerprinting.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern double VFPCompare_Compare(IntPtr pData1, int iLen1, IntPtr pData2, int iLen2, int MaxS);

        /// <summary>
        /// Takes two raw image pointers with their own sizes and no state pointer, so no Init or
        /// Clear call appears in its signature.
        /// </summary>
        [DllImport("VisioForge_VideoFingerprinting.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern double VFPImageCompare_Compare(IntPtr image1, int image1width, int image1height, IntPtr image2, int image2width, int image2height);
    }

    /// <summary>
    /// Both callbacks return nothing; progress arrives as a plain int and errors as a managed
    /// string.
    /// </summary>
    public delegate void VFPProgressCallback(int percent);

    public delegate void VFPErrorCallback(string error);

    /// <summary>Core engines.</summary>
    public enum VFSimplePlayerEngine
    {
        /// <summary>LAV Filters.</summary>
        LAV,

        /// <summary>DirectShow.</summary>
        DirectShow,

        /// <summary>FFMPEG.</summary>
        FFMPEG
    }
}
