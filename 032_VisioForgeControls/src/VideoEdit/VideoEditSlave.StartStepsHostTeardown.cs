// Members of VideoEditSlave that the graph steps from
// AVIH264StreamingOutputs on, the public API and the call proxies call and no piece declared, written from their uses.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DirectShowLib;
using Microsoft.Win32;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave
    {
        /// <summary>The progress methods the event worker is handed through BeginInvoke (VideoEditSlave.ProgressChromaKeyGrabber.cs).</summary>
        private delegate void WorkerProgressDelegate();

        private delegate void WorkerProgressFFDelegate(int progress);

        /// <summary>The custom output's filters are reported as the graph's own are (VideoEditSlave.TransitionNamesScreenGrabber.cs's OnFilterCreated).</summary>
        private void encoder_OnFilterAdded(object sender, FilterEventArgs e)
        {
            this.OnFilterCreated(e.Filter, e.Name, e.CLSID);
        }

        /// <summary>
        /// The obfuscator's constant predicate under the name the video effect setters (DeinterlaceDenoiseEffects) give it: the same
        /// entries as <see cref="RuntimeGuard"/>, answering so that each setter's body runs.
        /// </summary>
        private static class AntiCrackProtection
        {
            internal static class antiCrack
            {
                internal static bool GetModuleStatus(int entry) => RuntimeGuard.Check(entry);
            }
        }

        #region Steps of the start (StartProcessing) that no piece holds

        /// <summary>The NDI sender of the preview's network streaming (AddNetworkStreamingNDI).</summary>
        private DSNDISender ndiSender;

        /// <summary>The render engine makes the timeline's graph, then its group output pins are taken.</summary>
        private void RenderTimeline()
        {
            this.BuildGraph();
            this.GetGroupOutputPins();
        }

        /// <summary>
        /// The image inputs the tracks carry (the new image engine puts a colour source on their track and draws the
        /// picture over it) are decoded at the group's frame size before the graph runs; the frame handler draws
        /// them over their span and loads any it finds unloaded.
        /// </summary>
        private void AddVideoSources()
        {
            foreach (VFDESTrack track in this.tracks)
            {
                foreach (VFImageInTrack image in track.Images)
                {
                    if (!image.Loaded)
                    {
                        image.Load(this.VideoWidth, this.VideoHeight);
                    }
                }
            }
        }

        /// <summary>
        /// The video effects filter (DSVideoEffectsPro) in the chain, its own effects on when Video_Effects_Enabled;
        /// the frames reach the Slave through the sample grabber that follows (AddSampleGrabber), so the filter
        /// hands none itself.
        /// </summary>
        private void AddVideoEffects()
        {
            this.videoEffectsProFilter = new DSVideoEffectsPro();
            if (!InitVideoEffectsPro(this.videoEffectsProFilter, this.engineFilterGraph) || !InitVideoEffectsProInterface(this.videoEffectsProFilter))
            {
                Cwrq9A2HZC.Error("Unable to add video effects filter.");
                return;
            }

            SetVideoEffectsProEnabled(this.videoEffectsProFilter, this.Video_Effects_Enabled, false, false, false, false);
            if (this.videoEffectsProFilter.ConnectIn(this.engineFilterGraph, this.videoChainEndPin, false, false, null) != 0)
            {
                Cwrq9A2HZC.Error("Unable to connect video effects filter.");
                return;
            }

            ReleasePin(ref this.videoChainEndPin);
            this.videoEffectsProFilter.GetOut(out this.videoChainEndPin);
        }

        /// <summary>
        /// Preview's NDI streaming (the capture engine's NDI step is the model): the video, and with
        /// Network_Streaming_Audio_Enabled the audio, go out as an NDI source named by Network_Streaming_URL; the
        /// chain goes on from the tees' second outputs.
        /// </summary>
        private void AddNetworkStreamingNDI()
        {
            this.ndiSender = new DSNDISender(null, this.Network_Streaming_URL);
            if (!this.ndiSender.Init(this.engineFilterGraph))
            {
                Cwrq9A2HZC.Error("Unable to init NDI sender.");
                return;
            }

            if (this.ndiSender.ConnectVideoInStart(this.engineFilterGraph, this.videoChainEndPin) == 0 && this.ndiSender.ConnectVideoInFinish(this.engineFilterGraph) == 0)
            {
                ReleasePin(ref this.videoChainEndPin);
                this.videoTeeFilter.GetOutPin(2, out this.videoChainEndPin);
            }
            else
            {
                Cwrq9A2HZC.Error("Unable to connect NDI sender to video output pin.");
            }

            if (this.audioOutPin0 == null || !this.Network_Streaming_Audio_Enabled)
            {
                return;
            }

            if (this.ndiSender.ConnectAudioInStart(this.engineFilterGraph, this.audioOutPin0) == 0 && this.ndiSender.ConnectAudioInFinish(this.engineFilterGraph) == 0)
            {
                ReleasePin(ref this.audioOutPin0);
                this.audioTee?.GetOutPin(2, out this.audioOutPin0);
            }
            else
            {
                Cwrq9A2HZC.Error("Unable to connect NDI sender to audio output pin.");
            }
        }

        /// <summary>The WMV file (Output_Format WMV): the main WMV settings, video from the chain; ConnectWMVAudio adds the audio.</summary>
        private void BuildWMVOutput() => this.BuildWMWriter(true);

        /// <summary>The WMA file (Output_Format WMA): the main WMV settings' audio only.</summary>
        private void BuildWMAOutput()
        {
            this.BuildWMWriter(false);
            this.ConnectWMVAudio();
        }

        private void ConnectWMVAudio()
        {
            if (this.asfWriter != null && this.asfWriter.AudioPresent && this.asfWriter.ConnectAudioIn(this.engineFilterGraph, this.audioOutPin0) != 0)
            {
                Cwrq9A2HZC.Error("Unable to connect WMV writer: audio.");
            }
        }

        /// <summary>The Windows Media file writer of the output settings (VideoEditSlave.NetworkStreamingDecklinkOutputs.cs's network writer is the model).</summary>
        private void BuildWMWriter(bool video)
        {
            Release(ref this.asfWriter);
            this.asfWriter = new DSWMVEncoder
            {
                Name = "WM Writer",
                Filename = this.Output_Filename,
                WMV_Mode = this.WMV_Mode,
                WMV_Internal_Profile_Name = this.WMV_Internal_Profile_Name,
                WMV_External_Profile_File_Name = this.WMV_External_Profile_File_Name,
                WMV_V8_Profile_Name = this.WMV_V8_Profile_Name,
                WMV_Custom_Profile_Name = this.WMV_Custom_Profile_Name,
                WMV_Custom_Profile_Description = this.WMV_Custom_Profile_Description,
                WMV_Custom_Profile_Language = this.WMV_Custom_Profile_Language,
                WMV_Custom_Audio_StreamPresent = this.WMV_Custom_Audio_StreamPresent,
                WMV_Custom_Audio_Codec = this.WMV_Custom_Audio_Codec,
                WMV_Custom_Audio_Format = this.WMV_Custom_Audio_Format,
                WMV_Custom_Audio_Mode = this.WMV_Custom_Audio_Mode,
                WMV_Custom_Audio_PeakBitrate = this.WMV_Custom_Audio_PeakBitrate,
                WMV_Custom_Audio_PeakBufferSize = this.WMV_Custom_Audio_PeakBufferSize,
                WMV_Custom_Audio_Quality = this.WMV_Custom_Audio_Quality,
                Custom_Audio_rfc1766langid = this.WMV_Custom_Audio_LanguageID,
                WMV_Custom_Video_StreamPresent = video && this.WMV_Custom_Video_StreamPresent,
                WMV_Custom_Video_Codec = this.WMV_Custom_Video_Codec,
                WMV_Custom_Video_Mode = this.WMV_Custom_Video_Mode,
                WMV_Custom_Video_Bitrate = this.WMV_Custom_Video_Bitrate,
                WMV_Custom_Video_PeakBitRate = this.WMV_Custom_Video_PeakBitRate,
                WMV_Custom_Video_PeakBufferSizeSeconds = this.WMV_Custom_Video_PeakBufferSizeSeconds,
                WMV_Custom_Video_Buffer_UseDefault = this.WMV_Custom_Video_Buffer_UseDefault,
                WMV_Custom_Video_Buffer_Size = this.WMV_Custom_Video_Buffer_Size,
                WMV_Custom_Video_Width = this.WMV_Custom_Video_Width,
                WMV_Custom_Video_Height = this.WMV_Custom_Video_Height,
                WMV_Custom_Video_SizeSameAsInput = this.WMV_Custom_Video_SizeSameAsInput,
                WMV_Custom_Video_FrameRate = this.WMV_Custom_Video_FrameRate,
                WMV_Custom_Video_KeyFrameInterval = this.WMV_Custom_Video_KeyFrameInterval,
                WMV_Custom_Video_Quality = this.WMV_Custom_Video_Quality,
                WMV_Custom_Video_Smoothness = this.WMV_Custom_Video_Smoothness,
                WMV_Custom_Video_TVSystem = this.WMV_Custom_Video_TVSystem,
                AudioPresent = this.audioFound,
                VideoPresent = video && this.videoChainEndPin != null,
                InputVideoWidth = this.VideoWidth,
                InputVideoHeight = this.VideoHeight
            };

            if (!this.asfWriter.Init(this.engineFilterGraph))
            {
                Cwrq9A2HZC.Error("Unable to initialize WMV writer.");
                return;
            }

            this.asfWriter.ApplyParameters();
            if (this.asfWriter.VideoPresent && this.asfWriter.ConnectVideoIn(this.engineFilterGraph, this.videoChainEndPin) != 0)
            {
                Cwrq9A2HZC.Error("Unable to connect WMV writer: video.");
            }
        }

        /// <summary>The legacy MP4 file: the H.264 writer of the MP4 settings with the legacy encoders and muxer.</summary>
        private void BuildMP4LegacyOutput()
        {
            bool legacyCodecs = this.MP4_LegacyCodecs;
            this.MP4_LegacyCodecs = true;
            try
            {
                this.refresh_H264();
            }
            finally
            {
                this.MP4_LegacyCodecs = legacyCodecs;
            }
        }

        /// <summary>The settings as XML (Settings_Save writes them): the Slave's public settings, serialized.</summary>
        private object SettingsSave() => ObjectToXmlString(this);

        /// <summary>The encryptor's end goes to the OnStop handlers, as a conversion's does.</summary>
        private void FastEncrypt_OnComplete(object sender, VideoEditStopEventArgs e) => this.onStopHandlers?.Invoke(this, e);

        private static string GetNoSourcesMessage() => Resources.Resources.Input_files_not_found;

        private static string GetMediaControlMessage() => Resources.Resources.Unable_to_query_IMediaControl_interface;

        /// <summary>Messages of the start (VideoEditSlave.StartProcessing.cs), from the resources.</summary>
        private sealed class ErrorMessages
        {
            internal static readonly ErrorMessages Default = new ErrorMessages();

            internal string TimelineGroupNotCreated() => Resources.Resources.timeline_group_is_null;

            internal string VideoOutputPinNotFound() => Resources.Resources.Video_stream_not_found;

            internal string VideoRendererConnectFailed() => Resources.Resources.Unable_to_connect_video_renderer;

            internal string MediaEventNotAvailable() => Resources.Resources.Unable_to_query_IMediaEventEx_interface;
        }

        /// <summary>The LITE edition's refusal of outputs other than AVI (Start): a hidden string, "#" + its name.</summary>
        private static string log_LITE_02() => "#" + nameof(log_LITE_02);

        #endregion

        #region The other frame handler's names (VideoEditSlave.FramesMotionDetection.cs)

        private NLog.Logger Log => logger;

        private MFPVideoEffectsProcessor Bitmap_Effect_Manager => this.mfpEffectsProcessor;

        private VFEventWorker FileNameProgressWorker => this.eventWorker;

        /// <summary>Draws the overlay picture over the RGB24 frame at its top left corner.</summary>
        private void ApplyBitmapOverlay(IntPtr frame)
        {
            using (var picture = this.bitmapOverlay.Clone(new Rectangle(0, 0, this.bitmapOverlay.Width, this.bitmapOverlay.Height), PixelFormat.Format24bppRgb))
            {
                var data = picture.LockBits(new Rectangle(0, 0, picture.Width, picture.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                try
                {
                    MFP.Draw_RGB24OnRGB24S(data.Scan0, picture.Width, picture.Height, data.Stride, frame, this.Frame_CurrentWidth, this.Frame_CurrentHeight, ImageHelper.GetStrideRGB24(this.Frame_CurrentWidth), 0, 0);
                }
                finally
                {
                    picture.UnlockBits(data);
                }
            }
        }

        #endregion

        #region Inputs (VideoEditSlave.InputsAndPlayback.cs's Input_Add* methods)

        /// <summary>
        /// An audio input (the same step as VideoEditSlave.AudioOnlyWMVBuildGraph.cs's AddAudioFile of another version). Times are in milliseconds,
        /// -1: the whole file, after the previous input.
        /// </summary>
        private void AddAudioStream(string filename, int fileBeginTime, int fileEndTime, int timelineInsertTime, string connectedVideoFile, int sourceStreamIndex, double rate, int targetStreamIndex)
        {
            this.inputStreamList.Add(new VFStream
            {
                Filename = filename,
                FileBeginTime = fileBeginTime,
                FileEndTime = fileEndTime,
                TimelineInsertTime = timelineInsertTime,
                StreamType = VFVideoEditStreamType.Audio,
                ConnectedVideoFile = connectedVideoFile,
                StreamNumber = sourceStreamIndex,
                Rate = rate,
                TargetAudioStream = targetStreamIndex
            });
        }

        /// <summary>A still image shown for <paramref name="duration"/> ms.</summary>
        private void AddImageStream(string filename, int duration, int timelineInsertTime, VFVideoEditStretchMode stretchMode, double rate)
        {
            this.inputStreamList.Add(new VFStream
            {
                Filename = filename,
                FileBeginTime = 0,
                FileEndTime = duration,
                TimelineInsertTime = timelineInsertTime,
                StreamType = VFVideoEditStreamType.Image,
                Stretch = stretchMode,
                Rate = rate
            });
        }

        /// <summary>A video input; its audio goes to output stream 0.</summary>
        private void AddVideoStream(string filename, int fileBeginTime, int fileEndTime, int timelineInsertTime, VFVideoEditStretchMode stretchMode, double rate)
        {
            this.inputStreamList.Add(new VFStream
            {
                Filename = filename,
                FileBeginTime = fileBeginTime,
                FileEndTime = fileEndTime,
                TimelineInsertTime = timelineInsertTime,
                StreamType = VFVideoEditStreamType.Video,
                Stretch = stretchMode,
                Rate = rate,
                TargetAudioStream = 0
            });
        }

        #endregion

        #region Host control (InitScreen attaches, UpdateHost moves it, the teardown detaches)

        /// <summary>
        /// Keeps the video in step with the host control, as the Core's screen step does: on resize the renderer
        /// takes the new size, on paint a windowless renderer repaints, on a display change it is told.
        /// </summary>
        private void AttachHostControl()
        {
            this.DetachHostControl();
            if (this.screenHostControl != null)
            {
                this.screenHostControl.Resize += this.HostControl_Resize;
                this.screenHostControl.Paint += this.HostControl_Paint;
            }

            SystemEvents.DisplaySettingsChanged += this.HostDisplay_SettingsChanged;
        }

        private void DetachHostControl()
        {
            if (this.screenHostControl != null)
            {
                RemoveResizeHandler(this.screenHostControl, this.HostControl_Resize);
                RemovePaintHandler(this.screenHostControl, this.HostControl_Paint);
            }

            RemoveDisplaySettingsChangedHandler(this.HostDisplay_SettingsChanged);
        }

        private void HostControl_Resize(object sender, EventArgs e)
        {
            if (this.Status == VFVideoEditStatus.Running)
            {
                this.Video_Renderer_Update();
            }
        }

        private void HostControl_Paint(object sender, PaintEventArgs e)
        {
            if (this.Status != VFVideoEditStatus.Running || this.dsMainScreen == null || !(GetScreenVideoRenderer(this.dsMainScreen) is IVMRWindowlessControl9 windowless))
            {
                return;
            }

            IntPtr hdc = GetGraphicsHdc(e.Graphics);
            try
            {
                RepaintWindowlessVideo(windowless, this.screenHostControl.Handle, hdc);
            }
            finally
            {
                e.Graphics.ReleaseHdc(hdc);
            }
        }

        private void HostDisplay_SettingsChanged(object sender, EventArgs e)
        {
            if (this.dsMainScreen != null && GetScreenVideoRenderer(this.dsMainScreen) is IVMRWindowlessControl9 windowless)
            {
                NotifyDisplayModeChanged(windowless);
            }
        }

        #endregion

        #region Teardown

        /// <summary>
        /// Takes down what a start built (Stop, the graph's completion, a failed start and the disposal call it), in
        /// the order of VideoEditSlave.TeardownFrameProxies.cs's teardown proxies: the host handlers, the screen and the progress timer, the
        /// outputs, renderers and processing stages (each taken out of the graph), the timeline's tracks and groups,
        /// the audio effect chains (cleared only: their settings are the caller's), the pins, then the render engine
        /// and the graph it made.
        /// </summary>
        private void Destroy_Graph()
        {
            this.DetachHostControl();
            if (this.dsMainScreen != null)
            {
                DisposeScreen(this.dsMainScreen);
                this.dsMainScreen = null;
            }

            if (this.progressTimer != null)
            {
                DisposeTimer(this.progressTimer);
                this.progressTimer = null;
            }

            Release(ref this.ffmpeg_encoder);
            Release(ref this.networkStreamerSink);
            Release(ref this.virtualCameraOutputSink);
            Release(ref this.decklinkOutputRenderer);
            Release(ref this.avi_encoder);
            Release(ref this.h264OutputEncoder);
            Release(ref this.networkH264Encoder);
            Release(ref this.networkCudaEncoder);
            Release(ref this.h264_encoder);
            Release(ref this.custom_encoder);
            Release(ref this.dv_encoder);
            Release(ref this.webm_encoder);
            Release(ref this.networkWmvEncoder);
            Release(ref this.acm_encoder);
            Release(ref this.mp3_encoder);
            Release(ref this.ogg_encoder);
            Release(ref this.videoEffectsProFilter);
            Release(ref this.mfpEffectsProcessor);
            Release(ref this.frameMotionDetector);
            Release(ref this.chromaKeyProcessor);
            Release(ref this.videoGrabberFilter);
            Release(ref this.audioGrabberFilter);
            Release(ref this.cropFilter);
            Release(ref this.rotateFilter);
            Release(ref this.videoTeeFilter);
            Release(ref this.audioTee);
            Release(ref this.audioRenderer0);
            Release(ref this.audioRenderer1);
            Release(ref this.audioRenderer2);
            Release(ref this.audioRenderer3);
            Release(ref this.audioRenderer4);
            Release(ref this.audioRenderer5);
            Release(ref this.audioRenderer6);
            Release(ref this.audioRenderer7);
            Release(ref this.ndiSender);
            Release(ref this.asfWriter);

            ClearDesTrackList(this.tracks);
            if (this.timeline != null)
            {
                ClearTimelineGroups(this.timeline);
            }

            foreach (var effects in new[] { this.Bv9JHJlWTR, this.audioStreamEffects1, this.audioStreamEffects2, this.audioStreamEffects3, this.audioStreamEffects4, this.audioStreamEffects5, this.audioStreamEffects6, this.audioStreamEffects7 })
            {
                if (effects != null)
                {
                    ClearAudioEffects(effects);
                }
            }

            ReleasePin(ref this.videoChainEndPin);
            ReleasePin(ref this.audioOutPin0);
            ReleasePin(ref this.audioOutPin1);
            ReleasePin(ref this.audioOutPin2);
            ReleasePin(ref this.audioOutPin3);
            ReleasePin(ref this.audioOutPin4);
            ReleasePin(ref this.audioOutPin5);
            ReleasePin(ref this.audioOutPin6);
            ReleasePin(ref this.audioOutPin7);

            if (this.eventWorker != null)
            {
                this.eventWorker.MediaEventEx = null;
            }

            if (this.desRenderEngine != null)
            {
                ScrapRenderEngine(this.desRenderEngine);
                ReleasePin(ref this.desRenderEngine);
            }

            this.graphMediaControl = null;
            this.graphMediaSeeking = null;
            this.captureGraphBuilder2 = null;
            this.engineFilterGraph = null;
            this.engineGraphBuilder = null;
        }

        /// <summary>Disposes a filter or helper the start made (which takes it out of the graph) and drops it.</summary>
        private static void Release<T>(ref T item)
            where T : class
        {
            try
            {
                (item as IDisposable)?.Dispose();
            }
            catch (Exception)
            {
            }

            item = null;
        }

        /// <summary>Drops a pin or graph object, releasing its COM reference where it is one.</summary>
        private static void ReleasePin<T>(ref T item)
            where T : class
        {
            global::VisioForge.Shared.ComHelper.ReleaseComObject(item);
            item = null;
        }

        #endregion

        /// <summary>
        /// The hidden strings VideoEditSlave.MotionTransitionStringProxies.cs's GetUtilsObject proxies read (their holder, as the readable pieces name it):
        /// each getter gives "#" + its name, as the hidden-string getters do.
        /// </summary>
        private static class Utils
        {
            internal static object GetObject1() => "#" + nameof(GetObject1);

            internal static object GetObject2() => "#" + nameof(GetObject2);

            internal static object GetObject3() => "#" + nameof(GetObject3);

            internal static object GetObject4() => "#" + nameof(GetObject4);

            internal static object GetObject5() => "#" + nameof(GetObject5);

            internal static object GetObject6() => "#" + nameof(GetObject6);

            internal static object GetObject7() => "#" + nameof(GetObject7);
        }

        // Call proxies of hidden strings that no readable proxy names (VideoEditSlave.VideoFilterChain.cs and .TimelineTracks.cs log them): each gives "#" + its
        // name, as the hidden-string getters do.
        private static object OYR4brW8TuwQAZot2eO() => "#" + nameof(OYR4brW8TuwQAZot2eO);

        private static object gB3wk0Wbfu0WZeke8Sp() => "#" + nameof(gB3wk0Wbfu0WZeke8Sp);

        private static object uFKx7yWT0fcPUIkr6OI() => "#" + nameof(uFKx7yWT0fcPUIkr6OI);

        private static object vO0do6WWWaZrAokGtsi() => "#" + nameof(vO0do6WWWaZrAokGtsi);

        private static object H14guSWhuR8g5SgGfrI() => "#" + nameof(H14guSWhuR8g5SgGfrI);

        private static object ggfFOnWQKeK0NDp48uL() => "#" + nameof(ggfFOnWQKeK0NDp48uL);

        private static object ETvqlIWLy0FOjsx4pYG() => "#" + nameof(ETvqlIWLy0FOjsx4pYG);

        private static object oSPqjMWipnbVX8fRdgx() => "#" + nameof(oSPqjMWipnbVX8fRdgx);

        private static object GBMc5LWS0JAB8Ho8Hra() => "#" + nameof(GBMc5LWS0JAB8Ho8Hra);

        private static object DYKGU5WJ1OPR5sVoOg7() => "#" + nameof(DYKGU5WJ1OPR5sVoOg7);

        private static object fV1WOaW3vhEWHhjdFwY() => "#" + nameof(fV1WOaW3vhEWHhjdFwY);

        private static object C09gBaWMbg97RnqkJyB() => "#" + nameof(C09gBaWMbg97RnqkJyB);

    }
}
