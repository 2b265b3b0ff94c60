/*
 * Wraps a DirectShow playback graph with public operations for a host: changing playback rate,
 * stopping and tearing down playback, listing VMR-9 deinterlace modes, reading and setting
 * renderer picture adjustments, and grabbing, copying or saving the last captured frame. Rate and
 * stop work on the shared `_graphMediaControl` and `_graphMediaSeeking` interfaces and keep
 * `Status` in step with the graph state. The frame methods all read the same cached buffer, size
 * and pixel format. `Frame_GetCurrent` and `Frame_CopyToClipboard` also share the reusable
 * `_lastFrameBitmap`. The adjustment methods forward to `_mainscreen` and report false when it is
 * absent or throws.
 */
using DirectShowLib;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using System.Xml.Serialization;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    /// <summary>
    /// slave mode - control renderer via DSScreen object
    /// </summary>
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        #region Video renderer speed

        /// <summary>
        /// Sets the speed.
        /// </summary>
        /// <param name="speed">The speed.</param>
        /// <returns>True - if success, False - otherwise</returns>
        [MethodImpl(MethodImplOptions.NoInlining)] public bool SetSpeed(double speed)
        {
            // Every path assigns `result`. Any exception, whether from the seeking interface, the
            // media control or the status change, ends as false rather than reaching the caller.
            bool result;
            try
            {
                // Only the seeking interface is checked here. If `_graphMediaControl` is null, the
                // Pause call throws and the outer catch returns false.
                if (_graphMediaSeeking != null)
                {
                    // The graph is paused before the rate change unless `Status` already says
                    // Paused. Either way `Status` is Paused after this block.
                    if (Status != VFMediaPlayerStatus.Paused)
                    {
                        _graphMediaControl.Pause();
                        Status = VFMediaPlayerStatus.Paused;
                    }

                    try
                    {
                        // The rate is a multiplier on normal speed, so 2.0 plays twice as fast and
                        // 0.5 at half speed.
                        int hr = _graphMediaSeeking.SetRate(speed);

                        // Any nonzero HRESULT counts as failure here, including success codes
                        // other than zero.
                        if (hr != 0)
                        {
                            result = false;
                        }
                        else
                        {
                            result = true;
                        }
                    }
                    catch
                    {
                        result = false;
                    }

                    // `Status` is always Paused at this point, so this branch always runs the
                    // graph and sets Playing. A failed rate change still resumes playback.
                    if (Status != VFMediaPlayerStatus.Playing)
                    {
                        _graphMediaControl.Run();
                        Status = VFMediaPlayerStatus.Playing;
                    }
                }
                else
                {
                    result = false;
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)] public void Test()
        {
        }

        #region Stop functions

        /// <summary>
        /// Stops play or record.
        /// </summary>
        /// <remarks>Stops current audio and video playing and closes all files/devices.</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)] public void Stop()
        {
            // Receives the graph state read from `_graphMediaControl` further down.
            FilterState State;

            // The stop sequence runs only when this call returns true. A false result makes `Stop`
            // do nothing.
            if (Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(300))
            {
                try
                {
                    // Stop acts only on an active session. Calling it when stopped or stopping has
                    // no effect and raises no `_onStop` event.
                    if (Status == VFMediaPlayerStatus.Playing || Status == VFMediaPlayerStatus.Paused)
                    {
                        // Stays 0 if no handler is attached or if reading the position throws. In
                        // either case the stop event reports 0.
                        int fPosition = 0;

                        if (_onStop != null)
                        {
                            try
                            {
                                // The position is read before the graph is stopped and torn down,
                                // so the handler receives where playback was at the moment of
                                // stopping.
                                fPosition = Position_Get_Time();
                            }
                            catch
                            {
                                // ignore
                            }
                        }

                        // Set before the graph is stopped, so any code that reads `Status` during
                        // teardown already sees Stopping rather than Playing or Paused.
                        Status = VFMediaPlayerStatus.Stopping;

                        try
                        {
                            if (_graphMediaControl != null)
                            {
                                // A timeout of 0 asks for the current state without waiting for a
                                // pending transition to finish.
                                _graphMediaControl.GetState(0, out State);

                                // The graph is stopped only when it is running or paused. Errors
                                // here are swallowed so teardown still proceeds.
                                if (State == FilterState.Running || State == FilterState.Paused)
                                {
                                    _graphMediaControl.Stop();
                                }
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            if (_graphEventWorker.MediaEventEx != null)
                            {
                                // A timeout of -1 waits with no time limit for the graph to signal
                                // completion. The event code is discarded, and exceptions are
                                // ignored.
                                _graphEventWorker.MediaEventEx.WaitForCompletion(-1, out _);
                            }
                        }
                        catch
                        {
                        }

                        // Runs after the stop and the wait, whether or not either of them
                        // succeeded.
                        TearDownGraph();

                        if (_hostControl != null)
                        {
                            // Repaints the host control once the graph is torn down.
                            _hostControl.Refresh();
                        }

                        // Clears the stream source so the next session does not reuse it.
                        Source_Stream = null;

                        if (_onStop != null)
                        {
                            // Fires last, after teardown, with the position captured earlier.
                            _onStop(this, new StopEventArgs(fPosition));
                        }
                    }
                }
                catch
                {
                    // Only exceptions outside the inner guarded steps reach here. They are logged
                    // and not rethrown.
                    ClassLogger.Error("stop playback failed");
                }
            }
        }

        #endregion

        #region Renderer

        /// <summary>
        /// Fills available deinterlace modes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void Video_Renderer_Deinterlace_Modes_Fill()
        {
            // This method returns at once when the call is true, the opposite of the guard in
            // `Stop`. `_deinterlaceModes` is then left as it was.
            if (Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(304))
            {
                return;
            }

            // Both COM objects start as null so the finally block releases only what was actually
            // created.
            IFilterGraph2 graphbuilder = null;
            IBaseFilter renderer = null;

            VMR9VideoDesc localInfo;

            try
            {
                // The list is emptied first, so every early return below leaves it empty rather
                // than holding stale modes.
                this._deinterlaceModes.Clear();

                // Modes are listed only for the VMR-9 renderer. Any other renderer choice yields
                // an empty list.
                if (Video_Renderer != VFVideoRendererInternal.VMR9)
                {
                    this._deinterlaceModes.Clear();
                    return;
                }

                // A throwaway graph with a fresh VMR-9 instance is built only to query its
                // capabilities. It is never connected or run.
                Guid CLSID_VideoMixingRenderer9 = new Guid("{51B4ABF3-748F-4E3B-A276-C828330E926A}");
                graphbuilder = (IFilterGraph2)new FilterGraph();
                renderer = FilterGraphTools.AddFilterFromClsid(graphbuilder, CLSID_VideoMixingRenderer9, "VMR-9");

                if (renderer == null)
                {
                    return;
                }

                // Windowless mode and one input stream are set before the deinterlace queries,
                // which run against this configured renderer.
                IVMRFilterConfig9 filterConfig9 = renderer as IVMRFilterConfig9;
                if (filterConfig9 == null)
                {
                    return;
                }

                filterConfig9.SetRenderingMode(VMR9Mode.Windowless);
                filterConfig9.SetNumberOfStreams(1);

                IVMRDeinterlaceControl9 deinterlaceControl9 = renderer as IVMRDeinterlaceControl9;
                if (deinterlaceControl9 == null)
                {
                    return;
                }

                // Describes a sample video to query against: 768×576 interleaved fields with the
                // even field first, in YUY2, at 25 input frames per second (25000/1000) and 50
                // output frames per second (50000/1000).
                localInfo = new VMR9VideoDesc();

                localInfo.dwSize = Marshal.SizeOf(typeof(VMR9VideoDesc));
                localInfo.dwSampleWidth = 768;
                localInfo.dwSampleHeight = 576;
                localInfo.SampleFormat = VMR9SampleFormat.FieldInterleavedEvenFirst;
                localInfo.dwFourCC = DSHelper.MakeFOURCC("YUY2");
                localInfo.InputSampleFreq.dwNumerator = 25000;
                localInfo.InputSampleFreq.dwDenominator = 1000;
                localInfo.OutputFrameFreq.dwNumerator = 50000;
                localInfo.OutputFrameFreq.dwDenominator = 1000;

                int iNumModes = 0;
                // First call passes no array and only gets the count. The array is then sized and
                // a second call fills it with mode GUIDs.
                int hr = deinterlaceControl9.GetNumberOfDeinterlaceModes(ref localInfo, ref iNumModes, null);
                // Allocated even when the query fails. A count of 0 gives an empty array, and the
                // loop below then does nothing.
                Guid[] pGuids = new Guid[iNumModes];

                if (hr == 0 && iNumModes > 0)
                {
                    deinterlaceControl9.GetNumberOfDeinterlaceModes(ref localInfo, ref iNumModes, pGuids);
                }

                VMR9DeinterlaceCaps caps = new VMR9DeinterlaceCaps();
                caps.dwSize = Marshal.SizeOf(typeof(VMR9DeinterlaceCaps));

                // A failed count query ends here with the list still empty.
                if (hr != 0)
                {
                    return;
                }

                for (int i = 0; (i < iNumModes); i++)
                {
                    // Capabilities for each mode GUID are written into the same reused `caps`
                    // struct.
                    deinterlaceControl9.GetDeinterlaceModeCaps(pGuids[i], ref localInfo, ref caps);

                    // The deinterlace technology is stored as its enum name text, not as the GUID.
                    string fourcc = caps.DeinterlaceTechnology.ToString();

                    // Several GUIDs can map to the same technology. The IndexOf check keeps each
                    // name once, so three modes sharing one technology add one entry.
                    if (_deinterlaceModes.IndexOf(fourcc) == -1) // check for existing
                    {
                        _deinterlaceModes.Add(fourcc);
                    }
                }
            }
            finally
            {
                // Runs on every exit path, including the early returns, so the temporary renderer
                // and graph are always released.
                if (renderer != null)
                {
                    Marshal.ReleaseComObject(renderer);
                }

                if (graphbuilder != null)
                {
                    Marshal.ReleaseComObject(graphbuilder);
                }
            }
        }

        /// <summary>
        /// Gets available deinterlace modes.
        /// </summary>
        /// <returns>
        /// Array of modes
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)] public List<string> Video_Renderer_Deinterlace_Modes()
        {
            // Returns the field itself, not a copy. A later
            // `Video_Renderer_Deinterlace_Modes_Fill` clears and refills the very list the caller
            // holds.
            return this._deinterlaceModes;
        }

        /// <summary>
        /// Video renderer adjust get ranges
        /// </summary>
        /// <param name="adjustment">Video adjustment</param>
        /// <param name="min">Minimum</param>
        /// <param name="max">Maximum</param>
        /// <param name="default">Default</param>
        /// <param name="step">Step</param>
        /// <returns>True - if success</returns>
        [MethodImpl(MethodImplOptions.NoInlining)] public bool Video_Renderer_VideoAdjust_GetRanges(VFVideoRendererAdjustment adjustment, out float min, out float max, out float @default, out float step)
        {
            bool result;

            // Outputs are zeroed first, so a missing `_mainscreen` or an exception still leaves
            // defined values alongside the false result.
            min = 0;
            max = 0;
            @default = 0;
            step = 0;

            try
            {
                if (_mainscreen == null)
                {
                    result = false;
                }
                else
                {
                    // The range query is forwarded to `_mainscreen`, and its result becomes this
                    // method's result.
                    result = _mainscreen.ProcAmp_GetRanges(adjustment, out min, out max, out @default, out step);
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Video renderer adjust get values
        /// </summary>
        /// <param name="adjustment">Video adjustment</param>
        /// <param name="value">Value</param>
        /// <returns>True - if success</returns>
        [MethodImpl(MethodImplOptions.NoInlining)] public bool Video_Renderer_VideoAdjust_GetValues(VFVideoRendererAdjustment adjustment, out float value)
        {
            bool result;

            // Zeroed before the lookup, so callers get 0 whenever the result is false.
            value = 0;

            try
            {
                if (_mainscreen == null)
                {
                    result = false;
                }
                else
                {
                    // The current value comes from `_mainscreen`, and its result is returned
                    // unchanged.
                    result = _mainscreen.ProcAmp_GetValue(adjustment, out value);
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Video renderer adjust set value
        /// </summary>
        /// <param name="adjustment">Video adjustment</param>
        /// <param name="value">Value</param>
        /// <returns>True - if success</returns>
        [MethodImpl(MethodImplOptions.NoInlining)] public bool Video_Renderer_VideoAdjust_SetValue(VFVideoRendererAdjustment adjustment, float value)
        {
            bool result;

            try
            {
                if (_mainscreen == null)
                {
                    result = false;
                }
                else
                {
                    // The value goes to `_mainscreen` as given. Any range checking is left to it,
                    // and a throw from it becomes false.
                    result = _mainscreen.ProcAmp_SetValues(adjustment, value);
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Video renderer adjust get supported
        /// </summary>
        /// <param name="brightness">Brightness</param>
        /// <param name="contrast">Contrast</param>
        /// <param name="hue">Hue</param>
        /// <param name="saturation">Saturation</param>
        /// <returns>True - if success</returns>
        [MethodImpl(MethodImplOptions.NoInlining)] public bool Video_Renderer_VideoAdjust_GetSupported(out bool brightness, out bool contrast, out bool hue, out bool saturation)
        {
            bool result;

            // All four flags start false, so any failure reports every adjustment as unsupported.
            brightness = false;
            contrast = false;
            hue = false;
            saturation = false;

            try
            {
                if (_mainscreen == null)
                {
                    result = false;
                }
                else
                {
                    // All four support flags come from `_mainscreen` in a single call.
                    result = _mainscreen.ProcAmp_GetSupported(out brightness, out contrast, out hue,
                        out saturation);
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }
        #endregion

        #region Grabber functions

        /// <summary>
        /// Returns the bitmap into the current frame.
        /// </summary>
        /// <returns>Current frame</returns>
        [MethodImpl(MethodImplOptions.NoInlining)] public Bitmap Frame_GetCurrent()
        {
            try
            {
                // The cached bitmap is reused only when its width, height and pixel format all
                // match the current frame. Otherwise it is disposed and rebuilt.
                if (_lastFrameBitmap != null)
                {
                    if (_lastFrameBitmap.Width == _lastFrameWidth && _lastFrameBitmap.Height == _lastFrameHeight
                        && _lastFrameBitmap.PixelFormat == _lastFramePixelFormat)
                    {
                        // we have all exactly
                    }
                    else
                    {
                        _lastFrameBitmap.Dispose();
                        _lastFrameBitmap = null;
                    }
                }

                if (this._lastFrameBitmap == null)
                {
                    // A zero width or height makes the Bitmap constructor throw. The catch then
                    // turns that into a null return.
                    this._lastFrameBitmap = new Bitmap(this._lastFrameWidth, this._lastFrameHeight,
                        this._lastFramePixelFormat);
                }

                // Copies the raw frame bytes into the cached bitmap's pixels.
                ImageHelper.ByteArrayToBitmap(this._lastFrameBuffer, this._lastFrameWidth, this._lastFrameHeight,
                    this._lastFramePixelFormat, ref this._lastFrameBitmap);

                // The cached instance itself is returned, so the next call overwrites this same
                // bitmap's pixels.
                return this._lastFrameBitmap;
            }
            catch
            {
                // do nothing
            }

            return null;
        }

        /// <summary>
        /// Copies the current frame to the clipboard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void Frame_CopyToClipboard()
        {
            // When this call returns true, nothing is copied to the clipboard.
            if (Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(308))
            {
                return;
            }

            try
            {
                if (this._lastFrameBitmap != null)
                {
                    // Same reuse rule as `Frame_GetCurrent`. Both methods share
                    // `_lastFrameBitmap`, so copying also refreshes the bitmap that
                    // `Frame_GetCurrent` returned earlier.
                    if (this._lastFrameBitmap.Width != this._lastFrameWidth
                        || this._lastFrameBitmap.Height != this._lastFrameHeight
                        || this._lastFrameBitmap.PixelFormat != this._lastFramePixelFormat)
                    {
                        this._lastFrameBitmap.Dispose();
                        this._lastFrameBitmap = null;
                    }
                }

                if (this._lastFrameBitmap == null)
                {
                    this._lastFrameBitmap = new Bitmap(this._lastFrameWidth, this._lastFrameHeight,
                        this._lastFramePixelFormat);
                }

                ImageHelper.ByteArrayToBitmap(this._lastFrameBuffer, this._lastFrameWidth, this._lastFrameHeight,
                    this._lastFramePixelFormat, ref this._lastFrameBitmap);

                // Clipboard access needs an STA thread. On failure the catch discards the error
                // silently.
                Clipboard.SetImage(this._lastFrameBitmap);
            }
            catch
            {
                // do nothing
            }
        }

        /// <summary>
        /// Returns the bitmap into the current frame.
        /// </summary>
        /// <returns>Byte Array</returns>
        [MethodImpl(MethodImplOptions.NoInlining)] public byte[] Frame_GetCurrentAsBuffer()
        {
            try
            {
                // Hands out the live buffer reference with no copy, so the caller sees later
                // frames written into the same array.
                return this._lastFrameBuffer;
            }
            catch
            {
                // do nothing
            }

            return null;
        }

        /// <summary>
        /// Saves current frame to the specified file in the specified format.
        /// </summary>
        /// <param name="filename">The file name.</param>
        /// <param name="format">The format.</param>
        /// <param name="quality">The quality.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [System.ComponentModel.Localizable(false)]
        public void Frame_Save(string filename, VFImageFormat format, int quality)
        {
            // Declared outside the inner try so the finally block can dispose it.
            Bitmap resized = null;

            // When this call returns true, nothing is saved.
            if (Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(312))
            {
                return;
            }

            try
            {
                // A missing frame or empty file name returns quietly without logging.
                if (this._lastFrameBuffer == null)
                {
                    return;
                }

                if (string.IsNullOrEmpty(filename))
                {
                    return;
                }

                // Collapses doubled backslashes, so the path text `dir\\shot.png` becomes
                // `dir\shot.png`.
                filename = filename.Replace("\\\\", "\\");

                Bitmap image = null;

                try
                {
                    // A private bitmap is built from the buffer, so saving never touches the
                    // shared `_lastFrameBitmap`.
                    image = new Bitmap(this._lastFrameWidth, this._lastFrameHeight, this._lastFramePixelFormat);
                    ImageHelper.ByteArrayToBitmap(this._lastFrameBuffer, _lastFrameWidth, _lastFrameHeight,
                        _lastFramePixelFormat, ref image);

                    Bitmap sourceimage = image;

                    // Formats not listed in the switch keep this BMP default.
                    ImageFormat imageformat = ImageFormat.Bmp;
                    switch (format)
                    {
                        case VFImageFormat.BMP:
                            imageformat = ImageFormat.Bmp;
                            break;
                        case VFImageFormat.JPEG:
                            imageformat = ImageFormat.Jpeg;
                            break;
                        case VFImageFormat.PNG:
                            imageformat = ImageFormat.Png;
                            break;
                        case VFImageFormat.GIF:
                            imageformat = ImageFormat.Gif;
                            break;
                        case VFImageFormat.TIFF:
                            imageformat = ImageFormat.Tiff;
                            break;
                    }

                    Bitmap saveimage;
                    // Resizing needs the flag and both target sizes above zero. If either size is
                    // 0 the frame is saved at its native size.
                    if (this.Frame_Save_Resize && this.Frame_Save_Resize_Height > 0 && this.Frame_Save_Resize_Width > 0)
                    {
                        // The resized bitmap uses the default Bitmap pixel format, not the source
                        // frame's format.
                        resized = new Bitmap(this.Frame_Save_Resize_Width, this.Frame_Save_Resize_Height);

                        Graphics g = Graphics.FromImage(resized);

                        try
                        {
                            // Stretches the whole frame to the target size. Aspect ratio is not
                            // preserved, so 640×480 drawn into 200×200 is squashed.
                            g.DrawImage(sourceimage, 0, 0, this.Frame_Save_Resize_Width, this.Frame_Save_Resize_Height);
                        }
                        finally
                        {
                            if (g != null)
                            {
                                g.Dispose();
                            }
                        }

                        saveimage = resized;
                    }
                    else
                    {
                        saveimage = sourceimage;
                    }

                    // JPEG goes through an explicit encoder so `quality` can be applied. Every
                    // other format uses the plain Save overload.
                    if (format == VFImageFormat.JPEG)
                    {
                        ImageCodecInfo jpgEncoder = VisioForge.Shared.MFP.ImageHelper.GetEncoderInfo("image/jpeg");

                        var myEncoder = System.Drawing.Imaging.Encoder.Quality;

                        EncoderParameters parameters = new EncoderParameters(1);

                        try
                        {
                            // The int `quality` is passed as the JPEG quality level, which the
                            // encoder reads on the 0 to 100 scale.
                            var parameter = new EncoderParameter(myEncoder, quality);

                            parameters.Param[0] = parameter;

                            saveimage.Save(filename, jpgEncoder, parameters);
                        }
                        finally
                        {
                            if (parameters != null)
                            {
                                parameters.Dispose();
                            }
                        }
                    }
                    else
                    {
                        saveimage.Save(filename, imageformat);
                    }
                }
                finally
                {
                    // Both bitmaps are disposed whether or not the save succeeded.
                    if (image != null)
                    {
                        image.Dispose();
                    }

                    if (resized != null)
                    {
                        resized.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with the exception message and not rethrown, so callers
                // cannot tell whether the file was written.
                ClassLogger.Error("Frame save failed: " + ex.Message);
            }
        }
        #endregion

        #region Multiple video streams

        /// <summary>
        /// Adds the multiple video streams slave mapping
        /// </summary>
        /// <param name="streamIndex">Stream index</param>
        /// <param name="screenHandle">Screen handle</param>
        /// <param name="screenWidth">Screen width</param>
        /// <param name="screenHeight">Screen height</param>
        [MethodImpl(MethodImplOptions.NoInlining)] public void Multiple_Video_Streams_Mappings_Add(int streamIndex, IntPtr screenHandle, int screenWidth, int screenHeight)
        {
            // Appends without checking for duplicates, so adding the same stream index twice
            // stores two mappings.
            _videoStreamsMaps.Add(new MultipleVideoStreamsMap(streamIndex, screenHandle, screenWidth, screenHeight));
        }

        /// <summary>
        /// Clears the multiple video streams slave mappings
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void Multiple_Video_Streams_Mappings_Clear()
        {
            // Removes every stored stream-to-screen mapping at once.
            _videoStreamsMaps.Clear();
        }

        #endregion
    }
}
