/*
 * Sets up a DirectShow-based capture engine instance and two steps used when building its graph.
 * Init runs once per instance. It configures logging, an optional local redistributable path and
 * the libraries, then picks a renderer by OS version. It resets a long list of defaults, allocates
 * every collection and helper object, creates a hidden event window, and finally loads profiles,
 * device lists and TV data. AddBDASource uses the BDA_Source settings to build a broadcast source
 * inside filterGraph, stores its output pins and starts mediaControl. MainScreenFillParameters
 * copies the current Video_Renderer settings and the target window size and handle into
 * dsMainScreen.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.BDA;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DXVideoEffects;
using VisioForge.Shared;
using DirectShowLib;
using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.Types.VideoEffects;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// VideoCaptureCore class. The main class for video capture controls.
    /// </summary>
    /// <seealso cref="VisioForge.Controls.VideoCapture.IVideoCaptureCore" />
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        private void Init()
        {
            disposed = false;
            firstStart = true;

            LoggerConfigure(true);

            // The out path is stored, and the global switch turned on, only when the call returns
            // true; otherwise CustomRedist_Path keeps its previous value.
            var customRedistConfigured = VisioForge.Shared.CustomRedist.ConfigureLocalRedist(out var customRedistPath);
            if (customRedistConfigured)
            {
                VisioForge.Shared.CustomRedist.Enabled = true;
                CustomRedist_Path = customRedistPath;
            }

            InitLibraries();

            m_rotMoniker = new List<IntPtr>();

            m_rotCookie = 1;

            Network_Streaming_Format = VisioForge.Types.VFNetworkStreamingFormat.WMV;

            TrackingActivate();

            SeparateCapture_Filename_Mask = "output %yyyy-%MM-%dd %hh-%mm-%ss.%ext";
            SeparateCapture_GMFMode = true;

            _audioVolume = 100;

            videoEffectsList = new List<IVFVideoEffect>();

            videoRendererSettings = new VideoRendererSettingsBase();
            videoRendererSettings.Deinterlace_VMR9_UseDefault = false;
            videoRendererSettings.Deinterlace_VMR9_Mode = string.Empty;
            videoRendererSettings.StretchMode = VFVideoRendererStretchMode.Stretch;
            videoRendererSettings.Flip_Vertical = false;
            videoRendererSettings.Flip_Horizontal = false;
            videoRendererSettings.Flip_Vertical = false;
            videoRendererSettings.Flip_Horizontal = false;
            videoRendererSettings.StretchMode = VFVideoRendererStretchMode.Stretch;

            // Version 6.1 passes the first test and gives EVR. Version 10.0 fails it because its
            // minor is 0, then takes the second branch and also gets EVR. Versions 6.0 and 5.1
            // fall through to VMR9.
            if (System.Environment.OSVersion.Version.Major >= 6 && System.Environment.OSVersion.Version.Minor >= 1)
            {
                videoRendererSettings.VideoRendererInternal = VisioForge.Types.VFVideoRendererInternal.EVR;
            }
            else if (System.Environment.OSVersion.Version.Major >= 10)
            {
                videoRendererSettings.VideoRendererInternal = VisioForge.Types.VFVideoRendererInternal.EVR;
            }
            else
            {
                videoRendererSettings.VideoRendererInternal = VisioForge.Types.VFVideoRendererInternal.VMR9;
            }

            // Several values set in this block are assigned again further down. These include the
            // FM tuning values, network port and clients, the audio play/record flags and both
            // Format_UseBest flags, so those later assignments are the effective defaults.
            Video_Effects_Enabled = false;
            Video_ResizeOrCrop_Enabled = false;
            Video_CaptureDevice_FrameRate = 25;
            Video_CaptureDevice_Format_UseBest = false;
            Video_CaptureDevice_Format = string.Empty;
            Video_CaptureDevice_IsAudioSource = false;
            Video_CaptureDevice = string.Empty;
            Video_CaptureDevice_InternalMPEGEncoder_Name = string.Empty;

            TVTuner_TVFormat = VFTVTunerVideoFormat.PAL_D;
            TVTuner_Name = string.Empty;
            TVTuner_InputType = string.Empty;
            TVTuner_FM_Tuning_Step = 0;
            TVTuner_FM_Tuning_StartFrequency = 0;
            TVTuner_Country = string.Empty;

            Network_Streaming_URL = string.Empty;
            Network_Streaming_Network_Port = 0;

            Network_Streaming_WMV_Maximum_Clients = 0;

            Network_Streaming_Enabled = false;

            Network_Streaming_Audio_Enabled = false;

            MultiScreen_Enabled = false;

            MPEG_Video_Decoder = string.Empty;
            MPEG_Audio_Decoder = string.Empty;

            Debug_Mode = false;

            Debug_Dir = string.Empty;

            Audio_RecordAudio = false;
            Audio_PlayAudio = false;
            Audio_Effects_Enabled = false;
            Audio_CaptureDevice_Line = string.Empty;
            Audio_CaptureDevice_Format_UseBest = false;
            Audio_CaptureDevice_Format = string.Empty;
            Audio_CaptureDevice = string.Empty;

            SeparateCapture_Enabled = false;
            SeparateCapture_AutostartCapture = false;

            _tvMatrix = SharedResources.TVMatrix();
            _videoCaptureDevices = new List<string>();
            _audioCaptureDevices = new List<string>();
            _audioOutputDevices = new List<string>();
            _videoCodecs = new List<string>();
            _audioCodecs = new List<string>();
            _directShowFilters = new List<string>();
            problemFilters = new List<string>();
            problemFilterExclusions = new List<string>();
            crossbarOutputPins = new List<VFCrossBarOutputPin>();
            _videoCaptureFormats = new List<string>();
            crossbarInputPins = new List<VFCrossBarInputPin>();
            crossbarConnections = new List<VFCrossBarConnections>();
            _videoFrameRates = new List<string>();
            _audioCaptureFormats = new List<string>();
            _audioCaptureLines = new List<string>();
            deviceProfiles = new List<VisioForge.MediaFramework.Classes.DSDeviceProfile>();
            _tvTuners = new List<string>();
            _tvTunerInputTypes = new List<string>();
            _tvTunerModes = new List<string>();
            _tvTunerFormats = new List<string>();
            _mpegEncoders = new List<string>();
            _specialFilters = new List<string>();
            _bdaSources = new List<string>();
            _bdaReceivers = new List<string>();
            tvTunerCountries = new List<VisioForge.MediaFramework.Classes.DSTVCountry>();
            multiscreenRenderers = new List<VisioForge.MediaFramework.Classes.DSVideoRendererBase>();
            _mixerSources = new List<PIPSources.SourceEntry>();

            // Both callback objects receive the same three filter names in their BlackList, so the
            // two stay in step. Any name added to one should likely be added to the other.
            graphCallbacks = new VFGraphCallbacks();
            graphCallbacks.BlackList.Add("LEAD Color Space Converter");
            graphCallbacks.BlackList.Add("WebM Color Conversion Filter");
            graphCallbacks.BlackList.Add("VSFilter");

            graphCallbacks2 = new VFGraphCallbacks();
            graphCallbacks2.BlackList.Add("LEAD Color Space Converter");
            graphCallbacks2.BlackList.Add("WebM Color Conversion Filter");
            graphCallbacks2.BlackList.Add("VSFilter");

            // These helpers are built after LoggerConfigure, so they receive whatever logger holds
            // at that point.
            videoCaptureSource = new VisioForge.MediaFramework.Classes.DSVideoCaptureSource(logger);
            audioEffectsProcessor = new AudioProcessor();
            audioEffectsProcessor2 = new AudioProcessor();
            audioEffectsProcessor3 = new AudioProcessor();
            audioEffectsProcessor4 = new AudioProcessor();
            wmvCustomProfile = new DSWMVCustomProfile(logger);
            // The profile name lists and wmv8Profiles are allocated here, before
            // LoadWMInternalProfiles and LoadWMSystemProfiles run further down.
            _wmvProfileNames = new List<string>();
            _wmvInternalProfileNames = new List<string>();
            wmv8Profiles = new List<VisioForge.MediaFramework.Classes.DSWMV8Profile>();
            _videoDecoders = new List<string>();
            _audioDecoders = new List<string>();
            additionalAudioSources = new List<string>();
            additionalAudioSourceFormats = new List<string>();
            additionalAudioInputs = new List<Tuple<VisioForge.MediaFramework.Classes.DSAudioInput, VisioForge.MediaFramework.Classes.DSACMEncoder>>();
            additionalAudioInfTees = new List<VisioForge.MediaFramework.Classes.DSInfTee>();

            bdaTuningParameters = new VFBDATuningParameters();

            dxVideoEffectsProcessor = new VisioForge.MediaFramework.DXVideoEffects.DXVideoEffectsProcessor11(logger);

            // WinForms CreateControl does not create a handle while a control is invisible. The
            // worker is therefore shown briefly so its handle exists, then hidden before the
            // handle is saved.
            eventWorker = new VFEventWorker();
            eventWorker.Visible = true;
            eventWorker.CreateControl();
            eventWorker.Visible = false;
            eventWorker.SaveHandle();

            // With these values the range from start to stop spans (160000000 - 80000000) / 50000
            // = 1600 steps.
            TVTuner_FM_Tuning_Step = 50000;
            TVTuner_FM_Tuning_StartFrequency = 80000000;
            TVTuner_FM_Tuning_StopFrequency = 160000000;

            Audio_OutputDevice = "Default DirectSound Device";

            Audio_PlayAudio = true;
            Audio_RecordAudio = true;

            Debug_Dir = string.Empty;

            Video_CaptureDevice_Format_UseBest = true;
            Audio_CaptureDevice_Format_UseBest = true;

            Status = VFVideoCaptureStatus.Free;

            Network_Streaming_Enabled = false;
            Network_Streaming_WMV_Maximum_Clients = 10;
            Network_Streaming_Network_Port = 100;
            Network_Streaming_URL = string.Empty;

            _defaultInterval = 700;
            _frameCount = 0;

            Video_ResizeOrCrop_Enabled = false;

            Debug_Mode = false;

            Mode = VFVideoCaptureMode.VideoCapture;

            // Both loaders run after the profile lists and wmvCustomProfile were created above.
            LoadWMInternalProfiles();

            LoadWMSystemProfiles();

            customProcessingFilters = new List<VFCustomProcessingFilter>();
            _osdItems = new List<NativeMethods.VFOSDItem>();
            osdLayers = new List<VisioForge.MediaFramework.Classes.VFOSDLayer>();

            // The device, codec and filter lists consumed here were all allocated earlier in this
            // method.
            RefreshLists(true, true, true);

            // _meritSettings is not assigned in Init, so the merit manager gets whatever value
            // that field already holds.
            meritManager = new VFMeritManager(_meritSettings);

            TVTunerGetTVFormats();
            TVTunerGetTVCountryCodes();

            // Replaces the empty list created earlier with the profiles returned by the loader.
            deviceProfiles = VisioForge.MediaFramework.Classes.DSDeviceProfile.LoadDeviceProfilesFromRES(logger);

            // Plain string concatenation of the user's Personal folder and a fixed relative
            // subpath.
            Output_Filename = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\VisioForge\\output.avi";

            // The chained assignment sets both sample grabber flags to true.
            Video_Sample_Grabber_Enabled = Video_Sample_Grabber_UseForVideoEffects = true;

            // If the notifier cannot be created, initialization continues and deviceNotifier
            // keeps whatever value it had.
            try
            {
                deviceNotifier = new DeviceNotifier(mediaDevices, logger);
            }
            catch (Exception)
            {
                ;
            }

            // Runs last, after every field above is in place.
            VisioForge.Shared.MFP.MFP.Init();
        }

        /// <summary>
        /// Returns the same instance, not a copy.
        /// </summary>
        public VideoCaptureCore GetCore() => this;

        /// <summary>
        /// Builds the broadcast source inside the existing filterGraph, so the graph must exist
        /// before this is called. When BDA_Source is null, the method only logs and returns: no
        /// source is built, no pins are set and the graph is not run.
        /// </summary>
        private void AddBDASource()
        {
            if (BDA_Source == null)
            {
                logger?.Error("BDA_Source is null! Please set BDA settings!");
                return;
            }

            TrackFeature("BDA", "Sources");

            // Video effects are switched off for any BDA source, whatever the caller had set.
            Video_Effects_Enabled = false;

            // Preview rendering is on only in BDAPreview mode, and capture rendering only for
            // MPEG2 output. PlayAudio uses a non-short-circuit OR, so play=false with record=true
            // still yields true.
            bdaSource = new VisioForge.MediaFramework.BDA.DSBDASource(logger)
            {
                SourceName = BDA_Source.SourceName,
                DebugDir = Debug_Dir,
                DebugMode = Debug_Mode,
                RenderPreview = (Mode == VFVideoCaptureMode.BDAPreview),
                RenderCapture = (GetOutputFormat() == VFVideoCaptureOutputFormat.MPEG2),
                Filename = Output_Filename,
                InfTeeMPEGAudioDecoderFilter = MPEG_Audio_Decoder,
                InfTeeMPEGVideoDecoderFilter = MPEG_Video_Decoder,
                TuningParameters = bdaTuningParameters,
                SourceType = BDA_Source.SourceType,
                PlayAudio = (Audio_PlayAudio | Audio_RecordAudio),
                Receiver_Name = BDA_Source.ReceiverName
            };

            // Both handlers are attached before InitBDA, so any of these events raised during
            // initialization are received.
            bdaSource.OnChannelFound += BDASource_OnChannelFound;

            // The lambda reads the bdaSource field when the event fires, not when it is
            // subscribed.
            bdaSource.OnBridgeSourceReady += (sender, args) =>
            {
                bdaSource.AddBridgeSource(filterGraph);
            };

            bdaSource.InitBDA(filterGraph);

            if (Debug_Mode)
            {
                // Debug_Dir is joined without a separator, so it needs a trailing one. With the
                // empty default set in Init, the dump goes to a relative bda.txt.
                VisioForge.MediaFramework.FilterGraphTools.SaveGraphAsText(filterGraph, Debug_Dir + "bda.txt", logger);

                logger?.Debug(Resources.Resources.Initiating_BDA_device____Done);
            }

            // The pins are read only after InitBDA has run on the graph.
            videoPin = bdaSource.dsVideoOutputPin;
            audioOutputPin = bdaSource.dsAudioOutputPin;

            // Passes the same bdaTuningParameters object that was handed to the source as
            // TuningParameters.
            BDA_SetParameters(bdaTuningParameters);

            // When mediaControl is null the graph is built but not started.
            mediaControl?.Run();
        }

        /// <summary>
        /// Uses the explicit size only when both dimensions are positive. With a parent control,
        /// (0, 480) falls back to the parent's full size; without a parent, the same input gives
        /// 0x0 and no window handle.
        /// </summary>
        private void MainScreenFillParameters(int newWidth, int newHeight)
        {
            dsMainScreen.ForceRect = false;

            dsMainScreen.FlipHorizontal = Video_Renderer.Flip_Horizontal;
            dsMainScreen.FlipVertical = Video_Renderer.Flip_Vertical;

            // The EVR deinterlace mode is applied only when the renderer is the EVR type; other
            // renderers ignore it.
            if (dsMainScreen is VisioForge.MediaFramework.Classes.DSVideoRendererEVR evrRenderer)
            {
                evrRenderer.DeinterlaceEVRMode = Video_Renderer.Deinterlace_EVR_Mode;
            }

            dsMainScreen.RotationAngle = Video_Renderer.RotationAngle;

            dsMainScreen.BackgroundColor = Video_Renderer.BackgroundColor;

            if (parentControl != null)
            {
                if (newWidth <= 0 || newHeight <= 0)
                {
                    dsMainScreen.Height = parentControl.Height;
                    dsMainScreen.Width = parentControl.Width;
                }
                else
                {
                    dsMainScreen.Height = newHeight;
                    dsMainScreen.Width = newWidth;
                }

                // The handle is read only after it has been created, and through Invoke when
                // called off the UI thread, so the parent's handle is always read on the control's
                // own thread.
                if (parentControl.IsHandleCreated)
                {
                    if (parentControl.InvokeRequired)
                    {
                        parentControl.Invoke(new Action(() =>
                        {
                            dsMainScreen.ScreenHandle = parentControl.Handle;
                        }));
                    }
                    else
                    {
                        dsMainScreen.ScreenHandle = parentControl.Handle;
                    }
                }
                else
                {
                    // With no handle the renderer gets IntPtr.Zero. This is logged as an error
                    // unless the renderer is set to None, where no window is expected.
                    dsMainScreen.ScreenHandle = System.IntPtr.Zero;

                    if (Video_Renderer.VideoRendererInternal != VFVideoRendererInternal.None)
                    {
                        logger?.Error("Unable to allocate window handle.");
                    }
                }

                // Requests a repaint of the parent after its size and handle have been assigned.
                parentControl.Invalidate();
            }
            else
            {
                if (newWidth <= 0 || newHeight <= 0)
                {
                    dsMainScreen.Height = 0;
                    dsMainScreen.Width = 0;
                }
                else
                {
                    dsMainScreen.Height = newHeight;
                    dsMainScreen.Width = newWidth;
                }

                dsMainScreen.ScreenHandle = System.IntPtr.Zero;
            }

            dsMainScreen.Stretch = Video_Renderer.StretchMode;

            dsMainScreen.ZoomRatio = Video_Renderer.Zoom_Ratio;
            dsMainScreen.ZoomShiftX = Video_Renderer.Zoom_ShiftX;
            dsMainScreen.ZoomShiftY = Video_Renderer.Zoom_ShiftY;

            // The VMR9 deinterlace settings are copied only for the VMR9 renderer type.
            if (dsMainScreen is VisioForge.MediaFramework.Classes.DSVideoRendererVMR9 vmr9Renderer)
            {
                vmr9Renderer.DeinterlaceVMR9Mode = Video_Renderer.Deinterlace_VMR9_Mode;
                vmr9Renderer.DeinterlaceVMR9UseDefault = Video_Renderer.Deinterlace_VMR9_UseDefault;
            }

            // The input video dimensions come from _videoInWidth and _videoInHeight as they stand
            // when this runs.
            dsMainScreen.VideoInWidth = _videoInWidth;
            dsMainScreen.VideoInHeight = _videoInHeight;
        }
    }
}
