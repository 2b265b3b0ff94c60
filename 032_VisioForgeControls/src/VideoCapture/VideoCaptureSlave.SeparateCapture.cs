/*
 * Drives a separate recording on top of a running capture graph. It can start, stop, pause and
 * resume that recording, and it can switch the output file while capture keeps going. It also
 * manages a list of GPU video effects. Start and Resume run m_mediaControl and, when start2 is
 * set, bridge the audio capture filter into bridgeSource through graphBridge; Stop and Pause take
 * that bridge down. The recording calls share SCFilename, videooutput, must_pause and
 * m_mediaControl, and file switches announce the old name through SeparateCapture_FileClosed and
 * the new one through SeparateCapture_FileCreated. The effect methods edit gpu.Effects and rebuild
 * the kernel only while Status is Work.
 */
namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.IO;

    using DirectShowLib;

    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.OpenCL;
    using VisioForge.Types;

    /// <summary>
    /// Slave class to display a video capture preview.
    /// </summary>
    public sealed partial class VideoCaptureSlave
    {
        /// <summary>
        /// Starts video writer for separate capture.
        /// </summary>
        /// @sa SeparateCapture_Stop, SeparateCapture_Enabled
        /// <returns><b>True</b> if successful, otherwise <b>false</b>.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SeparateCapture_Start()
        {
            this.LogCall("Start", "SeparateCapture");

            // SCFilename is taken from Output_Filename before any check, so it changes even when
            // the method then returns false; it is the name later reported by the FileCreated and
            // FileClosed events.
            this.SCFilename = this.Output_Filename;

            try
            {
                if (this.SeparateCapture_Enabled && this.m_mediaControl != null)
                {
                    // The flags are reset before the graph runs: writing is marked active and
                    // must_pause is cleared, so a recording started after a Pause begins unpaused.
                    this.videooutput = true;
                    this.startrec = 0;
                    this.must_pause = false;

                    // The writability probe runs only for these five capture modes; any other mode
                    // goes straight to running the graph without touching the output path.
                    if ((this.Mode == VFVideoCaptureMode.VideoCapture) ||
                        (this.Mode == VFVideoCaptureMode.AudioCapture) ||
                        (this.Mode == VFVideoCaptureMode.ScreenCapture) ||
                        (this.Mode == VFVideoCaptureMode.IPCapture) ||
                        (this.Mode == VFVideoCaptureMode.BDACapture))
                    {
                        // An existing file at the output path is deleted first, so the probe works
                        // on a newly created file.
                        if (File.Exists(this.Output_Filename))
                        {
                            File.Delete(this.Output_Filename);
                        }

                        // test write
                        try
                        {
                            // Creating the file and writing one line shows that the path can be
                            // written; any exception here returns false before the graph is run.
                            FileInfo fi = new FileInfo(this.Output_Filename);
                            StreamWriter writer = fi.CreateText();
                            writer.WriteLine("sample text");
                            writer.Close();
                        }
                        catch
                        {
                            logger.Error(ErrorMessages.VideoCaptureSlaveCantCreateOutputFile);
                            return false;
                        }

                        // The probe file is removed again so the writer starts on an empty path
                        // rather than on a file holding the test line.
                        if (File.Exists(this.Output_Filename))
                        {
                            File.Delete(this.Output_Filename);
                        }
                    }

                    // A nonzero HRESULT from Run is only logged: the method still bridges, raises
                    // FileCreated and returns true.
                    int hr = this.m_mediaControl.Run();
                    if (hr != 0)
                    {
                        logger.Error(ErrorMessages.VideoCaptureSlaveCantRunGraph + " HRESULT=" + hr);
                    }

                    // With start2 set, audio from audio_capture.Filter is fed into
                    // bridgeSource.Filter through graphBridge; a failed bridge is logged but does
                    // not change the result.
                    if (this.start2)
                    {
                        hr = this.graphBridge.BridgeGraphs(this.audio_capture.Filter, this.bridgeSource.Filter);
                        if (hr != 0)
                        {
                            logger.Error(ErrorMessages.CaptureDBG_CantConnectFilters);
                        }
                    }

                    // FileCreated carries SCFilename, which at this point equals Output_Filename.
                    if (this.SeparateCapture_FileCreated != null)
                    {
                        this.SeparateCapture_FileCreated(this, new SeparateCaptureFileEventArgs(this.SCFilename));
                    }

                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                // Exceptions from deleting, running or bridging end here; the message is logged
                // and false is returned.
                logger.Error(ErrorMessages.VideoCaptureSlaveCantStartCapture + ". " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Stops video writer for separate capture.
        /// </summary>
        /// @sa SeparateCapture_Start, SeparateCapture_Enabled
        /// <returns><b>True</b> if successful, otherwise <b>false</b>.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SeparateCapture_Stop()
        {
            this.LogCall("Stop", "SeparateCapture");
            try
            {
                // Returns false without stopping anything when separate capture is disabled or the
                // media control is missing.
                if (this.SeparateCapture_Enabled)
                {
                    if (this.m_mediaControl != null)
                    {
                        // videooutput is cleared before the bridge is dropped and the graph
                        // stopped, the reverse of the order used by SeparateCapture_Start.
                        this.videooutput = false;

                        if (this.start2)
                        {
                            // Passing null for both filters disconnects the audio bridge made in
                            // Start; a nonzero HRESULT is logged and the stop continues.
                            int hr = this.graphBridge.BridgeGraphs(null, null);
                            if (hr != 0)
                            {
                                logger.Error(ErrorMessages.CaptureDBG_CantDisconnectFilters);
                            }
                        }

                        FilterState filterState;
                        this.m_mediaControl.GetState(0, out filterState);
                        // The graph is stopped whatever GetState reported, and the return value of
                        // Stop is not checked.
                        this.m_mediaControl.Stop();

                        if (this.SeparateCapture_FileClosed != null)
                        {
                            // FileClosed reports SCFilename, the file that was being written.
                            this.SeparateCapture_FileClosed(this, new SeparateCaptureFileEventArgs(this.SCFilename));
                        }

                        return true;
                    }
                }
            }
            catch
            {
                // Any exception is logged and reported as false, and FileClosed is then not
                // raised.
                logger.Error(ErrorMessages.VideoCaptureSlaveCantStopCapture);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Pauses video writer for separate capture.
        /// </summary>
        /// @sa SeparateCapture_Resume, SeparateCapture_Enabled
        /// <returns><b>True</b> if successful, otherwise <b>false</b>.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SeparateCapture_Pause()
        {
            this.LogCall("Pause", "SeparateCapture");

            // This null check sits outside the try block, so this false is returned without
            // anything being logged.
            if (this.m_mediaControl == null)
            {
                return false;
            }

            try
            {
                if (this.SeparateCapture_Enabled)
                {
                    // must_pause records the paused state; Resume and Start clear it again.
                    this.must_pause = true;

                    if (this.start2)
                    {
                        // The audio bridge is dropped before pausing, and its HRESULT is not
                        // checked here, unlike in Stop.
                        this.graphBridge.BridgeGraphs(null, null);
                    }

                    // The graph is paused rather than stopped, so Resume can continue with Run on
                    // the same file.
                    this.m_mediaControl.Pause();

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                logger.Error(ErrorMessages.CaptureDBG_CantPause);
                return false;
            }
        }

        /// <summary>
        /// Resumes video writer for separate capture.
        /// </summary>
        /// @sa SeparateCapture_Pause, SeparateCapture_Enabled
        /// <returns><b>True</b> if successful, otherwise <b>false</b>.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SeparateCapture_Resume()
        {
            this.LogCall("Resume", "SeparateCapture");

            try
            {
                if (this.SeparateCapture_Enabled)
                {
                    if (this.m_mediaControl == null)
                    {
                        return false;
                    }

                    this.must_pause = false;

                    // A failed Run is logged with a message chosen by start2, but the method still
                    // reconnects the bridge and returns true.
                    int hr = this.m_mediaControl.Run();
                    if (hr != 0)
                    {
                        if (this.start2)
                        {
                            logger.Error(ErrorMessages.VideoCaptureSlaveCantRunGraph);
                        }
                        else
                        {
                            logger.Error(ErrorMessages.VideoCaptureSlaveCantResumeCapture);
                        }
                    }

                    if (this.start2)
                    {
                        // Reconnects the bridge dropped by Pause, using the same two filters as
                        // Start.
                        hr = this.graphBridge.BridgeGraphs(this.audio_capture.Filter, this.bridgeSource.Filter);
                        if (hr != 0)
                        {
                            logger.Error(ErrorMessages.CaptureDBG_CantConnectFilters);
                        }
                    }

                    return true;
                }

                return false;
            }
            catch
            {
                logger.Error(ErrorMessages.VideoCaptureSlaveCantPauseResumeCapture);
                return false;
            }
        }

        /// <summary>
        /// A delegate method. Changes a video filename for separate capture writer, on the fly (when it is working).
        /// </summary>
        /// <param name="filename">Video filename for separate capture writer.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SeparateCaptureDelegateMethod(string filename)
        {
            // Used as the BeginInvoke target, so the boolean result of the internal call is
            // discarded here.
            this.SeparateCapture_ChangeFilenameOnTheFlyInternal(filename);
        }

        /// <summary>
        /// Changes a video filename for separate capture writer, on the fly (when it is working).
        /// </summary>
        /// <param name="filename">Video filename for separate capture writer.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SeparateCapture_ChangeFilenameOnTheFly(string filename)
        {
            // When a windowless control exists, the change is queued onto its thread with
            // BeginInvoke and true is returned at once, whatever the queued call later returns;
            // otherwise the change runs synchronously and its own result is returned.
            if (this.WindowlessCtrl != null)
            {
                this.WindowlessCtrl.BeginInvoke(new SeparateCaptureDelegate(this.SeparateCaptureDelegateMethod), filename);
            }
            else
            {
                return this.SeparateCapture_ChangeFilenameOnTheFlyInternal(filename);
            }

            return true;
        }

        /// <summary>
        /// Changes a video filename for separate capture writer, on the fly (when it is working).
        /// </summary>
        /// <param name="filename">Video filename for separate capture writer.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SeparateCapture_ChangeFilenameOnTheFlyInternal(string filename)
        {
            this.LogCall("ChangeFileName", "SeparateCapture");

            // closedFilename keeps the previous name for the FileClosed event and for rollback
            // when the new path fails the write probe.
            string closedFilename = this.SCFilename;
            // SCFilename takes the new name at once, so it keeps that name when separate capture
            // is disabled or the media control is null; in that case nothing else happens and the
            // method still returns true.
            this.SCFilename = filename;

            try
            {
                if (this.SeparateCapture_Enabled && this.m_mediaControl != null)
                {
                    // The same five-mode probe as in Start guards the new path before the running
                    // file is touched.
                    if ((this.Mode == VFVideoCaptureMode.VideoCapture) ||
                        (this.Mode == VFVideoCaptureMode.AudioCapture) ||
                        (this.Mode == VFVideoCaptureMode.ScreenCapture) ||
                        (this.Mode == VFVideoCaptureMode.IPCapture) ||
                        (this.Mode == VFVideoCaptureMode.BDACapture))
                    {
                        if (File.Exists(filename))
                        {
                            File.Delete(filename);
                        }

                        // test write
                        try
                        {
                            FileInfo fi = new FileInfo(filename);
                            StreamWriter writer = fi.CreateText();
                            writer.WriteLine("sample text");
                            writer.Close();
                        }
                        catch
                        {
                            logger.Error(ErrorMessages.VideoCaptureSlaveCantCreateOutputFile);
                            // The old name is restored so that a failed probe leaves SCFilename
                            // pointing at the file still being written.
                            this.SCFilename = closedFilename;
                            return false;
                        }

                        if (File.Exists(filename))
                        {
                            File.Delete(filename);
                        }
                    }

                    // Here the bridge is disconnected whether or not start2 is set, and a failure
                    // is only logged.
                    int hr = this.graphBridge.BridgeGraphs(null, null);
                    if (hr != 0)
                    {
                        logger.Error(ErrorMessages.CaptureDBG_CantDisconnectFilters);
                    }

                    FilterState filterState;
                    // GetState is called with a zero timeout. The graph is stopped only if the
                    // reported state is Running or Paused; a graph that is already stopped is left
                    // as it is.
                    this.m_mediaControl.GetState(0, out filterState);

                    if (filterState == FilterState.Running || filterState == FilterState.Paused)
                    {
                        this.m_mediaControl.Stop();
                    }

                    // FileClosed is raised with the old name once the graph has been stopped.
                    if (this.SeparateCapture_FileClosed != null)
                    {
                        this.SeparateCapture_FileClosed(this, new SeparateCaptureFileEventArgs(closedFilename));
                    }

                    this.SCFilename = filename;

                    // Each output format retargets its own writer object. AVI and DV share
                    // aviFile, and MKV and MP3 share mkvFile. Formats not listed fall to default
                    // and change no writer.
                    switch (this.Output_Format)
                    {
                        case VFVideoCaptureOutputFormat.AVI:
                        {
                                this.aviFile.ChangeFilename(filename);
                                break;
                        }
                        case VFVideoCaptureOutputFormat.MKV:
                        {
                                this.mkvFile.ChangeFilename(filename);
                                break;
                        }
                        case VFVideoCaptureOutputFormat.WMV:
                        {
                                this.wmv.ChangeFilename(filename);
                                break;
                        }
                        case VFVideoCaptureOutputFormat.DV:
                        {
                                this.aviFile.ChangeFilename(filename);
                                break;
                        }
                        case VFVideoCaptureOutputFormat.PCM_ACM:
                        {
                                this.mediaOutput.ChangeFilename(filename);
                                break;
                        }
                        case VFVideoCaptureOutputFormat.MP3:
                        {
                                this.mkvFile.ChangeFilename(filename);
                                break;
                        }
                        case VFVideoCaptureOutputFormat.M4A:
                        {
                                this.m4aFile.ChangeFilename(filename);
                                break;
                        }
                        case VFVideoCaptureOutputFormat.WMA:
                        {
                                this.wmaFile.ChangeFilename(filename);
                                break;
                        }
                        case VFVideoCaptureOutputFormat.WebM:
                        {
                                this.webmFile.ChangeFilename(filename);
                                break;
                        }
                        // For FFMPEG_DLL the writer is not renamed in place. The old objects are
                        // disposed and the separate graph is rebuilt around the new filename.
                        case VFVideoCaptureOutputFormat.FFMPEG_DLL:
                        {
                                try
                                {
                                    // Errors while disposing the old ffmpegDll are swallowed so
                                    // that the rebuild below still runs.
                                    if (this.ffmpegDll != null)
                                    {
                                        this.ffmpegDll.Dispose();
                                    }
                                }
                                catch
                                {
                                }

                                // Order matters here: the bridge source and separate graph are
                                // cleared and recreated, and the old writer is disposed, before
                                // BuildFFMPEGDLLOutput is called with the new filename.
                                this.bridgeSource.Clear();
                                this.bridgeSource.Dispose();
                                this.StopSeparateGraph();
                                this.ClearSeparateGraph();
                                this.CreateSeparateGraph();
                                this.ffmpegDllWriter.Clear();
                                this.ffmpegDllWriter.Dispose();
                                this.BuildFFMPEGDLLOutput(filename);

                                // The audio branch is rebuilt only when Audio_RecordAudio is set.
                                if (this.Audio_RecordAudio)
                                {
                                    this.BuildFFMPEGDLLAudio();
                                }

                                break;
                        }
                        case VFVideoCaptureOutputFormat.FFMPEG_EXE:
                            {
                                this.ffmpegExe.ChangeFilename(filename);
                                break;
                            }
                        case VFVideoCaptureOutputFormat.MP4_CUDA:
                        {
                                this.mp4CudaFile.ChangeFilename(filename);
                                break;
                        }
                        case VFVideoCaptureOutputFormat.MP4_HW:
                        {
                                this.mp4HwFile.ChangeFilename(filename);
                                break;
                        }
                        default:
                        {
                            break;
                        }
                    }

                    // The graph is restarted whatever the format, and this Run result is not
                    // checked, unlike the bridge call after it.
                    this.m_mediaControl.Run();

                    // Reconnects audio_capture to bridgeSource, again whether or not start2 is
                    // set; a failure is logged but the method still returns true.
                    hr = this.graphBridge.BridgeGraphs(this.audio_capture.Filter, this.bridgeSource.Filter);
                    if (hr != 0)
                    {
                        logger.Error(ErrorMessages.VideoCaptureSlaveCantCreateChain);
                    }

                    if (this.SeparateCapture_FileCreated != null)
                    {
                        // FileCreated reports SCFilename, which now holds the new filename.
                        this.SeparateCapture_FileCreated(this, new SeparateCaptureFileEventArgs(this.SCFilename));
                    }
                }

                return true;
            }
            catch
            {
                // Any exception logs and returns false; by then SCFilename already holds the new
                // name unless the probe rollback ran.
                logger.Error(ErrorMessages.VideoCaptureSlaveCantChangeFilename);
                return false;
            }
        }

        /// <summary>
        /// Initializes OpenCL (GPU) effects processing.
        /// </summary>
        /// <returns><b>True</b> if successful, otherwise <b>false</b>.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool OpenCL_Init()
        {
            this.LogCall("Init", "OpenCL");

            // The initialization itself is done by OpenCLInitInternal; this wrapper only logs the
            // call and passes its result on.
            return this.OpenCLInitInternal();
        }

        /// <summary>
        /// Clears video effects.
        /// </summary>
        /// <returns><b>True</b> if successful, otherwise <b>false</b>.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool OpenCL_ClearEffects()
        {
            this.LogCall("ClearEffects", "OpenCL");

            // Returns false when there is no gpu object; a null Effects list still counts as
            // success.
            if (this.gpu == null)
            {
                return false;
            }

            if (this.gpu.Effects != null)
            {
                this.gpu.Effects.Clear();
            }

            return true;
        }

        /// <summary>
        /// Adds a video effect.
        /// </summary>
        /// <param name="name">The effect name.</param>
        /// <param name="type">The effect type.</param>
        /// <param name="enabled">Is effect enabled?</param>
        /// <param name="parameters">The effect parameters.</param>
        /// <returns><b>True</b> if successful, otherwise <b>false</b>.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool OpenCL_AddEffect(string name, VFOpenCLEffectType type, bool enabled, object[] parameters)
        {
            this.LogCall("AddEffect", "OpenCL");

            if (this.gpu != null)
            {
                VFOpenCLEffectBase item = null;

                // A null parameters array rejects the effect and returns false; an empty array
                // adds an effect with no parameters.
                if (parameters != null)
                {
                    item = new VFOpenCLEffectBase(name, type, enabled);

                    // Parameters are added to the effect one at a time, in array order.
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        object p = parameters[i];

                        item.Parameters.Add(p);
                    }
                }
                else
                {
                    return false;
                }

                // Nothing checks for an existing effect with the same name. Adding "blur" twice
                // gives two entries, and OpenCL_UpdateEffect("blur", …) then changes only the
                // first.
                this.gpu.Effects.Add(item);

                // The kernel is rebuilt at once only while capture is working; in other states the
                // new effect only sits in the list.
                if (this.Status == VFVideoCaptureStatus.Work)
                {
                    this.gpu.UpdateKernel();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Updates video effect.
        /// </summary>
        /// <param name="name">The effect name.</param>
        /// <param name="enabled">Is effect enabled?</param>
        /// <param name="parameters">The effect parameters.</param>
        /// <returns><b>True</b> if successful, otherwise <b>false</b>.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool OpenCL_UpdateEffect(string name, bool enabled, object[] parameters)
        {
            this.LogCall("UpdateEffect", "OpenCL");

            if (this.gpu == null)
            {
                return false;
            }

            // Effects are matched by exact, case-sensitive string equality, and the loop stops
            // after the first match.
            foreach (VFOpenCLEffectBase item in this.gpu.Effects)
            {
                if (item.Name == name)
                {
                    item.Enabled = enabled;

                    // If the effect has no parameter list, only Enabled changes. A null parameters
                    // argument empties an existing list without adding anything.
                    if (item.Parameters != null)
                    {
                        item.Parameters.Clear();

                        if (parameters != null)
                        {
                            for (int i = 0; i < parameters.Length; i++)
                            {
                                object o = parameters[i];
                                item.Parameters.Add(o);
                            }
                        }
                    }

                    if (this.Status == VFVideoCaptureStatus.Work)
                    {
                        this.gpu.UpdateKernel();
                    }

                    break;
                }
            }

            // True is returned whenever gpu exists, even when no effect had the given name.
            return true;
        }
    }
}
