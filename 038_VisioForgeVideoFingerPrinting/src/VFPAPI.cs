using System;
using System.Linq;
using System.Reflection;

namespace VisioForge.VideoFingerPrinting
{
    /// <summary>
    /// VFP API. Call VFPSetLicenseKey before the first call.
    /// </summary>
    public static class VFPAPI
    {
        public static bool X86()
        {
            // A pointer size of 4 bytes means a 32-bit process. Each API call uses this to route
            // to the matching native build.
            return (IntPtr.Size == 4);
        }

        public static void VFPSetLicenseKey(string licenseKey)
        {
            // Any key containing the demo placeholder is treated as a trial request.
            if (licenseKey.Contains("YOUR-DEMO-KEY-PART"))
            {
                licenseKey = "TRIAL";
            }

            if (licenseKey == "TRIAL")
            {
                // Trial validity is judged from the last-write time of this assembly's file. With
                // no file location the key becomes empty.
                var dllFile = Assembly.GetExecutingAssembly()?.Location;

                if (string.IsNullOrEmpty(dllFile))
                {
                    licenseKey = string.Empty;
                }
                else
                {
                    var lastModifiedDate = System.IO.File.GetLastWriteTime(dllFile);

                    // Within 30 days of that time the trial key is passed on. After that, an empty
                    // key is passed instead.
                    if ((DateTime.Now - lastModifiedDate).Days <= 30)
                    {
                        licenseKey = "YOUR-TRIAL-LICENSE-KEY"; // trial 30 days
                    }
                    else
                    {
                        licenseKey = string.Empty;
                    }
                }
            }

            if (X86())
            {
                VFPAPI86.VFPSetLicenseKey(licenseKey);
            }
            else
            {
                VFPAPI64.VFPSetLicenseKey(licenseKey);
            }
        }

        /// <summary>
        /// Initializes VFPSearch_... functions
        /// </summary>
        /// <param name="count">Average duration of final data in seconds</param>
        /// <param name="pDataTmp">Struct which will be filled</param>
        public static void VFPSearch_Init(int count, IntPtr pDataTmp)
        {
            if (X86())
            {
                VFPAPI86.VFPSearch_Init(count, pDataTmp);
            }
            else
            {
                VFPAPI64.VFPSearch_Init(count, pDataTmp);
            }
        }

        /// <summary>
        /// Returns a pointer to a newly allocated native search state. Release it with
        /// VFPSearch_Clear.
        /// </summary>
        public static IntPtr VFPSearch_Init2(int count)
        {
            if (X86())
            {
                return VFPAPI86.VFPSearch_Init2(count);
            }
            else
            {
                return VFPAPI64.VFPSearch_Init2(count);
            }
        }

        /// <summary>
        /// Clears variables initialized by a VFPSearch_Init
        /// </summary>
        /// <param name="pDataTmp">Struct to be clensed</param>
        public static void VFPSearch_Clear(IntPtr pDataTmp)
        {
            if (X86())
            {
                VFPAPI86.VFPSearch_Clear(pDataTmp);
            }
            else
            {
                VFPAPI64.VFPSearch_Clear(pDataTmp);
            }
        }

        /// <summary>
        /// Processes image with timestamp (VFPSearch)
        /// </summary>
        /// <param name="p">Data pointer</param>
        /// <param name="w">Image width</param>
        /// <param name="h">Image height</param>
        /// <param name="s">Image stride</param>
        /// <param name="dTime">Time</param>
        /// <param name="pDataTmp">Struct filled by by a VFPSearch_Init</param>
        /// <returns>Native result code</returns>
        public static int VFPSearch_Process(IntPtr p, int w, int h, int s, double dTime, IntPtr pDataTmp)
        {
            if (X86())
            {
                return VFPAPI86.VFPSearch_Process(p, w, h, s, dTime, pDataTmp);
            }
            else
            {
                return VFPAPI64.VFPSearch_Process(p, w, h, s, dTime, pDataTmp);
            }
        }

        /// <summary>
        /// Builds data array after VFPSearch
        /// </summary>
        /// <param name="pLen">Out built data len</param>
        /// <param name="pDataTmp">Struct filled by a VFPSearch_Process</param>
        /// <returns>Pointer to generated data</returns>
        public static IntPtr VFPSearch_Build(out int pLen, IntPtr pDataTmp)
        {
            if (X86())
            {
                return VFPAPI86.VFPSearch_Build(out pLen, pDataTmp);
            }
            else
            {
                return VFPAPI64.VFPSearch_Build(out pLen, pDataTmp);
            }
        }

