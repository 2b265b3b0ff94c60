// Members of VideoEditCore that its pieces call and no piece declares, written from their callers: the
// constructor's set-up, the timeline (audio inputs, transitions, the render engine's graph), the graph steps of
// ConvertMain that no piece holds (video filters, subtitles, rotation, crop, grabbers, the AVI/MKV, DV, custom,
// FFMPEG and CUDA writers), the start of the graph, the handlers the pieces attach, the teardown helpers of Clear
// and Dispose, the log, and the licence checks of Start (015's key checks of the editor: unlicensed without a key).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using DirectShowLib;
using DirectShowLib.DES;
using Serilog;
using Serilog.Events;
using Serilog.Formatting.Display;
using VisioForge.Controls.VideoEdit.Timeline.Timeline;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.DXVideoEffects;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditCore
    {
        /// <summary>The LAV filters a job with custom processing filters keeps out of the graph.</summary>
        private static readonly string[] LAVFilters = { "LAV Splitter", "LAV Splitter Source", "LAV Video Decoder", "LAV Audio Decoder" };

        /// <summary>
        /// What the constructor sets up: the log, an idle status, the renderer settings, the event window, the
        /// lists of codecs, filters, transitions and Windows Media profiles, and the trial mark.
        /// </summary>
        private void Init()
        {
            this.LoggerConfigure(true);
            this.Status = VFVideoEditStatus.Free;
            this.Mode = VFVideoEditMode.Convert;
            this.Video_Renderer = new VideoRendererSettingsBase { Deinterlace_VMR9_Mode = string.Empty };
            this.Network_Streaming_Format = VFNetworkStreamingFormat.WMV;
            this.Network_Streaming_WMV_Maximum_Clients = 10;
            this.Network_Streaming_Network_Port = 100;

            this._transitionNames = new List<string>();
            FillTransitionNames(ref this._transitionNames);
            this._transitionNames.Sort();

            this.LoadWMInternalProfiles();
            this.LoadWMSystemProfiles();
            this.RefreshLists(true, true);
            this.filterMeritManager = new VFMeritManager(this.legacyFilters);

            // The mark an unlicensed copy draws over the frames (Start sets the level).
            this.qYEWq049G = SharedResources.TVMatrix();

            this.eventWorker = new VFEventWorker();
            this.eventWorker.CreateControl();
            this.eventWorker.Visible = false;
            this.eventWorker.SaveHandle();
        }

        private VFVideoEditOutputFormat GetOutputFormat() => this.outputFormat;

        private void SetOutputFormat(VFVideoEditOutputFormat format) => this.outputFormat = format;

        private static int GetFilterCount(List<VFCustomProcessingFilter> filters) => filters?.Count ?? 0;

        private static void ReleasePin(ref IPin pin)
        {
            global::VisioForge.Shared.ComHelper.ReleaseComObject(pin);
            pin = null;
        }

        #region Timeline

        /// <summary>
        /// Puts an audio file on the timeline after the clips already on its track: a group and a track per target
        /// audio stream (48 kHz stereo PCM), the file's length from the media detector, the clip's own times when
        /// given.
        /// </summary>
        private bool Input_AddAudioFileMain(VFStream source)
        {
            try
            {
                this.AddTimeline();
                IAMTimeline timeline = this.defaultTimeline.Timeline;

                long duration = GetAudioLength(string.IsNullOrEmpty(source.ConnectedVideoFile) ? source.Filename : source.ConnectedVideoFile);
                if (duration <= 0)
                {
                    this.logger?.Error("No audio stream in " + source.Filename);
                    return false;
                }

                while (this.tracks.Count(t => t.StreamType == VFVideoEditStreamType.Audio) <= source.TargetAudioStream)
                {
                    this.AddGroupTrack(timeline, CreateAudioMediaType(), VFVideoEditStreamType.Audio);
                }

                VFDESTrack track = this.tracks.Where(t => t.StreamType == VFVideoEditStreamType.Audio).ElementAt(source.TargetAudioStream);

                timeline.CreateEmptyNode(out IAMTimelineObj clip, TimelineMajorType.Source);
                var src = (IAMTimelineSrc)clip;
                src.SetMediaName(source.Filename);
                if (source.AudioStreamNumber >= 0)
                {
                    src.SetStreamNumber(source.AudioStreamNumber);
                }

                if (source.FileBeginTime == -1 && source.FileEndTime == -1)
                {
                    src.SetMediaTimes(0, duration);
                }
                else
                {
                    duration = (source.FileEndTime - source.FileBeginTime) * 10000L;
                    src.SetMediaTimes(source.FileBeginTime * 10000L, source.FileEndTime * 10000L);
                }

                duration = (long)(duration / source.Rate);
                long start = source.TimelineInsertTime == -1 ? track.StopTime : source.TimelineInsertTime * 10000L;
                clip.SetStartStop(start, start + duration);
                ((IAMTimelineTrack)track.Track).SrcAdd(clip);
                track.StopTime = Math.Max(track.StopTime, start + duration);
                return true;
            }
            catch (Exception ex)
            {
                this.logger?.Error(ex.Message, ex);
                return false;
            }
        }

        /// <summary>
        /// A group of the media type with one track, which joins the tracks as the stream type.
        /// </summary>
        private void AddGroupTrack(IAMTimeline timeline, AMMediaType mediaType, VFVideoEditStreamType streamType)
        {
            timeline.CreateEmptyNode(out IAMTimelineObj group, TimelineMajorType.Group);
            ((IAMTimelineGroup)group).SetMediaType(mediaType);
            timeline.AddGroup(group);

            timeline.CreateEmptyNode(out IAMTimelineObj trackObj, TimelineMajorType.Track);
            ((IAMTimelineComp)group).VTrackInsBefore(trackObj, 0);
            this.tracks.Add(new VFDESTrack(streamType) { Track = trackObj });
        }

        /// <summary>The length of the file's first audio stream in 100 ns units, 0 without one.</summary>
        private static long GetAudioLength(string filename)
        {
            var mediaDet = OpenStream(filename, MediaType.Audio);
            if (mediaDet == null)
            {
                return 0;
            }

            mediaDet.get_StreamLength(out double length);
            return (long)(length * 10000000.0);
        }

        /// <summary>The media detector on the file's first stream of the type, null without one.</summary>
        private static IMediaDet OpenStream(string filename, Guid streamType)
        {
            var mediaDet = (IMediaDet)new MediaDet();
            mediaDet.put_Filename(filename);
            mediaDet.get_OutputStreams(out int streams);
            for (int i = 0; i < streams; i++)
            {
                mediaDet.put_CurrentStream(i);
                mediaDet.get_StreamType(out Guid type);
                if (type == streamType)
                {
                    return mediaDet;
                }
            }

            return null;
        }

        private static AMMediaType CreateAudioMediaType()
        {
            var format = new WaveFormatEx { wFormatTag = 1, nChannels = 2, nSamplesPerSec = 48000, wBitsPerSample = 16, nBlockAlign = 4, nAvgBytesPerSec = 192000 };
            var mediaType = new AMMediaType
            {
                majorType = MediaType.Audio,
                subType = MediaSubType.PCM,
                formatType = FormatType.WaveEx,
                formatSize = Marshal.SizeOf(typeof(WaveFormatEx)),
                formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(WaveFormatEx))),
            };
            Marshal.StructureToPtr(format, mediaType.formatPtr, false);
            return mediaType;
        }

        /// <summary>
        /// Puts each transition on the first video track whose span holds it: a wipe (its SMPTE code as the mask),
        /// or with id 900 a fade; 901 adds nothing. A transition no track holds is logged and left out.
        /// </summary>
        private void AddTransitions()
        {
            IAMTimeline timeline = this.defaultTimeline?.Timeline;
            if (timeline == null)
            {
                return;
            }

            foreach (Transition transition in this.transitionsList)
            {
                long start = (long)(transition.StartTime.TotalMilliseconds * 10000);
                long stop = (long)(transition.StopTime.TotalMilliseconds * 10000);
                VFDESTrack track = this.tracks.FirstOrDefault(t => t.StreamType != VFVideoEditStreamType.Audio && start >= t.StartTime && stop <= t.StopTime);
                if (track == null)
                {
                    this.logger?.Debug("Transition " + transition.WipeCode + " (" + transition.StartTime + " - " + transition.StopTime + ") is on no video track.");
                    continue;
                }

                if (transition.WipeCode == 901)
                {
                    continue;
                }

                TransitionDefinition definition = transition.WipeCode == 900 ? MadeFadeTransition(transition) : MadeWipeTransition(transition);
                timeline.CreateEmptyNode(out IAMTimelineObj trans, TimelineMajorType.Transition);
                trans.SetStartStop(start, stop);
                trans.SetSubObjectGUID(definition.TransitionId);
                ((IAMTimelineTrans)trans).SetSwapInputs(transition.Reverse);

                var setter = (IPropertySetter)new PropertySetter();
                foreach (Parameter parameter in definition.Parameters)
                {
                    var param = new DexterParam { Name = parameter.Name, nValues = 1 };
                    setter.AddProp(param, parameter.Values ?? new[] { new DexterValue { v = parameter.Value, rt = 0, dwInterp = Dexterf.Jump } });
                }

                trans.SetPropertySetter(setter);
                ((IAMTimelineTransable)track.Track).TransAdd(trans);
            }
        }

        /// <summary>A fade through the transition's colour, from its start to its stop percentage (default 0 to 100).</summary>
        private static TransitionDefinition MadeFadeTransition(Transition transition)
        {
            var definition = new TransitionDefinition(StandardTransitions.FadeTransition);
            int from = transition.FadeInPerc == -1 ? 0 : Math.Max(0, Math.Min(100, transition.FadeInPerc));
            int to = transition.FadeOutPerc == -1 ? 100 : Math.Max(0, Math.Min(100, transition.FadeOutPerc));
            definition.Parameters.Add(new Parameter("Color", 0xFF000000L + transition.FadeColor.ToArgb()));
            definition.Parameters.Add(new Parameter(new DexterParam { Name = "Progress", nValues = 2 }, new[]
            {
                new DexterValue { v = from / 100.0, rt = 0, dwInterp = Dexterf.Jump },
                new DexterValue { v = to / 100.0, rt = (long)((transition.StopTime - transition.StartTime).TotalMilliseconds * 10000), dwInterp = Dexterf.Interpolate },
            }));
            return definition;
        }

        /// <summary>
        /// The render engine over the timeline, its graph (the filter graph the job's steps build on), a capture
        /// graph builder on it, and the graph callbacks that keep the blacklisted filters out.
        /// </summary>
        private void BuildTimeline()
        {
            this.dsRenderEngine = (IRenderEngine)new RenderEngine();
            if (this.dsRenderEngine.SetTimelineObject(this.defaultTimeline.Timeline) != 0)
            {
                this.logger?.Error("Unable to set timeline object.");
            }

            if (this.dsRenderEngine.ConnectFrontEnd() != 0)
            {
                this.logger?.Error("Unable to connect render engine front end.");
            }

            this.dsCaptureGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
            if (this.dsRenderEngine.GetFilterGraph(out IGraphBuilder graph) != 0)
            {
                this.logger?.Error("Unable to get filter graph from render engine.");
            }

            this.filterGraph = graph as IFilterGraph2;
            if (this.filterGraph == null)
            {
                this.logger?.Error("Unable to get IFilterGraph2 interface.");
                return;
            }

            this.dsCaptureGraphBuilder.SetFiltergraph(graph);

            this.dsGraphCallbacks = new VFGraphCallbacks();
            this.dsGraphCallbacks.BlackList.AddRange(this.filterBlacklist);
            this.dsGraphCallbacks.AssignToGraph(this.filterGraph);
        }

        /// <summary>Drops the render engine and the timeline's groups and tracks.</summary>
        private void ClearTimelineAndGroups()
        {
            if (this.renderEngine != null)
            {
                this.renderEngine.ScrapIt();
                this.renderEngine = null;
            }

            this.defaultTimeline?.Timeline.ClearAllGroups();
            this.tracks.Clear();
        }

        private void BanLAV()
        {
            this.filterBlacklist.AddRange(LAVFilters.Where(f => !this.filterBlacklist.Contains(f)));
        }

        private void UnbanLAV()
        {
            this.filterBlacklist.RemoveAll(f => LAVFilters.Contains(f));
        }

        #endregion

        #region Video steps

        /// <summary>
        /// The custom processing filters, found by name among the DirectShow filters, chained on the video pin.
        /// They keep no position, so all of them go in the pass before the effects.
        /// </summary>
        private void AddVideoFilters(bool beforeEffects)
        {
            if (!beforeEffects)
            {
                return;
            }

            foreach (VFCustomProcessingFilter filter in this.customFilterList)
            {
                DsDevice device = this.legacyFilters?.FirstOrDefault(d => d != null && string.Equals(d.Name, filter.Name, StringComparison.OrdinalIgnoreCase));
                if (device == null || this.filterGraph.AddSourceFilterForMoniker(device.Mon, null, "Custom: " + filter.Name, out IBaseFilter added) != 0 || added == null)
                {
                    this.logger?.Error(Resources.Resources.Unable_to_add_3rd_party_DirectShow_filter);
                    continue;
                }

                this.OnFilterAdded?.Invoke(this, new FilterEventArgs(filter.Name, added, device.ClassID));
                IPin input = DsFindPin.ByDirection(added, PinDirection.Input, 0);
                if (input == null || this.filterGraph.Connect(this.videoOutputPin, input) != 0)
                {
                    this.logger?.Error(Resources.Resources.Unable_to_connect_3rd_party_DirectShow_filter);
                    continue;
                }

                ReleasePin(ref input);
                ReleasePin(ref this.videoOutputPin);
                this.videoOutputPin = DsFindPin.ByDirection(added, PinDirection.Output, 0);
            }
        }

        /// <summary>The subtitle filter on the video pin, with the subtitle file.</summary>
        private void AddVSFilter()
        {
            this.dsSubtitles = new DSVSFilter(this.logger) { Filename = this.Video_Subtitles };
            if (!this.dsSubtitles.Init(this.filterGraph) || this.dsSubtitles.ConnectIn(this.filterGraph, this.videoOutputPin) != 0)
            {
                this.logger?.Error("Unable to add subtitles filter.");
                return;
            }

            ReleasePin(ref this.videoOutputPin);
            this.dsSubtitles.GetOut(out this.videoOutputPin);
            this.dsSubtitles.InitIntf();
            this.dsSubtitles.OnSubtitlesSettings -= this.Subtitles_OnSubtitlesSettings;
            this.dsSubtitles.OnSubtitlesSettings += this.Subtitles_OnSubtitlesSettings;
            this.dsSubtitles.Apply();
        }

        /// <summary>The resize filter turning the video; quarter turns swap the frame size.</summary>
        private void AddRotate()
        {
            this.dsVideoResizer = new DSResize(this.logger) { FilterMode = VFResizeFilterMode.Rotate };
            if (!this.dsVideoResizer.Init(this.filterGraph))
            {
                return;
            }

            this.dsVideoResizer.ConnectIn(this.filterGraph, this.videoOutputPin, false, false, null);
            ReleasePin(ref this.videoOutputPin);
            this.dsVideoResizer.GetOut(out this.videoOutputPin);
            this.dsVideoResizer.RotateMode = this.Video_Rotation;
            this.dsVideoResizer.Apply();

            if (this.Video_Rotation == VFRotateMode.Rotate90 || this.Video_Rotation == VFRotateMode.Rotate270)
            {
                int width = this.videoWidth;
                this.videoWidth = this.videoHeight;
                this.videoHeight = width;
            }
        }

        /// <summary>The resize filter cropping the video; the frame size shrinks by the crop.</summary>
        private void AddCrop()
        {
            this.dsVideoCrop = new DSResize(this.logger);
            if (!this.dsVideoCrop.Init(this.filterGraph))
            {
                return;
            }

            this.dsVideoCrop.ConnectIn(this.filterGraph, this.videoOutputPin, false, false, null);
            ReleasePin(ref this.videoOutputPin);
            this.dsVideoCrop.GetOut(out this.videoOutputPin);
            this.dsVideoCrop.CropLeft = this.Video_Crop.Left;
            this.dsVideoCrop.CropTop = this.Video_Crop.Top;
            this.dsVideoCrop.CropRight = this.Video_Crop.Right;
            this.dsVideoCrop.CropBottom = this.Video_Crop.Bottom;
            this.dsVideoCrop.SrcWidth = this.videoWidth;
            this.dsVideoCrop.SrcHeight = this.videoHeight;
            this.videoWidth -= this.Video_Crop.Left + this.Video_Crop.Right;
            this.videoHeight -= this.Video_Crop.Top + this.Video_Crop.Bottom;
            this.dsVideoCrop.Width = this.videoWidth;
            this.dsVideoCrop.Height = this.videoHeight;
            this.dsVideoCrop.Apply();
        }

        /// <summary>
        /// An RGB24 grabber on <paramref name="pin"/> whose frames go to the frame handler as
        /// <paramref name="stream"/>; the pin becomes the grabber's output.
        /// </summary>
        private DSSampleGrabber AddVideoGrabber(ref IPin pin, VFVideoStreamType stream, string name)
        {
            var grabber = new DSSampleGrabber(this.logger) { Name = name, SourceStream = stream, OneShot = false, MethodToCall = 1 };
            if (!grabber.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to add video sample grabber.");
                return grabber;
            }

            grabber.GrabberMediaType = VFSampleGrabberMediaType.RGB24;
            grabber.SetMediaType(null);
            grabber.OnBufferCB -= this.VideoFrameBufferCB24SG;
            grabber.OnBufferCB += this.VideoFrameBufferCB24SG;
            if (grabber.ConnectIn(this.filterGraph, pin, false, false, null) == 0)
            {
                ReleasePin(ref pin);
                grabber.GetOut(out pin);
            }
            else
            {
                this.logger?.Error("Unable to connect video sample grabber.");
            }

            grabber.ApplyParameters();
            grabber.FillMediaType();
            return grabber;
        }

        private void AddVideoSampleGrabber() => this.dsVideoSampleGrabber24 = this.AddVideoGrabber(ref this.videoOutputPin, VFVideoStreamType.First, "Video Sample Grabber");

        private void AddVideoSampleGrabberCapture(ref IPin pin) => this.dsVideoSampleGrabberOutput = this.AddVideoGrabber(ref pin, VFVideoStreamType.Second, "Video Sample Grabber (output)");

        private void AddVideoSampleGrabberPreview(ref IPin pin) => this.dsVideoSampleGrabberPreview = this.AddVideoGrabber(ref pin, VFVideoStreamType.Third, "Video Sample Grabber (preview)");

        #endregion

        #region Outputs

        /// <summary>AVI (or MKV with <paramref name="matroska"/>) writer: video here, audio in AddAVIOutputAudio.</summary>
        private void AddAVIOutputVideo(bool matroska)
        {
            var output = this.Output_Format as VFAVIOutput;
            this.dsAVIEncoder = new DSAVIEncoder(this.logger)
            {
                Filename = this.Output_Filename,
                Matroska = matroska,
                AudioEnabled = this.hasAudio,
                VideoUseCompression = output != null && output.Video_UseCompression,
                VideoUseCompressionDecodeUncompressedToRGB = output != null && output.Video_UseCompression_DecodeUncompressedToRGB,
                AudioCodec = output?.ACM?.Name,
                AudioUseLame = output?.MP3 != null,
            };

            if (!this.dsAVIEncoder.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to init AVI / MKV writer.");
                return;
            }

            this.dsAVIEncoder.InitIntf();
            if (this.dsAVIEncoder.ConnectVideoIn(this.filterGraph, this.videoOutputPin) != 0)
            {
                this.logger?.Error(Resources.Resources.Unable_to_connect_AVI_output__video);
                return;
            }

            ReleasePin(ref this.videoOutputPin);
            if (!this.hasAudio)
            {
                this.dsAVIEncoder.Build(this.filterGraph);
            }
        }

        private void AddDVOutput_Video()
        {
            var output = this.Output_Format as VFDVOutput;
            this.dvOutput = new DSDVEncoder(this.logger)
            {
                Filename = this.Output_Filename,
                AudioEnabled = this.hasAudio,
                AudioSampleRate = output?.Audio_SampleRate ?? 48000,
                VideoFormat = output?.Video_Format ?? default(VFDVVideoFormat),
            };

            if (!this.dvOutput.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to init DV writer.");
                return;
            }

            if (this.dvOutput.ConnectVideoIn(this.filterGraph, this.videoOutputPin) == 0)
            {
                ReleasePin(ref this.videoOutputPin);
            }

            if (!this.hasAudio)
            {
                this.dvOutput.Build(this.filterGraph);
            }
        }

        private void AddDVOutput_Audio()
        {
            if (this.dvOutput == null)
            {
                return;
            }

            this.dvOutput.ConnectAudioIn(this.filterGraph, this.audioOutputPin);
            ReleasePin(ref this.audioOutputPin);
            this.dvOutput.Build(this.filterGraph);
        }

        /// <summary>A writer of the user's codecs and muxer (and special file writer when asked).</summary>
        private void AddCustomVideoOutput_Video()
        {
            var output = (VFCustomOutput)this.Output_Format;
            this.customOutput = new DSCustomEncoder(this.logger)
            {
                Filename = this.Output_Filename,
                AudioEnabled = this.hasAudio,
                VideoCodec = output.Video_Codec,
                VideoDS = output.Video_Codec_UseFiltersCategory,
                AudioCodec = output.Audio_Codec,
                AudioUseCompression = !string.IsNullOrEmpty(output.Audio_Codec),
                AudioDS = output.Audio_Codec_UseFiltersCategory,
                AudioBPS = output.Audio_BPS,
                MuxFilterIsEncoder = output.MuxFilter_IsEncoder,
                SpecialFileWriterNeeded = output.SpecialFileWriter_Needed,
                SpecialFileWriterFilterName = output.SpecialFileWriter_FilterName,
            };

            if (!this.customOutput.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to init custom output.");
                return;
            }

            if (this.customOutput.ConnectVideoIn(this.filterGraph, this.videoOutputPin) == 0)
            {
                ReleasePin(ref this.videoOutputPin);
            }

            if (!this.hasAudio)
            {
                this.customOutput.Build(this.dsCaptureGraphBuilder);
            }
        }

        private void AddCustomVideoOutput_Audio()
        {
            if (this.customOutput == null)
            {
                return;
            }

            this.customOutput.ConnectAudioIn(this.filterGraph, this.audioOutputPin);
            ReleasePin(ref this.audioOutputPin);
            this.customOutput.Build(this.dsCaptureGraphBuilder);
        }

        /// <summary>The FFMPEG encoder filter writing the output file with the output's settings.</summary>
        private void AddFFMPEG_Video()
        {
            this.ffmpegDLLOutput = new DSFFMPEGEncoder(this.logger)
            {
                Filename = this.Output_Filename,
                Settings = this.Output_Format as VFFFMPEGOutput,
                AudioAvailable = this.hasAudio,
            };

            if (!this.ffmpegDLLOutput.Init(this.filterGraph) || !this.ffmpegDLLOutput.InitIntf())
            {
                this.logger?.Error("Unable to init FFMPEG encoder.");
                return;
            }

            this.ffmpegDLLOutput.Update();
            if (this.ffmpegDLLOutput.ConnectIn(this.filterGraph, this.videoOutputPin, true) == 0)
            {
                ReleasePin(ref this.videoOutputPin);
            }
        }

        private void AddFFMPEG_Audio()
        {
            if (this.ffmpegDLLOutput?.ConnectIn(this.filterGraph, this.audioOutputPin, true) == 0)
            {
                ReleasePin(ref this.audioOutputPin);
            }
        }

        private void AddFFMPEGEXEAudio()
        {
            if (this.ffmpegOutput == null)
            {
                return;
            }

            this.ffmpegOutput.ConnectAudioIn(this.filterGraph, this.audioOutputPin);
            ReleasePin(ref this.audioOutputPin);
            this.ffmpegOutput.Build(this.filterGraph);
        }

        private void AddFFMPEGEXEAudioPipe()
        {
            if (this.ffmpegPipeOutput == null)
            {
                return;
            }

            this.ffmpegPipeOutput.ConnectAudioIn(this.filterGraph, this.audioOutputPin, true);
            ReleasePin(ref this.audioOutputPin);
            this.ffmpegPipeOutput.Build(this.filterGraph);
        }

        /// <summary>MP4 written by the CUDA H.264 encoder (encrypted when the output asks).</summary>
        private void AddCUDAOutputVideo()
        {
            var output = (VFMP4CUDAOutput)this.Output_Format;
            this.cudaOutput = new DSMP4CUDAEncoder(this.logger)
            {
                Filename = this.Output_Filename,
                AudioEnabled = this.hasAudio,
                Video_Encoder = output.Video_Encoder,
                Video_Deblocking = output.Video_H264_Deblocking,
                Video_GOP = output.Video_H264_GOP,
                Video_Level = output.Video_H264_Level,
                Video_MBEncoding = output.Video_H264_MBEncoding,
                Video_P_Period = output.Video_H264_P_Period,
                Video_Peak_Bitrate = output.Video_H264_PeakBitrate,
                Video_QPLevel_InterP = output.Video_H264_QPLevel_InterP,
                Video_RateControl = output.Video_H264_RateControl,
                Video_InputWidth = this.videoWidth,
                Video_InputHeight = this.videoHeight,
                Encryption_Enabled = output.Encryption,
                Encryption_KeyType = output.Encryption_KeyType,
                Encryption_Mode = output.Encryption_Mode,
            };

            if (!this.cudaOutput.Init(this.filterGraph))
            {
                this.logger?.Error("Unable to init CUDA MP4 writer.");
                return;
            }

            this.cudaOutput.InitIntf();
            this.cudaOutput.Apply();
            if (this.cudaOutput.ConnectVideoIn(this.filterGraph, this.dsCaptureGraphBuilder, this.videoOutputPin) != 0)
            {
                this.logger?.Error("Unable to connect CUDA MP4 output: video.");
                return;
            }

            ReleasePin(ref this.videoOutputPin);
            if (!this.hasAudio)
            {
                this.cudaOutput.Build(this.filterGraph, this.dsCaptureGraphBuilder);
            }
        }

        private void AddCUDAOutputAudio()
        {
            if (this.cudaOutput == null)
            {
                return;
            }

            if (this.cudaOutput.ConnectAudioIn(this.filterGraph, this.audioOutputPin) != 0)
            {
                this.logger?.Error("Unable to connect CUDA MP4 output: audio.");
            }

            ReleasePin(ref this.audioOutputPin);
            this.cudaOutput.Build(this.filterGraph, this.dsCaptureGraphBuilder);
        }

        #endregion

        #region Start and events

        /// <summary>
        /// Runs the built graph (an FFMPEG pipe output starts its process first), raises OnStart and, with a
        /// progress listener and a position to read, polls the progress twice a second.
        /// </summary>
        private void StartGraph()
        {
            if (this.mediaControl == null)
            {
                return;
            }

            this.ffmpegPipeOutput?.StartBeforeRun();
            int hr = this.mediaControl.Run();
            if (hr < 0)
            {
                this.logger?.Error("Unable to start: IMediaControl.Run returns HRESULT=" + hr.ToString("X"));
                this.Stop();
                return;
            }

            this.OnStart?.Invoke(this, EventArgs.Empty);

            if (this.Debug_Mode)
            {
                FilterGraphTools.SaveGraphFile(this.filterGraph, this.Debug_Dir + "\\grf_last.grf");
            }

            if (this.OnProgress != null && this.mediaSeeking != null)
            {
                this._eventTimer = new System.Threading.Timer(this.ProgressTimerProc, null, 500, 500);
            }
        }

        /// <summary>The graph ran to its end: the job is stopped and OnStop reports it done.</summary>
        private void CompleteEvent(object sender, EventArgs e)
        {
            this.Stop();
            this.OnStop?.Invoke(this, new VideoEditStopEventArgs(true));
        }

        /// <summary>A message of the video window: the renderer redraws.</summary>
        private void VideoWindowEvent(object sender, MessageEventArgs e)
        {
            if (this.dsMainScreen != null && this.filterGraph != null)
            {
                this.dsMainScreen.Update(this.filterGraph);
            }
        }

        /// <summary>The host control's size, place and paints reach the renderer.</summary>
        private void AddVideoHandlers()
        {
            if (this.parentControl == null)
            {
                return;
            }

            this.parentControl.Resize -= this.ParentControl_Changed;
            this.parentControl.Move -= this.ParentControl_Changed;
            this.parentControl.Paint -= this.ParentControl_Changed;
            this.parentControl.Resize += this.ParentControl_Changed;
            this.parentControl.Move += this.ParentControl_Changed;
            this.parentControl.Paint += this.ParentControl_Changed;
        }

        private void ParentControl_Changed(object sender, EventArgs e) => this.VideoWindowEvent(sender, null);

        /// <summary>Takes off what AddVideoHandlers and StartGraph attached: host control events, progress poll.</summary>
        private void RemoveHandlers()
        {
            if (this.parentControl != null)
            {
                this.parentControl.Resize -= this.ParentControl_Changed;
                this.parentControl.Move -= this.ParentControl_Changed;
                this.parentControl.Paint -= this.ParentControl_Changed;
            }

            this._eventTimer?.Dispose();
            this._eventTimer = null;
        }

        private void FErrorLog_OnError(object sender, ErrorsEventArgs e) => this.OnError?.Invoke(this, e);

        private void FFMPEG_OnInfo(object sender, FFMPEGInfoEventArgs e) => this.OnFFMPEGInfo?.Invoke(this, e);

        private EventHandler<FFMPEGInfoEventArgs> FFMPEGInfo => this.FFMPEG_OnInfo;

        private EventHandler<FFMPEGInfoEventArgs> onFFMPEGInfoHandler => this.FFMPEG_OnInfo;

        private void BarcodeReader_OnBarcode(object sender, BarcodeEventArgs e) => this.OnBarcodeDetected?.Invoke(this, e);

        private EventHandler<BarcodeEventArgs> onBarcodeHandler => this.BarcodeReader_OnBarcode;

        private void Subtitles_OnSubtitlesSettings(object sender, SubtitlesSettingsEventArgs e) => this.OnSubtitlesSettings?.Invoke(this, e);

        private void VUMeter_OnAudioVUMeter(object sender, VUMeterEventArgs e) => this.OnAudioVUMeter?.Invoke(this, e);

        private void VUMeter_OnAudioVolume(object sender, AudioLevelEventArgs e) => this.OnAudioVUMeterProVolume?.Invoke(this, e);

        private EventHandler<AudioLevelEventArgs> onAudioVolumeHandler => this.VUMeter_OnAudioVolume;

        private void VUMeter_OnFFTCalculated(object sender, VUMeterFFTEventArgs e) => this.OnAudioVUMeterProFFTCalculated?.Invoke(this, e);

        private EventHandler<VUMeterFFTEventArgs> onFFTCalculatedHandler => this.VUMeter_OnFFTCalculated;

        private void VUMeter_OnMaximumCalculated(object sender, VUMeterMaxSampleEventArgs e) => this.OnAudioVUMeterProMaximumCalculated?.Invoke(this, e);

        private EventHandler<VUMeterMaxSampleEventArgs> onMaximumCalculatedHandler => this.VUMeter_OnMaximumCalculated;

        #endregion

        #region Teardown

        private static void ReleaseGraphObject(object graphObject)
        {
            if (graphObject != null && Marshal.IsComObject(graphObject))
            {
                Marshal.ReleaseComObject(graphObject);
            }
        }

        private static void ReleaseSourceHandle(IntPtr handle) => Marshal.FreeCoTaskMem(handle);

        private static void StopEventWorker(VFEventWorker worker) => worker.Clear();

        private static void RemoveAllFilters(IFilterGraph2 graph) => VisioForge.Shared.MFP.MFP.DSRemoveAllFilters(graph);

        private static void RemoveFilterFromGraph(IFilterGraph2 graph, IBaseFilter filter)
        {
            if (graph != null && filter != null)
            {
                graph.RemoveFilter(filter);
            }
        }

        private void DetachEffectsFilter(DSSimpleBaseFilter filter) => RemoveFilterFromGraph(this.filterGraph, filter.Filter);

        private static void DisposeFilter(DSSimpleBaseFilter filter) => filter.Dispose();

        private static void DisposeAudioFilter(DSSimpleBaseFilter filter) => filter.Dispose();

        private static void DisposeMuxer(DSSimpleBaseFilter filter) => filter.Dispose();

        private static void DisposeMainScreenFilter(DSSimpleBaseFilter filter) => filter.Dispose();

        private static void DisposeTeeFilter(DSInfTee filter) => filter.Dispose();

        private static void DisposeEffectsFilter(DSVideoEffectsPro filter) => filter.Dispose();

        private static void DisposeAudioSampleGrabber(DSSampleGrabber grabber) => grabber.Dispose();

        private static void DisposeSourceSampleGrabber(DSSampleGrabber grabber) => grabber.Dispose();

        private static void DisposeNDIStreamer(DSNDISender sender) => sender.Dispose();

        private static void ClearDXVideoEffects(DXVideoEffectsProcessor11 effects) => effects.Clear();

        /// <summary>Removes every video effect.</summary>
        public void Video_Effects_Clear()
        {
            lock (this.videoEffectsLock)
            {
                this.videoEffectList.Clear();
            }
        }

        #endregion

        #region Log

        /// <summary>Log events of level Error reach OnError (the log's sink in <see cref="LoggerConfigure"/>).</summary>
        private void _loggerSink_OnErrorX(object sender, LogEvent e)
        {
            using (var writer = new StringWriter(new StringBuilder(1024)))
            {
                new MessageTemplateTextFormatter("{Message}{NewLine}{Exception}", System.Globalization.CultureInfo.InvariantCulture).Format(e, writer);
                var level = e.Level >= LogEventLevel.Error ? DebugLevel.Error : e.Level == LogEventLevel.Warning ? DebugLevel.Warning : DebugLevel.Debug;
                this.OnError?.Invoke(this, new ErrorsEventArgs(level, writer.ToString()));
            }
        }

        /// <summary>
        /// The log: errors to the debug output (and, with <paramref name="errorEvent"/>, to OnError); in debug mode
        /// everything also to video_edit_log.txt in Debug_Dir.
        /// </summary>
        private void LoggerConfigure(bool errorEvent)
        {
            try
            {
                this.LoggerClose();
                if (errorEvent && this._loggerSink == null)
                {
                    this._loggerSink = new Serilog.Sinks.Observable.SerilogObservableWorker();
                    this._loggerSink.OnErrorX += this._loggerSink_OnErrorX;
                }
                else if (!errorEvent && this._loggerSink != null)
                {
                    this._loggerSink.OnErrorX -= this._loggerSink_OnErrorX;
                    this._loggerSink = null;
                }

                var configuration = new LoggerConfiguration();
                if (this.Debug_Mode)
                {
                    configuration = configuration.MinimumLevel.Debug().WriteTo.File(Path.Combine(this.Debug_Dir ?? string.Empty, "video_edit_log.txt"));
                }
                else
                {
                    configuration = configuration.MinimumLevel.Error();
                }

                configuration = configuration.WriteTo.Debug();
                if (this._loggerSink != null)
                {
                    configuration = configuration.WriteTo.Observers(events => events.Subscribe(this._loggerSink), LogEventLevel.Verbose);
                }

                this.logger = configuration.CreateLogger();
            }
            catch (Exception)
            {
                this.logger = null;
            }
        }

        private void LoggerClose()
        {
            (System.Threading.Interlocked.Exchange(ref this.logger, null) as IDisposable)?.Dispose();
        }

        #endregion

        #region Licence

        // The editor's key checks under 015's names (standard, professional, premium edition): each answers 0 for
        // a key of that edition, more than 0 for any other key or none.
        private static int ChkStrType(string key) => VisioForge.Core.Custom.ChkStr.ChkStrVEStd(key);

        private static int ChkStrPro(string key) => VisioForge.Core.Custom.ChkStr.ChkStrVEPro(key);

        private static int ChkStrExx(string key) => VisioForge.Core.Custom.ChkStr.ChkStrVEPre(key);

        /// <summary>What an unlicensed copy of the editor says when it writes an audio-only file.</summary>
        private static string GetLicenseRestriction() => "TRIAL version of SDK without restrictions.";

        private void ApplyLicenseRestriction(string message) => MessageBoxHelper.Show(this.parentControl, message);

        #endregion

        /// <summary>Message boxes, owned by the host control when there is one.</summary>
        private static class MessageBoxHelper
        {
            public static void Show(Control owner, string text)
            {
                if (owner != null)
                {
                    MessageBox.Show(owner, text);
                }
                else
                {
                    MessageBox.Show(text);
                }
            }
        }

        /// <summary>The folders of the output file.</summary>
        private static class PathHelper
        {
            public static void CreateAllPath(string filename)
            {
                string directory = Path.GetDirectoryName(filename);
                if (!string.IsNullOrEmpty(directory))
                {
                    Directory.CreateDirectory(directory);
                }
            }
        }

        /// <summary>The debug files Start writes into Debug_Dir in debug mode.</summary>
        private static class DebugHelper
        {
            public static void WriteSystemInfo(string fileName)
            {
                File.WriteAllText(fileName, "OS: " + Environment.OSVersion + Environment.NewLine + "CLR: " + Environment.Version + Environment.NewLine
                    + "64-bit process: " + Environment.Is64BitProcess + Environment.NewLine + "Processors: " + Environment.ProcessorCount + Environment.NewLine);
            }

            public static void WriteDirectShowInfo(bool devices, bool filters, string devicesFileName, string filtersFileName)
            {
                if (devices)
                {
                    File.WriteAllLines(devicesFileName, new[] { FilterCategory.VideoInputDevice, FilterCategory.AudioInputDevice, FilterCategory.AudioRendererCategory }
                        .SelectMany(c => DsDevice.GetDevicesOfCat(c)).Select(d => d.Name));
                }

                if (filters)
                {
                    File.WriteAllLines(filtersFileName, DsDevice.GetDevicesOfCat(FilterCategory.LegacyAmFilterCategory).Select(d => d.Name));
                }
            }
        }
    }

    /// <summary>
    /// The pixel format of a frame colour space (VideoEditCore.Events' motion detector calls it on the frame).
    /// </summary>
    internal static class RAWImageColorSpaceExtensions
    {
        public static PixelFormat ToPixelFormat(this RAWImageColorSpace colorSpace)
        {
            return colorSpace == RAWImageColorSpace.RGB32 ? PixelFormat.Format32bppRgb : PixelFormat.Format24bppRgb;
        }
    }
}
