/*
 * Builds the picture-in-picture stage of a DirectShow capture graph. Each entry in _mixerSources
 * (capture device, screen, video file or IP camera) becomes a filter chain with a video output pin
 * and a known frame size. In every mode except MultipleDisplays, a DSPIPSource mixer is created
 * first, and each source becomes a layer (1 and up) around the main video on layer 0. The mixer's
 * first input is wired to the existing videoPin and the others to the source pins, so filterGraph,
 * captureGraphBuilder and videoPin must already be set when this runs. On success videoPin then
 * holds the mixer output. Some failures are logged and end the method early, leaving the graph
 * partly built, while others are logged and the method carries on.
 */
namespace VisioForge.Controls.VideoCapture
{

    using System;
    using System.Runtime.InteropServices;

    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;
    using DirectShowLib;
    using VisioForge.Shared.Helpers;
    using VisioForge.Types;

    /// <summary>
    ///Main class.
    /// </summary>
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        /// <summary>
        /// Reads the PIP_* settings and _mixerSources and adds the matching filters to filterGraph.
        /// In the mixing modes it replaces videoPin with the mixer output on success. Exceptions
        /// are caught and logged at three levels (per source, around the automatic layout, and
        /// around the whole body), so none reach the caller.
        /// </summary>
        private void AddPIPDevices()
        {
            // Accumulators for the composed frame size. They stay 0 in Custom and ChromaKey mode.
            // In the automatic modes they are seeded with the main video size in the last branch
            // below, then grown by the layout loop.
            int outputWidth = 0;
            int outputHeight = 0;

            // In MultipleDisplays mode no mixer is built. The sources only get output pins and
            // sizes, and the method returns before any layer or connection work, so pipSource is
            // not touched on that path.
            bool isPIPSeparateFormatMode = PIP_Mode == VFPIPMode.MultipleDisplays;
            
			// A frame rate within 0.1 of zero counts as unset and becomes 10 fps: 0.05 becomes 10,
			// while 25 is kept. The value is written back to the property, so it persists past
			// this call.
			if (Math.Abs(PIP_FrameRate) < 0.1)
			{
				PIP_FrameRate = 10;
			}
			
            try
            {
                // With an empty _mixerSources only the frame-rate default above takes effect; the
                // graph and videoPin stay as they were.
                if (_mixerSources.Count > 0)
                {
                    try
                    {
                        if (!isPIPSeparateFormatMode)
                        {
                            // A new mixer filter is created on each call and stored in the
                            // pipSource field, which the layout and connection code further down
                            // reads.
                            pipSource = new DSPIPSource(logger);

                            // If the mixer cannot be added to the graph, setup stops here before
                            // any source is created.
                            if (!pipSource.Init(filterGraph))
                            {
                                logger?.Error(Resources.Resources.Unable_to_init_PIP_filter);
                                return;
                            }

                            pipSource.InitIntf();

                            // Layer 0 is the main video: fully opaque (alpha 255), not flipped and
                            // not transparent. Source layers use indexes from 1 upward.
                            pipSource.SetLayerSettings(0, 255, false, false, false);

                            if (PIP_Mode == VFPIPMode.Custom)
                            {
                                // A custom size of 0 or less on either axis falls back to the
                                // stored _pipOutputWidth or _pipOutputHeight. For example, custom
                                // 1280 x 0 with a stored 640 x 480 yields 1280 x 480. The main
                                // layer still covers the stored size, not the custom one.
                                int customWidth = _pipCustomOutputWidth > 0 ? _pipCustomOutputWidth : _pipOutputWidth;
                                int customHeight = _pipCustomOutputHeight > 0 ? _pipCustomOutputHeight : _pipOutputHeight;

                                pipSource.SetLayerPosition(0, 0, 0, _pipOutputWidth, _pipOutputHeight);
                                // The output takes the chosen size plus the shared format, aspect
                                // ratio, frame rate (possibly the 10 fps default set above) and
                                // resize quality.
                                pipSource.SetOutputSettings(customWidth, customHeight, PIP_OutputFormat, PIP_DAR, PIP_FrameRate, PIP_ResizeQuality);
                            }
                            else if (PIP_Mode == VFPIPMode.ChromaKey)
                            {
                                // Missing chroma-key settings are replaced by a default instance,
                                // which is written back to the property so SetChroma below has
                                // values to read.
                                if (PIP_ChromaKeySettings == null)
                                {
                                    PIP_ChromaKeySettings = new VFPIPChromaKeySettings();
                                }

                                // In ChromaKey mode the output keeps the stored size, and layer 1
                                // is later stretched over the same rectangle so the keyed source
                                // covers the main video.
                                pipSource.SetLayerPosition(0, 0, 0, _pipOutputWidth, _pipOutputHeight);
                                pipSource.SetOutputSettings(_pipOutputWidth, _pipOutputHeight, PIP_OutputFormat, PIP_DAR, PIP_FrameRate, PIP_ResizeQuality);

                                pipSource.SetChroma(true,
                                    PIP_ChromaKeySettings.Color,
                                    PIP_ChromaKeySettings.Tolerance1,
                                    PIP_ChromaKeySettings.Tolerance2);
                            }
                            else
                            {
                                // For Horizontal, Vertical and Mode2x2, the main video sits at the
                                // origin and the running size starts at the main video size, so
                                // sources are placed next to it in the layout step.
                                // SetOutputSettings for these modes waits until that layout is
                                // known.
                                pipSource.SetLayerPosition(0, 0, 0, _pipOutputWidth, _pipOutputHeight);
                                outputWidth = VideoInWidth;
                                outputHeight = VideoInHeight;
                            }
                        }

                        // Each source is handled in its own try block, so an exception in one is
                        // logged and the loop moves on. A return inside the block ends the whole
                        // method, leaving the sources after it unprocessed.
                        for (var i = 0; i < _mixerSources.Count; i++)
                        {
                            try
                            {
                                var mixerSource = _mixerSources[i];

                                // Each branch sets mixerSource.OutputPin. Outside Custom mode it
                                // also sets Width and Height. The sample grabbers, the layout and
                                // the connection steps below read these fields.
                                switch (mixerSource.GetSourceType())
                                {
                                    case VFPIPSource.VideoCaptureDevice:
                                        {
                                            IAMCrossbar pAMCross;
                                            IAMExtTransport transport;

                                            var directCaptureFormat = VFDirectCaptureFormat.None;
                                            bool directCapture = false;

                                            // The PIP device inherits the direct-capture mode of
                                            // the main output format. A DirectCapture* format
                                            // selects the matching VFDirectCaptureFormat; any
                                            // other format leaves direct capture off.
                                            switch (GetOutputFormat())
                                            {
                                                case VFVideoCaptureOutputFormat.DirectCaptureDV:
                                                    directCaptureFormat = VFDirectCaptureFormat.DV;
                                                    directCapture = true;
                                                    break;
                                                case VFVideoCaptureOutputFormat.DirectCaptureMKV:
                                                    directCaptureFormat = VFDirectCaptureFormat.MKV;
                                                    directCapture = true;
                                                    break;
                                                case VFVideoCaptureOutputFormat.DirectCaptureCustom:
                                                    directCaptureFormat = VFDirectCaptureFormat.Custom;
                                                    directCapture = true;
                                                    break;
                                                case VFVideoCaptureOutputFormat.DirectCaptureMP4_Monogram:
                                                    directCaptureFormat = VFDirectCaptureFormat.MP4_Monogram;
                                                    directCapture = true;
                                                    break;
                                                case VFVideoCaptureOutputFormat.DirectCaptureMPEG:
                                                    directCaptureFormat = VFDirectCaptureFormat.MPEG;
                                                    directCapture = true;
                                                    break;
                                                case VFVideoCaptureOutputFormat.DirectCaptureMP4_GDCL:
                                                    directCaptureFormat = VFDirectCaptureFormat.MP4_GDCL;
                                                    directCapture = true;
                                                    break;
                                            }

                                            var captureSource = mixerSource.GetVideoCaptureSource();

                                            captureSource.Name = mixerSource.GetName();

                                            // A name starting with \\?\ is a device path rather
                                            // than a friendly name. The path is passed as the
                                            // moniker, and the display name is built from the
                                            // index, e.g. "Camera 2" for the third source.
                                            if (mixerSource.GetName().StartsWith(@"\\?\"))
                                            {
                                                captureSource.Name = string.Format("Camera {0}", i);
                                                captureSource.MonikerName = mixerSource.GetName();
                                            }

                                            captureSource.DevicesProfiles = DevicesProfiles;

                                            // The device contributes video only. Audio capture is
                                            // off, no audio device or output file is set, and the
                                            // device profiles and DV/MPEG decoder choices are
                                            // copied from this control's own settings.
                                            captureSource.CaptureAudio = false;

                                            captureSource.DirectCaptureFormat = directCaptureFormat;

                                            captureSource.DirectCapture = directCapture;

                                            captureSource.Filename = string.Empty;

                                            captureSource.DVDecVideoRes = DV_Decoder_Video_Resolution;

                                            captureSource.AudioDeviceName = string.Empty;

                                            captureSource.MPEGAudioDecoder = MPEG_Audio_Decoder;

                                            captureSource.MPEGVideoDecoder = MPEG_Video_Decoder;

                                            // Init may hand back a crossbar interface, which PIP
                                            // does not use, so that COM reference is released at
                                            // once. The video format is applied only if InitDevice
                                            // also succeeds.
                                            if (captureSource.Init(filterGraph, captureGraphBuilder, out pAMCross, mediaDevices, false, false))
                                            {
                                                if (pAMCross != null)
                                                {
                                                    Marshal.ReleaseComObject(pAMCross);
                                                    pAMCross = null;
                                                }

                                                if (captureSource.InitDevice(filterGraph, out transport, mixerSource.GetName(), mediaControl))
                                                {
                                                    // The requested format, frame rate and best-format
                                                    // flag come from the mixer source's own settings,
                                                    // not from the main device.
                                                    captureSource.SetVideoFormat(filterGraph, mixerSource.GetVideoFormat(), mixerSource.GetFrameRate(), mixerSource.GetUseBestFormat(), mediaDevices);
                                                }
                                                else
                                                {
                                                    logger?.Error(Resources.Resources.Unable_to_apply_PIP_device_video_format);
                                                }

                                                // The external transport interface is not used by
                                                // PIP either, so it is released right away.
                                                if (transport != null)
                                                {
                                                    Marshal.ReleaseComObject(transport);
                                                    transport = null;
                                                }
                                            }
                                            else
                                            {
                                                // A failed Init is only logged; the pin lookup below
                                                // still runs.
                                                logger?.Error("Unable to init PIP video capture device" + ": " + captureSource.Name);
                                            }

                                            // If no pin was set during initialisation, a second
                                            // lookup is tried before giving up.
                                            if (captureSource.VideoOutputPin == null)
                                            {
                                                captureSource.FindVideoOutputPin();
                                            }

                                            // Without an output pin the source can't be mixed. The
                                            // capture source is disposed and the whole method
                                            // ends, so later sources are not set up.
                                            if (captureSource.VideoOutputPin == null)
                                            {
                                                logger?.Error(Resources.Resources.Unable_to_find_PIP_device_video_output_pin);
                                                captureSource.Dispose();
                                                return;
                                            }

                                            // OutputPin now shares the reference held by
                                            // captureSource.VideoOutputPin, which is why the
                                            // connection loop clears it for capture devices
                                            // instead of releasing it.
                                            mixerSource.OutputPin = captureSource.VideoOutputPin;

                                            // In MultipleDisplays mode the size comes from the
                                            // device's negotiated input format.
                                            if (isPIPSeparateFormatMode)
                                            {
                                                mixerSource.Width = captureSource.VideoInWidth;
                                                mixerSource.Height = captureSource.VideoInHeight;
                                            }
                                            else
                                            {
                                                // Layer i + 1 takes this source's alpha, flip and
                                                // transparency settings. In Custom mode its
                                                // rectangle comes from the stored Left, Top, Width
                                                // and Height. Otherwise the native size is recorded
                                                // for the automatic layout.
                                                pipSource.SetLayerSettings(i + 1, mixerSource.GetAlpha(), mixerSource.GetFlipX(), mixerSource.GetFlipY(), mixerSource.GetTransparent());

                                                if (PIP_Mode == VFPIPMode.Custom)
                                                {
                                                    pipSource.SetLayerPosition(i + 1, mixerSource.GetLeft(), mixerSource.GetTop(), mixerSource.Width, mixerSource.Height);
                                                }
                                                else
                                                {
                                                    mixerSource.Width = captureSource.VideoInWidth;
                                                    mixerSource.Height = captureSource.VideoInHeight;
                                                }
                                            }

                                            if (pAMCross != null)
                                            {
                                                Marshal.ReleaseComObject(pAMCross);
                                            }

                                            break;
                                        }

                                    case VFPIPSource.Screen:
                                        {
                                            var screenSource = mixerSource.GetScreenSource();
                                            var screenSettings = mixerSource.GetScreenSettings();

                                            // The capture region, display, window, cursor and
                                            // desktop-duplication settings are copied one by one
                                            // onto the screen source before Init adds it to the
                                            // graph.
                                            screenSource.Bottom = screenSettings.Bottom;
                                            screenSource.FrameRate = screenSettings.FrameRate;
                                            screenSource.FullScreen = screenSettings.FullScreen;
                                            screenSource.AllowDesktopDuplicationEngine = screenSettings.AllowDesktopDuplicationEngine;
                                            screenSource.GrabMouseCursor = screenSettings.GrabMouseCursor;
                                            screenSource.Left = screenSettings.Left;
                                            screenSource.Right = screenSettings.Right;
                                            screenSource.Top = screenSettings.Top;
                                            screenSource.DisplayIndex = screenSettings.DisplayIndex;
                                            screenSource.Mode = screenSettings.Mode;
                                            screenSource.WindowHandle = screenSettings.WindowHandle;

                                            // A failed Init is only logged; the code still asks
                                            // the screen source for an output pin below.
                                            if (screenSource.Init(filterGraph))
                                            {
                                                screenSource.Update();
                                            }
                                            else
                                            {
                                                logger?.Error("Unable to init PIP screen source");
                                            }

                                            if (isPIPSeparateFormatMode)
                                            {
                                                // In MultipleDisplays mode the frame size is read
                                                // from the pin's video header, and the frame-rate
                                                // output is discarded.
                                                screenSource.GetOut(out mixerSource.OutputPin);
                                                PinHelper.GetPinVideoInfo(mixerSource.OutputPin, out int vi_width, out int vi_height, out _);
                                                mixerSource.Width = vi_width;
                                                mixerSource.Height = vi_height;
                                            }
                                            else
                                            {
                                                // Layer handling matches capture devices: layer i +
                                                // 1 gets this source's settings, then either the
                                                // stored Custom rectangle or the pin's native size
                                                // for the automatic layout.
                                                pipSource.SetLayerSettings(i + 1, mixerSource.GetAlpha(), mixerSource.GetFlipX(), mixerSource.GetFlipY(), mixerSource.GetTransparent());

                                                screenSource.GetOut(out mixerSource.OutputPin);

                                                if (PIP_Mode == VFPIPMode.Custom)
                                                {
                                                    pipSource.SetLayerPosition(i + 1, mixerSource.GetLeft(), mixerSource.GetTop(), mixerSource.Width, mixerSource.Height);
                                                }
                                                else
                                                {
                                                    PinHelper.GetPinVideoInfo(mixerSource.OutputPin, out int vi_width, out int vi_height, out _);
                                                    mixerSource.Width = vi_width;
                                                    mixerSource.Height = vi_height;
                                                }
                                            }

                                            break;
                                        }

                                    case VFPIPSource.VideoFile:
                                        {
                                            var fileSource = mixerSource.GetFileSource();

                                            // AddSourceFilter returns an HRESULT. A nonzero value
                                            // is logged, but processing still continues to the
                                            // render step.
                                            if (filterGraph.AddSourceFilter(mixerSource.GetFilename(), string.Empty, out fileSource.Filter) != 0)
                                            {
                                                logger?.Error("Unable to add PIP file source: " + mixerSource.GetFilename());
                                            }

                                            // Each file source that reaches this point is routed
                                            // through a Color Space Converter from the legacy
                                            // filter category. RenderStream inserts whatever
                                            // intermediate filters are needed between the file and
                                            // the converter, and the converter's output becomes
                                            // the source pin.
                                            mixerSource.ColorSpaceConverter = new DSCatFilter(logger)
                                            {
                                                Name = "Color Space Converter",
                                                FilterCategory = FilterCategory.LegacyAmFilterCategory
                                            };
                                            mixerSource.ColorSpaceConverter.Init(filterGraph);

                                            // A render failure ends the whole method, not just
                                            // this source.
                                            if (captureGraphBuilder.RenderStream(null, null, fileSource.Filter, null, mixerSource.ColorSpaceConverter.Filter) != 0)
                                            {
                                                logger?.Error("Unable to render PIP video file");
                                                return;
                                            }

                                            // The size is read from the converter's output pin, as
                                            // in the other branches.
                                            if (isPIPSeparateFormatMode)
                                            {
                                                mixerSource.ColorSpaceConverter.GetOut(out mixerSource.OutputPin);
                                                PinHelper.GetPinVideoInfo(mixerSource.OutputPin, out int vi_width, out int vi_height, out _);
                                                mixerSource.Width = vi_width;
                                                mixerSource.Height = vi_height;
                                            }
                                            else
                                            {
                                                pipSource.SetLayerSettings(i + 1, mixerSource.GetAlpha(), mixerSource.GetFlipX(), mixerSource.GetFlipY(), mixerSource.GetTransparent());

                                                mixerSource.ColorSpaceConverter.GetOut(out mixerSource.OutputPin);

                                                if (PIP_Mode == VFPIPMode.Custom)
                                                {
                                                    pipSource.SetLayerPosition(i + 1, mixerSource.GetLeft(), mixerSource.GetTop(), mixerSource.Width, mixerSource.Height);
                                                }
                                                else
                                                {
                                                    PinHelper.GetPinVideoInfo(mixerSource.OutputPin, out int vi_width, out int vi_height, out _);
                                                    mixerSource.Width = vi_width;
                                                    mixerSource.Height = vi_height;
                                                }
                                            }

                                            break;
                                        }

                                    case VFPIPSource.IPCamera:
                                        {
                                            var ipSettings = mixerSource.GetIPCameraSettings();

                                            // A URL that is empty or only whitespace is logged and
                                            // ends the whole method.
                                            if (string.IsNullOrWhiteSpace(ipSettings.URL.Trim()))
                                            {
                                                logger?.Error(Resources.Resources.IP_camera_URL_is_incorrect_);
                                                return;
                                            }

                                            if (string.IsNullOrEmpty(ipSettings.URL))
                                            {
                                                logger?.Error(Resources.Resources.IP_Camera_URL_is_incorrect);
                                                return;
                                            }

                                            try
                                            {
                                                // outPin receives an extra pin from each helper that
                                                // PIP does not use; it is released after the switch.
                                                // The source filter and the video pin are stored on
                                                // mixerSource.
                                                IPin outPin = null;

                                                // Each IP source type has its own helper, which
                                                // fills the type-specific filter field on
                                                // mixerSource and OutputPin. The RTSP low-latency
                                                // helper also receives this control. An unknown type
                                                // throws, and the catch below logs it.
                                                switch (ipSettings.Type)
                                                {
                                                    case VFIPSource.FFMPEG:
                                                        AddIPCameraSourceFFMPEG(ipSettings, filterGraph, out mixerSource.FFMPEGSource, out mixerSource.OutputPin, out outPin, out _, out _, out _);
                                                        break;
                                                    case VFIPSource.WMV:
                                                        AddIPCameraSourceWMV(ipSettings, filterGraph, out mixerSource.WMVSource, out mixerSource.OutputPin, out outPin, out _, out _, out _, out mixerSource.ColorSpaceConverter);
                                                        break;
                                                    case VFIPSource.VLC:
                                                        AddIPCameraSourceVLC(ipSettings, filterGraph, out mixerSource.VLCSource, out mixerSource.OutputPin, out outPin, out _, out _, out _);
                                                        break;
                                                    case VFIPSource.LAV:
                                                        AddIPCameraSourceLAV(ipSettings, filterGraph, out mixerSource.LAVSource, out mixerSource.OutputPin, out outPin, out _, out _, out _);
                                                        break;
                                                    case VFIPSource.RTSP_Live555:
                                                        AddIPCameraSourceRTSPLive555(ipSettings, filterGraph, out mixerSource.RTSPLive555Source, out mixerSource.OutputPin, out outPin, out _, out _, out _);
                                                        break;
                                                    case VFIPSource.HTTP_MJPEG_LowLatency:
                                                        AddIPCameraSourceMJPEG(ipSettings, filterGraph, out mixerSource.MJPEGSource, out mixerSource.OutputPin, out outPin, out _, out _, out _);
                                                        break;
                                                    case VFIPSource.RTSP_LowLatency:
                                                        AddIPCameraSourceRTSPLowLatency(ipSettings, filterGraph, this, out mixerSource.RTSPLowLatencySource, out mixerSource.OutputPin, out outPin, out _, out _, out _);
                                                        break;
                                                    case VFIPSource.NDI:
                                                        AddIPCameraSourceNDIDS(ipSettings, filterGraph, out mixerSource.NDISource, out mixerSource.OutputPin, out outPin, out _, out _, out _);
                                                        break;
                                                    case VFIPSource.NDI_Legacy:
                                                        AddIPCameraSourceNDISDK(ipSettings, filterGraph, out mixerSource.NDISDKSource, out mixerSource.OutputPin, out outPin, out _, out _, out _);
                                                        break;
                                                    default:
                                                        throw new ArgumentOutOfRangeException();
                                                }

                                                if (outPin != null)
                                                {
                                                    Marshal.ReleaseComObject(outPin);
                                                    outPin = null;
                                                }

                                                // A null pin is only logged; the sizing code below
                                                // still runs with it.
                                                if (mixerSource.OutputPin == null)
                                                {
                                                    logger?.Error("Unable to open IP camera stream. Please check URL. Remember, you're need direct video URL, not just IP address. (Video output pin is null)");
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                logger?.Error($"Unable to open IP camera stream for a some reasons: {ex.Message}");
                                            }

                                            // Sizing and layer rules are the same as for the other
                                            // source types.
                                            if (isPIPSeparateFormatMode)
                                            {
                                                PinHelper.GetPinVideoInfo(mixerSource.OutputPin, out int vi_width, out int vi_height, out _);
                                                mixerSource.Width = vi_width;
                                                mixerSource.Height = vi_height;
                                            }
                                            else
                                            {
                                                pipSource.SetLayerSettings(i + 1, mixerSource.GetAlpha(), mixerSource.GetFlipX(), mixerSource.GetFlipY(), mixerSource.GetTransparent());

                                                if (PIP_Mode == VFPIPMode.Custom)
                                                {
                                                    pipSource.SetLayerPosition(i + 1, mixerSource.GetLeft(), mixerSource.GetTop(), mixerSource.Width, mixerSource.Height);
                                                }
                                                else
                                                {
                                                    PinHelper.GetPinVideoInfo(mixerSource.OutputPin, out int vi_width, out int vi_height, out _);
                                                    mixerSource.Width = vi_width;
                                                    mixerSource.Height = vi_height;
                                                }
                                            }

                                            break;
                                        }
                                }
                            }
                            catch (Exception ex)
                            {
                                // An exception from one source is logged with its message only,
                                // and the loop continues with the next source.
                                logger?.Error(ex.Message);
                            }
                        }

                        // add sample grabbers
                        if (PIP_AddSampleGrabbers)
                        {
                            // Each source pin can be routed through a sample grabber so its frames
                            // reach a callback. This runs in every mode, including
                            // MultipleDisplays, when PIP_AddSampleGrabbers is set.
                            for (int i = 0; i < _mixerSources.Count; i++)
                            {
                                var mixerSource = _mixerSources[i];
                                var sampleGrabber = mixerSource.GetSampleGrabber();

                                // A grabber that fails to join the graph is skipped, and its
                                // source keeps its direct pin.
                                if (!sampleGrabber.Init(filterGraph))
                                {
                                    continue;
                                }

                                sampleGrabber.GrabberMediaType = VFSampleGrabberMediaType.Video;
                                // The grabber uses the source size found above, runs continuously
                                // (not one-shot) and buffers samples.
                                sampleGrabber.Width = mixerSource.Width;
                                sampleGrabber.Height = mixerSource.Height;
                                sampleGrabber.OneShot = false;
                                sampleGrabber.BufferSamples = true;
                                sampleGrabber.SetMediaType(null);

                                // Only sources at indexes 0 to 7 get a frame callback, one handler
                                // per index. Removing the handler before adding it stops a repeat
                                // call from subscribing the same handler twice.
                                switch (i)
                                {
                                    case 0:
                                        sampleGrabber.OnBufferCB -= FrameBufferCB24SG_PIP1;
                                        sampleGrabber.OnBufferCB += FrameBufferCB24SG_PIP1;
                                        break;
                                    case 1:
                                        sampleGrabber.OnBufferCB -= FrameBufferCB24SG_PIP2;
                                        sampleGrabber.OnBufferCB += FrameBufferCB24SG_PIP2;
                                        break;
                                    case 2:
                                        sampleGrabber.OnBufferCB -= FrameBufferCB24SG_PIP3;
                                        sampleGrabber.OnBufferCB += FrameBufferCB24SG_PIP3;
                                        break;
                                    case 3:
                                        sampleGrabber.OnBufferCB -= FrameBufferCB24SG_PIP4;
                                        sampleGrabber.OnBufferCB += FrameBufferCB24SG_PIP4;
                                        break;
                                    case 4:
                                        sampleGrabber.OnBufferCB -= FrameBufferCB24SG_PIP5;
                                        sampleGrabber.OnBufferCB += FrameBufferCB24SG_PIP5;
                                        break;
                                    case 5:
                                        sampleGrabber.OnBufferCB -= FrameBufferCB24SG_PIP6;
                                        sampleGrabber.OnBufferCB += FrameBufferCB24SG_PIP6;
                                        break;
                                    case 6:
                                        sampleGrabber.OnBufferCB -= FrameBufferCB24SG_PIP7;
                                        sampleGrabber.OnBufferCB += FrameBufferCB24SG_PIP7;
                                        break;
                                    case 7:
                                        sampleGrabber.OnBufferCB -= FrameBufferCB24SG_PIP8;
                                        sampleGrabber.OnBufferCB += FrameBufferCB24SG_PIP8;
                                        break;
                                }

                                sampleGrabber.MethodToCall = 1;
                                sampleGrabber.MediaTypeFilled = false;

                                // On success the grabber's output pin replaces the source pin, so
                                // frames pass through the grabber before the mixer or any later
                                // user of the pin. On failure the original pin is kept.
                                if (sampleGrabber.ConnectIn(filterGraph, mixerSource.OutputPin, false, false, null) != 0)
                                {
                                    logger?.Error("Unable to connect video sample grabber");
                                }
                                else
                                {
                                    sampleGrabber.GetOut(out mixerSource.OutputPin);
                                }

                                // Parameters and media type are applied whether or not the
                                // connection succeeded.
                                sampleGrabber.ApplyParameters();
                                sampleGrabber.FillMediaType();
                            }
                        }

                        // MultipleDisplays mode ends here. Each source keeps its prepared
                        // OutputPin, Width and Height, and videoPin is unchanged.
                        if (isPIPSeparateFormatMode)
                        {
                            return;
                        }

                        // In ChromaKey mode layer 1 (the first source) is set to cover the whole
                        // output. Any further sources get no position from this method.
                        if (PIP_Mode == VFPIPMode.ChromaKey)
                        {
                            if (_mixerSources.Count > 0)
                            {
                                pipSource.SetLayerPosition(1, 0, 0, _pipOutputWidth, _pipOutputHeight);
                            }
                        }
                        else if (PIP_Mode != VFPIPMode.Custom)
                        {
                            // Custom and ChromaKey have already set their output size; the other
                            // modes compute it here from the source sizes.
                            try
                            {
                                switch (PIP_Mode)
                                {
                                    case VFPIPMode.Horizontal:
                                        // Sources are laid left to right after the main video; the
                                        // width sums all frames and the height is the tallest.
                                        // Example: main 640x480 with sources 320x240 and 800x600
                                        // puts layer 1 at x=640 and layer 2 at x=960, giving a
                                        // 1760x600 output.
                                        for (var i = 0; i < _mixerSources.Count; i++)
                                        {
                                            var mixerSource = _mixerSources[i];
                                            pipSource.SetLayerPosition(i + 1, outputWidth, 0, mixerSource.Width, mixerSource.Height);

                                            outputWidth += mixerSource.Width;
                                            if (mixerSource.Height > outputHeight)
                                            {
                                                outputHeight = mixerSource.Height;
                                            }
                                        }

                                        break;

                                    case VFPIPMode.Vertical:
                                        // This mirrors Horizontal: sources stack below the main
                                        // video, and the width is the widest frame. Example: main
                                        // 640x480 with one 320x240 source puts layer 1 at y=480,
                                        // giving a 640x720 output.
                                        for (var i = 0; i < _mixerSources.Count; i++)
                                        {
                                            var mixerSource = _mixerSources[i];
                                            pipSource.SetLayerPosition(i + 1, 0, outputHeight, mixerSource.Width, mixerSource.Height);

                                            outputHeight += mixerSource.Height;
                                            if (mixerSource.Width > outputWidth)
                                            {
                                                outputWidth = mixerSource.Width;
                                            }
                                        }

                                        break;

                                    case VFPIPMode.Mode2x2:
                                        // A 2x2 grid: main video top-left, first source top-right,
                                        // second bottom-left, third bottom-right; a fourth or
                                        // later source gets no position. Layer 0 takes the first
                                        // source's size. Each column and row split uses the larger
                                        // of the frames sharing it.
                                        pipSource.SetLayerPosition(0, 0, 0, _mixerSources[0].Width, _mixerSources[0].Height);

                                        for (var i = 0; i < _mixerSources.Count; i++)
                                        {
                                            var mixerSource = _mixerSources[i];

                                            switch (i)
                                            {
                                                case 0:
                                                    {
                                                        int left = VideoInWidth;
                                                        if (_mixerSources.Count > 1)
                                                        {
                                                            left = Math.Max(VideoInWidth, _mixerSources[1].Width);
                                                        }

                                                        pipSource.SetLayerPosition(1, left, 0, mixerSource.Width, mixerSource.Height);
                                                        break;
                                                    }

                                                case 1:
                                                    pipSource.SetLayerPosition(2, 0, Math.Max(_mixerSources[0].Height, VideoInHeight), mixerSource.Width, mixerSource.Height);
                                                    break;

                                                case 2:
                                                    pipSource.SetLayerPosition(3, Math.Max(VideoInWidth, _mixerSources[1].Width), Math.Max(VideoInHeight, _mixerSources[0].Height), mixerSource.Width, mixerSource.Height);
                                                    break;
                                            }

                                            // The output size is recomputed on every pass with the
                                            // same formulas, so only the last result matters.
                                            // Example: main 640x480 and three 320x240 sources give
                                            // width max(640,320)+max(320,320)=960 and height
                                            // max(480,240)+max(240,240)=720.
                                            if (_mixerSources.Count > 2)
                                            {
                                                outputWidth = Math.Max(VideoInWidth, _mixerSources[1].Width) + Math.Max(_mixerSources[0].Width, _mixerSources[2].Width);
                                                outputHeight = Math.Max(VideoInHeight, _mixerSources[0].Height) + Math.Max(_mixerSources[1].Height, _mixerSources[2].Height);
                                            }
                                            else
                                            {
                                                // With exactly two sources, the right column is the
                                                // first source and the bottom row is the second.
                                                // With one source, the [1] index throws; the catch
                                                // below logs it, and the output keeps the main video
                                                // size.
                                                outputWidth = Math.Max(VideoInWidth, _mixerSources[1].Width) + _mixerSources[0].Width;
                                                outputHeight = Math.Max(VideoInHeight, _mixerSources[0].Height) + _mixerSources[1].Height;
                                            }
                                        }

                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A layout exception is logged with its detail, and the size
                                // computed up to that point is still applied below.
                                logger?.Error(ex.Message, ex);
                            }

                            // The values stored back into the fields are what the Custom and
                            // ChromaKey branches above use as the main layer size on a later call.
                            pipSource.SetOutputSettings(outputWidth, outputHeight, PIP_OutputFormat, PIP_DAR, PIP_FrameRate, PIP_ResizeQuality);
                            _pipOutputWidth = outputWidth;
                            _pipOutputHeight = outputHeight;
                        }

                        // add devices to graph
                        if (pipSource.ConnectIn(filterGraph, videoPin, false, false, null) != 0)
                        {
                            // If the main video cannot be connected to the mixer, setup ends and
                            // no source is connected.
                            logger?.Error("Unable to connect PIP filter");
                            return;
                        }

                        // Once the main video pin feeds the mixer, this method's reference to it
                        // is released and cleared; the variable is reassigned to the mixer output
                        // below.
                        if (videoPin != null)
                        {
                            Marshal.ReleaseComObject(videoPin);
                            videoPin = null;
                        }

                        // Source i goes to mixer input i + 2, so the first source uses input 2 and
                        // the second uses input 3. A failed connection ends the method and leaves
                        // later sources unconnected.
                        for (var i = 0; i < _mixerSources.Count; i++)
                        {
                            var mixerSource = _mixerSources[i];

                            if (pipSource.ConnectInX(filterGraph, i + 2, mixerSource.OutputPin) != 0)
                            {
                                logger?.Error("Unable to connect PIP filter to source: " + i.ToString());
                                return;
                            }

                            // For capture devices, OutputPin is the capture source's own
                            // VideoOutputPin reference, so it is only cleared. Pins from the other
                            // source types came from GetOut calls here, so they are released.
                            if (mixerSource.GetSourceType() == VFPIPSource.VideoCaptureDevice)
                            {
                                mixerSource.OutputPin = null;
                            }

                            if (mixerSource.OutputPin != null)
                            {
                                Marshal.ReleaseComObject(mixerSource.OutputPin);
                                mixerSource.OutputPin = null;
                            }
                        }

                        // From here on videoPin is the mixer output, so anything connected
                        // downstream receives the composed frame.
                        pipSource.GetOut(out videoPin);
                        PinHelper.GetPinVideoInfo(videoPin, out int pipWidth, out int pipHeight, out double pipFrameRate);
                    }
                    catch (Exception ex)
                    {
                        // Errors from the mixer, grabber or connection steps are logged with the
                        // exception, and the graph stays in whatever state it had reached.
                        logger?.Error(ex.Message, ex);
                    }
                }
            }
            catch (Exception ex)
            {
                logger?.Error(ex.Message, ex);
            }
        }
    }
}
