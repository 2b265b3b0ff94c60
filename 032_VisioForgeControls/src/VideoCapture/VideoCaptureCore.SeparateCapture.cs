/*
 * Starts, stops and pauses a second recording to a file alongside the main capture session, with
 * async wrappers that run the synchronous methods on the thread pool. Start first points the file
 * writer or muxer that matches the current mode and output format at the new file. It then either
 * runs the existing bridge capture graph or, in GMF mode, rebuilds and bridges it, and finally
 * does format-specific work such as starting the encoder or raising the started event. Stop and
 * Pause take the same two branches: the media control when it exists, otherwise the GMF encoder.
 * All three share the stored filename and the active and paused flags with the rest of the class,
 * and each logs and returns false on any caught exception.
 */
using System;
using System.Globalization;
using System.Management;
using System.Threading.Tasks;
using VisioForge.Controls.VideoCapture;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared;
using DirectShowLib;
using VisioForge.Types;
using VisioForge.Tools.TagLib;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        #region Separate capture

        /// <summary>
        /// Run separate file capture.
        /// </summary>
        public bool SeparateCapture_Start(string filename)
        {
            TrackFeature("Start", "SeparateCapture");

            // An empty name is rejected before anything else, so the stored filename is left
            // untouched and the enabled check never runs.
            if (string.IsNullOrEmpty(filename))
            {
                this.logger?.Error("Output file is null or empty for SeparateCapture_Start call.");
                return false;
            }

            // The name is stored before the enabled check, so it is kept even when the call
            // returns false; Stop later uses it for the stopped event and for writing tags.
            this._separateCaptureFilename = filename;

            try
            {
                // When separate capture is disabled the call returns false without logging
                // anything.
                if (!SeparateCapture_Enabled)
                {
                    return false;
                }

                // Marks capture active before any writer is touched; Stop clears this flag.
                this._separateCaptureActive = true;
                int hr = 0;

                // Each mode that has its own file writer gets that writer renamed to the new file;
                // modes not listed here rename nothing and go straight on to the graph step.
                switch (this.Mode)
                {
                    case VFVideoCaptureMode.VFVideoCaptureSample:

                        this._sampleFileWriter.ChangeFilename(filename);

                        break;

                    case VFVideoCaptureMode.VFVideoCaptureVideoCaptured:

                        this._videoCapturedFileWriter.ChangeFilename(filename);

                        break;

                    case VFVideoCaptureMode.VideoPreviewDV:
                    case VFVideoCaptureMode.VideoCaptureDVPreview:

                        this._dvFileWriter.ChangeFilename(filename);

                        break;

                    case VFVideoCaptureMode.VideoCaptureVWPreview:

                        this._vwFileWriter.ChangeFilename(filename);

                        break;

                    case VFVideoCaptureMode.VideoCaptureVMR7Preview:

                        this._vmr7FileWriter.ChangeFilename(filename);

                        break;

                    case VFVideoCaptureMode.VideoCaptureVMR9Preview:
                    case VFVideoCaptureMode.VideoCaptureEVRPreview:
                    case VFVideoCaptureMode.VideoCapture:
                        // In these modes the output format picks the muxer to rename. MULTIPLEXER,
                        // WMV_ASF_MERGE, ASF and AUDIO_FFMPEG rename nothing, and any other format
                        // throws, which the outer catch turns into a logged false return.
                        switch (this.SeparateCapture_OutputFormat)
                        {
                            case VFVideoCaptureOutputFormat.MKV:
                            case VFVideoCaptureOutputFormat.MKV_INTERNAL:
                            case VFVideoCaptureOutputFormat.MKV_INTERNAL_RECURSIVE:

                                this._mkvMuxer.ChangeFilename(filename);
                                break;

                            case VFVideoCaptureOutputFormat.MP4_MJPEG:
                            case VFVideoCaptureOutputFormat.MP4_UNCOMPRESSED:

                                this._mp4Muxer.ChangeFilename(filename);
                                break;

                            case VFVideoCaptureOutputFormat.AVI_INTERNAL:
                            case VFVideoCaptureOutputFormat.AVI_INTERNAL_RECURSIVE:

                                this._aviMuxer.ChangeFilename(filename);
                                break;

                            case VFVideoCaptureOutputFormat.MULTIPLEXER:

                                break;

                            case VFVideoCaptureOutputFormat.MP4_INTERNAL:

                                this._mp4InternalMuxer.ChangeFilename(filename);
                                break;

                            case VFVideoCaptureOutputFormat.WMV_ASF_MERGE:
                            case VFVideoCaptureOutputFormat.ASF:
                            case VFVideoCaptureOutputFormat.AUDIO_FFMPEG:
                                break;

                            default:
                                throw new ArgumentOutOfRangeException("Unsupported video format for separate capture.");
                        }

                        break;
                }

                // When a bridge capture graph already exists it is run again, except for the four
                // formats listed here, which skip the run.
                if (this.bridgeCaptureMediaControl != null)
                {
                    var format = this.SeparateCapture_OutputFormat;
                    if (format != VFVideoCaptureOutputFormat.MULTIPLEXER && format != VFVideoCaptureOutputFormat.MP4_INTERNAL && format != VFVideoCaptureOutputFormat.MKV_INTERNAL && format != VFVideoCaptureOutputFormat.MKV_INTERNAL_RECURSIVE)
                    {
                        hr = bridgeCaptureMediaControl.Run();

                        // In GMF mode the running graph is then bridged, as Resume does.
                        if (this.SeparateCapture_GMFMode && this.bridgeController.BridgeGraphs(this.gmfBridgeSink.Filter, this.gmfBridgeSource.Filter) != 0)
                        {
                            this.logger?.Error(Resources.Resources.Unable_to_bridge_graphs_in_GMF);
                        }
                    }
                }
                else // GMF mode
                {
                    // Without a media control, GMF mode rebuilds the bridge capture graph in a
                    // fixed order: remove all filters, clear the bridge source, add the capture
                    // part, then attach video and audio outputs, all before the graphs are
                    // bridged.
                    if (this.SeparateCapture_GMFMode)
                    {
                        try
                        {
                            if (this.bridgeCaptureGraph != null)
                            {
                                VisioForge.Shared.MFP.MFP.DSRemoveAllFilters(this.bridgeCaptureGraph);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure to empty the old graph is only logged, so the rebuild
                            // still goes ahead.
                            this.logger?.Error(ex.Message, ex);
                        }

                        this.gmfBridgeSource.Clear(null);

                        this.SeparateCaptureAddBridgeCapturePart();

                        SeparateCaptureBridgeGetVideoOutput();

                        SeparateCaptureBridgeGetAudioOutput();

                        // Start GMF graph
                        if (this.bridgeController.BridgeGraphs(this.gmfBridgeSink.Filter, this.gmfBridgeSource.Filter) != 0)
                        {
                            this.logger?.Error(Resources.Resources.Unable_to_bridge_graphs_in_GMF);
                            return false;
                        }

                        // A failed run is logged and ends the call with a false return.
                        hr = this.bridgeController.Run();
                        // A negative HRESULT means failure and is printed through the X8 hex
                        // format, so hr = -2147467259 is logged as HRESULT=80004005.
                        if (hr < 0)
                        {
                            this.logger?.Error(Resources.Resources.Unable_to_run_GMF_graph +
                                " HRESULT=" + hr.ToString("X8", CultureInfo.InvariantCulture));
                            return false;
                        }
                    }
                }

                // Format-specific work after the graph step: WMV_ASF_MERGE adds the FFmpeg video
                // output for the file, and the MKV formats start the encoder when there is one.
                // Only MP4_INTERNAL raises the started event in this method.
                switch (this.SeparateCapture_OutputFormat)
                {
                    case VFVideoCaptureOutputFormat.WMV_ASF_MERGE:
                        AddFFMPEGVideo(filename);
                        break;
                    case VFVideoCaptureOutputFormat.MKV:
                    case VFVideoCaptureOutputFormat.MKV_INTERNAL:
                    case VFVideoCaptureOutputFormat.MKV_INTERNAL_RECURSIVE:
                        if (this.mfEncoder != null)
                        {
                            this.mfEncoder.SeparateCaptureStart(filename);
                        }

                        break;
                    case VFVideoCaptureOutputFormat.MP4_INTERNAL:
                        if (this._separateCaptureStarted != null)
                        {
                            this._separateCaptureStarted(this, new SeparateCaptureFileEventArgs(_separateCaptureFilename));
                        }

                        break;
                }

                // AUDIO_FFMPEG adds its audio output only after the graph step has finished.
                if (this.SeparateCapture_OutputFormat == VFVideoCaptureOutputFormat.AUDIO_FFMPEG)
                {
                    AddFFMPEGAudio();
                }

                return true;
            }
            catch (Exception ex)
            {
                // The exception message is appended to the fixed text, and the method then falls
                // through to the false return below.
                this.logger?.Error(Resources.Resources.Unable_to_start_separate_capture + ". " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Stop separate file capture (async).
        /// </summary>
        /// <returns>Returns <b>true</b> if capture is stopped; <b>false</b> if some error is occured.</returns>
        public Task<bool> SeparateCapture_StopAsync()
        {
            // Task.Run executes the synchronous stop on a thread-pool thread; the task's result is
            // that method's return value.
            return Task.Run(SeparateCapture_Stop);
        }

        /// <summary>
        /// Stop separate file capture.
        /// </summary>
        /// <returns>Returns <b>true</b> if capture is stopped; <b>false</b> if some error is occured.</returns>
        public bool SeparateCapture_Stop()
        {
            TrackFeature("Stop", "SeparateCapture");

            try
            {
                if (!SeparateCapture_Enabled)
                {
                    return false;
                }

                // The active flag is cleared before any stop attempt, so it reads false even if
                // stopping later throws.
                this._separateCaptureActive = false;
                var hr = 0;

                if (this.bridgeCaptureMediaControl != null)
                {
                    // A non-zero HRESULT is only logged; the method still raises the stopped event
                    // and returns true.
                    hr = bridgeCaptureMediaControl.Stop();
                    if (hr != 0)
                    {
                        this.logger?.Error("dsSeparateCaptureMediaControl: unable to stop. hr=0x" + hr.ToString("x8", CultureInfo.InvariantCulture));
                    }

                    // For AUDIO_FFMPEG the graph state is queried with a zero timeout and, if that
                    // call succeeds, Stop is issued a second time; a failure of either call is
                    // only logged.
                    if (this.SeparateCapture_OutputFormat == VFVideoCaptureOutputFormat.AUDIO_FFMPEG)
                    {
                        FilterState filterState;

                        hr = this.bridgeCaptureMediaControl.GetState(0, out filterState);
                        if (hr == 0)
                        {
                            hr = this.bridgeCaptureMediaControl.Stop();
                        }

                        if (hr != 0)
                        {
                            this.logger?.Error("dsSeparateCaptureMediaControl: unable to stop. hr=0x" + hr.ToString("x8", CultureInfo.InvariantCulture));
                        }

                    }

                    // The stopped event carries the filename stored by Start.
                    if (this._separateCaptureStopped != null)
                    {
                        this._separateCaptureStopped(this, new SeparateCaptureFileEventArgs(_separateCaptureFilename));
                    }

                    if (this.Tags != null)
                    {
                        // Tags are written into the finished file only for these container
                        // formats; plain MKV, MULTIPLEXER, ASF and the FFmpeg formats get no tags
                        // here.
                        if (this.SeparateCapture_OutputFormat == VFVideoCaptureOutputFormat.MP4_INTERNAL ||
                            this.SeparateCapture_OutputFormat == VFVideoCaptureOutputFormat.MKV_INTERNAL ||
                            this.SeparateCapture_OutputFormat == VFVideoCaptureOutputFormat.MKV_INTERNAL_RECURSIVE ||
                            this.SeparateCapture_OutputFormat == VFVideoCaptureOutputFormat.MP4_MJPEG ||
                            this.SeparateCapture_OutputFormat == VFVideoCaptureOutputFormat.MP4_UNCOMPRESSED ||
                            this.SeparateCapture_OutputFormat == VFVideoCaptureOutputFormat.AVI_INTERNAL ||
                            this.SeparateCapture_OutputFormat == VFVideoCaptureOutputFormat.AVI_INTERNAL_RECURSIVE)
                        {
                            VFTagLibHelper.WriteTags(this.Tags, this._separateCaptureFilename, null);
                        }
                    }
                }
                else if (this.SeparateCapture_GMFMode)
                {
                    // In GMF mode with no encoder nothing is stopped and no stopped event is
                    // raised, yet the method still returns true.
                    if (this.mfEncoder != null)
                    {
                        this.mfEncoder.SeparateCaptureStop();

                        if (this._separateCaptureStopped != null)
                        {
                            this._separateCaptureStopped(this, new SeparateCaptureFileEventArgs(_separateCaptureFilename));
                        }

                        if (this.Tags != null)
                        {
                            if (this.SeparateCapture_OutputFormat == VFVideoCaptureOutputFormat.MP4_INTERNAL ||
                                this.SeparateCapture_OutputFormat == VFVideoCaptureOutputFormat.MKV_INTERNAL ||
                                this.SeparateCapture_OutputFormat == VFVideoCaptureOutputFormat.MKV_INTERNAL_RECURSIVE ||
                                this.SeparateCapture_OutputFormat == VFVideoCaptureOutputFormat.MP4_MJPEG ||
                                this.SeparateCapture_OutputFormat == VFVideoCaptureOutputFormat.MP4_UNCOMPRESSED ||
                                this.SeparateCapture_OutputFormat == VFVideoCaptureOutputFormat.AVI_INTERNAL ||
                                this.SeparateCapture_OutputFormat == VFVideoCaptureOutputFormat.AVI_INTERNAL_RECURSIVE)
                            {
                                VFTagLibHelper.WriteTags(this.Tags, this._separateCaptureFilename, null);
                            }
                        }
                    }
                }

                return true;
            }
            catch
            {
                // Only a fixed message is logged here; the exception itself is not recorded.
                this.logger?.Error(Resources.Resources.Unable_to_stop_separate_capture);
            }

            return false;
        }

        /// <summary>
        /// Pause separate file capture (async).
        /// </summary>
        /// <returns>Returns <b>true</b> if capture is paused; <b>false</b> if some error is occured.</returns>
        public Task<bool> SeparateCapture_PauseAsync()
        {
            // Runs the synchronous pause on a thread-pool thread and returns its result as the
            // task's result.
            return Task.Run(SeparateCapture_Pause);
        }

        /// <summary>
        /// Pause separate file capture.
        /// </summary>
        /// <returns>Returns <b>true</b> if capture is paused; <b>false</b> if some error is occured.</returns>
        public bool SeparateCapture_Pause()
        {
            TrackFeature("Pause", "SeparateCapture");

            try
            {
                if (!SeparateCapture_Enabled)
                {
                    return false;
                }

                if (this.bridgeCaptureMediaControl != null)
                {
                    // The return value of Pause is not checked. The paused flag is set either way,
                    // and passing null for both ends of BridgeGraphs removes the current bridge
                    // link.
                    this.bridgeCaptureMediaControl.Pause();

                    this._separateCapturePaused = true;

                    this.bridgeController.BridgeGraphs(null, null);

                    return true;
                }

                // In GMF mode only the three MKV formats can pause; any other format falls through
                // to a false return.
                if (SeparateCapture_GMFMode)
                {
                    if (this.SeparateCapture_OutputFormat == VFVideoCaptureOutputFormat.MKV ||
                        this.SeparateCapture_OutputFormat == VFVideoCaptureOutputFormat.MKV_INTERNAL ||
                        this.SeparateCapture_OutputFormat == VFVideoCaptureOutputFormat.MKV_INTERNAL_RECURSIVE)
                    {
                        // With no encoder the null-conditional call yields null, and null == 0 is
                        // false, so the result is false; otherwise an encoder result of 0 means
                        // success.
                        var res = this.mfEncoder?.SeparateCapturePause();

                        return res == 0;
                    }
                }
            }
            catch
            {
                this.logger?.Error(Resources.Resources.Unable_to_pause_separate_capture);
            }

            return false;
        }

        /// <summary>
        /// Resume separate file capture (async).
        /// </summary>
        /// <returns>Returns <b>true</b> if capture is resumed; <b>false</b> if some error is occured.</returns>
        public Task<bool> SeparateCapture_ResumeAsync()
        {
            // Runs the synchronous resume on a thread-pool thread and returns its result as the
            // task's result.
            return Task.Run(SeparateCapture_Resume);
        }
        #endregion
    }
}
