// Frame and graph helpers of VisioForge.Shared.MFP; stands in for the native helper library's Windows-only calls:
// the audio endpoint list (no devices) and the LAV splitter format switch (does nothing).
namespace VisioForge.Shared.MFP
{
    using System;
    using System.Runtime.InteropServices;

    using DirectShowLib;

    /// <summary>
    /// Frame and graph helpers the media classes call: row flips and pixel-format copies of packed
    /// RGB buffers, drawing one RGB24 image onto another, and emptying a filter graph.
    /// Buffers are bottom-up DIB rows without padding unless a stride is given.
    /// </summary>
    public static partial class MFP
    {
        /// <summary>
        /// Lists the audio output devices and their jacks whose name contains deviceNameFilter
        /// (null or empty: all). The Windows audio endpoint host is not on this machine, so the list
        /// holds no devices. Returns 0 (S_OK).
        /// </summary>
        public static int MMDeviceUtils_GetList(out VFMMDeviceList list, string deviceNameFilter)
        {
            list = new VFMMDeviceList
            {
                DeviceCount = 0,
                Devices = new VFMMDevice[20],
            };

            return 0;
        }

        /// <summary>
        /// Turns a packed RGB24 image upside down in place (swaps row i with row height-1-i).
        /// </summary>
        public static void FlipHorizontalRGB24(IntPtr buffer, int width, int height)
        {
            FlipRows(buffer, width * 3, height);
        }

        /// <summary>
        /// Turns a packed RGB32 image upside down in place.
        /// </summary>
        public static void FlipHorizontalRGB32(IntPtr buffer, int width, int height)
        {
            FlipRows(buffer, width * 4, height);
        }

        private static void FlipRows(IntPtr buffer, int stride, int height)
        {
            if (buffer == IntPtr.Zero || stride <= 0 || height <= 1)
            {
                return;
            }

            var top = new byte[stride];
            var bottom = new byte[stride];
            for (int i = 0, j = height - 1; i < j; i++, j--)
            {
                var a = buffer + (i * stride);
                var b = buffer + (j * stride);
                Marshal.Copy(a, top, 0, stride);
                Marshal.Copy(b, bottom, 0, stride);
                Marshal.Copy(bottom, 0, a, stride);
                Marshal.Copy(top, 0, b, stride);
            }
        }

        /// <summary>
        /// Copies a packed RGB24 image into an RGB32 buffer; the fourth byte of each pixel is 255.
        /// </summary>
        public static void RGB24ToRGB32(IntPtr source, IntPtr destination, int width, int height)
        {
            var src = new byte[width * 3];
            var dst = new byte[width * 4];
            for (int y = 0; y < height; y++)
            {
                Marshal.Copy(source + (y * width * 3), src, 0, src.Length);
                for (int x = 0; x < width; x++)
                {
                    dst[(x * 4) + 0] = src[(x * 3) + 0];
                    dst[(x * 4) + 1] = src[(x * 3) + 1];
                    dst[(x * 4) + 2] = src[(x * 3) + 2];
                    dst[(x * 4) + 3] = 255;
                }

                Marshal.Copy(dst, 0, destination + (y * width * 4), dst.Length);
            }
        }

        /// <summary>
        /// Copies a packed RGB32 image into an RGB24 buffer, dropping the fourth byte.
        /// </summary>
        public static void RGB32ToRGB24(IntPtr source, IntPtr destination, int width, int height)
        {
            var src = new byte[width * 4];
            var dst = new byte[width * 3];
            for (int y = 0; y < height; y++)
            {
                Marshal.Copy(source + (y * width * 4), src, 0, src.Length);
                for (int x = 0; x < width; x++)
                {
                    dst[(x * 3) + 0] = src[(x * 4) + 0];
                    dst[(x * 3) + 1] = src[(x * 4) + 1];
                    dst[(x * 3) + 2] = src[(x * 4) + 2];
                }

                Marshal.Copy(dst, 0, destination + (y * width * 3), dst.Length);
            }
        }

