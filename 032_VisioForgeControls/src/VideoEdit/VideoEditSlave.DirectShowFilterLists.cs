/*
 * Exposes and maintains the DirectShow filter name lists for the editor and sets preview audio
 * volume. The two list getters return the stored list instances themselves, so callers share them
 * with later updates. The blacklist and event-watcher setters only add to or clear lists that
 * other parts of the class read. DirectShow_Filters_ProblemFilters_Fill rebuilds
 * problemFilterNames by asking the system filter mapper for video filters and keeping the names
 * that are not in k4fqY0dVFa, so it must run before DirectShow_Filters_ProblemFilters returns
 * anything useful. Audio_Preview_SetVolume sends one value to up to eight audio renderers.
 */
namespace VisioForge.Controls.VideoEdit
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices.ComTypes;

    using DirectShowLib;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;

    using VisioForge.MediaFramework;

    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Gets the _directshow filters.
        /// </summary>
        /// <returns>List&lt;System.String&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> DirectShow_Filters()
        {
            // The field's list is returned by reference, not copied, so changes the caller makes
            // show up in this object. The catch falls back to a new empty list.
            try
            {
                return this.directShowFilterNames;
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// The _directsho w_ filters_ blacklist_ add.
        /// </summary>
        /// <param name="filter">The filter.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DirectShow_Filters_Blacklist_Add(string filter)
        {
            // The blacklist belongs to filterGraphCallbacks, so this call and the clear below
            // change that shared object's list rather than a field of this class. No null or
            // duplicate check is made here.
            this.filterGraphCallbacks.BlackList.Add(filter);
        }

        /// <summary>
        /// The _directsho w_ filters_ blacklist_ clear.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DirectShow_Filters_Blacklist_Clear()
        {
            this.filterGraphCallbacks.BlackList.Clear();
        }

        /// <summary>
        /// The _directsho w_ filters_ problemfilters.
        /// </summary>
        /// <returns>List&lt;System.String&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> DirectShow_Filters_ProblemFilters()
        {
            try
            {
                // The list is empty or stale until DirectShow_Filters_ProblemFilters_Fill has run.
                // As with DirectShow_Filters, the live instance is returned, and a later fill
                // clears and refills the list the caller already holds.
                return this.problemFilterNames;
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// The _directsho w_ filters_ event watche r_ add.
        /// </summary>
        /// <param name="name">The name.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DirectShow_Filters_EventWatcher_Add(string name)
        {
            // The name is appended to eventWatcherFilterNames with no check here for null, empty
            // or repeated names.
            this.eventWatcherFilterNames.Add(name);
        }

        /// <summary>
        /// The _directsho w_ filters_ event watche r_ clear.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DirectShow_Filters_EventWatcher_Clear()
        {
            this.eventWatcherFilterNames.Clear();
        }

        /// <summary>
        /// The _directsho w_ filters_ problemfilters_ fill.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DirectShow_Filters_ProblemFilters_Fill()
        {
            // IntPtr.Zero is passed to IEnumMoniker.Next as the fetched-count pointer, so the loop
            // learns whether a moniker came back only from the return code.
            IntPtr zero = IntPtr.Zero;
            // Clearing first makes each fill replace the previous result instead of adding to it.
            this.problemFilterNames.Clear();
            IFilterMapper2 mapper = (IFilterMapper2)new FilterMapper2();
            IEnumMoniker ppEnumMoniker = null;
            // The array holds major-type and subtype GUIDs in pairs. There are 41 pairs, 82 GUIDs
            // in all, covering uncompressed YUV and RGB formats and the analog NTSC, PAL and SECAM
            // formats.
            Guid[] rgType = new Guid[] {
                MediaType.Video, MediaSubType.CLPL, MediaType.Video, MediaSubType.YUYV, MediaType.Video, MediaSubType.IYUV, MediaType.Video, MediaSubType.YVU9, MediaType.Video, MediaSubType.Y411, 
                MediaType.Video, MediaSubType.Y41P, MediaType.Video, MediaSubType.YUY2, MediaType.Video, MediaSubType.YVYU, MediaType.Video, MediaSubType.UYVY, MediaType.Video, MediaSubType.Y211, 
                MediaType.Video, MediaSubType.CLJR, MediaType.Video, MediaSubType.IF09, MediaType.Video, MediaSubType.CPLA, MediaType.Video, MediaSubType.RGB1, MediaType.Video, MediaSubType.RGB4, 
                MediaType.Video, MediaSubType.RGB8, MediaType.Video, MediaSubType.RGB565, MediaType.Video, MediaSubType.RGB555, MediaType.Video, MediaSubType.RGB24, MediaType.Video, MediaSubType.RGB32, 
                MediaType.Video, MediaSubType.ARGB1555, MediaType.Video, MediaSubType.ARGB4444, MediaType.Video, MediaSubType.ARGB32, MediaType.Video, MediaSubType.YV12, MediaType.Video, MediaSubType.NV12, 
                MediaType.Video, MediaSubType.AnalogVideo_NTSC_M, MediaType.Video, MediaSubType.AnalogVideo_PAL_B, MediaType.Video, MediaSubType.AnalogVideo_PAL_D, MediaType.Video, MediaSubType.AnalogVideo_PAL_G, MediaType.Video, MediaSubType.AnalogVideo_PAL_H, 
                MediaType.Video, MediaSubType.AnalogVideo_PAL_I, MediaType.Video, MediaSubType.AnalogVideo_PAL_M, MediaType.Video, MediaSubType.AnalogVideo_PAL_N, MediaType.Video, MediaSubType.AnalogVideo_PAL_N_COMBO, MediaType.Video, MediaSubType.AnalogVideo_SECAM_B, 
                MediaType.Video, MediaSubType.AnalogVideo_SECAM_D, MediaType.Video, MediaSubType.AnalogVideo_SECAM_G, MediaType.Video, MediaSubType.AnalogVideo_SECAM_H, MediaType.Video, MediaSubType.AnalogVideo_SECAM_K, MediaType.Video, MediaSubType.AnalogVideo_SECAM_K1, MediaType.Video, MediaSubType.AnalogVideo_SECAM_L
             };
            // This is the same 41-pair list as rgType, used as the input types. A matching filter
            // must accept one of these formats on an input pin and produce one on an output pin.
            Guid[] pInTypes = new Guid[] {
                MediaType.Video, MediaSubType.CLPL, MediaType.Video, MediaSubType.YUYV, MediaType.Video, MediaSubType.IYUV, MediaType.Video, MediaSubType.YVU9, MediaType.Video, MediaSubType.Y411, 
                MediaType.Video, MediaSubType.Y41P, MediaType.Video, MediaSubType.YUY2, MediaType.Video, MediaSubType.YVYU, MediaType.Video, MediaSubType.UYVY, MediaType.Video, MediaSubType.Y211, 
                MediaType.Video, MediaSubType.CLJR, MediaType.Video, MediaSubType.IF09, MediaType.Video, MediaSubType.CPLA, MediaType.Video, MediaSubType.RGB1, MediaType.Video, MediaSubType.RGB4, 
                MediaType.Video, MediaSubType.RGB8, MediaType.Video, MediaSubType.RGB565, MediaType.Video, MediaSubType.RGB555, MediaType.Video, MediaSubType.RGB24, MediaType.Video, MediaSubType.RGB32, 
                MediaType.Video, MediaSubType.ARGB1555, MediaType.Video, MediaSubType.ARGB4444, MediaType.Video, MediaSubType.ARGB32, MediaType.Video, MediaSubType.YV12, MediaType.Video, MediaSubType.NV12, 
                MediaType.Video, MediaSubType.AnalogVideo_NTSC_M, MediaType.Video, MediaSubType.AnalogVideo_PAL_B, MediaType.Video, MediaSubType.AnalogVideo_PAL_D, MediaType.Video, MediaSubType.AnalogVideo_PAL_G, MediaType.Video, MediaSubType.AnalogVideo_PAL_H, 
                MediaType.Video, MediaSubType.AnalogVideo_PAL_I, MediaType.Video, MediaSubType.AnalogVideo_PAL_M, MediaType.Video, MediaSubType.AnalogVideo_PAL_N, MediaType.Video, MediaSubType.AnalogVideo_PAL_N_COMBO, MediaType.Video, MediaSubType.AnalogVideo_SECAM_B, 
                MediaType.Video, MediaSubType.AnalogVideo_SECAM_D, MediaType.Video, MediaSubType.AnalogVideo_SECAM_G, MediaType.Video, MediaSubType.AnalogVideo_SECAM_H, MediaType.Video, MediaSubType.AnalogVideo_SECAM_K, MediaType.Video, MediaSubType.AnalogVideo_SECAM_K1, MediaType.Video, MediaSubType.AnalogVideo_SECAM_L
             };
            // The call asks for filters with merit of at least Merit.Normal that have both an
            // input and an output pin (bInputNeeded and bOutputNeeded are true). Exact match is
            // off, and there is no medium or pin-category restriction. The counts are Length / 2
            // because the API takes pair counts, so 82 / 2 = 41.
            mapper.EnumMatchingFilters(out ppEnumMoniker, 0, false, Merit.Normal, true, (pInTypes.Length / 2), pInTypes, null, null, false, true, (rgType.Length / 2), rgType, null, null);
            if (ppEnumMoniker != null)
            {
                IMoniker[] pelt = new IMoniker[1];
                // Next returns 0 (S_OK) while it yields a moniker. Any other code, such as S_FALSE
                // at the end of the enumeration, stops the loop.
                while (ppEnumMoniker.Next(1, pelt, zero) == 0)
                {
                    if ((pelt != null) && (pelt[0] != null))
                    {
                        // Binding to storage as IPropertyBag reads the filter's registered
                        // properties without creating the filter itself.
                        Guid propertyBagIid = typeof(IPropertyBag).GUID;
                        object ppvObj;
                        pelt[0].BindToStorage(null, null, ref propertyBagIid, out ppvObj);
                        IPropertyBag propertyBag = ppvObj as IPropertyBag;
                        if (propertyBag != null)
                        {
                            string filter;
                            object friendlyNameValue;
                            // The FriendlyName value is turned into the display name that the
                            // lists store and compare.
                            propertyBag.Read("FriendlyName", out friendlyNameValue, null);
                            filter = friendlyNameValue.ToString();
                            // IndexOf returns -1 when the name is absent, so only filters missing
                            // from k4fqY0dVFa are added. problemFilterNames itself is not checked,
                            // so two filters with the same friendly name are both added.
                            if (this.k4fqY0dVFa.IndexOf(filter) == -1)
                            {
                                this.problemFilterNames.Add(filter);
                            }
                            // The property bag is released as soon as its name has been read, so
                            // only one moniker's objects are held at a time.
                            Marshal.ReleaseComObject(propertyBag);
                        }
                        Marshal.ReleaseComObject(pelt[0]);
                        // Clearing the slot means the next Next call fills a fresh entry and the
                        // released moniker is not touched again.
                        pelt[0] = null;
                    }
                }
            }
            // The mapper is released only after enumeration has finished, because the enumerator
            // was obtained from it.
            Marshal.ReleaseComObject(mapper);
        }

        /// <summary>
        /// The _ audi o_ _ previe w_ _ se t_ volume.
        /// </summary>
        /// <param name="volume">The volume.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Audio_Preview_SetVolume(int volume)
        {
            // Each of the eight renderer fields is checked separately. Renderers that are null are
            // skipped, and the others receive the same volume unchanged, with no range check here.
            if (this.audioRenderer0 != null)
            {
                this.audioRenderer0.Volume = volume;
            }
            if (this.audioRenderer1 != null)
            {
                this.audioRenderer1.Volume = volume;
            }
            if (this.audioRenderer2 != null)
            {
                this.audioRenderer2.Volume = volume;
            }
            if (this.audioRenderer3 != null)
            {
                this.audioRenderer3.Volume = volume;
            }
            if (this.audioRenderer4 != null)
            {
                this.audioRenderer4.Volume = volume;
            }
            if (this.audioRenderer5 != null)
            {
                this.audioRenderer5.Volume = volume;
            }
            if (this.audioRenderer6 != null)
            {
                this.audioRenderer6.Volume = volume;
            }
            if (this.audioRenderer7 != null)
            {
                this.audioRenderer7.Volume = volume;
            }
        }
    }
}
