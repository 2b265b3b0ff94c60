/*
 * Builds, and usually starts, the DirectShow graph for one edit session. It first checks that the
 * timeline exists and has at least one group, routes timeline errors to FErrorLog_OnError, and
 * builds the timeline. It then asks each group's render-engine output pin whether it carries video
 * or audio. With video, it chains processing filters onto videoOutputPin, splits the stream with
 * an infinite tee when needed, and attaches either a file writer picked by the output format
 * (Convert) or live outputs (Preview), followed by the screen renderer; with audio only, it
 * attaches an audio chain and an audio file writer. Finally it picks the IMediaSeeking source used
 * for progress, drops the reference clock when converting, wires the event worker's handlers and
 * starts the graph unless a delayed start is requested. The fields videoOutputPin and
 * audioOutputPin work as a moving cursor: the tee steps and the ref calls replace them with a
 * downstream pin that the next stage connects to.
 */
namespace VisioForge.Controls.VideoEdit
{
    using System;
    using System.Globalization;
    using System.Runtime.InteropServices;

    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;
    using DirectShowLib;
    using DirectShowLib.DES;
    using VisioForge.Shared.Helpers;
    using Serilog;
    using VisioForge.Types;
    using VisioForge.Types.OutputFormat;

    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Does the whole setup in one pass. The failure paths before any filter is added call Stop
        /// or Clear and return. Most later failures are only logged so the build goes on, and the
        /// hardware-writer failure is the one late path that aborts.
        /// </summary>
        private void ConvertMain()
        {
            // Per-run state is reset first so a repeated call on the same instance does not
            // inherit the last run's duration, stream flags or frame count; mediaSeeking and the
            // two output pin fields are not reset here.
            this.completed = false;
            this.totalDuration = TimeSpan.Zero;
            this.hasAudio = false;
            this.hasVideo = false;
            this.processedFrames = 0L;

            // With no timeline object there is nothing to render, so Stop is called and the method
            // returns before the render engine is touched.
            if (this.editTimeline == null || this.editTimeline.Timeline == null)
            {
                ILogger log = this.logger;
                if (log != null)
                {
                    log.Error("Input files not found");
                }

                this.Stop();
                return;
            }

            int groupCount;
            ((IAMTimeline)this.editTimeline.Timeline).GetGroupCount(out groupCount);
            // A timeline with zero groups has no outputs at all, so it is handled exactly like
            // missing input.
            if (groupCount == 0)
            {
                ILogger log = this.logger;
                if (log != null)
                {
                    log.Error("Input files not found");
                }

                this.Stop();
                return;
            }

            // renderEngineReady only records whether the render engine COM object exists; it is
            // set before Status switches to Starting.
            this.renderEngineReady = this.renderEngineObject != null;
            this.Status = VFVideoEditStatus.Starting;

            // error log handler
            IAMSetErrorLog setErrorLog = this.editTimeline.Timeline as IAMSetErrorLog;
            // Only timelines that expose IAMSetErrorLog get the callback. A non-zero put_ErrorLog
            // result is logged as eight hex digits (255 would print as 000000ff), and setup
            // continues without error reporting.
            if (setErrorLog != null)
            {
                this.errorLogCallback = new DESErrorLogCB();
                this.errorLogCallback.OnError += new EventHandler<ErrorsEventArgs>(this.FErrorLog_OnError);

                int hr = setErrorLog.put_ErrorLog((IAMErrorLog)this.errorLogCallback);
                if (hr != 0)
                {
                    ILogger log = this.logger;
                    if (log != null)
                    {
                        log.Error("IAMSetErrorLog.put_ErrorLog error: " + hr.ToString("x8", CultureInfo.InvariantCulture));
                    }
                }
            }

            // Transitions are added only when the list is non-empty and always before
            // BuildTimeline. GetGraphOutputPins runs after the build, and the group loop below
            // depends on renderEngine already exposing an output pin per group.
            if (this.transitionsList.Count > 0)
            {
                this.AddTransitions();
            }

            this.BuildTimeline();
            this.GetGraphOutputPins();

            // Each group's pin is fetched only to classify the group and is released again at
            // once, so the pins used later come from the videoOutputPin/audioOutputPin fields, not
            // from this loop.
            for (int group = 0; group < groupCount; group++)
            {
                IPin pin;
                int hr = this.renderEngine.GetGroupOutputPin(group, out pin);
                // Only hr == 0 counts as success; a return of 1 (no output pin for the group)
                // drops into the error switch like a failure.
                if (hr == 0)
                {
                    if (PinHelper.PinHaveThisType(pin, MediaType.Video))
                    {
                        this.hasVideo = true;

                        // The frame rate falls back in two steps when it is not positive. Example:
                        // caller left 0 and timeline Fps is 29.97, giving 29.97; if timeline Fps
                        // is also 0, giving 25. Once set positive, later video groups leave it
                        // alone.
                        if (this.Video_FrameRate <= 0d)
                        {
                            this.Video_FrameRate = this.editTimeline.Fps;
                            if (this.Video_FrameRate <= 0d)
                            {
                                this.Video_FrameRate = 25d;
                            }
                        }

                        // The size is read from the pin only when either dimension is zero, so a
                        // size set by the caller is kept; the out arguments write the fields
                        // videoWidth and videoHeight directly.
                        if (this.VideoWidth == 0 || this.VideoHeight == 0)
                        {
                            PinHelper.GetPinVideoInfo(pin, out this.videoWidth, out this.videoHeight);
                        }
                    }
                    else if (PinHelper.PinHaveThisType(pin, MediaType.Audio))
                    {
                        this.hasAudio = true;
                    }

                    // The group pin is released whether it was video, audio or neither, so this
                    // loop holds no pin reference afterwards.
                    if (pin != null)
                    {
                        VisioForge.Shared.ComHelper.ReleaseComObject(pin);
                    }

                    continue;
                }

                // A failed group is only logged. hasVideo/hasAudio are not set for it, and the
                // loop moves on to the next group. Codes missing from this switch leave error null
                // and produce no log entry.
                string error = null;
                switch (hr)
                {
                    case 1:
                        error = "GetGroupOutputPin: Group does not have an output pin.";
                        break;
                    case -2147483645:
                        error = "GetGroupOutputPin: Invalid argument.";
                        break;
                    case -2147467261:
                        error = "GetGroupOutputPin: Invalid pointer.";
                        break;
                    case -2147418113:
                        error = "GetGroupOutputPin: Unexpected error.";
                        break;
                    case -2147220479:
                        error = "GetGroupOutputPin: Operation failed because project was not rendered successfully.";
                        break;
                    case -2147220478:
                        error = "GetGroupOutputPin: Render engine failed to initialize.";
                        break;
                }

                if (error != null)
                {
                    ILogger log = this.logger;
                    if (log != null)
                    {
                        log.Error(error);
                    }
                }
            }

            // The video branch runs when any group reported video, even if audio is also present.
            // The audio chain for that case is built inside this branch, not in the audio-only
            // branch below.
            if (this.hasVideo)
            {
                // Nothing earlier in this method assigns videoOutputPin, so it must already hold
                // the graph's video output. Without it the graph is torn down with Clear rather
                // than Stop, and no output is built.
                if (this.videoOutputPin == null)
                {
                    ILogger log = this.logger;
                    if (log != null)
                    {
                        log.Error(Resources.Resources.Video_stream_not_found);
                    }

                    this.Clear();
                    return;
                }

                // add effect filters
                if (this.videoEffectsList.Count > 0)
                {
                    // Effect filters are added in two passes around the subtitle, rotate, crop and
                    // sample-grabber steps: AddVideoFilters(true) before them and
                    // AddVideoFilters(false) after. Reordering these calls changes where each
                    // filter sits in the chain.
                    this.AddVideoFilters(true);
                }

                if (this.Video_Subtitles != null)
                {
                    this.AddVSFilter();
                }

                if (this.Video_Rotation != VFRotateMode.RotateNone)
                {
                    this.AddRotate();
                }

                // check crop
                if (this.Video_Crop != null)
                {
                    this.AddCrop();
                }

                // sample grabbers
                this.AddVideoSampleGrabber();

                if (this.videoEffectsList.Count > 0)
                {
                    this.AddVideoFilters(false);
                }

                // Unlike the steps around it, the motion detector call has no condition in this
                // method.
                this.AddAForgeMotionDetector();

                if (this.Barcode_Reader_Enabled)
                {
                    this.AddBarcodeReader();
                }

                // Audio filters go on only when a group reported audio; the sequence matches the
                // audio-only branch: channel mapper, enhancer, sample grabbers, then VU meters.
                if (this.hasAudio)
                {
                    if (this.Audio_Channel_Mapper != null)
                    {
                        this.AddAudioChannelMapper();
                    }

                    if (this.Audio_Enhancer_Enabled)
                    {
                        this.AddAudioEnhancer();
                    }

                    // Sample grabbers are added when any one of four features needs audio samples,
                    // and they come before both VU meter steps.
                    if (this.Audio_Effects_Enabled || this.audioSampleHandler != null || this.Audio_VUMeter_Enabled || this.Audio_VUMeter_Pro_Enabled)
                    {
                        this.AddAudioSampleGrabbers();
                    }

                    if (this.Audio_VUMeter_Enabled)
                    {
                        this.AddAudioVUMeter();
                    }

                    // pro vu meter
                    if (this.Audio_VUMeter_Pro_Enabled)
                    {
                        this.AddNAVUMeter();
                    }
                }

                // liveOutputs is true if any one of network streaming, the virtual camera or a
                // Decklink output is requested; it decides whether Preview mode needs tees.
                bool liveOutputs = this.Network_Streaming_Enabled || this.Virtual_Camera_Output_Enabled || this.Decklink_Output != null;

                // The video tee is built for every Convert format except AnimatedGIF, and for
                // Preview only with live outputs. Example: Convert to MP4 gets a tee; Convert to
                // GIF does not; Preview with no live outputs does not.
                if ((this.Mode == VFVideoEditMode.Convert && this.GetOutputFormat() != VFVideoEditOutputFormat.AnimatedGIF)
                    || (this.Mode == VFVideoEditMode.Preview && liveOutputs))
                {
                    this.videoInfTee = new DSInfTee(this.logger);
                    this.videoInfTee.Name = "Video Inf Tee";
                    if (this.videoInfTee.Init(this.filterGraph))
                    {
                        this.videoInfTee.ConnectIn(this.filterGraph, this.videoOutputPin);

                        if (this.videoOutputPin != null)
                        {
                            // The old cursor pin is released before the field is overwritten, and
                            // tee output pin 1 becomes the new cursor for the writer or live
                            // outputs. If Init fails, the cursor stays on the untouched upstream
                            // pin.
                            Marshal.ReleaseComObject(this.videoOutputPin);
                            this.videoOutputPin = null;
                        }

                        ((DSSimpleBaseFilter)this.videoInfTee).GetOutPin(1, out this.videoOutputPin);
                    }
                }

                // The audio tee exists only in Preview with live outputs; in Convert the audio
                // writers use audioOutputPin as it is.
                if (this.Mode == VFVideoEditMode.Preview && liveOutputs)
                {
                    this.audioInfTee = new DSInfTee(this.logger);
                    this.audioInfTee.Name = "Audio Inf Tee";
                    if (this.audioInfTee.Init(this.filterGraph))
                    {
                        this.audioInfTee.ConnectIn(this.filterGraph, this.audioOutputPin);

                        if (this.audioOutputPin != null)
                        {
                            Marshal.ReleaseComObject(this.audioOutputPin);
                            this.audioOutputPin = null;
                        }

                        ((DSSimpleBaseFilter)this.audioInfTee).GetOutPin(1, out this.audioOutputPin);
                    }
                }

                if (this.Mode == VFVideoEditMode.Convert)
                {
                    // With multi-stream effects, a capture sample grabber goes between the tee and
                    // the writer; it takes the cursor by ref so it can move it past itself.
                    if (this.Video_Effects_Enabled && this.Video_Effects_AllowMultipleStreams)
                    {
                        this.AddVideoSampleGrabberCapture(ref this.videoOutputPin);
                    }

                    // Each branch adds the format's video writer part and, only when a group
                    // reported audio, its audio part. Formats matched by no branch here, such as
                    // the audio-only ones, add no writer.
                    if (this.GetOutputFormat() == VFVideoEditOutputFormat.WMV)
                    {
                        this.AddWMVOutput_Video();
                        if (this.hasAudio)
                        {
                            this.AddWMVOutput_Audio();
                        }
                    }
                    else if (this.GetOutputFormat() == VFVideoEditOutputFormat.AVI)
                    {
                        this.AddAVIOutputVideo(false);
                        if (this.hasAudio)
                        {
                            this.AddAVIOutputAudio();
                        }
                    }
                    else if (this.GetOutputFormat() == VFVideoEditOutputFormat.MKV)
                    {
                        // MKV reuses the AVI writer calls, with true passed to the video part, and
                        // shares the same audio part.
                        this.AddAVIOutputVideo(true);
                        if (this.hasAudio)
                        {
                            this.AddAVIOutputAudio();
                        }
                    }
                    else if (this.GetOutputFormat() == VFVideoEditOutputFormat.Custom)
                    {
                        this.AddCustomVideoOutput_Video();
                        if (this.hasAudio)
                        {
                            this.AddCustomVideoOutput_Audio();
                        }
                    }
                    else if (this.GetOutputFormat() == VFVideoEditOutputFormat.DV)
                    {
                        this.AddDVOutput_Video();
                        if (this.hasAudio)
                        {
                            this.AddDVOutput_Audio();
                        }
                    }
                    else if (this.GetOutputFormat() == VFVideoEditOutputFormat.FFMPEG_DLL)
                    {
                        this.AddFFMPEG_Video();
                        if (this.hasAudio)
                        {
                            this.AddFFMPEG_Audio();
                        }
                    }
                    else if (this.GetOutputFormat() == VFVideoEditOutputFormat.FFMPEG_EXE)
                    {
                        // Output_Format is cast without a type check, so FFMPEG_EXE needs a
                        // VFFFMPEGEXEOutput instance. UsePipe then chooses between the pipe pair
                        // and the file pair of calls.
                        VFFFMPEGEXEOutput ffmpegOutput = (VFFFMPEGEXEOutput)this.Output_Format;
                        if (ffmpegOutput.UsePipe)
                        {
                            this.AddFFMPEGEXEVideoPipe(this.Output_Filename, ffmpegOutput);
                            if (this.hasAudio)
                            {
                                this.AddFFMPEGEXEAudioPipe();
                            }
                        }
                        else
                        {
                            this.AddFFMPEGEXEVideo(this.Output_Filename, ffmpegOutput);
                            if (this.hasAudio)
                            {
                                this.AddFFMPEGEXEAudio();
                            }
                        }
                    }
                    else if (this.GetOutputFormat() == VFVideoEditOutputFormat.WebM)
                    {
                        this.AddWebMOutputVideo();
                        if (this.hasAudio)
                        {
                            this.AddWebMOutputAudio();
                        }
                    }
                    else if (this.GetOutputFormat() == VFVideoEditOutputFormat.AnimatedGIF)
                    {
                        // Animated GIF adds no audio output even when audio exists, and it has no
                        // tee.
                        this.AddGIFOutput();
                    }
                    else if (this.GetOutputFormat() == VFVideoEditOutputFormat.MP4_CUDA)
                    {
                        this.AddCUDAOutputVideo();
                        if (this.hasAudio)
                        {
                            this.AddCUDAOutputAudio();
                        }
                    }
                    else if (this.GetOutputFormat() == VFVideoEditOutputFormat.MP4_HW
                        || this.GetOutputFormat() == VFVideoEditOutputFormat.MKV_HW
                        || this.GetOutputFormat() == VFVideoEditOutputFormat.MOV
                        || this.GetOutputFormat() == VFVideoEditOutputFormat.MPEG_TS)
                    {
                        // These four formats share one Media Foundation writer path. It is the
                        // only writer whose failure aborts the build: Stop is called, OnStop is
                        // raised with false, and the renderer is never added.
                        if (!this.AddMFOutputVideo(this.GetOutputFormat()))
                        {
                            this.Stop();
                            EventHandler<VideoEditStopEventArgs> eventHandler = this.OnStop;
                            if (eventHandler != null)
                            {
                                eventHandler(this, new VideoEditStopEventArgs(false));
                            }

                            return;
                        }
                    }
                    else if (this.GetOutputFormat() == VFVideoEditOutputFormat.MP4)
                    {
                        this.AddMP4OutputVideo();
                        if (this.hasAudio)
                        {
                            this.AddMP4OutputAudio();
                        }
                    }
                    else if (this.GetOutputFormat() == VFVideoEditOutputFormat.Encrypted)
                    {
                        // Encrypted output defaults to the software H.264/AAC path. It switches
                        // only when Output_Format is exactly VFMP4CUDAOutput or VFMP4Output
                        // (GetType equality, so subclasses do not match) and that object's
                        // Encryption flag is true. Example: VFMP4Output with Encryption false
                        // keeps the default.
                        VFEncryptionFormat encryptionFormat = VFEncryptionFormat.MP4_H264_SW_AAC;
                        if (this.Output_Format.GetType() == typeof(VFMP4CUDAOutput))
                        {
                            if (((VFMP4CUDAOutput)this.Output_Format).Encryption)
                            {
                                encryptionFormat = ((VFMP4CUDAOutput)this.Output_Format).Encryption_Format;
                            }
                        }
                        else if (this.Output_Format.GetType() == typeof(VFMP4Output))
                        {
                            if (((VFMP4Output)this.Output_Format).Encryption)
                            {
                                encryptionFormat = ((VFMP4Output)this.Output_Format).Encryption_Format;
                            }
                        }

                        // Only these two encryption formats add a writer; any other
                        // Encryption_Format value leaves the graph with no output for this format.
                        if (encryptionFormat == VFEncryptionFormat.MP4_H264_SW_AAC)
                        {
                            this.AddMP4OutputVideo();
                            if (this.hasAudio)
                            {
                                this.AddMP4OutputAudio();
                            }
                        }
                        else if (encryptionFormat == VFEncryptionFormat.MP4_H264_CUDA_AAC)
                        {
                            this.AddCUDAOutputVideo();
                            if (this.hasAudio)
                            {
                                this.AddCUDAOutputAudio();
                            }
                        }
                    }

                    // Convert mode still adds the on-screen renderer. Its input size is set from
                    // the final VideoWidth/VideoHeight before Init.
                    this.AddVideoRenderer();
                    this.ScreenParametersFill();

                    this.dsMainScreen.VideoInWidth = this.VideoWidth;
                    this.dsMainScreen.VideoInHeight = this.VideoHeight;
                    this.dsMainScreen.Init(this.filterGraph, 0);

                    // OnVideoRendererCreated fires only for MadVR, and only after
                    // dsMainScreen.Init, so handlers see an initialised renderer.
                    if (this.Video_Renderer != null && this.Video_Renderer.VideoRendererInternal == VFVideoRendererInternal.MadVR)
                    {
                        EventHandler rendererHandler = this.OnVideoRendererCreated;
                        if (rendererHandler != null)
                        {
                            rendererHandler(this, new EventArgs());
                        }
                    }

                    // For tee'd formats the renderer is fed from tee output pin 2, while pin 1
                    // went to the writer. GIF has no tee, so its cursor is left as AddGIFOutput
                    // left it.
                    if (this.GetOutputFormat() != VFVideoEditOutputFormat.AnimatedGIF)
                    {
                        if (this.videoOutputPin != null)
                        {
                            VisioForge.Shared.ComHelper.ReleaseComObject(this.videoOutputPin);
                            this.videoOutputPin = null;
                        }

                        ((DSSimpleBaseFilter)this.videoInfTee).GetOutPin(2, out this.videoOutputPin);
                    }

                    if (this.Video_Effects_Enabled && this.Video_Effects_AllowMultipleStreams)
                    {
                        // The preview sample grabber sits between the cursor and the renderer and
                        // may move the cursor by ref.
                        this.AddVideoSampleGrabberPreview(ref this.videoOutputPin);
                    }

                    // A failed renderer connection is only logged, and the pin is then kept in the
                    // field; on success the cursor is released and cleared because the renderer
                    // now owns that link.
                    if (this.dsMainScreen.ConnectIn(this.filterGraph, this.videoOutputPin) != 0)
                    {
                        ILogger log = this.logger;
                        if (log != null)
                        {
                            log.Error(Resources.Resources.Unable_to_connect_video_renderer);
                        }
                    }
                    else if (this.videoOutputPin != null)
                    {
                        Marshal.ReleaseComObject(this.videoOutputPin);
                        this.videoOutputPin = null;
                    }

                    // Update is called whether or not the renderer connected.
                    this.dsMainScreen.Update(this.filterGraph);
                }
                else
                {
                    // Preview branch: live outputs are attached first, then the renderer, which
                    // connects to whatever pin the cursor holds after them.
                    if (this.Network_Streaming_Enabled)
                    {
                        // Each streaming format family maps to one builder; the RTSP and RTMP
                        // variants share a builder per encoder type. An unknown value is logged,
                        // and no streaming filter is added.
                        VFNetworkStreamingFormat streamingFormat = this.Network_Streaming_Format;
                        if (streamingFormat == VFNetworkStreamingFormat.WMV)
                        {
                            this.AddNetworkStreamingWMV();
                        }
                        else if (streamingFormat == VFNetworkStreamingFormat.External)
                        {
                            this.AddNetworkStreamingExternal();
                        }
                        else if (streamingFormat == VFNetworkStreamingFormat.NDI)
                        {
                            this.AddNetworkStreamingNDI();
                        }
                        else if (streamingFormat == VFNetworkStreamingFormat.RTSP_H264_AAC_SW || streamingFormat == VFNetworkStreamingFormat.RTMP_H264_AAC_SW)
                        {
                            this.AddNetworkStreamingSW();
                        }
                        else if (streamingFormat == VFNetworkStreamingFormat.RTSP_H264_AAC_CUDA || streamingFormat == VFNetworkStreamingFormat.RTMP_H264_AAC_CUDA)
                        {
                            this.AddNetworkStreamingCUDA();
                        }
                        else if (streamingFormat == VFNetworkStreamingFormat.HTTP_FFMPEG_EXE
                            || streamingFormat == VFNetworkStreamingFormat.RTMP_FFMPEG_EXE
                            || streamingFormat == VFNetworkStreamingFormat.UDP_FFMPEG_EXE)
                        {
                            this.AddNetworkStreamingFFMPEG();
                        }
                        else
                        {
                            ILogger log = this.logger;
                            if (log != null)
                            {
                                log.Error("Unsupported streaming format: " + streamingFormat.ToString());
                            }
                        }
                    }

                    // The virtual camera and Decklink outputs are independent checks, so both can
                    // be added alongside network streaming.
                    if (this.Virtual_Camera_Output_Enabled)
                    {
                        this.AddVirtualCameraSink();
                    }

                    if (this.Decklink_Output != null)
                    {
                        this.AddDecklinkRenderer();
                    }

                    // The renderer steps repeat the Convert sequence, except that the cursor is
                    // not switched to tee pin 2 first.
                    this.AddVideoRenderer();
                    this.ScreenParametersFill();

                    this.dsMainScreen.VideoInWidth = this.VideoWidth;
                    this.dsMainScreen.VideoInHeight = this.VideoHeight;
                    this.dsMainScreen.Init(this.filterGraph, 0);

                    if (this.Video_Renderer != null && this.Video_Renderer.VideoRendererInternal == VFVideoRendererInternal.MadVR)
                    {
                        EventHandler rendererHandler = this.OnVideoRendererCreated;
                        if (rendererHandler != null)
                        {
                            rendererHandler(this, new EventArgs());
                        }
                    }

                    if (this.Video_Effects_Enabled && this.Video_Effects_AllowMultipleStreams)
                    {
                        this.AddVideoSampleGrabberPreview(ref this.videoOutputPin);
                    }

                    if (this.dsMainScreen.ConnectIn(this.filterGraph, this.videoOutputPin) != 0)
                    {
                        ILogger log = this.logger;
                        if (log != null)
                        {
                            log.Error(Resources.Resources.Unable_to_connect_video_renderer);
                        }
                    }
                    else if (this.videoOutputPin != null)
                    {
                        Marshal.ReleaseComObject(this.videoOutputPin);
                        this.videoOutputPin = null;
                    }

                    this.dsMainScreen.Update(this.filterGraph);

                    // Audio preview here needs both the flag and an audio group; in the audio-only
                    // branch the flag alone is enough.
                    if (this.Audio_Preview_Enabled && this.hasAudio)
                    {
                        this.AddAudioOutput();
                    }
                }

                // set media control
                this.mediaControl = this.graphObject as IMediaControl;
                // mediaControl comes from graphObject. If the query fails, this is only logged,
                // and the field stays null.
                if (this.mediaControl == null)
                {
                    ILogger log = this.logger;
                    if (log != null)
                    {
                        log.Error(Resources.Resources.Unable_to_query_IMediaControl_interface);
                    }
                }
            }
            else if (this.hasAudio)
            {
                // Audio-only branch: the same audio chain as in the video branch, applied to
                // audioOutputPin with no tee.
                if (this.Audio_Channel_Mapper != null)
                {
                    this.AddAudioChannelMapper();
                }

                if (this.Audio_Enhancer_Enabled)
                {
                    this.AddAudioEnhancer();
                }

                if (this.Audio_Effects_Enabled || this.audioSampleHandler != null || this.Audio_VUMeter_Enabled || this.Audio_VUMeter_Pro_Enabled)
                {
                    this.AddAudioSampleGrabbers();
                }

                if (this.Audio_VUMeter_Enabled)
                {
                    this.AddAudioVUMeter();
                }

                // pro vu meter
                if (this.Audio_VUMeter_Pro_Enabled)
                {
                    this.AddNAVUMeter();
                }

                // Only audio formats are handled here; a video output format in Convert mode with
                // no video adds no writer at all.
                if (this.Mode == VFVideoEditMode.Convert)
                {
                    if (this.GetOutputFormat() == VFVideoEditOutputFormat.PCM_ACM)
                    {
                        this.AddPCMOutput();
                    }
                    else if (this.GetOutputFormat() == VFVideoEditOutputFormat.OGG_Vorbis)
                    {
                        this.AddOggVorbisOutput();
                    }
                    else if (this.GetOutputFormat() == VFVideoEditOutputFormat.MP3)
                    {
                        this.AddLAMEOutput(true);
                    }
                    else if (this.GetOutputFormat() == VFVideoEditOutputFormat.M4A)
                    {
                        this.AddM4AOutput();
                    }
                    else if (this.GetOutputFormat() == VFVideoEditOutputFormat.WMA)
                    {
                        this.AddWMAOutput();
                    }
                    else if (this.GetOutputFormat() == VFVideoEditOutputFormat.FLAC)
                    {
                        this.AddFLACOutput();
                    }
                    else if (this.GetOutputFormat() == VFVideoEditOutputFormat.Speex)
                    {
                        this.AddSpeexOutput();
                    }
                }

                // set media control
                this.mediaControl = this.graphObject as IMediaControl;
                // A failed IMediaControl query is only logged here too. In this branch the query
                // runs before the audio preview output is added, the reverse of the video branch
                // order.
                if (this.mediaControl == null)
                {
                    ILogger log = this.logger;
                    if (log != null)
                    {
                        log.Error(Resources.Resources.Unable_to_query_IMediaControl_interface);
                    }
                }

                if (this.Audio_Preview_Enabled)
                {
                    // Audio preview is added after the writer, so in Convert both can be present.
                    this.AddAudioOutput();
                }
            }

            // In debug mode the unstarted graph is saved as a graph file and as a text dump.
            // Example: Debug_Dir "dbg" gives "dbg\grf_pre_last.grf" and "dbg\log_pre_last.txt".
            if (this.Debug_Mode)
            {
                string text = this.Debug_Dir + "\\" + "grf_pre_last.grf".Replace("\\\\", "\\");
                FilterGraphTools.SaveGraphFile(this.filterGraph, text);

                text = this.Debug_Dir + "\\" + "log_pre_last.txt".Replace("\\\\", "\\");
                FilterGraphTools.SaveGraphAsText(this.filterGraph, text, this.logger);
            }

            // editTimeline.Duration is read as milliseconds. Example: 90000 gives 00:01:30.
            // progressDuration starts equal to it, and lastProgress restarts at 0.
            this.totalDuration = TimeSpan.FromMilliseconds(this.editTimeline.Duration);
            this.progressDuration = this.totalDuration;
            this.lastProgress = 0;

            try
            {
                // In Convert, seeking (for progress) is taken from the format's muxer or writer
                // filter when it exists. Formats without a case here, such as MOV or MPEG_TS,
                // leave mediaSeeking unchanged.
                if (this.Mode == VFVideoEditMode.Convert)
                {
                    switch (this.GetOutputFormat())
                    {
                        case VFVideoEditOutputFormat.AVI:
                        case VFVideoEditOutputFormat.MKV:
                            if (this.aviOutput.dsAVIMux != null)
                            {
                                this.mediaSeeking = this.aviOutput.dsAVIMux.Filter as IMediaSeeking;
                            }

                            break;
                        case VFVideoEditOutputFormat.DV:
                            if (this.dvOutput.dsAVIMux != null)
                            {
                                this.mediaSeeking = this.dvOutput.dsAVIMux.Filter as IMediaSeeking;
                            }

                            break;
                        case VFVideoEditOutputFormat.WMV:
                        case VFVideoEditOutputFormat.WMA:
                            if (this.wmvWriter.Filter != null)
                            {
                                this.mediaSeeking = this.wmvWriter.Filter as IMediaSeeking;
                            }

                            break;
                        case VFVideoEditOutputFormat.PCM_ACM:
                            if (this.wavOutput.dsWavDest.Filter != null)
                            {
                                this.mediaSeeking = this.wavOutput.dsWavDest.Filter as IMediaSeeking;
                            }

                            break;
                        case VFVideoEditOutputFormat.MP3:
                            if (this.mp3Output.dsDump.Filter != null)
                            {
                                this.mediaSeeking = this.mp3Output.dsDump.Filter as IMediaSeeking;
                            }

                            break;
                        case VFVideoEditOutputFormat.Custom:
                            if (this.customOutput.dsMux.Filter != null)
                            {
                                this.mediaSeeking = this.customOutput.dsMux.Filter as IMediaSeeking;
                            }

                            break;
                        case VFVideoEditOutputFormat.OGG_Vorbis:
                            if (this.oggOutput.dsOggMux.Filter != null)
                            {
                                this.mediaSeeking = this.oggOutput.dsOggMux.Filter as IMediaSeeking;
                            }

                            break;
                        case VFVideoEditOutputFormat.WebM:
                            if (this.webMOutput.dsMuxer.Filter != null)
                            {
                                this.mediaSeeking = this.webMOutput.dsMuxer.Filter as IMediaSeeking;
                            }

                            break;
                        case VFVideoEditOutputFormat.MP4_CUDA:
                            if (this.cudaOutput.dsMuxer.Filter != null)
                            {
                                this.mediaSeeking = this.cudaOutput.dsMuxer.Filter as IMediaSeeking;
                            }

                            break;
                        case VFVideoEditOutputFormat.FLAC:
                            if (this.flacOutput.dsMux.Filter != null)
                            {
                                this.mediaSeeking = this.flacOutput.dsMux.Filter as IMediaSeeking;
                            }

                            break;
                        case VFVideoEditOutputFormat.MP4:
                        case VFVideoEditOutputFormat.MP4_HW:
                            // MP4 and MP4_HW fall back to the graph only when mediaSeeking is
                            // still null, so any value already in the field is kept.
                            if (this.mediaSeeking == null)
                            {
                                this.mediaSeeking = this.filterGraph as IMediaSeeking;
                            }

                            break;
                    }
                }
                else
                {
                    // Preview always seeks through the graph itself.
                    this.mediaSeeking = this.filterGraph as IMediaSeeking;
                }
            }
            catch (Exception ex)
            {
                // Any exception while picking the seeking interface is logged and setup continues,
                // with mediaSeeking as it was.
                ILogger log = this.logger;
                if (log != null)
                {
                    log.Error(ex.Message, ex);
                }
            }

            if (this.Mode == VFVideoEditMode.Convert)
            {
                // Clearing the sync source runs the Convert graph without a reference clock, so
                // samples flow as fast as the filters allow instead of in real time. A failure is
                // logged as hex and ignored.
                IMediaFilter mediaFilter = this.filterGraph as IMediaFilter;
                if (mediaFilter != null)
                {
                    int hr = mediaFilter.SetSyncSource(null);
                    if (hr != 0)
                    {
                        ILogger log = this.logger;
                        if (log != null)
                        {
                            log.Error("SetSyncSource error: " + hr.ToString("x8", CultureInfo.InvariantCulture));
                        }
                    }
                }
            }

            // Each handler is removed before it is added. Removing an absent delegate does
            // nothing, so repeated runs attach every handler exactly once.
            this.eventWorker.OnComplete -= new EventHandler<EventArgs>(this.CompleteEvent);
            this.eventWorker.OnComplete += new EventHandler<EventArgs>(this.CompleteEvent);
            this.eventWorker.OnVideoWindowNotify -= new EventHandler<MessageEventArgs>(this.VideoWindowEvent);
            this.eventWorker.OnVideoWindowNotify += new EventHandler<MessageEventArgs>(this.VideoWindowEvent);
            this.eventWorker.OnProgress -= new EventHandler<EventArgs>(this.FEventWorker_OnProgress);
            this.eventWorker.OnProgress += new EventHandler<EventArgs>(this.FEventWorker_OnProgress);
            this.eventWorker.OnProgressFF -= new EventHandler<ProgressEventArgs>(this.FEventWorker_OnProgressFF);
            this.eventWorker.OnProgressFF += new EventHandler<ProgressEventArgs>(this.FEventWorker_OnProgressFF);

            // Graph events reach the event worker only when the graph exposes IMediaEventEx;
            // otherwise the failure is logged and completion and progress events will not arrive
            // through it.
            this.eventWorker.MediaEventEx = this.filterGraph as IMediaEventEx;
            if (this.eventWorker.MediaEventEx != null)
            {
                this.eventWorker.SetNotifyWindow(IntPtr.Zero, this.eventWorkerParameter);
            }
            else
            {
                ILogger log = this.logger;
                if (log != null)
                {
                    log.Error(Resources.Resources.Unable_to_query_IMediaEventEx_interface);
                }
            }

            // With Start_DelayEnabled the graph is left built but stopped, and StartGraph has to
            // be called later for playback or conversion to begin.
            if (!this.Start_DelayEnabled)
            {
                this.StartGraph();
            }
        }
    }
}
