/*
 * Reads the capabilities of a DirectShow output pin that supports IAMStreamConfig and turns them
 * into a list of format names, a parallel list of format objects, and a list of frame rate
 * strings. GetVideoFormatsAndFrameRates walks each capability index. It passes the stream caps to
 * GetFrameRates twice and the media type to ComputeFormatInfoAndCheckResolution. It then removes
 * duplicates from the frame rates and from the name and object lists, which are appended together
 * so that index i in one matches index i in the other. RemoveDownstreamFilters separately takes
 * apart a filter graph below a given filter, disconnecting and removing each filter reached
 * through that filter's outgoing connections.
 */
namespace VisioForge.MediaFramework.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    using DirectShowLib;

    using VisioForge.MediaFramework.Classes;
    using VisioForge.MediaFramework.Properties;

    public class MediaFormatsEnumerator
    {
        /// <summary>
        /// One logger shared by all instances, created once in the static constructor.
        /// </summary>
        private static readonly NLog.Logger Logger;

        private readonly List<System.Drawing.Size> _resolutionList;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static MediaFormatsEnumerator()
        {
            Logger = NLog.LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Converts the caps' frame intervals into whole frames per second and appends each rate in
        /// the resulting range as a string. useMax decides which interval supplies the lower bound.
        /// With useMax false the bounds are taken the other way round, so rates are added only
        /// where frameMin still ends up no greater than frameMax.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetFrameRates(VideoStreamConfigCaps vscc, ref List<string> frameRates, bool useMax)
        {
            int frameMax;
            int frameMin;
            int i;
            int j;
            int v;

            try
            {
                if (useMax)
                {
                    // Intervals are in 100-nanosecond units, so dividing by 10000.0 gives
                    // milliseconds and 1000 divided by that gives fps. For example, 333333 becomes
                    // 33.3333 ms, which is 30 fps, and 10000000 becomes 1000 ms, which is 1 fps.
                    frameMax = (int)Math.Round(1000 / (vscc.MinFrameInterval / 10000.0));
                    frameMin = (int)Math.Round(1000 / (vscc.MaxFrameInterval / 10000.0));
                }
                else
                {
                    frameMin = (int)Math.Round(1000 / (vscc.MinFrameInterval / 10000.0));
                    frameMax = (int)Math.Round(1000 / (vscc.MaxFrameInterval / 10000.0));
                }

                // Clamps the range to 1..100 so zero, negative or very high rates never appear.
                if (frameMin <= 0)
                {
                    frameMin = 1;
                }

                if (frameMax > 100)
                {
                    frameMax = 100;
                }

                // When the range crosses 30, the rates 1..29 are added without a duplicate check,
                // then "29.97" in the current culture's F2 format, then 30 and up. For example,
                // min 5 and max 60 give "5".."29", "29.97", "30".."60". The caller removes any
                // repeats afterwards.
                if (frameMax > 29 && frameMin < 30)
                {
                    for (i = frameMin; i <= 29; i++)
                    {
                        frameRates.Add(i.ToString());
                    }

                    frameRates.Add(29.97.ToString("F2"));
                    for (v = 30; v <= frameMax; v++)
                    {
                        if (!frameRates.Contains(v.ToString()))
                        {
                            frameRates.Add(v.ToString());
                        }
                    }
                }
                else
                {
                    for (j = frameMin; j <= frameMax; j++)
                    {
                        if (!frameRates.Contains(j.ToString()))
                        {
                            frameRates.Add(j.ToString());
                        }
                    }
                }
            }
            catch
            {
                // Exceptions are swallowed and only logged, so frameRates keeps whatever was added
                // before the failure.
                MediaFormatsEnumerator.Logger?.Debug(Resources.ErrorGetFrameRates);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool ValidateResolution(VideoStreamConfigCaps vscc, int width, int height)
        {
            try
            {
                if (width < vscc.MinOutputSize.Width || width > vscc.MaxOutputSize.Width)
                {
                    return false;
                }

                return height >= vscc.MinOutputSize.Height && height <= vscc.MaxOutputSize.Height;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Only capabilities whose format type is VideoInfo produce an entry; other format types
        /// are skipped without logging.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ComputeFormatInfoAndCheckResolution(VideoStreamConfigCaps vscc, AMMediaType mediaType, ref List<VFVideoCaptureFormat> videoFormatsObj, ref List<string> videoFormats)
        {
            var vcf = new VFVideoCaptureFormat();

            try
            {
                if (mediaType.formatType == FormatType.VideoInfo)
                {
                    // Copies the unmanaged format block into a managed VideoInfoHeader.
                    vcf.VIH = (VideoInfoHeader)Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader));
                    vcf.Width = vcf.VIH.BmiHeader.Width;
                    // A bitmap header's height is negative for top-down images, so its absolute
                    // value is stored.
                    vcf.Height = Math.Abs(vcf.VIH.BmiHeader.Height);

                    vcf.MajorType = mediaType.majorType;
                    vcf.SubType = mediaType.subType;
                    vcf.FormatType = mediaType.formatType;
                    vcf.SampleSize = mediaType.sampleSize;
                    vcf.FixedSizeSamples = mediaType.fixedSizeSamples;
                    vcf.TemporalCompression = mediaType.temporalCompression;

                    vcf.Name = MediaTypeHelper.GetMediaTypeDescription(vcf);

                    // The object and its name are added one after the other, keeping the two lists
                    // index-aligned, which RemoveDuplicateFrameRates depends on.
                    videoFormatsObj.Add(vcf);
                    videoFormats.Add(vcf.Name);
                }
            }
            catch
            {
                MediaFormatsEnumerator.Logger?.Debug(Resources.ErrorComputeFormatInfoAndCheckResolution);
            }
        }

        /// <summary>
        /// Removes duplicate format names, keeping the first occurrence of each and the object at
        /// the same index, then replaces the caller's lists. For example, names ["A","B","A"]
        /// become ["A","B"] with objects 0 and 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RemoveDuplicateFrameRates(ref List<string> videoFormats, ref List<VFVideoCaptureFormat> videoFormatsObj)
        {
            // Used only as a set of names already seen; the stored value is ignored.
            var counter = new Dictionary<string, int>();
            var newVideoFormats = new List<string>();
            var newVideoFormatsObj = new List<VFVideoCaptureFormat>();

            int i = 0;
            foreach (string s in videoFormats)
            {
                if (!counter.ContainsKey(s))
                {
                    newVideoFormats.Add(videoFormats[i]);
                    counter.Add(s, 0);
                    newVideoFormatsObj.Add(videoFormatsObj[i]);
                }

                i++;
            }

            videoFormats = newVideoFormats;
            videoFormatsObj = newVideoFormatsObj;
        }

        /// <summary>
        /// Returns false only when videoFormats or outputPin is null. A pin without
        /// IAMStreamConfig, a caps size mismatch, or any exception still returns true, so true does
        /// not mean that formats were found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetVideoFormatsAndFrameRates(IPin outputPin, ref List<string> videoFormats, ref List<VFVideoCaptureFormat> videoFormatsObj, ref List<string> frameRates)
        {
            try
            {
                IAMStreamConfig streamConfig;
                int count;
                int vscSize;
                VideoStreamConfigCaps vscc;
                AMMediaType mediaType;
                IntPtr ptrVsc;

                // The frame rate list is never cleared here, so results from earlier
                // calls remain.
                if (videoFormats == null)
                {
                    return false;
                }

                videoFormats.Clear();
                videoFormatsObj?.Clear();

                if (outputPin == null)
                {
                    return false;
                }

                // The cast performs a COM interface query; a pin that lacks the interface leaves
                // the cleared lists empty.
                streamConfig = outputPin as IAMStreamConfig;

                if (streamConfig == null)
                {
                    return true;
                }

                streamConfig.GetNumberOfCapabilities(out count, out vscSize);

                // A caps structure of any other size, such as the audio caps an audio pin reports,
                // cannot be read as VideoStreamConfigCaps, so the method stops with empty lists.
                if (Marshal.SizeOf(typeof(VideoStreamConfigCaps)) != vscSize)
                {
                    return true;
                }

                for (int i = 0; i < count; i++)
                {
                    // Each capability gets its own unmanaged buffer, which is freed at the end of
                    // that iteration.
                    ptrVsc = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(VideoStreamConfigCaps)));

                    streamConfig.GetStreamCaps(i, out mediaType, ptrVsc);

                    vscc = (VideoStreamConfigCaps)Marshal.PtrToStructure(ptrVsc, typeof(VideoStreamConfigCaps));

                    // Both bound orientations are tried for every capability, and their results go
                    // into the same list.
                    GetFrameRates(vscc, ref frameRates, false);
                    GetFrameRates(vscc, ref frameRates, true);

                    ComputeFormatInfoAndCheckResolution(vscc, mediaType, ref videoFormatsObj, ref videoFormats);

                    Marshal.FreeCoTaskMem(ptrVsc);
                }

                // Deduplication runs once after all capabilities are read. It also covers rates
                // left over from earlier calls.
                frameRates = DSHelper.RemoveDuplicateStrings(frameRates);

                RemoveDuplicateFrameRates(ref videoFormats, ref videoFormatsObj);
            }
            catch
            {
            }

            return true;
        }

        /// <summary>
        /// Works depth-first: for every pin of filter that is connected to an input pin, it first
        /// recurses into that peer's filter, so the farthest filters are removed first. It then
        /// disconnects both ends and removes the peer filter. Connections from upstream output pins
        /// are left alone, and filter itself stays in the graph.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveDownstreamFilters(IFilterGraph2 filterGraph, IBaseFilter filter)
        {
            IEnumPins enumPins = null;
            int hr;
            IPin[] pPins;
            IntPtr fetched;
            IPin candidatePeerPin;
            PinInfo info;

            if (filter == null)
            {
                return;
            }

            hr = filter.EnumPins(out enumPins);
            if (enumPins == null || hr != 0)
            {
                return;
            }

            enumPins.Reset();

            pPins = new IPin[1];
            fetched = IntPtr.Zero;

            // Next returns 0 while it still yields a pin, so the loop ends when the enumeration is
            // exhausted.
            hr = enumPins.Next(1, pPins, fetched);
            while (hr == 0)
            {
                if (pPins[0] != null)
                {
                    pPins[0].ConnectedTo(out candidatePeerPin);

                    if (candidatePeerPin != null)
                    {
                        hr = candidatePeerPin.QueryPinInfo(out info);
                        if (hr == 0 && info.dir == PinDirection.Input)
                        {
                            // Recurse
                            RemoveDownstreamFilters(filterGraph, info.filter);

                            // Each Disconnect call detaches a single pin, so both ends are
                            // disconnected before the filter is removed.
                            filterGraph.Disconnect(candidatePeerPin);
                            filterGraph.Disconnect(pPins[0]);
                            FilterGraphTools.DSRemoveFilter(filterGraph, info.filter);
                        }

                        if (info.filter != null)
                        {
                            // Releases the filter reference returned in the pin info, together
                            // with the references from ConnectedTo and the enumerator.
                            Marshal.ReleaseComObject(info.filter);
                        }

                        Marshal.ReleaseComObject(candidatePeerPin);
                    }

                    Marshal.ReleaseComObject(pPins[0]);
                }

                // hr also holds the QueryPinInfo result, so a failed query ends the walk after the
                // current pin.
                if (hr == 0)
                {
                    hr = enumPins.Next(1, pPins, fetched);
                }
            }

            Marshal.ReleaseComObject(enumPins);
        }
    }
}
