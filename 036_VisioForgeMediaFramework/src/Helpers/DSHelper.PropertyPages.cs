namespace VisioForge.MediaFramework.Helpers
{
    using System;
    using System.Runtime.InteropServices;

    using DirectShowLib;

    using Serilog;

    using VisioForge.Types;

    /// <summary>
    /// Property page helpers the capture core (032) calls: whether a filter has a page, and showing
    /// one with the failure logged to the caller's logger.
    /// </summary>
    public static partial class DSHelper
    {
        /// <summary>
        /// Gets a value indicating whether the filter named <paramref name="filterName"/> of the
        /// category has the property page (or VFW dialog) <paramref name="propertyPage"/>.
        /// </summary>
        public static bool FilterHasDialog(string filterName, Guid filterCategory, VFPropertyPage propertyPage)
        {
            var graph = (IFilterGraph2)new FilterGraph();
            var filter = AddNamedFilter(graph, filterCategory, filterName);
            try
            {
                switch (propertyPage)
                {
                    case VFPropertyPage.Default:
                        return filter is ISpecifyPropertyPages;
                    case VFPropertyPage.VFWCapDisplay:
                        return filter is IAMVfwCaptureDialogs captureDialogs && captureDialogs.HasDialog(VfwCaptureDialogs.Display) == 0;
                    case VFPropertyPage.VFWCompConfig:
                        return filter is IAMVfwCompressDialogs configDialogs && configDialogs.ShowDialog(VfwCompressDialogs.QueryConfig, IntPtr.Zero) == 0;
                    case VFPropertyPage.VFWCompAbout:
                        return filter is IAMVfwCompressDialogs aboutDialogs && aboutDialogs.ShowDialog(VfwCompressDialogs.QueryAbout, IntPtr.Zero) == 0;
                    default:
                        return false;
                }
            }
            finally
            {
                if (filter != null && Marshal.IsComObject(filter))
                {
                    Marshal.ReleaseComObject(filter);
                }

                if (Marshal.IsComObject(graph))
                {
                    Marshal.ReleaseComObject(graph);
                }
            }
        }

        /// <summary>
        /// Shows the property page of the filter named <paramref name="filterName"/>; a failure goes
        /// to <paramref name="log"/>.
        /// </summary>
        public static void ShowFilterPropertyPage(IntPtr parent, string filterName, Guid filterCategory, VFPropertyPage propertyPage, ILogger log)
        {
            try
            {
                ShowFilterPropertyPage(parent, filterName, filterCategory, propertyPage);
            }
            catch (Exception ex)
            {
                log?.Error(ex.Message, ex);
            }
        }
    }
}
