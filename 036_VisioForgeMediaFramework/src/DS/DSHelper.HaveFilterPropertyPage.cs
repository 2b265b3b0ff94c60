/*
 * Reports whether a DirectShow filter offers the requested kind of settings dialog. It casts the
 * filter to the COM interface that matches the requested page kind and, for the Video for Windows
 * interfaces, asks the filter whether that dialog exists.
 */
using System;
using DirectShowLib;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.VideoEffects;
using System.Runtime.CompilerServices;

namespace VisioForge.MediaFramework.DS
{
    public static partial class DSHelper
    {
        #region General methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HaveFilterPropertyPage(IBaseFilter filter, VFPropertyPage propertyPage)
        {
            switch (propertyPage)
            {
                case VFPropertyPage.GUID:
                    {
                        // Only the interface's presence is tested; GetPages is not called, so a
                        // filter exposing the interface reports true even with no pages.
                        ISpecifyPropertyPages PropertyPages = filter as ISpecifyPropertyPages;
                        bool hasPages = PropertyPages != null;
                        // The cast shares the caller's filter wrapper, so it is not released.
                        return hasPages;
                    }
                case VFPropertyPage.ProcAmpDialog:
                    {
                        IAMVfwCaptureDialogs CaptureDialogs = filter as IAMVfwCaptureDialogs;
                        if (CaptureDialogs != null)
                        {
                            // HasDialog returns an HRESULT, and only 0 (S_OK) counts as present;
                            // S_FALSE (1) or any error gives false.
                            bool result = (CaptureDialogs.HasDialog(VfwCaptureDialogs.Display) == 0);
                            return result;
                        }
                        return false;
                    }
                case VFPropertyPage.FormatDialog:
                    {
                        IAMVfwCompressDialogs CompressDialogs = filter as IAMVfwCompressDialogs;
                        if (CompressDialogs != null)
                        {
                            // QueryConfig only asks whether a configuration dialog is supported
                            // without opening it, so no parent window handle is passed.
                            bool result = (CompressDialogs.ShowDialog(VfwCompressDialogs.QueryConfig, IntPtr.Zero) == 0);
                            return result;
                        }
                        return false;
                    }

                // Page kinds without a case here always report false.
                default:
                    return false;
            }
        }

        #endregion
    }
}
