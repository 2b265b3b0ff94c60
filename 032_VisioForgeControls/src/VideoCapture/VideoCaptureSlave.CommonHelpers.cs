// Private helpers and call proxies of VideoCaptureSlave that the Slave pieces call and no piece declared,
// written from their callers. Where a piece uses another name for a helper another piece holds, the name forwards to it.
global using FilterGraphTools = VisioForge.MediaFramework.FilterGraphTools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DirectShowLib;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    public sealed partial class VideoCaptureSlave
    {
        /// <summary>The class logger, under the name the OSD piece uses.</summary>
        private static NLog.Logger Logger => logger;

        #region Feature tracking

        /// <summary>
        /// Notes that a feature was used: a debug line while usage tracking is on, nothing else is sent anywhere.
        /// </summary>
        private void TrackFeature(string feature, string category)
        {
            if (this.Debug_EnableUsageTracking)
            {
                logger.Debug("Feature: " + category + " / " + feature);
            }
        }

        private void NoteFeature(string feature, string category) => this.TrackFeature(feature, category);

        private void LogCall(string feature, string category) => this.TrackFeature(feature, category);

        private void TraceMethod(string feature, string category) => this.TrackFeature(feature, category);

        private void CheckFeature(string feature, string category) => this.TrackFeature(feature, category);

        #endregion

        #region Licence checks

        // The edition key checks Start calls, under 015's names: each answers 0 for a key of that edition, so an empty or
        // wrong key counts as unlicensed.
        private static int CheckLicenseBasic(string key) => VisioForge.Core.Custom.ChkStr.ChkStrVCStd(key);

        private static int CheckLicenseAdvanced(string key) => VisioForge.Core.Custom.ChkStr.ChkStrVCPro(key);

        private static int CheckLicenseFull(string key) => VisioForge.Core.Custom.ChkStr.ChkStrVCPre(key);

        /// <summary>
        /// The encryption SDK's key check: no check for its keys is part of these sources, so every key answers as
        /// unregistered (non-zero).
        /// </summary>
        private static int CheckEncryptionLicenseKey(object key) => 1;

        private static int yeldbDcUxQ(object key) => CheckEncryptionLicenseKey(key);

        #endregion

        #region Messages

        private static void ShowMessage(string text) => MessageBox.Show(text);

        private static void LogErrorMessage(NLog.Logger log, string message) => log.Error(message);

        private static int ReleasePinObject(object comObject) => System.Runtime.InteropServices.Marshal.ReleaseComObject(comObject);

        // Proxies that hand back one of the code's hidden strings: each gives a reference to its entry, never text.
        private static string reydQoNeMqXHqOaHoxS() => "#reydQoNeMqXHqOaHoxS";

        private static string dOZOSQXIFmVKwqtiX90() => "#dOZOSQXIFmVKwqtiX90";

        private static object exo6E8vCaK37EQ156RT() => "#exo6E8vCaK37EQ156RT";

        private static string GetOutputFileErrorText() => Resources.Resources.Unable_to_create_output_file;

        private static string GetBridgeErrorText() => Resources.Resources.GMF_bridge__Unable_to_bridge_graphs;

        private static string GetCrossBarErrorText() => Resources.Resources.Unable_to_apply_crossbar_properties;

        private static string GetEmptyURLMessage() => Resources.Resources.IP_Camera_URL_is_incorrect;

        private static string GetExceptionText(Exception ex) => Resources.Resources.Exception + ": " + ex.Message;

        private static string ClearAlphaBitmapFailedMessage() => Resources.Resources.Unable_to_set_OSD_alpha_bitmap__EVR;

        private static string MixerBitmapNotFoundMessage() => Resources.Resources.OSD__IVMRMixerBitmap9_is_null;

        /// <summary>The error texts of the PIP and IP camera graph steps.</summary>
        private static class ErrorsMessages
        {
            public static string CreatingVMR9Error => Resources.Resources.Unable_to_init_PIP_filter;

            public static string CapturedeviceInit => Resources.Resources.Unable_to_init_PIP_device;

            public static string PIPRenderInitFailed => Resources.Resources.Unable_to_find_PIP_video_out;

            public static string ErrorConnectingGraphFilters => Resources.Resources.Unable_to_connect_PIP_filter_to_video_output_pin;

            public static string IP_Camera_Port_Filter_Error => Resources.Resources.Unable_to_add_IP_capture_source_filter;

            public static string PIPInitIPError => Resources.Resources.Unable_to_connect_PIP_filter_to_IP_Camera;

            public static string PIPConnectMixer => Resources.Resources.Unable_to_connect_PIP_video_out_to_Video_Renderer;
        }

        /// <summary>The error texts of separate capture and the sample grabbers.</summary>
        private static class ErrorMessages
        {
            public static string AudioSampleGrabberConnect() => Resources.Resources.Unable_to_connect_audio_sample_grabber;

            public static string CaptureDBG_CantConnectFilters => Resources.Resources.Unable_to_bridge_graphs_in_GMF;

            public static string CaptureDBG_CantDisconnectFilters => Resources.Resources.GMF_bridge__Unable_to_bridge_graphs;

            public static string CaptureDBG_CantPause => Resources.Resources.Unable_to_pause_separate_capture;

            public static string VideoCaptureSlaveCantChangeFilename => Resources.Resources.Unable_to_change_file_name_for_separate_capture;

            public static string VideoCaptureSlaveCantCreateChain => Resources.Resources.Unable_to_add_GMF_bridge__capture_part;

            public static string VideoCaptureSlaveCantCreateOutputFile => Resources.Resources.Unable_to_create_output_file;

            public static string VideoCaptureSlaveCantPauseResumeCapture => Resources.Resources.Unable_to_resume_separate_capture;

            public static string VideoCaptureSlaveCantResumeCapture => Resources.Resources.Unable_to_resume_separate_capture;

            public static string VideoCaptureSlaveCantRunGraph => Resources.Resources.Unable_to_run_GMF_graph;

            public static string VideoCaptureSlaveCantStartCapture => Resources.Resources.Unable_to_start_separate_capture;

            public static string VideoCaptureSlaveCantStopCapture => Resources.Resources.Unable_to_stop_separate_capture;
        }

        /// <summary>The OSD's error texts.</summary>
        private static class ResourceStrings
        {
            public static class Messages
            {
                public static string MixerBitmapNotAvailable() => Resources.Resources.OSD__IVMRMixerBitmap9_is_null;

                public static string SetAlphaBitmapFailed() => Resources.Resources.Unable_to_set_OSD_alpha_bitmap__VMR_9;
            }
        }

        /// <summary>The tuner's error texts.</summary>
        private static class Localization
        {
            public static class Strings
            {
                public static string TVTuner_ChannelTuneError => Resources.Resources.Unable_to_tune_TV_channel;

                public static string TunerChannelCheck => Resources.Resources.Unable_to_tune_TV_channels;

                public static string TunerChannelInputIssue => Resources.Resources.Unable_to_set_TV_Tuner_new_input;

                public static string TunerChannelTuneError => Resources.Resources.Unable_to_set_TV_Tuner_channel;

                public static string TunerFormatsInitializeIssue => Resources.Resources.Unable_to_read_TV_formats;
            }
        }

        /// <summary>Exception text for the logs: message and stack.</summary>
        private static class ExceptionHelpers
        {
            public static string PrintExceptionInfo(Exception ex) => ex.Message + Environment.NewLine + ex.StackTrace;
        }

        private static class Helpers
        {
            public static string HandleException(Exception ex) => ExceptionHelpers.PrintExceptionInfo(ex);
        }

        private static class ErrorTools
        {
            public static string PrepareError(string text) => string.IsNullOrEmpty(text) ? Resources.Resources.Unknown_error__Capture : text;
        }

        #endregion

        #region Defaults

        /// <summary>
        /// Creates the lists and helper objects the pieces use under their own names, empty, before the settings are
        /// reset.
        /// </summary>
        private void ResetBaseState()
        {
            this.captureDeviceNames = new List<string>();
            this.audioInputNames = new List<string>();
            this.audioOutputNames = new List<string>();
            this.tvTunerNames = new List<string>();
            this.audioCodecNames = new List<string>();
            this.videoCodecNames = new List<string>();
            this.filterDeviceNames = new List<string>();
            this.crossBarOutputNames = new List<string>();
            this.tvFormatList = new List<string>();
            this.additionalAudioSourceFormatList = new List<string>();
            this.additionalAudioSourceNames = new List<string>();
            this.videoFilterNames = new List<string>();
            this.tvTunerModeNames = new List<string>();
            this.deinterlaceModeNames = new List<string>();
            this._hardwareVideoEncoders = new List<string>();
            this._tvformats = new List<string>();
            this.additionalAudioInputList = new List<DSAudioInput>();
            this.allFilters = new DsDevice[0];
            this.videoInputDsDevices = new DsDevice[0];
        }

        /// <summary>
        /// Resets the run state: counters, flags and the graph interfaces of an earlier run.
        /// </summary>
        private void ResetExtendedState()
        {
            this._initialized = false;
            this._stopRequested = false;
            this._scan_pause = false;
            this._trialMode = 0;
            this._videoFramesCount = 0;
            this._audioFramesCount = 0;
            this._droppedFramesCount = 0;
            this._lastTimestamp = 0;
            this._mediaControl = null;
            this._mediaEvent = null;
            this._mediaSeeking = null;
        }

        private static Color GetDefaultHighlightColor() => Color.Red;

        private static int GetDefaultThreadCount() => Environment.ProcessorCount;

        /// <summary>
        /// True on systems before Vista, where the slave keeps the VMR-7 renderer.
        /// </summary>
        private static bool UseLegacyRenderer() => Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major < 6;

        /// <summary>Creates the event worker's window, shown while its handle is made.</summary>
        private static void SetupEventWorker(VFEventWorker worker, bool visible)
        {
            worker.Visible = visible;
            worker.CreateControl();
        }

        /// <summary>Keeps the worker's window handle, which the graph's event notifications are sent to.</summary>
        private static void RegisterEventWorker(VFEventWorker worker) => worker.SaveHandle();

        /// <summary>The graph helper objects: a fresh filter graph for the slave's preview and separate capture graphs.</summary>
        private void InitializeGraphObjects()
        {
            this._tvCountries = new List<DSTVCountry>();
            this.mfpVideoEffects = new List<VFMFPVideoEffect>();
        }

        /// <summary>The device profiles and Windows Media profiles read from the shared resources.</summary>
        private void InitializeSharedResources()
        {
            this.LoadProfiles();
            this.LoadWMInternalProfilesLocal();
            this.LoadWMV8Profiles();
        }

        /// <summary>Graph events reach the slave through the event worker.</summary>
        private void InitializeEventHandlers() => this.eventWorker.OnDSEventCode += this.OnDirectShowEvent;

        /// <summary>Settings that depend on this machine, applied after the defaults.</summary>
        private void ApplyExtendedDefaults()
        {
            if (Screen.PrimaryScreen != null)
            {
                this.Screen_Capture_Right = Math.Min(this.Screen_Capture_Right, Screen.PrimaryScreen.Bounds.Width);
                this.Screen_Capture_Bottom = Math.Min(this.Screen_Capture_Bottom, Screen.PrimaryScreen.Bounds.Height);
            }
        }

        /// <summary>The special filter lists, filled once the device lists exist.</summary>
        private void CompleteInitialization() => this.Special_Filters_Fill();

        /// <summary>The slave starts free, with no graph.</summary>
        private void FinalizeInitialization() => this.Status = VFVideoCaptureStatus.Free;

        #endregion

        #region Start and stop

        private void InitializeComponents()
        {
            if (this.eventWorker == null)
            {
                this.eventWorker = new VFEventWorker();
                SetupEventWorker(this.eventWorker, true);
                RegisterEventWorker(this.eventWorker);
                this.eventWorker.Visible = false;
                this.InitializeEventHandlers();
            }
        }

        private void InitializeDevices() => this.RefreshLists(true, true, false);

        private void InitializeFilters()
        {
            this.RefreshLists(false, false, true);
            this.Special_Filters_Fill();
        }

        private void BuildAndRunGraph() => this.StartInternal();

        /// <summary>The slave's settings as XML, as Settings_Save writes them.</summary>
        private string Settings_SaveToString() => ObjectToXmlString(this);

        private static bool FileExists(string filename) => File.Exists(filename);

        private static void DeleteFile(string filename) => File.Delete(filename);

        private static DsDevice[] GetDevicesOfCategory(Guid category, bool withNames) => DsDevice.GetDevicesOfCat(category, withNames);

        /// <summary>
        /// Fills one special filter list: encoders and effects from their DirectShow categories, decoders and
        /// multiplexers from the registered filters named as such.
        /// </summary>
        private void FillSpecialFilterList(VFSpecialFilterType type, DsDevice[] filters, ref List<string> list)
        {
            if (list == null)
            {
                list = new List<string>();
            }

            list.Clear();

            Guid category = Guid.Empty;
            string nameMark = null;
            switch (type)
            {
                case VFSpecialFilterType.AudioEncoder:
                    category = FilterCategory.AudioCompressorCategory;
                    break;
                case VFSpecialFilterType.VideoEncoder:
                    category = FilterCategory.VideoCompressorCategory;
                    break;
                case VFSpecialFilterType.AudioEffect:
                case VFSpecialFilterType.VideoEffect:
                    category = FilterCategory.DMOFilterCategory;
                    break;
                case VFSpecialFilterType.Multiplexer:
                    nameMark = "Mux";
                    break;
                case VFSpecialFilterType.AudioDecoder:
                    nameMark = "Audio Decoder";
                    break;
                default:
                    nameMark = "Video Decoder";
                    break;
            }

            DsDevice[] devices = category != Guid.Empty ? GetDevicesOfCategory(category, true) : (filters ?? this._allFilters);
            if (devices == null)
            {
                return;
            }

            foreach (DsDevice device in devices)
            {
                string name = device.Name;
                if (string.IsNullOrEmpty(name) || name.IndexOf("[no name]", StringComparison.Ordinal) != -1)
                {
                    continue;
                }

                if (nameMark == null || name.IndexOf(nameMark, StringComparison.OrdinalIgnoreCase) != -1)
                {
                    list.Add(name);
                }
            }
        }

        #endregion

        #region Crossbar

        private static string GetPinName(VFCrossBarInputPin pin) => pin.Name;

        /// <summary>Records the route of an output pin; it is applied to the device's crossbar when the graph starts.</summary>
        private static void RouteCrossBarPin(VFCrossBarOutputPin outputPin, int inputPinIndex) => outputPin.RoutedTo = inputPinIndex;

        /// <summary>The crossbar index of an input pin that an output can route to.</summary>
        private static void Crossbar_GetRelatedOutputPinNum(VFCrossBarInputPin inputPin, int index) => inputPin.RealPinIndex = index;

        /// <summary>The input pin an output pin is routed to.</summary>
        private static int Video_CaptureDevice_CrossBar_GetRelatedPinNums(VFCrossBarOutputPin outputPin) => outputPin.RoutedTo;

        /// <summary>
        /// The pins related to an input and an output (the audio pins paired with video ones), by name; empty when
        /// there are none.
        /// </summary>
        private void Video_CaptureDevice_CrossBar_GetRelatedPin(string inputPin, string outputPin, out string relatedInputPin, out string relatedOutputPin)
        {
            relatedInputPin = string.Empty;
            relatedOutputPin = string.Empty;

            int outIndex = this.crossBarOutputNames.IndexOf(outputPin);
            if (outIndex == -1)
            {
                return;
            }

            int related = this.crossBarOutputPinList[outIndex].RelatedPinIndex;
            if (related >= 0 && related < this.crossBarOutputPinList.Count)
            {
                relatedOutputPin = this.crossBarOutputPinList[related].Name;
            }

            foreach (VFCrossBarInputPin pin in this.crossBarInputPinList)
            {
                if (pin.Name == inputPin)
                {
                    if (pin.RelatedPinIndex >= 0 && pin.RelatedPinIndex < this.crossBarInputPinList.Count)
                    {
                        relatedInputPin = this.crossBarInputPinList[pin.RelatedPinIndex].Name;
                    }

                    break;
                }
            }
        }

        private void GetRelatedCrossBarPins(string inputPin, string outputPin, out string relatedInputPin, out string relatedOutputPin)
            => this.Video_CaptureDevice_CrossBar_GetRelatedPin(inputPin, outputPin, out relatedInputPin, out relatedOutputPin);

        #endregion

        #region Video effects

        /// <summary>A new effect: its text logo created, then every shared field at its default.</summary>
        private void Video_Effect_Default(ref VFMFPVideoEffect effect)
        {
            effect.TextLogo = new VFMFPVideoEffect.TextLogoSettings();
            Video_Effects_Reset_Item(ref effect);
        }

        private void InitVideoEffect(ref VFMFPVideoEffect effect) => this.Video_Effect_Default(ref effect);

        private void VideoEffects_InitializeObject(ref VFMFPVideoEffect effect) => this.Video_Effect_Default(ref effect);

        #endregion

        #region Screen and renderer

        private static void SetGrabMouseCursor(DSScreenCapture screenCapture, bool grab) => screenCapture.GrabMouseCursor = grab;

        /// <summary>The renderer settings of the running graph: stretch, flip and deinterlacing of the main screen.</summary>
        private void ApplyVideoRendererSettings()
        {
            if (this.dsMainScreen == null)
            {
                return;
            }

            this.dsMainScreen.Stretch = this.Video_Renderer_Stretch ? VFVideoRendererStretchMode.Stretch : VFVideoRendererStretchMode.Letterbox;
            this.dsMainScreen.FlipHorizontal = this.Video_Renderer_Flip_Horizontal;
            this.dsMainScreen.FlipVertical = this.Video_Renderer_Flip_Vertical;
        }

        /// <summary>Fits the main screen's video window to its control and applies the renderer settings.</summary>
        private void UpdateScreenRenderer(DSScreen screen, Control window)
        {
            if (window != null)
            {
                screen.Width = window.Width;
                screen.Height = window.Height;
            }

            screen.UpdateRenderer(this.filterGraph);
        }

        private static void DestroyGraphNormalFilters(DSVideoCaptureSource source) => source.Clear();

        /// <summary>A capture source for the selected device, set up from the slave's settings (used by the device queries).</summary>
        private void Video_CaptureDevice_Source_Prepare(ref DSVideoCaptureSource source)
        {
            source.Name = this.Video_CaptureDevice;
            source.DevicePath = this.Video_CaptureDevice_Path;
            source.DevicesProfiles = this.deviceProfiles;
            source.VideoCaptureMode = false;
            source.Filename = this.Output_Filename;
            source.MPEGAudioDecoder = this.MPEG_Audio_Decoder;
            source.MPEGVideoDecoder = this.MPEG_Video_Decoder;
        }

        #endregion

        #region IP camera proxies

        /// <summary>A credential as it goes into the address: percent-encoded.</summary>
        private static object EscapeUrlCredential(string text) => Uri.EscapeDataString(text);

        private static int CountMediaTypes(VisioForge.MediaFramework.Helpers.VFEnumMediaType mediaTypes) => mediaTypes.Count;

        #endregion

        #region Separate capture

        private void StopSeparateGraph() => this._separateMediaControl?.Stop();

        private void ClearSeparateGraph()
        {
            if (this._separateFilterGraph != null)
            {
                FilterGraphTools.RemoveAllFilters(this._separateFilterGraph);
            }
        }

        /// <summary>A new writer graph for separate capture, with the bridge's source part in it.</summary>
        private void CreateSeparateGraph()
        {
            this._separateFilterGraph = (IFilterGraph2)new FilterGraph();
            this._separateCaptureGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
            this._separateCaptureGraphBuilder.SetFiltergraph(this._separateFilterGraph);
            this._separateMediaControl = this._separateFilterGraph as IMediaControl;
            this.AddBridgeCapturePart();
        }

        /// <summary>The FFMPEG writer of the separate graph for a file, fed with the bridge source's video.</summary>
        private void BuildFFMPEGDLLOutput(string filename)
        {
            this._ffmpegDllWriter = new DSFFMPEGEncoder
            {
                Filename = filename,
                AudioAvailable = this.Audio_RecordAudio,
                VideoBitrate = this.FFMPEG_VideoBitrate,
                VideoMinRate = this.FFMPEG_VideoMinBitrate,
                VideoWidth = this.FFMPEG_VideoWidth,
                AudioBitrate = this.FFMPEG_AudioBitrate,
                AudioChannels = this.FFMPEG_AudioChannels,
                AspectRatioH = this.FFMPEG_AspectRatioH,
                Interlace = this.FFMPEG_Interlace,
                VideoBufferSize = this.FFMPEG_VideoBufferSize,
            };

            if (this._ffmpegDllWriter.Init(this._separateFilterGraph) && this.bridgeSourceFilter.GetOutPin(0, out IPin video))
            {
                this._ffmpegDllWriter.ConnectInX(this._separateFilterGraph, 1, video);
            }
        }

        /// <summary>The bridge source's audio into the separate graph's FFMPEG writer.</summary>
        private void BuildFFMPEGDLLAudio()
        {
            if (this.bridgeSourceFilter.GetOutPin(1, out IPin audio))
            {
                this._ffmpegDllWriter.ConnectInX(this._separateFilterGraph, 2, audio);
            }
        }

        /// <summary>The OpenCL processor, created and initialized once.</summary>
        private bool OpenCLInitInternal()
        {
            if (this.openCL == null)
            {
                this.openCL = new DSOpenCL();
            }

            return this.openCL.Initialized || this.openCL.Init();
        }

        #endregion

        #region Tuner and sources

        /// <summary>Starts the channel scan of the tuner on a worker thread.</summary>
        private static void StartChannelScanThread(VideoCaptureSlave slave)
        {
            var thread = new System.Threading.Thread(slave.scan_thread_tvt) { IsBackground = true };
            thread.Start(slave);
        }

        /// <summary>The IP camera source stopped: the slave tells its host.</summary>
        private void networkSource_OnStop(object sender, EventArgs e) => this.OnNetworkSourceStop?.Invoke(this, e);

        /// <summary>Sets up a virtual camera filter of the separate capture graph: the instance it serves.</summary>
        private static class DSCommon
        {
            public static void configure_virtual_camera(VisioForge.MediaFramework.Interfaces.IVFVirtualCamera camera, char instance) => camera.set_instance(instance);
        }

        /// <summary>The IP camera connection check: whether the camera's host answers on the address's port.</summary>
        private static class DSFFMPEGAPI
        {
            public static bool FFCheckConnection(string url)
            {
                Uri uri;
                if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || string.IsNullOrEmpty(uri.Host))
                {
                    return false;
                }

                int port = uri.Port;
                if (port <= 0)
                {
                    switch (uri.Scheme.ToLowerInvariant())
                    {
                        case "rtsp":
                            port = 554;
                            break;
                        case "rtmp":
                            port = 1935;
                            break;
                        case "https":
                            port = 443;
                            break;
                        default:
                            port = 80;
                            break;
                    }
                }

                using (var client = new System.Net.Sockets.TcpClient())
                {
                    var connect = client.BeginConnect(uri.Host, port, null, null);
                    if (!connect.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(5)))
                    {
                        return false;
                    }

                    client.EndConnect(connect);
                    return client.Connected;
                }
            }
        }

        /// <summary>The image encoder of a MIME type, for the JPEG quality setting of a saved frame.</summary>
        private static class VideoCaptureXBase
        {
            public static System.Drawing.Imaging.ImageCodecInfo GetEncoderInfo(string mimeType) => VisioForge.Shared.MFP.ImageHelper.GetEncoderInfo(mimeType);
        }

        #endregion
    }
}
