/*
 * Builds the video side of a DirectShow filter graph from a capture device or the screen, adds a
 * virtual-camera sink, and exposes two default genre lists. The add methods share state kept by
 * the partial class: filterGraph, captureGraphBuilder, videoPin, audioOutputPin and the
 * inputVideoWidth, inputVideoHeight and inputVideoFrameRate fields. A source method sets videoPin
 * and the input size. The virtual-camera sink then takes videoPin and audioOutputPin and, after
 * each successful connect, releases that pin and sets it to null, so it relies on a source having
 * set videoPin first. Many failures here are logged rather than thrown, so callers can be left
 * with a partly built graph.
 */
namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Shared;
    using DirectShowLib;
    using VisioForge.Shared.Helpers;
    using Serilog;
    using TagLib;
    using VisioForge.Types;
    using VisioForge.Types.Sources;

    /// <summary>
    ///     Represents VisioForge video capture class.
    /// </summary>
    /// <remarks>
    ///     You can use this class for capturing video from webcams and other devices.
    /// </remarks>
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        /// <summary>
        ///     Add video capture source type.
        /// </summary>
        private void AddVideoCaptureSource()
        {
            TrackFeature("VideoCaptureSource", "Sources");

            this.logger?.Debug("Add video capture source...");

            // The size fields are reset to 0 so the width test near the end of the method can tell
            // whether any earlier branch filled them.
            this.inputVideoWidth = 0;
            this.inputVideoHeight = 0;
            this.inputVideoFrameRate = 0;

            if (this.HdJMENTZx2 != null)
            {
                try
                {
                    // The earlier HdJMENTZx2 is stopped and disposed before a new source is built.
                    // If Stop or Dispose throws, the error is only logged, and the field is not
                    // set to null because that assignment comes after the throwing call.
                    this.HdJMENTZx2.Stop();
                    this.HdJMENTZx2.Dispose();
                    this.HdJMENTZx2 = null;
                }
                catch (Exception ex)
                {
                    this.logger?.Error(ex.ToString(), ex);
                }
            }

            // The output format chooses the direct-capture format. For example, MPEG2 output gives
            // dformat MPEG2 and flag true. Any format not listed keeps RGB24 with flag false, so
            // DirectCapture stays off. GetOutputFormat is called once per tested branch, up to six
            // times.
            VFDirectCaptureFormat dformat = VFDirectCaptureFormat.RGB24;
            bool flag = false;

            if (GetOutputFormat() == VFVideoCaptureOutputFormat.MPEG2)
            {
                dformat = VFDirectCaptureFormat.MPEG2;
                flag = true;
            }
            else if (GetOutputFormat() == VFVideoCaptureOutputFormat.WMV)
            {
                dformat = VFDirectCaptureFormat.WMV;
                flag = true;
            }
            else if (GetOutputFormat() == VFVideoCaptureOutputFormat.H264)
            {
                dformat = VFDirectCaptureFormat.MP4H264;
                flag = true;
            }
            else if (GetOutputFormat() == VFVideoCaptureOutputFormat.MJPEG)
            {
                dformat = VFDirectCaptureFormat.MJPEG;
                flag = true;
            }
            else if (GetOutputFormat() == VFVideoCaptureOutputFormat.MPEG4)
            {
                dformat = VFDirectCaptureFormat.MPEG4;
                flag = true;
            }
            else if (GetOutputFormat() == VFVideoCaptureOutputFormat.DV)
            {
                dformat = VFDirectCaptureFormat.DV;
                flag = true;
            }

            this.videoCaptureSource = new DSVideoCaptureSource(this.logger)
            {
                DevicesProfiles = this.deviceProfiles,
                Name = this.Video_CaptureDevice,
                DevicePath = this.Video_CaptureDevice_Path
            };

            // The raw sample grabber is switched on only in VideoPreview mode.
            // VideoRAWSampleGrabber below is a separate setting taken from a property.
            this.videoCaptureSource.UseRAWSampleGrabber(this.Mode == VFVideoCaptureMode.VideoPreview);

            this.videoCaptureSource.DirectCapture = flag;
            this.videoCaptureSource.DirectCaptureFormat = dformat;
            this.videoCaptureSource.Filename = this.Output_Filename;
            this.videoCaptureSource.DVDecVideoRes = this.DV_Decoder_Video_Resolution;
            this.videoCaptureSource.InternalMPEGEncoder = this.Video_CaptureDevice_InternalMPEGEncoder_Name;
            this.videoCaptureSource.MPEGAudioDecoder = this.MPEG_Audio_Decoder;
            this.videoCaptureSource.MPEGVideoDecoder = this.MPEG_Video_Decoder;
            this.videoCaptureSource.MPEGDemuxer = this.MPEG_Demuxer;
            this.videoCaptureSource.DecklinkInput = this.Decklink_Input;
            this.videoCaptureSource.DecklinkInputIREUSA = this.Decklink_Input_IREUSA;
            this.videoCaptureSource.DecklinkInputSMPTE = this.Decklink_Input_SMPTE;
            this.videoCaptureSource.DecklinkInputCaptureTimecode = this.Decklink_Input_Capture_Timecode_Source;
            this.videoCaptureSource.UseClosedCaptions = this.Video_CaptureDevice_UseClosedCaptions;
            this.videoCaptureSource.VideoRAWSampleGrabber = this.Video_CaptureDevice_UseRAWSampleGrabber;

            // The handlers are attached before Init, so any event raised while Init runs is
            // delivered to this class.
            this.videoCaptureSource.OnFilterAdded += this.filterAddedHandler;
            this.videoCaptureSource.OnClosedCaptionsBuffer += this.closedCaptionsBufferHandler;
            this.videoCaptureSource.OnClosedCaptionsText += this.closedCaptionsTextHandler;
            this.videoCaptureSource.OnVideoFrameBufferRAW += this.rawVideoFrameBufferHandler;

            // Init builds the source in filterGraph with captureGraphBuilder and outputs
            // videoCrossbar, which the routing step below depends on.
            this.videoCaptureSource.Init(this.filterGraph, this.captureGraphBuilder, out this.videoCrossbar, this.mediaDevices, false, false);

            if (this.Debug_Mode)
            {
                this.logger?.Debug(Resources.Resources.Video_capture_device_Init___done);
            }

            // Init must run first because it supplies videoCrossbar. The pairs in crossbarConnections are
            // routed in list order. The catch sits outside the loop, so one failed route skips all
            // remaining pairs. The error is logged and setup goes on.
            if (this.videoCrossbar != null && this.crossbarConnections.Count > 0)
            {
                try
                {
                    int i = 0;

                    while (i < this.crossbarConnections.Count)
                    {
                        this.videoCrossbar.Route(this.crossbarConnections[i].OutPin, this.crossbarConnections[i].InPin);

                        ++i;
                    }
                }
                catch
                {
                    this.logger?.Error(Resources.Resources.VideoCaptureCore_AddVideoCaptureSource_Error_routing_crossbar);
                }
            }

            // InitDevice runs after crossbar routing. It gets the requested capture format and
            // mediaControl, and it outputs dvTransport.
            this.videoCaptureSource.InitDevice(this.filterGraph, out this.dvTransport, this.Video_CaptureDevice_Format, this.mediaControl);

            if (this.Debug_Mode)
            {
                this.logger?.Debug(Resources.Resources.Video_capture_device_InitDevice___done);
            }

            // With direct capture, the size is read right after InitDevice. In the preview and
            // capture branch below, it can be overwritten after ApplyDeviceFormat.
            if (this.videoCaptureSource.DirectCapture)
            {
                this.inputVideoWidth = this.videoCaptureSource.VideoInWidth;
                this.inputVideoHeight = this.videoCaptureSource.VideoInHeight;
                this.inputVideoFrameRate = this.videoCaptureSource.VideoInFrameRate;
            }

            this.videoPin = this.videoCaptureSource.VideoOutputPin;
            if (this.Debug_Mode)
            {
                this.logger?.Debug(Resources.Resources.We_got_video_output_pin);
            }

            // If the device gives no output pin, a decoder is tried. A failure is only logged, so
            // videoPin may remain null.
            if (this.videoPin == null)
            {
                if (!this.videoCaptureSource.InitVideoDecoder())
                {
                    this.logger?.Error(Resources.Resources.Unknown_input_media_format);
                }

                this.videoPin = this.videoCaptureSource.VideoOutputPin;
            }

            // The device filter is cast with as, so cameraControl is null when that filter does
            // not implement IAMCameraControl.
            this.cameraControl = this.videoCaptureSource.dsVideoIn.Filter as IAMCameraControl;

            // The format is applied only in VideoPreview and VideoCapture modes, only when a pin
            // exists, and only for devices other than HDV, DV and Decklink. After
            // ApplyDeviceFormat the size is read again, and InitVideoOutput replaces videoPin.
            if (this.Mode == VFVideoCaptureMode.VideoPreview || this.Mode == VFVideoCaptureMode.VideoCapture)
            {
                try
                {
                    if (this.videoPin != null)
                    {
                        // The dropped-frames interface is looked up only while videoDroppedFrames is null,
                        // so a value found earlier is kept.
                        if (this.videoDroppedFrames == null)
                        {
                            this.videoCaptureSource.FindDroppedFramesIntf(this.captureGraphBuilder, out this.videoDroppedFrames);
                        }

                        if (this.videoCaptureSource.DeviceType != VFDeviceType.HDV
                            && this.videoCaptureSource.DeviceType != VFDeviceType.DV
                            && this.videoCaptureSource.DeviceType != VFDeviceType.Decklink)
                        {
                            if (this.Debug_Mode)
                            {
                                this.logger?.Debug(Resources.Resources.Applying_video_format);
                            }

                            this.videoCaptureSource.ApplyDeviceFormat(this.filterGraph, this.Video_CaptureDevice_Format, this.Video_CaptureDevice_Format_UseBest, this.Video_CaptureDevice_FrameRate, this.mediaDevices);

                            this.inputVideoWidth = this.videoCaptureSource.VideoInWidth;
                            this.inputVideoHeight = this.videoCaptureSource.VideoInHeight;
                            this.inputVideoFrameRate = this.videoCaptureSource.VideoInFrameRate;

                            this.videoCaptureSource.InitVideoOutput(this.filterGraph);
                            this.videoPin = this.videoCaptureSource.VideoOutputPin;

                            if (this.Debug_Mode)
                            {
                                this.logger?.Debug(Resources.Resources.Done);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception anywhere in this block is logged with its message. Depending on
                    // where it was thrown, videoPin holds either the earlier pin or the one from
                    // InitVideoOutput.
                    this.logger?.Error(ex.Message, ex);
                }
            }

            // In the IP modes, a missing pin falls back to a free output pin with a video media
            // type on the device filter.
            if (this.Mode == VFVideoCaptureMode.IPPreview || this.Mode == VFVideoCaptureMode.IPCapture)
            {
                if (this.videoPin == null)
                {
                    this.videoPin = this.videoCaptureSource.dsVideoIn.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
                }
            }

            // The fallback tests only the width. If the width is still 0 here, all three values
            // are re-read from videoCaptureSource. This covers HDV, DV and Decklink devices and the IP
            // modes.
            if (this.inputVideoWidth == 0)
            {
                // Because only the width is tested, a nonzero width with a height of 0 leaves both
                // values unchanged.
                this.inputVideoWidth = this.videoCaptureSource.VideoInWidth;
                this.inputVideoHeight = this.videoCaptureSource.VideoInHeight;
                this.inputVideoFrameRate = this.videoCaptureSource.VideoInFrameRate;
            }

            this.logger?.Debug("Add video capture source... Done.");
        }

        /// <summary>
        ///     Add screen capture source to media flow.
        /// </summary>
        private void AddScreenCaptureSource()
        {
            TrackFeature("Screen", "Sources");

            var logger = this.logger;
            if (logger != null)
            {
                logger.Debug("Add screen capture source...");
            }

            // Missing settings are replaced by defaults and an error is logged instead of
            // throwing. The new object is stored in the property, so later reads see it.
            if (Screen_Capture_Source == null)
            {
                var log = this.logger;
                if (log != null)
                {
                    log.Error("Screen_Capture_Source is null! You must fill screen capture properties! Default values will be used!");
                }

                Screen_Capture_Source = new ScreenCaptureSourceSettings();
            }

            // A negative DisplayIndex selects the first screen. The "\\.\DISPLAY" prefix is
            // removed from its DeviceName and the rest is parsed, so "\\.\DISPLAY1" gives 1. Any
            // other text left in the name makes Convert.ToInt32 throw, and that is not caught
            // here. With no screens, the index stays negative.
            if (Screen_Capture_Source.DisplayIndex < 0 && Screen.AllScreens.Length > 0)
            {
                Screen_Capture_Source.DisplayIndex = Convert.ToInt32(Screen.AllScreens[0].DeviceName.Replace(@"\\.\DISPLAY", string.Empty), System.Globalization.CultureInfo.InvariantCulture);
            }

            // The settings are copied field by field, with Left and Top becoming X and Y.
            this.screenSource = new DSScreenSource(this.logger)
            {
                FrameRate = Screen_Capture_Source.FrameRate,
                GrabMouseCursor = Screen_Capture_Source.GrabMouseCursor,
                AllowDesktopDuplicationEngine = Screen_Capture_Source.AllowDesktopDuplicationEngine,
                FullScreen = Screen_Capture_Source.FullScreen,
                DeviceID = Screen_Capture_Source.DisplayIndex,
                Mode = Screen_Capture_Source.Mode,
                WindowHandle = Screen_Capture_Source.WindowHandle,
                X = Screen_Capture_Source.Left,
                Y = Screen_Capture_Source.Top,
                Right = Screen_Capture_Source.Right,
                Bottom = Screen_Capture_Source.Bottom
            };

            if (this.screenSource.Init(this.filterGraph))
            {
                // Update and the pin swap happen only after Init succeeds.
                this.screenSource.Update();

                if (this.videoPin != null)
                {
                    // The COM reference of the earlier pin is released before GetOut overwrites
                    // videoPin, so that reference is not dropped without a release.
                    Marshal.ReleaseComObject(this.videoPin);
                    this.videoPin = null;
                }

                this.screenSource.GetOut(out this.videoPin);
                // The input width, height and frame rate are read from the media format of the new
                // screen pin.
                PinHelper.GetPinVideoInfo(this.videoPin, out this.inputVideoWidth, out this.inputVideoHeight, out this.inputVideoFrameRate);
            }
            else
            {
                // On failure, videoPin and the size fields keep their earlier values.
                var log = this.logger;
                if (log != null)
                {
                    log.Error("Unable to add screen capture source.");
                }
            }

            if (this.logger != null)
            {
                this.logger.Debug("Add screen capture source... Done.");
            }
        }

        /// <summary>
        ///     Add virtual camera sink.
        /// </summary>
        [Localizable(false)]
        private void AddVirtualCameraSink()
        {
            TrackFeature("AddSink", "VirtualCamera");

            // Audio is sent to the sink only when audioOutputPin is not null.
            this.virtualCameraSink = new DSVirtualCameraSink(this.logger)
            {
                AudioEnabled = this.audioOutputPin != null
            };

            // The license key is set after construction and before Init.
            this.virtualCameraSink.LicenseKey = this.Virtual_Camera_Output_LicenseKey;

            // When Init fails, a message box appears only if CustomRedist.Enabled is true.
            // Otherwise the method returns with no log entry. virtualCameraSink stays assigned in
            // both cases.
            if (!this.virtualCameraSink.Init(this.filterGraph))
            {
                if (CustomRedist.Enabled)
                {
                    MessageBox.Show("Virtual Camera is not available for NuGet installation or custom redist. Please install standalone SDK or COM-register VisioForge_Virtual_Camera.ax/VisioForge_Virtual_Camera_x64.ax files.");
                }

                return;
            }

            // A failure in InitIntf also returns without logging, and both pins are left
            // untouched.
            if (!this.virtualCameraSink.InitIntf())
            {
                return;
            }

            // A nonzero result from ConnectVideoIn means failure, and videoPin is kept. On a zero
            // result, this class releases its reference to the pin and clears the field.
            if (this.virtualCameraSink.ConnectVideoIn(this.filterGraph, this.videoPin) != 0)
            {
                var logger = this.logger;
                if (logger != null)
                {
                    logger.Error("Unable to connect virtual camera sink to video output pin.");
                }
            }
            else if (this.videoPin != null)
            {
                Marshal.ReleaseComObject(this.videoPin);
                this.videoPin = null;
            }

            // AudioEnabled was fixed at construction from audioOutputPin, so it shows whether an
            // audio pin existed when the sink was created.
            if (!this.virtualCameraSink.AudioEnabled)
            {
                return;
            }

            // If the audio connection fails, the method returns and audioOutputPin stays as it is.
            if (this.virtualCameraSink.ConnectAudioIn(this.filterGraph, this.audioOutputPin) != 0)
            {
                var logger = this.logger;
                if (logger != null)
                {
                    logger.Error("Unable to connect virtual audio card sink to audio output pin.");
                }

                return;
            }

            // After a successful audio connect, the audio pin is released and cleared in the same
            // way as videoPin above.
            if (this.audioOutputPin != null)
            {
                Marshal.ReleaseComObject(this.audioOutputPin);
                this.audioOutputPin = null;
            }
        }

        /// <summary>
        ///     Gets the default video genres.
        /// </summary>
        /// <returns>
        ///     The default video genres.
        /// </returns>
        public static String[] Tags_GetDefaultVideoGenres()
        {
            // Returns the video genre list from TagLib's Genres class.
            return Genres.Video;
        }

        /// <summary>
        ///     Gets the default audio genres.
        /// </summary>
        /// <returns>
        ///     The default audio genres.
        /// </returns>
        public static String[] Tags_GetDefaultAudioGenres()
        {
            // Returns the audio genre list from TagLib's Genres class.
            return Genres.Audio;
        }
    }
}
