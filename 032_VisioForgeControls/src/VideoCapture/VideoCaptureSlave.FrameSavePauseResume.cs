/*
 * Saves the most recent buffered frame as an image file, pushes motion detection settings to the
 * preview detector, keeps a list of extra screens addressed by index, swaps the output file of a
 * running capture, pauses and resumes the graph, and refreshes the DirectShow device, codec and
 * filter name lists. Frame saving reads mainFrameBuffer together with the lastFrame width, height
 * and pixel format, which must describe that buffer. Pause, Resume and the file swap all act
 * through _mediaControl. The screen methods share screenList, where a screen's id is its position
 * in the list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using DirectShowLib;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// This class implements DirectShow-based Video Capture for usage in [VideoCaptureX], if multiple capture of same devices is needed
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Save current frame to file
        /// </summary>
        /// <param name="filename">Filename</param>
        /// <param name="format">Image format</param>
        /// <param name="quality">Quality</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        public void Frame_Save(string filename, VFImageFormat format, int quality)
        {
            // Holds the resized copy, if one is made; it is declared outside the try blocks so the
            // inner finally can dispose it.
            Bitmap bitmap = null;

            // When no frame has been buffered yet, the method returns without writing a file or
            // raising an error.
            if (this.mainFrameBuffer == null)
            {
                return;
            }

            try
            {
                // This check also guarantees at least one character, which the Substring(0, 1)
                // call below needs.
                if (string.IsNullOrEmpty(filename))
                {
                    return;
                }

                // Collapses doubled backslashes into single ones, so a path like
                // "C:\\\\out\\\\a.jpg" becomes "C:\\out\\a.jpg". The first character is kept, so
                // a UNC prefix ("\\\\server") stays.
                filename = filename.Substring(0, 1) + filename.Substring(1).Replace("\\\\", "\\");

                Bitmap bitmap2 = null;

                try
                {
                    // The bitmap takes its size and pixel format from the last frame, and the raw
                    // buffer is copied into it, so the buffer layout must match all three values.
                    bitmap2 = new Bitmap(this.lastFrameWidth, this.lastFrameHeight, this.lastFramePixelFormat);

                    ImageHelper.ByteArrayToBitmap(
                        this.mainFrameBuffer, 
                        this.lastFrameWidth, 
                        this.lastFrameHeight, 
                        this.lastFramePixelFormat, 
                        ref bitmap2);

                    // bitmap3 is only another reference to bitmap2, not a copy, so disposing
                    // bitmap2 in the finally block covers both.
                    Bitmap bitmap3 = bitmap2;

                    // Starts as BMP, so any format value not listed below is encoded as BMP while
                    // the file name keeps whatever extension the caller gave.
                    ImageFormat gif = ImageFormat.Bmp;
                    switch (format)
                    {
                        case VFImageFormat.BMP:
                            gif = ImageFormat.Bmp;
                            break;
                        case VFImageFormat.JPEG:
                            gif = ImageFormat.Jpeg;
                            break;
                        case VFImageFormat.PNG:
                            gif = ImageFormat.Png;
                            break;
                        case VFImageFormat.GIF:
                            gif = ImageFormat.Gif;
                            break;
                        case VFImageFormat.TIFF:
                            gif = ImageFormat.Tiff;
                            break;
                    }

                    Bitmap bitmap4;
                    // Resizing needs the flag and two positive dimensions. For example, a
                    // 1920x1080 frame with resize set to 640x360 is drawn scaled into a new
                    // 640x360 bitmap. A width or height of 0 saves the frame at its captured size.
                    if (this.Frame_Save_Resize && this.Frame_Save_Resize_Height > 0 && this.Frame_Save_Resize_Width > 0)
                    {
                        // The target rectangle is filled exactly, so the aspect ratio follows the
                        // resize values. The parameterless-format constructor gives a 32bpp ARGB
                        // bitmap whatever the frame's own pixel format.
                        bitmap = new Bitmap(this.Frame_Save_Resize_Width, this.Frame_Save_Resize_Height);

                        using (Graphics graphics = Graphics.FromImage(bitmap))
                        {
                            graphics.DrawImage(
                                bitmap3, 
                                0, 
                                0, 
                                this.Frame_Save_Resize_Width, 
                                this.Frame_Save_Resize_Height);
                        }

                        bitmap4 = bitmap;
                    }
                    else
                    {
                        bitmap4 = bitmap3;
                    }

                    // Only JPEG takes the quality argument; it is ignored for every other format.
                    if (format != VFImageFormat.JPEG)
                    {
                        bitmap4.Save(filename, gif);
                    }
                    else
                    {
                        // The JPEG encoder is looked up by MIME type, and quality is passed as the
                        // single GDI+ Quality parameter, whose meaningful range is 0 to 100.
                        ImageCodecInfo encoderInfo = VideoCaptureXBase.GetEncoderInfo("image/jpeg");
                        System.Drawing.Imaging.Encoder quality2 = System.Drawing.Imaging.Encoder.Quality;
                        using (EncoderParameters encoderParameters = new EncoderParameters(1))
                        {
                            EncoderParameter encoderParameter = new EncoderParameter(quality2, quality);
                            encoderParameters.Param[0] = encoderParameter;

                            bitmap4.Save(filename, encoderInfo, encoderParameters);
                        }
                    }
                }
                finally
                {
                    // Both bitmaps are released whether the save succeeds or throws; any exception
                    // then reaches the outer catch, so a failed save leaves no trace for the
                    // caller.
                    if (bitmap2 != null)
                    {
                        bitmap2.Dispose();
                    }

                    if (bitmap != null)
                    {
                        bitmap.Dispose();
                    }
                }
            }
            catch
            {
                // ignored
            }

            return;
        }

        /// <summary>
        /// Motion detection filter - update settings based on current properties
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MotionDetection_Update()
        {
            // Without a detector the settings stay only in the properties; nothing is queued, so
            // they reach a detector only if this runs again after one exists.
            if (this.previewMotionDetector == null)
            {
                return;
            }

            // Every property is copied across in one pass with no validation. The matrix height
            // goes to LinesY and the matrix width to MatrixX.
            this.previewMotionDetector.CHLThreshold =
                this.MotionDetection_Highlight_Threshold;
            this.previewMotionDetector.CHLColor = this.MotionDetection_Highlight_Color;
            this.previewMotionDetector.CompareBlue =
                this.MotionDetection_Compare_Blue;
            this.previewMotionDetector.CompareGreen =
                this.MotionDetection_Compare_Green;
            this.previewMotionDetector.CompareGreyscale =
                this.MotionDetection_Compare_Greyscale;
            this.previewMotionDetector.CompareRed = this.MotionDetection_Compare_Red;
            this.previewMotionDetector.DropFrames =
                this.MotionDetection_DropFrames_Enabled;
            this.previewMotionDetector.DropFramesThreshold =
                this.MotionDetection_DropFrames_Threshold;
            this.previewMotionDetector.FrameInterval = this.MotionDetection_FrameInterval;
            this.previewMotionDetector.LinesY =
                this.MotionDetection_Matrix_Height;
            this.previewMotionDetector.MatrixX = this.MotionDetection_Matrix_Width;
            this.previewMotionDetector.CHLEnabled =
                this.MotionDetection_Highlight_Enabled;
        }

        /// <summary>
        /// Adds screen to multiscreen list.
        /// </summary>
        /// <param name="screenHandle">Screen Handle (applicable for ScreenSource).</param>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MultiScreen_AddScreen(IntPtr screenHandle, int width, int height)
        {
            // Only the handle and size are recorded here; no renderer is built or updated by this
            // method.
            DSScreen dsScreen;
            dsScreen = new DSScreen();
            dsScreen.ScreenHandle = screenHandle;
            dsScreen.Width = width;
            dsScreen.Height = height;

            // The entry is appended, so its id is the list count before the call: the first screen
            // added is 0, the second 1.
            this.screenList.Add(dsScreen);
        }

        /// <summary>
        /// Clears multiscreen list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MultiScreen_Clear()
        {
            // Each screen's video window is cleared before the screen is disposed. The list is
            // then emptied, so ids count from 0 again for screens added later.
            for (int i = 0; i < this.screenList.Count; i++)
            {
                this.screenList[i].ClearVideoWindow();
                this.screenList[i].Dispose();
            }

            this.screenList.Clear();
        }

        /// <summary>
        /// Updates multiscreen item parameters.
        /// </summary>
        /// <param name="id">Item ID.</param>
        /// <param name="stretch">Stretch?</param>
        /// <param name="flipHorizontal">Flip horizontal?</param>
        /// <param name="flipVertical">Flip vertical.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MultiScreen_SetParameters(int id, bool stretch, bool flipHorizontal, bool flipVertical)
        {
            // Negative ids and ids past the end of the list are ignored without any error.
            if (id < 0)
            {
                return;
            }

            if (id < this.screenList.Count)
            {
                // false selects letterbox rather than stretch. UpdateRenderer then applies all
                // three values against the current filter graph.
                this.screenList[id].Stretch = stretch ? VFVideoRendererStretchMode.Stretch : VFVideoRendererStretchMode.Letterbox;
                this.screenList[id].FlipHorizontal = flipHorizontal;
                this.screenList[id].FlipVertical = flipVertical;
                this.screenList[id].UpdateRenderer(this.filterGraph);
            }
        }

        /// <summary>
        /// Updates multiscreen item size.
        /// </summary>
        /// <param name="id">Item ID.</param>
        /// <param name="width">Item width.</param>
        /// <param name="height">Item height.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MultiScreen_UpdateSize(int id, int width, int height)
        {
            if (id < 0)
            {
                return;
            }

            // An id equal to or above the count would index past the list, so it is dropped
            // silently like a negative one.
            if (id >= this.screenList.Count)
            {
                return;
            }

            // The new size has no effect on screen until UpdateRenderer is called with the filter
            // graph on the following line.
            this.screenList[id].Width = width;
            this.screenList[id].Height = height;
            this.screenList[id].UpdateRenderer(this.filterGraph);
        }

        /// <summary>
        /// Update output filename on the fly
        /// </summary>
        /// <param name="filename">Full file name with full path for network, or file.</param>
        /// <returns>Status boolean value</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OutputFilename_ChangeOnTheFly(string filename)
        {
            NoteFeature("ChangeFilenameOnTheFly", "VideoCapture");

            // Both interfaces are needed to stop, wait and restart, so the graph is left untouched
            // and false is returned if either is missing.
            if (this._mediaControl == null)
            {
                return false;
            }

            if (this._mediaEvent == null)
            {
                return false;
            }

            FilterState filterState;
            // Only a running or paused graph is stopped; a graph that is already stopped goes
            // straight to the wait.
            this._mediaControl.GetState(0, out filterState);

            if (filterState == FilterState.Running || filterState == FilterState.Paused)
            {
                this._mediaControl.Stop();
            }

            EventCode eventCode;
            // A timeout of -1 waits with no limit for the completion event before the writer's
            // file name is changed.
            this._mediaEvent.WaitForCompletion(-1, out eventCode);

            // result starts as a failure code, and only a writer call that returns 0 clears it.
            // For example, AVI output with no aviMkvEncoder leaves -1, so the method returns
            // false.
            int result = -1;
            // An unlisted output format or a failed rename makes this method return false; a
            // failed restart is logged but still returns true.
            bool flag = true;

            switch (this.Output_Format)
            {
                case VFVideoCaptureOutputFormat.AVI:
                    // AVI output is renamed through the AVI/MKV encoder object, not the WMV
                    // writer.
                    if (this.aviMkvEncoder != null)
                    {
                        result = this.aviMkvEncoder.ChangeFilename(filename);
                    }

                    break;
                case VFVideoCaptureOutputFormat.WMV:
                    if (this.wmvFileWriter != null)
                    {
                        result = this.wmvFileWriter.ChangeFilename(filename);
                    }

                    break;
                case VFVideoCaptureOutputFormat.MOV_H264:
                case VFVideoCaptureOutputFormat.MOV_H264_HD:
                case VFVideoCaptureOutputFormat.MOV_XVID:
                case VFVideoCaptureOutputFormat.MP4_H264:
                case VFVideoCaptureOutputFormat.MP4_H264_HD:
                case VFVideoCaptureOutputFormat.MP4_XVID:
                case VFVideoCaptureOutputFormat.MP4_XVID_HD:
                case VFVideoCaptureOutputFormat.MP4_MPEG4:
                case VFVideoCaptureOutputFormat.MOV_MPEG4:
                case VFVideoCaptureOutputFormat.OGG:
                case VFVideoCaptureOutputFormat.WEBM:
                case VFVideoCaptureOutputFormat.MKV:
                case VFVideoCaptureOutputFormat.MKV_HD:
                case VFVideoCaptureOutputFormat.MKV_H264:
                case VFVideoCaptureOutputFormat.MKV_H264_HD:
                    // These formats rename nothing; the graph is simply restarted with the old
                    // file name and false is returned.
                    break;
                default:
                    VideoCaptureSlave._logger.Error(
                        "Changing file name of the fly is not implemented for used output format.");
                    flag = false;
                    break;
            }

            // Any nonzero code counts as failure, and so does a case in which no writer was
            // called.
            if (result != 0)
            {
                VideoCaptureSlave._logger.Error(
                    "Unable to change file name on the fly.");
                flag = false;
            }

            // The graph is restarted on every path that reaches here, including failed renames, so
            // capture resumes into whichever file the writer now holds.
            result = this._mediaControl.Run();
            if (result != 0)
            {
                VideoCaptureSlave._logger.Error(
                    "Unable to run filter graph after changing file name on the fly.");
            }

            return flag;
        }

        /// <summary>
        /// Pauses graph
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Pause()
        {
            // Any error from Pause is swallowed, and with no return value the caller cannot tell
            // whether the graph paused.
            try
            {
                if (this._mediaControl != null)
                {
                    this._mediaControl.Pause();
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Refreshes devices and codecs lists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        public void RefreshLists(bool devices, bool codecs, bool filters)
        {
            // Each flag refreshes its own group in order. An exception stops the rest of that
            // group and every later group, leaving the lists partly filled.
            try
            {
                if (devices)
                {
                    // Names are cleared before the device arrays are replaced. The audio input,
                    // audio output and tuner name lists then match their arrays in order and
                    // count.
                    this.captureDeviceNames.Clear();
                    this.audioInputNames.Clear();
                    this.audioOutputNames.Clear();
                    this.tvTunerNames.Clear();

                    this.audioInputDsDevices = DsDevice.GetDevicesOfCat(FilterCategory.AudioInputDevice, true);
                    this.videoInputDsDevices = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice, true);
                    this.audioRendererDsDevices = DsDevice.GetDevicesOfCat(FilterCategory.AudioRendererCategory, true);
                    this.tvTunerDsDevices = DsDevice.GetDevicesOfCat(FilterCategory.AMKSTVTuner, true);

                    DsDevice[] audioInputs = this.audioInputDsDevices;
                    for (int i = 0; i < audioInputs.Length; i++)
                    {
                        DsDevice dsDevice = audioInputs[i];
                        this.audioInputNames.Add(dsDevice.Name);
                    }

                    DsDevice[] videoInputs = this.videoInputDsDevices;
                    for (int i = 0; i < videoInputs.Length; i++)
                    {
                        DsDevice dsDevice = videoInputs[i];
                        // Entries with exactly this name are left out, so captureDeviceNames can
                        // be shorter than videoInputDsDevices, and its indices then differ from
                        // the array's.
                        if (dsDevice.Name != "VisioForge Screen Source")
                        {
                            this.captureDeviceNames.Add(dsDevice.Name);
                        }
                    }

                    DsDevice[] audioRenderers = this.audioRendererDsDevices;
                    for (int i = 0; i < audioRenderers.Length; i++)
                    {
                        DsDevice dsDevice = audioRenderers[i];
                        this.audioOutputNames.Add(dsDevice.Name);
                    }

                    DsDevice[] tuners = this.tvTunerDsDevices;
                    for (int i = 0; i < tuners.Length; i++)
                    {
                        DsDevice dsDevice = tuners[i];
                        this.tvTunerNames.Add(dsDevice.Name);
                    }
                }

                if (codecs)
                {
                    this.audioCodecNames.Clear();
                    this.videoCodecNames.Clear();

                    this.audioCodecDsDevices = DsDevice.GetDevicesOfCat(FilterCategory.AudioCompressorCategory, true);
                    this.videoCodecDsDevices = DsDevice.GetDevicesOfCat(FilterCategory.VideoCompressorCategory, true);

                    DsDevice[] audioCodecs = this.audioCodecDsDevices;
                    for (int i = 0; i < audioCodecs.Length; i++)
                    {
                        DsDevice dsDevice = audioCodecs[i];
                        // The ordinal, case-sensitive test drops any codec whose name contains
                        // "[no name]" or "DMO" anywhere, so these name lists can be shorter than
                        // their device arrays.
                        if (dsDevice.Name.IndexOf("[no name]", StringComparison.Ordinal) == -1
                            && dsDevice.Name.IndexOf("DMO", StringComparison.Ordinal) == -1)
                        {
                            this.audioCodecNames.Add(dsDevice.Name);
                        }
                    }

                    DsDevice[] videoCodecs = this.videoCodecDsDevices;
                    for (int i = 0; i < videoCodecs.Length; i++)
                    {
                        DsDevice dsDevice = videoCodecs[i];
                        if (dsDevice.Name.IndexOf("[no name]", StringComparison.Ordinal) == -1
                            && dsDevice.Name.IndexOf("DMO", StringComparison.Ordinal) == -1)
                        {
                            this.videoCodecNames.Add(dsDevice.Name);
                        }
                    }
                }

                if (filters)
                {
                    this.filterDeviceNames.Clear();
                    // Unlike the codec lists, filters drop only "[no name]" entries; names
                    // containing "DMO" are kept.
                    this.allFilters = DsDevice.GetDevicesOfCat(FilterCategory.LegacyAmFilterCategory, true);

                    DsDevice[] array = this.allFilters;
                    for (int i = 0; i < array.Length; i++)
                    {
                        DsDevice dsDevice = array[i];

                        if (dsDevice.Name.IndexOf("[no name]", StringComparison.Ordinal) == -1)
                        {
                            this.filterDeviceNames.Add(dsDevice.Name);
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Resumes graph.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Resume()
        {
            try
            {
                if (this._mediaControl != null)
                {
                    // Run continues a paused graph and also starts a stopped one. Errors are
                    // swallowed here just as in Pause.
                    this._mediaControl.Run();
                }
            }
            catch
            {
                // ignored
            }
        }
    }
}
