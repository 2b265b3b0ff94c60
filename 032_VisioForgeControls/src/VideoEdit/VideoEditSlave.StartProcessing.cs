/*
 * Builds and starts the DirectShow Editing Services graph for one edit session, from the first
 * sizing source through to a running graph. The frame size and rate are probed from the first
 * video, image or color stream, and they fix the ARGB32 format of the timeline's video group.
 * Tracks, transitions, audio groups and sources are then added and the timeline rendered. The
 * video and audio output pins left by that step go through optional filters, a tee, an encoder
 * chosen by Output_Format (Convert) or streaming outputs (Preview), and finally the screen
 * renderer. The method then wires media events and progress, runs the graph, and in console mode
 * blocks, polling until completion.
 */
using System;
using System.Runtime.InteropServices;
using DirectShowLib;
using DirectShowLib.DES;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Sets up the timeline state and run flags, then builds, connects and runs the whole
        /// graph; every early exit goes through Stop or Destroy_Graph. When ConsoleUsage is false
        /// it returns right after Run, and completion arrives later through eventWorker events.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StartProcessing()
        {
            // A failed runtime check returns at once and builds nothing.
            if (!RuntimeGuard.Check(1332))
            {
                return;
            }

            int hr;
            // Duration, probed frame rate and size are reset so that values from an earlier run
            // cannot leak into this one; a zero width later triggers the fallback probes.
            duration = 0L;
            double frameRate = 0d;
            videoWidth = 0;
            videoHeight = 0;

            // With no streams there is nothing to size or render, so the session is stopped before
            // any timeline is created.
            if (sourceStreams.Count == 0)
            {
                logger.Error(GetNoSourcesMessage());
                Stop();
                return;
            }

            // Whether a frame handler was present is recorded once here, at start.
            frameHandlerAssigned = frameHandler != null;
            Status = VFVideoEditStatus.None;

            // A fresh DES timeline is created on every start, so groups and tracks are never
            // shared between runs.
            timeline = (IAMTimeline)new AMTimeline();
            // Timeline errors reach ErrorLog_OnError only if the timeline exposes the error-log
            // interface; otherwise errors go unreported and the build continues.
            IAMSetErrorLog setErrorLog = timeline as IAMSetErrorLog;
            if (setErrorLog != null)
            {
                errorLogCallback = new VisioForge.MediaFramework.Classes.DESErrorLogCB();
                errorLogCallback.OnError += new EventHandler<ErrorsEventArgs>(ErrorLog_OnError);
                hr = setErrorLog.put_ErrorLog(errorLogCallback);
            }

            // A single video group holds all video tracks; if the cast fails, the error is logged
            // and the group-dependent calls below are skipped by their null checks.
            timeline.CreateEmptyNode(out groupNode, TimelineMajorType.Group);
            videoGroup = groupNode as IAMTimelineGroup;
            if (videoGroup == null)
            {
                logger.Error(ErrorMessages.Default.TimelineGroupNotCreated());
            }

            // The group media type is filled in step by step below: major type now, subtype and
            // format block once the size and frame rate are known.
            groupMediaType = new AMMediaType();
            groupMediaType.majorType = DirectShowLib.MediaType.Video;

            string fileName = string.Empty;
            // Only the first Video, Image or Color stream in list order fixes the output size;
            // Audio streams are passed over. If no such stream exists, fileName stays empty and no
            // probing is done.
            foreach (VFStream stream in sourceStreams)
            {
                if (stream.StreamType == VFVideoEditStreamType.Video || stream.StreamType == VFVideoEditStreamType.Image)
                {
                    fileName = stream.Filename;
                    break;
                }

                if (stream.StreamType == VFVideoEditStreamType.Color)
                {
                    // A Color stream has no file, so its own Width and Height are taken directly
                    // and the "FAKE" marker makes the probing branch below skip it.
                    fileName = "FAKE";
                    VideoWidth = stream.Width;
                    VideoHeight = stream.Height;
                    break;
                }
            }

            // ToUpper makes the extension check case-insensitive, so "clip.Png" matches ".PNG".
            string extension = System.IO.Path.GetExtension(fileName).ToUpper();
            if (!string.IsNullOrEmpty(fileName) && fileName != "FAKE")
            {
                // Still images are sized with GetImageSize from the file itself; no frame rate
                // comes from them, so the rate falls back to Video_FrameRate or 25.
                if (extension == ".BMP" || extension == ".JPG" || extension == ".JPEG" || extension == ".GIF" || extension == ".PNG")
                {
                    GetImageSize(fileName, out videoWidth, out videoHeight);
                }
                else
                {
                    // For media files MediaDet walks the output streams and stops at the first one
                    // whose type is video.
                    IMediaDet mediaDet = (IMediaDet)new MediaDet();
                    mediaDet.put_Filename(fileName);
                    int streamCount;
                    mediaDet.get_OutputStreams(out streamCount);
                    AMMediaType mediaType = new AMMediaType();
                    for (int i = 0; i < streamCount; i++)
                    {
                        mediaDet.put_CurrentStream(i);
                        Guid streamType;
                        mediaDet.get_StreamType(out streamType);
                        // Non-video streams, such as audio, are skipped until a video stream is
                        // found.
                        if (streamType != DirectShowLib.MediaType.Video)
                        {
                            continue;
                        }

                        // The frame rate and full media type of that first video stream are read
                        // before the format block is parsed.
                        mediaDet.get_FrameRate(out frameRate);
                        mediaDet.get_StreamMediaType(mediaType);
                        Marshal.ReleaseComObject(mediaDet);

                        // The width and height sit in the BITMAPINFOHEADER of whichever format
                        // block the stream uses; VideoInfo, MPEG-1, MPEG-2 and VideoInfo2 are
                        // handled, and any other format leaves the size at zero.
                        if (mediaType.formatType == FormatType.VideoInfo)
                        {
                            VideoInfoHeader header = (VideoInfoHeader)Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader));
                            VideoWidth = header.BmiHeader.Width;
                            VideoHeight = header.BmiHeader.Height;
                        }
                        else if (mediaType.formatType == FormatType.MpegVideo)
                        {
                            MPEG1VideoInfo mpeg1Info = (MPEG1VideoInfo)Marshal.PtrToStructure(mediaType.formatPtr, typeof(MPEG1VideoInfo));
                            VideoWidth = mpeg1Info.hdr.BmiHeader.Width;
                            VideoHeight = mpeg1Info.hdr.BmiHeader.Height;
                        }
                        else if (mediaType.formatType == FormatType.Mpeg2Video)
                        {
                            MPEG2VideoInfo mpeg2Info = (MPEG2VideoInfo)Marshal.PtrToStructure(mediaType.formatPtr, typeof(MPEG2VideoInfo));
                            VideoWidth = mpeg2Info.hdr.BmiHeader.Width;
                            VideoHeight = mpeg2Info.hdr.BmiHeader.Height;
                        }
                        else if (mediaType.formatType == FormatType.VideoInfo2)
                        {
                            VideoInfoHeader2 header2 = (VideoInfoHeader2)Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader2));
                            VideoWidth = header2.BmiHeader.Width;
                            VideoHeight = header2.BmiHeader.Height;
                        }

                        break;
                    }

                    // A zero width means MediaDet could not size the file, so two more readers are
                    // tried in turn.
                    if (VideoWidth == 0)
                    {
                        // A deeper graph-based read is tried first; it supplies only the size, not
                        // the frame rate.
                        VisioForge.MediaFramework.Helpers.DSHelper.ReadMediaInfoDeep(fileName, out videoWidth, out videoHeight);
                        if (VideoWidth == 0)
                        {
                            // As a last resort the media info reader parses the file; it also
                            // supplies the frame rate, which then takes part in the rate choice
                            // below.
                            VisioForge.Tools.MediaInfo.MediaInfoNV mediaInfo = new VisioForge.Tools.MediaInfo.MediaInfoNV();
                            mediaInfo.Filename = fileName;
                            mediaInfo.ReadFileInfo(false, string.Empty, true);
                            if (mediaInfo.Video_Streams_Count() > 0)
                            {
                                VideoWidth = mediaInfo.Video_Width(0);
                                VideoHeight = mediaInfo.Video_Height(0);
                                frameRate = mediaInfo.Video_FrameRate(0);
                            }
                        }
                    }
                }
            }

            // An explicit resize overrides every probed size, so the group and every later filter
            // run at Video_Resize_Width by Video_Resize_Height.
            if (Video_Resize)
            {
                VideoWidth = Video_Resize_Width;
                VideoHeight = Video_Resize_Height;
            }

            // The group always works in 32-bit ARGB, whatever the sources' native formats.
            groupMediaType.subType = MediaSubType.ARGB32;

            // The format block describes an uncompressed 32-bit frame of the chosen size, and the
            // source and target rectangles cover the full frame.
            VideoInfoHeader videoInfo = new VideoInfoHeader();
            BitmapInfoHeader bitmapInfo = new BitmapInfoHeader();
            bitmapInfo.BitCount = 32;
            bitmapInfo.Width = VideoWidth;
            bitmapInfo.Height = VideoHeight;
            bitmapInfo.Planes = 1;
            bitmapInfo.Size = Marshal.SizeOf(typeof(BitmapInfoHeader));
            // Compression 0 is uncompressed RGB (BI_RGB).
            bitmapInfo.Compression = 0;
            videoInfo.BmiHeader = bitmapInfo;
            videoInfo.SrcRect = new DsRect(0, 0, VideoWidth, VideoHeight);
            videoInfo.TargetRect = new DsRect(0, 0, VideoWidth, VideoHeight);

            // The frame rate is picked in this order: a user-set Video_FrameRate, then the probed
            // rate, then 25 fps. The chosen rate is written back to Video_FrameRate only when the
            // group exists.
            if (Video_FrameRate > 0d)
            {
                if (videoGroup != null)
                {
                    videoGroup.SetOutputFPS(Video_FrameRate);
                }
            }
            else if (frameRate > 0d)
            {
                if (videoGroup != null)
                {
                    videoGroup.SetOutputFPS(frameRate);
                    Video_FrameRate = frameRate;
                }
            }
            else if (videoGroup != null)
            {
                videoGroup.SetOutputFPS(25d);
                Video_FrameRate = 25d;
            }

            videoInfo.BmiHeader.ImageSize = GetBitmapSize(videoInfo.BmiHeader);
            // AvgTimePerFrame is in 100-nanosecond units, so 25 fps gives 10,000,000 / 25 =
            // 400,000 and 30 fps gives 333,333 after truncation.
            videoInfo.AvgTimePerFrame = (long)(1e+07 / Video_FrameRate);

            // The format block is copied into COM task memory, because AM_MEDIA_TYPE holds it by
            // pointer rather than by value.
            groupMediaType.formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(videoInfo));
            Marshal.StructureToPtr(videoInfo, groupMediaType.formatPtr, true);
            groupMediaType.formatType = FormatType.VideoInfo;
            // The samples are fixed-size and each one holds exactly one uncompressed frame,
            // ImageSize bytes.
            groupMediaType.formatSize = Marshal.SizeOf(typeof(VideoInfoHeader));
            groupMediaType.fixedSizeSamples = true;
            groupMediaType.sampleSize = videoInfo.BmiHeader.ImageSize;

            if (videoGroup != null)
            {
                videoGroup.SetMediaType(groupMediaType);
            }

            // The group is added to the timeline only after its media type is set, so its tracks
            // inherit the ARGB32 format.
            timeline.AddGroup(groupNode);

            // videoFound is cleared here and tested after RenderTimeline to choose between the
            // video and audio-only branches.
            addedTracks.Clear();
            videoFound = false;

            // Video tracks are skipped for Custom, OGG, PCM_ACM and WMA, the formats that the
            // audio-only branch below handles.
            if (Output_Format != VFVideoEditOutputFormat.Custom
                && Output_Format != VFVideoEditOutputFormat.OGG
                && Output_Format != VFVideoEditOutputFormat.PCM_ACM
                && Output_Format != VFVideoEditOutputFormat.WMA)
            {
                BuildTimelineTracks();
            }

            // Transitions are added only when effects exist; they go onto the timeline before it
            // is rendered.
            if (timelineEffects.Count > 0)
            {
                AddTransitions();
            }

            // The search stops at the first Audio stream whose file holds at least one audio
            // output stream; files are opened one at a time and each detector is released before
            // the next.
            audioFound = false;
            for (int i = 0; i < sourceStreams.Count; i++)
            {
                if (sourceStreams[i].StreamType != VFVideoEditStreamType.Audio)
                {
                    continue;
                }

                IMediaDet audioDet = (IMediaDet)new MediaDet();
                audioDet.put_Filename(sourceStreams[i].Filename);
                int outputCount;
                audioDet.get_OutputStreams(out outputCount);
                for (int j = 0; j < outputCount; j++)
                {
                    audioDet.put_CurrentStream(j);
                    Guid audioType;
                    audioDet.get_StreamType(out audioType);
                    if (audioType == DirectShowLib.MediaType.Audio)
                    {
                        audioFound = true;
                        break;
                    }
                }

                Marshal.ReleaseComObject(audioDet);

                // One audio source is enough to build the audio groups, so the outer loop stops as
                // well.
                if (audioFound)
                {
                    break;
                }
            }

            // Audio groups are built only after an audio stream was confirmed, so video-only
            // inputs get no audio group.
            if (audioFound)
            {
                BuildAudioGroups();
            }

            // Sources are placed on the tracks before rendering; RenderTimeline produces the
            // output pins that the filters below are attached to.
            AddVideoSources();
            RenderTimeline();

            // The video branch also handles audio when both are present; the else-if branch below
            // runs only for audio-only timelines.
            if (videoFound)
            {
                // Without a video output pin none of the later filters can be connected, so the
                // graph is torn down here.
                if (videoOutPin == null)
                {
                    logger.Error(ErrorMessages.Default.VideoOutputPinNotFound());
                    Destroy_Graph();
                    return;
                }

                // Optional filters are inserted in this order: custom filters, rotation, crop,
                // effects, then the sample grabber. Changing the order changes which frames each
                // stage sees.
                if (videoProcessingFilters.Count > 0)
                {
                    AddCustomFilters();
                }

                if (Video_Rotation != VFRotateMode.Rotate0)
                {
                    AddRotateFilter();
                }

                if (Video_Crop_Enabled)
                {
                    AddCropFilter();
                }

                // Video effects and the sample grabber are always inserted on the video path,
                // whatever the options.
                AddVideoEffects();
                AddSampleGrabber();

                if (Barcode_Reader_Enabled)
                {
                    InitSlaveBarcodeReader();
                }

                // Audio effects and the audio sample grabber go in only when an audio stream was
                // found.
                if (audioFound)
                {
                    if (Audio_Effects_Enabled)
                    {
                        InsertAudioStreamEffects();
                    }

                    InitAudioSampleGrabber();
                }

                // A tee is needed when the video must feed more than one consumer: the encoder and
                // the screen in Convert, or streaming, virtual camera or Decklink outputs and the
                // screen in Preview.
                if (Mode == VFVideoEditMode.Convert
                    || (Mode == VFVideoEditMode.Preview && (Network_Streaming_Enabled || Virtual_Camera_Output_Enabled || Decklink_Output_Enabled)))
                {
                    // When the tee starts, its input takes the old videoOutPin, that reference is
                    // released, and its output pin 1 becomes the new videoOutPin. If Init fails,
                    // videoOutPin keeps the rendered pin.
                    videoTee = new VisioForge.MediaFramework.Classes.DSInfTee();
                    if (videoTee.Init(filterGraph))
                    {
                        videoTee.ConnectIn(filterGraph, videoOutPin);
                        if (videoOutPin != null)
                        {
                            Marshal.ReleaseComObject(videoOutPin);
                            videoOutPin = null;
                        }

                        videoTee.GetOutPin(1, out videoOutPin);
                    }

                    // Audio is split through its own tee only in Preview, where the streaming
                    // outputs and the preview renderers may both need it.
                    if (Mode == VFVideoEditMode.Preview)
                    {
                        audioTee = new VisioForge.MediaFramework.Classes.DSInfTee();
                        if (audioTee.Init(filterGraph))
                        {
                            audioTee.ConnectIn(filterGraph, audioOutPin);
                            if (audioOutPin != null)
                            {
                                Marshal.ReleaseComObject(audioOutPin);
                                audioOutPin = null;
                            }

                            audioTee.GetOutPin(1, out audioOutPin);
                        }
                    }
                }

                // Each Convert format builds its video encoder and muxer first and then connects
                // audio, which is done only when an audio stream exists.
                if (Mode == VFVideoEditMode.Convert)
                {
                    switch (Output_Format)
                    {
                        case VFVideoEditOutputFormat.WMV:
                            BuildWMVOutput();
                            if (audioFound)
                            {
                                ConnectWMVAudio();
                            }

                            break;
                        case VFVideoEditOutputFormat.AVI:
                        case VFVideoEditOutputFormat.MKV:
                            BuildAVIOutput();
                            if (audioFound)
                            {
                                ConnectAudioInputs();
                            }

                            break;
                        case VFVideoEditOutputFormat.MP4_Legacy:
                            BuildMP4LegacyOutput();
                            if (audioFound)
                            {
                                ConnectH264AudioAndBuild();
                            }

                            break;
                        case VFVideoEditOutputFormat.DV:
                            refresh_DV();
                            if (audioFound)
                            {
                                connectDVAudio();
                            }

                            break;
                        case VFVideoEditOutputFormat.WebM:
                            MakeWebMEncoder();
                            if (audioFound)
                            {
                                MakeWebMEncoderAfter();
                            }

                            break;
                        case VFVideoEditOutputFormat.FFMPEG:
                            MakeFFMPEGEncoder();
                            if (audioFound)
                            {
                                connectOutputFilterAudio();
                            }

                            break;
                        case VFVideoEditOutputFormat.MP4:
                            releaseH264CUDA();
                            if (audioFound)
                            {
                                connectH264CUDAAudio();
                            }

                            break;
                        case VFVideoEditOutputFormat.MP4v11:
                            refresh_H264();
                            if (audioFound)
                            {
                                ConnectH264AudioAndBuild();
                            }

                            break;
                        // Encrypted output uses the software or CUDA H.264 path chosen by
                        // Encryption_Format; any other value builds no encoder.
                        case VFVideoEditOutputFormat.Encrypted:
                            switch (Encryption_Format)
                            {
                                case VFEncryptionFormat.MP4_H264_SW_AAC:
                                    refresh_H264();
                                    if (audioFound)
                                    {
                                        ConnectH264AudioAndBuild();
                                    }

                                    break;
                                case VFEncryptionFormat.MP4_H264_CUDA_AAC:
                                    releaseH264CUDA();
                                    if (audioFound)
                                    {
                                        connectH264CUDAAudio();
                                    }

                                    break;
                            }

                            break;
                    }

                    // InitScreen runs after the encoder, so the renderer is added to a graph whose
                    // encode path is already built.
                    InitScreen();
                    // The input size is set before ScreenInitRenderer.
                    dsMainScreen.VideoInWidth = VideoWidth;
                    dsMainScreen.VideoInHeight = VideoHeight;
                    ScreenInitRenderer(dsMainScreen, filterGraph, 0);

                    if (Video_Renderer == VFVideoRendererInternal.WPF && rendererInitHandler != null)
                    {
                        rendererInitHandler.Invoke(this, new EventArgs());
                    }

                    // The tee's pin 1 reference is released before pin 2 is taken, so the screen
                    // renderer gets its own output of the tee.
                    if (videoOutPin != null)
                    {
                        Marshal.ReleaseComObject(videoOutPin);
                        videoOutPin = null;
                    }

                    videoTee.GetOutPin(2, out videoOutPin);

                    // A failed renderer connection is only logged; the conversion itself can still
                    // run.
                    if (ScreenConnectIn(dsMainScreen, filterGraph, videoOutPin) != 0)
                    {
                        logger.Error(ErrorMessages.Default.VideoRendererConnectFailed());
                    }

                    dsMainScreen.UpdateRenderer(filterGraph);
                }
                else
                {
                    // Preview builds the enabled outputs first, in this order: network streaming
                    // by its format, the virtual camera, then Decklink.
                    if (Network_Streaming_Enabled)
                    {
                        switch (Network_Streaming_Format)
                        {
                            case VFNetworkStreamingFormat.WMV:
                                CreateNetworkStreamingWMVWriter();
                                break;
                            case VFNetworkStreamingFormat.NDI:
                                AddNetworkStreamingNDI();
                                break;
                            case VFNetworkStreamingFormat.RTSP_H264_AAC_SW:
                            case VFNetworkStreamingFormat.UDP_MPEGTS_H264_AAC_SW:
                            case VFNetworkStreamingFormat.SSF_H264_AAC_SW:
                                BuildNetworkStreamingH264Output();
                                break;
                            case VFNetworkStreamingFormat.RTMP_FFMPEG_EXE:
                            case VFNetworkStreamingFormat.UDP_FFMPEG_EXE:
                            case VFNetworkStreamingFormat.HLS:
                                CreateNetworkStreamingDTSourceCompatible();
                                break;
                        }
                    }

                    if (Virtual_Camera_Output_Enabled)
                    {
                        ConnectVCS();
                    }

                    if (Decklink_Output_Enabled)
                    {
                        CreateNetworkStreamingDecklinkVideoRenderer();
                    }

                    // The renderer input size is set before ScreenInitRenderer, as in the Convert
                    // branch.
                    InitScreen();
                    dsMainScreen.VideoInWidth = VideoWidth;
                    dsMainScreen.VideoInHeight = VideoHeight;
                    ScreenInitRenderer(dsMainScreen, filterGraph, 0);

                    if (Video_Renderer == VFVideoRendererInternal.WPF && rendererInitHandler != null)
                    {
                        rendererInitHandler.Invoke(this, new EventArgs());
                    }

                    // In Preview the renderer connects to the current videoOutPin.
                    if (ScreenConnectIn(dsMainScreen, filterGraph, videoOutPin) != 0)
                    {
                        logger.Error(ErrorMessages.Default.VideoRendererConnectFailed());
                    }

                    dsMainScreen.UpdateRenderer(filterGraph);

                    // Audio is rendered in Preview only when audio preview is enabled and an audio
                    // stream exists.
                    if (Audio_Preview_Enabled && audioFound)
                    {
                        AddAudioStreamRenderers();
                    }
                }

                // mediaControl stays null if the graph object has no IMediaControl; that is caught
                // before Run.
                mediaControl = graphObject as IMediaControl;
                if (mediaControl == null)
                {
                    logger.Error(GetMediaControlMessage());
                }
            }
            else if (audioFound)
            {
                // With no video, the audio path gets optional effects and a sample grabber, then
                // one of the four audio-only encoders in Convert mode.
                if (Audio_Effects_Enabled)
                {
                    InsertAudioStreamEffects();
                }

                InitAudioSampleGrabber();

                if (Mode == VFVideoEditMode.Convert)
                {
                    switch (Output_Format)
                    {
                        case VFVideoEditOutputFormat.PCM_ACM:
                            MakeACMEncoder();
                            break;
                        case VFVideoEditOutputFormat.OGG:
                            MakeOGGVorbisEncoder();
                            break;
                        case VFVideoEditOutputFormat.Custom:
                            referesh_custom_encoder();
                            break;
                        case VFVideoEditOutputFormat.WMA:
                            BuildWMAOutput();
                            break;
                    }
                }

                // The audio-only path needs the same control interface; a null value is handled by
                // the check before Run.
                mediaControl = graphObject as IMediaControl;
                if (mediaControl == null)
                {
                    logger.Error(GetMediaControlMessage());
                }

                if (Audio_Preview_Enabled)
                {
                    AddAudioStreamRenderers();
                }
            }

            // In debug mode the graph is saved both as a .grf file and as a text dump in Debug_Dir
            // before it runs, for comparison with the dump made after Run.
            if (Debug_Mode)
            {
                string preGraphPath = Debug_Dir + '\\' + "grf_pre_last.grf".Replace("\\\\", "\\");
                VisioForge.MediaFramework.FilterGraphTools.SaveGraphFile(filterGraph, preGraphPath);
                preGraphPath = Debug_Dir + '\\' + "log_pre_last.txt".Replace("\\\\", "\\");
                SaveGraphAsText(filterGraph, preGraphPath);
            }

            // The timeline duration, in 100-ns units, is read after rendering; progress starts
            // again from zero.
            duration = 0L;
            timeline.GetDuration(out duration);
            progressValue = 0;

            // Any failure while looking up the seeking interface is swallowed, so progress
            // reporting may end up without one.
            try
            {
                // In Convert mode the position is read from the writer or muxer of the chosen
                // format, which tracks how far the output has been written.
                if (Mode == VFVideoEditMode.Convert)
                {
                    switch (Output_Format)
                    {
                        case VFVideoEditOutputFormat.WMV:
                        case VFVideoEditOutputFormat.WMA:
                            if (asfWriter.Filter != null)
                            {
                                mediaSeeking = asfWriter.Filter as IMediaSeeking;
                            }

                            break;
                        case VFVideoEditOutputFormat.AVI:
                        case VFVideoEditOutputFormat.MKV:
                            if (GetAviEncoderMux(aviOutput) != null)
                            {
                                mediaSeeking = GetAviEncoderMux(aviOutput).Filter as IMediaSeeking;
                            }

                            break;
                        case VFVideoEditOutputFormat.MP4_Legacy:
                            if (mp4LegacyOutput.dsMux.Filter != null)
                            {
                                mediaSeeking = mp4LegacyOutput.dsMux.Filter as IMediaSeeking;
                            }

                            break;
                        case VFVideoEditOutputFormat.Custom:
                            if (customOutput.dsDump.Filter != null)
                            {
                                mediaSeeking = customOutput.dsDump.Filter as IMediaSeeking;
                            }

                            break;
                        case VFVideoEditOutputFormat.OGG:
                            if (oggOutput.dsOggMux.Filter != null)
                            {
                                mediaSeeking = oggOutput.dsOggMux.Filter as IMediaSeeking;
                            }

                            break;
                        case VFVideoEditOutputFormat.FFMPEG:
                            if (ffmpegOutput.dsMuxer.Filter != null)
                            {
                                mediaSeeking = ffmpegOutput.dsMuxer.Filter as IMediaSeeking;
                            }

                            break;
                        case VFVideoEditOutputFormat.MP4:
                            if (mp4Output.dsMuxer.Filter != null)
                            {
                                mediaSeeking = mp4Output.dsMuxer.Filter as IMediaSeeking;
                            }

                            break;
                        // WebM assigns nothing here, so mediaSeeking keeps whatever value it
                        // already had.
                        case VFVideoEditOutputFormat.WebM:
                            break;
                        case VFVideoEditOutputFormat.PCM_ACM:
                            if (GetAcmEncoderWavDest(acmOutput).Filter != null)
                            {
                                mediaSeeking = GetAcmEncoderWavDest(acmOutput).Filter as IMediaSeeking;
                            }

                            break;
                        case VFVideoEditOutputFormat.DV:
                            if (dvOutput.dsAVIMux != null)
                            {
                                mediaSeeking = dvOutput.dsAVIMux.Filter as IMediaSeeking;
                            }

                            break;
                    }
                }
                else
                {
                    // In Preview the graph's own seeking interface is used.
                    mediaSeeking = filterGraph as IMediaSeeking;
                }
            }
            catch
            {
            }

            // Preview mode on the groups is turned off, so DES does not drop frames to keep up in
            // real time.
            videoGroup.SetPreviewMode(false);

            if (audioGroup != null)
            {
                audioGroup.SetPreviewMode(false);
            }

            // Removing the reference clock in Convert mode lets the graph process samples as fast
            // as it can instead of at playback speed.
            if (Mode == VFVideoEditMode.Convert)
            {
                IMediaFilter mediaFilter = filterGraph as IMediaFilter;
                if (mediaFilter != null)
                {
                    hr = mediaFilter.SetSyncSource(null);
                }
            }

            // Each handler is removed before it is added, so repeated starts never leave it
            // subscribed twice.
            eventWorker.OnComplete -= new EventHandler<EventArgs>(EventWorker_OnComplete);
            eventWorker.OnComplete += new EventHandler<EventArgs>(EventWorker_OnComplete);
            eventWorker.OnVideoWindowNotify -= new EventHandler<VisioForge.MediaFramework.MessageEventArgs>(EventWorker_OnVideoWindowNotify);
            eventWorker.OnVideoWindowNotify += new EventHandler<VisioForge.MediaFramework.MessageEventArgs>(EventWorker_OnVideoWindowNotify);
            eventWorker.OnProgress -= new EventHandler<EventArgs>(EventWorker_OnProgress);
            eventWorker.OnProgress += new EventHandler<EventArgs>(EventWorker_OnProgress);
            eventWorker.OnProgressFF -= new EventHandler<ProgressEventArgs>(EventWorker_OnProgressFF);
            eventWorker.OnProgressFF += new EventHandler<ProgressEventArgs>(EventWorker_OnProgressFF);

            // Graph events are posted to the event worker's window handle; without IMediaEventEx
            // the error is logged and no completion events arrive.
            eventWorker.MediaEventEx = filterGraph as IMediaEventEx;
            if (eventWorker.MediaEventEx != null)
            {
                eventWorker.MediaEventEx.SetNotifyWindow(((System.Windows.Forms.Control)eventWorker).Handle, 32897, IntPtr.Zero);
            }
            else
            {
                logger.Error(ErrorMessages.Default.MediaEventNotAvailable());
            }

            // Running needs a control interface and at least one found stream; otherwise the
            // session is stopped.
            if (mediaControl == null || (!videoFound && !audioFound))
            {
                Stop();
                logger.Error(GetMediaControlMessage());
                return;
            }

            // A negative HRESULT from Run is a failure; it is logged in hexadecimal after Stop.
            hr = mediaControl.Run();
            if (hr < 0)
            {
                Stop();
                logger.Error("Unable to start: IMediaControl.Run returns HRESULT=" + hr.ToString("X"));
                return;
            }

            // OnStart is raised only after Run succeeds.
            RaiseOnStart(new EventArgs());

            // The graph is dumped again after Run so the dump shows what was actually connected;
            // failures here are ignored.
            try
            {
                if (Debug_Mode)
                {
                    string graphPath = Debug_Dir + '\\' + "grf_last.grf".Replace("\\\\", "\\");
                    VisioForge.MediaFramework.FilterGraphTools.SaveGraphFile(filterGraph, graphPath);
                    graphPath = Debug_Dir + '\\' + "log_last.txt".Replace("\\\\", "\\");
                    SaveGraphAsText(filterGraph, graphPath);
                }
            }
            catch
            {
            }

            // Progress is polled every 500 ms, after a first wait of 500 ms, only when someone
            // listens and a seeking interface exists.
            try
            {
                if (progressHandler != null && mediaSeeking != null)
                {
                    progressTimer = new System.Threading.Timer(new System.Threading.TimerCallback(Application_Idle_real));
                    progressTimer.Change(500, 500);
                }
            }
            catch
            {
            }

            // In the usual window mode the method returns now and completion comes through the
            // event worker.
            if (!ConsoleUsage)
            {
                return;
            }

            // Console mode has no message loop, so it polls for completion here: a 10 ms wait, a
            // 500 ms sleep, and a progress tick on each pass.
            EventCode eventCode = 0;
            while (eventCode != EventCode.Complete)
            {
                try
                {
                    if (eventWorker == null)
                    {
                        logger.Error("FEventWorker is null in console mode!");
                        break;
                    }

                    if (eventWorker.MediaEventEx == null)
                    {
                        break;
                    }

                    // WaitForCompletion sets eventCode; the loop ends once it reports Complete.
                    eventWorker.MediaEventEx.WaitForCompletion(10, out eventCode);
                    System.Threading.Thread.Sleep(500);
                    _ProgressTimer_Tick();
                }
                catch
                {
                    // Any exception while polling is treated as completion, so the loop cannot
                    // spin forever.
                    eventCode = EventCode.Complete;
                }
            }

            // The completion handler is called directly, because in console mode it is not reached
            // through the window messages.
            EventWorker_OnComplete(null, null);
        }
    }
}
