using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

using VisioForge.Shared.MFP;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Represents a universal component for video editing using DirectShow.
    /// </summary>
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        private void FEventWorker_OnProgress(object sender, EventArgs e)
        {
            try
            {
                if (progressEvent != null)
                {
                    if (dsMediaSeeking == null)
                    {
                        return;
                    }

                    // No percentage is computed from the graph position for FFMPEG_EXE output.
                    if (GetOutputFormat() == VFVideoEditOutputFormat.FFMPEG_EXE)
                    {
                        return;
                    }

                    int value = 0;
                    // progressTotalDuration is converted from milliseconds to 100-nanosecond units, the unit
                    // GetCurrentPosition reports. For example, 120000 ms gives 1,200,000,000
                    // units, and a position of 600,000,000 then yields 50 percent.
                    long d = (long)(progressTotalDuration.TotalMilliseconds * 10000);
                    dsMediaSeeking.GetCurrentPosition(out long pos);

                    // When progressTotalDuration is zero, timelineDuration is used as the duration instead. If both
                    // are zero, value stays 0 and nothing is raised.
                    if (d == 0)
                    {
                        d = (long)(timelineDuration.TotalMilliseconds * 10000);
                    }

                    if (d > 0)
                    {
                        value = (int)((double)pos / d * 100);
                    }

                    // In Convert mode the percentage only moves forward, so a position that
                    // briefly reads lower is ignored. Other modes accept any new value, including
                    // a drop.
                    if (Mode != VFVideoEditMode.Convert || value > lastProgressPercent)
                    {
                        lastProgressPercent = value;

                        // The value is clamped because the position can run past the duration
                        // used, which would give a result above 100.
                        if (lastProgressPercent > 100)
                        {
                            lastProgressPercent = 100;
                        }

                        // A zero percentage is stored but never raised as an event.
                        if (lastProgressPercent > 0)
                        {
                            progressEvent(this, new ProgressEventArgs(lastProgressPercent));
                        }
                    }

                    // This pumps the message queue so the UI stays responsive while the handler
                    // runs.
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                coreLogger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Process progress timer event.
        /// </summary>
        /// <param name="state">The state.</param>
        private void ProgressTimerProc(object state)
        {
            // When startedAsync is set, the delegate runs directly on the timer thread instead of
            // being marshalled to the control's thread.
            if (startedAsync)
            {
                progressEventWorker?.ProgressDelegateMethod();
                return;
            }

            // BeginInvoke throws if the control has no window handle yet, so ticks that arrive
            // before it is created, or after it is gone, are dropped.
            if (progressEventWorker.IsHandleCreated)
            {
                progressEventWorker.BeginInvoke(new MethodInvoker(progressEventWorker.ProgressDelegateMethod));
            }
        }

        /// <summary>
        /// Gets current video frame from renderer.
        /// </summary>
        /// <param name="timestamp">The frame timestamp.</param>
        /// <returns>Video frame.</returns>
        public Bitmap Frame_GetCurrentFromRenderer(out TimeSpan timestamp)
        {
            // The timestamp stays zero whenever null is returned, whether there is no renderer or
            // an exception occurs.
            timestamp = TimeSpan.Zero;

            try
            {
                if (dsMainScreen == null)
                {
                    return null;
                }

                return dsMainScreen.GetFrame(out timestamp);
            }
            catch (Exception ex)
            {
                coreLogger?.Error(ex, ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Gets the current video frame.
        /// </summary>
        /// <returns>Video frame.</returns>
        public Bitmap Frame_GetCurrent()
        {
            Bitmap frame;

            try
            {
                // A zero width or height means no sample has been grabbed, so there is nothing to
                // convert.
                if ((grabbedFrameWidth == 0) || (grabbedFrameHeight == 0))
                {
                    coreLogger?.Error("Unable to get video frame. Width/height is zero. Be sure that sample grabbing enabled.");

                    return null;
                }

                // The returned bitmap is a new instance owned by the caller, so neither a later
                // call nor the frame callback, which reuses grabbedFrameBitmap, disposes or overwrites it.
                frame = new Bitmap(grabbedFrameWidth, grabbedFrameHeight, grabbedPixelFormat);
                ImageHelper.ByteArrayToBitmap(grabbedFrameBuffer, grabbedFrameWidth, grabbedFrameHeight, grabbedPixelFormat, ref frame, false);
            }
            catch (Exception ex)
            {
                coreLogger?.Error(ex.Message, ex);

                return null;
            }

            return frame;
        }

        /// <summary>
        /// Copy current frame to clipboard.
        /// </summary>
        public void Frame_CopyToClipboard()
        {
            try
            {
                if ((grabbedFrameWidth == 0) || (grabbedFrameHeight == 0))
                {
                    coreLogger?.Error("Unable to get video frame. Width/height is zero. Be sure that sample grabbing enabled.");
                    return;
                }

                if ((grabbedFrameBitmap == null) || (grabbedFrameBitmap.Width != grabbedFrameWidth) || (grabbedFrameBitmap.Height != grabbedFrameHeight))
                {
                    if (grabbedFrameBitmap != null)
                    {
                        grabbedFrameBitmap.Dispose();
                        grabbedFrameBitmap = null;
                    }

                    grabbedFrameBitmap = new Bitmap(grabbedFrameWidth, grabbedFrameHeight, grabbedPixelFormat);
                }

                if ((grabbedFrameBitmap.Width != grabbedFrameWidth) || (grabbedFrameBitmap.Height != grabbedFrameHeight) || (grabbedFrameBitmap.PixelFormat != grabbedPixelFormat))
                {
                    if (grabbedFrameBitmap != null)
                    {
                        grabbedFrameBitmap.Dispose();
                        grabbedFrameBitmap = null;
                    }

                    grabbedFrameBitmap = new Bitmap(grabbedFrameWidth, grabbedFrameHeight, grabbedPixelFormat);

                }

                ImageHelper.ByteArrayToBitmap(grabbedFrameBuffer, grabbedFrameWidth, grabbedFrameHeight, grabbedPixelFormat, ref grabbedFrameBitmap, false);

                // Clipboard access needs an STA thread. On any other thread it throws, and the
                // exception is caught and logged below.
                Clipboard.SetImage(grabbedFrameBitmap);
            }
            catch (Exception ex)
            {
                coreLogger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Gets the current frame as a buffer.
        /// </summary>
        /// <param name="width">The image width.</param>
        /// <param name="height">The image height.</param>
        /// <returns>Frame buffer as a byte array.</returns>
        public byte[] Frame_GetCurrentAsBuffer(out int width, out int height)
        {
            width = grabbedFrameWidth;
            height = grabbedFrameHeight;

            try
            {
                // This returns the internal frame array itself. Its contents and size can change
                // with the next frame, so width and height only match it at the moment of the
                // call.
                return grabbedFrameBuffer;
            }
            catch (Exception ex)
            {
                coreLogger?.Error(ex.Message, ex);
            }

            return null;
        }

        /// <summary>
        /// Saves the current video frame as a bitmap image.
        /// </summary>
        /// <param name="filename">Bitmap filename (in UTF-8).</param>
        /// <param name="format">Image format.</param>
        /// <param name="quality">JPEG quality (used for JPEG only).</param>
        /// <param name="customWidth">Custom frame width. Specify 0 to use original video size.</param>
        /// <param name="customHeight">Custom frame height. Specify 0 to use original video size.</param>
        /// <returns>True if successful; otherwise, False.</returns>
        [Localizable(false)]
        public async Task<bool> Frame_SaveAsync(string filename, VFImageFormat format, int quality, int customWidth, int customHeight)
        {
            // The save runs on a thread-pool thread and reads the same frame fields as the
            // synchronous overload.
            return await Task.Run(() => Frame_Save(filename, format, quality, customWidth, customHeight));
        }

        /// <summary>
        /// Saves the current video frame as a bitmap image.
        /// </summary>
        /// <param name="filename">Bitmap filename (in UTF-8).</param>
        /// <param name="format">Image format.</param>
        /// <param name="quality">JPEG quality (used for JPEG only).</param>
        /// <param name="customWidth">Custom frame width. Specify 0 to use original video size.</param>
        /// <param name="customHeight">Custom frame height. Specify 0 to use original video size.</param>
        /// <returns>True if successful; otherwise, False.</returns>
        [Localizable(false)]
        public bool Frame_Save(string filename, VFImageFormat format, int quality, int customWidth, int customHeight)
        {
            Bitmap srcBitmap = null;
            Bitmap backgroundBitmap = null;

            try
            {
                if ((grabbedFrameWidth == 0) || (grabbedFrameHeight == 0))
                {
                    coreLogger?.Error("Unable to get video frame. Width/height is zero. Be sure that sample grabbing enabled.");

                    return false;
                }

                if ((grabbedFrameBuffer == null))
                {
                    return false;
                }

                if (string.IsNullOrEmpty(filename))
                {
                    return false;
                }

                // The C# literal "\\\\" is two backslashes, so every doubled backslash in the path
                // is collapsed into one, except a leading one that starts a network share path.
                bool isSharePath = filename.StartsWith("\\\\", StringComparison.Ordinal);
                filename = filename.Replace("\\\\", "\\");
                if (isSharePath && !filename.StartsWith("\\\\", StringComparison.Ordinal))
                {
                    filename = "\\" + filename;
                }

                // Any existing file is removed first. If a later step fails, the old file is gone
                // and no new one exists.
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }

                // This checks that the path is writable by creating a small text file and deleting
                // it again. Only this step logs Unable_to_create_output_file.
                try
                {
                    FileInfo fileInfo = new FileInfo(filename);
                    StreamWriter newTask = fileInfo.CreateText();
                    newTask.WriteLine("sample text");
                    newTask.Close();

                    if (File.Exists(filename))
                    {
                        File.Delete(filename);
                    }
                }
                catch
                {
                    coreLogger?.Error(Resources.Resources.Unable_to_create_output_file);

                    return false;
                }

                // srcBitmap is a fresh bitmap owned by this call. It does not touch the cached
                // grabbedFrameBitmap.
                srcBitmap = new Bitmap(grabbedFrameWidth, grabbedFrameHeight, grabbedPixelFormat);
                ImageHelper.ByteArrayToBitmap(grabbedFrameBuffer, grabbedFrameWidth, grabbedFrameHeight, grabbedPixelFormat, ref srcBitmap, false); // current frame
                // tempBitmap only points at srcBitmap or backgroundBitmap and is never disposed
                // itself. The finally block disposes both of those.
                Bitmap tempBitmap = srcBitmap; // tmp image, which will be saved

                ImageFormat format1;

                switch (format)
                {
                    case VFImageFormat.BMP:
                        format1 = ImageFormat.Bmp;

                        break;
                    case VFImageFormat.JPEG:
                        format1 = ImageFormat.Jpeg;

                        break;
                    case VFImageFormat.PNG:
                        format1 = ImageFormat.Png;

                        break;
                    case VFImageFormat.GIF:
                        format1 = ImageFormat.Gif;

                        break;
                    case VFImageFormat.TIFF:
                        format1 = ImageFormat.Tiff;

                        break;
                    // Values that are not listed fall back to BMP. For JPEG, format1 is ignored
                    // because that path uses the codec instead.
                    default:
                        format1 = ImageFormat.Bmp;

                        break;
                }

                // Scaling happens only when both custom dimensions are above zero. If either is
                // zero or negative, the frame is saved at its original size.
                if (customWidth > 0)
                {
                    if (customHeight > 0)
                    {
                        // The scaled bitmap uses the default pixel format, not grabbedPixelFormat, and the
                        // image is stretched without keeping the aspect ratio.
                        backgroundBitmap = new Bitmap(customWidth, customHeight);
                        using (var gr = Graphics.FromImage(backgroundBitmap))
                        {
                            gr.DrawImage(tempBitmap, 0, 0, customWidth, customHeight);
                        }

                        tempBitmap = backgroundBitmap;
                    }
                }

                if (format == VFImageFormat.JPEG)
                {
                    ImageCodecInfo jpegCodec = ImageHelper.GetEncoderInfo("image/jpeg");

                    EncoderParameters encoderParameters;
                    encoderParameters = new EncoderParameters(1);

                    using (encoderParameters)
                    {
                        System.Drawing.Imaging.Encoder encoder = System.Drawing.Imaging.Encoder.Quality;

                        // Any quality of zero or below becomes 85. Positive values are passed to
                        // the encoder unchanged.
                        if (quality > 0)
                        {
                            EncoderParameter encoderParameter = new EncoderParameter(encoder, quality);

                            encoderParameters.Param[0] = encoderParameter;
                        }
                        else
                        {
                            quality = 85;
                            EncoderParameter encoderParameter = new EncoderParameter(encoder, quality);
                            encoderParameters.Param[0] = encoderParameter;
                        }

                        tempBitmap.Save(filename, jpegCodec, encoderParameters);
                    }
                }
                else
                {
                    tempBitmap.Save(filename, format1);
                }
            }
            catch (Exception exc)
            {
                coreLogger?.Error(exc.Message, exc);

                return false;
            }
            finally
            {
                srcBitmap?.Dispose();
                backgroundBitmap?.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Update motion detection settings.
        /// </summary>
        public void MotionDetection_Update()
        {
            // If the detector does not exist, the method returns silently, even when the settings
            // are null.
            if (mfpDetector == null)
            {
                return;
            }

            if (Motion_Detection == null)
            {
                coreLogger?.Error("Motion_Detection is null, please set settings.");

                return;
            }

            mfpDetector.CHLColor = Motion_Detection.Highlight_Color;
            mfpDetector.CHLEnabled = Motion_Detection.Highlight_Enabled;
            mfpDetector.CHLThreshold = Motion_Detection.Highlight_Threshold;
            mfpDetector.CompareBlue = Motion_Detection.Compare_Blue;
            mfpDetector.CompareGreen = Motion_Detection.Compare_Green;
            mfpDetector.CompareGreyscale = Motion_Detection.Compare_Greyscale;
            mfpDetector.CompareRed = Motion_Detection.Compare_Red;
            mfpDetector.DropFrames = Motion_Detection.DropFrames_Enabled;
            mfpDetector.DropFramesThreshold = Motion_Detection.DropFrames_Threshold;
            mfpDetector.FrameInterval = Motion_Detection.FrameInterval;
            mfpDetector.MatrixX = Motion_Detection.Matrix_Width;
            mfpDetector.LinesY = Motion_Detection.Matrix_Height;
        }

        /// <summary>
        /// Update object detection settings.
        /// </summary>
        public void Object_Detection_Update()
        {
            // Here the settings are checked before the detector, so an error is logged even when
            // no detector exists.
            if (Motion_DetectionEx == null)
            {
                coreLogger?.Error("Unable to update object detection settings.");

                return;
            }

            if (aforgeDetector == null)
            {
                return;
            }

            aforgeDetector.DetectorType = Motion_DetectionEx.DetectorType;
            aforgeDetector.DifferenceThreshold = Motion_DetectionEx.DifferenceThreshold;
            aforgeDetector.MinObjectsHeight = Motion_DetectionEx.MinObjectsHeight;
            aforgeDetector.MinObjectsWidth = Motion_DetectionEx.MinObjectsWidth;
            aforgeDetector.ProcessorType = Motion_DetectionEx.ProcessorType;
            aforgeDetector.SuppressNoise = Motion_DetectionEx.SuppressNoise;
            aforgeDetector.HighlightColor = Motion_DetectionEx.HighlightColor;
            aforgeDetector.HighlightMotionRegions = Motion_DetectionEx.HighlightMotionRegions;
            aforgeDetector.HighlightMotionGrid = Motion_DetectionEx.HighlightMotionGrid;
            aforgeDetector.KeepObjectsEdges = Motion_DetectionEx.KeepObjectsEdges;
            aforgeDetector.MotionAmountToHighlight = Motion_DetectionEx.MotionAmountToHighlight;
            aforgeDetector.GridHeight = Motion_DetectionEx.GridHeight;
            aforgeDetector.GridWidth = Motion_DetectionEx.GridWidth;
        }
    }
}
