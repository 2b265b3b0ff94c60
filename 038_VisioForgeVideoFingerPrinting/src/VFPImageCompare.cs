/*
 * Compares two bitmaps through the native VFPAPI and returns the score it gives; SetLicenseKey
 * passes a key to the same API.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using VisioForge.Shared.MFP;

namespace VisioForge.VideoFingerPrinting
{
    public class VFPImageCompare
    {
        public static void SetLicenseKey(string vfpLicense)
        {
            VFPAPI.VFPSetLicenseKey(vfpLicense);
        }

        public static double Compare(System.Drawing.Bitmap image1, System.Drawing.Bitmap image2)
        {
            if (image1 == null ||
                image1.Width == 0 ||
                image1.Height == 0)
            {
                throw new Exception("First image to compare is null or empty.");
            }
            if (image2 == null ||
                image2.Width == 0 ||
                image2.Height == 0)
            {
                throw new Exception("Second image to compare is null or empty.");
            }


            // Each image is copied into its own unmanaged RGB24 buffer, sized as row stride times
            // height. The native call takes raw pixel pointers with each image's own width and
            // height, so the two images may differ in size.
            IntPtr ptr1 = Marshal.AllocCoTaskMem(ImageHelper.GetStrideRGB24(image1.Width) * image1.Height);
            ImageHelper.BitmapToIntPtr(image1, ptr1, image1.Width, image1.Height, PixelFormat.Format24bppRgb);

            IntPtr ptr2 = Marshal.AllocCoTaskMem(ImageHelper.GetStrideRGB24(image2.Width) * image2.Height);
            ImageHelper.BitmapToIntPtr(image2, ptr2, image2.Width, image2.Height, PixelFormat.Format24bppRgb);
            
            double res = VFPAPI.VFPImageCompare_Compare(ptr1, image1.Width, image1.Height, ptr2, image2.Width, image2.Height);

            // Both buffers are released once the native call has returned its score.
            Marshal.FreeCoTaskMem(ptr1);
            Marshal.FreeCoTaskMem(ptr2);
            return res;
        }
    }
}
