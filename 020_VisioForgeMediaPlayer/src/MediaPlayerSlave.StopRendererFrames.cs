/*
 * Stops playback and exposes renderer and frame services for the player. Stop queries the position
 * only when a Stopped handler is attached, then stops the graph, waits for its completion event,
 * closes it and raises Stopped with that position. The deinterlace methods build a separate
 * throwaway filter graph to query the VMR9 renderer, so they need no open graph. The video-adjust
 * methods forward to dsMainScreen. The frame methods share one reusable FCurrentFrame bitmap,
 * rebuilt from FCurrentFrameBuffer and its width, height and format fields on every call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DirectShowLib;
using DirectShowLib.DirectX;
using NLog;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Helpers;
using VisioForge.MediaPlayer.Resources;
using VisioForge.Types;

namespace VisioForge.MediaPlayer
{
    /// <summary>
    /// MediaPlayerSlave .NET component.
    /// </summary>
    /// <remarks>
    /// <para>This component supports most video and audio formats and their combinations. You can use this component with the following file/URL type of sources: FLV, AVI, MPEG, MOV, MKV, Ogg, MP4, RV, M2TS, 3GP, 3G2, ASF, WMV, WM, ASX, OGV, OGM, ALAC, FLAC, APE, WV, OFR, OFS, AC3, DTS, AAC, MP2, MPC, Opus, MP3, WAV, OGG, AU, SND, AIFF, AMR, VDJ Video, MPEG-4 SLS, Shorten.</para>
    /// </remarks>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        #region Public methods

        /// <summary>
        /// The stop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
            try
            {
                // Only a playing or paused player is stopped; in any other state the call does
                // nothing and Stopped is not raised.
                if (Status == VFMediaPlayerStatus.Play || Status == VFMediaPlayerStatus.Pause)
                {
                    if (Video_Renderer == VFVideoRenderer.EVR && WPFCloseHandlers != null)
                    {
                        // With EVR, WPFCloseHandlers is raised at the start of the stop, before the graph is
                        // stopped.
                        WPFCloseHandlers(this, new EventArgs());
                    }

                    // The position is read before the graph stops and only when someone listens to
                    // Stopped; if reading it throws, the event reports 0.
                    int CurrentPos = 0;
                    if (Stopped != null)
                    {
                        try
                        {
                            CurrentPos = Position_Get_Time();
                        }
                        catch
                        {
                        }
                    }

                    // Status changes before the graph is torn down, so a second Stop call made
                    // while this one is still running fails the Play/Pause check and returns at
                    // once.
                    Status = VFMediaPlayerStatus.Stop;

                    // stop graph
                    try
                    {
                        if (dsMediaControl != null)
                        {
                            FilterState State;
                            // A zero timeout makes GetState return without blocking; Stop is sent
                            // only when the graph is running or paused.
                            dsMediaControl.GetState(0, out State);
                            if (State == FilterState.Running || State == FilterState.Paused)
                            {
                                dsMediaControl.Stop();
                            }
                        }
                    }
                    catch
                    {
                    }

                    // wait complete event
                    try
                    {
                        if (FEventWorker.MediaEventEx != null)
                        {
                            EventCode EvCode;
                            // A timeout of -1 means wait without limit; any exception here is
                            // swallowed so that Close below still runs.
                            FEventWorker.MediaEventEx.WaitForCompletion(-1, out EvCode);
                        }
                    }
                    catch
                    {
                    }

                    // Close runs after the graph has stopped and its completion wait has returned,
                    // so the graph is not torn down while it is still running.
                    Close();

                    // draw black screen
                    if (FHost != null)
                    {
                        // Refreshing the host window repaints it now that the graph no longer
                        // draws into it.
                        FHost.Refresh();
                    }

                    // The stream source is dropped so that later playback cannot reuse it.
                    Source_Stream = null;

                    // notify about playback stop
                    if (Stopped != null)
                    {
                        // The event carries the position captured before the stop, in the units
                        // Position_Get_Time returns.
                        Stopped(this, new StopEventArgs(CurrentPos));
                    }
                }
            }
            catch
            {
                // Only failures outside the inner guarded blocks reach here, such as an exception
                // from Close, from Refresh or from an event handler; they are logged and not
                // rethrown.
                Logger.Error(Resources.Resources.Unable_to_stop_playback);
            }
        }

        /// <summary>
        /// Fills Video_Renderer_Deinterlace_Modes property.
        /// </summary>
        /// <remarks>Only for VMR9.</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Video_Renderer_Deinterlace_Modes_Fill()
        {
            IFilterGraph2 dsFilterGraph2 = null;
            IBaseFilter dsEvr = null;
            Guid tGUID;
            IVMRFilterConfig9 dsFilterConfig9;
            IVMRDeinterlaceControl9 dsDeinterlaceControl;
            VMR9VideoDesc tVMR9Desc;

            try
            {
                // The list is emptied first, so it stays empty if any later step returns early or
                // throws.
                FVideoRendererDeinterlaceModes.Clear();

                // Only VMR9 is queried; for every other renderer the list is left empty.
                if (Video_Renderer == VFVideoRenderer.VMR9)
                {
                    tGUID = new Guid(Resources.Resources.CLSID_VideoMixingRenderer9);
                }
                else
                {
                    FVideoRendererDeinterlaceModes.Clear();
                    return;
                }

                // A private graph is built just for this query; it is independent of the playback
                // graph and is released in the finally block.
                dsFilterGraph2 = new FilterGraph() as IFilterGraph2;

                dsEvr = FilterGraphTools.AddFilterFromClsid(dsFilterGraph2 as IGraphBuilder, tGUID, "EVR");

                // If the renderer cannot be created, the method returns with an empty list, and
                // the finally block still releases the graph.
                if (dsEvr == null)
                {
                    return;
                }

                // set to windowless mode
                dsFilterConfig9 = dsEvr as IVMRFilterConfig9;
                if (dsFilterConfig9 == null)
                {
                    return;
                }

                // The deinterlace interfaces are queried only after windowless mode and one stream
                // have been configured on the filter.
                dsFilterConfig9.SetRenderingMode(VMR9Mode.Windowless);
                dsFilterConfig9.SetNumberOfStreams(1);

                dsDeinterlaceControl = dsEvr as IVMRDeinterlaceControl9;

                if (dsDeinterlaceControl == null)
                {
                    return;
                }

                // The modes are asked for a fixed sample description: 768x576, field-interleaved
                // with the even field first, UYVY. The list therefore reflects this format, not
                // the video actually playing.
                tVMR9Desc = new VMR9VideoDesc
                {
                    dwSize = Marshal.SizeOf(typeof(VMR9VideoDesc)),
                    dwSampleWidth = 768,
                    dwSampleHeight = 576,
                    SampleFormat = VMR9SampleFormat.FieldInterleavedEvenFirst,
                    dwFourCC = DSHelper.MakeFOURCC("UYVY")
                };

                // Input is 25000/1000, or 25 frames per second; output is 50000/1000, or 50 frames
                // per second, one output frame per field.
                tVMR9Desc.InputSampleFreq.dwNumerator = 25000;
                tVMR9Desc.InputSampleFreq.dwDenominator = 1000;
                tVMR9Desc.OutputFrameFreq.dwNumerator = 50000;
                tVMR9Desc.OutputFrameFreq.dwDenominator = 1000;
                int NumModes = 0;
                // First call of a two-step query: a null array asks only for the count of modes.
                int hr = dsDeinterlaceControl.GetNumberOfDeinterlaceModes(ref tVMR9Desc, ref NumModes, null);

                // A failing result or a count of zero leaves the list empty.
                if (hr != 0 || NumModes <= 0)
                {
                    // getting deinterlace modes is not supported
                    return;
                }

                Guid[] pGuids = new Guid[NumModes];
                // Second call: the array sized from the first call is filled with the mode GUIDs.
                hr = dsDeinterlaceControl.GetNumberOfDeinterlaceModes(ref tVMR9Desc, ref NumModes, pGuids);

                // dwSize must be set before the caps structure is passed in; the same structure is
                // reused for every mode.
                VMR9DeinterlaceCaps deinterlaceCaps = new VMR9DeinterlaceCaps { dwSize = Marshal.SizeOf(typeof(VMR9DeinterlaceCaps)) };

                for (int i = 0; i < NumModes; i++)
                {
                    dsDeinterlaceControl.GetDeinterlaceModeCaps(pGuids[i], ref tVMR9Desc, ref deinterlaceCaps);
                    // Each mode GUID is turned into a technology name. Several GUIDs can give the
                    // same name, so the IndexOf check below keeps each name once.
                    string tempStr = DSHelper.VMR9DeinterlaceModeToStr(deinterlaceCaps.DeinterlaceTechnology);
                    if (FVideoRendererDeinterlaceModes.IndexOf(tempStr) == -1)
                    {
                        FVideoRendererDeinterlaceModes.Add(tempStr);
                    }
                }
            }
            finally
            {
                // Both COM objects are released on every exit path; null references are passed
                // here when an early return happened before they were created.
                DSHelper.ReleaseCOM(dsEvr);
                DSHelper.ReleaseCOM(dsFilterGraph2);
            }
        }

        /// <summary>
        /// Gets last retrieved list of video renderer deinterlace modes.
        /// </summary>
        /// <returns>List of modes.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> Video_Renderer_Deinterlace_Modes()
        {
            // The live list instance is returned, not a copy, so a later Fill call clears and
            // refills what the caller already holds.
            return FVideoRendererDeinterlaceModes;
        }

        /// <summary>
        /// The get video adjust ranges.
        /// </summary>
        /// <param name="adjustment"> The adjustment. </param>
        /// <param name="min"> The minimum value. </param>
        /// <param name="max"> The maximum value. </param>
        /// <param name="default"> The default value. </param>
        /// <param name="step"> The step. </param>
        /// <returns> The <see cref="bool"/>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Video_Renderer_VideoAdjust_GetRanges(VFVideoRendererAdjustment adjustment, out float min, out float max, out float @default, out float step)
        {
            bool result;

            // All outputs are zeroed first, so a false result always comes with zeros.
            min = 0;
            max = 0;
            @default = 0;
            step = 0;

            try
            {
                if (dsMainScreen == null)
                {
                    result = false;
                }
                else
                {
                    // The result and ranges come directly from dsMainScreen; any exception turns
                    // into false.
                    result = dsMainScreen.ProcAmp_GetRanges(adjustment, out min, out max, out @default, out step);
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// The get values.
        /// </summary>
        /// <param name="adjustment"> The adjustment. </param>
        /// <param name="value"> The value. </param>
        /// <returns> The <see cref="bool"/>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Video_Renderer_VideoAdjust_GetValues(VFVideoRendererAdjustment adjustment, out float value)
        {
            bool result;

            // value stays 0 when there is no main screen or the call throws.
            value = 0;

            try
            {
                if (dsMainScreen == null)
                {
                    result = false;
                }
                else
                {
                    result = dsMainScreen.ProcAmp_GetValue(adjustment, out value);
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// The set value.
        /// </summary>
        /// <param name="adjustment"> The adjustment. </param>
        /// <param name="value"> The value. </param>
        /// <returns> The <see cref="bool"/>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Video_Renderer_VideoAdjust_SetValue(VFVideoRendererAdjustment adjustment, float value)
        {
            bool result;

            try
            {
                if (dsMainScreen == null)
                {
                    result = false;
                }
                else
                {
                    // The return value of dsMainScreen is passed through; false also covers a
                    // missing screen or a thrown exception.
                    result = dsMainScreen.ProcAmp_SetValues(adjustment, value);
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// The get supported.
        /// </summary>
        /// <param name="brightness"> The brightness. </param>
        /// <param name="contrast"> The contrast. </param>
        /// <param name="hue"> The hue. </param>
        /// <param name="saturation"> The saturation. </param>
        /// <returns> The <see cref="bool"/>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Video_Renderer_VideoAdjust_GetSupported(out bool brightness, out bool contrast, out bool hue, out bool saturation)
        {
            bool result;

            // All flags start false, so a failed call reports every adjustment as unsupported.
            brightness = false;
            contrast = false;
            hue = false;
            saturation = false;

            try
            {
                if (dsMainScreen == null)
                {
                    result = false;
                }
                else
                {
                    result = dsMainScreen.ProcAmp_GetSupported(out brightness, out contrast, out hue, out saturation);
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Gets current video frame as Image object (for .NET programmers).
        /// </summary>
        /// <remarks>Important Notice: do not save a reference to this object, because it is reused internally. Make copy if needed.</remarks>
        /// <returns>Image object.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap Frame_GetCurrent()
        {
            Bitmap result;
            try
            {
                // The cached bitmap is reused unless it is missing or its size or pixel format
                // differs from the current frame fields. For example, after a change from 640x480
                // to 1280x720 it is disposed and recreated.
                if (FCurrentFrame == null)
                {
                    FCurrentFrame = null;
                    FCurrentFrame = new Bitmap(FCurrentFrameWidth, FCurrentFrameHeight, FCurrentFrameFormat);
                }
                else if (FCurrentFrame.Width != FCurrentFrameWidth || FCurrentFrame.Height != FCurrentFrameHeight)
                {
                    FCurrentFrame.Dispose();
                    FCurrentFrame = null;
                    FCurrentFrame = new Bitmap(FCurrentFrameWidth, FCurrentFrameHeight, FCurrentFrameFormat);
                }
                else if (FCurrentFrame.PixelFormat != FCurrentFrameFormat)
                {
                    FCurrentFrame.Dispose();
                    FCurrentFrame = null;
                    FCurrentFrame = new Bitmap(FCurrentFrameWidth, FCurrentFrameHeight, FCurrentFrameFormat);
                }

                // The pixel buffer is copied into the cached bitmap on every call, so the returned
                // object changes whenever this method or another frame method runs again.
                VisioForge.Shared.MFP.ImageHelper.ByteArrayToBitmap(FCurrentFrameBuffer, FCurrentFrameWidth, FCurrentFrameHeight, FCurrentFrameFormat, ref FCurrentFrame, true);
                result = FCurrentFrame;
            }
            catch
            {
                // Any failure returns null. This includes a missing buffer, or zero frame
                // dimensions, which make the Bitmap constructor throw ArgumentException.
                return null;
            }

            return result;
        }

        /// <summary>
        /// Copies current video frame to clipboard (PNG format is used).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Frame_CopyToClipboard()
        {
            try
            {
                // The same reuse-or-rebuild check as Frame_GetCurrent, sharing the same cached
                // bitmap.
                if (FCurrentFrame == null)
                {
                    FCurrentFrame = null;
                    FCurrentFrame = new Bitmap(FCurrentFrameWidth, FCurrentFrameHeight, FCurrentFrameFormat);
                }
                else if (FCurrentFrame.Width != FCurrentFrameWidth || FCurrentFrame.Height != FCurrentFrameHeight)
                {
                    FCurrentFrame.Dispose();
                    FCurrentFrame = null;
                    FCurrentFrame = new Bitmap(FCurrentFrameWidth, FCurrentFrameHeight, FCurrentFrameFormat);
                }
                else if (FCurrentFrame.PixelFormat != FCurrentFrameFormat)
                {
                    FCurrentFrame.Dispose();
                    FCurrentFrame = null;
                    FCurrentFrame = new Bitmap(FCurrentFrameWidth, FCurrentFrameHeight, FCurrentFrameFormat);
                }

                VisioForge.Shared.MFP.ImageHelper.ByteArrayToBitmap(FCurrentFrameBuffer, FCurrentFrameWidth, FCurrentFrameHeight, FCurrentFrameFormat, ref FCurrentFrame, true);
                // Clipboard access needs an STA thread; this failure and any other are swallowed
                // silently.
                Clipboard.SetImage(FCurrentFrame);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets current video frame as byte array.
        /// </summary>
        /// <returns>Byte buffer.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] Frame_GetCurrentAsBuffer()
        {
            try
            {
                // The internal buffer itself is returned, not a copy, and it is null until a frame
                // has been received.
                return FCurrentFrameBuffer;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Saves current video frame to file (jpeg or png formats are supported).
        /// </summary>
        /// <param name="filename">Target filename.</param>
        /// <param name="format">Target image format.</param>
        /// <param name="quality">JPEG quality (if used).</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        public void Frame_Save(string filename, VFImageFormat format, int quality)
        {
            Bitmap resizedSource = null;

            // Nothing is written and nothing is logged when no frame has arrived yet or no
            // filename is given.
            if (FCurrentFrameBuffer == null)
            {
                return; // if video buffer not retrieved yet
            }

            if (string.IsNullOrEmpty(filename))
            {
                return; // filename is invalid
            }

            // Forward slashes are turned into backslashes, so a path such as "C:/shots/a.png"
            // becomes "C:\shots\a.png".
            filename = filename.Replace("/", "\\");

            try
            {
                // One combined check rebuilds the cached bitmap when it is missing or its size or
                // format has changed.
                if (FCurrentFrame == null || FCurrentFrame.Width != FCurrentFrameWidth || FCurrentFrame.Height != FCurrentFrameHeight || FCurrentFrame.PixelFormat != FCurrentFrameFormat)
                {
                    if (FCurrentFrame != null)
                    {
                        FCurrentFrame.Dispose();
                        FCurrentFrame = null;
                    }

                    FCurrentFrame = new Bitmap(FCurrentFrameWidth, FCurrentFrameHeight, FCurrentFrameFormat);
                }

                VisioForge.Shared.MFP.ImageHelper.ByteArrayToBitmap(FCurrentFrameBuffer, FCurrentFrameWidth, FCurrentFrameHeight, FCurrentFrameFormat, ref FCurrentFrame, true);

                Bitmap source = FCurrentFrame;

                var targetFormat = ImageFormat.Jpeg;
                // Any format value not listed falls to the default and is saved as JPEG, without
                // the quality setting, because the JPEG branch below is chosen by format and not
                // by targetFormat.
                switch (format)
                {
                    case VFImageFormat.JPEG:
                        targetFormat = ImageFormat.Jpeg;
                        break;
                    case VFImageFormat.PNG:
                        targetFormat = ImageFormat.Png;
                        break;
                    case VFImageFormat.TIFF:
                        targetFormat = ImageFormat.Tiff;
                        break;
                    case VFImageFormat.GIF:
                        targetFormat = ImageFormat.Gif;
                        break;
                    case VFImageFormat.BMP:
                        targetFormat = ImageFormat.Bmp;
                        break;
                    default:
                        break;
                }

                // Resizing happens only when it is enabled and both target dimensions are
                // positive. The frame is stretched to exactly that size without keeping its
                // proportions; for example, 1920x1080 set to 640x640 gives a square image.
                if (this.Frame_Save_Resize && this.Frame_Save_Resize_Height > 0 && this.Frame_Save_Resize_Width > 0)
                {
                    // resize
                    resizedSource = new Bitmap(this.Frame_Save_Resize_Width, this.Frame_Save_Resize_Height);
                    // The resized bitmap uses the default pixel format of the Bitmap(int, int)
                    // constructor, not FCurrentFrameFormat.
                    Graphics gr = Graphics.FromImage(resizedSource);

                    try
                    {
                        gr.DrawImage(source, 0, 0, Frame_Save_Resize_Width, Frame_Save_Resize_Height);
                    }
                    finally
                    {
                        if (gr != null)
                        {
                            gr.Dispose();
                        }
                    }

                    // From here on, source points to the temporary copy; the cached frame bitmap
                    // is left unchanged.
                    source = resizedSource;
                }

                if (format != VFImageFormat.JPEG)
                {
                    source.Save(filename, targetFormat);
                }
                else
                {
                    // JPEG goes through the encoder found by MIME type, so the quality value,
                    // normally 0 to 100, can be applied.
                    System.Drawing.Imaging.ImageCodecInfo info = VisioForge.Shared.MFP.ImageHelper.GetEncoderInfo("image/jpeg");
                    System.Drawing.Imaging.Encoder qualityEncoder = System.Drawing.Imaging.Encoder.Quality;
                    var ep = new EncoderParameters(1);
                    var ep1 = new EncoderParameter(qualityEncoder, quality);
                    ep.Param[0] = ep1;
                    source.Save(filename, info, ep);
                    // ep is not disposed if Save throws; the outer catch only logs the error.
                    ep.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with the exception message and not rethrown, so the caller is
                // not told that the save failed.
                Logger.Error("Frame save failed: " + ex.Message);
            }
            finally
            {
                // Only the temporary resized bitmap is disposed; FCurrentFrame is kept for reuse.
                if (resizedSource != null)
                {
                    resizedSource.Dispose();
                }
            }
        }

        /// <summary>
        /// The osd_ destroy.
        /// </summary>
        /// <returns> The <see cref="bool"/>. </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OSD_Destroy()
        {
            try
            {
                // Each object is released and its field set to null, so a second call skips it and
                // still returns true.
                if (FDirect3D9 != null)
                {
                    Marshal.ReleaseComObject(FDirect3D9);
                    FDirect3D9 = null;
                }

                if (FDirect3DDevice != null)
                {
                    DSHelper.ReleaseCOM(FDirect3DDevice);
                    FDirect3DDevice = null;
                }
            }
            catch
            {
                // false is returned only when a release throws; an object that was already null
                // still counts as success.
                return false;
            }

            return true;
        }
        #endregion
    }
}
