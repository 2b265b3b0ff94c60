/*
 * Starts an already built DirectShow filter graph, then brings up the outputs that depend on it
 * running, handles graph events and wires tee filters to renderers. StartDelayed and
 * StartDelayedAsync both go through StartGraph. StartGraph prepares the pipe outputs before the
 * graph runs, and starts the external encoders, the bridge encoder and the status change only
 * after a successful run. The DirectShow event handler resizes the main renderer when an IP grab
 * source reports a new video size. ConfigureMultiscreen and ConnectAudioRenderer share
 * filterGraph, the tee filters and dsMainScreen, and release each COM pin reference once its
 * connection is made.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Main User Control for audio and video capture.
    /// </summary>
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        /// <summary>
        /// Starts capture delayed.
        /// </summary>
        public void StartDelayed()
        {
            // Runs on the caller's thread. If the media control was never built, StartGraph
            // returns silently, so the caller gets no error.
            this.StartGraph();
        }

        /// <summary>
        /// Starts capture delayed asynchronous.
        /// </summary>
        /// <returns>Task.</returns>
        public Task StartDelayedAsync()
        {
            // Queues StartDelayed on the thread pool, so any exception thrown while starting the
            // graph surfaces through the returned task.
            return Task.Run(StartDelayed);
        }

        private void StartGraph()
        {
            // This is the E_OUTOFMEMORY HRESULT as a signed int. unchecked is needed because
            // 0x8007000E is larger than int.MaxValue.
            const int outOfMemory = unchecked((int)0x8007000E);

            // check one more time
            if (mediaControl == null)
            {
                // Returning here leaves Status unchanged and starts no output.
                return;
            }

            if (ffmpegExePipeOutput != null)
            {
                // Pipe outputs are prepared before the graph runs, unlike the exe outputs, which
                // are started after it.
                ffmpegExePipeOutput.StartBeforeRun();
            }

            if (ffmpegExePipeStreamingOutput != null)
            {
                StartFFMPEGPipeBeforeRun(ffmpegExePipeStreamingOutput);
            }

            // run
            int hr = RunMediaControl(mediaControl);
            // Only negative HRESULTs are failures, so success codes such as S_FALSE, returned
            // while filters are still changing state, go on as a successful run.
            if (hr < 0)
            {
                // The code is written in hex, so -2147024882 is logged as 8007000E, which also
                // matches the out-of-memory check below.
                logger?.Error(
                    Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.Unable_to_run_filter_graph__Error_code
                    + hr.ToString("X", CultureInfo.InvariantCulture));

                if (hr == outOfMemory)
                {
                    logger?.Error("Out of memory! High resolution may require 1GB or more of free RAM.");
                }

                // After a failed run, Status is never set to Work and no encoder or watcher is
                // started.
                return;
            }

            logger?.Debug("Capture - Step 24");

            // A failure in the network source is only logged and does not stop the rest of the
            // start sequence.
            try
            {
                if (networkSourceWMV != null)
                {
                    StartNetworkSourceDirectCapture(networkSourceWMV);
                }
            }
            catch (Exception ex)
            {
                logger?.Error(ex.Message, ex);
            }

            logger?.Debug("Capture - Step 26");

            // With autostart, the output filename is stored in _separateCaptureFilename before the separate
            // capture starts on it.
            if (this.SeparateCapture_Enabled && bridgeCaptureMediaControl != null)
            {
                // The bridge path is taken only when a bridge media control exists. Otherwise an
                // enabled separate capture falls through to the exe MP4 check below.
                if (this.SeparateCapture_AutostartCapture)
                {
                    this._separateCaptureFilename = this.Output_Filename;
                    this.SeparateCapture_Start(Output_Filename);
                }
            }
            else if (this.SeparateCapture_Enabled
                     && (GetOutputFormat() == VFVideoCaptureOutputFormat.MP4_FFMPEG_EXE
                         || GetOutputFormat() == VFVideoCaptureOutputFormat.MP4_VLC_EXE))
            {
                // For the external-exe MP4 formats, no capture is started here. Only the filename
                // and the _separateCaptureActive flag are set.
                this._separateCaptureFilename = this.Output_Filename;
                this._separateCaptureActive = true;
            }

            logger?.Debug("Capture - Step 27");

            // External exe outputs start only after the graph is running, in the order ffmpeg,
            // VLC, ffmpeg streaming, VLC streaming.
            if (ffmpegExeOutput != null)
            {
                ffmpegExeOutput.Start();
            }

            if (vlcExeOutput != null)
            {
                vlcExeOutput.Start();
            }

            if (ffmpegExeStreamingOutput != null)
            {
                ffmpegExeStreamingOutput.Start();
            }

            if (vlcExeStreamingOutput != null)
            {
                vlcExeStreamingOutput.Start();
            }

            logger?.Debug("Capture - Step 28");

            // The bridge start runs only for an MP4 encoder configured to use the bridge.
            if (mp4Encoder != null && mp4Encoder.UseBridge)
            {
                mp4Encoder.BridgeStart();
            }

            logger?.Debug("Capture - Step 29");

            logger?.Debug(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.Run_was_successful);

            // Work is set even if the network source failed above, because that failure was
            // caught.
            Status = VFVideoCaptureStatus.Work;

            try
            {
                // write log
                if (Debug_Mode)
                {
                    // Replace collapses doubled backslashes in the resource file name before it is
                    // joined to Debug_Dir. A failure while saving is logged and does not undo the
                    // Work status.
                    var logFile = string.Concat(this.Debug_Dir, "\\", Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.grf_last.Replace("\\\\", "\\"));
                    SaveGraphFile(filterGraph, logFile);

                    logFile = this.Debug_Dir + "\\" + Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.log_last.Replace("\\\\", "\\");
                    SaveGraphAsText(filterGraph, logFile, logger);
                }
            }
            catch (Exception ex)
            {
                logger?.Error(ex.Message, ex);
            }

            logger?.Debug("Capture - Step 30");

            if (Audio_PlayAudio || Audio_RecordAudio)
            {
                // Otherwise the count keeps whatever value it already had.
                audioEffectsStreamsCount = 1;
            }

            if (Timeshift_Settings != null)
            {
                // Reads sbeEncoder's file name whenever timeshift settings exist.
                onTimeshiftFileCreate?.Invoke(this, new TimeshiftFileEventArgs(sbeEncoder.TimeshiftFilename));
            }

            // The disconnect watcher below applies only to IP capture and IP preview modes.
            if (Mode != VFVideoCaptureMode.IPCapture && Mode != VFVideoCaptureMode.IPPreview)
            {
                return;
            }

            if (IP_Camera_Source == null)
            {
                return;
            }

            // A zero or negative interval disables disconnect detection, so no watcher is created.
            if (!(GetIPCameraDisconnectEventInterval(IP_Camera_Source) > TimeSpan.Zero))
            {
                return;
            }

            // Replaces any earlier watcher reference with a new instance that uses the same
            // interval just checked.
            frameWatcher = new FrameWatcher
            {
                Interval = GetIPCameraDisconnectEventInterval(IP_Camera_Source)
            };

            frameWatcher.OnDisconnect += FrameWatcher_OnDisconnect;
        }

        private void FEventWorker_OnDSEventCode(object sender, DSEventCodeEventArgs e)
        {
            // Only IP grab and mixed modes react to size changes. Other modes skip straight to
            // debug logging.
            if (Mode == VFVideoCaptureMode.IPVideoCaptureGrab || Mode == VFVideoCaptureMode.IPVideoCaptureMixed)
            {
                if (e.EventCode == EventCode.VideoSizeChanged)
                {
                    // Param1 packs the size with width in the low word and height in the high
                    // word. For example, 0x01E00280 gives 640 by 480.
                    int param1 = IntPtrToInt(e.Param1);
                    uint width = GetLowWord((uint)param1);
                    uint height = GetHighWord((uint)param1);

                    inputVideoWidth = (int)width;
                    inputVideoHeight = (int)height;

                    dsMainScreen.VideoInWidth = inputVideoWidth;
                    dsMainScreen.VideoInHeight = inputVideoHeight;
                    // The new input size is stored in the shared fields and pushed to the main
                    // renderer so it can reconfigure within the running graph.
                    dsMainScreen.Update(filterGraph);
                }
            }

            // Events are logged only in debug mode. VideoSizeChanged is left out of the log.
            if (!Debug_Mode)
            {
                return;
            }

            if (e.EventCode != EventCode.VideoSizeChanged)
            {
                // For a code outside the EventCode enum, GetName returns null and the log shows an
                // empty name.
                var evName = Enum.GetName(typeof(EventCode), e.EventCode);
                logger?.Debug("DirectShow event: " + evName + ", " + e.Param1.ToString());
            }
        }

        #region Core functions

        #region Stream processing
        /// <summary>
        /// Returns 0 on success or the failing HRESULT from a connection. If the tee cannot
        /// initialize, it also returns 0 and connects no renderer.
        /// </summary>
        private int ConfigureMultiscreen(IPin videoOut)
        {
            TrackFeature("ConfigureMultiscreen", "Main");

            if (Video_Renderer == null)
            {
                // Default settings are created so the deinterlace values read in the loop below
                // always exist.
                Video_Renderer = new VideoRendererSettingsBase();
            }

            multiscreenInfTee = new DSInfTee(logger)
            {
                Name = "Screen Inf Tee"
            };

            if (multiscreenInfTee.Init(filterGraph) == false)
            {
                return 0;
            }

            // The upstream video pin feeds the tee input. A nonzero result stops all renderer
            // wiring.
            var hr = ConnectInfTeeIn(multiscreenInfTee, filterGraph, videoOut); // preview
            if (hr != 0)
            {
                logger?.Error((string)GetRendererInfTeeConnectErrorString());
                return hr;
            }

            IPin teeOutPin;
            IPin rendererInPin;

            // connect Inf Tee output to main video renderer
            multiscreenInfTee.GetOutPin(1, out teeOutPin);
            // The main screen takes tee output pin 1. Additional renderers take pin i + 2, so
            // renderer 0 uses pin 2 and renderer 1 uses pin 3.
            dsMainScreen.GetInPin(1, out rendererInPin);

            hr = filterGraph.Connect(teeOutPin, rendererInPin);
            if (hr != 0)
            {
                logger?.Error(Yvhy1V9XS29b4gJpIB.VjWYK5HMXtJ94eJJQv.Can_t_connect_main_video_renderer_to_Inf_Tee);
                return hr;
            }

            if (rendererInPin != null)
            {
                // Once connected, the graph holds its own references, so the pins obtained from
                // GetInPin and GetOutPin are released here.
                Marshal.ReleaseComObject(rendererInPin);
            }

            if (teeOutPin != null)
            {
                Marshal.ReleaseComObject(teeOutPin);
            }

            for (byte i = 0; i < multiscreenRenderers.Count; i++)
            {
                DSVideoRendererBase vr = multiscreenRenderers[i];

                if (vr is DSVideoRendererVMR9 vrVmr9)
                {
                    // Only VMR9 renderers receive the deinterlace settings. Other renderer types
                    // just get the input size.
                    vrVmr9.DeinterlaceVMR9Mode = Video_Renderer.Deinterlace;
                    vrVmr9.DeinterlaceVMR9UseDefault = this.Video_Renderer.UseDeinterlace;
                }

                vr.VideoInWidth = this.VideoInWidth;
                vr.VideoInHeight = VideoInHeight;

                // Each renderer must be initialized in the graph before its input pin can be
                // queried.
                vr.Init(filterGraph, 0); // init reference pin

                vr.GetInPin(1, out rendererInPin);
                multiscreenInfTee.GetOutPin(i + 2, out teeOutPin);

                hr = filterGraph.Connect(teeOutPin, rendererInPin);
                if (hr != 0)
                {
                    // The error names the zero-based index of the renderer that failed. Renderers
                    // after it are not connected.
                    logger?.Error(GetAdditionalRendererConnectErrorString() + i.ToString() + GetToInfTeeString());
                    return hr;
                }

                if (rendererInPin != null)
                {
                    Marshal.ReleaseComObject(rendererInPin);
                }

                if (teeOutPin != null)
                {
                    Marshal.ReleaseComObject(teeOutPin);
                }

                // Update runs after the connection so the renderer applies its size to the
                // connected stream.
                vr.Update(filterGraph);
            }

            return 0;
        }

        /// <summary>
        /// Source pin: SmartTee pin 2 when audioSmartTee exists. Otherwise audioInfTee pin 3 if it has
        /// more than three pins, else pin 2.
        /// </summary>
        private void ConnectAudioRenderer()
        {
            TrackFeature("ConnectAudioRenderder", "Main");

            if (audioSmartTee != null)
            {
                // connect SmartTee to audio renderer
                if (audioOutputPin != null)
                {
                    // The previous pin is released before GetOutPin overwrites the field, so its
                    // reference is not lost.
                    Marshal.ReleaseComObject(audioOutputPin);
                    audioOutputPin = null;
                }

                audioSmartTee.GetOutPin(2, out this.audioOutputPin); // SmartTee preview pin is 2
            }
            else
            {
                if (audioInfTee != null)
                {
                    // connect video renderer to audio renderer
                    if (audioOutputPin != null)
                    {
                        ReleaseComObject(audioOutputPin);
                        audioOutputPin = null;
                    }

                    // For example, a tee reporting four pins gives its audio via pin 3, while one
                    // reporting three pins uses pin 2.
                    if (audioInfTee.PinsCount() > 3)
                    {
                        audioInfTee.GetOutPin(3, out audioOutputPin);
                    }
                    else
                    {
                        audioInfTee.GetOutPin(2, out audioOutputPin);
                    }
                }
            }

            // A failed connection is only logged. The method returns nothing, so the caller cannot
            // detect it.
            if (ConnectSimpleFilterIn(audioRenderer, filterGraph, audioOutputPin, false, false, null) != 0)
            {
                logger?.Error("Unable to connect audio renderer.");
            }

            if (audioOutputPin != null)
            {
                // The field is reset to null after release, so a later call does not release the
                // same pin twice.
                ReleaseComObject(audioOutputPin);
                audioOutputPin = null;
            }
        }
        #endregion
        #endregion
    }
}
