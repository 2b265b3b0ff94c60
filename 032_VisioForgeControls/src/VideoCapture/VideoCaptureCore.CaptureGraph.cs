/*
 * Builds and starts the DirectShow filter graph for one capture or preview session. CaptureMain
 * sorts the current Mode into overlapping sets and resets per-session counters. It then creates
 * the graph and its control interfaces and adds, in this order, a source, the video and audio
 * processing chains, any extra outputs behind infinite tees, the file writers chosen by the output
 * format, the audio renderer and the video renderer. The fields videoPin, videoPreviewPin and
 * audioOutputPin carry the current end of each chain from step to step; when a tee is inserted,
 * the old pin is released and replaced by a tee output. Any exception is logged and followed by
 * Stop, and the graph is started at the end unless start is delayed.
 */
namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;

    using VisioForge.MediaFramework.Classes;
    using DirectShowLib;
    using VisioForge.Shared.NAudio.VisioForge;
    using VisioForge.Types;
    using VisioForge.Types.OutputFormat;

    /// <summary>
    /// Class for video capture from any DirectShow-compatible video capture or file sources.
    /// </summary>
    public partial class VideoCaptureCore : IVideoCaptureCore
    {
        #region Capture

        /// <summary>
        /// Captures the main.
        /// </summary>
        private void CaptureMain()
        {
            this.TrackFeature("CaptureMain", "Main");

            // Every step below runs inside this one try. An exception from any step is caught by
            // the final catch, which logs it and calls Stop. That includes the
            // ArgumentOutOfRangeException for an unknown IP source type and the
            // InvalidCastException from a wrong output settings type.
            try
            {
                // videoCaptureMode holds the seven capture modes that produce video. It decides
                // whether Step 8 inserts the video smart tee, whether Step 12 adds a video writer
                // and whether Step 17 connects the preview renderer. ScreenCapture and BDACapture
                // are in this set; KinectCapture is not.
                var videoCaptureMode = this.Mode == VFVideoCaptureMode.VideoCapture
                                       || this.Mode == VFVideoCaptureMode.ScreenCapture
                                       || this.Mode == VFVideoCaptureMode.CustomCapture
                                       || this.Mode == VFVideoCaptureMode.IPCapture
                                       || this.Mode == VFVideoCaptureMode.PushSourceCapture
                                       || this.Mode == VFVideoCaptureMode.BDACapture
                                       || this.Mode == VFVideoCaptureMode.DecklinkSourceCapture;

                // captureMode adds AudioCapture to the video capture modes. AudioPreview is not in
                // it, so no preview mode takes part in separate capture, gets the audio smart tee
                // or gets an audio writer in Step 13.
                var captureMode = videoCaptureMode || this.Mode == VFVideoCaptureMode.AudioCapture;

                // encoderCaptureMode differs from videoCaptureMode: it includes KinectCapture and
                // leaves out ScreenCapture and BDACapture. It gates the WMV filter blacklist, with
                // ScreenCapture added there by hand. It also decides whether an FFMPEGExe or
                // VLCExe main output handles network streaming itself.
                var encoderCaptureMode = this.Mode == VFVideoCaptureMode.VideoCapture
                                         || this.Mode == VFVideoCaptureMode.KinectCapture
                                         || this.Mode == VFVideoCaptureMode.IPCapture
                                         || this.Mode == VFVideoCaptureMode.PushSourceCapture
                                         || this.Mode == VFVideoCaptureMode.CustomCapture
                                         || this.Mode == VFVideoCaptureMode.DecklinkSourceCapture;

                // videoSourceMode lists twelve capture and preview modes whose source feeds the
                // Step 5 video chain. BDA modes join that chain separately at Step 5, and audio
                // and Kinect modes are left out. The frame-rate default below also uses this set.
                var videoSourceMode = this.Mode == VFVideoCaptureMode.VideoCapture
                                      || this.Mode == VFVideoCaptureMode.VideoPreview
                                      || this.Mode == VFVideoCaptureMode.ScreenCapture
                                      || this.Mode == VFVideoCaptureMode.ScreenPreview
                                      || this.Mode == VFVideoCaptureMode.IPCapture
                                      || this.Mode == VFVideoCaptureMode.IPPreview
                                      || this.Mode == VFVideoCaptureMode.CustomCapture
                                      || this.Mode == VFVideoCaptureMode.CustomPreview
                                      || this.Mode == VFVideoCaptureMode.PushSourceCapture
                                      || this.Mode == VFVideoCaptureMode.PushSourcePreview
                                      || this.Mode == VFVideoCaptureMode.DecklinkSourceCapture
                                      || this.Mode == VFVideoCaptureMode.DecklinkSourcePreview;

                // This check runs before any graph object is created in this call. The old
                // renderer with the async API is rejected with a log entry and Stop.
                if (this.asyncMode && this.Video_Renderer.Video_Renderer == VFVideoRendererInternal.VideoRenderer)
                {
                    this.logger?.Error("Video renderer (old) is not compatible with async API. Please use VMR-9 or EVR.");
                    this.Stop();
                    return;
                }

                // Per-session state is reset so that counters and pause timing from an earlier run
                // do not carry over. Face tracking is on whenever Face_Tracking is set. Input
                // width, height and frame rate start at 0; the frame-rate block and the IP source
                // branch may overwrite them.
                this.faceTrackingEnabled = this.Face_Tracking != null;
                this.pausedDuration = TimeSpan.Zero;
                this.pauseStartTime = TimeSpan.Zero;
                this.paused = false;
                this.inputVideoWidth = 0;
                this.inputVideoHeight = 0;
                this.inputVideoFrameRate = 0;
                this.lastVideoTimestamp = TimeSpan.Zero;
                this.videoFramesCount = 0;
                this.audioSamplesCount = 0;

                this.logger?.Debug("Capture - Step 1");

                // A statistics timer left from an earlier session is stopped and disposed. If Stop
                // or Dispose throws, the error is only logged, and the field keeps the old timer
                // because the null assignment is skipped.
                if (this.statisticsTimer != null)
                {
                    try
                    {
                        this.statisticsTimer.Stop();
                        this.statisticsTimer.Dispose();
                        this.statisticsTimer = null;
                    }
                    catch (Exception ex)
                    {
                        this.logger?.Error(ex.Message, ex);
                    }
                }

                try
                {
                    // A frame rate below 0.1 counts as unset. For device modes, the first frame
                    // rate of the device's first format is used, or 25 if that format lists none;
                    // all other video modes get 25. If the device lists no formats, the rate is
                    // left as it was and inputVideoFrameRate copies it. First() throws when no device
                    // has this name; the catch logs it and the rate is left unchanged.
                    if (videoSourceMode && this.Video_CaptureDevice_FrameRate < 0.1)
                    {
                        if (this.Mode == VFVideoCaptureMode.VideoCapture || this.Mode == VFVideoCaptureMode.VideoPreview)
                        {
                            // The device is matched by exact, case-sensitive comparison with
                            // Video_CaptureDevice as it stands at this point.
                            var device = this.mediaDevices.VideoCaptureDevices.First(d => d.Name == this.Video_CaptureDevice);
                            var formats = device.VideoFormats;
                            if (formats.Count > 0)
                            {
                                // The device lists the frame rates of its formats as text.
                                var frameRates = device.VideoFrameRates;
                                if (frameRates.Count > 0)
                                {
                                    // The first listed rate is parsed with the invariant culture,
                                    // so an entry like "29.97" gives 29.97 whatever the machine's
                                    // locale. Text that is not a number throws, and the catch
                                    // below logs it and leaves the rate unset.
                                    this.Video_CaptureDevice_FrameRate = double.Parse(frameRates[0], System.Globalization.CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    this.Video_CaptureDevice_FrameRate = 25;
                                }
                            }
                        }
                        else
                        {
                            this.Video_CaptureDevice_FrameRate = 25;
                        }

                        this.inputVideoFrameRate = this.Video_CaptureDevice_FrameRate;
                    }
                }
                catch (Exception ex)
                {
                    this.logger?.Error(ex.Message, ex);
                }

                // Every later step sees a non-null device name with no surrounding whitespace;
                // null becomes an empty string.
                if (this.Video_CaptureDevice == null)
                {
                    this.Video_CaptureDevice = string.Empty;
                }
                else
                {
                    this.Video_CaptureDevice = this.Video_CaptureDevice.Trim();
                }

                // AudioCapture forces recording on, so Steps 6, 11 and 13 take their audio
                // branches even if the caller left Audio_RecordAudio false. The property keeps the
                // new value after this call.
                if (this.Mode == VFVideoCaptureMode.AudioCapture)
                {
                    this.Audio_RecordAudio = true;
                }

                this.logger?.Debug("Capture - Step 2");

                // A new filter graph is created on each call and replaces the previous one in the
                // field.
                this.filterGraph = (IFilterGraph2)new FilterGraph();

                // In debug mode DsROTEntry registers the graph in the Running Object Table so that
                // an external graph viewer can attach to it. A failure here is only logged.
                if (this.Debug_Mode)
                {
                    try
                    {
                        this.rotEntry = new DsROTEntry(this.filterGraph);
                    }
                    catch (Exception ex)
                    {
                        this.logger?.Error(ex.Message, ex);
                    }
                }

                // The builder is bound to the main graph; Step 19 later uses it to look up the
                // dropped-frames interface.
                this.captureGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
                this.captureGraphBuilder.SetFiltergraph(this.filterGraph);

                // This applies to WMV output in an encoder mode or ScreenCapture. The shared
                // blacklist is attached to the main graph, and one filter name is added to the
                // list after it has been attached. The bridge source graph uses its own list.
                if (this.GetOutputFormat() == VFVideoCaptureOutputFormat.WMV
                    && (encoderCaptureMode || this.Mode == VFVideoCaptureMode.ScreenCapture))
                {
                    this.filterBlackList.AssignToGraph(this.filterGraph);
                    this.filterBlackList.BlackList.Add("VisioForge YUV2RGB");
                }

                // The as casts give null instead of throwing when the graph does not expose an
                // interface. Of the four, only the event interface is checked here.
                this.mediaControl = this.filterGraph as IMediaControl;
                this.mediaSeeking = this.filterGraph as IMediaSeeking;
                this.mediaEvent = this.filterGraph as IMediaEvent;
                this.eventWorker.MediaEventEx = this.filterGraph as IMediaEventEx;

                // The event worker is given no window handle and is told whether async mode is on.
                // If IMediaEventEx is missing, the error is logged and construction goes on
                // without graph events.
                if (this.eventWorker.MediaEventEx != null)
                {
                    this.eventWorker.SetNotifyWindow(IntPtr.Zero, this.asyncMode);
                }
                else
                {
                    this.logger?.Error(Resources.Resources.Unable_to_query_IMediaEventEx_interface);
                }

                // The DirectShow event handler is subscribed on every call of this method.
                this.eventWorker.OnDSEventCode += this.FEventWorker_OnDSEventCode;

                this.logger?.Debug("Capture - Step 3");

                // Separate capture needs the setting on, an output format other than MP4_HW or
                // MPEGTS, and a capture mode. The same format test is repeated at Steps 8, 11, 12
                // and the debug dump, so these two formats never use the bridge.
                if (this.SeparateCapture_Enabled
                    && this.GetOutputFormat() != VFVideoCaptureOutputFormat.MP4_HW
                    && this.GetOutputFormat() != VFVideoCaptureOutputFormat.MPEGTS
                    && captureMode)
                {
                    this.SeparateCaptureAddBridgeSourcePart();

                    // The bridge source graph gets its own builder and media control but no
                    // seeking or event interfaces. Its blacklist is attached only when the list
                    // has entries.
                    this.bridgeSourceFilterGraph = (IFilterGraph2)new FilterGraph();

                    if (this.bridgeSourceFilterBlackList.BlackList.Any())
                    {
                        this.bridgeSourceFilterBlackList.AssignToGraph(this.bridgeSourceFilterGraph);
                    }

                    this.bridgeSourceCaptureGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
                    this.bridgeSourceCaptureGraphBuilder.SetFiltergraph(this.bridgeSourceFilterGraph);
                    this.bridgeSourceMediaControl = this.bridgeSourceFilterGraph as IMediaControl;

                    // With separate capture, the active graph and builder point at the bridge
                    // source graph.
                    this.activeFilterGraph = this.bridgeSourceFilterGraph;
                    this.activeCaptureGraphBuilder = this.bridgeSourceCaptureGraphBuilder;
                }
                else
                {
                    // Without separate capture, the active pair is simply the main graph and its
                    // builder.
                    this.activeFilterGraph = this.filterGraph;
                    this.activeCaptureGraphBuilder = this.captureGraphBuilder;
                }

                this.logger?.Debug("Capture - Step 4");

                // Exactly one source is added for the mode. KinectCapture has no case, so it adds
                // no source in this switch.
                switch (this.Mode)
                {
                    case VFVideoCaptureMode.VideoCapture:
                    case VFVideoCaptureMode.VideoPreview:
                        {
                            this.AddVideoCaptureSource();
                        }

                        break;
                    case VFVideoCaptureMode.AudioCapture:
                    case VFVideoCaptureMode.AudioPreview:
                        {
                            // Audio modes add the video capture device only when it is flagged as
                            // an audio source. Otherwise Step 6 adds a separate audio device.
                            if (this.Video_CaptureDevice_IsAudioSource)
                            {
                                this.AddVideoCaptureSource();
                            }
                        }

                        break;
                    case VFVideoCaptureMode.ScreenCapture:
                    case VFVideoCaptureMode.ScreenPreview:
                        {
                            this.AddScreenCaptureSource();
                        }

                        break;
                    case VFVideoCaptureMode.CustomCapture:
                    case VFVideoCaptureMode.CustomPreview:
                        {
                            // A custom mode without Custom_Source logs an error, calls Stop and
                            // returns. With a source, SourceInterface chooses which of the two
                            // custom helpers builds it.
                            if (this.Custom_Source == null)
                            {
                                this.logger?.Error("Custom_Source is null! You must set properties to use custom source.");
                                this.Stop();
                                return;
                            }

                            if (this.Custom_Source.SourceInterface == null)
                            {
                                this.AddCustomFilterSource();
                            }
                            else
                            {
                                this.AddCustomFilterSourceIntf();
                            }
                        }

                        break;
                    case VFVideoCaptureMode.PushSourceCapture:
                    case VFVideoCaptureMode.PushSourcePreview:
                        {
                            this.AddPushFilterSource();
                        }

                        break;
                    case VFVideoCaptureMode.DecklinkSourceCapture:
                    case VFVideoCaptureMode.DecklinkSourcePreview:
                        {
                            this.AddDecklinkCaptureSource();
                        }

                        break;
                    case VFVideoCaptureMode.IPCapture:
                    case VFVideoCaptureMode.IPPreview:
                        {
                            // An IP mode without IP_Camera_Source logs an error and returns from
                            // the method.
                            if (this.IP_Camera_Source == null)
                            {
                                this.logger?.Error("IP_Camera_Source is null! Please configure IP capture settings!");
                                return;
                            }

                            // Each IP source type stores its filter in its own field and writes
                            // the same outputs: videoPin, audioOutputPin, input width, height and
                            // frame rate. Later steps therefore do not depend on the type. The
                            // frame rate set in the earlier block is overwritten here. An unlisted
                            // type throws, and the outer catch logs it and stops.
                            switch (this.IP_Camera_Source.Type)
                            {
                                case VFIPSource.Auto_FFMPEG:
                                    this.AddIPCameraSourceFFMPEG(this.IP_Camera_Source, this.filterGraph, out this.networkSourceFFMPEG, out this.videoPin, out this.audioOutputPin, out this.inputVideoWidth, out this.inputVideoHeight, out this.inputVideoFrameRate);
                                    break;
                                case VFIPSource.MMS_WMV:
                                    this.AddIPCameraSourceWMV(this.IP_Camera_Source, this.filterGraph, out this.networkSourceWMV, out this.videoPin, out this.audioOutputPin, out this.inputVideoWidth, out this.inputVideoHeight, out this.inputVideoFrameRate, out this.ipSourceWMVAudio);
                                    break;
                                case VFIPSource.Auto_VLC:
                                    this.AddIPCameraSourceVLC(this.IP_Camera_Source, this.filterGraph, out this.vlcSource, out this.videoPin, out this.audioOutputPin, out this.inputVideoWidth, out this.inputVideoHeight, out this.inputVideoFrameRate);
                                    break;
                                case VFIPSource.Auto_LAV:
                                    this.AddIPCameraSourceLAV(this.IP_Camera_Source, this.filterGraph, out this.lavSource, out this.videoPin, out this.audioOutputPin, out this.inputVideoWidth, out this.inputVideoHeight, out this.inputVideoFrameRate);
                                    break;
                                case VFIPSource.RTSP_Live555:
                                    this.AddIPCameraSourceRTSPLive555(this.IP_Camera_Source, this.filterGraph, out this.rtspSourceLive555, out this.videoPin, out this.audioOutputPin, out this.inputVideoWidth, out this.inputVideoHeight, out this.inputVideoFrameRate);
                                    break;
                                case VFIPSource.HTTP_MJPEG_LowLatency:
                                    this.AddIPCameraSourceMJPEG(this.IP_Camera_Source, this.filterGraph, out this.mjpegSource, out this.videoPin, out this.audioOutputPin, out this.inputVideoWidth, out this.inputVideoHeight, out this.inputVideoFrameRate);
                                    break;
                                case VFIPSource.RTSP_LowLatency:
                                    this.AddIPCameraSourceRTSPLowLatency(this.IP_Camera_Source, this.filterGraph, this, out this.rtspSourceLowLatency, out this.videoPin, out this.audioOutputPin, out this.inputVideoWidth, out this.inputVideoHeight, out this.inputVideoFrameRate);
                                    break;
                                case VFIPSource.NDI:
                                    this.AddIPCameraSourceNDIDS(this.IP_Camera_Source, this.filterGraph, out this.ndiSourceFilter, out this.videoPin, out this.audioOutputPin, out this.inputVideoWidth, out this.inputVideoHeight, out this.inputVideoFrameRate);
                                    break;
                                case VFIPSource.NDI_Legacy:
                                    this.AddIPCameraSourceNDISDK(this.IP_Camera_Source, this.filterGraph, out this.ndiSource, out this.videoPin, out this.audioOutputPin, out this.inputVideoWidth, out this.inputVideoHeight, out this.inputVideoFrameRate);
                                    break;
                                default:
                                    throw new ArgumentOutOfRangeException();
                            }
                        }

                        break;
                    case VFVideoCaptureMode.BDACapture:
                    case VFVideoCaptureMode.BDAPreview:
                        {
                            this.AddBDASource();
                        }

                        break;
                }

                this.logger?.Debug("Capture - Step 5");

                // ipMode lets Step 5 skip the video chain when an IP source produced no video pin.
                var ipMode = this.Mode == VFVideoCaptureMode.IPCapture || this.Mode == VFVideoCaptureMode.IPPreview;

                // The video chain is built for source-video modes and BDA modes. For IP modes it
                // is built only when the source gave a video pin; for example, an IP stream that
                // yields only audio leaves videoPin null and skips this block.
                if ((videoSourceMode || this.Mode == VFVideoCaptureMode.BDACapture || this.Mode == VFVideoCaptureMode.BDAPreview)
                    && (!ipMode || this.videoPin != null))
                {
                    this.logger?.Debug("Capture - Step 5 - 1");

                    // Picture-in-picture devices are added only when mixer sources were
                    // registered.
                    if (this._mixerSources.Count > 0)
                    {
                        this.AddPIPDevices();
                    }

                    this.logger?.Debug("Capture - Step 5 - 2");

                    // The optional video stages run in a fixed order: PIP, resize or crop, barcode
                    // reader, rotation, effects, filters, sample grabber, filters again, and
                    // motion detector.
                    if (this.Video_ResizeOrCrop_Enabled)
                    {
                        this.AddVideoResize();
                    }

                    this.logger?.Debug("Capture - Step 5 - 3");

                    if (this.Barcode_Reader_Enabled)
                    {
                        this.AddBarcodeReader();
                    }

                    this.logger?.Debug("Capture - Step 5 - 4");

                    if (this.Video_Rotation != VFRotateMode.RotateNone)
                    {
                        this.AddRotate();
                    }

                    this.logger?.Debug("Capture - Step 5 - 5");

                    // Video effects are skipped only when the sample grabber is both enabled and
                    // marked for use with effects. If effects and the grabber are on but
                    // UseForVideoEffects is off, both are added.
                    if (this.Video_Effects_Enabled
                        && !(this.Video_Sample_Grabber_Enabled && this.Video_Sample_Grabber_UseForVideoEffects))
                    {
                        this.AddVideoEffects();
                    }

                    // The two AddVideoFilters calls come on either side of the sample grabber
                    // step; the flag is true for the call before it.
                    this.AddVideoFilters(true);

                    // The sample grabber is added when any of these holds. For example, a video
                    // renderer of None with nothing else enabled still adds it.
                    if (this.Video_Sample_Grabber_Enabled
                        || this.Video_Effects_GPU_Enabled
                        || this.ChromaKey != null
                        || this.Motion_Detection != null
                        || this.Video_Renderer.Video_Renderer == VFVideoRendererInternal.None)
                    {
                        this.AddVideoSampleGrabber();
                    }

                    this.logger?.Debug("Capture - Step 5 - 6");

                    // The debug file name is appended straight to Debug_Dir, so the folder must
                    // end with a separator for the file to land inside it.
                    if (this.Debug_Mode)
                    {
                        VisioForge.MediaFramework.FilterGraphTools.SaveGraphAsText(this.filterGraph, this.Debug_Dir + "after_video_effects.txt", this.logger);
                    }

                    this.logger?.Debug("Capture - Step 5 - 7");

                    this.AddVideoFilters(false);

                    this.logger?.Debug("Capture - Step 5 - 8");

                    // The motion detector helper is called here without a condition.
                    this.AddAForgeMotionDetector();

                    this.logger?.Debug("Capture - Step 5 - 9");
                }

                this.logger?.Debug("Capture - Step 6");

                // Step 6 builds the audio chain when audio is recorded, played or streamed.
                if (this.Audio_RecordAudio || this.Audio_PlayAudio || this.Network_Streaming_Audio_Enabled)
                {
                    // For IP sources with AudioCapture set, BDA, custom and Decklink modes, the
                    // audio pin is expected from the source step, so nothing is added here. For
                    // example, IPCapture with AudioCapture false goes to the branches below
                    // instead.
                    var audioFromSource = (ipMode && this.IP_Camera_Source != null && this.IP_Camera_Source.AudioCapture)
                                          || this.Mode == VFVideoCaptureMode.BDACapture
                                          || this.Mode == VFVideoCaptureMode.BDAPreview
                                          || this.Mode == VFVideoCaptureMode.CustomCapture
                                          || this.Mode == VFVideoCaptureMode.CustomPreview
                                          || this.Mode == VFVideoCaptureMode.DecklinkSourceCapture
                                          || this.Mode == VFVideoCaptureMode.DecklinkSourcePreview;

                    if (!audioFromSource)
                    {
                        // A push source gets a separate audio device only when one is named;
                        // otherwise audioOutputPin stays null and the error below is logged.
                        if (this.Mode == VFVideoCaptureMode.PushSourceCapture || this.Mode == VFVideoCaptureMode.PushSourcePreview)
                        {
                            if (!string.IsNullOrEmpty(this.Audio_CaptureDevice))
                            {
                                if (this.Debug_Mode)
                                {
                                    this.logger?.Debug(Resources.Resources.Adding_audio_source);
                                }

                                this.AddAudioSource();

                                if (this.additionalAudioSources.Count > 0)
                                {
                                    this.AddAdditionalAudioSources();
                                }

                                if (this.Debug_Mode)
                                {
                                    this.logger?.Debug("Done");
                                }
                            }
                        }
                        else if (this.videoCaptureSource != null
                                 && (this.videoCaptureSource.DVAvailable || this.Video_CaptureDevice_IsAudioSource))
                        {
                            if (this.audioOutputPin != null)
                            {
                                Marshal.ReleaseComObject(this.audioOutputPin);
                                this.audioOutputPin = null;
                            }

                            this.logger?.Debug("Video capture device will be used as audio source.");

                            this.audioOutputPin = this.videoCaptureSource.AudioOutputPin;
                        }
                        else
                        {
                            // The default path adds the audio capture device and then any
                            // additional audio sources.
                            if (this.Debug_Mode)
                            {
                                this.logger?.Debug(Resources.Resources.Adding_audio_source);
                            }

                            this.AddAudioSource();

                            if (this.additionalAudioSources.Count > 0)
                            {
                                this.AddAdditionalAudioSources();
                            }

                            if (this.Debug_Mode)
                            {
                                this.logger?.Debug(Resources.Resources.Done);
                            }
                        }
                    }

                    // When no audio pin was obtained, the error is logged and the audio chain is
                    // skipped; the writers and renderer below still run.
                    if (this.audioOutputPin == null)
                    {
                        this.logger?.Error("Audio output pin is null!");
                    }

                    if (this.audioOutputPin != null)
                    {
                        // The audio stages run in a fixed order, each only when its setting is on:
                        // channel mapper, PCM converter, sample grabber, enhancer, VU meter and
                        // pro VU meter.
                        if (this.Audio_Channel_Mapper != null)
                        {
                            this.AddAudioChannelMapper();
                        }

                        if (this.Audio_PCM_Converter != null)
                        {
                            this.AddAudioPCMConverter();
                        }

                        // One sample grabber serves the VU meters, the audio sample callback and
                        // audio effects. Enabling only the VU meter therefore adds both the
                        // grabber and the meter filter.
                        if (this.Audio_VUMeter_Enabled
                            || this.Audio_Sample_Grabber_Enabled
                            || this.Audio_VUMeter_Pro_Enabled
                            || this.Audio_Effects_Enabled)
                        {
                            this.AddAudioSampleGrabber();
                        }

                        if (this.Audio_Enhancer_Enabled)
                        {
                            this.AddAudioEnhancer();
                        }

                        if (this.Audio_VUMeter_Enabled)
                        {
                            this.AddAudioVUMeter();
                        }

                        if (this.Audio_VUMeter_Pro_Enabled)
                        {
                            this.AddNAVUMeter();
                        }
                    }
                }

                this.logger?.Debug("Capture - Step 7");

                // Streaming counts as separate unless the main output is FFMPEGExe in an encoder
                // mode, where the main writer is also used for streaming. For example, streaming
                // with FFMPEGExe output in ScreenCapture is still separate, because ScreenCapture
                // is not an encoder mode.
                var separateNetworkStreaming = this.Network_Streaming_Enabled
                                               && !(this.GetOutputFormat() == VFVideoCaptureOutputFormat.FFMPEGExe && encoderCaptureMode);

                // Direct capture is VideoCapture with one of the two DirectCaptureMP4 writer
                // variants, or IPCapture with DirectCaptureMKV, AVI or ASF. DirectCaptureMP4 and
                // DirectCaptureMPEGTS are not in this set, although Step 12 still handles them.
                var directCapture = (this.Mode == VFVideoCaptureMode.VideoCapture
                                     && (this.GetOutputFormat() == VFVideoCaptureOutputFormat.DirectCaptureMP4_GDCL
                                         || this.GetOutputFormat() == VFVideoCaptureOutputFormat.DirectCaptureMP4_Monogram))
                                    || (this.Mode == VFVideoCaptureMode.IPCapture
                                        && (this.GetOutputFormat() == VFVideoCaptureOutputFormat.DirectCaptureMKV
                                            || this.GetOutputFormat() == VFVideoCaptureOutputFormat.DirectCaptureAVI
                                            || this.GetOutputFormat() == VFVideoCaptureOutputFormat.DirectCaptureASF));

                // Extra outputs are separate streaming, virtual camera, Decklink output or
                // timeshift. Any of them puts infinite tees in front of the writer.
                var extraOutputs = separateNetworkStreaming
                                   || this.Virtual_Camera_Output_Enabled
                                   || this.Decklink_Output != null
                                   || this.Timeshift_Settings != null;

                if (extraOutputs)
                {
                    // Any two of network streaming, virtual camera and Decklink output stop the
                    // session. This test uses Network_Streaming_Enabled rather than
                    // separateNetworkStreaming, so streaming handled by the FFMPEGExe writer also
                    // conflicts. Timeshift may be combined with any one of them.
                    if ((this.Network_Streaming_Enabled && this.Virtual_Camera_Output_Enabled)
                        || (this.Network_Streaming_Enabled && this.Decklink_Output != null)
                        || (this.Decklink_Output != null && this.Virtual_Camera_Output_Enabled))
                    {
                        this.logger?.Error("Network streaming / virtual camera output / Decklink output can't be used at the same time. Please contact support.");
                        this.Stop();
                        return;
                    }

                    // A video infinite tee is needed only when there is a video pin and the mode
                    // is not an audio mode.
                    if (this.videoPin != null
                        && this.Mode != VFVideoCaptureMode.AudioCapture
                        && this.Mode != VFVideoCaptureMode.AudioPreview)
                    {
                        try
                        {
                            // A tee left from an earlier session is cleared, its DLL handle
                            // released and the tee disposed before a new one is made. Errors here
                            // are only logged, and a new tee is created anyway.
                            if (this.videoInfTee != null)
                            {
                                this.videoInfTee.Clear(null);
                                ((DSSimpleBaseFilter)this.videoInfTee).ClearDLLHandle();
                                this.videoInfTee.Dispose();
                                this.videoInfTee = null;
                            }
                        }
                        catch (Exception ex)
                        {
                            this.logger?.Error(ex.Message, ex);
                        }

                        this.videoInfTee = new DSInfTee(this.logger) { Name = "Video Inf Tee" };
                        this.videoInfTee.Init(this.filterGraph);

                        // If the tee input cannot be connected, the error is logged and the code
                        // still takes output 1 below.
                        if (this.videoInfTee.ConnectIn(this.filterGraph, this.videoPin) != 0)
                        {
                            this.logger?.Error("Unable to connect Smart Tee filter to video capture device (2nd step - capture).");
                        }

                        // The source pin reference is released and videoPin becomes tee output 1
                        // while the extra output sinks are added.
                        if (this.videoPin != null)
                        {
                            Marshal.ReleaseComObject(this.videoPin);
                            this.videoPin = null;
                        }

                        ((DSSimpleBaseFilter)this.videoInfTee).GetOutPin(1, out this.videoPin);
                    }

                    // An audio tee is made only when there is an audio pin and the audio is needed
                    // by the virtual camera, audio streaming or timeshift. Decklink output alone
                    // gets no audio tee.
                    if (this.audioOutputPin != null
                        && (this.Virtual_Camera_Output_Enabled || this.Network_Streaming_Audio_Enabled || this.Timeshift_Settings != null))
                    {
                        this.audioInfTee = new DSInfTee(this.logger) { Name = "Audio Inf Tee" };
                        this.audioInfTee.Init(this.filterGraph);

                        if (this.audioInfTee.ConnectIn(this.filterGraph, this.audioOutputPin) != 0)
                        {
                            this.logger?.Error("Unable to connect Smart Tee filter to video capture device (2nd step - capture).");
                        }

                        if (this.audioOutputPin != null)
                        {
                            Marshal.ReleaseComObject(this.audioOutputPin);
                            this.audioOutputPin = null;
                        }

                        ((DSSimpleBaseFilter)this.audioInfTee).GetOutPin(1, out this.audioOutputPin);
                    }

                    // At most one sink is added here: a streaming format, otherwise Decklink,
                    // otherwise the virtual camera. With timeshift alone nothing is added here,
                    // and its sink comes in Step 21.
                    if (this.Network_Streaming_Enabled)
                    {
                        switch (this.Network_Streaming_Format)
                        {
                            case VFNetworkStreamingFormat.WMV:
                                {
                                    this.AddNetworkStreamingWMV();
                                }

                                break;
                            case VFNetworkStreamingFormat.External:
                                {
                                    this.AddNetworkStreamingExternal();
                                }

                                break;
                            case VFNetworkStreamingFormat.RTSP_H264_AAC_SW:
                            case VFNetworkStreamingFormat.SSF_H264_AAC_SW:
                                {
                                    this.AddNetworkStreamingSW();
                                }

                                break;
                            case VFNetworkStreamingFormat.RTSP_H264_AAC_CUDA:
                            case VFNetworkStreamingFormat.SSF_H264_AAC_CUDA:
                                {
                                    this.AddNetworkStreamingCUDA();
                                }

                                break;
                            // The FFMPEG exe streaming formats add nothing when the FFMPEGExe main
                            // writer handles streaming. Otherwise UsePipe on the streaming output
                            // chooses the piped or the direct helper.
                            case VFNetworkStreamingFormat.RTMP_FFMPEG_EXE:
                            case VFNetworkStreamingFormat.UDP_FFMPEG_EXE:
                            case VFNetworkStreamingFormat.YouTube_FFMPEG_EXE:
                            case VFNetworkStreamingFormat.Facebook_FFMPEG_EXE:
                                {
                                    if (this.GetOutputFormat() == VFVideoCaptureOutputFormat.FFMPEGExe && encoderCaptureMode)
                                    {
                                        this.logger?.Debug("FFMPEG.exe encoder will be used for network streaming.");
                                    }
                                    else if (((VFFFMPEGEXEOutput)this.Network_Streaming_Output).UsePipe)
                                    {
                                        this.AddNetworkStreamingFFMPEGPipe();
                                    }
                                    else
                                    {
                                        this.AddNetworkStreamingFFMPEG();
                                    }
                                }

                                break;
                            case VFNetworkStreamingFormat.RTSP_VLC_EXE:
                                {
                                    // As with FFMPEG, a VLCExe main writer in an encoder mode
                                    // takes over RTSP VLC streaming, so no separate sink is added.
                                    if (this.GetOutputFormat() == VFVideoCaptureOutputFormat.VLCExe && encoderCaptureMode)
                                    {
                                        this.logger?.Debug("VLC.exe encoder will be used for network streaming.");
                                    }
                                    else
                                    {
                                        this.AddNetworkStreamingVLC();
                                    }
                                }

                                break;
                            case VFNetworkStreamingFormat.HLS:
                                {
                                    this.AddNetworkStreamingHLS();
                                }

                                break;
                            case VFNetworkStreamingFormat.NDI:
                                {
                                    this.AddNetworkStreamingNDI();
                                }

                                break;
                        }
                    }
                    else if (this.Decklink_Output != null)
                    {
                        this.AddDecklinkRenderer();
                    }
                    else if (this.Virtual_Camera_Output_Enabled)
                    {
                        this.AddVirtualCameraSink();
                    }

                    // After the sink is added, the video tee is asked for a free output for
                    // videoPin and another for videoPreviewPin. Any pins held before are released
                    // so their references are not lost.
                    if (this.videoInfTee != null)
                    {
                        if (this.videoPin != null)
                        {
                            Marshal.ReleaseComObject(this.videoPin);
                            this.videoPin = null;
                        }

                        ((DSSimpleBaseFilter)this.videoInfTee).GetOutFreePin(out this.videoPin);

                        if (this.videoPreviewPin != null)
                        {
                            Marshal.ReleaseComObject(this.videoPreviewPin);
                            this.videoPreviewPin = null;
                        }

                        ((DSSimpleBaseFilter)this.videoInfTee).GetOutFreePin(out this.videoPreviewPin);
                    }

                    // If the tee input is connected, videoPin is replaced by yet another free
                    // output and videoPreviewPin is released to null; Step 17 later takes its own
                    // free output for capture modes. If it is not connected, both pins are set to
                    // output 1 and an error is logged.
                    if (this.videoPin != null
                        && this.Mode != VFVideoCaptureMode.AudioCapture
                        && this.Mode != VFVideoCaptureMode.AudioPreview
                        && this.videoInfTee != null)
                    {
                        if (this.videoInfTee.CheckConnection(this.filterGraph))
                        {
                            if (this.videoPin != null)
                            {
                                Marshal.ReleaseComObject(this.videoPin);
                                this.videoPin = null;
                            }

                            ((DSSimpleBaseFilter)this.videoInfTee).GetOutFreePin(out this.videoPin);

                            if (this.videoPreviewPin != null)
                            {
                                Marshal.ReleaseComObject(this.videoPreviewPin);
                                this.videoPreviewPin = null;
                            }
                        }
                        else
                        {
                            if (this.videoPin != null)
                            {
                                Marshal.ReleaseComObject(this.videoPin);
                                this.videoPin = null;
                            }

                            ((DSSimpleBaseFilter)this.videoInfTee).GetOutPin(1, out this.videoPin);

                            this.logger?.Error(Resources.Resources.Unable_to_connect_writer_to_source__NS);

                            if (this.videoPreviewPin != null)
                            {
                                Marshal.ReleaseComObject(this.videoPreviewPin);
                                this.videoPreviewPin = null;
                            }

                            ((DSSimpleBaseFilter)this.videoInfTee).GetOutPin(1, out this.videoPreviewPin);
                        }
                    }

                    // The audio tee's final pin is output 2 when its input is connected and output
                    // 1 otherwise, with an error logged. This block needs audio streaming or the
                    // virtual camera, so a timeshift-only audio tee keeps audioOutputPin on output
                    // 1 from above.
                    if ((this.Network_Streaming_Enabled || this.Decklink_Output != null || this.Virtual_Camera_Output_Enabled)
                        && (this.Network_Streaming_Audio_Enabled || this.Virtual_Camera_Output_Enabled)
                        && this.audioInfTee != null)
                    {
                        if (this.audioInfTee.CheckConnection(this.filterGraph))
                        {
                            if (this.audioOutputPin != null)
                            {
                                Marshal.ReleaseComObject(this.audioOutputPin);
                                this.audioOutputPin = null;
                            }

                            ((DSSimpleBaseFilter)this.audioInfTee).GetOutPin(2, out this.audioOutputPin);
                        }
                        else
                        {
                            if (this.audioOutputPin != null)
                            {
                                Marshal.ReleaseComObject(this.audioOutputPin);
                                this.audioOutputPin = null;
                            }

                            ((DSSimpleBaseFilter)this.audioInfTee).GetOutPin(1, out this.audioOutputPin);

                            this.logger?.Error("Audio tee filter is not connected.");
                        }
                    }
                }

                this.logger?.Debug("Capture - Step 8");

                // Step 8 prepares the writer and preview pins for capture modes that have video.
                if (videoCaptureMode && this.videoPin != null)
                {
                    // Without extra outputs, direct capture reuses the same pin object for
                    // preview, and no second COM reference is taken here. All other formats split
                    // the stream with a smart tee.
                    if (!separateNetworkStreaming
                        && !this.Virtual_Camera_Output_Enabled
                        && this.Decklink_Output == null
                        && this.Timeshift_Settings == null)
                    {
                        if (directCapture)
                        {
                            this.videoPreviewPin = this.videoPin;
                        }
                        else
                        {
                            this.videoSmartTee = new DSSmartTee(this.logger) { Name = "Video Smart Tee" };
                            this.videoSmartTee.Init(this.filterGraph);

                            // On a successful connection the source pin reference is released and
                            // the preview pin becomes smart tee output 2. On failure the error is
                            // logged and videoPin keeps the source pin.
                            if (((DSSimpleBaseFilter)this.videoSmartTee).ConnectIn(this.filterGraph, this.videoPin, false, false, null) == 0)
                            {
                                if (this.videoPin != null)
                                {
                                    global::VisioForge.Shared.ComHelper.ReleaseComObject(this.videoPin);
                                    this.videoPin = null;
                                }

                                ((DSSimpleBaseFilter)this.videoSmartTee).GetOutPin(2, out this.videoPreviewPin);
                            }
                            else
                            {
                                this.logger?.Error(Resources.Resources.Unable_to_connect_Smart_Tee_filter_to_video_capture_device__2nd_step__capture);
                            }
                        }
                    }

                    // For formats outside this direct-capture list, and with no extra outputs,
                    // videoPin becomes the capture output of the smart tee created at 798.
                    if (this.GetOutputFormat() != VFVideoCaptureOutputFormat.DirectCaptureMP4_GDCL
                        && this.GetOutputFormat() != VFVideoCaptureOutputFormat.DirectCaptureMP4_Monogram
                        && this.GetOutputFormat() != VFVideoCaptureOutputFormat.DirectCaptureMKV
                        && this.GetOutputFormat() != VFVideoCaptureOutputFormat.DirectCaptureAVI
                        && this.GetOutputFormat() != VFVideoCaptureOutputFormat.DirectCaptureASF
                        && !separateNetworkStreaming
                        && !this.Virtual_Camera_Output_Enabled
                        && this.Decklink_Output == null
                        && this.Timeshift_Settings == null)
                    {
                        if (this.videoPin != null)
                        {
                            Marshal.ReleaseComObject(this.videoPin);
                            this.videoPin = null;
                        }

                        ((DSSimpleBaseFilter)this.videoSmartTee).GetOut(out this.videoPin);
                    }

                    // With separate capture, the video is connected into the bridge. The bridge
                    // capture part is added now only when audio is not recorded; otherwise Step 11
                    // adds it after the audio input is connected.
                    if (this.SeparateCapture_Enabled
                        && this.GetOutputFormat() != VFVideoCaptureOutputFormat.MP4_HW
                        && this.GetOutputFormat() != VFVideoCaptureOutputFormat.MPEGTS)
                    {
                        this.SeparateCaptureBridgeConnectVideoInput();

                        if (!this.Audio_RecordAudio && this.bridgeCaptureGraph == null)
                        {
                            this.SeparateCaptureAddBridgeCapturePart();
                        }
                    }
                }
                else if (this.Mode == VFVideoCaptureMode.VideoPreview
                         || this.Mode == VFVideoCaptureMode.AudioCapture
                         || this.Mode == VFVideoCaptureMode.AudioPreview
                         || this.Mode == VFVideoCaptureMode.ScreenPreview
                         || this.Mode == VFVideoCaptureMode.IPPreview
                         || this.Mode == VFVideoCaptureMode.BDAPreview
                         || this.Mode == VFVideoCaptureMode.CustomPreview
                         || this.Mode == VFVideoCaptureMode.PushSourcePreview
                         || this.Mode == VFVideoCaptureMode.DecklinkSourcePreview
                         || (this.Mode == VFVideoCaptureMode.VideoCapture && this.GetOutputFormat() == VFVideoCaptureOutputFormat.WMV))
                {
                    this.logger?.Debug("Capture - Step 9");
                }

                this.logger?.Debug("Capture - Step 10");

                // The audio smart tee is added only when the same audio is both recorded and
                // played, and no extra output or direct capture already owns the audio pin. Tee
                // output 1 replaces audioOutputPin for the writer added in Step 13.
                if (captureMode
                    && !separateNetworkStreaming
                    && !this.Network_Streaming_Audio_Enabled
                    && !this.Virtual_Camera_Output_Enabled
                    && this.Audio_RecordAudio
                    && this.Audio_PlayAudio
                    && this.audioOutputPin != null
                    && !directCapture)
                {
                    if (this.Debug_Mode)
                    {
                        this.logger?.Debug(Resources.Resources.Adding_audio_smart_tee);
                    }

                    this.audioSmartTee = new DSSmartTee(this.logger) { Name = "Audio Smart Tee" };
                    this.audioSmartTee.Init(this.filterGraph);
                    ((DSSimpleBaseFilter)this.audioSmartTee).ConnectIn(this.filterGraph, this.audioOutputPin, false, false, null);

                    if (this.audioOutputPin != null)
                    {
                        Marshal.ReleaseComObject(this.audioOutputPin);
                        this.audioOutputPin = null;
                    }

                    ((DSSimpleBaseFilter)this.audioSmartTee).GetOutPin(1, out this.audioOutputPin);

                    if (this.Debug_Mode)
                    {
                        this.logger?.Debug(Resources.Resources.Audio_smart_tee_adding_done);
                    }
                }

                this.logger?.Debug("Capture - Step 11");

                // Step 11 connects recorded audio into the bridge. The order is: connect the audio
                // input, add the bridge capture part if Step 8 did not, then take the bridge's
                // audio output for the writer.
                if (this.Audio_RecordAudio)
                {
                    this.logger?.Debug(Resources.Resources.Adding_audio_stream_to_output_file);

                    if (this.SeparateCapture_Enabled
                        && this.GetOutputFormat() != VFVideoCaptureOutputFormat.MP4_HW
                        && this.GetOutputFormat() != VFVideoCaptureOutputFormat.MPEGTS)
                    {
                        this.SeparateCaptureBridgeConnectAudioInput();

                        if (this.bridgeCaptureGraph == null)
                        {
                            this.SeparateCaptureAddBridgeCapturePart();
                        }

                        this.SeparateCaptureBridgeGetAudioOutput();
                    }
                }

                this.logger?.Debug("Capture - Step 12");

                // Step 12 adds the video writer for capture modes. With separate capture the video
                // output is first taken from the bridge.
                if (videoCaptureMode)
                {
                    if (this.SeparateCapture_Enabled
                        && this.GetOutputFormat() != VFVideoCaptureOutputFormat.MP4_HW
                        && this.GetOutputFormat() != VFVideoCaptureOutputFormat.MPEGTS)
                    {
                        this.SeparateCaptureBridgeGetVideoOutput();
                    }

                    // With multiple effect streams allowed, a sample grabber is put on the writer
                    // path; videoPin is passed by ref and may be replaced.
                    if (this.Video_Effects_Enabled && this.Video_Effects_AllowMultipleStreams)
                    {
                        this.AddVideoSampleGrabberOutput(ref this.videoPin);
                    }

                    // The output format selects the video writer. Formats without a case, such as
                    // the audio-only formats, add no video writer.
                    switch (this.GetOutputFormat())
                    {
                        case VFVideoCaptureOutputFormat.MP4v8v10:
                            {
                                this.AddMP4OutputVideo();
                            }

                            break;
                        case VFVideoCaptureOutputFormat.CUDA:
                            {
                                this.AddCUDAOutputVideo();
                            }

                            break;
                        case VFVideoCaptureOutputFormat.VLCExe:
                            {
                                // Output_Format is cast to the VLC exe settings type; any other
                                // type throws InvalidCastException, which the outer catch handles.
                                var vlc = (VFVLCEXEOutput)this.Output_Format;
                                this.AddVLCEXEVideo(this.Output_Filename, vlc);
                            }

                            break;
                        case VFVideoCaptureOutputFormat.MP4_HW:
                        case VFVideoCaptureOutputFormat.MPEGTS:
                        case VFVideoCaptureOutputFormat.MOV:
                        case VFVideoCaptureOutputFormat.MKV_HW:
                            {
                                this.AddMFOutputVideo(this.GetOutputFormat());
                            }

                            break;
                        case VFVideoCaptureOutputFormat.WebM:
                            {
                                this.AddWebMOutputVideo();
                            }

                            break;
                        case VFVideoCaptureOutputFormat.WMV:
                            {
                                this.AddWMVOutputVideo();
                            }

                            break;
                        case VFVideoCaptureOutputFormat.Custom:
                            {
                                this.AddCustomVideoOutputVideo();
                            }

                            break;
                        case VFVideoCaptureOutputFormat.GIF:
                            {
                                this.AddGIFOutput();
                            }

                            break;
                        case VFVideoCaptureOutputFormat.FFMPEGExe:
                            {
                                var ouf = (VFFFMPEGEXEOutput)this.Output_Format;
                                if (ouf.UsePipe)
                                {
                                    this.AddFFMPEGEXEVideoPipe(this.Output_Filename, ouf);
                                }
                                else
                                {
                                    // For a redistributable installation a message box is shown,
                                    // but the non-pipe FFMPEG exe writer is still added
                                    // afterwards.
                                    if (IsRedistInstallation())
                                    {
                                        System.Windows.Forms.MessageBox.Show("FFMPEG EXE non-Pipe output is not available for NuGet installation or custom redist. Please use FFMPEG EXE Pipe output.");
                                    }

                                    this.AddFFMPEGEXEVideo(this.Output_Filename, ouf);
                                }
                            }

                            break;
                        case VFVideoCaptureOutputFormat.MP4:
                            {
                                // The writer depends on the encryption format, which defaults to
                                // software H264 with AAC. It is read only from settings whose
                                // exact type is one of the two MP4 classes (GetType equality, so
                                // subclasses are not matched), and only when Encryption is on. For
                                // example, VFMP4Output with Encryption false keeps the software
                                // format and adds the MP4 writer. Any value other than the two
                                // tested adds no writer.
                                var encryptionFormat = VFEncryptionFormat.MP4_H264_SW_AAC;
                                if (this.Output_Format.GetType() == typeof(VFMP4CUDAOutput))
                                {
                                    var cudaOutput = (VFMP4CUDAOutput)this.Output_Format;
                                    if (cudaOutput.Encryption)
                                    {
                                        encryptionFormat = cudaOutput.Encryption_Format;
                                    }
                                }
                                else if (this.Output_Format.GetType() == typeof(VFMP4Output))
                                {
                                    var mp4Output = (VFMP4Output)this.Output_Format;
                                    if (mp4Output.Encryption)
                                    {
                                        encryptionFormat = mp4Output.Encryption_Format;
                                    }
                                }

                                if (encryptionFormat == VFEncryptionFormat.MP4_H264_SW_AAC)
                                {
                                    this.AddMP4OutputVideo();
                                }
                                else if (encryptionFormat == VFEncryptionFormat.MP4_H264_CUDA_AAC)
                                {
                                    this.AddCUDAOutputVideo();
                                }
                            }

                            break;
                        case VFVideoCaptureOutputFormat.AVI_DV:
                            {
                                this.AddDVOutputVideo();
                            }

                            break;
                        case VFVideoCaptureOutputFormat.DirectCaptureMPEGTS:
                        case VFVideoCaptureOutputFormat.DirectCaptureAVI:
                        case VFVideoCaptureOutputFormat.DirectCaptureASF:
                        case VFVideoCaptureOutputFormat.DirectCaptureMP4:
                            {
                                // Direct capture formats use the IP direct path in IPCapture. In
                                // VideoCapture they need a Sensoray subtype or a UVC H264 device,
                                // and any other case only logs an error. The VideoCapture tests
                                // read videoCaptureSource directly.
                                if (this.Mode == VFVideoCaptureMode.IPCapture)
                                {
                                    this.AddIPCameraSourceDirectCaptureV7();
                                }
                                else if (this.Mode == VFVideoCaptureMode.VideoCapture
                                         && this.videoCaptureSource.DeviceSubtype == VFDeviceSubtype.Sensoray)
                                {
                                    this.AddDirectCaptureVidCapH264Sensoray();
                                }
                                else if (this.Mode == VFVideoCaptureMode.VideoCapture
                                         && this.videoCaptureSource.DeviceType == VFDeviceType.UVC_H264)
                                {
                                    this.AddDirectCaptureVidCapH264();
                                }
                                else
                                {
                                    this.logger?.Error("DirectCaptureMP4 output can be used only for IP cameras and capture devices with H264 output.");
                                }
                            }

                            break;
                        case VFVideoCaptureOutputFormat.DirectCaptureMKV:
                            {
                                // DirectCaptureMKV is handled only for IP cameras; every other
                                // mode logs an error.
                                if (this.Mode == VFVideoCaptureMode.IPCapture)
                                {
                                    this.AddIPCameraSourceDirectCaptureV7();
                                }
                                else
                                {
                                    this.logger?.Error("DirectCaptureMKV output can be used only for IP cameras and capture devices with H264 output.");
                                }
                            }

                            break;
                        case VFVideoCaptureOutputFormat.AVI:
                            {
                                this.AddAVIOutputVideo(false);
                            }

                            break;
                        case VFVideoCaptureOutputFormat.FFMPEG:
                            {
                                this.AddFFMPEGVideo(this.Output_Filename);
                            }

                            break;
                        case VFVideoCaptureOutputFormat.MKVv1:
                            {
                                this.AddAVIOutputVideo(true);
                            }

                            break;
                    }
                }

                this.logger?.Debug("Capture - Step 13");

                // Step 13 adds the audio writer when a capture mode records audio. Formats without
                // a case, such as MOV, MP4_HW or GIF, add no audio branch here.
                if (captureMode && this.Audio_RecordAudio)
                {
                    switch (this.GetOutputFormat())
                    {
                        case VFVideoCaptureOutputFormat.WMA:
                            this.AddWMAOutput();
                            break;
                        case VFVideoCaptureOutputFormat.MP3:
                            this.AddLAMEOutput(true);
                            break;
                        case VFVideoCaptureOutputFormat.MP4:
                            {
                                // The same encryption selection as in Step 12 is repeated. Only
                                // the CUDA format adds an audio branch in this step, and the
                                // software format adds nothing here.
                                var encryptionFormat = VFEncryptionFormat.MP4_H264_SW_AAC;
                                if (this.Output_Format.GetType() == typeof(VFMP4CUDAOutput))
                                {
                                    var cudaOutput = (VFMP4CUDAOutput)this.Output_Format;
                                    if (cudaOutput.Encryption)
                                    {
                                        encryptionFormat = cudaOutput.Encryption_Format;
                                    }
                                }
                                else if (this.Output_Format.GetType() == typeof(VFMP4Output))
                                {
                                    var mp4Output = (VFMP4Output)this.Output_Format;
                                    if (mp4Output.Encryption)
                                    {
                                        encryptionFormat = mp4Output.Encryption_Format;
                                    }
                                }

                                if (encryptionFormat == VFEncryptionFormat.MP4_H264_CUDA_AAC)
                                {
                                    this.AddCUDAOutputAudio();
                                }
                            }

                            break;
                        case VFVideoCaptureOutputFormat.VLCExe:
                            {
                                var vlc = (VFVLCEXEOutput)this.Output_Format;
                                // AudioCapture gets a standalone VLC exe writer with the output
                                // file name; other modes add audio to the VLC writer set up in
                                // Step 12.
                                if (this.Mode == VFVideoCaptureMode.AudioCapture)
                                {
                                    this.AddVLCEXEAudioOnly(this.Output_Filename, vlc);
                                }
                                else
                                {
                                    this.AddVLCEXEAudio();
                                }
                            }

                            break;
                        case VFVideoCaptureOutputFormat.AVI_DV:
                            this.AddDVOutputAudio();
                            break;
                        case VFVideoCaptureOutputFormat.Custom:
                            this.AddCustomVideoOutputAudio();
                            break;
                        case VFVideoCaptureOutputFormat.CUDA:
                            this.AddCUDAOutputAudio();
                            break;
                        case VFVideoCaptureOutputFormat.WebM:
                            this.AddWebMOutputAudio();
                            break;
                        case VFVideoCaptureOutputFormat.FLAC:
                            this.AddFLACOutput();
                            break;
                        case VFVideoCaptureOutputFormat.WMV:
                            this.AddWMVOutputAudio();
                            break;
                        case VFVideoCaptureOutputFormat.FFMPEGExe:
                            {
                                var ouf = (VFFFMPEGEXEOutput)this.Output_Format;
                                // Video modes add audio to the FFMPEG exe writer from Step 12;
                                // AudioCapture creates an audio-only writer with the file name.
                                // UsePipe chooses the piped variant in both cases, giving four
                                // combinations.
                                if (this.Mode != VFVideoCaptureMode.AudioCapture)
                                {
                                    if (ouf.UsePipe)
                                    {
                                        this.AddFFMPEGEXEAudioPipe();
                                    }
                                    else
                                    {
                                        this.AddFFMPEGEXEAudio();
                                    }
                                }
                                else
                                {
                                    if (ouf.UsePipe)
                                    {
                                        this.AddFFMPEGEXEAudioOnlyPipe(this.Output_Filename, ouf);
                                    }
                                    else
                                    {
                                        this.AddFFMPEGEXEAudioOnly(this.Output_Filename, ouf);
                                    }
                                }
                            }

                            break;
                        case VFVideoCaptureOutputFormat.FFMPEG:
                            this.AddFFMPEGAudio();
                            break;
                        // AVI and MKVv1 share one audio helper, matching the shared AVI video
                        // helper in Step 12, which gets a flag for MKVv1.
                        case VFVideoCaptureOutputFormat.AVI:
                        case VFVideoCaptureOutputFormat.MKVv1:
                            this.AddAVIOutputAudio();
                            break;
                        case VFVideoCaptureOutputFormat.M4A:
                            this.AddM4AOutput();
                            break;
                        case VFVideoCaptureOutputFormat.OggVorbis:
                            this.AddOggVorbisOutput();
                            break;
                        case VFVideoCaptureOutputFormat.Speex:
                            this.AddSpeexOutput();
                            break;
                        case VFVideoCaptureOutputFormat.WAV:
                            this.AddPCMOutput();
                            break;
                    }

                    if (this.Debug_Mode)
                    {
                        this.logger?.Debug(Resources.Resources.Adding_audio_stream_to_output_file____Done);
                    }
                }

                this.logger?.Debug("Capture - Step 14");

                // Step 14 adds the audio renderer when playback is on.
                if (this.Audio_PlayAudio)
                {
                    if (this.Debug_Mode)
                    {
                        this.logger?.Debug(Resources.Resources.Adding_audio_output);
                    }

                    // An empty device name is replaced by a fixed default name, and the property
                    // keeps that value.
                    if (string.IsNullOrEmpty(this.Audio_OutputDevice))
                    {
                        this.Audio_OutputDevice = "Default DirectSound Device";
                    }

                    this.audioRenderer = new DSAudioOutput(this.logger)
                    {
                        Category = FilterCategory.AudioRendererCategory,
                        Name = this.Audio_OutputDevice
                    };

                    // The name "null" is matched in any letter case (for example "NULL") and
                    // creates the renderer from a fixed CLSID. Any other name is looked up by name
                    // in the audio renderer category.
                    if (this.Audio_OutputDevice?.ToLower() == "null")
                    {
                        ((DSSimpleBaseFilter)this.audioRenderer).InitCLSID(this.filterGraph, new Guid("C1F400A4-3F08-11D3-9F0B-006008039E37"));
                    }
                    else
                    {
                        ((DSCatFilter)this.audioRenderer).Init(this.filterGraph);
                    }

                    // If no filter was created, the error is logged and no connection is made;
                    // Step 20 skips volume because InitBasicAudio is tried on the same renderer.
                    if (((DSSimpleBaseFilter)this.audioRenderer).Filter == null)
                    {
                        this.logger?.Error("Unable to create audio renderer.");
                    }
                    else
                    {
                        this.ConnectAudioRenderer();
                    }

                    if (this.Debug_Mode)
                    {
                        this.logger?.Debug(Resources.Resources.Adding_audio_output___Done);
                    }
                }

                this.logger?.Debug("Capture - Step 15");

                if (this.Debug_Mode)
                {
                    this.logger?.Debug(Resources.Resources.Updating_video_renderer);
                }

                // Step 16 handles preview modes. VideoPreview, ScreenPreview and BDAPreview always
                // render; IP, custom, push and Decklink previews render only when the source gave
                // a video pin.
                if (this.Mode == VFVideoCaptureMode.VideoPreview
                    || this.Mode == VFVideoCaptureMode.ScreenPreview
                    || this.Mode == VFVideoCaptureMode.BDAPreview
                    || ((this.Mode == VFVideoCaptureMode.IPPreview
                         || this.Mode == VFVideoCaptureMode.CustomPreview
                         || this.Mode == VFVideoCaptureMode.PushSourcePreview
                         || this.Mode == VFVideoCaptureMode.DecklinkSourcePreview)
                        && this.videoPin != null))
                {
                    this.logger?.Debug("Capture - Step 16");

                    this.AddVideoRenderer();

                    if (this.Video_Effects_Enabled && this.Video_Effects_AllowMultipleStreams)
                    {
                        this.AddVideoSampleGrabberPreview(ref this.videoPin);
                    }

                    // With multiscreen renderers, the pin is released only when
                    // ConfigureMultiscreen returns 0; a nonzero result leaves videoPin held.
                    if (this.multiscreenRenderers.Count != 0)
                    {
                        if (this.ConfigureMultiscreen(this.videoPin) == 0 && this.videoPin != null)
                        {
                            Marshal.ReleaseComObject(this.videoPin);
                            this.videoPin = null;
                        }
                    }
                    else
                    {
                        // Without multiscreen, the main screen takes the pin, and the pin
                        // reference is released only on success. The VBI renderer check runs only
                        // on this single-screen path.
                        if (this.dsMainScreen.ConnectIn(this.filterGraph, this.videoPin) == 0)
                        {
                            if (this.videoPin != null)
                            {
                                Marshal.ReleaseComObject(this.videoPin);
                                this.videoPin = null;
                            }
                        }
                        else
                        {
                            this.logger?.Error(Resources.Resources.Unable_to_connect_main_screen_filter_to_video_output_pin);
                        }

                        this.CheckAndConnectVBIRenderer();
                    }
                }
                else if (videoCaptureMode)
                {
                    this.logger?.Debug("Capture - Step 17");

                    this.AddVideoRenderer();

                    // With extra outputs, the preview takes a fresh free output of the video
                    // infinite tee, and any earlier preview pin is released.
                    if (extraOutputs)
                    {
                        if (this.videoPreviewPin != null)
                        {
                            Marshal.ReleaseComObject(this.videoPreviewPin);
                            this.videoPreviewPin = null;
                        }

                        ((DSSimpleBaseFilter)this.videoInfTee).GetOutFreePin(out this.videoPreviewPin);
                    }

                    if (this.Video_Effects_Enabled && this.Video_Effects_AllowMultipleStreams)
                    {
                        this.AddVideoSampleGrabberPreview(ref this.videoPreviewPin);
                    }

                    if (this.multiscreenRenderers.Count != 0)
                    {
                        if (this.ConfigureMultiscreen(this.videoPreviewPin) == 0 && this.videoPreviewPin != null)
                        {
                            Marshal.ReleaseComObject(this.videoPreviewPin);
                            this.videoPreviewPin = null;
                        }
                    }
                    else
                    {
                        // A failed main screen connection is only logged, and the preview pin is
                        // then kept rather than released.
                        if (this.dsMainScreen.ConnectIn(this.filterGraph, this.videoPreviewPin) != 0)
                        {
                            this.logger?.Error("Unable to connect main screen filter to video output pin");
                        }
                        else if (this.videoPreviewPin != null)
                        {
                            Marshal.ReleaseComObject(this.videoPreviewPin);
                            this.videoPreviewPin = null;
                        }

                        this.CheckAndConnectVBIRenderer();
                    }
                }

                // Step 18 passes the input video size to the main screen and updates it. This
                // happens only when the screen was initiated and the mode is not audio-only;
                // errors are logged.
                if (this.dsMainScreen != null
                    && this.dsMainScreen.Initiated
                    && this.Mode != VFVideoCaptureMode.AudioCapture
                    && this.Mode != VFVideoCaptureMode.AudioPreview)
                {
                    this.logger?.Debug("Capture - Step 18");

                    try
                    {
                        this.dsMainScreen.VideoInWidth = this.VideoInWidth;
                        this.dsMainScreen.VideoInHeight = this.VideoInHeight;
                        this.dsMainScreen.Update(this.filterGraph);
                    }
                    catch (Exception ex)
                    {
                        this.logger?.Error(ex.Message, ex);
                    }
                }

                this.logger?.Debug("Capture - Step 19");

                // The dropped-frames interface is looked up once, only for device modes, through
                // the main graph's capture builder.
                if ((this.Mode == VFVideoCaptureMode.VideoCapture || this.Mode == VFVideoCaptureMode.VideoPreview)
                    && this.droppedFramesInterface == null)
                {
                    this.videoCaptureSource.FindDroppedFramesIntf(this.captureGraphBuilder, out this.droppedFramesInterface);
                }

                this.logger?.Debug("Capture - Step 20");

                // Step 20 applies the stored volume and balance once the renderer exposes
                // IBasicAudio; without it the error is logged and the values are not applied.
                try
                {
                    if (this.audioRenderer != null)
                    {
                        if (this.audioRenderer.InitBasicAudio(this.filterGraph))
                        {
                            this.audioRenderer.Volume = this.audioVolume;
                            this.audioRenderer.Balance = this.audioBalance;
                        }
                        else
                        {
                            this.logger?.Error(Resources.Resources.Unable_to_get_IBasicAudio_interface);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.logger?.Error(ex.Message, ex);
                }

                this.logger?.Debug("Capture - Step 21");

                // For timeshift, each existing tee gives a free output to its SBE helper. The
                // local pin reference is released after the helper returns; a missing tee means
                // that stream gets no timeshift branch.
                if (this.Timeshift_Settings != null)
                {
                    if (this.videoInfTee != null)
                    {
                        ((DSSimpleBaseFilter)this.videoInfTee).GetOutFreePin(out var timeshiftVideoPin);
                        this.AddSBEVideo(timeshiftVideoPin);

                        if (timeshiftVideoPin != null)
                        {
                            Marshal.ReleaseComObject(timeshiftVideoPin);
                        }
                    }

                    if (this.audioInfTee != null)
                    {
                        ((DSSimpleBaseFilter)this.audioInfTee).GetOutFreePin(out var timeshiftAudioPin);
                        this.AddSBEAudio(timeshiftAudioPin);

                        if (timeshiftAudioPin != null)
                        {
                            Marshal.ReleaseComObject(timeshiftAudioPin);
                        }
                    }
                }

                // In debug mode the main graph is saved as a graph file and as text before it
                // runs, and the bridge source graph too when separate capture is active.
                if (this.Debug_Mode)
                {
                    this.logger?.Debug(Resources.Resources.Run);

                    VisioForge.MediaFramework.FilterGraphTools.SaveGraphFile(this.filterGraph, this.Debug_Dir + "\\" + "grf_prerun.grf".Replace("\\\\", "\\"));
                    VisioForge.MediaFramework.FilterGraphTools.SaveGraphAsText(this.filterGraph, this.Debug_Dir + "\\" + "log_prerun.txt".Replace("\\\\", "\\"), this.logger);

                    if (this.SeparateCapture_Enabled
                        && this.GetOutputFormat() != VFVideoCaptureOutputFormat.MP4_HW
                        && this.GetOutputFormat() != VFVideoCaptureOutputFormat.MPEGTS)
                    {
                        VisioForge.MediaFramework.FilterGraphTools.SaveGraphFile(this.bridgeSourceFilterGraph, this.Debug_Dir + "\\" + "grf_bridge_source.grf".Replace("\\\\", "\\"));
                        VisioForge.MediaFramework.FilterGraphTools.SaveGraphAsText(this.bridgeSourceFilterGraph, this.Debug_Dir + "\\" + "grf_bridge_source.txt".Replace("\\\\", "\\"), this.logger);
                    }
                }

                // The SBE encoder is started before the graph itself, and only when it was
                // initiated and timeshift is configured.
                if (this.sbeEncoder != null && this.sbeEncoder.Initiated && this.Timeshift_Settings != null)
                {
                    this.sbeEncoder.Start();
                }

                this.logger?.Debug("Capture - Step 23");

                // A failure adding the still-frame grabber is logged and does not stop the
                // session.
                try
                {
                    if (this.Video_Still_Frames_Grabber_Enabled)
                    {
                        this.AddVideoSampleGrabberStill();
                    }
                }
                catch (Exception ex)
                {
                    this.logger?.Error(ex.Message, ex);
                }

                // A silence output is started when the audio device name equals one specific
                // source name, or when any additional source name contains it as a substring. The
                // null checks and the break keep this to one instance per session.
                if (this.Audio_CaptureDevice == "VisioForge What You Hear Source" && this.silenceOutput == null)
                {
                    this.silenceOutput = new NASilenceOutput();
                    this.silenceOutput.Start();
                }

                if (this.silenceOutput == null && this.additionalAudioSources.Count > 0)
                {
                    foreach (var source in this.additionalAudioSources)
                    {
                        if (source.Contains("VisioForge What You Hear Source"))
                        {
                            this.silenceOutput = new NASilenceOutput();
                            this.silenceOutput.Start();
                            break;
                        }
                    }
                }

                // The graph runs here only when delayed start is off; otherwise it is left built
                // but not started by this method.
                if (this.Start_DelayEnabled == false)
                {
                    this.StartGraph();
                }
            }
            catch (Exception ex)
            {
                // Both a generic message and the exception text are logged before Stop.
                this.logger?.Error(Resources.Resources.Unknown_error__Capture);
                this.logger?.Error($"Capture main failed. {ex.Message}");

                this.Stop();
            }
        }
        #endregion
    }
}
