using System;
using System.Runtime.InteropServices;

namespace VisioForge.VideoFingerPrinting
{
    /// <summary>
    /// Fingerprint struct.
    /// </summary>
    public struct VFPCompareData
    {
        /// <summary>
        /// Gets or sets data.
        /// </summary>
        public IntPtr Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VFPCompareData"/> struct.
        /// </summary>
        /// <param name="duration">The duration.</param>
        public VFPCompareData(int duration)
        {
            // Each instance owns a native state. Because this is a struct, copies share the same
            // pointer, so Free must be called once only.
            this.Data = VFPAPI.VFPCompare_Init2(duration);
        }

        /// <summary>
        /// Frees resources.
        /// </summary>
        public void Free()
        {
            VFPAPI.VFPCompare_Clear(this.Data);
        }
    }

    /// <summary>
    /// Compare methods.
    /// </summary>
    public static class VFPCompare
    {
        [DllImport("msvcrt.dll", EntryPoint = "memcpy", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CopyMemory(IntPtr pDest, IntPtr pSrc, int length);

        /// <summary>
        /// Sets the license key.
        /// </summary>
        /// <param name="licenseKey">The license key.</param>
        public static void SetLicenseKey(string licenseKey)
        {
            VFPAPI.VFPSetLicenseKey(licenseKey);
        }

        /// <summary>
        /// Processes the specified PTR.
        /// </summary>
        /// <param name="ptr">The PTR.</param>
        /// <param name="w">The w.</param>
        /// <param name="h">The h.</param>
        /// <param name="s">The s.</param>
        /// <param name="dTime">The d time.</param>
        /// <param name="data">The data.</param>
        /// <returns>Native result code.</returns>
        public static int Process(IntPtr ptr, int w, int h, int s, TimeSpan dTime, ref VFPCompareData data)
        {
            return VFPAPI.VFPCompare_Process(ptr, w, h, s, dTime.TotalMilliseconds, data.Data);
        }

        /// <summary>
        /// Builds the specified length.
        /// </summary>
        /// <param name="length">The length.</param>
        /// <param name="video">The video.</param>
        /// <returns>Pointer to a copy of the built data.</returns>
        public static IntPtr Build(out long length, ref VFPCompareData video)
        {
            int iLen;
            IntPtr pVideo = VFPAPI.VFPCompare_Build(out iLen, video.Data);

            // The native result is copied into CoTaskMem memory that the caller owns and must
            // free. The native buffer itself stays tied to the state.
            IntPtr p = Marshal.AllocCoTaskMem(iLen);
            CopyMemory(p, pVideo, iLen);

            length = iLen;
            return p;
        }


        /// <summary>
        /// Compares the specified fp1.
        /// </summary>
        /// <param name="fp1">The fp1.</param>
        /// <param name="fp2">The fp2.</param>
        /// <param name="maxDifference">The maximum difference.</param>
        /// <returns>Difference value.</returns>
        public static double Compare(VFPFingerPrint fp1, VFPFingerPrint fp2, int maxDifference)
        {
            // Managed fingerprint bytes are copied into native memory for the call and freed
            // afterwards, so the native code never holds managed arrays.
            var iDataPtr1 = Marshal.AllocCoTaskMem(fp1.Data.Length);
            Marshal.Copy(fp1.Data, 0, iDataPtr1, fp1.Data.Length);
            int iDataLen1 = fp1.Data.Length;

            var iDataPtr2 = Marshal.AllocCoTaskMem(fp2.Data.Length);
            Marshal.Copy(fp2.Data, 0, iDataPtr2, fp2.Data.Length);
            int iDataLen2 = fp2.Data.Length;

            // The last argument is passed to the native MaxS parameter, which is documented as the
            // maximal shift in seconds.
            double result = VFPAPI.VFPCompare_Compare(iDataPtr1, iDataLen1, iDataPtr2, iDataLen2, maxDifference);


            Marshal.FreeCoTaskMem(iDataPtr1);
            Marshal.FreeCoTaskMem(iDataPtr2);

            return result;
        }
    }
}
