/*
 * Builds a DirectShow filter graph for the current Mode and Output_Format, then runs it, all in
 * one ordered pass. It resets counters and frame rate, creates the main graph, its capture graph
 * builder and the event window link, and picks the graph that source filters go into. It then adds
 * the source for the mode, the video processing chain and the audio source and meters. Next come
 * the tees for streaming, virtual camera or Decklink output, the smart tees that split capture
 * from preview, the writer and audio encoder for the output format, and the audio and video
 * renderers. Pins pass between these steps through the fields _videoOutputPin, _videoPreviewPin
 * and _audioOutputPin, and each tee step here releases the pin it holds before taking a tee
 * output. Any exception that reaches the outer catch is logged and Stop is called.
 */
using System;
using System.Runtime.InteropServices;
using DirectShowLib;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Steps run in a fixed order, since each later step reads the pin fields and graph objects
        /// an earlier step left behind. Blocks wrapped in their own empty catch are optional, and a
        /// failure there does not stop the build.
        /// </summary>
        private void StartInternal()
        {
            // If this check, called with 880, returns false, the method returns at once: nothing
            // is logged, reset or built, and Status is not changed.
            if (!Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(880))
                return;

            LogGraphStep("CaptureMain", "Main");

            // Everything below runs inside one try. An exception that escapes an inner empty catch
            // lands in the catch at the end, which logs it and calls Stop.
            try
            {
                #region init

                // Both sample grabber flags are forced to true on every start, overriding whatever
                // a caller set earlier. The sample grabber step further down depends on them.
                Video_Sample_Grabber_Enabled = Video_Sample_Grabber_UseForVideoEffects = true;
                // Copies the public FaceTracking_Enabled value into the private field as it stands
                // when the graph is built.
                _faceTrackingEnabled = FaceTracking_Enabled;

                // Frame, audio and dropped-frame counters and the last timestamp start again from
                // zero on each start, so statistics from an earlier run do not carry over.
                _videoFramesCount = 0;
                _audioFramesCount = 0;
                _droppedFramesCount = 0;
                _lastTimestamp = 0;

                _logger.Debug("Capture - Step 1");

                // Frees a filter left from an earlier run. The field is set to null only if Clear
                // and Dispose both succeed; if either throws, the exception is swallowed and the
                // old object stays in the field.
                if (_previousFilter != null)
                {
                    try
                    {
                        _previousFilter.Clear();
                        _previousFilter.Dispose();
                        _previousFilter = null;
                    }
                    catch
                    {
                    }
                }

                try
                {
                    // A frame rate below 0.1 counts as unset, and only the screen, device and IP
                    // modes fill it in. For example, in ScreenCapture with a rate of 0 the rate
                    // becomes 10. In VideoCapture whose first listed rate is 30, it becomes 30.0.
                    if (Mode == VFVideoCaptureMode.ScreenCapture || Mode == VFVideoCaptureMode.ScreenPreview ||
                        Mode == VFVideoCaptureMode.VideoCapture || Mode == VFVideoCaptureMode.VideoPreview ||
                        Mode == VFVideoCaptureMode.IPVideoCapture || Mode == VFVideoCaptureMode.IPPreview)
                    {
                        if (Video_CaptureDevice_FrameRate < 0.1)
                        {
                            if (Mode == VFVideoCaptureMode.VideoCapture || Mode == VFVideoCaptureMode.VideoPreview)
                            {
                                // The rate list must be filled before it is indexed. If filling,
                                // indexing or converting throws, the empty catch keeps the rate at
                                // its earlier value.
                                Video_CaptureDevice_FrameRates_Fill();
                                Video_CaptureDevice_FrameRate = Convert.ToDouble(Video_CaptureDevice_FrameRates()[0]);
                            }
                            else
                            {
                                Video_CaptureDevice_FrameRate = 10;
                            }
                        }
                    }
                }
                catch
                {
                }

                // When OpenCL is on and a processor already exists, its kernel is updated before
                // the graph is built. Errors here are swallowed.
                try
                {
                    #region OpenCL update
                    if (OpenCL_Enabled)
                    {
                        if (_openClProcessor != null)
                        {
                            _openClProcessor.UpdateKernel();
                        }
                    }
                    #endregion
                }
                catch
                {
                }


                // A null device name becomes an empty string, and any other name loses its leading
                // and trailing whitespace, so " USB Cam " becomes "USB Cam". Later steps never see
                // null here.
                if (Video_CaptureDevice != null)
                    Video_CaptureDevice = Video_CaptureDevice.Trim();
                else
                    Video_CaptureDevice = string.Empty;

                // Pure audio capture always records audio, whatever Audio_RecordAudio held before
                // the start.
                if (Mode == VFVideoCaptureMode.AudioCapture)
                {
                    Audio_RecordAudio = true;
                }

                _logger.Debug("Capture - Step 2");

                // A new main graph is created on every start. This is the graph that renderers and
                // outputs go into and that _mediaControl runs near the end.
                filterGraph = (IFilterGraph2)new FilterGraph();

                #region ROT

                // Only in debug mode is the graph registered in the running object table, so
                // external graph tools can attach to the live graph. If registration fails, the
                // build goes on.
                if (Debug_Mode)
                {
                    try
                    {
                        _rotEntry = new DsROTEntry((IFilterGraph)filterGraph);
                    }
                    catch
                    {
                    }
                }

                #endregion

                // The capture graph builder must be bound to the main graph before any step uses
                // it to render or find pins.
                _captureGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
                _captureGraphBuilder.SetFiltergraph((IGraphBuilder)filterGraph);

                #region Get some interfaces to control the graph

                // All three control interfaces come from the same graph object through COM casts;
                // a cast that is not supported gives null rather than throwing.
                _mediaControl = filterGraph as IMediaControl;
                _mediaSeeking = filterGraph as IMediaSeeking;
                _mediaEvent = filterGraph as IMediaEvent;

                // Graph events are routed to the event worker's window as message 0x8081. If
                // IMediaEventEx is missing, only an error is logged and no notifications are set
                // up.
                vfEventWorker.MediaEventEx = filterGraph as IMediaEventEx;

                if (vfEventWorker.MediaEventEx == null)
                {
                    _logger.Error("ERROR: Could not queryInterface IMediaEventEx!");
                }
                else
                {
                    vfEventWorker.MediaEventEx.SetNotifyWindow(vfEventWorker.Handle, 0x8081, IntPtr.Zero);
                }

                #endregion

                #region events processing

                // The handlers for DirectShow event codes and device loss are attached to the
                // worker on this start.
                vfEventWorker.OnDSEventCode += new EventHandler<DSEventCodeEventArgs>(OnDirectShowEvent);
                vfEventWorker.OnDeviceLost += EventWindow_OnDeviceLost;

                #endregion

                _logger.Debug("Capture - Step 3");
                #region Separate capture

                // Separate capture builds a second graph only for the five capture modes. Preview
                // modes, and every mode when separate capture is off, build their sources straight
                // into the main graph.
                if (SeparateCapture_Enabled)
                {
                    // AddBridgeSourcePart runs before the separate graph exists, so whatever it
                    // builds goes through the graph fields as they stand at that moment.
                    if (Mode == VFVideoCaptureMode.CustomCapture ||
                        Mode == VFVideoCaptureMode.IPVideoCapture ||
                        Mode == VFVideoCaptureMode.ScreenCapture ||
                        Mode == VFVideoCaptureMode.VideoCapture ||
                        Mode == VFVideoCaptureMode.AudioCapture)
                    {
                        // init graph
                        AddBridgeSourcePart();

                        _separateFilterGraph = (IFilterGraph2)new FilterGraph();
                        _separateCaptureGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
                        _separateCaptureGraphBuilder.SetFiltergraph((IGraphBuilder)_separateFilterGraph);
                        _separateMediaControl = _separateFilterGraph as IMediaControl;

                        // With separate capture on, source filters are built in the separate graph
                        // through these active references. The preview chain, renderers and
                        // outputs still use filterGraph, which is the graph that gets Run below.
                        _activeFilterGraph = _separateFilterGraph;
                        _activeCaptureGraphBuilder = _separateCaptureGraphBuilder;
                    }
                    else
                    {
                        _activeFilterGraph = filterGraph;
                        _activeCaptureGraphBuilder = _captureGraphBuilder;
                    }
                }
                else
                {
                    _activeFilterGraph = filterGraph;
                    _activeCaptureGraphBuilder = _captureGraphBuilder;
                }
                #endregion

                _logger.Debug("Capture - Step 4");
                #region capture filters
                // A capture device is also used as the source in the audio modes when it is
                // flagged as an audio source. In that case the audio step further down takes its
                // audio from that device.
                if (Mode == VFVideoCaptureMode.VideoCapture ||
                    Mode == VFVideoCaptureMode.VideoPreview ||
                    ((Mode == VFVideoCaptureMode.AudioCapture || Mode == VFVideoCaptureMode.AudioPreview) && Video_CaptureDevice_IsAudioSource))
                {
                    AddVideoCaptureSourceFromDevice(); // video
                }
                else if (Mode == VFVideoCaptureMode.ScreenCapture ||
                    Mode == VFVideoCaptureMode.ScreenPreview)
                {
                    AddVideoCaptureSourceFromDesktopScreen(); // screen
                }
                else if (Mode == VFVideoCaptureMode.IPVideoCapture ||
                    Mode == VFVideoCaptureMode.IPPreview)
                {
                    #region IP Camera
                    // HTTP IP cameras use the WMV source, DirectURL uses InitIPCapture, and every
                    // other IP source type falls through to the FFMPEG source.
                    if (IP_Camera_Type == VFIPSource.HTTP)
                    {
                        AddIPCameraWMVSource();
                    }
                    else if (IP_Camera_Type == VFIPSource.DirectURL)
                    {
                        InitIPCapture(); // direct
                    }
                    else
                    {
                        AddIPCameraFFMPEGSource(); // rtsp
                    }
                    #endregion
                }
                else if (Mode == VFVideoCaptureMode.CustomCapture ||
                    Mode == VFVideoCaptureMode.CustomPreview)
                {
                    // Custom modes get their source from CreateCustomSource; a mode that matches
                    // no branch adds no source at all.
                    CreateCustomSource();
                }

                #endregion

                _logger.Debug("Capture - Step 5");
                #region effects
                // The video processing chain is skipped for audio-only modes. IP modes enter it
                // only when their source produced a video output pin, because IP sources may fail
                // to give one.
                if (Mode != VFVideoCaptureMode.AudioCapture && Mode != VFVideoCaptureMode.AudioPreview)
                {
                    if (((Mode == VFVideoCaptureMode.IPVideoCapture || Mode == VFVideoCaptureMode.IPPreview) && _videoOutputPin != null) ||
                        Mode == VFVideoCaptureMode.VideoCapture || Mode == VFVideoCaptureMode.VideoPreview ||
                        Mode == VFVideoCaptureMode.CustomCapture || Mode == VFVideoCaptureMode.CustomPreview ||
                        Mode == VFVideoCaptureMode.ScreenCapture || Mode == VFVideoCaptureMode.ScreenPreview)
                    {
                        _logger.Debug("Capture - Step 5 - 1");
                        // Filters are added in a fixed order: effects, resize or crop, barcode
                        // reader, rotation, then the filters and sample grabber. Each one is added
                        // only when its feature is on.
                        if (_videoEffects.Count > 0)
                        {
                            AddVideoEffects(); // create video effects filters
                        }

                        _logger.Debug("Capture - Step 5 - 2");
                        if (Video_ResizeOrCrop_Enabled)
                        {
                            AddVideoResize(); // create resize filter
                        }

                        _logger.Debug("Capture - Step 5 - 3");
                        if (Barcode_Reader_Enabled)
                        {
                            AddBarcodeReader();
                        }

                        _logger.Debug("Capture - Step 5 - 4");
                        if (Video_Rotation != VFRotateMode.NoRotation)
                        {
                            AddVideoRotate(); // rotation
                        }

                        _logger.Debug("Capture - Step 5 - 5");

                        // With AudioOnly output no video filters or sample grabber are added, even
                        // though a video source may exist.
                        if (Output_Format != VFVideoCaptureOutputFormat.AudioOnly)
                        {
                            if (!Video_Sample_Grabber_Enabled ||
                                !Video_Sample_Grabber_UseForVideoEffects)
                            {
                                AddVideoFilters();
                            }

                            // The sample grabber is added when grabbing is enabled or the renderer
                            // is VMR9; since grabbing was forced on above, it is added for every
                            // output format except AudioOnly.
                            if (Video_Sample_Grabber_Enabled || Video_Renderer == VFVideoRendererInternal.VMR9)
                            {
                                AddVideoSampleGrabber();
                            }
                        }

                        _logger.Debug("Capture - Step 5 - 6");

                        #region debug
                        if (Debug_Mode)
                        {
                            // Writes a text dump of the graph as it stands after the video effects
                            // into Debug_Dir, which helps with checking the filter order.
                            SaveGraphAsText(filterGraph, Debug_Dir + @"\after_video_effects.txt");
                        }
                        #endregion

                        _logger.Debug("Capture - Step 5 - 7");

                        #region OpenCL init
                        // Only an error is logged when OpenCL is on but no processor exists; the
                        // build goes on without one.
                        if (OpenCL_Enabled && _openClProcessor == null)
                        {
                            _logger.Error("Capture - Step 7 - OpenCL kernel not started.");
                        }
                        #endregion

                        // CompleteVideoChain and SetReferenceClock run only inside this video
                        // branch, so audio modes and IP modes without a video pin skip both.
                        CompleteVideoChain();
                        _logger.Debug("Capture - Step 5 - 8");

                        #region refclock
                        SetReferenceClock();
                        _logger.Debug("Capture - Step 5 - 9");
                        #endregion
                    }
                }

                #endregion

                _logger.Debug("Capture - Step 6");
                #region audio pin
                // An audio source is needed when audio is recorded, played or streamed; otherwise
                // _audioOutputPin stays as the source step left it.
                if (Audio_RecordAudio || Audio_PlayAudio || Network_Streaming_Audio_Enabled)
                {
                    // For an IP camera with IP_Camera_Audio_Capture on, no separate audio source
                    // is added here. Whatever audio pin the IP source set up is used as is.
                    if (!IP_Camera_Audio_Capture ||
                        (Mode != VFVideoCaptureMode.IPPreview && Mode != VFVideoCaptureMode.IPVideoCapture))
                    {
                        if (Mode != VFVideoCaptureMode.CustomPreview && Mode != VFVideoCaptureMode.CustomCapture)
                        {
                            // The separate audio device path runs when there is no device filter,
                            // or when the device has no DV stream and is not flagged as an audio
                            // source. Otherwise the audio comes from the video device itself.
                            if (_videoCaptureDeviceFilter == null || (!_videoCaptureDeviceFilter.DVAvailable && !Video_CaptureDevice_IsAudioSource))
                            {
                                #region common audio capture
                                if (Debug_Mode)
                                    _logger.Debug("Adding common audio capture...");

                                AddAudioSource();

                                // Extra audio sources are added only after the main one, and only
                                // when the list is not empty.
                                if (_additionalAudioSources.Count > 0)
                                    AddAdditionalAudioSources();

                                if (Debug_Mode)
                                    _logger.Debug("Audio capture added");
                                #endregion
                            }
                            else
                            {
                                // The pin held from before is released before the device's own
                                // audio pin is stored, so its COM reference does not stay behind
                                // when the field is overwritten.
                                if (_audioOutputPin != null)
                                {
                                    Marshal.ReleaseComObject(_audioOutputPin);
                                    _audioOutputPin = null;
                                }

                                _logger.Debug("Video capture device will be used as audio source.");

                                // FindAudioOutput must run before AudioOutputPin is read, so the
                                // property gives the pin that was just found.
                                _videoCaptureDeviceFilter.FindAudioOutput();
                                _audioOutputPin = _videoCaptureDeviceFilter.AudioOutputPin;
                            }
                        }
                    }

                    // A null audio pin is only logged. Every meter and effect below is skipped,
                    // and later steps that check for a null pin skip their audio work as well.
                    if (_audioOutputPin == null)
                    {
                        _logger.Error("Audio output pin is null!");
                    }

                    #region VUMeter & effects
                    if (_audioOutputPin != null)
                    {
                        // The audio sample grabber is added first whenever either VU meter or
                        // audio grabbing is on, ahead of the effects and meters that follow.
                        if (Audio_VUMeter_Enabled || Audio_Sample_Grabber_Enabled || Audio_VUMeter_Pro_Enabled)
                        {
                            AddAudioSampleGrabber(); // split
                        }

                        if (Audio_Effects_Enabled)
                        {
                            AddAudioEffects();
                        }

                        if (Audio_VUMeter_Enabled)
                        {
                            AddAudioVUMeter();
                        }

                        if (Audio_VUMeter_Pro_Enabled)
                        {
                            AddNAVUMeter();
                        }
                    }
                    #endregion
                }
                #endregion

                _logger.Debug("Capture - Step 7");
                int hr;
                #region network streaming
                // The infinite tees and the extra output are built only when network streaming,
                // virtual camera or Decklink output is on.
                if (Network_Streaming_Enabled || Virtual_Camera_Output_Enabled || Decklink_Output_Enabled)
                {
                    // At most one of the three outputs may be on. Any pair, such as streaming plus
                    // Decklink, logs an error, calls Stop and returns, so the graph is never run.
                    if (Network_Streaming_Enabled && Virtual_Camera_Output_Enabled ||
                        Network_Streaming_Enabled && Decklink_Output_Enabled ||
                        Decklink_Output_Enabled && Virtual_Camera_Output_Enabled)
                    {
                        _logger.Error("Network streaming / virtual camera output / Decklink output can't be used at the same time. Please contact support.");
                        Stop();
                        return;
                    }

                    #region video
                    // The video infinite tee goes into the main graph, fed by the processed video
                    // pin, and is skipped for audio modes or when there is no video pin.
                    if (_videoOutputPin != null && Mode != VFVideoCaptureMode.AudioCapture && Mode != VFVideoCaptureMode.AudioPreview)
                    {
                        try
                        {
                            // A tee left over from an earlier start is cleared and disposed first;
                            // errors in that teardown are swallowed.
                            if (_videoInfTee != null)
                            {
                                _videoInfTee.Clear();
                                _videoInfTee.Dispose();
                                _videoInfTee = null;
                            }
                        }
                        catch
                        {
                        }

                        _videoInfTee = new DSInfTee();
                        _videoInfTee.Name = "Video Inf Tee";

                        // Init must add the tee to the graph before ConnectIn can link the
                        // upstream pin to it.
                        _videoInfTee.Init(filterGraph);

                        // A failed connection (any non-zero HRESULT) is only logged, and the
                        // method still goes on to take the tee's output pins.
                        hr = _videoInfTee.ConnectIn(filterGraph, _videoOutputPin);
                        if (hr != 0)
                            _logger.Error("ERROR: could not connect infinite tree!");

                        // Once the tee is fed, the source pin reference is released and
                        // _videoOutputPin is set to tee output 1. The streaming or external output
                        // step below takes its video from there.
                        if (_videoOutputPin != null)
                        {
                            Marshal.ReleaseComObject(_videoOutputPin);
                            _videoOutputPin = null;
                        }

                        _videoInfTee.GetOutPin(1, out _videoOutputPin);
                    }
                    #endregion

                    #region audio
                    // The audio infinite tee is built only when the audio pin exists and network
                    // streaming audio is enabled; otherwise the audio pin stays untouched.
                    if (_audioOutputPin != null && Network_Streaming_Audio_Enabled)
                    {
                        _audioInfTee = new DSInfTee();
                        _audioInfTee.Name = "Audio Inf Tee";

                        _audioInfTee.Init(filterGraph);

                        // As with video, a failed audio tee connection is only logged, and output
                        // 1 is still taken as the new audio pin.
                        hr = _audioInfTee.ConnectIn(filterGraph, _audioOutputPin);
                        if (hr != 0)
                        {
                            _logger.Error("ERROR: could not connect infinite tree!");
                        }

                        if (_audioOutputPin != null)
                        {
                            Marshal.ReleaseComObject(_audioOutputPin);
                            _audioOutputPin = null;
                        }

                        _audioInfTee.GetOutPin(1, out _audioOutputPin);
                    }
                    #endregion

                    #region streaming filters init
                    // IceCast MP3, FLV and the MJPEG formats go through AddNetworkStreamingOutput,
                    // and the H264 formats go through BuildNetworkStreamingSoftware. Any other
                    // streaming format adds no output here.
                    if (Network_Streaming_Enabled)
                    {
                        if (Network_Streaming_Format == VFNetworkStreamingFormat.IceCast_MP3_Audio)
                        {
                            AddNetworkStreamingOutput();
                        }
                        else if (Network_Streaming_Format == VFNetworkStreamingFormat.Stream_Flash_FLV)
                        {
                            AddNetworkStreamingOutput();
                        }
                        else if (Network_Streaming_Format == VFNetworkStreamingFormat.IP_Licensing_MJPEG_Cloud ||
                            Network_Streaming_Format == VFNetworkStreamingFormat.Wowza_Media_Indexer_MJPEG ||
                            Network_Streaming_Format == VFNetworkStreamingFormat.YouTube_RTMP_MJPEG_Generic)
                        {
                            AddNetworkStreamingOutput();
                        }
                        else if (Network_Streaming_Format == VFNetworkStreamingFormat.IP_Licensing_H264_Cloud ||
                            Network_Streaming_Format == VFNetworkStreamingFormat.YouTube_RTMP_H264_Generic ||
                            Network_Streaming_Format == VFNetworkStreamingFormat.Wowza_Streamer_H264)
                        {
                            BuildNetworkStreamingSoftware();
                        }
                    }
                    else if (Decklink_Output_Enabled)
                    {
                        // The pair check above ensures that only one of the three outputs is on,
                        // so the last else branch means virtual camera output alone.
                        AddDecklinkOutput();
                    }
                    else
                    {
                        AddVirtualCameraOutput();
                    }
                    #endregion

                    #region check connection
                    #region video
                    // recheck output pins for attached filter
                    if (_videoInfTee != null)
                    {
                        // After the external output has taken tee output 1, both the video output
                        // and the preview pin are moved to tee output 2. The old references are
                        // released first.
                        if (_videoOutputPin != null)
                        {
                            Marshal.ReleaseComObject(_videoOutputPin);
                            _videoOutputPin = null;
                        }

                        _videoInfTee.GetOutPin(2, out _videoOutputPin);

                        if (_videoPreviewPin != null)
                        {
                            Marshal.ReleaseComObject(_videoPreviewPin);
                            _videoPreviewPin = null;
                        }

                        _videoInfTee.GetOutPin(2, out _videoPreviewPin);
                    }

                    // CheckConnection decides which tee output later steps use. If it returns
                    // false, both pins go back to output 1 and an error is logged; if it returns
                    // true, both take output 2.
                    if (_videoOutputPin != null &&
                        Mode != VFVideoCaptureMode.AudioCapture && Mode != VFVideoCaptureMode.AudioPreview && _videoInfTee != null)
                    {
                        if (_videoInfTee.CheckConnection(filterGraph) == false)
                        {
                            if (_videoOutputPin != null)
                            {
                                Marshal.ReleaseComObject(_videoOutputPin);
                                _videoOutputPin = null;
                            }

                            _videoInfTee.GetOutPin(1, out _videoOutputPin);

                            _logger.Error("ERROR: Problems with inf tee! Do not check video connection.");

                            if (_videoPreviewPin != null)
                            {
                                Marshal.ReleaseComObject(_videoPreviewPin);
                                _videoPreviewPin = null;
                            }

                            _videoInfTee.GetOutPin(1, out _videoPreviewPin);
                        }
                        else
                        {
                            if (_videoOutputPin != null)
                            {
                                Marshal.ReleaseComObject(_videoOutputPin);
                                _videoOutputPin = null;
                            }

                            _videoInfTee.GetOutPin(2, out _videoOutputPin);

                            if (_videoPreviewPin != null)
                            {
                                Marshal.ReleaseComObject(_videoPreviewPin);
                                _videoPreviewPin = null;
                            }

                            _videoInfTee.GetOutPin(2, out _videoPreviewPin);
                        }
                    }
                    #endregion

                    // The audio tee check runs only for network streaming or Decklink; with
                    // virtual camera output the audio pin is left as set above.
                    if (Network_Streaming_Enabled || Decklink_Output_Enabled)
                    {
                        #region audio
                        if (Network_Streaming_Audio_Enabled && _audioInfTee != null)
                        {
                            // Same choice as for video: output 1 if CheckConnection returns false,
                            // output 2 if it returns true. The pin held before is released each
                            // time.
                            if (_audioInfTee.CheckConnection(filterGraph) == false)
                            {
                                if (_audioOutputPin != null)
                                {
                                    Marshal.ReleaseComObject(_audioOutputPin);
                                    _audioOutputPin = null;
                                }

                                _audioInfTee.GetOutPin(1, out _audioOutputPin);

                                _logger.Error("ERROR: Problems with inf tee! Do not check audio connection.");
                            }
                            else
                            {
                                if (_audioOutputPin != null)
                                {
                                    Marshal.ReleaseComObject(_audioOutputPin);
                                    _audioOutputPin = null;
                                }

                                _audioInfTee.GetOutPin(2, out _audioOutputPin);
                            }
                        }
                        #endregion
                    }
                    #endregion
                }
                #endregion

                #region Video smart tee
                _logger.Debug("Capture - Step 8");
                // videoRouted records whether the capture-mode split below ran; the preview check
                // after it only writes a log entry.
                bool videoRouted = false;
                // The smart tee split applies only to the four video capture modes, and only when
                // the processed video pin exists.
                if ((Mode == VFVideoCaptureMode.VideoCapture || Mode == VFVideoCaptureMode.ScreenCapture ||
                    Mode == VFVideoCaptureMode.IPVideoCapture || Mode == VFVideoCaptureMode.CustomCapture) &&
                    _videoOutputPin != null)
                {
                    // With streaming, virtual camera or Decklink on, the infinite tee already
                    // supplied the pins, so no smart tee is added.
                    if (!Network_Streaming_Enabled && !Virtual_Camera_Output_Enabled &&
                        !Decklink_Output_Enabled)
                    {
                        // Direct stream formats on capture devices and direct capture formats on
                        // IP cameras use no smart tee. The preview pin and output pin then point
                        // to the same COM object.
                        if ((Mode == VFVideoCaptureMode.VideoCapture && (Output_Format == VFVideoCaptureOutputFormat.DirectStream_DV || Output_Format == VFVideoCaptureOutputFormat.DirectStream_MPEG)) ||
                            (Mode == VFVideoCaptureMode.IPVideoCapture && (Output_Format == VFVideoCaptureOutputFormat.DirectCaptureMKV || Output_Format == VFVideoCaptureOutputFormat.DirectCaptureMPEGTS || Output_Format == VFVideoCaptureOutputFormat.DirectCaptureAVI)))
                        {
                            _videoPreviewPin = _videoOutputPin;
                        }
                        else
                        {
                            // For every other capture format, a smart tee in the main graph splits
                            // the video. Its output 2 becomes the preview pin.
                            _videoSmartTee = new DSSmartTee();
                            _videoSmartTee.Name = "Video Smart Tee";

                            _videoSmartTee.Init(filterGraph);
                            // If ConnectIn fails, the error is logged and _videoOutputPin keeps
                            // the source pin, and no preview pin is taken from the tee.
                            hr = _videoSmartTee.ConnectIn(filterGraph, _videoOutputPin, false, false, null);

                            if (hr != 0)
                                _logger.Error("ERROR: Can't connect SmartTee");
                            else
                            {
                                if (_videoOutputPin != null)
                                {
                                    // The source pin is released only after a successful
                                    // connection, because the tee now holds the link.
                                    global::VisioForge.Shared.ComHelper.ReleaseComObject(_videoOutputPin);
                                    _videoOutputPin = null;
                                }

                                _videoSmartTee.GetOutPin(2, out _videoPreviewPin);
                            }
                        }
                    }

                    // For formats that write through an encoder, and with no external output on,
                    // the output pin is then re-taken from the smart tee's GetOut. For example, a
                    // VideoCapture with AVI output ends up with the preview on tee output 2 and
                    // encoding on GetOut.
                    if (Output_Format != VFVideoCaptureOutputFormat.DirectStream_DV &&
                        Output_Format != VFVideoCaptureOutputFormat.DirectStream_MPEG &&
                        Output_Format != VFVideoCaptureOutputFormat.DirectCaptureMKV &&
                        Output_Format != VFVideoCaptureOutputFormat.DirectCaptureMPEGTS &&
                        Output_Format != VFVideoCaptureOutputFormat.DirectCaptureAVI &&
                        !Network_Streaming_Enabled && !Virtual_Camera_Output_Enabled &&
                        !Decklink_Output_Enabled)
                    {
                        if (_videoOutputPin != null)
                        {
                            Marshal.ReleaseComObject(_videoOutputPin);
                            _videoOutputPin = null;
                        }

                        _videoSmartTee.GetOut(out _videoOutputPin); // get video from smart tee
                    }

                    // In separate capture, the video is connected into the separate graph. The
                    // bridge capture part is added here only when no audio is recorded and no
                    // muxer exists yet; otherwise the audio section adds it after
                    // ConnectAudioInput.
                    if (SeparateCapture_Enabled)
                    {
                        ConnectVideoInput();
                        if (!Audio_RecordAudio && _separateCaptureMuxer == null)
                        {
                            AddBridgeCapturePart();
                        }
                    }

                    videoRouted = true;
                }

                if (!videoRouted &&
                    (Mode == VFVideoCaptureMode.VideoPreview || Mode == VFVideoCaptureMode.ScreenPreview ||
                    Mode == VFVideoCaptureMode.IPPreview || Mode == VFVideoCaptureMode.CustomPreview ||
                    Mode == VFVideoCaptureMode.AudioPreview || Mode == VFVideoCaptureMode.AudioCapture ||
                    (Mode == VFVideoCaptureMode.VideoCapture && Output_Format == VFVideoCaptureOutputFormat.WMV)))
                {
                    _logger.Debug("Capture - Step 9");
                }
                #endregion

                _logger.Debug("Capture - Step 10");
                if (Debug_Mode)
                {
                    _logger.Debug("Capture - Step 10 - 1");
                }

                #region Audio
                // Only the capture modes, including AudioCapture, insert an audio smart tee. They
                // do so only when audio is both recorded and played, a pin exists, and audio is
                // not being network streamed, or virtual camera output is on.
                if (Mode == VFVideoCaptureMode.VideoCapture || Mode == VFVideoCaptureMode.ScreenCapture || Mode == VFVideoCaptureMode.AudioCapture ||
                    Mode == VFVideoCaptureMode.IPVideoCapture || Mode == VFVideoCaptureMode.CustomCapture)
                {
                    // smart tee
                    if ((!Network_Streaming_Enabled || !Network_Streaming_Audio_Enabled || Virtual_Camera_Output_Enabled) &&
                        (Audio_RecordAudio && Audio_PlayAudio && _audioOutputPin != null))
                    {
                        // The same direct stream and direct capture formats that skip the video
                        // smart tee also skip the audio one. After the split, tee output 1 becomes
                        // the audio pin that the encoder reads.
                        if (!((Mode == VFVideoCaptureMode.VideoCapture && (Output_Format == VFVideoCaptureOutputFormat.DirectStream_DV || Output_Format == VFVideoCaptureOutputFormat.DirectStream_MPEG)) ||
                            (Mode == VFVideoCaptureMode.IPVideoCapture && (Output_Format == VFVideoCaptureOutputFormat.DirectCaptureMKV || Output_Format == VFVideoCaptureOutputFormat.DirectCaptureMPEGTS || Output_Format == VFVideoCaptureOutputFormat.DirectCaptureAVI))))
                        {
                            if (Debug_Mode)
                                _logger.Debug("Adding AUDIO SMART TEE...");

                            _audioSmartTee = new DSSmartTee();
                            _audioSmartTee.Name = "Audio Smart Tee";

                            _audioSmartTee.Init(filterGraph);
                            _audioSmartTee.ConnectIn(filterGraph, _audioOutputPin, false, false, null);

                            if (_audioOutputPin != null)
                            {
                                Marshal.ReleaseComObject(_audioOutputPin);
                                _audioOutputPin = null;
                            }

                            _audioSmartTee.GetOutPin(1, out _audioOutputPin);

                            if (Debug_Mode)
                                _logger.Debug("AUDIO SMART TEE added");
                        }
                    }

                    _logger.Debug("Capture - Step 11");

                    #region Common audio
                    if (Audio_RecordAudio)
                    {
                        _logger.Debug("Capture - Step 11 - 1");

                        // The order here is ConnectAudioInput, then the bridge capture part if no
                        // muxer exists, then GetAudioOutput. Because of the muxer check, a bridge
                        // added during the video step is not added a second time.
                        if (SeparateCapture_Enabled)
                        {
                            ConnectAudioInput();
                            if (_separateCaptureMuxer == null)
                                AddBridgeCapturePart();

                            GetAudioOutput();
                        }
                    }
                    #endregion
                }
                #endregion


                #region compressors
                _logger.Debug("Capture - Step 12");

                // Video writers are built only for the four video capture modes; AudioCapture gets
                // only the audio encoder step below.
                if (Mode == VFVideoCaptureMode.VideoCapture || Mode == VFVideoCaptureMode.ScreenCapture ||
                    Mode == VFVideoCaptureMode.IPVideoCapture || Mode == VFVideoCaptureMode.CustomCapture)
                {
                    // In separate capture, GetVideoOutput must run before the format switch so
                    // that the writer methods work with the separate graph's output.
                    if (SeparateCapture_Enabled)
                    {
                        GetVideoOutput();
                    }

                    switch (Output_Format)
                    {
                        // MKV and AVI share one builder; the boolean chooses MKV when true and AVI
                        // when false.
                        case VFVideoCaptureOutputFormat.MKV:
                            {
                                CreateAviMkvOutput(true);
                                break;
                            }
                        case VFVideoCaptureOutputFormat.AVI:
                            {
                                CreateAviMkvOutput(false);
                                break;
                            }
                        case VFVideoCaptureOutputFormat.WMV:
                            {
                                AddVideo();
                                break;
                            }
                        case VFVideoCaptureOutputFormat.WebM:
                            {
                                AddWebMVideo();
                                break;
                            }
                        case VFVideoCaptureOutputFormat.DV:
                            {
                                AddDVVideo();
                                break;
                            }
                        case VFVideoCaptureOutputFormat.MP4_Legacy:
                            {
                                create_h264_cuda_graph_video();
                                break;
                            }

                        #region Direct capture
                        case VFVideoCaptureOutputFormat.DirectCaptureMKV:
                            {
                                // DirectCaptureMKV is built only in IPVideoCapture mode; every
                                // other mode just logs an error and gets no writer.
                                if (Mode == VFVideoCaptureMode.IPVideoCapture)
                                    InitDirectCapture();
                                else
                                    _logger.Error("DirectCaptureMKV output can be used only for IP cameras and capture devices with H264 output.");
                                break;
                            }
                        case VFVideoCaptureOutputFormat.DirectCaptureMP4:
                        case VFVideoCaptureOutputFormat.DirectCaptureMPEGTS:
                        case VFVideoCaptureOutputFormat.DirectCaptureAVI:
                        case VFVideoCaptureOutputFormat.DirectCaptureMP4_GDCL:
                            {
                                // IP cameras use InitDirectCapture. A VideoCapture device of
                                // compression driver type whose subtype is not the x264 encoder
                                // uses BuildDirectCaptureMP4, and a device with the x264 encoder
                                // subtype uses SetupSensorayMP4Capture. Every other case gets an
                                // error log and no writer.
                                if (Mode == VFVideoCaptureMode.IPVideoCapture)
                                    InitDirectCapture();
                                else if (Mode == VFVideoCaptureMode.VideoCapture &&
                                    _videoCaptureDeviceFilter.DeviceType == VFDeviceType.Video_Compression_Driver &&
                                    _videoCaptureDeviceFilter.DeviceSubtype != VFDeviceSubtype.MS_x264_Encoder_Filter)
                                    BuildDirectCaptureMP4();
                                else if (Mode == VFVideoCaptureMode.VideoCapture &&
                                    _videoCaptureDeviceFilter.DeviceSubtype == VFDeviceSubtype.MS_x264_Encoder_Filter)
                                    SetupSensorayMP4Capture();
                                else
                                    _logger.Error("DirectCaptureMP4 output can be used only for IP cameras and capture devices with H264 output.");

                                break;
                            }
                        #endregion

                        case VFVideoCaptureOutputFormat.Custom:
                            {
                                SetupCustomOutput();
                                break;
                            }
                        case VFVideoCaptureOutputFormat.FFMPEG:
                            {
                                FFMPEGAddVideo(Output_Filename);
                                break;
                            }
                        case VFVideoCaptureOutputFormat.MPEG_TS:
                            {
                                MSMPEG2AddVideo();
                                break;
                            }
                        case VFVideoCaptureOutputFormat.AudioOnly:
                            {
                                CreateAudioOnlyOutput();
                                break;
                            }
                        case VFVideoCaptureOutputFormat.MP4:
                            {
                                BuildMP4AddVideo();
                                break;
                            }
                        // Encrypted output reuses the MP4 builder for Format1 and the legacy path
                        // for Format2; any other encryption format adds no writer.
                        case VFVideoCaptureOutputFormat.Encrypted:
                            {
                                switch (Encryption_Format)
                                {
                                    case VFEncryptionFormat.Format1:
                                        BuildMP4AddVideo();
                                        break;
                                    case VFEncryptionFormat.Format2:
                                        create_h264_cuda_graph_video();
                                        break;
                                }

                                break;
                            }

                        // Formats not listed here, such as DirectStream_DV, WMA or MP3, add no
                        // video writer in this switch.
                        default:
                            break;
                    }
                }
                #endregion

                _logger.Debug("Capture - Step 13");
                #region Audio codec
                if (Mode == VFVideoCaptureMode.VideoCapture || Mode == VFVideoCaptureMode.ScreenCapture || Mode == VFVideoCaptureMode.AudioCapture ||
                    Mode == VFVideoCaptureMode.IPVideoCapture || Mode == VFVideoCaptureMode.CustomCapture)
                {
                    // Audio encoders follow the same mode filter as the smart tee section and are
                    // added only when audio is recorded. They are chosen by the same
                    // Output_Format.
                    if (Audio_RecordAudio)
                    {
                        switch (Output_Format)
                        {
                            // AVI and MKV share one audio path. Formats absent from this switch,
                            // such as the direct capture formats, get no audio encoder and no
                            // error.
                            case VFVideoCaptureOutputFormat.AVI:
                            case VFVideoCaptureOutputFormat.MKV:
                                {
                                    add_audio();
                                    break;
                                }
                            case VFVideoCaptureOutputFormat.WMV:
                                {
                                    AddWMVAudioOutput();
                                    break;
                                }
                            case VFVideoCaptureOutputFormat.WebM:
                                {
                                    AddWebMAudio();
                                    break;
                                }
                            case VFVideoCaptureOutputFormat.WMA:
                                {
                                    AddWMArchive();
                                    break;
                                }
                            case VFVideoCaptureOutputFormat.MP3:
                                {
                                    AddLAMEAudioEncoder(true);
                                    break;
                                }
                            case VFVideoCaptureOutputFormat.ACM:
                                {
                                    AddNativeAudioEncoder();
                                    break;
                                }
                            case VFVideoCaptureOutputFormat.DV:
                                {
                                    AddDVAudio();
                                    break;
                                }
                            case VFVideoCaptureOutputFormat.Custom:
                                {
                                    BuildCustomOutputAddAudio();
                                    break;
                                }
                            case VFVideoCaptureOutputFormat.FFMPEG:
                                {
                                    FFMPEGAddAudio();
                                    break;
                                }
                            case VFVideoCaptureOutputFormat.MPEG_TS:
                                {
                                    MSMPEG2AddAudio();
                                    break;
                                }
                            case VFVideoCaptureOutputFormat.AudioOnly:
                                {
                                    CreateAudioOnlyEncoder();
                                    break;
                                }
                            case VFVideoCaptureOutputFormat.MP4_Legacy:
                                {
                                    create_h264_cuda_graph_audio();
                                    break;
                                }
                            case VFVideoCaptureOutputFormat.MP4:
                                {
                                    BuildMP4AddAudio();
                                    break;
                                }
                            // As in the video switch, Format1 maps to the MP4 audio builder and
                            // Format2 to the legacy one.
                            case VFVideoCaptureOutputFormat.Encrypted:
                                {
                                    switch (Encryption_Format)
                                    {
                                        case VFEncryptionFormat.Format1:
                                            BuildMP4AddAudio();
                                            break;
                                        case VFEncryptionFormat.Format2:
                                            create_h264_cuda_graph_audio();
                                            break;
                                    }
                                    break;
                                }
                        }

                        if (Debug_Mode)
                            _logger.Debug("Audio codecs created");
                    }
                }
                #endregion

                _logger.Debug("Capture - Step 14");
                #region audio play
                // Audio playback is added for any mode when Audio_PlayAudio is on, using the audio
                // pin as it stands after the tees above.
                if (Audio_PlayAudio)
                {
                    if (Debug_Mode)
                        _logger.Debug("Adding audio playing...");

                    // An empty or null output device name is replaced by the named default
                    // DirectSound device, and the property keeps that new value.
                    if (string.IsNullOrEmpty(Audio_OutputDevice))
                        Audio_OutputDevice = "Default DirectSound Device";

                    // The renderer filter is looked up by name within the audio renderer category
                    // and added to the main graph by Init.
                    _audioRenderer = new DSAudioOutput();
                    _audioRenderer.FilterCategory = FilterCategory.AudioRendererCategory;
                    _audioRenderer.Name = Audio_OutputDevice;
                    _audioRenderer.Init(filterGraph);

                    // A missing renderer filter is only logged; _audioRenderer stays set, so the
                    // volume step below still tries InitIntf on it.
                    if (_audioRenderer.Filter != null)
                    {
                        ConnectAudioRenderer();
                    }
                    else
                    {
                        _logger.Error("ERROR: Audio renderer filter not found");
                    }

                    if (Debug_Mode)
                        _logger.Debug("Audio playing added");
                }

                #endregion

                _logger.Debug("Capture - Step 15");
                if (Debug_Mode)
                {
                    _logger.Debug("Capture - Step 15 - 1");
                }

                #region renderer connect
                // Preview modes render _videoOutputPin directly, and IPPreview does so only if a
                // pin exists. Capture modes render _videoPreviewPin instead.
                if (Mode == VFVideoCaptureMode.VideoPreview || Mode == VFVideoCaptureMode.ScreenPreview ||
                    (Mode == VFVideoCaptureMode.IPPreview && _videoOutputPin != null) ||
                    Mode == VFVideoCaptureMode.CustomPreview)
                {
                    _logger.Debug("Capture - Step 16");

                    AddVideoRenderer();

                    // With no additional screens the main screen is linked to the pin and then
                    // configured. With one or more, ConfigureMultiscreen takes the pin instead.
                    if (_additionalScreens.Count == 0)
                    {
                        hr = dsMainScreen.ConnectIn(filterGraph, _videoOutputPin);

                        if (hr != 0)
                        {
                            _logger.Error("ERROR: Can't connect main screen with output video pin!");
                        }

                        ConfigureMainScreen();
                    }
                    else
                    {
                        ConfigureMultiscreen(_videoOutputPin);
                    }
                }
                else if (Mode == VFVideoCaptureMode.VideoCapture ||
                    Mode == VFVideoCaptureMode.ScreenCapture ||
                    Mode == VFVideoCaptureMode.IPVideoCapture ||
                    Mode == VFVideoCaptureMode.CustomCapture)
                {
                    // A capture mode without a preview pin, such as one whose smart tee failed to
                    // connect, gets no video renderer.
                    if (_videoPreviewPin != null)
                    {
                        _logger.Debug("Capture - Step 17");

                        // With an external output on, the preview pin is moved to infinite tee
                        // output 3. Outputs 1 and 2 are already used for the external output and
                        // the capture path.
                        if (Network_Streaming_Enabled || Virtual_Camera_Output_Enabled ||
                            Decklink_Output_Enabled)
                        {
                            if (_videoPreviewPin != null)
                            {
                                Marshal.ReleaseComObject(_videoPreviewPin);
                                _videoPreviewPin = null;
                            }

                            _videoInfTee.GetOutPin(3, out _videoPreviewPin);
                        }

                        AddVideoRenderer();

                        if (_additionalScreens.Count == 0)
                        {
                            // Here the HRESULT of ConnectIn is not checked; ConfigureMainScreen
                            // runs either way.
                            dsMainScreen.ConnectIn(filterGraph, _videoPreviewPin);

                            ConfigureMainScreen();
                        }
                        else
                        {
                            ConfigureMultiscreen(_videoPreviewPin);
                        }
                    }
                }
                #endregion

                #region monitor size
                // Once a renderer exists, the input frame size is passed to the main screen and
                // the renderer is updated. Errors are swallowed so that the start is not aborted.
                if (dsMainScreen != null && dsMainScreen.GetRenderer() != null &&
                    Mode != VFVideoCaptureMode.AudioCapture &&
                    Mode != VFVideoCaptureMode.AudioPreview)
                {
                    _logger.Debug("Capture - Step 18");

                    try
                    {
                        dsMainScreen.VideoWidth = VideoInWidth;
                        dsMainScreen.VideoHeight = VideoInHeight;
                        dsMainScreen.UpdateRenderer(filterGraph);
                    }
                    catch
                    {
                    }
                }
                #endregion

                if (Debug_Mode)
                    _logger.Debug("debug #2...");

                _logger.Debug("Capture - Step 19");

                if (Mode != VFVideoCaptureMode.AudioCapture && Mode != VFVideoCaptureMode.AudioPreview)
                {
                    // Of the modes that reach here, only VideoCapture and VideoPreview ask the
                    // device filter for a dropped-frames interface through the capture graph
                    // builder.
                    if (Mode != VFVideoCaptureMode.ScreenCapture && Mode != VFVideoCaptureMode.ScreenPreview &&
                        Mode != VFVideoCaptureMode.IPVideoCapture && Mode != VFVideoCaptureMode.IPPreview &&
                        Mode != VFVideoCaptureMode.CustomCapture && Mode != VFVideoCaptureMode.CustomPreview)
                    {
                        _videoCaptureDeviceFilter.FindDroppedFramesIntf(_captureGraphBuilder, out _droppedFramesIntf);
                    }

                    // show effects
                    if (Video_Effects_Enabled && _videoEffectsForm != null)
                    {
                        if (Debug_Mode)
                            _logger.Debug("Capture - Step 21 - Showing effect dialog form...");

                        if (Debug_Mode)
                            _logger.Debug("Video effects form is available");
                    }
                }


                _logger.Debug("Capture - Step 20");
                #region audio renderer
                // Volume and balance are applied from the stored fields only if InitIntf succeeds
                // on the built graph; otherwise an error is logged.
                try
                {
                    if (_audioRenderer != null)
                    {
                        if (_audioRenderer.InitIntf(filterGraph))
                        {
                            _audioRenderer.Volume = _audioVolume;
                            _audioRenderer.Balance = _audioBalance;
                        }
                        else
                        {
                            _logger.Error("ERROR: Problems with audio renderer initialization");
                        }
                    }
                }
                catch
                {
                }
                #endregion

                _logger.Debug("Capture - Step 21");
                #region SaveGraph

                // The prerun graph files are saved before Run so they can be compared with the run
                // pair saved after it. Both go into Debug_Dir joined with a backslash.
                if (Debug_Mode)
                {
                    _logger.Debug("saving graphs...");

                    string graphPath = Debug_Dir + @"\" + "grf_prerun.grf".Replace(@"\\", @"\");
                    FilterGraphTools.SaveGraphFile(filterGraph, graphPath);

                    graphPath = Debug_Dir + @"\" + "log_prerun.txt".Replace(@"\\", @"\");
                    FilterGraphTools.SaveGraphAsText(filterGraph, graphPath);
                }

                #endregion

                _logger.Debug("Capture - Step 22");
                // The audio-only encoder is configured before Run, and only when its interface is
                // available and the output format is AudioOnly.
                if (_audioOnlyEncoder != null && _audioOnlyEncoder.IntfAvailable && Output_Format == VFVideoCaptureOutputFormat.AudioOnly)
                {
                    ConfigureAudioOnlyEncoder(_audioOnlyEncoder);
                }

                _logger.Debug("Capture - Step 23");

                try
                {
                    // The still frame grabber is added as the last graph change before Run; if
                    // adding it fails, the error is swallowed.
                    if (Video_Still_Frames_Grabber_Enabled)
                    {
                        AddStillSampleGrabber();
                    }
                }
                catch
                {
                }

                // The main graph is run. A negative HRESULT is a COM failure, which here is only
                // logged before the remaining steps go on.
                hr = _mediaControl.Run();
                if (hr < 0)
                {
                    _logger.Error("Can't run preview (" + hr.ToString("X"));
                }

                _logger.Debug("Capture - Step 24");

                // The audio-only timer starts only after Run, under the same conditions that
                // configured the encoder before it.
                if (_audioOnlyEncoder != null && _audioOnlyEncoder.IntfAvailable && Output_Format == VFVideoCaptureOutputFormat.AudioOnly)
                {
                    _audioOnlyTimer.Start();
                }

                _logger.Debug("Capture - Step 25");
                #region Direct capture
                try
                {
                    // Direct capture output is started after the graph runs; errors there are
                    // swallowed.
                    if (_directCaptureOutput != null)
                    {
                        _directCaptureOutput.DirectCaptureStart();
                    }
                }
                catch
                {
                }
                #endregion


                #region SeparateCapture autostart
                _logger.Debug("Capture - Step 26");
                // Separate capture starts by itself only when its graph was created, which happens
                // only in capture modes, and only when autostart is on.
                if (SeparateCapture_Enabled && _separateMediaControl != null && SeparateCapture_AutostartCapture)
                {
                    SeparateCapture_Start();
                }
                #endregion

                _logger.Debug("Capture - Step 27");
                _logger.Debug("Preview started!");

                // Status becomes Preview for every mode that reaches this point, capture modes
                // included, and even when Run returned a failure.
                Status = VFVideoCaptureStatus.Preview;

                #region SaveGraph

                // The run-time graph dump is in its own try, so a failure while saving does not
                // reach the outer catch and call Stop.
                try
                {
                    if (Debug_Mode)
                    {
                        string graphPath = Debug_Dir + @"\" + "grf_run.grf".Replace(@"\\", @"\");
                        FilterGraphTools.SaveGraphFile(filterGraph, graphPath);

                        graphPath = Debug_Dir + @"\" + "log_run.txt".Replace(@"\\", @"\");
                        FilterGraphTools.SaveGraphAsText(filterGraph, graphPath);
                    }
                }
                catch
                {
                }

                #endregion

                _logger.Debug("Capture - Step 30");

                #endregion
            }
            catch (Exception ex)
            {
                _logger.Error("ERR: StartCapture");
                _logger.Error("Start error: " + ex.Message);
                // After logging the message, Stop is called, which runs the class's shutdown path
                // on the partly built graph.
                Stop();
            }
        }
    }
}
