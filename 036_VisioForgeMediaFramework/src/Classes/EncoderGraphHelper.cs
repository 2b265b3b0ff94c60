namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Runtime.InteropServices;

    using DirectShowLib;

    /// <summary>
    /// Graph steps the output encoders share: forcing a frame rate on a video pin and removing a
    /// wrapper's filter from its graph.
    /// </summary>
    internal static class EncoderGraphHelper
    {
        /// <summary>
        /// CLSID of the DirectShow AVI multiplexer.
        /// </summary>
        public static readonly Guid CLSID_AviMux = new Guid("E2510970-F137-11CE-8B67-00AA00A3F1A6");

        /// <summary>
        /// Asks the output pin for its current video format with the given frame rate; false when
        /// the pin has no stream configuration or refuses the format.
        /// </summary>
        public static bool ForceFrameRate(IPin pin, double frameRate)
        {
            var config = pin as IAMStreamConfig;
            if (config == null || frameRate <= 0)
            {
                return false;
            }

            if (config.GetFormat(out AMMediaType mediaType) != 0 || mediaType == null || mediaType.formatPtr == IntPtr.Zero)
            {
                return false;
            }

            try
            {
                // AvgTimePerFrame counts 100 ns units: 25 fps gives 400000.
                var avgTimePerFrame = (long)(10000000 / frameRate);
                if (mediaType.formatType == FormatType.VideoInfo2)
                {
                    var vih2 = (VideoInfoHeader2)Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader2));
                    vih2.AvgTimePerFrame = avgTimePerFrame;
                    Marshal.StructureToPtr(vih2, mediaType.formatPtr, true);
                }
                else
                {
                    var vih = (VideoInfoHeader)Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader));
                    vih.AvgTimePerFrame = avgTimePerFrame;
                    Marshal.StructureToPtr(vih, mediaType.formatPtr, true);
                }

                return config.SetFormat(mediaType) == 0;
            }
            finally
            {
                DsUtils.FreeAMMediaType(mediaType);
            }
        }

        /// <summary>
        /// Sets the first audio format the output pin offers that has the given subtype, sample
        /// rate, channels and bits (an empty or zero value matches any); false when none matches.
        /// </summary>
        public static bool ApplyAudioFormat(IPin pin, Guid subType, int sampleRate, int channels, int bitsPerSample)
        {
            var config = pin as IAMStreamConfig;
            if (config == null || config.GetNumberOfCapabilities(out int count, out int size) != 0)
            {
                return false;
            }

            IntPtr caps = Marshal.AllocCoTaskMem(Math.Max(size, 1));
            try
            {
                for (int i = 0; i < count; i++)
                {
                    if (config.GetStreamCaps(i, out AMMediaType mediaType, caps) != 0 || mediaType == null)
                    {
                        continue;
                    }

                    try
                    {
                        if (mediaType.formatType != FormatType.WaveEx || mediaType.formatPtr == IntPtr.Zero || (subType != Guid.Empty && mediaType.subType != subType))
                        {
                            continue;
                        }

                        var wfx = new WaveFormatEx();
                        Marshal.PtrToStructure(mediaType.formatPtr, wfx);
                        if ((sampleRate <= 0 || wfx.nSamplesPerSec == sampleRate) && (channels <= 0 || wfx.nChannels == channels) && (bitsPerSample <= 0 || wfx.wBitsPerSample == bitsPerSample))
                        {
                            return config.SetFormat(mediaType) == 0;
                        }
                    }
                    finally
                    {
                        DsUtils.FreeAMMediaType(mediaType);
                    }
                }
            }
            finally
            {
                Marshal.FreeCoTaskMem(caps);
            }

            return false;
        }

        /// <summary>
        /// The filters the graph holds now.
        /// </summary>
        public static System.Collections.Generic.List<IBaseFilter> ListFilters(IFilterGraph2 graph)
        {
            var list = new System.Collections.Generic.List<IBaseFilter>();
            if (graph == null || graph.EnumFilters(out IEnumFilters filters) != 0 || filters == null)
            {
                return list;
            }

            var one = new IBaseFilter[1];
            while (filters.Next(1, one, IntPtr.Zero) == 0 && one[0] != null)
            {
                list.Add(one[0]);
                one[0] = null;
            }

            return list;
        }

        /// <summary>
        /// Takes the wrapper's filter out of the graph and releases it.
        /// </summary>
        public static void Remove(IFilterGraph2 graph, DSSimpleBaseFilter filter, System.Collections.Generic.List<IntPtr> dllCache = null)
        {
            if (filter == null)
            {
                return;
            }

            if (graph != null && filter.Filter != null)
            {
                graph.RemoveFilter(filter.Filter);
            }

            filter.Clear(dllCache);
        }
    }
}
