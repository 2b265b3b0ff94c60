/*
 * Grabs one video frame at a millisecond position from a media file and returns it as a 24-bit
 * Bitmap, or null on failure. GetFrameFromFile picks one of two routes: a temporary DirectShow
 * graph (source, optional LAV decoder, sample grabber, null renderer), or the Editing Services
 * media detector. The graph route seeks, polls the grabber until a sample is buffered, and rejects
 * implausible sizes. It then releases the graph, copies the bottom-up RGB24 data into a Bitmap and
 * flips it upright. Other helpers turn VMR-9 deinterlace flags into text, find GDI+ encoders, and
 * test filters for property pages or VfW dialogs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

using DirectShowLib;
using DirectShowLib.DES;

using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Helpers
{
    public static partial class DSHelper
    {
        /// <summary>
        /// Deinterlacing modes to string
        /// </summary>
        /// <param name="deinterlaceTechnology">Deinterlace technology flags, as the driver's capabilities report them</param>
        /// <returns>Description string</returns>
        public static string VMR9DeinterlaceModeToStr(VMR9DeinterlaceTech deinterlaceTechnology)
        {
            // Appends a name and ", " for each flag bit found. For example, 64|1 = 65 yields
            // "Pixel Adaptive, BOB Line Replicate". Trim strips only whitespace, so a lone 64
            // yields "Pixel Adaptive,".
            string modeInfo = string.Empty;
            int mode = (int)deinterlaceTechnology;

            // Zero means the driver reported no flags. Any nonzero value skips this name.
            if (mode == 0)
            {
                modeInfo += "Unknown/Proprietary, ";
            }
            if ((mode & 128) != 0)
            {
                modeInfo += "Motion Vector Steered, ";
                mode -= 128;
            }
            if ((mode & 64) != 0)
            {
                modeInfo += "Pixel Adaptive, ";
                mode -= 64;
            }
            if ((mode & 32) != 0)
            {
                modeInfo += "Field Adaptive, ";
                mode -= 32;
            }
            if ((mode & 16) != 0)
            {
                modeInfo += "Edge Filtering, ";
                mode -= 16;
            }
            if ((mode & 4) != 0)
            {
                modeInfo += "Median Filtering, ";
                mode -= 4;
            }
            if ((mode & 2) != 0)
            {
                modeInfo += "BOB Vertical Stretch, ";
                mode -= 2;
            }
            if ((mode & 1) != 0)
            {
                modeInfo += "BOB Line Replicate";
            }
            return modeInfo.Trim();
        }

        /// <summary>
        /// Returns codec ID of the encoder with given <paramref name="mime"/> type.
        /// </summary>
        /// <param name="mime">Mime type</param>
        /// <param name="clsid">Codec ID</param>
        /// <returns>true on success</returns>
        public static bool GetEncoderClsid(string mime, out Guid clsid)
        {
            // The search is linear over the installed GDI+ encoders, and the first exact,
            // case-sensitive MIME match wins.
            var encoders = ImageCodecInfo.GetImageEncoders();

            var j = encoders.GetLength(0);
            if (j > 0)
            {
                for (var c = 0; c < j; c++)
                {
                    if (encoders[c].MimeType == mime)
                    {
                        clsid = encoders[c].Clsid;
                        return true;
                    }
                }
            }

            // The out parameter must be assigned on every path, so a miss reports Guid.Empty
            // together with false.
            clsid = Guid.Empty;
            return false;
        }

        /// <summary>
        /// Returns <see cref="ImageCodecInfo"/> for given <paramref name="format"/>
        /// </summary>
        /// <param name="format">Image format</param>
        /// <returns>Encoder or null if not found</returns>
        public static ImageCodecInfo GetEncoderForImage(ImageFormat format)
        {
            var encoders = ImageCodecInfo.GetImageEncoders();

            for (var i = 0; i < encoders.Length; i++)
            {
                var encoder = encoders[i];
                // Matches on the encoder's format GUID, so ImageFormat.Jpeg finds the JPEG encoder
                // no matter its MIME string.
                if (encoder.FormatID == format.Guid)
                {
                    return encoder;
                }
            }

            return null;
        }

        /// <summary>
        /// Get frame from file
        /// </summary>
        /// <param name="filename">Filename</param>
        /// <param name="time">Time</param>
        /// <param name="oldWay">Use old way</param>
        /// <param name="engine">Engine</param>
        /// <returns>Frame</returns>
        public static Bitmap GetFrameFromFile(string filename, int time, bool oldWay, VFMediaPlayerSource engine)
        {
            // The engine argument only affects the graph route. The media-detector route ignores
            // it.
            return !oldWay ? GetFrameFromGraph(filename, time, engine) : GetFrameFromFileMD(filename, time);
        }

        /// <summary>
        /// Every failure returns null. The inner catch handles graph failures silently, so only a
        /// throw from the DSNullRenderer constructor reaches the logging catch.
        /// </summary>
        private static Bitmap GetFrameFromGraph(string filename, int time, VFMediaPlayerSource engine)
        {
            try
            {
                var nullrenderer = new DSNullRenderer();

                try
                {
                    var graph = (IFilterGraph2)new FilterGraph();
                    var gb = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
                    gb.SetFiltergraph(graph);

                    var grabber = (ISampleGrabber)new SampleGrabber();

                    // Limiting the grabber to RGB24 video with a VideoInfo header makes
                    // RenderStream insert whatever converters are needed. The later Bitmap copy
                    // assumes exactly that layout.
                    var mediatype = new AMMediaType();

                    mediatype.majorType = MediaType.Video;
                    mediatype.subType = MediaSubType.RGB24;
                    mediatype.formatType = FormatType.VideoInfo;

                    var hr = grabber.SetMediaType(mediatype);
                    if (hr < 0)
                    {
                        DsError.ThrowExceptionForHR(hr);
                    }

                    var mediaControl = (IMediaControl)graph;
                    var ms = (IMediaSeeking)graph;
                    var grabberFilter = (IBaseFilter)grabber;
                    graph.AddFilter(grabberFilter, "SampleGrabber");

                    IBaseFilter lavSrc;
                    IBaseFilter decFilter = null;

                    switch (engine)
                    {
                        // The LAV splitter loads the file itself through IFileSourceFilter and is
                        // joined to the LAV decoder. Rendering then starts from the decoder's
                        // output.
                        case VFMediaPlayerSource.Internal:
                            decFilter = FilterGraphTools.AddFilterFromClsid(
                                graph, DSFilterInitInfoConsts.LAVVideoDecoder, null);

                            lavSrc = FilterGraphTools.AddFilterFromClsid(
                                graph, DSFilterInitInfoConsts.LAVSplitterSource, null);

                            var lavFileSource = lavSrc as IFileSourceFilter;
                            if (lavFileSource != null)
                            {
                                lavFileSource.Load(filename, null);
                            }

                            FilterGraphTools.ConnectFilters(decFilter, lavSrc, graph);
                            nullrenderer.Init(graph);

                            // The three RenderStream attempts (video, stream, then any type)
                            // ignore their HRESULTs. If none links the grabber,
                            // GetConnectedMediaType below fails and null is returned.
                            gb.RenderStream(null, MediaType.Video, decFilter, grabberFilter, nullrenderer.Filter);
                            gb.RenderStream(null, MediaType.Stream, decFilter, grabberFilter, nullrenderer.Filter);
                            gb.RenderStream(null, null, decFilter, grabberFilter, nullrenderer.Filter);
                            break;
                        default:
                            // The graph chooses the source filter itself. decFilter stays null
                            // here, which the release code checks for.
                            graph.AddSourceFilter(filename, "Source", out lavSrc);
                            nullrenderer.Init(graph);

                            gb.RenderStream(null, MediaType.Video, lavSrc, grabberFilter, nullrenderer.Filter);
                            gb.RenderStream(null, MediaType.Stream, lavSrc, grabberFilter, nullrenderer.Filter);
                            gb.RenderStream(null, null, lavSrc, grabberFilter, nullrenderer.Filter);
                            break;
                    }

                    // The media type is read back only after connection, because the real width
                    // and height are known only then.
                    mediatype = new AMMediaType();
                    hr = grabber.GetConnectedMediaType(mediatype);
                    if (hr < 0)
                    {
                        return null;
                    }

                    // Only a plain VideoInfo header is handled. VideoInfo2 or a missing format
                    // block gives null.
                    if (mediatype.formatType != FormatType.VideoInfo || mediatype.formatPtr == IntPtr.Zero)
                    {
                        return null;
                    }

                    var grabInfo =
                        (VideoInfoHeader)
                        Marshal.PtrToStructure(mediatype.formatPtr, typeof(VideoInfoHeader));

                    // The header has already been copied into a managed struct, so the unmanaged
                    // format block is freed and its pointer cleared.
                    Marshal.FreeCoTaskMem(mediatype.formatPtr);
                    mediatype.formatPtr = IntPtr.Zero;

                    // The graph runs before buffering is turned on. One-shot mode then holds the
                    // next delivered sample and stops passing data.
                    mediaControl.Run();

                    // SetOneShot is tried only on an exact S_OK. A positive code such as S_FALSE
                    // skips it without throwing.
                    hr = grabber.SetBufferSamples(true);
                    if (hr == 0)
                    {
                        hr = grabber.SetOneShot(true);
                    }

                    if (hr < 0)
                    {
                        Marshal.ThrowExceptionForHR(hr);
                    }

                    var bufferSize = 0;

                    // Milliseconds are converted to 100-ns reference time: 1500 ms becomes
                    // 15,000,000. The stop position is left unchanged.
                    ms.SetPositions((long)time * 10000, AMSeekingSeekingFlags.AbsolutePositioning, 0,
                                    AMSeekingSeekingFlags.NoPositioning);

                    // After a 200 ms pause, the loop polls up to ten times one second apart. A
                    // frame that never arrives therefore costs about 10.2 s before null is
                    // returned.
                    Thread.Sleep(200);

                    for (var attempt = 0; attempt < 10; attempt++)
                    {
                        // A zero pointer asks only for the size. bufferSize stays 0 until a sample
                        // has been buffered.
                        grabber.GetCurrentBuffer(ref bufferSize, IntPtr.Zero);

                        if (bufferSize != 0)
                        {
                            break;
                        }

                        Thread.Sleep(1000);
                    }

                    if (bufferSize == 0)
                    {
                        mediaControl.Stop();
                        ReleaseFrameGraphObjects(graph, grabber, gb, ms, mediaControl, lavSrc, grabberFilter, decFilter);
                        return null;
                    }

                    // The buffer is sized to the queried length, and the second call copies the
                    // sample into it.
                    var buffer = Marshal.AllocCoTaskMem(bufferSize);

                    grabber.GetCurrentBuffer(ref bufferSize, buffer);

                    mediaControl.Stop();

                    // Dimensions come from the connected header, not from the buffer length.
                    // Accepted frames are 32 to 4096 wide with width divisible by 4, and 32 to
                    // 4096 high. A width divisible by 4 makes width*3 a multiple of 4, so rows
                    // carry no padding: 640 gives 1920-byte rows. A negative, top-down height
                    // fails the height check.
                    var width = grabInfo.BmiHeader.Width;
                    var height = grabInfo.BmiHeader.Height;

                    // bad video input, workaround to avoid library crash
                    if ((width & 3) != 0 || width < 32)
                    {
                        Marshal.FreeCoTaskMem(buffer);
                        ReleaseFrameGraphObjects(graph, grabber, gb, ms, mediaControl, lavSrc, grabberFilter, decFilter);
                        return null;
                    }

                    // bad video input, workaround to avoid library crash
                    if (width > 4096 || height < 32)
                    {
                        Marshal.FreeCoTaskMem(buffer);
                        ReleaseFrameGraphObjects(graph, grabber, gb, ms, mediaControl, lavSrc, grabberFilter, decFilter);
                        return null;
                    }

                    // bad video input, workaround to avoid library crash
                    if (height > 4096)
                    {
                        Marshal.FreeCoTaskMem(buffer);
                        ReleaseFrameGraphObjects(graph, grabber, gb, ms, mediaControl, lavSrc, grabberFilter, decFilter);
                        return null;
                    }

                    // The graph objects are released before the bitmap is built. The pixel data
                    // lives in its own CoTaskMem block and stays valid.
                    Marshal.ReleaseComObject(graph);
                    Marshal.ReleaseComObject(grabber);
                    Marshal.ReleaseComObject(gb);
                    Marshal.ReleaseComObject(ms);
                    Marshal.ReleaseComObject(mediaControl);
                    Marshal.ReleaseComObject(lavSrc);
                    Marshal.ReleaseComObject(grabberFilter);

                    // decFilter is set only on the Internal engine path.
                    if (decFilter != null)
                    {
                        Marshal.ReleaseComObject(decFilter);
                    }

                    // IntPtrToBitmap fills the new bitmap from the raw buffer, which is freed
                    // right after.
                    var b = new Bitmap(width, height);
                    VisioForge.Shared.MFP.ImageHelper.IntPtrToBitmap(buffer, width, height, PixelFormat.Format24bppRgb, ref b, false);

                    Marshal.FreeCoTaskMem(buffer);

                    // RGB24 sample rows are stored bottom-up. A 180° turn plus a horizontal flip
                    // is a vertical flip, which puts the image upright.
                    b.RotateFlip(RotateFlipType.Rotate180FlipX);

                    return b;
                }
                catch
                {
                    // Any failure while building, seeking or copying is swallowed here and returns
                    // null without logging.
                    return null;
                }
            }
            catch (Exception ex)
            {
                // The shared logger may be unset, so logging is skipped in that case.
                logger?.ErrorException(ex.Message, ex);
            }

            return null;
        }

        /// <summary>
        /// Releases each given reference once and skips nulls, such as decFilter on the default
        /// path.
        /// </summary>
        private static void ReleaseFrameGraphObjects(params object[] objects)
        {
            foreach (var o in objects)
            {
                if (o != null)
                {
                    Marshal.ReleaseComObject(o);
                }
            }
        }

        /// <summary>
        /// Получить кадр из видеофайла
        /// </summary>
        /// <param name="filename">Видеофайл</param>
        /// <param name="time">Время снятия кадра (мс)</param>
        /// <returns>Полученный кадр</returns>
        public static Bitmap GetFrameFromFileMD(string filename, int time)
        {
            try
            {
                Bitmap image = null;

                // The detector scans output streams in order and uses only the first video stream.
                // With no video stream, image stays null and null is returned.
                var md = (IMediaDet)new MediaDet();

                md.put_Filename(filename);

                int number;

                md.get_OutputStreams(out number);

                for (int i = 0; i < number; i++)
                {
                    md.put_CurrentStream(i);

                    Guid majorType;

                    md.get_StreamType(out majorType);

                    if (majorType == MediaType.Video)
                    {
                        double duration;

                        // The stream length comes back in seconds, while time is in milliseconds.
                        md.get_StreamLength(out duration);

                        var mediaType = new AMMediaType();
                        md.get_StreamMediaType(mediaType);

                        var grabInfo =
                            (VideoInfoHeader)Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader));
                        int width = grabInfo.BmiHeader.Width;
                        int height = grabInfo.BmiHeader.Height;

                        IntPtr buffer = IntPtr.Zero;

                        int size;

                        // A call with a zero buffer only reports the required size. That size
                        // covers the 40-byte header plus the pixels.
                        md.GetBitmapBits(0, out size, buffer, width, height);

                        buffer = Marshal.AllocCoTaskMem(size);

                        // A time past the end falls back to the first frame. With a 10 s stream,
                        // 12000 ms reads at 0 s, and 2500 ms reads at 2.5 s.
                        if (time > duration * 1000)
                        {
                            md.GetBitmapBits(0, out size, buffer, width, height);
                        }
                        else
                        {
                            md.GetBitmapBits(time / 1000.0, out size, buffer, width, height);
                        }

                        // GetBitmapBits puts a 40-byte BITMAPINFOHEADER ahead of the pixels, so
                        // the bitmap starts 40 bytes in. The stride is width * 3 rounded up to
                        // the 4-byte row padding.
                        image = new Bitmap(width, height, (width * 3 + 3) / 4 * 4, PixelFormat.Format24bppRgb,
                                           new IntPtr(buffer.ToInt64() + 40));

                        // Rows arrive bottom-up, so the image is flipped vertically.
                        image.RotateFlip(RotateFlipType.Rotate180FlipX);

                        // A Bitmap built on a raw pointer uses that memory in place. Clone makes a
                        // copy with its own pixels so the CoTaskMem buffer can be freed, and the
                        // wrapper is disposed first.
                        var frame = image;
                        image = frame.Clone(new Rectangle(0, 0, width, height), PixelFormat.Format24bppRgb);
                        frame.Dispose();

                        // free allocated buffer

                        Marshal.FreeCoTaskMem(buffer);

                        // Only the first video stream is grabbed.
                        break;
                    }
                }

                // destroy the used IMediaDet object

                Marshal.ReleaseComObject(md);

                return image;
            }
            catch (Exception ex)
            {
                logger?.ErrorException(ex.Message, ex);
            }

            return null;
        }

        /// <summary>
        /// Builds a throwaway graph just to create the named filter in the given category. The
        /// graph and filter are released afterwards, and any exception yields false.
        /// </summary>
        public static bool HaveFilterPropertyPage(string filterName, Guid filterCategory, VFPropertyPage propertyPage)
        {
            bool result = false;

            try
            {
                var graph = (IFilterGraph2)new FilterGraph();
                IBaseFilter filter = FilterGraphTools.AddFilterByName(graph, filterCategory, filterName);
                if (filter != null)
                {
                    result = HaveFilterPropertyPage(filter, propertyPage);
                    Marshal.ReleaseComObject(filter);
                }

                Marshal.ReleaseComObject(graph);
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// A null filter or an unlisted page kind yields false. Each dialog check counts only an
        /// exact S_OK (0) as support.
        /// </summary>
        public static bool HaveFilterPropertyPage(IBaseFilter filter, VFPropertyPage propertyPage)
        {
            bool result = false;
            int hresult = 0;

            if (filter != null)
            {
                switch (propertyPage)
                {
                    case VFPropertyPage.DynamicsControl:
                        // Implementing ISpecifyPropertyPages counts as having the page. The page
                        // list itself is not queried.
                        result = filter is ISpecifyPropertyPages;
                        break;
                    case VFPropertyPage.Capture:
                        IAMVfwCaptureDialogs capture_dialog = filter as IAMVfwCaptureDialogs;
                        result = capture_dialog != null;
                        if (result)
                        {
                            // HasDialog only reports whether the VfW display dialog exists; it
                            // does not open it.
                            hresult = capture_dialog.HasDialog(VfwCaptureDialogs.Display);
                            result = (hresult == 0);
                        }
                        break;
                    case VFPropertyPage.CompressionDialog:
                        IAMVfwCompressDialogs compression_dialog = filter as IAMVfwCompressDialogs;
                        result = compression_dialog != null;
                        if (result)
                        {
                            // QueryConfig asks whether a configuration dialog is supported without
                            // showing one.
                            hresult = compression_dialog.ShowDialog(VfwCompressDialogs.QueryConfig, IntPtr.Zero);
                            result = (hresult == 0);
                        }
                        break;
                }
            }
            else
            {
                return false;
            }

            return result;
        }
    }
}
