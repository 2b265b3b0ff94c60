/*
 * Static DirectShow helpers for filter graphs and raw bitmaps. They map crossbar connector types
 * to display names, log failed HRESULTs, check whether named decoders or filters are registered,
 * find a filter that outputs both audio and video, connect the first pins of two filters, prune
 * unconnected filters, and copy or size packed RGB pixel data. The graph helpers walk the graph's
 * filters and their pins through COM enumerators. They release each pin, filter and enumerator
 * that they do not hand back to the caller. CheckHR, DrawRGBImage and KillNotConnectedFilters
 * write errors to the logger, when it is set, instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DirectShowLib;
using NLog;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Shared.WIN32;
using Guid = System.Guid;

namespace VisioForge.MediaFramework.Helpers
{
    /// <summary>
    /// Class DSHelper.
    /// </summary>
    public static partial class DSHelper
    {
        /// <summary>
        /// Crossbars the get physical pin name.
        /// </summary>
        /// <param name="connectorType">Type of the connector.</param>
        /// <returns>System.String.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Crossbar_GetPhysicalPinName(PhysicalConnectorType connectorType)
        {
            // Maps each listed connector type to a fixed display label; any value not listed falls
            // to the default and reads "Unknown Type".
            switch (connectorType)
            {
                case PhysicalConnectorType.Video_Tuner:
                    return "Video Tuner";
                case PhysicalConnectorType.Video_Composite:
                    return "Video Composite";
                case PhysicalConnectorType.Video_SVideo:
                    return "S-Video";
                case PhysicalConnectorType.Video_RGB:
                    return "Video RGB";
                case PhysicalConnectorType.Video_YRYBY:
                    return "Video YRYBY";
                case PhysicalConnectorType.Video_SerialDigital:
                    return "Video Serial Digital";
                case PhysicalConnectorType.Video_ParallelDigital:
                    return "Video Parallel Digital";
                case PhysicalConnectorType.Video_SCSI:
                    return "Video SCSI";
                case PhysicalConnectorType.Video_AUX:
                    return "Video AUX";
                case PhysicalConnectorType.Video_1394:
                    return "Video 1394";
                case PhysicalConnectorType.Video_USB:
                    return "Video USB";
                case PhysicalConnectorType.Video_VideoDecoder:
                    return "Video Decoder";
                case PhysicalConnectorType.Video_VideoEncoder:
                    return "Video Encoder";
                case PhysicalConnectorType.Audio_Tuner:
                    return "Audio Tuner";
                case PhysicalConnectorType.Audio_Line:
                    return "Audio Line";
                case PhysicalConnectorType.Audio_Mic:
                    return "Audio Microphone";
                case PhysicalConnectorType.Audio_AESDigital:
                    return "Audio AES/EBU Digital";
                case PhysicalConnectorType.Audio_SPDIFDigital:
                    return "Audio S/PDIF";
                case PhysicalConnectorType.Audio_SCSI:
                    return "Audio SCSI";
                case PhysicalConnectorType.Audio_AUX:
                    return "Audio AUX";
                case PhysicalConnectorType.Audio_1394:
                    return "Audio 1394";
                case PhysicalConnectorType.Audio_USB:
                    return "Audio USB";
                case PhysicalConnectorType.Audio_AudioDecoder:
                    return "Audio Decoder";
                default:
                    return "Unknown Type";
            }
        }

        /// <summary>
        /// Checks the hr.
        /// </summary>
        /// <param name="hr">The hr.</param>
        /// <param name="customError">The custom error.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CheckHR(int hr, string customError = "")
        {
            // Only zero counts as success, so any other value, positive ones included, goes on to
            // be logged. Nothing is thrown in either branch, so the caller keeps running after a
            // failure.
            if (hr == 0)
            {
                return;
            }

            // A non-empty custom message replaces the generic text, and the code is appended as
            // eight lowercase hex digits; for example, hr = -1 logs "...HRESULT: 0xffffffff".
            if (!string.IsNullOrEmpty(customError))
            {
                if (logger != null)
                {
                    logger.Error(customError + ". HRESULT: 0x" + hr.ToString("x8"));
                }

                return;
            }

            if (logger != null)
            {
                logger.Error("Bad HRESULT: 0x" + hr.ToString("x8"));
            }
        }

        /// <summary>
        /// Determines whether [the specified filters] [contains] [the specified filter name].
        /// </summary>
        /// <param name="filters">The filters.</param>
        /// <param name="filterName">Name of the filter.</param>
        /// <returns><c>true</c> if [the specified filters] [contains] [the specified filter name]; otherwise, <c>false</c>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool FilterExists(DsDevice[] filters, string filterName)
        {
            // A null array is treated as containing nothing. The name match is exact and
            // case-sensitive, and the first matching device ends the scan.
            if (filters == null)
            {
                return false;
            }

            for (int i = 0; i < filters.Length; i++)
            {
                if (filters[i].Name == filterName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Find the video or audio splitter
        /// </summary>
        /// <param name="graphBuilder">The graph builder.</param>
        /// <param name="filter">The filter.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FindSplitter(IGraphBuilder graphBuilder, out IBaseFilter filter)
        {
            // Cleared first so that every early return leaves the out parameter null.
            filter = null;

            if (graphBuilder == null)
            {
                return;
            }

            IEnumFilters filters;

            // The enumerator is used and released only if EnumFilters returned zero; any other
            // result leaves filter null.
            if (graphBuilder.EnumFilters(out filters) == 0)
            {
                var fetched = new IBaseFilter[1];

                // Next returns zero while it yields a filter, so the loop stops at the end of the
                // graph or on any enumerator failure. Each fetched filter carries a reference that
                // must be released unless it is returned.
                while (filters.Next(1, fetched, IntPtr.Zero) == 0)
                {
                    int inPins;
                    int outPins;

                    // is this one an audio or video one?
                    var audio = false;
                    var video = false;

                    // A filter qualifies when its output pins together carry at least one audio
                    // type and at least one video type. Input pins are counted here but play no
                    // part in the test.
                    VisioForge.Shared.Helpers.FilterHelper.CountFilterPins(fetched[0], out inPins, out outPins);

                    for (var i = 0; i < outPins; i++)
                    {
                        IPin outPin;

                        // GetPin takes a one-based index, hence i + 1.
                        VisioForge.Shared.Helpers.FilterHelper.GetPin(fetched[0], PinDirection.Output, i + 1, out outPin);

                        // Audio is tested first, so a pin matching both types counts only as
                        // audio. Each branch releases the pin and nulls it, and the check below
                        // releases pins that matched neither type, so every pin is released once
                        // on any path.
                        if (PinHelper.PinHaveThisType(outPin, MediaType.Audio))
                        {
                            if (outPin != null)
                            {
                                Marshal.ReleaseComObject(outPin);
                                outPin = null;
                            }

                            audio = true;
                        }
                        else if (PinHelper.PinHaveThisType(outPin, MediaType.Video))
                        {
                            if (outPin != null)
                            {
                                Marshal.ReleaseComObject(outPin);
                                outPin = null;
                            }

                            video = true;
                        }

                        if (outPin != null)
                        {
                            Marshal.ReleaseComObject(outPin);
                            outPin = null;
                        }

                        // Once both types have been seen, the remaining pins need not be checked.
                        if (audio && video)
                        {
                            break;
                        }
                    }

                    if (audio && video)
                    {
                        // The filter info is queried and passed straight to ReleaseFilterInfo; its
                        // name is not used in this overload.
                        var next = fetched[0];

                        if (next != null)
                        {
                            FilterInfo filterInfo;
                            next.QueryFilterInfo(out filterInfo);
                            ReleaseFilterInfo(ref filterInfo);
                        }

                        // The filter is returned with the reference taken by Next, so the caller
                        // owns it and must release it.
                        filter = fetched[0];
                    }

                    // Filters that did not qualify are released here; the qualifying one is kept
                    // because filter is now set.
                    if (fetched[0] != null && filter == null)
                    {
                        Marshal.ReleaseComObject(fetched[0]);
                        fetched[0] = null;
                    }

                    // Stops at the first qualifying filter in enumeration order, leaving later
                    // filters unfetched.
                    if (audio && video)
                    {
                        break;
                    }
                }

                Marshal.ReleaseComObject(filters);
            }
        }

        /// <summary>
        /// Find the video or audio splitter
        /// </summary>
        /// <param name="graphBuilder">The graph builder.</param>
        /// <param name="filterName">Name of the filter.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FindSplitter(IGraphBuilder graphBuilder, out string filterName)
        {
            // An empty string, not null, means no filter with both audio and video outputs was
            // found.
            filterName = string.Empty;

            if (graphBuilder == null)
            {
                return;
            }

            IEnumFilters filters;

            if (graphBuilder.EnumFilters(out filters) == 0)
            {
                var fetched = new IBaseFilter[1];

                while (filters.Next(1, fetched, IntPtr.Zero) == 0)
                {
                    int inPins;
                    int outPins;

                    // is this one an audio or video one?
                    var audio = false;
                    var video = false;

                    // A null slot holds no reference, so it is skipped without a release.
                    if (fetched[0] == null)
                    {
                        continue;
                    }

                    VisioForge.Shared.Helpers.FilterHelper.CountFilterPins(fetched[0], out inPins, out outPins);

                    for (var i = 0; i < outPins; i++)
                    {
                        IPin outPin;

                        VisioForge.Shared.Helpers.FilterHelper.GetPin(fetched[0], PinDirection.Output, i + 1, out outPin);

                        // The pin classification and release follow the same rules as the other
                        // overload, so each pin is released exactly once.
                        if (PinHelper.PinHaveThisType(outPin, MediaType.Audio))
                        {
                            {
                                if (outPin != null)
                                {
                                    Marshal.ReleaseComObject(outPin);
                                    outPin = null;
                                }
                            }

                            audio = true;
                        }
                        else if (PinHelper.PinHaveThisType(outPin, MediaType.Video))
                        {
                            {
                                if (outPin != null)
                                {
                                    Marshal.ReleaseComObject(outPin);
                                    outPin = null;
                                }
                            }

                            video = true;
                        }

                        {
                            if (outPin != null)
                            {
                                Marshal.ReleaseComObject(outPin);
                                outPin = null;
                            }
                        }

                        if (audio && video)
                        {
                            break;
                        }
                    }

                    if (audio && video)
                    {
                        FilterInfo filterInfo;
                        // Only the name is kept, and the filter is released right after, so unlike
                        // the other overload the caller owns no COM reference.
                        fetched[0].QueryFilterInfo(out filterInfo);
                        filterName = filterInfo.achName;
                        ReleaseFilterInfo(ref filterInfo);

                        {
                            Marshal.ReleaseComObject(fetched[0]);
                            fetched[0] = null;
                        }

                        break;
                    }

                    {
                        // Filters that did not qualify are released before the next Next call, so
                        // no reference is held across iterations.
                        Marshal.ReleaseComObject(fetched[0]);
                        fetched[0] = null;
                    }
                }

                Marshal.ReleaseComObject(filters);
            }
        }

        /// <summary>
        /// Removes the duplicate strings.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <returns>List&lt;System.String&gt;.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> RemoveDuplicateStrings(List<string> list)
        {
            // The dictionary serves as a set of strings already seen, and its values are unused.
            // For example, ["a", "b", "a", "c"] gives ["a", "b", "c"], keeping first occurrences
            // in their original order.
            Dictionary<string, int> dict = new Dictionary<string, int>();
            List<string> list2 = new List<string>();

            int i = 0;

            // A null list yields an empty list, not null. A null entry makes ContainsKey throw
            // ArgumentNullException.
            if (list != null)
            {
                foreach (string s in list)
                {
                    if (!dict.ContainsKey(s))
                    {
                        dict.Add(s, 0);
                        // i tracks the foreach position, so list[i] is the same string as s.
                        list2.Add(list[i]);
                    }

                    i++;
                }
            }

            return list2;
        }

        /// <summary>
        /// Determines whether [is LAV available].
        /// </summary>
        /// <returns><c>true</c> if [is LAV available]; otherwise, <c>false</c>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsLAVAvailable()
        {
            // Scans the registered filters in the legacy DirectShow category. Either of the two
            // names, matched exactly and case-sensitively, is enough to return true.
            var filters = DsDevice.GetDevicesOfCat(FilterCategory.LegacyAmFilterCategory, true);

            DsDevice device;

            for (var i = 0; i < filters.Length; i++)
            {
                device = filters[i];
                if (device.Name == "LAV Video Decoder")
                {
                    return true;
                }

                if (device.Name == "LAV Audio Decoder")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the codecs status.
        /// </summary>
        /// <param name="dtvVidDec">if set to <c>true</c> [DTV video decoder].</param>
        /// <param name="dtvAudDec">if set to <c>true</c> [DTV audio decoder].</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetWin7CodecsStatus(out bool dtvVidDec, out bool dtvAudDec)
        {
            var dtvVidClsId =
                DSFilterInitInfoConsts.MSWin7DTVVideoDecoder.CLSID;

            var dtvAudClsId = 
                DSFilterInitInfoConsts.MSWin7DTVAudioDecoder.CLSID;

            dtvVidDec = false;
            dtvAudDec = false;

            // Each flag becomes true once a registered filter's CLSID equals the matching
            // constant. The loop ends early when both are found, and a flag stays false when no
            // match exists.
            var fMerits = DsDevice.GetDevicesOfCat(FilterCategory.LegacyAmFilterCategory, true);

            for (var i = 0; i < fMerits.Length; i++)
            {
                var dFilter = fMerits[i];

                dFilter.GetCLSID(FilterCategory.LegacyAmFilterCategory);

                if (!dtvVidDec && dFilter.CLSID == dtvVidClsId)
                {
                    dtvVidDec = true;
                }

                if (!dtvAudDec && dFilter.CLSID == dtvAudClsId)
                {
                    dtvAudDec = true;
                }

                if (dtvAudDec && dtvVidDec)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Faster draw RGB image
        /// </summary>
        /// <param name="src">The source.</param>
        /// <param name="srcWidth">Width of the source.</param>
        /// <param name="srcHeight">Height of the source.</param>
        /// <param name="dest">The destination.</param>
        /// <param name="destWidth">Width of the destination.</param>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="draw32b">if set to <c>true</c> [draw32b].</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawRGBImage(IntPtr src, int srcWidth, int srcHeight, IntPtr dest, int destWidth, int x, int y, bool draw32b)
        {
            try
            {
                // Only the pointers are checked. The caller must make sure that dest holds at
                // least y + srcHeight rows of destWidth pixels and that x + srcWidth does not
                // exceed destWidth, because each row is copied with no bounds check.
                if (src == IntPtr.Zero || dest == IntPtr.Zero)
                {
                    if (logger != null)
                    {
                        logger.Error("DrawRGBImage: Input or output image is null.");
                    }

                    return;
                }

                if (draw32b)
                {
                    // Rows are taken as tightly packed, with no stride padding, and each source
                    // row lands at column x of destination row i. Example: with destWidth 640,
                    // srcWidth 100, x 10 and y 5, the first row goes to byte 2560 * 5 + 40 = 12840
                    // from source byte 0 and copies 400 bytes.
                    var destLineSize = destWidth * 4;
                    var srcLineSize = srcWidth * 4;

                    for (var i = y; i < srcHeight + y; i++)
                    {
                        var destLine = new IntPtr(dest.ToInt64() + (destLineSize * i) + (x * 4));
                        var srcline = new IntPtr(src.ToInt64() + (srcLineSize * (i - y)));

                        Win32API.CopyMemory(destLine, srcline, srcLineSize);
                    }
                }
                else
                {
                    // Same placement at 3 bytes per pixel. With the numbers above, the first row
                    // goes to byte 1920 * 5 + 30 = 9630 and copies 300 bytes.
                    var destLineSize = destWidth * 3;
                    var srcLineSize = srcWidth * 3;

                    for (var i = y; i < srcHeight + y; i++)
                    {
                        var destLine = new IntPtr(dest.ToInt64() + (destLineSize * i) + (x * 3));
                        var srcline = new IntPtr(src.ToInt64() + (srcLineSize * (i - y)));

                        Win32API.CopyMemory(destLine, srcline, srcLineSize);
                    }
                }
            }
            catch (Exception exc)
            {
                // An exception during the copy is logged and swallowed, and rows already copied
                // stay in place.
                if (logger != null)
                {
                    logger.ErrorException(exc.Message, exc);
                }
            }
        }

        /// <summary>
        /// Connects the filters.
        /// </summary>
        /// <param name="src">The source.</param>
        /// <param name="dest">The destination.</param>
        /// <param name="filterGraph">The filter graph.</param>
        /// <returns>System.Int32.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ConnectFilters(IBaseFilter src, IBaseFilter dest, IFilterGraph2 filterGraph)
        {
            IPin pinOut;
            // Only the first output pin of src and the first input pin of dest (one-based index 1)
            // are tried; other pins are never considered.
            VisioForge.Shared.Helpers.FilterHelper.GetPin(src, PinDirection.Output, 1, out pinOut);

            IPin pinIn;
            VisioForge.Shared.Helpers.FilterHelper.GetPin(dest, PinDirection.Input, 1, out pinIn);

            // Connect on the graph may insert intermediate filters to link the two pins. The
            // HRESULT is returned unchanged for the caller to check, for example with CheckHR.
            int hr = filterGraph.Connect(pinOut, pinIn);

            // Both pins are released whether or not Connect succeeded.
            Marshal.ReleaseComObject(pinOut);
            Marshal.ReleaseComObject(pinIn);

            return hr;
        }

        /// <summary>
        /// Kills the not connected filters.
        /// </summary>
        /// <param name="filterGraph">The filter graph.</param>
        /// <param name="exceptVisioForge">if set to <c>true</c> [except visio forge].</param>
        /// <param name="exceptVideoRenderer">if set to <c>true</c> [except video renderer].</param>
        /// <param name="exceptGMFBridge">if set to <c>true</c> [except GMF bridge].</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void KillNotConnectedFilters(IFilterGraph2 filterGraph, bool exceptVisioForge, bool exceptVideoRenderer, bool exceptGMFBridge)
        {
            // These four class IDs are the ones spared when exceptVideoRenderer is set.
            var vmr9salona = new Guid("C1F400A4-3F08-11d3-9F0B-006008039E37");
            var videoRendererClsId = new Guid("70e102b0-5556-11ce-97c0-00aa0055595a");
            var evr = new Guid("FA10746C-9B63-4b6c-BC49-FC300EA5F256");
            var sarClsId = new Guid("51b4abf3-748f-4e3b-a276-c828330e926a");

            try
            {
                // The list is a snapshot of the graph's filters. Removing a filter changes the
                // graph, so after each removal the method starts over with a fresh list rather
                // than going on with stale indices.
                var filters = new VFFilterList(filterGraph);

                Guid filterClsId;

                for (var i = 0; i < filters.Count; i++)
                {
                    // Connected filters are always kept; only filters that this helper reports as
                    // unconnected are candidates for removal.
                    if (VisioForge.Shared.Helpers.FilterHelper.IsFilterConnected(filters[i], true))
                    {
                        continue;
                    }

                    FilterInfo filterInfo;
                    filters[i].QueryFilterInfo(out filterInfo);

                    // The name tests match substrings and are case-sensitive, so any filter whose
                    // name contains "Bridge" or "VisioForge" is spared when the matching flag is
                    // set.
                    if (exceptGMFBridge && filterInfo.achName.Contains("Bridge"))
                    {
                        ReleaseFilterInfo(ref filterInfo);
                        continue;
                    }
                    
                    if (exceptVisioForge && filterInfo.achName.Contains("VisioForge"))
                    {
                        ReleaseFilterInfo(ref filterInfo);
                        continue;
                    }

                    // The class ID test runs only when exceptVideoRenderer is set; otherwise
                    // renderers are removed like any other unconnected filter.
                    if (exceptVideoRenderer)
                    {
                        filters[i].GetClassID(out filterClsId);
                        if (filterClsId == videoRendererClsId)
                        {
                            continue;
                        }

                        if (filterClsId == vmr9salona)
                        {
                            continue;
                        }

                        if (filterClsId == evr)
                        {
                            continue;
                        }

                        if (filterClsId == sarClsId)
                        {
                            continue;
                        }
                    }

                    // Removes one filter per pass and then recurses. Recursion ends on a pass that
                    // finds nothing to remove, so its depth equals the number of filters removed.
                    filterGraph.RemoveFilter(filters[i]);
                    KillNotConnectedFilters(filterGraph, exceptVisioForge, exceptVideoRenderer, exceptGMFBridge);
                    break;
                }
            }
            catch (Exception exc)
            {
                // Each nested pass catches its own exceptions, so an error is logged in the pass
                // where it happens and removal stops there. Filters removed before the error stay
                // removed.
                if (logger != null)
                    logger.ErrorException(exc.Message,exc);
            }
        }

        /// <summary>
        /// Gets the size of the bitmap.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="bitCount">The bit count.</param>
        /// <returns>System.Int32.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetBitmapSize(int width, int height, int bitCount)
        {
            // No row padding is added, and bitCount is divided by 8 with integer division.
            // Example: 640 x 480 at 24 bits gives 640 * 480 * 3 = 921600; 12 bits gives a factor
            // of 1, and 4 bits a factor of 0.
            return width * height * (bitCount / 8);
        }

        /// <summary>
        /// Gets the size of the bitmap.
        /// </summary>
        /// <param name="bmi">The bmi.</param>
        /// <returns>System.Int32.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetBitmapSize(BitmapInfoHeader bmi)
        {
            // An all-default header returns 0. Any other header uses Width, Height and BitCount as
            // in the other overload, so a negative Height yields a negative size.
            if (!bmi.Equals(default(BitmapInfoHeader)))
            {
                return bmi.Width * bmi.Height * (bmi.BitCount / 8);
            }
            return 0;
        }
    }
}
