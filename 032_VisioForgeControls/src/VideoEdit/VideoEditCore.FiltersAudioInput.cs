/*
 * Handles DirectShow filter diagnostics and audio input for the video editor.
 * DirectShow_Filters_ProblemFilters_Fill asks the system filter mapper for every registered filter
 * that both accepts and produces one of a fixed set of video media types, and records each
 * friendly name not found in knownFilterNames into problemFilterNames.
 * DirectShow_Filters_ProblemFilters hands that list back, so Fill must run first or the result
 * reflects an earlier scan. The merit getters and setters forward to filterMeritManager and turn
 * any exception into 0 or false. Input_AddAudioFile checks the file exists, wraps it in an audio
 * VFStream and passes it to Input_AddAudioFileMain; the async variant only runs it on a
 * thread-pool task.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading.Tasks;

using DirectShowLib;
using VisioForge.Shared.Helpers;
using Serilog;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// The VideoEdit Core class.
    /// </summary>
    /// <seealso cref="VisioForge.Controls.VideoEdit.IVideoEditCore" />
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Fills the list of problem filters.
        /// </summary>
        public void DirectShow_Filters_ProblemFilters_Fill()
        {
            // Clearing first makes each scan replace the previous result instead of appending to
            // it, so repeated calls do not pile up duplicate names.
            problemFilterNames.Clear();

            // The filter mapper is a COM object, so it is released explicitly on both exit paths
            // below rather than left to the garbage collector.
            var filterMapper = new FilterMapper2() as IFilterMapper2;

            // EnumMatchingFilters takes media types as flat major/sub GUID pairs, so 41 pairs need
            // 82 slots: even indexes hold the major type (always Video here) and odd indexes the
            // subtype. Adding a format means adding two entries, growing the array by two and
            // raising the count of 41 passed below.
            var mtVideo = new Guid[82];
            mtVideo[0] = MediaType.Video;
            mtVideo[1] = MediaSubType.CLPL;
            mtVideo[2] = MediaType.Video;
            mtVideo[3] = MediaSubType.YUYV;
            mtVideo[4] = MediaType.Video;
            mtVideo[5] = MediaSubType.IYUV;
            mtVideo[6] = MediaType.Video;
            mtVideo[7] = MediaSubType.YVU9;
            mtVideo[8] = MediaType.Video;
            mtVideo[9] = MediaSubType.Y411;
            mtVideo[10] = MediaType.Video;
            mtVideo[11] = MediaSubType.Y41P;
            mtVideo[12] = MediaType.Video;
            mtVideo[13] = MediaSubType.YUY2;
            mtVideo[14] = MediaType.Video;
            mtVideo[15] = MediaSubType.YVYU;
            mtVideo[16] = MediaType.Video;
            mtVideo[17] = MediaSubType.UYVY;
            mtVideo[18] = MediaType.Video;
            mtVideo[19] = MediaSubType.Y211;
            mtVideo[20] = MediaType.Video;
            mtVideo[21] = MediaSubType.CLJR;
            mtVideo[22] = MediaType.Video;
            mtVideo[23] = MediaSubType.IF09;
            mtVideo[24] = MediaType.Video;
            mtVideo[25] = MediaSubType.CPLA;
            mtVideo[26] = MediaType.Video;
            mtVideo[27] = MediaSubType.RGB1;
            mtVideo[28] = MediaType.Video;
            mtVideo[29] = MediaSubType.RGB4;
            mtVideo[30] = MediaType.Video;
            mtVideo[31] = MediaSubType.RGB8;
            mtVideo[32] = MediaType.Video;
            mtVideo[33] = MediaSubType.RGB565;
            mtVideo[34] = MediaType.Video;
            mtVideo[35] = MediaSubType.RGB555;
            mtVideo[36] = MediaType.Video;
            mtVideo[37] = MediaSubType.RGB24;
            mtVideo[38] = MediaType.Video;
            mtVideo[39] = MediaSubType.RGB32;
            mtVideo[40] = MediaType.Video;
            mtVideo[41] = MediaSubType.ARGB1555;
            mtVideo[42] = MediaType.Video;
            mtVideo[43] = MediaSubType.ARGB4444;
            mtVideo[44] = MediaType.Video;
            mtVideo[45] = MediaSubType.ARGB32;
            mtVideo[46] = MediaType.Video;
            mtVideo[47] = MediaSubType.YV12;
            mtVideo[48] = MediaType.Video;
            mtVideo[49] = MediaSubType.NV12;
            mtVideo[50] = MediaType.Video;
            mtVideo[51] = MediaSubType.AnalogVideo_NTSC_M;
            mtVideo[52] = MediaType.Video;
            mtVideo[53] = MediaSubType.AnalogVideo_PAL_B;
            mtVideo[54] = MediaType.Video;
            mtVideo[55] = MediaSubType.AnalogVideo_PAL_D;
            mtVideo[56] = MediaType.Video;
            mtVideo[57] = MediaSubType.AnalogVideo_PAL_G;
            mtVideo[58] = MediaType.Video;
            mtVideo[59] = MediaSubType.AnalogVideo_PAL_H;
            mtVideo[60] = MediaType.Video;
            mtVideo[61] = MediaSubType.AnalogVideo_PAL_I;
            mtVideo[62] = MediaType.Video;
            mtVideo[63] = MediaSubType.AnalogVideo_PAL_M;
            mtVideo[64] = MediaType.Video;
            mtVideo[65] = MediaSubType.AnalogVideo_PAL_N;
            mtVideo[66] = MediaType.Video;
            mtVideo[67] = MediaSubType.AnalogVideo_PAL_N_COMBO;
            mtVideo[68] = MediaType.Video;
            mtVideo[69] = MediaSubType.AnalogVideo_SECAM_B;
            mtVideo[70] = MediaType.Video;
            mtVideo[71] = MediaSubType.AnalogVideo_SECAM_D;
            mtVideo[72] = MediaType.Video;
            mtVideo[73] = MediaSubType.AnalogVideo_SECAM_G;
            mtVideo[74] = MediaType.Video;
            mtVideo[75] = MediaSubType.AnalogVideo_SECAM_H;
            mtVideo[76] = MediaType.Video;
            mtVideo[77] = MediaSubType.AnalogVideo_SECAM_K;
            mtVideo[78] = MediaType.Video;
            mtVideo[79] = MediaSubType.AnalogVideo_SECAM_K1;
            mtVideo[80] = MediaType.Video;
            mtVideo[81] = MediaSubType.AnalogVideo_SECAM_L;

            // Holds the same 41 video pairs and is passed as the output-type list, so a filter is
            // matched only if it has an input pin for one of these formats and an output pin for
            // one of them as well.
            var cat = new Guid[82];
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

            IEnumMoniker devMoniker;

            // Arguments, in order: no flags, no exact matching, minimum merit Normal, an input pin
            // is required and matched against the 41 pairs in mtVideo with no medium or category
            // filter, no rendering requirement, and an output pin is required and matched against
            // the 41 pairs in cat.
            filterMapper.EnumMatchingFilters(out devMoniker, 0, false, Merit.Normal, true,
                41,
                mtVideo, null, null, false, true, // Input
                41,
                cat, null, null); // Output

            // With no enumerator there is nothing to scan; problemFilterNames stays empty from the
            // clear above and only the mapper needs releasing.
            if (devMoniker == null)
            {
                Marshal.ReleaseComObject(filterMapper);
                return;
            }

            // Next is called with a null pointer for the fetched count because the return code
            // alone signals whether a moniker arrived.
            IntPtr ptrZero = IntPtr.Zero;
            // A one-element buffer makes Next fetch one moniker per call. It returns 0 (S_OK)
            // while a moniker was fetched and a non-zero code such as S_FALSE once the list is
            // exhausted, which ends the loop.
            IMoniker[] mx = new IMoniker[1];

            while (devMoniker.Next(1, mx, ptrZero) == 0)
            {
                if (mx == null)
                {
                    continue;
                }

                if (mx[0] != null)
                {
                    // Binding the moniker to storage as an IPropertyBag exposes the filter's
                    // registry entry, from which the display name is read without creating the
                    // filter itself.
                    Guid iid = typeof(IPropertyBag).GUID;
                    mx[0].BindToStorage(null, null, ref iid, out var bagObj);
                    if (bagObj is IPropertyBag bag)
                    {
                        // FriendlyName is the display name of the filter, the same kind of name
                        // the merit methods and the known-filter list work with.
                        bag.Read("FriendlyName", out object value, null);

                        string name = value.ToString();

                        // Only names absent from knownFilterNames are kept. Each matching filter
                        // is checked on its own, so two registered filters sharing one unknown
                        // friendly name are both added and the list holds that name twice.
                        if (knownFilterNames.IndexOf(name) == -1)
                        {
                            problemFilterNames.Add(name);
                        }

                        // The bag and the moniker are released every iteration, because each Next
                        // call hands out a fresh COM reference.
                        Marshal.ReleaseComObject(bag);
                    }

                    Marshal.ReleaseComObject(mx[0]);
                }
            }

            // The mapper is released after the loop because it is no longer needed once
            // enumeration has finished.
            Marshal.ReleaseComObject(filterMapper);
        }

        /// <summary>
        /// Adds the filter to the blacklist.
        /// </summary>
        /// <param name="filter">The filter.</param>
        public void DirectShow_Filters_Blacklist_Add(string filter) => this.filterBlacklist.Add(filter);

        /// <summary>
        /// Clears the filters blacklist.
        /// </summary>
        public void DirectShow_Filters_Blacklist_Clear() => this.filterBlacklist.Clear();

        /// <summary>
        /// Returns the list of problem filters.
        /// </summary>
        /// <returns>List</returns>
        public List<string> DirectShow_Filters_ProblemFilters()
        {
            try
            {
                // Returns the live internal list, not a copy: a caller that adds or removes
                // entries changes what later calls see, and the next Fill clears and rebuilds this
                // same instance.
                return problemFilterNames;
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Gets the filter merit. Use the name without CLSID (e.g. "Microsoft DTV-DVD
        /// Video Decoder").
        /// </summary>
        /// <param name="name">The filter name.</param>
        /// <returns></returns>
        public uint DirectShow_Filter_Merit_Get(string name)
        {
            try
            {
                // Only the name identifies the filter; the second argument is passed empty. Any
                // exception from the merit manager becomes 0, so a result of 0 can mean either a
                // lookup failure or a filter registered with merit 0.
                return filterMeritManager.GetFilterMerit(name, string.Empty);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Sets the filter merit. Use the name without CLSID (e.g. "Microsoft DTV-DVD
        /// Video Decoder").
        /// </summary>
        /// <param name="name">The filter name.</param>
        /// <param name="merit">The merit.</param>
        public bool DirectShow_Filter_Merit_Set(string name, uint merit)
        {
            try
            {
                // A thrown exception returns false, the same value as a set the merit manager
                // itself reports as unsuccessful, so callers cannot tell the two cases apart.
                return filterMeritManager.SetFilterMerit(name, string.Empty, merit);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Get media file duration.
        /// </summary>
        public TimeSpan Duration() => this.timelineDuration;

        /// <summary>
        /// Check if Matroska Muxer filter exists.
        /// </summary>
        /// <returns></returns>
        public bool Filter_Exists_Matroska_Muxer() => DSHelper.FilterExists(this.legacyFilters, "Matroska Muxer");

        /// <summary>
        /// Check if OGG Muxer filter exists.
        /// </summary>
        /// <returns></returns>
        public bool Filter_Exists_OGG_Muxer() => DSHelper.FilterExists(this.legacyFilters, "Ogg Multiplexer");

        /// <summary>
        /// Check if Vorbis Encoder filter exists.
        /// </summary>
        /// <returns></returns>
        public bool Filter_Exists_Vorbis_Encoder() => DSHelper.FilterExists(this.legacyFilters, "Vorbis Encoder");

        /// <summary>
        /// Adds the audio file to end.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="connectedVideoFile">The connected video file.</param>
        /// <returns> The task with result to cancel the operation or null </returns>
        public Task<bool> Input_AddAudioFileAsync(string filename, string connectedVideoFile = null) => Task.Run(() => this.Input_AddAudioFile(filename, connectedVideoFile));

        /// <summary>
        /// Adds the audio file to end.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="connectedVideoFile">The connected video file.</param>
        public bool Input_AddAudioFile(string filename, string connectedVideoFile = null)
        {
            // A missing file stops the call before any stream object is built. The error is logged
            // only when coreLogger is set, and false is returned without changing the timeline.
            if (!System.IO.File.Exists(filename))
            {
                coreLogger?.Error("Source file does not exists: " + filename);
                return false;
            }

            // Marking the stream type Audio tells the shared add path to treat this source as
            // audio. ConnectedVideoFile keeps its default of null when the caller does not pass
            // one.
            var source = new VFStream { Filename = filename, StreamType = VFVideoEditStreamType.Audio };
            source.ConnectedVideoFile = connectedVideoFile;

            // All the work of adding the stream to the timeline happens in Input_AddAudioFileMain,
            // and its boolean result is returned unchanged to the caller.
            return this.Input_AddAudioFileMain(source);
        }
    }
}