        /// <summary>
        /// int.MaxValue from the native search means no position was found within maxDiff.
        /// </summary>
        public static int VFPSearch_Search(IntPtr pData1, int iLen1, int iSkip1, IntPtr pData2, int iLen2, int iSkip2, out double pDiff, int maxDiff)
        {
            int result;


            if (X86())
            {
                result = VFPAPI86.VFPSearch_Search(pData1, iLen1, iSkip1, pData2, iLen2, iSkip2, out pDiff, maxDiff);
            }
            else
            {
                result = VFPAPI64.VFPSearch_Search(pData1, iLen1, iSkip1, pData2, iLen2, iSkip2, out pDiff, maxDiff);
            }

            return result;
        }

        /// <summary>
        /// Initializes VFPCompare_... functions
        /// </summary>
        /// <param name="count">Average duration of final data in seconds</param>
        /// <param name="pDataTmp">Struct which will be filled</param>
        public static void VFPCompare_Init(int count, IntPtr pDataTmp)
        {
            if (X86())
            {
                VFPAPI86.VFPCompare_Init(count, pDataTmp);
            }
            else
            {
                VFPAPI64.VFPCompare_Init(count, pDataTmp);
            }
        }

        /// <summary>
        /// Returns a pointer to a newly allocated native compare state. Release it with
        /// VFPCompare_Clear.
        /// </summary>
        public static IntPtr VFPCompare_Init2(int count)
        {
            if (X86())
            {
                return VFPAPI86.VFPCompare_Init2(count);
            }
            else
            {
                return VFPAPI64.VFPCompare_Init2(count);
            }
        }

        /// <summary>
        /// Clears variables initialized by a VFPCompare_Init
        /// </summary>
        /// <param name="pDataTmp">Struct to be clensed</param>
        public static void VFPCompare_Clear(IntPtr pDataTmp)
        {
            if (X86())
            {
                VFPAPI86.VFPCompare_Clear(pDataTmp);
            }
            else
            {
                VFPAPI64.VFPCompare_Clear(pDataTmp);
            }
        }

        /// <summary>
        /// Processes image with timestamp (VFPCompare)
        /// </summary>
        /// <param name="p">Data pointer</param>
        /// <param name="w">Image width</param>
        /// <param name="h">Image height</param>
        /// <param name="s">Image stride</param>
        /// <param name="dTime">Time stamp</param>
        /// <param name="pDataTmp">Struct filled by by a VFPCompare_Init</param>
        /// <returns>Native result code</returns>
        public static int VFPCompare_Process(IntPtr p, int w, int h, int s, double dTime, IntPtr pDataTmp)
        {
            if (X86())
            {
                return VFPAPI86.VFPCompare_Process(p, w, h, s, dTime, pDataTmp);
            }
            else
            {
                return VFPAPI64.VFPCompare_Process(p, w, h, s, dTime, pDataTmp);
            }
        }

        /// <summary>
        /// Builds data array after VFPCompare
        /// </summary>
        /// <param name="pLen">Out built data len</param>
        /// <param name="pDataTmp">Struct filled by a VFPCompare_Process</param>
        /// <returns>Pointer to generated data</returns>
        public static IntPtr VFPCompare_Build(out int pLen, IntPtr pDataTmp)
        {
            if (X86())
            {
                return VFPAPI86.VFPCompare_Build(out pLen, pDataTmp);
            }
            else
            {
                return VFPAPI64.VFPCompare_Build(out pLen, pDataTmp);
            }
        }

        /// <summary>
        /// Compare 2 built data arrays and determine their similarity.
        /// </summary>
        /// <param name="pData1">Pointer to data 1</param>
        /// <param name="iLen1">Length of data 1</param>
        /// <param name="pData2">Pointer to data 2</param>
        /// <param name="iLen2">Length of data 2</param>
        /// <param name="MaxS">Maximal shift in seconds</param>
        /// <returns>Difference value</returns>
        public static double VFPCompare_Compare(IntPtr pData1, int iLen1, IntPtr pData2, int iLen2, int MaxS)
        {
            if (X86())
            {
                return VFPAPI86.VFPCompare_Compare(pData1, iLen1, pData2, iLen2, MaxS);
            }
            else
            {
                return VFPAPI64.VFPCompare_Compare(pData1, iLen1, pData2, iLen2, MaxS);
            }
        }

        /// <summary>
        /// Compares two raw images directly, without building fingerprints.
        /// </summary>
        public static double VFPImageCompare_Compare(IntPtr image1, int image1Width, int image1Height, IntPtr image2, int image2Width, int image2Height)
        {
            if (X86())
            {
                return VFPAPI86.VFPImageCompare_Compare(image1, image1Width, image1Height, image2, image2Width, image2Height);
            }
            else
            {
                return VFPAPI64.VFPImageCompare_Compare(image1, image1Width, image1Height, image2, image2Width, image2Height);
            }
        }
    }
}
