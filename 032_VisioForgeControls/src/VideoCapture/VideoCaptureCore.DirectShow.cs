/*
 * Builds and exposes a list of DirectShow filter friendly names found through the system filter
 * mapper, and wraps filter property-page and merit operations for the capture core. The fill
 * method asks IFilterMapper2 for filters of at least normal merit that have both an input and an
 * output pin matching a fixed set of video major/subtype pairs. It stores each matching filter's
 * friendly name in the shared problemFilters field unless that name appears in
 * problemFilterExclusions, and the getter hands back that same field. The merit and dialog methods
 * delegate to meritManager and DSHelper, and each of these four turns a thrown exception into a
 * default result instead of letting it propagate.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VisioForge.Shared;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        /// <summary>
        /// Fills a list of problem filters.
        /// </summary>
        public void DirectShow_Filters_ProblemFilters_Fill()
        {
            // Starts as null so the check after the enumeration call covers the case where the
            // mapper hands back no enumerator.
            System.Runtime.InteropServices.ComTypes.IEnumMoniker emCompressors = null;

            // Creates the system filter mapper COM object and casts it to IFilterMapper2, the
            // interface whose EnumMatchingFilters does the search.
            var mapper = new FilterMapper2() as IFilterMapper2;

            // Media types are passed as a flat array of GUID pairs, with a major type at each even
            // index i and its subtype at i+1, so 82 entries describe 41 pairs, matching the count
            // of 41 given to EnumMatchingFilters; this array is used for the output pins.
            Guid[] cat = new Guid[82];
            cat[0] = MediaType.Video;
            cat[1] = MediaSubType.CLPL;
            cat[2] = MediaType.Video;
            cat[3] = MediaSubType.YUYV;
            cat[4] = MediaType.Video;
            cat[5] = MediaSubType.IYUV;
            cat[6] = MediaType.Video;
            cat[7] = MediaSubType.YVU9;
            cat[8] = MediaType.Video;
            cat[9] = MediaSubType.Y411;

            // Same pair layout, used for the input pins. Although cat and med are filled in
            // interleaved blocks, by the end both hold the same 41 pairs in the same order, each
            // with the Video major type: packed YUV formats, RGB and ARGB formats, YV12, NV12 and
            // the analog NTSC, PAL and SECAM subtypes.
            Guid[] med = new Guid[82];
            med[0] = MediaType.Video;
            med[1] = MediaSubType.CLPL;
            med[2] = MediaType.Video;
            med[3] = MediaSubType.YUYV;
            med[4] = MediaType.Video;
            med[5] = MediaSubType.IYUV;
            med[6] = MediaType.Video;
            med[7] = MediaSubType.YVU9;
            med[8] = MediaType.Video;
            med[9] = MediaSubType.Y411;
            med[10] = MediaType.Video;
            med[11] = MediaSubType.Y41P;
            med[12] = MediaType.Video;
            med[13] = MediaSubType.YUY2;
            med[14] = MediaType.Video;
            med[15] = MediaSubType.YVYU;

            // Output indices 10 to 21 receive the same subtypes med received at those indices
            // above.
            cat[10] = MediaType.Video;
            cat[11] = MediaSubType.Y41P;
            cat[12] = MediaType.Video;
            cat[13] = MediaSubType.YUY2;
            cat[14] = MediaType.Video;
            cat[15] = MediaSubType.YVYU;
            cat[16] = MediaType.Video;
            cat[17] = MediaSubType.UYVY;
            cat[18] = MediaType.Video;
            cat[19] = MediaSubType.Y211;
            cat[20] = MediaType.Video;
            cat[21] = MediaSubType.CLJR;

            med[16] = MediaType.Video;
            med[17] = MediaSubType.UYVY;
            med[18] = MediaType.Video;
            med[19] = MediaSubType.Y211;
            med[20] = MediaType.Video;
            med[21] = MediaSubType.CLJR;
            med[22] = MediaType.Video;
            med[23] = MediaSubType.IF09;
            med[24] = MediaType.Video;
            med[25] = MediaSubType.CPLA;
            med[26] = MediaType.Video;
            med[27] = MediaSubType.RGB1;
            med[28] = MediaType.Video;
            med[29] = MediaSubType.RGB4;
            med[30] = MediaType.Video;
            med[31] = MediaSubType.RGB8;
            med[32] = MediaType.Video;
            med[33] = MediaSubType.RGB565;
            med[34] = MediaType.Video;
            med[35] = MediaSubType.RGB555;
            med[36] = MediaType.Video;
            med[37] = MediaSubType.RGB24;
            med[38] = MediaType.Video;
            med[39] = MediaSubType.RGB32;
            med[40] = MediaType.Video;
            med[41] = MediaSubType.ARGB1555;
            med[42] = MediaType.Video;
            med[43] = MediaSubType.ARGB4444;
            med[44] = MediaType.Video;
            med[45] = MediaSubType.ARGB32;
            med[46] = MediaType.Video;
            med[47] = MediaSubType.YV12;
            med[48] = MediaType.Video;
            med[49] = MediaSubType.NV12;

            // Pairs 26 to 41 cover the analog video standards; index 81 is the last slot of the
            // 82-entry array.
            med[50] = MediaType.Video;
            med[51] = MediaSubType.AnalogVideo_NTSC_M;
            med[52] = MediaType.Video;
            med[53] = MediaSubType.AnalogVideo_PAL_B;
            med[54] = MediaType.Video;
            med[55] = MediaSubType.AnalogVideo_PAL_D;
            med[56] = MediaType.Video;
            med[57] = MediaSubType.AnalogVideo_PAL_G;
            med[58] = MediaType.Video;
            med[59] = MediaSubType.AnalogVideo_PAL_H;
            med[60] = MediaType.Video;
            med[61] = MediaSubType.AnalogVideo_PAL_I;
            med[62] = MediaType.Video;
            med[63] = MediaSubType.AnalogVideo_PAL_M;
            med[64] = MediaType.Video;
            med[65] = MediaSubType.AnalogVideo_PAL_N;
            med[66] = MediaType.Video;
            med[67] = MediaSubType.AnalogVideo_PAL_N_COMBO;
            med[68] = MediaType.Video;
            med[69] = MediaSubType.AnalogVideo_SECAM_B;
            med[70] = MediaType.Video;
            med[71] = MediaSubType.AnalogVideo_SECAM_D;
            med[72] = MediaType.Video;
            med[73] = MediaSubType.AnalogVideo_SECAM_G;
            med[74] = MediaType.Video;
            med[75] = MediaSubType.AnalogVideo_SECAM_H;
            med[76] = MediaType.Video;
            med[77] = MediaSubType.AnalogVideo_SECAM_K;
            med[78] = MediaType.Video;
            med[79] = MediaSubType.AnalogVideo_SECAM_K1;
            med[80] = MediaType.Video;
            med[81] = MediaSubType.AnalogVideo_SECAM_L;

            // Output entries from index 22 on mirror med exactly, so every one of the 82 slots in
            // cat is set before the mapper is called.
            cat[22] = MediaType.Video;
            cat[23] = MediaSubType.IF09;
            cat[24] = MediaType.Video;
            cat[25] = MediaSubType.CPLA;
            cat[26] = MediaType.Video;
            cat[27] = MediaSubType.RGB1;
            cat[28] = MediaType.Video;
            cat[29] = MediaSubType.RGB4;
            cat[30] = MediaType.Video;
            cat[31] = MediaSubType.RGB8;
            cat[32] = MediaType.Video;
            cat[33] = MediaSubType.RGB565;
            cat[34] = MediaType.Video;
            cat[35] = MediaSubType.RGB555;
            cat[36] = MediaType.Video;
            cat[37] = MediaSubType.RGB24;
            cat[38] = MediaType.Video;
            cat[39] = MediaSubType.RGB32;
            cat[40] = MediaType.Video;
            cat[41] = MediaSubType.ARGB1555;
            cat[42] = MediaType.Video;
            cat[43] = MediaSubType.ARGB4444;
            cat[44] = MediaType.Video;
            cat[45] = MediaSubType.ARGB32;
            cat[46] = MediaType.Video;
            cat[47] = MediaSubType.YV12;
            cat[48] = MediaType.Video;
            cat[49] = MediaSubType.NV12;

            cat[50] = MediaType.Video;
            cat[51] = MediaSubType.AnalogVideo_NTSC_M;
            cat[52] = MediaType.Video;
            cat[53] = MediaSubType.AnalogVideo_PAL_B;
            cat[54] = MediaType.Video;
            cat[55] = MediaSubType.AnalogVideo_PAL_D;
            cat[56] = MediaType.Video;
            cat[57] = MediaSubType.AnalogVideo_PAL_G;
            cat[58] = MediaType.Video;
            cat[59] = MediaSubType.AnalogVideo_PAL_H;
            cat[60] = MediaType.Video;
            cat[61] = MediaSubType.AnalogVideo_PAL_I;
            cat[62] = MediaType.Video;
            cat[63] = MediaSubType.AnalogVideo_PAL_M;
            cat[64] = MediaType.Video;
            cat[65] = MediaSubType.AnalogVideo_PAL_N;
            cat[66] = MediaType.Video;
            cat[67] = MediaSubType.AnalogVideo_PAL_N_COMBO;
            cat[68] = MediaType.Video;
            cat[69] = MediaSubType.AnalogVideo_SECAM_B;
            cat[70] = MediaType.Video;
            cat[71] = MediaSubType.AnalogVideo_SECAM_D;
            cat[72] = MediaType.Video;
            cat[73] = MediaSubType.AnalogVideo_SECAM_G;
            cat[74] = MediaType.Video;
            cat[75] = MediaSubType.AnalogVideo_SECAM_H;
            cat[76] = MediaType.Video;
            cat[77] = MediaSubType.AnalogVideo_SECAM_K;
            cat[78] = MediaType.Video;
            cat[79] = MediaSubType.AnalogVideo_SECAM_K1;
            cat[80] = MediaType.Video;
            cat[81] = MediaSubType.AnalogVideo_SECAM_L;

            // Cleared before enumerating, so a repeated call replaces the previous results instead
            // of appending to them.
            this.problemFilters.Clear();
            
            // Filters must have a merit of at least Normal and at least one input pin and one
            // output pin whose types match one of the 41 pairs; non-exact matching lets wildcard
            // types in a filter's registration match, the renderer requirement is off, and medium
            // and category are unconstrained.
            mapper.EnumMatchingFilters(
                out emCompressors,  // Place to put the moniker enum

                0,      // Reserved
                false,  // Don't use exact match
                Merit.Normal,  // Minimum merit

                // Input pin characteristics

                true,  // There is at least one input pin
                41,
                med,   // media types
                null,  // pin medium
                null,  // pin category
                false,  // Must be a renderer        

                // Output pin characteristics

                true,  // There is at least one out pin
                41,
                cat,   // media types
                null,
                null);

            // When no enumerator comes back the loop is skipped, leaving problemFilters empty
            // after the Clear above.
            if (emCompressors != null)
            {
                // One-element buffer, because Next is asked for a single moniker per call and
                // writes it into slot 0.
                System.Runtime.InteropServices.ComTypes.IMoniker[] m = new System.Runtime.InteropServices.ComTypes.IMoniker[1];

                // Next returns 0 (S_OK) only while it fetched the requested moniker, so any other
                // result, such as S_FALSE at the end of the list, stops the loop; IntPtr.Zero
                // skips reporting the fetched count.
                while (emCompressors.Next(1, m, IntPtr.Zero) == 0)
                {
                    // A null slot holds no moniker, so there is nothing to read or release for it.
                    if (m[0] == null)
                    {
                        continue;
                    }

                    object objF;
                    var guid = typeof(IPropertyBag).GUID;

                    // Binds the moniker to its property bag, the storage from which registration
                    // values such as FriendlyName are read.
                    m[0].BindToStorage(null, null, ref guid, out objF);

                    // The as-cast yields null if the bound object does not expose IPropertyBag, in
                    // which case only the moniker is released.
                    var pg = objF as IPropertyBag;

                    object devicePath;

                    if (pg != null)
                    {
                        // The FriendlyName value is the display name that goes into problemFilters
                        // and that entries of problemFilterExclusions are matched against.
                        pg.Read("FriendlyName", out devicePath, null);
                        var s = devicePath.ToString();

                        // Names are compared exactly and case-sensitively, and a name present in
                        // problemFilterExclusions is never added. Nothing prevents two filters with the same
                        // friendly name from both being added.
                        if (this.problemFilterExclusions.IndexOf(s) == -1)
                        {
                            this.problemFilters.Add(s);
                        }

                        // Releases the property bag inside the iteration, so its COM reference
                        // does not outlive the moniker it came from.
                        Marshal.ReleaseComObject(pg);
                    }

                    // The moniker is released and its slot nulled on every pass, so the buffer
                    // never carries a stale reference into the next call to Next.
                    Marshal.ReleaseComObject(m[0]);
                    m[0] = null;
                }
            }

            Marshal.ReleaseComObject(mapper);
        }

        /// <summary>
        /// Gets the list of problem filters.
        /// </summary>
        /// <returns>List of problem filters</returns>
        public List<string> DirectShow_Filters_ProblemFilters()
        {
            try
            {
                // Returns the field itself rather than a copy, so a caller that adds or removes
                // names changes the stored list, and a later fill clears the very list the caller
                // holds.
                return this.problemFilters;
            }
            catch
            {
                // Fallback of a fresh empty list, so the method answers with a list rather than an
                // exception.
                return new List<string>();
            }
        }

        /// <summary>
        /// Returns true if filter has property page or dialog.
        /// </summary>
        /// <param name="name">Filter name.</param>
        /// <param name="pageType">Property page type.</param>
        /// <returns>true if filter has dialog; otherwise, false.</returns>
        public static bool DirectShow_Filter_Has_Dialog(string name, VFPropertyPage pageType)
        {
            try
            {
                // Looks the filter up by name in the legacy DirectShow filter category only;
                // pageType selects which kind of property page or dialog DSHelper checks for.
                return DSHelper.FilterHasDialog(name, FilterCategory.LegacyAmFilterCategory, pageType);
            }
            catch (Exception)
            {
                // Any exception from the lookup gives false, the same answer as for a filter
                // without a dialog.
                return false;
            }
        }

        /// <summary>
        /// Gets the filter merit.
        /// </summary>
        /// <param name="name">The device name.</param>
        /// <returns>Filter merit.</returns>
        public uint DirectShow_Filter_Merit_Get(string name)
        {
            try
            {
                // Delegates the lookup to meritManager by name alone, passing string.Empty for its
                // second parameter.
                return this.meritManager.GetFilterMerit(name, string.Empty);
            }
            catch (Exception ex)
            {
                // Logging is skipped when logger is null, and the failure then shows only through
                // the return value.
                logger?.Error(ex, ex.Message);
                // Zero doubles as the failure value, so callers can't tell a failure from a stored
                // merit of zero by the return alone.
                return 0;
            }
        }

        /// <summary>
        /// Sets the filter merit.
        /// </summary>
        /// <param name="name">The device name.</param>
        /// <param name="merit">The merit.</param>
        /// <returns><c>true</c> if the specified merit is set, <c>false</c> otherwise.</returns>
        public bool DirectShow_Filter_Merit_Set(string name, uint merit)
        {
            try
            {
                // Returns meritManager's own success flag, with the name and string.Empty passed
                // the same way as in the getter.
                return this.meritManager.SetFilterMerit(name, string.Empty, merit);
            }
            catch (Exception ex)
            {
                logger?.Error(ex, ex.Message);
                // Exceptions are logged as in the getter and reported as false, the same value as
                // an unsuccessful set.
                return false;
            }
        }

        /// <summary>
        /// Shows the filter property page.
        /// </summary>
        /// <param name="parent">Parent window's handle.</param>
        /// <param name="name">Filter name.</param>
        /// <param name="pageType">Property page type.</param>
        public static void DirectShow_Filter_Show_Dialog(IntPtr parent, string name, VFPropertyPage pageType)
        {
            // Any exception is swallowed, so the caller gets no signal that the page could not be
            // shown.
            try
            {
                // Being static, the method logs through staticLogger instead of the instance
                // logger; the parent handle is forwarded to DSHelper unchanged.
                DSHelper.ShowFilterPropertyPage(parent, name, FilterCategory.LegacyAmFilterCategory, pageType, staticLogger);
            }
            catch (Exception)
            {
            }
        }
    }
}
