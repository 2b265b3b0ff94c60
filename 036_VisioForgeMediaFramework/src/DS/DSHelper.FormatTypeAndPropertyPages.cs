/*
 * Helper functions for DirectShow: they name format GUIDs, pack a FOURCC string into an integer,
 * show property pages or driver dialogs for a filter, turn VMR9 deinterlace flags into text, find
 * a GDI+ image encoder by MIME type, and grab one video frame from a file as a Bitmap. The by-name
 * overloads build a throwaway FilterGraph, add the filter by category and name, pass it to the
 * instance overload, and then release the filter and the graph. Errors are swallowed: the show
 * method does nothing, the query returns false and the frame grab returns null.
 */
using DirectShowLib;
using DirectShowLib.DES;
using DirectShowLib.Dvd;
using DirectShowLib.SBE;
using VisioForge.Types;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace VisioForge.MediaFramework.DS
{
    /// <summary>
    /// Provides a set of utility functions for DirectShow.
    /// </summary>
    public static partial class DSHelper
    {
        /// <summary>
        /// Returns the name to the guid of a FORMAT definition.
        /// </summary>
        /// <param name="guid">Guid to get the name of.</param>
        /// <returns>Descriptive name of the format.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatTypeToString(Guid guid)
        {
            // The checks run in order and the first match wins. MpegVideo, MpegStreams and
            // Mpeg2Video all give the same "Mpeg2 Video" text, so callers cannot tell these
            // formats apart from the result.
            if (guid == FormatType.VideoInfo)
            {
                return "VideoInfo";
            }
            else if (guid == FormatType.VideoInfo2)
            {
                return "VideoInfo2";
            }
            else if (guid == FormatType.WaveEx)
            {
                return "WaveFormatEx";
            }
            else if (guid == FormatType.DolbyAC3)
            {
                return "Dolby AC3";
            }
            else if (guid == FormatType.Mpeg2Audio)
            {
                return "MPEG2 Audio";
            }
            else if (guid == new Guid("e06d8032-db46-11cf-b4d1-00805f6cbbea"))
            {
                return "MPEG2 Video Stream Format";
            }
            else if (guid == FormatType.MpegVideo || guid == FormatType.MpegStreams)
            {
                return "Mpeg2 Video";
            }
            else if (guid == FormatType.DvInfo)
            {
                return "DV";
            }
            else if (guid == FormatType.AnalogVideo)
            {
                return "Analog video output cropping";
            }
            else if (guid == FormatType.Mpeg2Video)
            {
                return "Mpeg2 Video";
            }
            else if (guid == FormatType.None)
            {
                return "No Type";
            }
            else
            {
                // Any unknown GUID falls back to a message that embeds the GUID in its default
                // hyphenated form, so the result is never empty.
                return String.Format("Not formatted, format Guid: {0}", guid);
            }
        }

        /// <summary>
        /// Returns FOURCC from string.
        /// </summary>
        /// <param name="fourCC">String FOURCC.</param>
        /// <returns>Integer FOURCC.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint MakeFOURCCU(string fourCC)
        {
            // ASCII encoding turns each non-ASCII character into '?'. BitConverter uses machine
            // byte order, so on little-endian hardware the first character lands in the lowest
            // byte. For example, "YUY2" gives bytes 59 55 59 32, which read as 0x32595559. Strings
            // shorter than four characters make ToUInt32 throw, and characters after the fourth
            // are ignored.
            byte[] b = System.Text.Encoding.ASCII.GetBytes(fourCC);
            return BitConverter.ToUInt32(b, 0);
        }
        /// <summary>
        /// Show filter property page by filter name and filter category.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="filterName"></param>
        /// <param name="filterCategory"></param>
        /// <param name="propertyPage"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowFilterPropertyPage(IntPtr parent, string filterName, Guid filterCategory, VFPropertyPage propertyPage)
        {
            IBaseFilter filter = null;

            try
            {
                // The graph exists only so that AddFilterByName can create the named filter
                // instance. It is released once the page has been shown.
                IFilterGraph2 graphTemp = (IFilterGraph2) new FilterGraph();
                filter = FilterGraphTools.AddFilterByName(graphTemp, filterCategory, filterName);
                if (filter != null)
                {
                    ShowFilterPropertyPage(parent, filter, propertyPage);
                    // The filter is released before the graph that holds it.
                    ReleaseCOM(filter);
                }
                ReleaseCOM(graphTemp);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Show filter property page by filter.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="filter"></param>
        /// <param name="propertyPage"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowFilterPropertyPage(IntPtr parent, IBaseFilter filter, VFPropertyPage propertyPage)
        {
            // This first switch only picks the dialog kind for the three capture pages. For any
            // other page the value stays 0 and is never used.
            VfwCaptureDialogs vfwCaptureDialog = 0;

            if (filter == null)
            {
                return;
            }

            switch (propertyPage)
            {
                case VFPropertyPage.VideoDisplay:
                    vfwCaptureDialog = VfwCaptureDialogs.Display;
                    break;
                case VFPropertyPage.VideoFormat:
                    vfwCaptureDialog = VfwCaptureDialogs.Format;
                    break;
                case VFPropertyPage.VideoCapture:
                    vfwCaptureDialog = VfwCaptureDialogs.Source;
                    break;
            }

            switch (propertyPage)
            {
                case VFPropertyPage.Default:
                    {
                        ISpecifyPropertyPages specProp = filter as ISpecifyPropertyPages;

                        if (specProp == null)
                        {
                            return;
                        }

                        DsCAUUID caGUID;

                        // GetPages fills a counted array of property page CLSIDs in CoTaskMem
                        // memory. The caller must free it with FreeCoTaskMem further down, on
                        // every path after a successful call.
                        if (specProp.GetPages(out caGUID) != NativeMethods.S_OK)
                        {
                            ReleaseCOM(specProp);
                            return;
                        }

                        FilterInfo filterInfo;

                        if (filter.QueryFilterInfo(out filterInfo) == NativeMethods.S_OK)
                        {
                            object[] filterObject = new object[1];
                            filterObject[0] = filter;

                            // OleCreatePropertyFrame shows the filter's pages in a modal frame
                            // owned by parent. The frame title is the filter name from
                            // QueryFilterInfo.
                            NativeMethods.OleCreatePropertyFrame(parent, 0, 0, filterInfo.achName,
                                filterObject.Length,
                                filterObject, caGUID.cElems, caGUID.pElems, 0, 0, IntPtr.Zero);

                            // QueryFilterInfo also returns the graph the filter belongs to in
                            // pGraph. Nulling the field drops that reference from the struct.
                            filterInfo.pGraph = null;
                        }

                        Marshal.FreeCoTaskMem(caGUID.pElems);
                        ReleaseCOM(specProp);
                    }
                    break;

                case VFPropertyPage.VideoDisplay:
                case VFPropertyPage.VideoFormat:
                case VFPropertyPage.VideoCapture:
                    {
                        IAMVfwCaptureDialogs capDialog = filter as IAMVfwCaptureDialogs;

                        if (capDialog == null)
                        {
                            return;
                        }

                        // HasDialog returns S_OK only when the capture driver actually offers that
                        // dialog. Otherwise nothing is shown.
                        if (capDialog.HasDialog(vfwCaptureDialog) == NativeMethods.S_OK)
                        {
                            capDialog.ShowDialog(vfwCaptureDialog, parent);
                            ReleaseCOM(capDialog);
                        }
                    }
                    break;

                case VFPropertyPage.VideoCompressor:
                case VFPropertyPage.VideoCompressorAbout:
                    {
                        IAMVfwCompressDialogs vfwDialog = filter as IAMVfwCompressDialogs;

                        if (vfwDialog == null)
                        {
                            return;
                        }

                        int hr = 0;
                        // Config is the default, so the VideoCompressor case needs no assignment.
                        // The About case overrides it.
                        VfwCompressDialogs compressDialog = VfwCompressDialogs.Config;

                        switch (propertyPage)
                        {
                            case VFPropertyPage.VideoCompressor:
                                // The Query values only ask the driver whether the dialog is
                                // supported, without showing it. The real dialog is opened further
                                // down, only when this check returns S_OK.
                                hr = vfwDialog.ShowDialog(VfwCompressDialogs.QueryConfig, IntPtr.Zero);
                                break;

                            case VFPropertyPage.VideoCompressorAbout:
                                hr = vfwDialog.ShowDialog(VfwCompressDialogs.QueryAbout, IntPtr.Zero);
                                compressDialog = VfwCompressDialogs.About;
                                break;
                        }

                        if (hr == NativeMethods.S_OK)
                        {
                            vfwDialog.ShowDialog(compressDialog, parent);
                        }

                        ReleaseCOM(vfwDialog);
                    }
                    break;
            }
        }
        /// <summary>
        /// Returns VMR9 deinterlace modes.
        /// </summary>
        /// <param name="deinterlacePrefs"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string VMR9DeinterlaceModeToStr(VMR9DeinterlacePrefs deinterlacePrefs)
        {
            string s = string.Empty;

            // A zero value gets only this default text, because every flag test below then fails.
            if (deinterlacePrefs == 0)
            {
                s += "PhaseShift time base / Phase Corrected Spatial Filtering / PhaseShift,";
            }

            // Flags are removed from the highest to the lowest by integer division and
            // subtraction. For example, 34: 34/32 is 1, which adds "Inverse telecine," and leaves
            // 2. Then 2/2 is 1, which adds "Adaptive," and leaves 0. The result is "Inverse
            // telecine,Adaptive,".
            if ((int)deinterlacePrefs / 128 == 1)
            {
                s += "Vector based phase shift prevention,";
                deinterlacePrefs -= 128;
            }

            if ((int)deinterlacePrefs / 64 == 1)
            {
                s += "Median filtering,";
                deinterlacePrefs -= 64;
            }

            if ((int)deinterlacePrefs / 32 == 1)
            {
                s += "Inverse telecine,";
                deinterlacePrefs -= 32;
            }

            if ((int)deinterlacePrefs / 16 == 1)
            {
                s += "Edge filtering,";
                deinterlacePrefs -= 16;
            }

            if ((int)deinterlacePrefs / 4 == 1)
            {
                s += "Temporal (edge)";
                deinterlacePrefs -= 4;
            }

            if ((int)deinterlacePrefs / 2 == 1)
            {
                s += "Adaptive,";
                deinterlacePrefs -= 2;
            }

            if ((int)deinterlacePrefs / 1 == 1)
            {
                s += "Bob,";
            }

            // Trim strips only whitespace, so a trailing comma stays in the result.
            return s.Trim();
        }
        /// <summary>
        /// Return CLSID for the given mime type.
        /// </summary>
        /// <param name="mime">Mime type.</param>
        /// <param name="clsid">CLSID return value.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetEncoderClsid(String mime, out Guid clsid)
        {
            // The search is linear over the installed GDI+ encoders, and the first exact,
            // case-sensitive MimeType match wins, e.g. "image/jpeg". On no match, clsid is
            // Guid.Empty and the method returns false.
            ImageCodecInfo[] info = ImageCodecInfo.GetImageEncoders();

            int count = info.GetLength(0);
            for (int i = 0; i < count; i++)
            {
                if (info[i].MimeType == mime)
                {
                    clsid = info[i].Clsid;
                    return true;
                }
            }

            clsid = Guid.Empty;
            return false;
        }

        /// <summary>
        /// Returns frame as Bitmap from the file.
        /// </summary>
        /// <param name="filename">Path of file.</param>
        /// <param name="time">Time stamp in milliseconds.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetFrameFromFile(string filename, int time)
        {
            try
            {
                Bitmap b = null;

                // MediaDet opens the file and reports its streams. The loop selects the first
                // stream whose major type is video and ignores the rest.
                IMediaDet md = (IMediaDet) new MediaDet();

                md.put_Filename(filename);

                int numStreams = 0;
                md.get_OutputStreams(out numStreams);

                for (int i = 0; i < numStreams; i++)
                {
                    Guid guidStreamType;
                    md.put_CurrentStream(i);
                    md.get_StreamType(out guidStreamType);
                    if (guidStreamType != MediaType.Video)
                        continue;

                    double length;

                    // The stream length is in seconds, while time is in milliseconds. This is why
                    // time is compared against length * 1000.
                    md.get_StreamLength(out length);

                    AMMediaType mt = new AMMediaType();

                    md.get_StreamMediaType(mt);

                    // This assumes the stream's format block is a VideoInfoHeader. The frame size
                    // is read from its bitmap header.
                    VideoInfoHeader vih = (VideoInfoHeader)Marshal.PtrToStructure(mt.formatPtr, typeof(VideoInfoHeader));

                    int width = vih.BmiHeader.Width;
                    int height = vih.BmiHeader.Height;

                    IntPtr data = IntPtr.Zero;
                    int size = 0;

                    // Get the required buffer size
                    md.GetBitmapBits(0, out size, data, width, height);

                    // The buffer is allocated at the size reported by the first call, made with a
                    // null buffer at time 0.
                    data = Marshal.AllocHGlobal(size);

                    // A time past the end of the stream falls back to the first frame. For
                    // example, with a length of 10.5 s, a time of 12000 ms exceeds 10500 and gives
                    // the frame at 0, while 2500 ms becomes 2.5 s.
                    if (time <= length * 1000.0)
                    {
                        md.GetBitmapBits(time / 1000.0, out size, data, width, height);
                    }
                    else
                    {
                        md.GetBitmapBits(0, out size, data, width, height);
                    }

                    // The frame is read straight from the buffer as 24-bit RGB with a stride of
                    // width * 3 rounded up to the 4-byte row padding and a 40-byte offset past the
                    // start of the returned data. The wrapping Bitmap does not own the unmanaged
                    // buffer, so the pixels are cloned into a separate Bitmap before the buffer is
                    // freed.
                    using (Bitmap frame = new Bitmap(
                        width,
                        height,
                        (width * 3 + 3) / 4 * 4,
                        PixelFormat.Format24bppRgb,
                        (IntPtr) (data + 40)))
                    {
                        b = frame.Clone(new Rectangle(0, 0, width, height), PixelFormat.Format24bppRgb);
                    }

                    Marshal.FreeHGlobal(data);

                    // The DIB rows come bottom-up. Rotating 180 degrees and flipping on X amounts
                    // to a vertical flip, which puts the image upright.
                    b.RotateFlip(RotateFlipType.Rotate180FlipX);
                    // Only the first video stream is used.
                    break;
                }

                ReleaseCOM(md);

                // This is null when the file has no video stream.
                return b;
            }
            catch
            {
                // Any failure while opening, seeking or copying yields null instead of an
                // exception.
                return null;
            }
        }


		/// <summary>
		/// Return true if filter has property by filter name and filter guid.
		/// </summary>
		/// <param name="filterName"></param>
		/// <param name="filterCategory"></param>
		/// <param name="propertyPage"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool HaveFilterPropertyPage(string filterName, Guid filterCategory, VFPropertyPage propertyPage)
		{
			IBaseFilter filter = null;

			try
			{
				bool res = false;

				// This is the same temporary-graph pattern as ShowFilterPropertyPage. The result
				// is false when no filter matches the name in the category, and also on any
				// exception.
				IFilterGraph2 graphTemp = (IFilterGraph2) new FilterGraph();
				filter = FilterGraphTools.AddFilterByName(graphTemp, filterCategory, filterName);

				if (filter != null)
				{
					// The check itself is done by the instance overload on the created filter.
					if (HaveFilterPropertyPage(filter, propertyPage))
					{
						res = true;
					}

					ReleaseCOM(filter);
				}

				ReleaseCOM(graphTemp);

				return res;
			}
			catch
			{
				return false;
			}
		}
	}
}
