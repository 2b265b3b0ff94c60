using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using Serilog;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Video Capture Core Engine.
    /// </summary>
    /// <seealso cref="IVideoCaptureCore" />
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        /// <summary>
        /// Get current video frame
        /// </summary>
        /// <returns>bitmap object</returns>
        public Bitmap Frame_GetCurrent()
        {
            try
            {
                // Returns before the Bitmap constructor, which throws for a zero dimension.
                if (currentFrameWidth == 0 || currentFrameHeight == 0)
                {
                    logger?.Error("Unable to get video frame. Width/height is zero. Be sure that sample grabbing enabled.");
                    return null;
                }

                // Reallocates only when the size or pixel format has changed, so repeated grabs
                // reuse one bitmap.
                if (currentFrameBitmap == null || currentFrameBitmap.Width != currentFrameWidth || currentFrameBitmap.Height != currentFrameHeight || currentFrameBitmap.PixelFormat != currentFramePixelFormat)
                {
                    if (currentFrameBitmap != null)
                    {
                        currentFrameBitmap.Dispose();
                    }

                    currentFrameBitmap = null;

                    currentFrameBitmap = new Bitmap(currentFrameWidth, currentFrameHeight, currentFramePixelFormat);
                }

                ImageHelper.ByteArrayToBitmap(currentFrameData, currentFrameWidth, currentFrameHeight, currentFramePixelFormat, ref currentFrameBitmap, false);

                // The returned bitmap is the cached currentFrameBitmap instance. The next call here or in
                // Frame_CopyToClipboard overwrites its pixels in place.
                return currentFrameBitmap;
            }
            catch (Exception ex)
            {
                logger?.Error(ex, ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Get current video frame from renderer
        /// </summary>
        /// <param name="timestamp">Frame timestamp</param>
        /// <returns>bitmap object</returns>
        public Bitmap Frame_GetCurrentFromRenderer(out TimeSpan timestamp)
        {
            // timestamp stays zero when there is no main screen or the grab fails.
            timestamp = TimeSpan.Zero;

            try
            {
                // Without dsMainScreen the method returns null.
                if (dsMainScreen != null)
                {
                    return dsMainScreen.GetFrame(out timestamp);
                }
            }
            catch (Exception ex)
            {
                logger?.Error(ex, ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Copy video frame to clipboard.
        /// </summary>
        public void Frame_CopyToClipboard()
        {
            try
            {
                if (currentFrameWidth == 0 || currentFrameHeight == 0)
                {
                    logger?.Error("Unable to get video frame. Width/height is zero. Be sure that sample grabbing enabled.");
                    return;
                }

                if (currentFrameBitmap == null || currentFrameBitmap.Width != currentFrameWidth || currentFrameBitmap.Height != currentFrameHeight || currentFrameBitmap.PixelFormat != currentFramePixelFormat)
                {
                    if (currentFrameBitmap != null)
                    {
                        currentFrameBitmap.Dispose();
                    }

                    currentFrameBitmap = null;

                    currentFrameBitmap = new Bitmap(currentFrameWidth, currentFrameHeight, currentFramePixelFormat);
                }

                ImageHelper.ByteArrayToBitmap(currentFrameData, currentFrameWidth, currentFrameHeight, currentFramePixelFormat, ref currentFrameBitmap, false);

                // Clipboard.SetImage needs an STA thread. From any other thread it throws, and the
                // exception is only logged below.
                System.Windows.Forms.Clipboard.SetImage(currentFrameBitmap);
            }
            catch (Exception ex)
            {
                logger?.Error(ex, ex.Message);
            }
        }

        /// <summary>
        /// Get current video frame
        /// </summary>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        /// <returns>RGB24 video buffer</returns>
        public byte[] Frame_GetCurrentAsBuffer(out int width, out int height)
        {
            // Out parameters are assigned before the try so they are set on every return path,
            // including null.
            width = currentFrameWidth;
            height = currentFrameHeight;

            try
            {
                if (currentFrameData == null || currentFrameData.Length == 0)
                {
                    logger?.Error("Unable to save frame. Be sure that Video_Sample_Grabber_Enabled set to true before Start call.");

                    return null;
                }
                else
                {
                    // Hands out the internal array itself, not a copy. The ref overload copies
                    // into caller storage instead.
                    return currentFrameData;
                }

            }
            catch (Exception ex)
            {
                logger?.Error(ex, ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Get current video frame
        /// </summary>
        /// <param name="buffer">Video data buffer</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        /// <returns>RGB24 video buffer</returns>
        public bool Frame_GetCurrentAsBuffer(ref byte[] buffer, out int width, out int height)
        {
            width = currentFrameWidth;
            height = currentFrameHeight;
            try
            {
                // Polls every millisecond until frameBufferBusy clears. There is no timeout, so the
                // call blocks for as long as the flag stays set.
                while (frameBufferBusy)
                {
                    System.Threading.Thread.Sleep(1);
                }

                if (currentFrameData == null || currentFrameData.Length == 0)
                {
                    logger?.Error("Unable to save frame. Be sure that Video_Sample_Grabber_Enabled set to true before Start call.");
                    return false;
                }

                // A non-null buffer is reused without resizing, so it must already hold at least
                // currentFrameData.Length bytes.
                if (buffer == null)
                {
                    buffer = new byte[currentFrameData.Length];
                }

                Array.Copy(currentFrameData, buffer, currentFrameData.Length);
            }
            catch (Exception ex)
            {
                logger?.Error(ex, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get current video frame as RGB32 buffer
        /// </summary>
        /// <param name="buffer">Video data buffer</param>
        /// <param name="width">Frame width</param>
        /// <param name="height">Frame height</param>
        /// <returns>RGB32 video buffer</returns>
        public bool Frame_GetCurrentAsBuffer32(ref byte[] buffer, out int width, out int height)
        {
            width = currentFrameWidth;
            height = currentFrameHeight;

            try
            {
                while (frameBufferBusy)
                {
                    System.Threading.Thread.Sleep(1);
                }

                if (currentFrameData == null || currentFrameData.Length == 0)
                {
                    logger?.Error("Unable to save frame. Be sure that Video_Sample_Grabber_Enabled set to true before Start call.");
                    return false;
                }

                if (buffer == null)
                {
                    // Four bytes per pixel, so a 640x480 frame needs 640 * 480 * 4 = 1,228,800
                    // bytes.
                    buffer = new byte[currentFrameWidth * currentFrameHeight * 4];
                }
                else if (buffer.Length < currentFrameWidth * currentFrameHeight * 4)
                {
                    logger?.Error("Unable to get frame. The buffer is smaller than width * height * 4 bytes.");
                    return false;
                }

                VisioForge.Shared.MFP.MFP.RGB24ToRGB32AsArray(currentFrameData, buffer, currentFrameWidth, currentFrameHeight);
            }
            catch (Exception ex)
            {
                logger?.Error(ex, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Saves current video frame to file.
        /// </summary>
        /// <param name="filename">Filename.</param>
        /// <param name="format">Image file format.</param>
        /// <param name="quality">JPEG Quality [1..100]. If 0 or not specified - default value (85) will be used.</param>
        /// <param name="customWidth">Resolution width. 0 - original.</param>
        /// <param name="customHeight">Resolution height. 0 - original.</param>
        /// <returns>True if successful.</returns>
        [System.ComponentModel.Localizable(false)]
        public Task<bool> Frame_SaveAsync(string filename, VFImageFormat format = VFImageFormat.JPEG, int quality = 0, int customWidth = 0, int customHeight = 0) => Task.Run(() => Frame_Save(filename, format, quality, customWidth, customHeight));

        /// <summary>
        /// Saves current video frame to file.
        /// </summary>
        /// <param name="filename">Filename.</param>
        /// <param name="format">Image file format.</param>
        /// <param name="quality">JPEG Quality [1..100]. If 0 or not specified - default value (85) will be used.</param>
        /// <param name="customWidth">Resolution width. 0 - original.</param>
        /// <param name="customHeight">Resolution height. 0 - original.</param>
        /// <returns>True if successful.</returns>
        [System.ComponentModel.Localizable(false)]
        public bool Frame_Save(string filename, VFImageFormat format = VFImageFormat.JPEG, int quality = 0, int customWidth = 0, int customHeight = 0)
        {
            try
            {
                while (frameBufferBusy)
                {
                    System.Threading.Thread.Sleep(1);
                }

                if (currentFrameWidth == 0 || currentFrameHeight == 0)
                {
                    logger?.Error("Unable to get video frame. Width/height is zero. Be sure that sample grabbing enabled.");
                    return false;
                }

                if (currentFrameData == null || currentFrameData.Length == 0)
                {
                    logger?.Error("Unable to save frame. Be sure that Video_Sample_Grabber_Enabled set to true before Start call.");
                    return false;
                }

                if (string.IsNullOrEmpty(filename))
                {
                    logger?.Error("Unable to save frame. Filename is empty.");
                    return false;
                }

                // Collapses doubled backslashes repeatedly until none remain after the first
                // character. For example, four backslashes become two after one pass and one after
                // the second, which a single Replace would not reach. The first character is kept,
                // so the leading "\\" of a network path ("\\server\share") stays.
                while (filename.Substring(1).Contains(@"\\"))
                {
                    filename = filename.Substring(0, 1) + filename.Substring(1).Replace(@"\\", @"\");
                }

                // Any existing file is removed first, so the write probe starts from an empty
                // file.
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }

                // check that we can write file
                try
                {
                    var fi1 = new FileInfo(filename);
                    var sw = fi1.AppendText();
                    sw.WriteLine("sample text");
                    sw.Close();
                    if (File.Exists(filename))
                    {
                        File.Delete(filename);
                    }
                }
                catch
                {
                    logger?.Error(Resources.Resources.Unable_to_create_output_file);
                    return false;
                }

                Bitmap bmp = null;
                Bitmap bmp2 = null;

                try
                {
                    // A fresh bitmap is built per save rather than using the cached currentFrameBitmap, so
                    // disposing it in the finally block leaves the cached frame intact.
                    bmp = new Bitmap(currentFrameWidth, currentFrameHeight, currentFramePixelFormat);

                    ImageHelper.ByteArrayToBitmap(currentFrameData, currentFrameWidth, currentFrameHeight, currentFramePixelFormat, ref bmp, false);

                    Bitmap bmpSave = bmp;

                    // Bmp is the fallback for any format value not listed below. It only matters
                    // on the non-JPEG path.
                    ImageFormat imageFormat = ImageFormat.Bmp;

                    switch (format)
                    {
                        case VFImageFormat.BMP:
                            imageFormat = ImageFormat.Bmp;
                            break;
                        case VFImageFormat.JPEG:
                            imageFormat = ImageFormat.Jpeg;
                            break;
                        case VFImageFormat.PNG:
                            imageFormat = ImageFormat.Png;
                            break;
                        case VFImageFormat.GIF:
                            imageFormat = ImageFormat.Gif;
                            break;
                        case VFImageFormat.TIFF:
                            imageFormat = ImageFormat.Tiff;
                            break;
                    }

                    // Resizing happens only when both custom sizes are positive. A single positive
                    // value keeps the original size. The image is stretched to the given size with
                    // no aspect-ratio correction.
                    if (customWidth > 0 && customHeight > 0)
                    {
                        bmp2 = new Bitmap(customWidth, customHeight);

                        using (var gr = System.Drawing.Graphics.FromImage(bmp2))
                        {
                            gr.DrawImage(bmpSave, 0, 0, customWidth, customHeight);
                        }
                        // bmpSave now points at the resized copy. Both bitmaps are disposed in the
                        // finally block whichever one was saved.
                        bmpSave = bmp2;
                    }

                    // JPEG ignores imageFormat and goes through the encoder so that a quality
                    // setting can be passed.
                    if (format == VFImageFormat.JPEG)
                    {
                        var jpgEncoder = ImageHelper.GetEncoderInfo("image/jpeg"); // Get a codec object with "MIME" type: "image/jpeg"                
                        var myEncoder = System.Drawing.Imaging.Encoder.Quality; // Get Encoder Type: "Quality"

                        using (var myEncoderParameters = new EncoderParameters(1)) //Create EncoderParameters
                        {
                            // Any value outside 1..100, including 0 and negatives, falls back to
                            // 85.
                            if (quality > 0 && quality <= 100)
                            {
                                // NOP
                            }
                            else
                            {
                                quality = 85;   // set default
                            }               

                            // The GDI+ Quality parameter takes a long value, hence the cast.
                            var myEncoderParameter = new EncoderParameter(myEncoder, quality); //Set quality

                            myEncoderParameters.Param[0] = myEncoderParameter;            

                            bmpSave.Save(filename, jpgEncoder, myEncoderParameters); 
                        }
                    }
                    else 
                    {
                        bmpSave.Save(filename, imageFormat);
                    }
                }
                finally
                {
                    bmp?.Dispose();
                    bmp2?.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Any failure while drawing or saving is logged and reported as false.
                logger?.Error(ex.Message, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Updates the motion detection.
        /// </summary>
        public void MotionDetection_Update()
        {
            // Does nothing until afMotionDetector exists. Once it exists, the current Motion_DetectionEx
            // settings are applied on each call.
            if (afMotionDetector == null)
            {
                return;
            }

            afMotionDetector.SetSettings(Motion_DetectionEx);
        }

        /// <summary>
        /// Gets current video buffer for renderer
        /// </summary>
        /// <returns>RGB24 video buffer</returns>
        public byte[] Frame_GetCurrentAsBuffer()
        {
            // The frame dimensions are discarded; use the out overload when width and height are
            // needed.
            return Frame_GetCurrentAsBuffer(out _, out _);
        }

        /// <summary>
        /// Adds video capture screen.
        /// </summary>
        /// <param name="screenHandle">Screen HWND.</param>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        public void MultiScreen_AddScreen(IntPtr screenHandle, int width, int height)
        {
            DSVideoRendererBase renderer;

            // This method only creates the renderer, sets its handle and size, and registers it in
            // multiscreenRenderers.
            renderer = DSVideoRendererBase.CreateRenderer(logger, videoRendererSettings.VideoRendererInternal, parentControl);

            renderer.ScreenHandle = screenHandle;

            renderer.Width = width;
            renderer.Height = height;

            multiscreenRenderers.Add(renderer);
        }

        /// <summary>
        /// Clears all video capture screens.
        /// </summary>
        public void MultiScreen_Clear()
        {
            // Each renderer is cleared and its settings pushed before the list is emptied.
            // Emptying the list first would lose the references needed for this.
            for (int i = 0; i < multiscreenRenderers.Count; i++)
            {
                multiscreenRenderers[i].Clear();
                DSUtils.UpdateRendererSettings(multiscreenRenderers[i]);
            }

            multiscreenRenderers.Clear();
        }
    }
}
