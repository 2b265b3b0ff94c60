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
        /// Helper method to copy memory.
        /// </summary>
        /// <param name="Destination">Destination memory (pointer to DirectShow object).</param>
        /// <param name="Source">Source memory (pointer to DirectShow object).</param>
        /// <param name="Length">Length of memory to copy.</param>
        [DllImport("KERNEL32.DLL", EntryPoint = "RtlMoveMemory")]
        public static extern void CopyMemory(IntPtr Destination, IntPtr Source, [In] int Length);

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
        /// Release COM object.
        /// </summary>
        /// <param name="com">COM object to release.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ReleaseCOM(object com)
        {
            try
            {
                if (com == null)
                {
                    return;
                }

                // ReleaseComObject decrements the runtime wrapper's count once; other managed
                // references to the same wrapper become unusable after it reaches zero.
                Marshal.ReleaseComObject(com);
                // This only clears the local copy; the caller's reference still points at the
                // released wrapper and must not be used again.
                com = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Get video pin information.
        /// </summary>
        /// <param name="pin">Video pin.</param>
        /// <param name="width">Out width.</param>
        /// <param name="height">Out height.</param>
        /// <returns>True if success.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetPinVideoInfo(IPin pin, out int width, out int height)
        {
            // Width and height stay 0 when no VideoInfo format is found, so callers must check the
            // return value before using them.
            width = 0;
            height = 0;
            VFEnumMediaType mtypes = new VFEnumMediaType(pin);

            for (int i = 0; i < mtypes.Count; i++)
            {
                AMMediaType mtype = mtypes.Items(i);

                // Only VideoInfo formats are read; a VideoInfo2 or MPEG format is skipped even
                // when it carries a frame size, so such a pin yields false and 0x0.
                if (mtype.formatSize > 0 &&
                            mtype.formatPtr != IntPtr.Zero &&
                            mtype.formatType == FormatType.VideoInfo)
                {
                    // Safe to cast only because formatType is VideoInfo, whose format block starts
                    // with a VideoInfoHeader.
                    VideoInfoHeader vinfo = (VideoInfoHeader)Marshal.PtrToStructure(
                        mtype.formatPtr,
                        typeof(VideoInfoHeader));

                    width = vinfo.BmiHeader.Width;
                    // A negative biHeight marks a top-down bitmap; the magnitude is the frame
                    // height, e.g. -480 gives 480.
                    height = System.Math.Abs(vinfo.BmiHeader.Height);

                    // The list is cleared only on success; on the false path the enumerated types
                    // are left as they are.
                    mtypes.Clear();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Get filter output pin.
        /// </summary>
        /// <param name="filter">Filter.</param>
        /// <param name="outputPin">Out output pin.</param>
        /// <returns>True if success.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetFilterVideoOutputPin(IBaseFilter filter, out IPin outputPin)
        {
            bool result = false;
            bool res;
            VFEnumMediaType mtypes;

            outputPin = null;

            // Any COM failure during enumeration is swallowed and reported only as false, with
            // outputPin possibly still null.
            try
            {
                VFPinList pinList = new VFPinList(filter);
                res = false;
                mtypes = new VFEnumMediaType();

                for (int i = 0; i < pinList.Count(); i++)
                {
                    if (pinList[i].dir != PinDirection.Output)
                    {
                        continue;
                    }

                    mtypes.Assign(pinList[i]);

                    for (int k = 0; k < mtypes.Count; k++)
                    {
                        // The first output pin offering any of these major types wins, and each
                        // pin's types are checked in order; MediaType.Null is accepted, so a pin
                        // that reports no major type still counts.
                        if (mtypes.Items(k).majorType == MediaType.Video ||
                            mtypes.Items(k).majorType == MediaType.Interleaved ||
                            mtypes.Items(k).majorType == MediaType.Stream ||
                            mtypes.Items(k).majorType == MediaType.AnalogVideo ||
                            mtypes.Items(k).majorType == new Guid("73646976-0000-0010-8000-00AA00389B71") ||
                            mtypes.Items(k).majorType == new Guid(FeatureSwitch.StringTable.GetString(8902)) ||
                            mtypes.Items(k).majorType == MediaType.Mpeg2Sections ||
                            mtypes.Items(k).majorType == new Guid(FeatureSwitch.StringTable.GetString(8978)) ||
                            mtypes.Items(k).majorType == MediaType.Null)
                        {
                            outputPin = pinList[i];
                            // Marking the pin as used keeps the clear below from releasing the pin
                            // handed back to the caller.
                            pinList.Used[i] = true;
                            res = true;
                            break;
                        }
                    }

                    // Stops the outer loop once a pin is found so later output pins are never
                    // inspected.
                    if (res)
                    {
                        break;
                    }
                }

                if (outputPin != null)
                {
                    result = true;
                }

                mtypes.Clear();
                pinList.Clear();
            }
            catch
            {
            }

            return result;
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
    
        public static IPin FindPin(IBaseFilter filter, PinDirection direction, int index)
        {
            // The index counts only the pins of the given direction.
            return DsFindPin.ByDirection(filter, direction, index);
        }
}
}
