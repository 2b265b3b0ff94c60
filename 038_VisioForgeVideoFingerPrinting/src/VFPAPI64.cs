namespace VisioForge.VideoFingerPrinting
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// VFPAPI64 Class wraps VideoFingerPrinting API (64-bit version) into C# style: the same entry points
    /// as VFPAPI86 in the 64-bit build of the library.
    /// </summary>
    public static class VFPAPI64
    {
        [DllImport("VisioForge_VideoFingerprinting64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern void VFPSetLicenseKey([In, MarshalAs(UnmanagedType.LPWStr)] string licenseKey);

        [DllImport("VisioForge_VideoFingerprinting64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern void VFPSearch_Init(int count, IntPtr pDataTmp);

        [DllImport("VisioForge_VideoFingerprinting64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern IntPtr VFPSearch_Init2(int count);

        [DllImport("VisioForge_VideoFingerprinting64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern void VFPSearch_Clear(IntPtr pDataTmp);

        [DllImport("VisioForge_VideoFingerprinting64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int VFPSearch_Process(IntPtr p, int w, int h, int s, double dTime, IntPtr pDataTmp);

        [DllImport("VisioForge_VideoFingerprinting64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern IntPtr VFPSearch_Build(out int pLen, IntPtr pDataTmp);

        [DllImport("VisioForge_VideoFingerprinting64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int VFPSearch_Search(IntPtr pData1, int iLen1, int iSkip1, IntPtr pData2, int iLen2, int iSkip2, out double pDiff, int maxDiff);

        [DllImport("VisioForge_VideoFingerprinting64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern void VFPCompare_Init(int count, IntPtr pDataTmp);

        [DllImport("VisioForge_VideoFingerprinting64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern IntPtr VFPCompare_Init2(int count);

        [DllImport("VisioForge_VideoFingerprinting64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern void VFPCompare_Clear(IntPtr pDataTmp);

        [DllImport("VisioForge_VideoFingerprinting64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int VFPCompare_Process(IntPtr p, int w, int h, int s, double dTime, IntPtr pDataTmp);

        [DllImport("VisioForge_VideoFingerprinting64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern IntPtr VFPCompare_Build(out int pLen, IntPtr pDataTmp);

        [DllImport("VisioForge_VideoFingerprinting64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern double VFPCompare_Compare(IntPtr pData1, int iLen1, IntPtr pData2, int iLen2, int MaxS);

        [DllImport("VisioForge_VideoFingerprinting64.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern double VFPImageCompare_Compare(IntPtr image1, int image1width, int image1height, IntPtr image2, int image2width, int image2height);
    }
}
