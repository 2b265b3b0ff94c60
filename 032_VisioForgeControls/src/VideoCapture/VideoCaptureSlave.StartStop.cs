/*
 * Controls the lifecycle of a DirectShow-based capture session and its settings. Start initializes
 * components, devices and filters once. It then checks the license, confirms that the output file
 * is writable, and rebuilds and runs the graph. Stop tears the session down in a fixed order and
 * always raises OnStop. The remaining methods adjust a running session, such as moving the screen
 * capture region or refreshing the renderer. Others fill and return the cached filter and device
 * name lists, or route crossbar pins and record them in _crossBarConnections. Most public methods
 * swallow exceptions, so failures surface only as early returns, false results or logger errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using DirectShowLib;

using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Video Capture SDK .Net video capture class
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Update screen capture parameters
        /// </summary>
        /// <param name="left">Left coordinate</param>
        /// <param name="top">Top coordinate</param>
        /// <param name="grabMouseCursor">Are capture mouse cursor?</param>
        public void Screen_Capture_UpdateParameters(int left, int top, bool grabMouseCursor)
        {
            // Declared outside the try but only used inside it to carry the current region size
            // while the region is moved.
            int width = default(int);
            int height = default(int);

            try
            {
                // Returns silently when no screen capture source exists, so calling this before
                // the graph is built is a no-op.
                if (_screenCaptureSource == null)
                {
                    return;
                }

                // Nothing is pushed to the source when the position and cursor flag already match
                // the stored properties. This avoids needless Update calls.
                if (left == Screen_Capture_Left && top == Screen_Capture_Top && Screen_Capture_Grab_Mouse_Cursor == grabMouseCursor)
                {
                    return;
                }

                if (!_screenCaptureSource.IntfAvailable)
                {
                    return;
                }

                // The region keeps its current size and only moves. For example, with Left=0,
                // Right=640, Top=0 and Bottom=480, moving to left=100 and top=50 gives Right=740
                // and Bottom=530.
                width = Screen_Capture_Right - Screen_Capture_Left;
                height = Screen_Capture_Bottom - Screen_Capture_Top;
                _screenCaptureSource.Left = left;
                _screenCaptureSource.Top = top;
                _screenCaptureSource.Right = left + width;
                _screenCaptureSource.Bottom = top + height;

                // The stored properties are read back from the source after assignment rather than
                // copied from the arguments. Later comparisons at the top of this method then use
                // whatever the source actually holds.
                Screen_Capture_Left = _screenCaptureSource.Left;
                Screen_Capture_Top = _screenCaptureSource.Top;
                Screen_Capture_Right = _screenCaptureSource.Right;
                Screen_Capture_Bottom = _screenCaptureSource.Bottom;

                // The cursor setting is sent only when it changed, and the property is updated
                // first so SetGrabMouseCursor receives the new value.
                if (Screen_Capture_Grab_Mouse_Cursor != grabMouseCursor)
                {
                    Screen_Capture_Grab_Mouse_Cursor = grabMouseCursor;
                    SetGrabMouseCursor(_screenCaptureSource, Screen_Capture_Grab_Mouse_Cursor);
                }

                // Applies all changes made above to the source in one call. The position and
                // cursor assignments alone are not followed by any other commit here.
                _screenCaptureSource.Update();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Update video renderer
        /// </summary>
        public void Video_Renderer_Update()
        {
            // Errors from the renderer are swallowed, so a failed update leaves the previous
            // renderer settings in place without notice.
            try
            {
                // While the status is Free there is no active session, and the call does nothing.
                // The new settings would then need to be applied when the graph is next built.
                if (Status != VFVideoCaptureStatus.Free)
                {
                    ApplyVideoRendererSettings();

                    // The screen renderer is refreshed only when one exists in the current graph;
                    // ApplyVideoRendererSettings runs regardless.
                    if (dsMainScreen != null)
                    {
                        UpdateScreenRenderer(dsMainScreen, _videoRendererWindow);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Set license key
        /// </summary>
        /// <param name="licenseKey">License key</param>
        /// <param name="username">Username</param>
        /// <param name="email">Email</param>
        public void SetLicenseKey(string licenseKey, string username, string email)
        {
            // The key and user details are only stored here. They are read later by Start, which
            // passes _licenseKey to the three license checks.
            _licenseKey = licenseKey;
            _username = username;
            _email = email;
        }

        /// <summary>
        /// Set encryptor license key
        /// </summary>
        /// <param name="licenseKey">License key</param>
        public void SetEncryptorLicenseKey(string licenseKey)
        {
            // Stored for later use; nothing is validated at this point.
            _encryptorLicenseKey = licenseKey;
        }

        /// <summary>
        /// Fill filters
        /// </summary>
        public void Special_Filters_Fill()
        {
            // Any failure stops the fill silently. Lists filled before the failing call keep their
            // new contents, and the later ones keep their old contents.
            try
            {
                // Each call sorts entries from _allFilters into the list for one filter type. The
                // lists are passed by ref so the helper can update the field in place.
                FillSpecialFilterList(VFSpecialFilterType.AudioDecoder, _allFilters, ref _audioDecoders);
                FillSpecialFilterList(VFSpecialFilterType.VideoDecoder, _allFilters, ref _videoDecoders);
                FillSpecialFilterList(VFSpecialFilterType.AudioEncoder, _allFilters, ref _audioEncoders);
                FillSpecialFilterList(VFSpecialFilterType.VideoEncoder, _allFilters, ref _videoEncoders);
                FillSpecialFilterList(VFSpecialFilterType.AudioEffect, _allFilters, ref _audioEffects);
                FillSpecialFilterList(VFSpecialFilterType.VideoEffect, _allFilters, ref _videoEffects);
                FillSpecialFilterList(VFSpecialFilterType.Multiplexer, _allFilters, ref _multiplexers);

                // Cleared before refilling so that calling this method repeatedly does not add
                // duplicate hardware encoder names.
                _hardwareVideoEncoders.Clear();

                Guid encoderCategory = new Guid("19689BF6-C384-48fd-AD51-90E58C79F70B");
                // Enumerates devices registered under the category GUID above. Only their display
                // names are kept, so callers see names, not device objects.
                DsDevice[] devices = GetDevicesOfCategory(encoderCategory, true);
                for (int i = 0; i < devices.Length; i++)
                {
                    DsDevice device = devices[i];
                    _hardwareVideoEncoders.Add(device.Name);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Get special filters
        /// </summary>
        public List<string> Special_Filters(VFSpecialFilterType filterType)
        {
            // Returns the field's list itself, not a copy, so callers see later refills and any
            // changes they make affect the cached list. Types without a cached list get a fresh
            // empty list.
            try
            {
                switch (filterType)
                {
                    case VFSpecialFilterType.AudioDecoder:
                        return _audioDecoders;
                    case VFSpecialFilterType.VideoDecoder:
                        return _videoDecoders;
                    case VFSpecialFilterType.AudioEncoder:
                        return _audioEncoders;
                    case VFSpecialFilterType.VideoEncoder:
                        return _videoEncoders;
                    case VFSpecialFilterType.AudioEffect:
                        return _audioEffects;
                    case VFSpecialFilterType.VideoEffect:
                        return _videoEffects;
                    case VFSpecialFilterType.Multiplexer:
                        return _multiplexers;
                    case VFSpecialFilterType.HardwareVideoEncoder:
                        return _hardwareVideoEncoders;
                    default:
                        return new List<string>();
                }
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Start video capture
        /// </summary>
        public void Start()
        {
            // Declared outside the inner try so the output-file probe below can assign it; it is
            // closed inside that try.
            StreamWriter writer = null;

            try
            {
                // Components, devices and filters are initialized only on the first Start. The
                // flag is set before the calls, so a failure partway through is not retried on the
                // next Start.
                if (!_initialized)
                {
                    _initialized = true;
                    InitializeComponents();
                    InitializeDevices();
                    InitializeFilters();
                }

                // A session already in the Work state is stopped first so the graph can be
                // rebuilt. Errors from that Stop are ignored and Start continues.
                try
                {
                    if (Status == VFVideoCaptureStatus.Work)
                    {
                        Stop();
                    }
                }
                catch
                {
                }

                // In debug mode the current settings are written to the debug directory before the
                // graph is built, so the saved file reflects what this run used.
                if (Debug_Mode)
                {
                    Settings_Save(Debug_Dir + "\\vidcap_settings.xml");
                }

                Debug_EnableUsageTracking = true;
                // _trialMode is reset on every Start and then set from the license results and the
                // requested features. It stays 0 when none of the branches below assign it.
                _trialMode = 0;

                int basicLicensed = 0;
                int advancedLicensed = 0;
                int fullLicensed = 0;
                // Each check result greater than zero counts as licensed. The three flags are then
                // combined in the if/else chain below, which is evaluated in order, so only the
                // first matching branch applies.
                if (CheckLicenseBasic(_licenseKey) > 0)
                {
                    basicLicensed = 1;
                }

                if (CheckLicenseAdvanced(_licenseKey) > 0)
                {
                    advancedLicensed = 1;
                }

                if (CheckLicenseFull(_licenseKey) > 0)
                {
                    fullLicensed = 1;
                }

                // When all three checks pass, _trialMode is set to 1, and the later branches are
                // not evaluated.
                if (basicLicensed == 1 && advancedLicensed == 1 && fullLicensed == 1)
                {
                    _trialMode = 1;
                }
                else if (basicLicensed == 0)
                {
                    if (((Mode == VFVideoCaptureMode.VideoCapture || Mode == VFVideoCaptureMode.ScreenCapture || Mode == VFVideoCaptureMode.IPCapture) &&
                         (Output_Format == VFVideoCaptureOutputFormat.MKV || Output_Format == VFVideoCaptureOutputFormat.WebM || Output_Format == VFVideoCaptureOutputFormat.DirectCaptureMPEG ||
                          Output_Format == VFVideoCaptureOutputFormat.DirectCaptureDV || Output_Format == VFVideoCaptureOutputFormat.Encrypted || Output_Format == VFVideoCaptureOutputFormat.FFMPEG_DLL ||
                          Output_Format == VFVideoCaptureOutputFormat.FFMPEG_EXE || Output_Format == VFVideoCaptureOutputFormat.MOV || Output_Format == VFVideoCaptureOutputFormat.MPEG_TS ||
                          Output_Format == VFVideoCaptureOutputFormat.MP4)) ||
                        (Mode == VFVideoCaptureMode.IPPreview || Mode == VFVideoCaptureMode.IPCapture || MotionDetection_Enabled || OpenCL_Enabled || Decklink_Output_Enabled ||
                         Virtual_Camera_Output_Enabled || FaceTracking_Enabled || Network_Streaming_Enabled))
                    {
                        _trialMode = 2;
                    }
                }
                else if (advancedLicensed == 0)
                {
                    if (Mode == VFVideoCaptureMode.VideoCapture || Mode == VFVideoCaptureMode.ScreenCapture || Mode == VFVideoCaptureMode.IPCapture)
                    {
                        if ((Output_Format == VFVideoCaptureOutputFormat.FFMPEG_DLL && FFMPEG_OutputFormat != VFFFMPEGOutputFormat.AVI) ||
                            (Output_Format == VFVideoCaptureOutputFormat.MP4 || Output_Format == VFVideoCaptureOutputFormat.FFMPEG_EXE || Output_Format == VFVideoCaptureOutputFormat.MOV ||
                             Output_Format == VFVideoCaptureOutputFormat.MPEG_TS ||
                             (Network_Streaming_Enabled &&
                              (Network_Streaming_Format == VFNetworkStreamingFormat.RTMP_FFMPEG || Network_Streaming_Format == VFNetworkStreamingFormat.UDP_FFMPEG ||
                               Network_Streaming_Format == VFNetworkStreamingFormat.RTSP_H264_AAC_SW || Network_Streaming_Format == VFNetworkStreamingFormat.RTSP_H264_AAC_HW ||
                               Network_Streaming_Format == VFNetworkStreamingFormat.HLS || Network_Streaming_Format == VFNetworkStreamingFormat.SSF_H264_AAC_SW ||
                               Network_Streaming_Format == VFNetworkStreamingFormat.RTMP_FFMPEG_EXE)) ||
                             (Decklink_Output_Enabled || FaceTracking_Enabled || OpenCL_Enabled)))
                        {
                            _trialMode = 3;
                        }
                    }
                }

                // For audio-only modes the only visible effect here of a nonzero _trialMode is
                // this message.
                if (_trialMode > 0)
                {
                    if (Mode == VFVideoCaptureMode.AudioCapture || Mode == VFVideoCaptureMode.AudioPreview)
                    {
                        ShowMessage("Unregistered version!");
                    }
                }

                // The output file check runs only in modes that write a file. Preview modes skip
                // it.
                if (Mode == VFVideoCaptureMode.VideoCapture || Mode == VFVideoCaptureMode.AudioCapture || Mode == VFVideoCaptureMode.ScreenCapture ||
                    Mode == VFVideoCaptureMode.IPCapture || Mode == VFVideoCaptureMode.DecklinkSourceCapture)
                {
                    // With separate capture enabled the file is not probed here. Output_Filename
                    // may then be written by a separate graph controlled through the bridge.
                    if (!SeparateCapture_Enabled)
                    {
                        // Any existing output file is deleted before the probe, so earlier content
                        // at that path is lost even if Start later fails.
                        if (FileExists(Output_Filename))
                        {
                            DeleteFile(Output_Filename);
                        }

                        try
                        {
                            // Writes a short text to the target path to prove the file can be
                            // created. If that throws, an error is logged and Start returns
                            // without building the graph or raising OnStart.
                            FileInfo fileInfo = new FileInfo(Output_Filename);
                            writer = fileInfo.AppendText();
                            writer.Write("sample text");
                            writer.Close();
                        }
                        catch
                        {
                            _logger.Error(GetOutputFileErrorText());
                            return;
                        }

                        // The probe file is removed again so the graph starts with no file at the
                        // output path.
                        if (File.Exists(Output_Filename))
                        {
                            File.Delete(Output_Filename);
                        }
                    }
                }

                // The graph is cleared before it is built, so Start never layers new filters onto
                // a previous graph. OnStart fires only when both calls complete without an
                // exception.
                ClearGraph();
                BuildAndRunGraph();

                if (OnStart != null)
                {
                    OnStart.Invoke(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any step are logged instead of thrown, so callers of Start must
                // check the logger or Status to detect failure.
                _logger.Error(GetExceptionText(ex));
            }
        }

        /// <summary>
        /// Stop video capture
        /// </summary>
        public void Stop()
        {
            FilterState state = default(FilterState);

            try
            {
                _logger.Debug("Stop - Step 1");
                // The status is set to Free first, before any teardown. Code that checks the
                // status, such as Video_Renderer_Update or the crossbar methods, then treats the
                // session as stopped from this point on.
                Status = VFVideoCaptureStatus.Free;

                try
                {
                    if (_processingFilter != null)
                    {
                        // Both frame buffer events are unsubscribed so no further frames reach
                        // VideoCaptureSlave_OnVideoFrameBuffer during teardown.
                        _processingFilter.OnBufferEvent24 -= new EventHandler<VideoFrameBufferEventArgs2>(VideoCaptureSlave_OnVideoFrameBuffer);
                        _processingFilter.OnBufferEvent32 -= new EventHandler<VideoFrameBufferEventArgs2>(VideoCaptureSlave_OnVideoFrameBuffer);
                    }
                }
                catch
                {
                }

                _logger.Debug("Stop - Step 1 - 1");
                try
                {
                    if (_captureTimer != null)
                    {
                        _captureTimer.Stop();
                    }
                }
                catch
                {
                }

                _logger.Debug("Stop - Step 1 - 2");
                try
                {
                    if (_processingFilter != null)
                    {
                        _processingFilter.ClearCallbacks();
                    }
                }
                catch
                {
                }

                // _stopRequested is set before a fixed 300 ms sleep. Anything that reads the flag
                // gets that long to notice it before the filters are stopped.
                _stopRequested = true;
                _logger.Debug("Stop - Step 1 - 3");
                Thread.Sleep(300);
                _logger.Debug("Stop - Step 2");
                try
                {
                    // Each stop step below has its own try. A failure in one step does not skip
                    // the steps after it.
                    if (_directCaptureFilter != null)
                    {
                        _directCaptureFilter.DirectCaptureStop();
                    }
                }
                catch
                {
                }

                _logger.Debug("Stop - Step 4");
                try
                {
                    if (_sourceControl != null)
                    {
                        _sourceControl.Stop();
                    }
                }
                catch
                {
                }

                _logger.Debug("Stop - Step 6 - 1");
                try
                {
                    if (_outputControl != null)
                    {
                        _outputControl.Stop();
                    }
                }
                catch
                {
                }

                _logger.Debug("Stop - Step 7");
                try
                {
                    if (_mediaControl != null)
                    {
                        // Stop is sent only when the graph reports Running or Paused, so an
                        // already stopped graph is left as it is.
                        _mediaControl.GetState(0, out state);
                        if (state == FilterState.Running || state == FilterState.Paused)
                        {
                            _mediaControl.Stop();
                        }
                    }
                }
                catch
                {
                }

                _logger.Debug("Stop - Step 8");
                // With separate capture, BridgeGraphs is called with null arguments before the
                // separate graph is stopped. A nonzero HRESULT is logged, but the stop continues.
                if (SeparateCapture_Enabled && _separateCaptureMediaControl != null && _bridgeController != null)
                {
                    int hr = _bridgeController.BridgeGraphs(null, null);
                    if (hr != 0)
                    {
                        _logger.Error(GetBridgeErrorText());
                    }

                    FilterState separateState;
                    _separateCaptureMediaControl.GetState(0, out separateState);
                    if (separateState == FilterState.Running || separateState == FilterState.Paused)
                    {
                        // StopWhenReady is called before Stop on the separate graph, and only when
                        // it is running or paused. Unlike the other steps, this block has no inner
                        // try, so an exception here skips the remaining cleanup up to the outer
                        // catch.
                        _separateCaptureMediaControl.StopWhenReady();
                        _separateCaptureMediaControl.Stop();
                    }
                }

                _logger.Debug("Stop - Step 9");
                _logger.Debug("Stop - Step 10");
                try
                {
                    if (_filterManager != null)
                    {
                        // Filters held by the filter manager are cleared before the graph itself
                        // is cleared.
                        _filterManager.Filters_Clear();
                    }
                }
                catch
                {
                }

                _logger.Debug("Stop - Step 11");
                ClearGraph();
                _logger.Debug("Stop - Step 12");
                if (_rotEntry != null)
                {
                    // The running object table entry is disposed after the graph is cleared. The
                    // field is not reset to null here.
                    DisposeObject(_rotEntry);
                }

                _logger.Debug("Stop - Step 13");
            }
            catch
            {
            }

            // OnStop is raised outside the outer try, so it fires after every call to Stop, even
            // when teardown threw.
            if (OnStop != null)
            {
                OnStop.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Test method, do not use
        /// </summary>
        public void Test() { }

        /// <summary>
        /// Get list of Video capture devices
        /// </summary>
        /// <returns>List of Video capture devices</returns>
        public List<string> Video_CaptureDevices()
        {
            try
            {
                // Returns the cached list itself, not a copy, so changes made by the caller affect
                // it.
                return _videoCaptureDevices;
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Clear all crossbar connections
        /// </summary>
        public void Video_CaptureDevice_CrossBar_ClearConnections()
        {
            // Only the recorded list is cleared. Routes already applied to the crossbar are not
            // undone here.
            _crossBarConnections.Clear();
        }

        /// <summary>
        /// Make video capture crossbar connection
        /// </summary>
        /// <param name="inputPin">Input pin name</param>
        /// <param name="outputPin">Output pin name</param>
        /// <param name="connectRelated">Connect other pins related to specified pin</param>
        /// <returns>true if connects</returns>
        public bool Video_CaptureDevice_CrossBar_Connect(string inputPin, string outputPin, bool connectRelated)
        {
            // The output pin is found by exact, case-sensitive name in _crossBarOutputPins. Input
            // pins are matched by resolving each entry in _crossBarInputPins through GetPinName.
            int outputpin_num = _crossBarOutputPins.IndexOf(outputPin);
            try
            {
                int inpin = -1;
                // Routing is refused while the session is in the Work state; an error is logged
                // and false is returned.
                if (Status == VFVideoCaptureStatus.Work)
                {
                    _logger.Error(GetCrossBarErrorText());
                    return false;
                }

                if (outputpin_num == -1)
                {
                    return false;
                }

                for (int i = 0; i < _crossBarInputPins.Count; i++)
                {
                    if (GetPinName(_crossBarInputPins[i]) == inputPin)
                    {
                        inpin = i;
                        break;
                    }
                }

                if (inpin == -1)
                {
                    return false;
                }

                // Applies the route and records it by index. For example, output "Video Decoder"
                // at index 0 routed from input index 2 is stored as InPin=2 and OutPin=0.
                RouteCrossBarPin(_crossBarOutputs[outputpin_num], inpin);
                VFCrossBarConnections pin = new VFCrossBarConnections();
                pin.InPin = inpin;
                pin.OutPin = outputpin_num;
                _crossBarConnections.Add(pin);

                // Related pins are routed as a second pair. If either related pin is not found,
                // false is returned, but the first route stays applied and recorded.
                if (connectRelated)
                {
                    string relatedInputPin;
                    string relatedOutputPin;
                    // GetRelatedCrossBarPins derives the companion input and output names from the
                    // requested pair. Those names are then looked up exactly like the first pair.
                    GetRelatedCrossBarPins(inputPin, outputPin, out relatedInputPin, out relatedOutputPin);
                    outputpin_num = _crossBarOutputPins.IndexOf(relatedOutputPin);
                    if (outputpin_num == -1)
                    {
                        return false;
                    }

                    inpin = -1;
                    for (int j = 0; j < _crossBarInputPins.Count; j++)
                    {
                        if (GetPinName(_crossBarInputPins[j]) == relatedInputPin)
                        {
                            inpin = j;
                            break;
                        }
                    }

                    if (inpin == -1)
                    {
                        return false;
                    }

                    RouteCrossBarPin(_crossBarOutputs[outputpin_num], inpin);
                    pin = new VFCrossBarConnections();
                    pin.InPin = inpin;
                    pin.OutPin = outputpin_num;
                    _crossBarConnections.Add(pin);
                }

                return true;
            }
            catch
            {
                // Any exception during lookup or routing returns false. Routes applied before the
                // exception stay in place.
                return false;
            }
        }
    }
}
