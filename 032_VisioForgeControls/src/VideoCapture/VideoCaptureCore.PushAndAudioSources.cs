/*
 * Feeds frames supplied by the caller into a push video source, and builds the audio side of the
 * DirectShow graph. Push_Source_AddVideoFrame hands a raw frame to the push filter only while
 * capture is running; the async variant runs the same call on the thread pool. AddAudioSource
 * chooses one audio origin and leaves its output in audioOutputPin: a custom source filter, the
 * video device's own audio pin, an ASIO input, a loopback source or a regular input device.
 * AddAdditionalAudioSources expects that pin to be set already if mixing is to happen. It then
 * either routes the pin and one extra device through a mixer filter, replacing audioOutputPin with
 * the mixed output, or only adds each extra device to the graph. AddCustomFilterSourceIntf wraps
 * the custom source interface in a screen-source filter and stores its output in videoPin.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Helpers;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Shared;
using VisioForge.Shared.ASIO;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Shared.NAudio.VisioForge;
using VisioForge.Shared.WIN32;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        #region Push source
        /// <summary>
        /// Push video frame to custom video source (IP/RTSP/UDP push source). Frame should be in RGB24, RGB32, YUY2 or NV12 format. 
        /// You need to define correct video format in the IPCameraSourceSettings or RTSPSourceSettings or UDPSourceSettings class.
        /// </summary>
        /// <param name="frame">Frame.</param>
        /// <param name="frameSize">Frame size.</param>
        /// <param name="width">Frame width.</param>
        /// <param name="height">Frame height.</param>
        /// <returns>Task.</returns>
        public Task<bool> Push_Source_AddVideoFrameAsync(IntPtr frame, int frameSize, int width, int height)
        {
            // The pointer is read only when the task runs, so the caller must keep the memory
            // behind frame valid until the returned task finishes.
            return Task.Run(() => Push_Source_AddVideoFrame(frame, frameSize, width, height));
        }

        /// <summary>
        /// Push video frame to custom video source (IP/RTSP/UDP push source). Frame should be in RGB24, RGB32, YUY2 or NV12 format.
        /// You need to define correct video format in the IPCameraSourceSettings or RTSPSourceSettings or UDPSourceSettings class.
        /// </summary>
        /// <param name="frame">Frame.</param>
        /// <param name="frameSize">Frame size.</param>
        /// <param name="width">Frame width.</param>
        /// <param name="height">Frame height.</param>
        /// <returns>True if operation was successful.</returns>
        public bool Push_Source_AddVideoFrame(IntPtr frame, int frameSize, int width, int height)
        {
            try
            {
                // Frames pushed before capture starts or after it stops are refused with false
                // rather than an exception.
                if (this.Status != VFVideoCaptureStatus.Work)
                {
                    return false;
                }

                // The frame is handed over only if the push filter exists and exposes its
                // interface. True means the call did not throw, not that any downstream filter
                // used the frame.
                if (this.pushVideoSource != null && this.pushVideoSource.IntfAvailable)
                {
                    this.pushVideoSource.PushVideoFrame(frame, frameSize, width, height);
                    return true;
                }

                // Reaching this point means capture is running but no usable push filter was built
                // for the current source.
                if (this.logger != null)
                {
                    this.logger.Error("Unable to push video frame, filter not initialized correctly.");
                }

                return false;
            }
            catch (Exception e)
            {
                // Any exception from the filter is logged and turned into false, so callers only
                // ever see the boolean result.
                if (this.logger != null)
                {
                    this.logger.Error("Unable to push video frame, " + e, e);
                }

                return false;
            }
        }
        #endregion

        #region Video / Audio sources

        /// <summary>
        /// Builds the graph source for a custom video source. It returns false only if the filter
        /// cannot be added to the graph; the custom source is started only after everything else
        /// succeeds.
        /// </summary>
        private Boolean AddCustomFilterSourceIntf()
        {
            Video_Sample_Grabber_Enabled = true;

            // Only the frame size is used here, and it defines the capture rectangle. For example,
            // 1280x720 gives Left=0, Top=0, Right=1280 and Bottom=720.
            Custom_Source.SourceInterface.GetCameraInfo(null, null, null, out string cameraInfo, out Size framesize);

            // init source buffer settings
            _custom_filter = new DSScreenSource(logger)
            {
                Mode = VFScreenCaptureMode.Custom,
                Left = 0,
                Top = 0,
                Right = framesize.Width,
                Bottom = framesize.Height,
                FrameRate = (double)Custom_Source.SourceInterface.VideoFrameRate
            };

            // On failure it returns before videoPin is touched, before the handler is subscribed
            // and before the source is started.
            if (!_custom_filter.Init(filterGraph))
            {
                if (logger != null)
                {
                    logger.Error("Unable to add custom capture source.");
                }

                return false;
            }

            _custom_filter.InitIntf();

            // Releases the previous pin's COM reference before the field is overwritten, so that
            // reference is not lost.
            if (videoPin != null)
            {
                Marshal.ReleaseComObject(videoPin);
                videoPin = null;
            }

            _custom_filter.GetOut(out videoPin);

            // Input width, height and frame rate are read back from the output pin rather than
            // taken from framesize, so they reflect the format the pin actually reports.
            PinHelper.GetPinVideoInfo(videoPin, out inputVideoWidth, out inputVideoHeight, out inputVideoFrameRate);

            // Frames arriving through OnVideoFrameBuffer are passed to the custom source handler.
            this.OnVideoFrameBuffer += CustomSourceInterface_OnVideoFrameBuffer;

            if (logger != null)
            {
                logger.Debug("Add custom capture source... Done.");
            }

            // The custom source is started last, after the filter, pin and event subscription are
            // in place.
            Custom_Source.SourceInterface.Start();

            return true;
        }

        private void AddAdditionalAudioSources()
        {
            // Feature tracking runs only when at least one extra device is configured.
            if (additionalAudioSources.Count > 0)
            {
                TrackFeature("AddAdditionalAudioSources", "Sources");
            }

            // The mixer branch below runs only when mixing is enabled.
            if (Additional_Audio_CaptureDevice_MixChannels)
            {
                // Mixing needs the primary audio pin. If it is null, execution falls through to
                // the plain loop below even though mixing is enabled.
                if (audioOutputPin != null)
                {
                    _audiomixer_filter = new DSBaseFilter(logger);
                    _audiomixer_filter.Name = "VisioForge Audio Mixer";
                    // If the mixer cannot be created, it returns without adding any extra device,
                    // and audioOutputPin stays the unmixed primary pin.
                    if (!_audiomixer_filter.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFAudioMixerFilter))
                    {
                        if (logger != null)
                        {
                            logger.Error("Unable to init Audio Mixer filter.");
                        }
                        return;
                    }

                    // The primary audio pin becomes the mixer's first input.
                    _audiomixer_filter.ConnectIn(filterGraph, audioOutputPin, false, false, null);

                    // Only the first additional device is mixed. Index 0 requires
                    // additionalAudioSources to hold at least one entry.
                    DSAudioInput x = new DSAudioInput(logger);
                    x.Name = additionalAudioSources[0];
                    x.Init(filterGraph);
                    x.InitIntf();

                    x.GetOut(out IPin push_output_pin);

                    DSACMEncoder y = null;

                    // A non-empty format string puts an ACM encoder set to PCM behind the device
                    // so the requested format can be applied. An empty string leaves the device
                    // output as it is.
                    if (!string.IsNullOrEmpty(additionalAudioSourceFormats[0]))
                    {
                        y = new DSACMEncoder(logger);
                        y.SetOut("PCM");
                        y.Init(filterGraph);

                        // ConnectIn returning 0 means success. Only then is the device pin
                        // released and replaced by the encoder output. If the connection fails,
                        // the device pin goes to the mixer directly.
                        if (y.ConnectIn(filterGraph, push_output_pin) == 0)
                        {
                            Marshal.ReleaseComObject(push_output_pin);

                            y.GetOut(out push_output_pin);
                            PinHelper.ApplyAudioFormat(push_output_pin, additionalAudioSourceFormats[0], false, 0, logger);
                        }
                    }

                    // The encoder slot is null when no format was requested. The tuple keeps the
                    // input and the encoder together in additionalAudioInputs.
                    additionalAudioInputs.Add(new Tuple<DSAudioInput, DSACMEncoder>(x, y));

                    if (push_output_pin != null)
                    {
                        // The extra device becomes the mixer's second input, and this method's
                        // reference to the pin is released after connecting.
                        _audiomixer_filter.ConnectIn(filterGraph, push_output_pin, true, false, null);
                        Marshal.ReleaseComObject(push_output_pin);
                    }

                    // The primary pin is swapped for the mixer output, so whatever consumes
                    // audioOutputPin next receives the mixed stream.
                    Marshal.ReleaseComObject(audioOutputPin);
                    audioOutputPin = null;

                    _audiomixer_filter.GetOut(out audioOutputPin); // mixed audio
                    return;
                }
            }

            // Without mixing, each device is only added to the graph with no encoder. No pins are
            // connected here.
            foreach (var audio_device in additionalAudioSources)
            {
                DSAudioInput input = new DSAudioInput(logger);
                input.Name = audio_device;
                input.Init(filterGraph);
                input.InitIntf();

                additionalAudioInputs.Add(new Tuple<DSAudioInput, DSACMEncoder>(input, null));
            }
        }

        private void AddAudioCustomSourceFilter()
        {
            // On failure the filter settings are cleared and audioOutputPin is left unchanged.
            if (!Audio_CaptureSourceFilter.Init(this.filterGraph, out _))
            {
                if (logger != null)
                {
                    logger.Error("Unable to create custom audio source filter.");
                }

                Audio_CaptureSourceFilter.Clear();
                return;
            }

            this.audioOutputPin = (IPin)Audio_CaptureSourceFilter.GetOutputPin();
        }

        private void AddAudioSource()
        {
            // A custom audio source filter takes precedence over every other audio setting. It
            // also skips the format step at the end of this method.
            if (Audio_CaptureSourceFilter != null)
            {
                AddAudioCustomSourceFilter();
                return;
            }

            // If audioOutputPin is already set, no new source is created, but the format step
            // below still runs on the existing pin.
            if (audioOutputPin == null)
            {
                if (logger != null)
                {
                    logger.Debug("Add audio source!");
                }

                TrackFeature("AddAudioSource", "Sources");

                if (Video_CaptureDevice_IsAudioSource)
                {
                    // An existing video capture source is reused. A new one is built only if none
                    // exists yet.
                    if (videoCaptureSource == null)
                    {
                        // Each DirectCapture output format maps to the matching direct-capture
                        // format with direct capture switched on. For example, DirectCapture_MKV
                        // gives MKV and true. Any other output leaves None and false.
                        VFDirectCaptureFormat audio_format = VFDirectCaptureFormat.None;
                        bool audio_capture_mode = false;

                        if (GetOutputFormat() == VFVideoCaptureOutputFormat.DirectCapture_MP4)
                        {
                            audio_format = VFDirectCaptureFormat.MP4;
                            audio_capture_mode = true;
                        }
                        else if (GetOutputFormat() == VFVideoCaptureOutputFormat.DirectCapture_ASF)
                        {
                            audio_format = VFDirectCaptureFormat.ASF;
                            audio_capture_mode = true;
                        }
                        else if (GetOutputFormat() == VFVideoCaptureOutputFormat.DirectCapture_Custom)
                        {
                            audio_format = VFDirectCaptureFormat.Custom;
                            audio_capture_mode = true;
                        }
                        else if (GetOutputFormat() == VFVideoCaptureOutputFormat.DirectCapture_MKV)
                        {
                            audio_format = VFDirectCaptureFormat.MKV;
                            audio_capture_mode = true;
                        }
                        else if (GetOutputFormat() == VFVideoCaptureOutputFormat.DirectCapture_AVI)
                        {
                            audio_format = VFDirectCaptureFormat.AVI;
                            audio_capture_mode = true;
                        }
                        else if (GetOutputFormat() == VFVideoCaptureOutputFormat.DirectCapture_MPEG)
                        {
                            audio_format = VFDirectCaptureFormat.MPEG;
                            audio_capture_mode = true;
                        }

                        videoCaptureSource = new DSVideoCaptureSource(logger)
                        {
                            DevicesProfiles = deviceProfiles
                        };
                        videoCaptureSource.Name = Video_CaptureDevice;
                        // The device runs in video capture mode only when Mode is VideoCapture.
                        videoCaptureSource.VideoCaptureMode = Mode == VFVideoCaptureMode.VideoCapture;
                        videoCaptureSource.DirectCapture = audio_capture_mode;
                        videoCaptureSource.DirectCaptureFormat = audio_format;
                        videoCaptureSource.FileName = Output_Filename;
                        videoCaptureSource.DVDecVideoRes = DV_Decoder_Video_Resolution;
                        videoCaptureSource.MPEGEncName = Video_CaptureDevice_InternalMPEGEncoder_Name;

                        videoCaptureSource.OnFilterAdded += VideoCaptureFilter_OnFilterAdded;
                        videoCaptureSource.InitSimple(filterGraph, mediaDevices);
                        videoCaptureSource.InitDeviceSimple(filterGraph, mediaControl);
                    }

                    if (audioOutputPin != null)
                    {
                        Marshal.ReleaseComObject(audioOutputPin);
                        audioOutputPin = null;
                    }

                    // The audio pin is taken from the video device. If it is null, the error is
                    // only logged and execution continues to the format step.
                    videoCaptureSource.FindAudioOutput();
                    audioOutputPin = videoCaptureSource.AudioOutputPin;

                    if (audioOutputPin == null)
                    {
                        if (logger != null)
                        {
                            logger.Error(Resources.Resources.Unable_to_find_audio_input_device__output_pin___2);
                        }
                    }
                }
                else if (string.IsNullOrEmpty(Audio_CaptureDevice))
                {
                    // With no device name it returns before the format step, leaving
                    // audioOutputPin null.
                    if (logger != null)
                    {
                        logger.Error("Audio capture device is not specified.");
                    }

                    return;
                }
                else if (Audio_CaptureDevice.StartsWith("ASIO:"))
                {
                    // A name starting with "ASIO:" selects the ASIO input filter, whose output
                    // becomes the audio pin.
                    asioInput = new DSASIOInput(logger);
                    asioInput.Name = Audio_CaptureDevice;

                    asioInput.Init(this.filterGraph);
                    asioInput.GetOut(out this.audioOutputPin);
                }
                else if (Audio_CaptureDevice.StartsWith("VisioForge What You Hear Source"))
                {
                    // The silence output is created and started only once and kept in a field.
                    // Later calls reuse it, then pause 250 ms before creating the source filter.
                    if (silenceOutput == null)
                    {
                        silenceOutput = new NASilenceOutput();
                        silenceOutput.Start();
                    }

                    Thread.Sleep(250);

                    audioInput = new DSAudioInput(logger);
                    audioInput.Name = Audio_CaptureDevice;

                    bool audio_source_initialized;

                    // With CustomRedist enabled, the filter is created from a CLSID chosen by
                    // process bitness instead of by device name.
                    if (CustomRedist.Enabled)
                    {
                        DSFilterInitInfo audio_source_clsid;

                        if (Win32API.X86)
                        {
                            audio_source_clsid = DSFilterInitInfoConsts.VFWhatYouHearSourceX86;
                        }
                        else
                        {
                            audio_source_clsid = DSFilterInitInfoConsts.VFWhatYouHearSourceX64;
                        }

                        audio_source_initialized = audioInput.InitCLSID(filterGraph, audio_source_clsid);
                    }
                    else
                    {
                        audio_source_initialized = audioInput.Init(filterGraph);
                    }

                    // A failed initialization is only logged; InitIntf and FindOutput still run
                    // afterwards.
                    if (!audio_source_initialized)
                    {
                        if (logger != null)
                        {
                            logger.Error("Unable to create VisioForge What You Hear Source filter.");
                        }
                    }

                    audioInput.InitIntf();
                    audioInput.FindOutput(out audioOutputPin);

                    if (audioOutputPin != null)
                    {
                        PinHelper.GetPinAudioInfo(audioOutputPin, out int channels, out int sample_rate, out int bits_per_sample);

                        // A resampler is inserted for more than two channels, 8-bit samples or
                        // rates above 48000. For example, 6 channels at 44100 Hz and 16 bits
                        // triggers it, while stereo at 48000 Hz and 16 bits does not.
                        if (channels > 2 || bits_per_sample == 8 || sample_rate > 48000)
                        {
                            _audioresampler_filter = new DSBaseFilter(logger);

                            // Because && short-circuits, the pin is swapped only if the resampler
                            // is both created and connected. Otherwise the original loopback pin
                            // is kept.
                            if (_audioresampler_filter.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFAudioResampler)
                                && _audioresampler_filter.ConnectIn(filterGraph, audioOutputPin, false, false, null) == 0)
                            {
                                Marshal.ReleaseComObject(audioOutputPin);
                                _audioresampler_filter.GetOut(out audioOutputPin);
                            }
                        }
                    }
                }
                else // normal have audio device
                {
                    // A regular device is looked up in the audio input category using its name,
                    // path and master-device settings.
                    audioInput = new DSAudioInput(logger);
                    audioInput.FilterCategory = FilterCategory.AudioInputDevice;
                    audioInput.Name = Audio_CaptureDevice;
                    audioInput.DevicePath = Audio_CaptureDevice_Path;
                    audioInput.MasterDevice = Audio_CaptureDevice_MasterDevice;
                    audioInput.MasterDeviceFormat = Audio_CaptureDevice_MasterDevice_Format;

                    audioInput.Init(filterGraph);
                    audioInput.InitIntf();
                    audioInput.FindOutput(out audioOutputPin);
                }
            }

            // Both branches make the same call, so the requested format, best-format flag and
            // latency are applied the same way whichever condition holds.
            if (CustomRedist.Enabled || Video_CaptureDevice_IsAudioSource)
            {
                PinHelper.ApplyAudioFormat(audioOutputPin, Audio_CaptureDevice_Format, Audio_CaptureDevice_Format_UseBest, Audio_CaptureDevice_CustomLatency, logger);
            }
            else
            {
                PinHelper.ApplyAudioFormat(audioOutputPin, Audio_CaptureDevice_Format, Audio_CaptureDevice_Format_UseBest, Audio_CaptureDevice_CustomLatency, logger);
            }
        }

        #endregion
    }
}
