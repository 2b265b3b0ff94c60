/*
 * Builds the start of the slave's DirectShow graph: a capture-device source or a desktop screen
 * source, then OpenCL set-up and a video effects filter. The shared field _videoOutputPin always
 * holds the current end of the chain. Each source method sets it, and AddVideoEffects inserts its
 * filter after that pin and, on success, replaces it with the effects filter's output pin. The
 * source methods also record the frame size in outputVideoWidth and outputVideoHeight. filterGraph
 * and _captureGraphBuilder must exist first, and a source must be added before the effects,
 * because the effects filter connects to whatever _videoOutputPin holds.
 */
using DirectShowLib;

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    /// <summary>
    /// Video capture slave class. Use it for slave video captures. They have no own render, they are good for streaming.
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Add video capture source from device.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddVideoCaptureSourceFromDevice()
        {
            #region Sources

            NoteFeature("VideoCaptureSource", "Sources");

            _logger.Debug("Add video capture source...");

            // Tears down any earlier device source so that repeated calls start fresh. The
            // closed-caption handlers are detached first so the old object stops reaching this
            // class's handlers. Errors during teardown are swallowed so that the rebuild can go
            // on.
            if (_videoInputDevice != null)
            {
                try
                {
                    _videoInputDevice.OnClosedCaptionsBuffer -= onClosedCaptionsBufferHandlers;
                    _videoInputDevice.OnClosedCaptionsText -= onClosedCaptionsTextHandlers;
                    _videoInputDevice.Clear();
                    _videoInputDevice.Dispose();
                    _videoInputDevice = null;
                }
                catch
                {
                    // ignored
                }
            }

            // The temporary capture source is discarded with the same tolerance for failures.
            if (tempVideoCaptureSource != null)
            {
                try
                {
                    tempVideoCaptureSource.Clear();
                    tempVideoCaptureSource.Dispose();
                    tempVideoCaptureSource = null;
                }
                catch
                {
                    // ignored
                }
            }

            // MJPG with direct capture off is the default. Each output format checked below picks
            // its own raw format and turns direct capture on; for example, AVI_I420 gives I420
            // with direct = true. A format not listed keeps direct capture off.
            VFDirectCaptureFormat vbs = VFDirectCaptureFormat.MJPG;
            bool direct = false;

            if (Output_Format == VFVideoCaptureOutputFormat.MPEGDecoderFilter)
            {
                vbs = VFDirectCaptureFormat.NV12;
                direct = true;
            }
            if (Output_Format == VFVideoCaptureOutputFormat.AVI_DV)
            {
                vbs = VFDirectCaptureFormat.UYVY;
                direct = true;
            }
            if (Output_Format == VFVideoCaptureOutputFormat.AVI_I420)
            {
                vbs = VFDirectCaptureFormat.I420;
                direct = true;
            }

            if (Output_Format == VFVideoCaptureOutputFormat.AVI_MJPEG)
            {
                vbs = VFDirectCaptureFormat.MJPG;
                direct = true;
            }

            if (Output_Format == VFVideoCaptureOutputFormat.AVI_RAW)
            {
                vbs = VFDirectCaptureFormat.RGB24;
                direct = true;
            }

            if (Output_Format == VFVideoCaptureOutputFormat.MPEG_TS_MPEG2)
            {
                vbs = VFDirectCaptureFormat.MPEG2;
                direct = true;
            }

            // Settings are copied from the control's properties. Preview is true only in
            // VideoPreview mode, so the capture modes build a non-preview source.
            _videoInputDevice = new DSVideoCaptureSource()
            {
                DevicesProfiles = deviceProfiles,
                Name = Video_CaptureDevice,
                DevicePath = Video_CaptureDevice_Path,
                Preview = (Mode == VFVideoCaptureMode.VideoPreview),
                DirectCapture = direct,
                DirectCaptureFormat = vbs,
                Filename = Output_Filename,
                DVDecVideoRes = DV_Decoder_Video_Resolution,
                InternalMPEGEncoder = Video_CaptureDevice_InternalMPEGEncoder_Name,
                MPEGAudioDecoder = MPEG_Audio_Decoder,
                MPEGVideoDecoder = MPEG_Video_Decoder,
                DecklinkInput = Decklink_Input,
                DecklinkInputIREUSA = Decklink_Input_IREUSA,
                DecklinkInputSMPTE = Decklink_Input_SMPTE,
                DecklinkCaptureTimecodeSource = Decklink_Input_Capture_Timecode_Source
            };

            // The handlers are attached once per new source, matching the removal above, so each
            // event has a single subscription.
            _videoInputDevice.OnClosedCaptionsBuffer += onClosedCaptionsBufferHandlers;
            _videoInputDevice.OnClosedCaptionsText += onClosedCaptionsTextHandlers;

            // Puts the source filters into the graph and returns the device's crossbar interface,
            // which the routing step below needs.
            _videoInputDevice.Init(filterGraph, _captureGraphBuilder, out crossbarInterface, false, false);

            if (Debug_Mode)
            {
                _logger.Debug("Video capture source initialized.");
            }

            // Applies the stored crossbar routes in list order. The first routing error stops the
            // remaining routes but is only logged; the graph build continues without them.
            if (crossbarInterface != null && crossBarConnectionList.Count > 0)
            {
                try
                {
                    for (int i = 0; i < crossBarConnectionList.Count; i++)
                    {
                        crossbarInterface.Route(crossBarConnectionList[i].OutPin, crossBarConnectionList[i].InPin);
                    }
                }
                catch
                {
                    _logger.Error("Unable to route crossbar connections.");
                }
            }

            // Device initialisation runs after the crossbar routing and returns the external
            // transport interface for later use.
            _videoInputDevice.InitDevice(filterGraph, out extTransportInterface, Video_CaptureDevice_Format);

            if (Debug_Mode)
            {
                _logger.Debug("Video capture device initialized.");
            }

            // Passes the raw DirectShow filter of the new source to subscribers, with Guid.Empty
            // as the third argument, so they can work on it before format negotiation.
            if (onFilterCreatedHandlers != null)
            {
                onFilterCreatedHandlers(this, new FilterEventArgs(Video_CaptureDevice, ((DSSimpleBaseFilter)_videoInputDevice.dsVideoIn).Filter, Guid.Empty));
            }

            // Takes a first frame size from the connected device. In the preview and capture modes
            // it may be overwritten after SetVideoFormat below.
            if (_videoInputDevice.IsVideoCaptureConnected)
            {
                outputVideoWidth = _videoInputDevice.VideoInWidth;
                outputVideoHeight = _videoInputDevice.VideoInHeight;
            }

            _videoOutputPin = _videoInputDevice.dsVideoOutputPin;

            if (Debug_Mode)
            {
                _logger.Debug("Connecting video capture source to the pin...");
            }

            // A missing pin with no capture connection is logged as an unknown input format, but
            // the method does not stop there.
            if (_videoOutputPin == null)
            {
                if (!_videoInputDevice.IsVideoCaptureConnected)
                {
                    _logger.Error(Resources.Resources.Unknown_input_media_format);
                }

                _videoOutputPin = _videoInputDevice.dsVideoOutputPin;
            }

            // The "as" cast gives null when the filter has no camera-control interface, so users
            // of this field must allow for null.
            cameraControlInterface = ((DSSimpleBaseFilter)_videoInputDevice.dsVideoIn).Filter as IAMCameraControl;

            // Format negotiation happens only in the video modes. Any exception inside leaves the
            // pin and size from the steps above and is ignored.
            if (Mode == VFVideoCaptureMode.VideoPreview || Mode == VFVideoCaptureMode.VideoCapture)
            {
                try
                {
                    if (_videoOutputPin != null)
                    {
                        _videoInputDevice.FindDroppedFramesIntf(_captureGraphBuilder, out droppedFramesIntf);

                        // HDV, DV and Decklink devices skip SetVideoFormat and PostInit and keep
                        // the pin and size already read.
                        if (_videoInputDevice.DeviceType != VFDeviceType.HDV
                            && _videoInputDevice.DeviceType != VFDeviceType.DV
                            && _videoInputDevice.DeviceType != VFDeviceType.Decklink)
                        {
                            if (Debug_Mode)
                            {
                                _logger.Debug("Setting video capture format...");
                            }

                            _videoInputDevice.SetVideoFormat(Video_CaptureDevice_Format, Video_CaptureDevice_Format_UseBest, Video_CaptureDevice_FrameRate);

                            // The size is read again after the format is set, because the chosen
                            // format decides the real frame size.
                            outputVideoWidth = _videoInputDevice.VideoInWidth;
                            outputVideoHeight = _videoInputDevice.VideoInHeight;

                            _videoInputDevice.PostInit(filterGraph);

                            // The pin is fetched again after PostInit so that later filters
                            // connect to the pin the source has after post-initialisation.
                            _videoOutputPin = _videoInputDevice.dsVideoOutputPin;

                            if (Debug_Mode)
                            {
                                _logger.Debug("Post initialization of video capture source...Done.");
                            }
                        }
                    }
                }
                catch
                {
                    // ignored
                }
            }
            else if (Mode == VFVideoCaptureMode.AudioPreview || Mode == VFVideoCaptureMode.AudioCapture)
            {
                // In audio modes with no pin yet, the first video output pin is taken straight
                // from the source filter.
                if (_videoOutputPin == null)
                {
                    _videoOutputPin = FilterPinExtensions.FindPin(((DSSimpleBaseFilter)_videoInputDevice.dsVideoIn).Filter,
                        PinDirection.Output, MediaType.Video);
                }
            }

            _logger.Debug("Add video capture source... Done.");

            #endregion Sources
        }

        /// <summary>
        /// Add screen capture source filter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddVideoCaptureSourceFromDesktopScreen()
        {
            NoteFeature("Screen", "Sources");
            _logger.Debug("Add screen capture source...");

            // A negative index means no display was chosen, so the first screen's number is used.
            // For example, a device name of \\.\DISPLAY1 becomes "1" and then 1. A remainder that
            // is not numeric makes Convert.ToInt32 throw.
            if (Screen_Capture_Display_Index < 0 && Screen.AllScreens.Length > 0)
            {
                Screen_Capture_Display_Index = Convert.ToInt32(Screen.AllScreens[0].DeviceName.Replace(@"\\.\DISPLAY", string.Empty));
            }

            screenCaptureFilter = new DSScreenCapture()
            {
                FrameRate = Screen_Capture_FrameRate,
                GrabMouseCursor = Screen_Capture_Grab_Mouse_Cursor,
                FullScreen = Screen_Capture_FullScreen,
                DisplayIndex = Screen_Capture_Display_Index,
                Mode = Screen_Capture_Mode,
                WindowHandle = Screen_Capture_Window_Handle,
                Left = Screen_Capture_Left,
                Top = Screen_Capture_Top,
                Right = Screen_Capture_Right,
                Bottom = Screen_Capture_Bottom
            };
            // Only a successful Init swaps the chain's end. The earlier pin is released because
            // the screen filter's output pin replaces it, and the frame size is then read from the
            // new pin.
            if (screenCaptureFilter.Init(filterGraph))
            {
                screenCaptureFilter.Update();

                if (_videoOutputPin != null)
                {
                    Marshal.ReleaseComObject(_videoOutputPin);
                    _videoOutputPin = null;
                }

                ((DSSimpleBaseFilter)(screenCaptureFilter)).GetOut(out _videoOutputPin);

                DSHelper.GetPinVideoInfo(_videoOutputPin, out outputVideoWidth, out outputVideoHeight);
            }
            else
            {
                // On failure _videoOutputPin and the output size keep their earlier values.
                _logger.Error("Unable to add screen capture source.");
            }

            _logger.Debug("Add screen capture source... Done.");
        }

        /// <summary>
        /// Initialize OpenCL support.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AddOpenCL()
        {
            NoteFeature("AddOpenCL", "Main");

            // Returns true when OpenCL was already initialised or Init succeeds now. It returns
            // false when no OpenCL object exists, when Init fails, or when any exception occurs;
            // an exception is logged as a library load failure.
            try
            {
                if (dsOpenCL == null)
                {
                    return false;
                }

                if (dsOpenCL.Initialized)
                {
                    return true;
                }

                if (dsOpenCL.Init())
                {
                    return true;
                }

                _logger.Error("Unable to initialize OpenCL.");
                return false;
            }
            catch
            {
                _logger.Error("Unable to load OpenCL library.");
                return false;
            }
        }

        /// <summary>
        /// Add video effects filter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddVideoEffects()
        {
            NoteFeature("AddVideoEffects", "Main");

            _logger.Debug("Adding video effects...");

            // mfpEffectsProcessor is recreated on every call, together with the DirectShow effects
            // filter.
            videoEffectsProFilter = new DSVideoEffectsPro();
            mfpEffectsProcessor = new MFPVideoEffectsProcessor();
            if (videoEffectsProFilter.Init(filterGraph))
            {
                // A non-zero HRESULT leaves _videoOutputPin on the source, so later filters
                // connect past the effects filter, which is still set up below. On success the
                // source pin is released and replaced by the effects filter's output.
                int hr = videoEffectsProFilter.Insert(filterGraph, _videoOutputPin, false, false, null);
                if (hr != 0)
                {
                    _logger.Error("Failed to insert the video effects source filter. Maybe OpenCL is enabled? Trying to insert without OpenCL support.");
                }
                else
                {
                    if (_videoOutputPin != null)
                    {
                        Marshal.ReleaseComObject(_videoOutputPin);
                        _videoOutputPin = null;
                    }

                    ((DSSimpleBaseFilter)(videoEffectsProFilter)).GetOut(out _videoOutputPin);
                }

                // The filter's interfaces are obtained after insertion, and every setter call
                // below relies on them.
                videoEffectsProFilter.InitIntf();

                videoEffectsProFilter.SetEnabled(Video_Effects_Enabled, MotionDetection_Enabled, false, true, true);
                // Frames reach VideoCaptureSlave_OnVideoFrameBuffer through the 24-bit event every
                // time. The 32-bit event is added as well when the madVR renderer is selected or
                // OpenCL is enabled.
                videoEffectsProFilter.OnBufferEvent24 += VideoCaptureSlave_OnVideoFrameBuffer;

                if (Video_Renderer == VFVideoRendererInternal.madVideoRenderer || OpenCL_Enabled)
                {
                    videoEffectsProFilter.OnBufferEvent32 += VideoCaptureSlave_OnVideoFrameBuffer;
                }

                // No window handle is given to the filter.
                videoEffectsProFilter.Handle = IntPtr.Zero;

                videoEffectsProFilter.MotionEnabled = MotionDetection_Enabled;
                videoEffectsProFilter.MotionRed = MotionDetection_Compare_Red;
                videoEffectsProFilter.MotionGreen = MotionDetection_Compare_Green;
                videoEffectsProFilter.MotionBlue = MotionDetection_Compare_Blue;
                videoEffectsProFilter.MotionGrayscale = MotionDetection_Compare_Greyscale;

                videoEffectsProFilter.MotionCHLEnabled = MotionDetection_Highlight_Enabled;
                videoEffectsProFilter.MotionCHLColor = (int)MotionDetection_Highlight_Color;
                videoEffectsProFilter.MotionCHLThreshold = MotionDetection_Highlight_Threshold;

                videoEffectsProFilter.MotionMatrixWidth = MotionDetection_Matrix_Width;
                videoEffectsProFilter.MotionMatrixHeight = MotionDetection_Matrix_Height;
                videoEffectsProFilter.MotionFrameInterval = MotionDetection_FrameInterval;

                videoEffectsProFilter.MotionDetectDropFrames = MotionDetection_DropFrames_Enabled;
                videoEffectsProFilter.MotionDetectDropFramesThreshold = MotionDetection_DropFrames_Threshold;

                // Removing the handler before adding it keeps a single motion subscription even if
                // this code runs again on the same filter.
                videoEffectsProFilter.OnMotionEvent -= VideoEffects_OnMotion;
                videoEffectsProFilter.OnMotionEvent += VideoEffects_OnMotion;

                // Pushes all the motion-detection values set above to the filter in one step;
                // before this call they are only stored.
                videoEffectsProFilter.Update();

                // Chroma key is added after the effects filter is in place and configured, because
                // it is added on top of that filter's setup.
                if (ChromaKey_Enabled)
                {
                    main_Video_AddChromaKey();
                }
            }
            else
            {
                // The graph is left without effects, and _videoOutputPin still points at the
                // source.
                _logger.Error("Unable to add Video Effects filter. Usually that means that SDK is not deployed correctly. Please check Help file, Deployment aticle.");
            }

            _logger.Debug("Adding video effects...Done.");
        }
    }
}
