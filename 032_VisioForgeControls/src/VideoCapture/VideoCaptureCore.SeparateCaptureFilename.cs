/*
 * Resumes a paused separate capture and switches the separate-capture output to a new file while
 * the rest of the capture keeps going, plus a handler that fills custom-source video frames.
 * Resume takes a GMF branch or a DirectShow branch depending on SeparateCapture_GMFMode. A
 * filename change can be queued through parentControl, run on the thread pool or run inline, and
 * every route ends in SeparateCapture_ChangeFilenameOnTheFlyInternal. That method shares
 * _separateCaptureFilename, bridgeCaptureMediaControl, bridgeController, the gmfBridge sink and
 * source, and the per-format encoders with the rest of the class.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using VisioForge.Shared;
using DirectShowLib;
using VisioForge.Tools.TagLib;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        /// <summary>
        /// Resume separate capture.
        /// </summary>
        public bool SeparateCapture_Resume()
        {
            TrackFeature("Resume", "SeparateCapture");

            var result = false;

            // In GMF mode the bridge graph is used when bridgeCaptureMediaControl exists.
            // Otherwise only MP4_HW and MPEG_TS can resume, through mfEncoder.
            if (SeparateCapture_GMFMode)
            {
                try
                {
                    if (SeparateCapture_Enabled && bridgeCaptureMediaControl != null)
                    {
                        // The paused flag is cleared before Run. A nonzero result from Run or
                        // BridgeGraphs is only logged, so result still becomes true.
                        _separateCapturePaused = false;

                        if (bridgeCaptureMediaControl.Run() != 0)
                        {
                            logger?.Error(Resources.Resources.Unable_to_run_GMF_graph);
                        }

                        // The sink and source are bridged again only after the graph has been told
                        // to run.
                        if (bridgeController.BridgeGraphs(gmfBridgeSink.Filter, gmfBridgeSource.Filter) != 0)
                        {
                            logger?.Error(Resources.Resources.Unable_to_bridge_graphs_in_GMF);
                        }

                        result = true;
                    }
                    else if (SeparateCapture_Enabled &&
                        (GetOutputFormat() == VFVideoCaptureOutputFormat.MP4_HW || GetOutputFormat() == VFVideoCaptureOutputFormat.MPEG_TS))
                    {
                        if (mfEncoder != null)
                        {
                            // Success means SeparateCaptureResume returned 0. Any other value
                            // gives false.
                            result = mfEncoder.SeparateCaptureResume() == 0;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
                catch
                {
                    // Any exception in the GMF branch is logged and turned into a false result.
                    logger?.Error(Resources.Resources.Unable_to_resume_separate_capture);

                    result = false;
                }

                return result;
            }
            else // DirectShow
            {
                // The DirectShow branch only runs the graph again and does not call BridgeGraphs.
                try
                {
                    if (this.SeparateCapture_Enabled && bridgeCaptureMediaControl != null)
                    {
                        _separateCapturePaused = false;

                        var hr = bridgeCaptureMediaControl.Run();
                        if (hr != 0)
                        {
                            logger?.Error(Resources.Resources.Unable_to_run_graph);
                        }

                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                catch
                {
                    logger?.Error(Resources.Resources.Unable_to_resume_separate_capture);

                    result = false;
                }

                return result;
            }
        }

        /// <summary>
        /// This is the action queued by SeparateCapture_ChangeFilenameOnTheFly. In asyncMode the
        /// task is started and not awaited, so the bool result is dropped on both paths.
        /// </summary>
        private void SeparateCaptureDelegateMethod(string filename)
        {
            if (asyncMode)
            {
                Task.Run(() => this.SeparateCapture_ChangeFilenameOnTheFlyInternal(filename));
            }
            else
            {
                this.SeparateCapture_ChangeFilenameOnTheFlyInternal(filename);
            }
        }

        /// <summary>
        /// Change separate capture output file on the fly.
        /// </summary>
        /// <param name="filename">New filename.</param>
        public bool SeparateCapture_ChangeFilenameOnTheFly(string filename)
        {
            // When parentControl is set, the change is only queued and true is returned at once, so
            // the caller never sees whether the switch itself succeeded.
            if (parentControl != null)
            {
                // EventWorkerTask gets parentControl, the delegate and the filename as separate
                // arguments.
                EventWorkerTask(
                       parentControl,
                       new Action<string>(SeparateCaptureDelegateMethod),
                       filename);

                return true;
            }
            else
            {
                return SeparateCapture_ChangeFilenameOnTheFlyInternal(filename);
            }
        }

        /// <summary>
        /// Change separate capture output file on the fly.
        /// </summary>
        /// <param name="filename">New filename.</param>
        public Task<bool> SeparateCapture_ChangeFilenameOnTheFlyAsync(string filename)
        {
            // Runs the switch on the thread pool directly and does not go through the parentControl
            // queue.
            return Task.Run(() => SeparateCapture_ChangeFilenameOnTheFlyInternal(filename));
        }

        /// <summary>
        /// Order matters: validate, probe the new path, clear the bridge and stop bridgeCaptureMediaControl,
        /// report the old file as finished, point the writer at the new file, run and rebridge,
        /// report the new file, then tag the finished file.
        /// </summary>
        private bool SeparateCapture_ChangeFilenameOnTheFlyInternal(string filename)
        {
            TrackFeature("ChangeFileName", "SeparateCapture");

            // This check runs before any state changes, so a rejected name leaves
            // _separateCaptureFilename untouched.
            if (string.IsNullOrEmpty(filename))
            {
                logger?.Error("Output file is null or empty for SeparateCapture_Start call.");

                return false;
            }

            var previousFilename = _separateCaptureFilename;
            // The new name is stored before the Enabled check. When separate capture is disabled,
            // the call keeps the name and returns true without touching any graph.
            _separateCaptureFilename = filename;

            try
            {
                if (!this.SeparateCapture_Enabled)
                {
                    return true;
                }

                // The writability probe runs only in the six preview modes listed here.
                if (Mode == VFVideoCaptureMode.VideoPreview ||
                    Mode == VFVideoCaptureMode.AudioPreview ||
                    Mode == VFVideoCaptureMode.ScreenPreview ||
                    Mode == VFVideoCaptureMode.IPPreview ||
                    Mode == VFVideoCaptureMode.BDAPreview ||
                    Mode == VFVideoCaptureMode.NDIPreview)
                {
                    // Any existing file at the new path is deleted before the probe. It stays
                    // deleted even if the probe then fails.
                    if (File.Exists(filename))
                    {
                        File.Delete(filename);
                    }

                    try
                    {
                        // The directory is created only when the name contains a backslash. A path
                        // that uses only forward slashes skips this step.
                        if (_separateCaptureFilename.Contains("\\"))
                        {
                            var path = Path.GetDirectoryName(_separateCaptureFilename);
                            if (!string.IsNullOrEmpty(path))
                            {
                                Directory.CreateDirectory(path);
                            }
                        }

                        // A text line is written to prove the location can be created and written.
                        // The probe file is removed again below.
                        var sw = new FileInfo(filename).CreateText();
                        sw.WriteLine("sample text");
                        sw.Close();
                    }
                    catch
                    {
                        logger?.Error(Resources.Resources.Unable_to_create_output_file);

                        // On probe failure the previous name is restored, so the stored name still
                        // matches the file being written.
                        _separateCaptureFilename = previousFilename;
                        return false;
                    }

                    if (File.Exists(filename))
                    {
                        File.Delete(filename);
                    }
                }

                if (bridgeCaptureMediaControl != null)
                {
                    // The bridge is cleared before bridgeCaptureMediaControl stops and set again only after it
                    // runs at the end; a failure here is logged and the switch goes on.
                    if (bridgeController.BridgeGraphs(null, null) != 0)
                    {
                        logger?.Error(Resources.Resources.Unable_to_bridge_graphs_in_GMF);
                    }

                    // GetState is called with a timeout of 0. The graph is stopped only if it
                    // reports Running or Paused.
                    bridgeCaptureMediaControl.GetState(0, out FilterState state);
                    if (state == FilterState.Running || state == FilterState.Paused)
                    {
                        bridgeCaptureMediaControl.Stop();
                    }
                }

                // The stopped event carries the name that was in use before this call.
                _separateCaptureStopped?.Invoke(this, new SeparateCaptureFileEventArgs(previousFilename));

                _separateCaptureFilename = filename;

                // These formats switch inside mfEncoder, and the call does nothing when it is
                // null.
                if (GetOutputFormat() == VFVideoCaptureOutputFormat.MP4_HW ||
                    GetOutputFormat() == VFVideoCaptureOutputFormat.MPEG_TS ||
                    GetOutputFormat() == VFVideoCaptureOutputFormat.MOV)
                {
                    // For MP4_HW, MPEG_TS and MOV, nothing is stopped or rebuilt beyond the bridge
                    // graph handling above.
                    mfEncoder?.ChangeFilename(filename);
                }
                else if (GetOutputFormat() == VFVideoCaptureOutputFormat.FFMPEG_DLL)
                {
                    // FFMPEG_DLL cannot just be renamed. The bridge capture part is rebuilt and
                    // the encoder is reset and given the new file.
                    try
                    {
                        if (bridgeCaptureGraph != null)
                        {
                            // A failure while removing filters is only logged, and the rebuild
                            // continues.
                            VisioForge.Shared.MFP.MFP.DSRemoveAllFilters(bridgeCaptureGraph);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger?.Error(ex.Message, ex);
                    }

                    // The old bridge source is cleared, released and disposed before
                    // SeparateCaptureAddBridgeCapturePart runs.
                    gmfBridgeSource.Clear(null);
                    gmfBridgeSource.Release();
                    gmfBridgeSource.Dispose();

                    this.SeparateCaptureAddBridgeCapturePart();
                    this.SeparateCaptureBridgeGetVideoOutput();
                    this.SeparateCaptureBridgeGetAudioOutput();

                    ffmpegEncoder.ClearDLLCache();
                    ffmpegEncoder.Reset();

                    this.AddFFMPEGVideo(filename);

                    // Audio is added to the new FFmpeg output only when Audio_RecordAudio is set.
                    if (this.Audio_RecordAudio)
                    {
                        this.AddFFMPEGAudio();
                    }
                }
                else
                {
                    switch (GetOutputFormat())
                    {
                        case VFVideoCaptureOutputFormat.AVI:
                            aviEncoder.ChangeFilename(filename);
                            break;
                        case VFVideoCaptureOutputFormat.WMV:
                        case VFVideoCaptureOutputFormat.WMA:
                            wmvEncoder.ChangeFilename(filename);
                            break;
                        case VFVideoCaptureOutputFormat.DV:
                            dvEncoder.ChangeFilename(filename);
                            break;
                        case VFVideoCaptureOutputFormat.MKV:
                            // MKV is switched through aviEncoder, the same writer AVI uses.
                            aviEncoder.ChangeFilename(filename);
                            break;
                        case VFVideoCaptureOutputFormat.PCM_ACM:
                            acmEncoder.ChangeFilename(filename);
                            break;
                        case VFVideoCaptureOutputFormat.MP3:
                            lameFileWriter.ChangeFilename(filename);
                            break;
                        case VFVideoCaptureOutputFormat.Custom:
                            customEncoder.ChangeFilename(filename);
                            break;
                        case VFVideoCaptureOutputFormat.WebM:
                            webMEncoder.ChangeFilename(filename);
                            break;
                        case VFVideoCaptureOutputFormat.MP4_CUDA:
                            mp4CudaEncoder.ChangeFilename(filename);
                            break;
                        case VFVideoCaptureOutputFormat.MP4:
                            // Only mp4Encoder is null-checked. A null writer in any other case
                            // throws NullReferenceException, which reaches the outer catch and
                            // returns false.
                            mp4Encoder?.ChangeFilename(filename);
                            break;
                        case VFVideoCaptureOutputFormat.AnimatedGIF:
                            gifEncoder.ChangeFilename(filename);
                            break;
                        default:
                            // Throwing here lands in the catch below, so the call returns false
                            // after bridgeCaptureMediaControl has already stopped and the old file has been
                            // reported as finished.
                            throw new ArgumentOutOfRangeException("Unsupported video format for separate capture.");
                    }
                }

                if (bridgeCaptureMediaControl != null)
                {
                    // The return value of Run is not checked here. Rebridging follows Run,
                    // matching the order in Resume.
                    bridgeCaptureMediaControl.Run();

                    if (bridgeController.BridgeGraphs(gmfBridgeSink.Filter, gmfBridgeSource.Filter) != 0)
                    {
                        logger?.Error(Resources.Resources.Unable_to_bridge_graphs_in_GMF);
                    }
                }

                // At this point _separateCaptureFilename equals filename, so the started event
                // reports the new file.
                _separateCaptureStarted?.Invoke(this, new SeparateCaptureFileEventArgs(_separateCaptureFilename));

                // This mode list also includes CustomPreview, DecklinkSourcePreview and
                // MultiScreenPreview, which the probe list above does not.
                if (this.Tags != null &&
                    (Mode == VFVideoCaptureMode.VideoPreview ||
                    Mode == VFVideoCaptureMode.AudioPreview ||
                    Mode == VFVideoCaptureMode.ScreenPreview ||
                    Mode == VFVideoCaptureMode.IPPreview ||
                    Mode == VFVideoCaptureMode.BDAPreview ||
                    Mode == VFVideoCaptureMode.CustomPreview ||
                    Mode == VFVideoCaptureMode.DecklinkSourcePreview ||
                    Mode == VFVideoCaptureMode.MultiScreenPreview ||
                    Mode == VFVideoCaptureMode.NDIPreview))
                {
                    // Tags go to previousFilename, the file that was just closed, not to the new
                    // one.
                    VFTagLibHelper.WriteTags(this.Tags, previousFilename, null);
                }

                return true;
            }
            catch
            {
                // If this catch is reached after the graph was stopped, it is not run again.
                // _separateCaptureFilename keeps the new name here, unlike on a probe failure.
                logger?.Error(Resources.Resources.Unable_to_change_file_name_for_separate_capture);
            }

            return false;
        }

        /// <summary>
        /// Each call fills e.Frame from the custom source interface and then sets e.UpdateData to
        /// true.
        /// </summary>
        private void CustomSourceInterface_OnVideoFrameBuffer(object sender, VideoFrameBufferEventArgs e)
        {
            this.Custom_Source.SourceInterface.VideoFillBuffer(e.Frame);
            e.UpdateData = true;
        }
    }
}