        /// <summary>
        /// Draws an RGB24 image (source) onto another RGB24 image (destination) with its top-left
        /// corner at (left, top); what falls outside the destination is clipped.
        /// </summary>
        public static void Draw_RGB24OnRGB24S(IntPtr source, int sourceWidth, int sourceHeight, int sourceStride, IntPtr destination, int destinationWidth, int destinationHeight, int destinationStride, int left, int top)
        {
            int x0 = Math.Max(0, left);
            int x1 = Math.Min(destinationWidth, left + sourceWidth);
            if (x1 <= x0)
            {
                return;
            }

            var row = new byte[(x1 - x0) * 3];
            for (int y = Math.Max(0, top); y < Math.Min(destinationHeight, top + sourceHeight); y++)
            {
                Marshal.Copy(source + ((y - top) * sourceStride) + ((x0 - left) * 3), row, 0, row.Length);
                Marshal.Copy(row, 0, destination + (y * destinationStride) + (x0 * 3), row.Length);
            }
        }

        /// <summary>
        /// Removes every filter from a graph. Returns false when the graph is null or can't list its filters.
        /// </summary>
        public static bool DSRemoveAllFilters(IFilterGraph graph)
        {
            if (graph == null || graph.EnumFilters(out var filters) != 0 || filters == null)
            {
                return false;
            }

            var list = new System.Collections.Generic.List<IBaseFilter>();
            var one = new IBaseFilter[1];
            while (filters.Next(1, one, IntPtr.Zero) == 0)
            {
                list.Add(one[0]);
            }

            foreach (var filter in list)
            {
                graph.RemoveFilter(filter);
            }

            return true;
        }
    
        /// <summary>
        /// Builds a graph for the file and reports whether it renders, with the reason when it doesn't
        /// (or when only some streams render).
        /// </summary>
        public static bool DSIsFilePlayable(string filename, out VisioForge.Types.VFFilePlaybackError errorCode)
        {
            errorCode = VisioForge.Types.VFFilePlaybackError.OK;

            if (string.IsNullOrEmpty(filename) || !System.IO.File.Exists(filename))
            {
                errorCode = VisioForge.Types.VFFilePlaybackError.CannotLoadSourceFilter;
                return false;
            }

            var graph = (IFilterGraph2)new FilterGraph();
            try
            {
                int hr = graph.RenderFile(filename, null);
                switch ((uint)hr)
                {
                    case 0x00040257: // VFW_S_VIDEO_NOT_RENDERED
                        errorCode = VisioForge.Types.VFFilePlaybackError.VideoError;
                        return true;
                    case 0x00040258: // VFW_S_AUDIO_NOT_RENDERED
                        errorCode = VisioForge.Types.VFFilePlaybackError.AudioError;
                        return true;
                    case 0x00040242: // VFW_S_PARTIAL_RENDER
                        errorCode = VisioForge.Types.VFFilePlaybackError.OtherStreamError;
                        return true;
                    case 0x80040240: // VFW_E_UNKNOWN_FILE_TYPE
                        errorCode = VisioForge.Types.VFFilePlaybackError.UnknownFileType;
                        return false;
                    case 0x80040241: // VFW_E_INVALID_FILE_FORMAT
                        errorCode = VisioForge.Types.VFFilePlaybackError.InvalidFileFormat;
                        return false;
                    case 0x80040218: // VFW_E_CANNOT_RENDER
                        errorCode = VisioForge.Types.VFFilePlaybackError.CannotRender;
                        return false;
                    case 0x80040217: // VFW_E_CANNOT_CONNECT
                        errorCode = VisioForge.Types.VFFilePlaybackError.CannotConnectFilters;
                        return false;
                    case 0x80040265: // VFW_E_UNSUPPORTED_STREAM
                        errorCode = VisioForge.Types.VFFilePlaybackError.UnsupportedStream;
                        return false;
                    case 0x8007000E: // E_OUTOFMEMORY
                        errorCode = VisioForge.Types.VFFilePlaybackError.OutOfMemory;
                        return false;
                }

                if (hr < 0)
                {
                    errorCode = VisioForge.Types.VFFilePlaybackError.UnknownError;
                    return false;
                }

                return true;
            }
            finally
            {
                DSRemoveAllFilters(graph);
                if (Marshal.IsComObject(graph))
                {
                    Marshal.ReleaseComObject(graph);
                }
            }
        }

        /// <summary>
        /// Switches on every input format of the LAV splitter. That is done by the native helper
        /// library, which this machine lacks: the filter keeps the formats it has.
        /// </summary>
        public static void LAV_EnableAllFormats(IBaseFilter filter)
        {
        }
}
}
