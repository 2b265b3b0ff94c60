using System;
using System.Runtime.InteropServices;

namespace VisioForge.VideoFingerPrinting
{
    public static class VFPSearch
    {
        [DllImport("msvcrt.dll", EntryPoint = "memcpy", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CopyMemory(IntPtr pDest, IntPtr pSrc, Int32 length);

        public static void SetLicenseKey(string licenseKey)
        {
            VFPAPI.VFPSetLicenseKey(licenseKey);
        }

        /// <summary>
        /// Zero width, height or stride returns 0 without calling native code; an exception is
        /// printed and returns 1.
        /// </summary>
        public static int Process(IntPtr ptr, int w, int h, int s, TimeSpan time, ref VFPSearchData video)
        {
            try
            {
                if (w == 0)
                {
                    return 0;
                }
                if (h == 0)
                {
                    return 0;
                }
                if (s == 0)
                {
                    return 0;
                }
                return VFPAPI.VFPSearch_Process(ptr, w, h, s, time.TotalMilliseconds, video.Data);
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.StackTrace);
            }
            return 1;
        }

        /// <summary>
        /// Creates serialized fingerprint. Search data object will be dumped but not freed so that fingerprint could be further updated if needed
        /// The caller is responsible for freeing the memory
        /// </summary>
        public static IntPtr Build(out long length, ref VFPSearchData video)
        {
            int size;
            var buffer = VFPAPI.VFPSearch_Build(out size, video.Data);
           
            // The native result is copied into CoTaskMem so the caller owns it and frees it with
            // FreeCoTaskMem.
            var ptr = Marshal.AllocCoTaskMem(size);
            CopyMemory(ptr, buffer, size);
            length = size;

            return ptr;
        }


        /// <summary>
        /// Used for comparing two serialized fingerprints.
        /// This is a very primitive method, result values may be various
        /// </summary>
        public static int Search(VFPFingerPrint fp1, int skip1, VFPFingerPrint fp2, int skip2, out double difference, int maxDiff)
        {
            // Both fingerprints are copied into unmanaged memory for the native call and freed
            // right after it.
            var ptr1 = Marshal.AllocCoTaskMem(fp1.Data.Length);
            Marshal.Copy(fp1.Data, 0, ptr1, fp1.Data.Length);
            var ptr1Size = fp1.Data.Length;

            var ptr2 = Marshal.AllocCoTaskMem(fp2.Data.Length);
            Marshal.Copy(fp2.Data, 0, ptr2, fp2.Data.Length);
            var ptr2Size = fp2.Data.Length;

            // skip1 and skip2 are passed through unchanged, and maxDiff bounds the difference the
            // native search accepts.
            int ok = VFPAPI.VFPSearch_Search(ptr1, ptr1Size, skip1, ptr2, ptr2Size, skip2, out difference, maxDiff);

            Marshal.FreeCoTaskMem(ptr1);
            Marshal.FreeCoTaskMem(ptr2);

            return ok;
        }
    }
}
