/*
 * Static DirectShow helpers: they build sample grabber media types, read the output formats of a
 * named device or category filter, open filter property pages and codec dialogs, and run small
 * checks on process bitness, OS version and animated images. The format and dialog methods each
 * build a temporary filter graph and add one filter by name. They then query its pin or COM
 * interfaces and release the graph and filter before returning. Many failures are caught and
 * written to the shared logger, so callers get empty lists, false or no dialog rather than an
 * exception.
 */
namespace VisioForge.MediaFramework.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using DirectShowLib;
    using NLog;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;

    using VfwCaptureDialogs = DirectShowLib.VfwCaptureDialogs;

    [Localizable(false)]
    public static partial class DSHelper
    {
        /// <summary>
        /// Shared by every method in the class; all calls go through ?. so logging is skipped if
        /// the field is null.
        /// </summary>
        private static readonly Logger logger = LogManager.GetLogger("Helpers.DSHelper");

        /// <summary>
        /// Prunes a fixed set of codec display names from the caller's list in place; a null list
        /// is left alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveBadVideoCodecs(ref List<string> codecs)
        {
            if (codecs == null)
            {
                return;
            }

            // List.Remove drops only the first match, so calling it twice removes up to two copies
            // of this name.
            codecs.Remove("Intel IYUV codec");
            codecs.Remove("Intel IYUV codec");
            codecs.Remove("Microsoft RLE");
            codecs.Remove("Microsoft Video 1");
            codecs.Remove("MSScreen 9 encoder DMO");
            codecs.Remove("WMVideo8 Encoder DMO");
            codecs.Remove("WMVideo9 Encoder DMO");
            codecs.Remove("DivX 6.8.5 YV12 Decoder");
        }
  
        /// <summary>
        /// Reports the bitness of the running process, not of the OS: an 8-byte pointer means a
        /// 64-bit process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsX64App()
        {
            return IntPtr.Size == 8;
        }

        /// <summary>
        /// Compares the NT version reported by Environment.OSVersion against 6.2, e.g. 6.1 gives
        /// false, 6.2 and 10.0 give true; any non-NT platform gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsWindows8OrNewer()
        {
            OperatingSystem os = Environment.OSVersion;
            if (os.Platform != PlatformID.Win32NT)
            {
                return false;
            }

            if (os.Version.Major > 6)
            {
                return true;
            }
            else if (os.Version.Major == 6)
            {
                return os.Version.Minor >= 2;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Maps the library's category enum to the DirectShow category GUID; any value without a
        /// case returns Guid.Empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Guid ConvertFilterCategory(VFFilterCategory category)
        {
            switch (category)
            {
                case VFFilterCategory.VideoInputDevice:
                   return FilterCategory.VideoInputDevice;
                case VFFilterCategory.AudioInputDevice:
                   return FilterCategory.AudioInputDevice;
                case VFFilterCategory.AudioRenderer:
                   return FilterCategory.AudioRendererCategory;
                case VFFilterCategory.LegacyAmFilter:
                   return FilterCategory.LegacyAmFilterCategory;
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Builds the media type that a sample grabber is configured with. The format comes from
        /// the format argument, unless custom names a known format, which then overrides it. On an
        /// exception the error is logged and the partly filled media object (or null) is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AMMediaType GenerateVideoMediaTypeSG(int width, int height, double frameRate, VFSampleGrabberMediaType format, string custom = null)
        {
            AMMediaType media = null;

            try
            { 
                media = new AMMediaType();

                // Checks run in this order and the first substring that matches wins, e.g. "YUY2
                // 640x480" selects YUY2 and "RGB, 24 bit" selects RGB24; text matching none leaves
                // format unchanged.
                if (!string.IsNullOrEmpty(custom))
                {
                    if (custom.Contains("RGB, 24"))
                    {
                        format = VFSampleGrabberMediaType.RGB24;
                    }
                    else if (custom.Contains("RGB, 32"))
                    {
                        format = VFSampleGrabberMediaType.RGB32;
                    }
                    else if (custom.Contains("MJPG"))
                    {
                        format = VFSampleGrabberMediaType.MJPG;
                    }
                    else if (custom.Contains("H264"))
                    {
                        format = VFSampleGrabberMediaType.H264;
                    }
                    else if (custom.Contains("YUY2"))
                    {
                        format = VFSampleGrabberMediaType.YUY2;
                    }
                    else if (custom.Contains("YV12"))
                    {
                        format = VFSampleGrabberMediaType.YV12;
                    }
                }

                switch (format)
                {
                    // Only the RGB24 case allocates and fills a VideoInfoHeader; the other cases
                    // set just the major, sub and format type GUIDs.
                    case VFSampleGrabberMediaType.H264:
                        media.majorType = MediaType.Video;
                        media.subType = MediaSubType.H264;
                        media.formatType = FormatType.VideoInfo;
                        break;                    
                    case VFSampleGrabberMediaType.MJPG:
                        media.majorType = MediaType.Video;
                        media.subType = MediaSubType.MJPG;
                        media.formatType = FormatType.VideoInfo;
                        break;
                    case VFSampleGrabberMediaType.YUY2:
                        media.majorType = MediaType.Video;
                        media.subType = MediaSubType.YUY2;
                        media.formatType = FormatType.VideoInfo;
                        break;
                    case VFSampleGrabberMediaType.YV12:
                        media.majorType = MediaType.Video;
                        media.subType = MediaSubType.YV12;
                        media.formatType = FormatType.VideoInfo;
                        break;
                    case VFSampleGrabberMediaType.RGB24:
                        media.majorType = MediaType.Video;
                        media.subType = MediaSubType.RGB24;
                        media.formatType = FormatType.VideoInfo;

                        VideoInfoHeader v = new VideoInfoHeader
                            {
                                BmiHeader = new BitmapInfoHeader(),
                                SrcRect = new DsRect(),
                                TargetRect = new DsRect()
                            };

                        // Define the video dimensions
                        v.SrcRect.Right = width;
                        v.SrcRect.Bottom = height;
                        // Target rectangle equals the source, so no cropping or scaling is
                        // requested.
                        v.TargetRect = v.SrcRect;

                        v.BmiHeader.BitCount = 24;
                        v.BmiHeader.Compression = 0; // BI_RGB

                        // Configure the media type that is encoded
                        v.BmiHeader.Width = width;
                        v.BmiHeader.Height = height;
                        v.BmiHeader.Planes = 1;
                        v.BmiHeader.Size = Marshal.SizeOf(typeof(BitmapInfoHeader));
                        // Three bytes per pixel with no row padding, e.g. 640x480 gives 921,600
                        // bytes.
                        v.BmiHeader.ImageSize = width * height * 3;

                        // AvgTimePerFrame is in 100 ns units; 30 fps gives 10,000,000 / 30 =
                        // 333,333. A zero or negative rate leaves the field at zero.
                        if (frameRate > 0)
                        {
                            v.AvgTimePerFrame = (long)(10000000.0 / frameRate);
                        }

                        // configure the entire media type
                        media.formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(v));
                        Marshal.StructureToPtr(v, media.formatPtr, false);
                        media.formatSize = Marshal.SizeOf(typeof(VideoInfoHeader));
                        media.sampleSize = width * height * 3;
                        break;
                    case VFSampleGrabberMediaType.RGB32:
                        media.majorType = MediaType.Video;
                        media.subType = MediaSubType.RGB32;
                        media.formatType = FormatType.VideoInfo;
                        break;
                    case VFSampleGrabberMediaType.PCM:
                        media.majorType = MediaType.Audio;
                        media.subType = MediaSubType.PCM;
                        media.formatType = FormatType.WaveEx;
                        break;
                }
            }
            catch (Exception ex)
            {
                logger?.ErrorException(ex.Message, ex);
            }

            return media;
        }

        /// <summary>
        /// CanAnimate is true for time-based multi-frame images such as animated GIFs; any
        /// exception, e.g. from a null image, yields false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsImageAnimated(Image image)
        {
            try
            {
                return ImageAnimator.CanAnimate(image);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Loads the file only to test it and disposes it before returning; a missing or unreadable
        /// file gives false rather than an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsImageAnimated(string filename)
        {
            try
            {
                var img = Image.FromFile(filename);
                var retVal = ImageAnimator.CanAnimate(img);
                img.Dispose();

                return retVal;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Maps video and audio to the DirectShow major type GUIDs; other values return Guid.Empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Guid ConvertMediaCategory(VFMediaCategory category)
        {
            switch (category)
            {
                case VFMediaCategory.Video: return MediaType.Video;
                case VFMediaCategory.Audio: return MediaType.Audio;
            }

            return Guid.Empty;
        }

        /// <summary>
        /// All three out lists are always created, so callers never get null; they stay empty if
        /// the filter fails to init, no matching output pin exists, or the media type is neither
        /// video nor audio.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetFilterOutputFormats(Guid category, string name, Guid mediaType, out List<string> formats, out List<VFVideoCaptureFormat> formatsObj, out List<string> videoFrameRates)
        {
            formats = new List<string>();
            videoFrameRates = new List<string>();
            formatsObj = new List<VFVideoCaptureFormat>();

            IFilterGraph2 graph = (IFilterGraph2)new FilterGraph();

            DSCatFilter filter = new DSCatFilter();
            // Name and category must be set before Init, which uses them to locate the filter to
            // add to the graph.
            SetFilterName(filter, name);
            filter.FilterCategory = category;

            if (filter.Init(graph))
            {
                // Picks the first unconnected output pin that offers the requested major type.
                IPin pin = filter.GetFreePinByMediaType(PinDirection.Output, mediaType);
                if (pin == null)
                {
                    logger?.Error("Unable to get pin to read formats. Filter name: " + name);
                }
                else if (mediaType == MediaType.Video)
                {
                    try
                    {
                        // For video, both string descriptions and capture format objects are
                        // filled, along with the frame rate strings; any failure is logged and
                        // leaves whatever was collected so far.
                        var mediaformats = new MediaFormatsEnumerator();

                        var internalFormats = new List<VFVideoCaptureFormat>();

                        mediaformats.GetVideoFormatsAndFrameRates(pin, ref formats, ref internalFormats, ref videoFrameRates);
                        formatsObj = internalFormats;
                    }
                    catch
                    {
                        logger?.Error("Unable to read frame rates and video formats.");
                    }
                }
                else if (mediaType == MediaType.Audio)
                {
                    // For audio, only the description strings are produced, one per media type the
                    // pin enumerates.
                    VFEnumMediaType media = new VFEnumMediaType();
                    media.Assign(pin);

                    formats.Clear();

                    for (int i = 0; i < media.Count; i++)
                    {
                        formats.Add(media.MediaDescription(i));
                    }
                }
            }

            // Teardown order: filters leave the graph first, then the category filter is cleared
            // and disposed, and the graph COM object is released last.
            RemoveAllFilters(graph);

            ClearFilter(filter);
            DisposeCatFilter(filter);

            Marshal.ReleaseComObject(graph);
            graph = null;
        }

        /// <summary>
        /// Adds the first video input device whose friendly name equals deviceName exactly
        /// (case-sensitive) and returns descriptions of its output pin's media types; no match, no
        /// pin or any exception gives an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> VideoCaptureDevice_EnumFormats(string deviceName)
        {
            try
            {
                IFilterGraph2 fg = (IFilterGraph2)new FilterGraph();

                IBaseFilter filter = null;

                try
                {
                    DsDevice[] captureDevices = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice, true);

                    for (int i = 0; i < captureDevices.Length; i++)
                    {
                        DsDevice dev = captureDevices[i];

                        if (dev.Name == deviceName)
                        {
                            fg.AddSourceFilterForMoniker(dev.Mon, null, dev.Name, out filter);
                            break;
                        }
                    }

                    if (filter == null)
                    {
                        return new List<string>();
                    }

                    IPin pinOut = VisioForge.Shared.Helpers.FilterHelper.GetVideoCaptureDeviceOutputPin(filter);
                    if (pinOut != null)
                    {
                        VFEnumMediaType mediaFormats = new VFEnumMediaType(pinOut);

                        return mediaFormats.Descriptions();
                    }

                    return new List<string>();
                }
                finally
                {
                    Marshal.ReleaseComObject(fg);
                    if (filter != null)
                    {
                        Marshal.ReleaseComObject(filter);
                    }
                }
            }
            catch (Exception ex)
            {
                logger?.Error("Unable to get device formats: " + deviceName + ". Please check that device is connected.");
                logger?.ErrorException(ex.Message, ex);

                return new List<string>();
            }
        }

        /// <summary>
        /// Creates every missing folder on the path of a file, e.g. "C:\\out\\clip.mp4" becomes
        /// "C:\\out\\". The Replace calls run before the try, so a null filename throws; errors
        /// from CreateDirectory are logged instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ForceDirectories(string filename)
        {
            filename = filename.Replace("\\\\", "\\");
            try
            {
                Directory.CreateDirectory(filename.Replace(Path.GetFileName(filename), string.Empty));
            }
            catch (Exception ex)
            {
                logger?.ErrorException(ex.Message, ex);                
            }
        }

        /// <summary>
        /// Uses a throwaway graph only to instantiate the named filter, shows the chosen page
        /// modally, then releases both.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowFilterPropertyPage(IntPtr parent, string filterName, Guid filterCategory, VFPropertyPage propertyPage)
        {
            try
            {
                IFilterGraph2 fg = (IFilterGraph2)new FilterGraph();

                IBaseFilter filter = (IBaseFilter)AddNamedFilter(fg, filterCategory, filterName);
                if (filter != null)
                {
                    ShowFilterPropertyPage(parent, filter, propertyPage);
                    Marshal.ReleaseComObject(filter);
                }

                Marshal.ReleaseComObject(fg);
            }
            catch (Exception ex)
            {
                logger?.ErrorException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Dispatches on the page kind: the filter's own property pages, the capture display
        /// dialog, or the compressor config and about dialogs. It returns quietly if the filter
        /// lacks the needed interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowFilterPropertyPage(IntPtr parent, IBaseFilter filter, VFPropertyPage propertyPage)
        {
            if (filter == null)
            {
                return;
            }

            switch (propertyPage)
            {
                case VFPropertyPage.Default:
                    {
                        var pages = filter as ISpecifyPropertyPages;

                        if (pages == null)
                        {
                            return;
                        }

                        // A non-zero HRESULT means no page list was returned, so there is no
                        // CAUUID array to free.
                        if (pages.GetPages(out DsCAUUID pUuids) != 0)
                        {
                            Marshal.ReleaseComObject(pages);
                            return;
                        }

                        // The filter info supplies the frame caption; its graph reference is
                        // handed to ReleaseFilterInfo and then cleared.
                        if (filter.QueryFilterInfo(out FilterInfo info) == 0)
                        {
                            object[] objArray1 = new object[1];
                            objArray1[0] = filter;

                            try
                            {
                                // Opens a modal property frame owned by parent, showing every page
                                // GUID the filter reported for this one filter.
                                OleNative.PropertyFrame.OleCreatePropertyFrame(parent, 0, 0, info.achName, objArray1.Length, objArray1, pUuids.cElems, pUuids.pElems, 0, 0, IntPtr.Zero);
                            }
                            catch (Exception ex)
                            {
                                logger?.ErrorException(ex.Message, ex);
                            }

                            ReleaseFilterInfo(ref info);
                            info.pGraph = null;
                        }

                        // The CAUUID array from GetPages is allocated by the callee and must be
                        // freed by the caller with CoTaskMemFree.
                        Marshal.FreeCoTaskMem(pUuids.pElems);

                        Marshal.ReleaseComObject(pages);

                        return;
                    }

                case VFPropertyPage.VFWCapDisplay:
                    {
                        var captureDialogs = filter as IAMVfwCaptureDialogs;
                        if (captureDialogs == null)
                        {
                            return;
                        }

                        // HasDialog returns S_OK (0) only when the display dialog exists; any
                        // other value ends here without showing anything.
                        if (captureDialogs.HasDialog(VfwCaptureDialogs.Display) != 0)
                        {
                            return;
                        }

                        captureDialogs.ShowDialog(VfwCaptureDialogs.Display, parent);
                        Marshal.ReleaseComObject(captureDialogs);
                        return;
                    }

                case VFPropertyPage.VFWCompConfig:
                case VFPropertyPage.VFWCompAbout:
                    {
                        var compressDialogs = filter as IAMVfwCompressDialogs;
                        if (compressDialogs == null)
                        {
                            return;
                        }

                        int hr;
                        VfwCompressDialogs dialog;
                        // Passing a Query value asks whether that dialog exists without showing
                        // it, so no parent window is needed; only S_OK leads to the real dialog.
                        if (propertyPage == VFPropertyPage.VFWCompConfig)
                        {
                            hr = compressDialogs.ShowDialog(VfwCompressDialogs.QueryConfig, IntPtr.Zero);
                            dialog = VfwCompressDialogs.Config;
                        }
                        else
                        {
                            hr = compressDialogs.ShowDialog(VfwCompressDialogs.QueryAbout, IntPtr.Zero);
                            dialog = VfwCompressDialogs.About;
                        }

                        if (hr == 0)
                        {
                            compressDialogs.ShowDialog(dialog, parent);
                        }

                        Marshal.ReleaseComObject(compressDialogs);
                        return;
                    }
            }
        }

        /// <summary>
        /// Rounds value up to the next multiple of to, e.g. (10, 4) gives 12 and (8, 4) gives 8;
        /// negative values move toward zero, e.g. (-5, 4) gives 0, and to of 0 throws
        /// DivideByZeroException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int RoundTo(int value, int to)
        {
            if (value % to == 0)
            {
                return value;
            }

            return ((value / to) + 1) * to;
        }
    
        public static IBaseFilter AddNamedFilter(DirectShowLib.IFilterGraph2 fg, System.Guid filterCategory, string filterName)
        {
            // The device of that name in the category is added to the graph; null when there is none.
            return FilterGraphTools.AddFilterByName(fg, filterCategory, filterName);
        }

        /// <summary>
        /// Called by GetFilterOutputFormats after ClearFilter, as the last step on the category
        /// filter.
        /// </summary>
        public static void DisposeCatFilter(VisioForge.MediaFramework.Classes.DSCatFilter filter)
        {
            filter.Dispose();
        }

        public static void ClearFilter(VisioForge.MediaFramework.Classes.DSCatFilter filter)
        {
            filter.Clear();
        }

        /// <summary>
        /// Called before the filter is cleared and the graph released, so no filter stays attached
        /// to a graph that is about to go away.
        /// </summary>
        public static void RemoveAllFilters(DirectShowLib.IFilterGraph2 graph)
        {
            FilterGraphTools.RemoveAllFilters(graph);
        }

        /// <summary>
        /// Must run before the filter's Init, as GetFilterOutputFormats does.
        /// </summary>
        public static void SetFilterName(VisioForge.MediaFramework.Classes.DSCatFilter filter, string name)
        {
            filter.Name = name;
        }
}
}
