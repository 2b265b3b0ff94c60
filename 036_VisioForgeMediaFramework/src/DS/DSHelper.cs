namespace VisioForge.MediaFramework.DS
{
    using DirectShowLib;

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using VisioForge.MediaFramework.Helpers;

    /// <summary>
    /// The DirectShowHelper class defines the helper methods.
    /// </summary>
    [Localizable(false)]
    public static partial class DSHelper
    {
        /// <summary>
        /// Helper method to show an OLE property frame.
        /// </summary>
        /// <param name="hwndOwner">Handle of parent.</param>
        /// <param name="x">X position of box.</param>
        /// <param name="y">Y position of box.</param>
        /// <param name="lpszCaption">Caption.</param>
        /// <param name="objectsCount">Count of objects.</param>
        /// <param name="objUnknown">Object declaration.</param>
        /// <param name="pagesCount">Count of pages.</param>
        /// <param name="pageClassID">GUID pointer.</param>
        /// <param name="lcid">Language ID.</param>
        /// <param name="reserved">Reserved.</param>
        /// <param name="lpvReserved">Pointer to reserved.</param>
        /// <returns>Result of call.</returns>
        [DllImport("olepro32.dll")]
        public static extern int OleCreatePropertyFrame(
            IntPtr hwndOwner,
            int x,
            int y,
            [MarshalAs(UnmanagedType.LPWStr)] string lpszCaption,
            int objectsCount,
            [MarshalAs(UnmanagedType.Interface, ArraySubType = UnmanagedType.IUnknown)] ref object objUnknown,
            int pagesCount,
            IntPtr pageClassID,
            int lcid,
            int reserved,
            IntPtr lpvReserved);

        /// <summary>
        /// Remove bad video codecs.
        /// </summary>
        /// <param name="codecs">Video codecs (out).</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveBadVideoCodecs(ref List<string> codecs)
        {
            // A null list is left untouched rather than replaced, so the ref parameter is never
            // reassigned.
            if (codecs == null)
            {
                return;
            }

            // Remove deletes only the first exact, case-sensitive match, so a name listed twice
            // keeps its second entry.
            codecs.Remove("Microsoft YUV Codec");
            codecs.Remove("Microsoft YUV");
            codecs.Remove("Intel IYUV codec");
            codecs.Remove("Microsoft IYUV codec");
            codecs.Remove("Cyclops Video Decompressor");
            codecs.Remove("Intel IYUV");
            codecs.Remove("Intel IYUV codec [R]");
            codecs.Remove("Intel IYUV codec [DMO]");
        }

        /// <summary>
        /// Show debug information about pin.
        /// </summary>
        /// <param name="pin">Pin to debug.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DebugPinInfo(IPin pin)
        {
            try
            {
                if (pin == null)
                {
                    return;
                }

                PinInfo pinfo;
                int hr = pin.QueryPinInfo(out pinfo);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Show debug information about filter.
        /// </summary>
        /// <param name="filter">Filter to debug.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DebugFilterInfo(IBaseFilter filter)
        {
            try
            {
                if (filter == null)
                {
                    return;
                }

                FilterInfo info;
                int hr = filter.QueryFilterInfo(out info);

                Guid classId;
                hr = filter.GetClassID(out classId);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Get video capture device output pin.
        /// </summary>
        /// <param name="filter">Capture filter.</param>
        /// <returns>Output pin.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IPin GetVideoCaptureDeviceOutputPin(IBaseFilter filter)
        {
            // Find the pin
            IPin pin = (IPin)FindPin(filter, PinDirection.Output, 0);
            return pin;
        }

        /// <summary>
        /// Get video capture device video formats.
        /// </summary>
        /// <param name="deviceName">Name of device.</param>
        /// <returns>List.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> VideoCaptureDevice_EnumFormats(string deviceName)
        {
            IFilterGraph2 graph = null;
            IBaseFilter captureFilter = null;

            graph = (IFilterGraph2) new FilterGraph(); captureFilter = null;
            DsDevice[] devices = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice);

            foreach (var dev in devices)
            {
                // The comparison is case-sensitive and stops at the first match, so with two
                // devices of the same name only the first is used.
                if (dev.Name == deviceName)
                {
                    // A failing HRESULT is turned into an exception here, so a device that cannot
                    // be added throws instead of returning null.
                    int r = graph.AddSourceFilterForMoniker(dev.Mon, null, dev.Name, out captureFilter);
                    Marshal.ThrowExceptionForHR(r);
                    break;
                }
            }

            if (captureFilter == null)
            {
                // Null means no device matched the name exactly, which differs from a device with
                // no formats (an empty list).
                return null;
            }

            IPin outputPin = GetVideoCaptureDeviceOutputPin(captureFilter);
            VFEnumMediaType mtypes = new VFEnumMediaType(outputPin);

            // Releasing the graph also drops the reference it holds on the capture filter, so the
            // filter is released separately afterwards; returns null earlier leave the graph
            // unreleased.
            ReleaseCOM(graph);
            ReleaseCOM(captureFilter);
            // The media type list is taken from the pin before the graph and filter are released,
            // so its descriptions are read from an already enumerated list rather than from the
            // live pin.
            return mtypes.Descriptions();
        }
    }
}
