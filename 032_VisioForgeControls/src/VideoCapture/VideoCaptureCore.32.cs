namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Shared;
    using DirectShowLib;
    using VisioForge.Shared.Helpers;
    using Serilog;
    using VisioForge.Tools.TagLib;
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

            this.ay3sxBWpDT?.Debug("Add video capture source...");

            // Width, height and frame rate are reset to 0 because the check further down treats a
            // zero width as "not read yet". Stale values from an earlier source would skip that
            // fallback.
            this.ynw9WhMvSK = 0;
            this.Gcd9iIawR8 = 0;
            this.lZI9pNa8JB = 0;

            // The previous source is stopped and disposed before a new one is built. A failure
            // here is logged, not thrown, and setup continues.
            if (this.HdJMENTZx2 != null)
            {
                try
                {
                    this.HdJMENTZx2.Stop();
                    this.HdJMENTZx2.Dispose();
                    this.HdJMENTZx2 = null;
                }
                catch (Exception ex)
                {
                    this.ay3sxBWpDT?.Error(ex.ToString(), ex);
                }
            }

            // RGB24 with direct capture off is the default for every output format not listed
            // below. Each of the six listed formats switches direct capture on.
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

            this.dymMfvlXCK = new DSVideoCaptureSource(this.ay3sxBWpDT)
            {
                DevicesProfiles = this.VM09XRRfrT,
                Name = this.Video_CaptureDevice,
                DevicePath = this.Video_CaptureDevice_Path
            };

            // The raw sample grabber is enabled only in VideoPreview mode.
            this.dymMfvlXCK.UseRAWSampleGrabber(this.Mode == VFVideoCaptureMode.VideoPreview);

            this.dymMfvlXCK.DirectCapture = flag;
            this.dymMfvlXCK.DirectCaptureFormat = dformat;
            this.dymMfvlXCK.Filename = this.Output_Filename;
            this.dymMfvlXCK.DVDecVideoRes = this.DV_Decoder_Video_Resolution;
            this.dymMfvlXCK.InternalMPEGEncoder = this.Video_CaptureDevice_InternalMPEGEncoder_Name;
            this.dymMfvlXCK.MPEGAudioDecoder = this.MPEG_Audio_Decoder;
            this.dymMfvlXCK.MPEGVideoDecoder = this.MPEG_Video_Decoder;
            this.dymMfvlXCK.MPEGDemuxer = this.MPEG_Demuxer;
            this.dymMfvlXCK.DecklinkInput = this.Decklink_Input;
            this.dymMfvlXCK.DecklinkInputIREUSA = this.Decklink_Input_IREUSA;
            this.dymMfvlXCK.DecklinkInputSMPTE = this.Decklink_Input_SMPTE;
            this.dymMfvlXCK.DecklinkInputCaptureTimecode = this.Decklink_Input_Capture_Timecode_Source;
            this.dymMfvlXCK.UseClosedCaptions = this.Video_CaptureDevice_UseClosedCaptions;
            this.dymMfvlXCK.VideoRAWSampleGrabber = this.Video_CaptureDevice_UseRAWSampleGrabber;

            this.dymMfvlXCK.OnFilterAdded += this.IOTZpjJAUY;
            this.dymMfvlXCK.OnClosedCaptionsBuffer += this.lQbZi0B2KY;
            this.dymMfvlXCK.OnClosedCaptionsText += this.Rh0ZWtp9CP;
            this.dymMfvlXCK.OnVideoFrameBufferRAW += this.or7y3NOSYd;

            this.dymMfvlXCK.Init(this.fPNMq1sA1s, this.UBfMd25sgQ, out this.KKEMmFf4b2, this.dIX9atoQeq, false, false);

            if (this.Debug_Mode)
            {
                this.ay3sxBWpDT?.Debug(Resources.Video_capture_device_Init___done);
            }

            // Init must run first because it supplies KKEMmFf4b2. The pairs in kpiHcD9txE are
            // routed in list order. The catch sits outside the loop, so one failed route skips all
            // remaining pairs. The error is logged and setup goes on.
            if (this.KKEMmFf4b2 != null && this.kpiHcD9txE.Count > 0)
            {
                try
                {
                    int i = 0;

                    while (i < this.kpiHcD9txE.Count)
                    {
                        this.KKEMmFf4b2.Route(this.kpiHcD9txE[i].OutPin, this.kpiHcD9txE[i].InPin);

                        ++i;
                    }
                }
                catch
                {
                    this.ay3sxBWpDT?.Error(Resources.VideoCaptureCore_AddVideoCaptureSource_Error_routing_crossbar);
                }
            }

            this.dymMfvlXCK.InitDevice(this.fPNMq1sA1s, out this.HnjM7sioYt, this.Video_CaptureDevice_Format, this.eMBMAHJcj4);

            if (this.Debug_Mode)
            {
                this.ay3sxBWpDT?.Debug(Resources.Video_capture_device_InitDevice___done);
            }

            // For direct capture the size is taken right after InitDevice. In preview or capture
            // mode, the format step below can still overwrite it.
            if (this.dymMfvlXCK.DirectCapture)
            {
                this.ynw9WhMvSK = this.dymMfvlXCK.VideoInWidth;
                this.Gcd9iIawR8 = this.dymMfvlXCK.VideoInHeight;
                this.lZI9pNa8JB = this.dymMfvlXCK.VideoInFrameRate;
            }

            this.GBFHeKepRv = this.dymMfvlXCK.VideoOutputPin;
            if (this.Debug_Mode)
            {
                this.ay3sxBWpDT?.Debug(Resources.We_got_video_output_pin);
            }

            // If the device gives no output pin, a decoder is tried. A failure is only logged, so
            // GBFHeKepRv may remain null.
            if (this.GBFHeKepRv == null)
            {
                if (!this.dymMfvlXCK.InitVideoDecoder())
                {
                    this.ay3sxBWpDT?.Error(Resources.Unknown_input_media_format);
                }

                this.GBFHeKepRv = this.dymMfvlXCK.VideoOutputPin;
            }

            this.BogMeXKS1r = this.dymMfvlXCK.dsVideoIn.Filter as IAMCameraControl;

            if (this.Mode == VFVideoCaptureMode.VideoPreview || this.Mode == VFVideoCaptureMode.VideoCapture)
            {
                try
                {
                    if (this.GBFHeKepRv != null)
                    {
                        // The dropped-frames interface is looked up only while WWaMhslTUN is null,
                        // so a value found earlier is kept.
                        if (this.WWaMhslTUN == null)
                        {
                            this.dymMfvlXCK.FindDroppedFramesIntf(this.UBfMd25sgQ, out this.WWaMhslTUN);
                        }

                        // HDV, DV and Decklink devices keep their own format. For these, no format
                        // is applied and the size is not read here.
                        if (this.dymMfvlXCK.DeviceType != VFDeviceType.HDV
                            && this.dymMfvlXCK.DeviceType != VFDeviceType.DV
                            && this.dymMfvlXCK.DeviceType != VFDeviceType.Decklink)
                        {
                            if (this.Debug_Mode)
                            {
                                this.ay3sxBWpDT?.Debug(Resources.Applying_video_format);
                            }

                            // The format is applied before the size and rate are read, so they
                            // reflect the applied format. The output is then set up again and its
                            // pin fetched afresh.
                            this.dymMfvlXCK.ApplyDeviceFormat(this.fPNMq1sA1s, this.Video_CaptureDevice_Format, this.Video_CaptureDevice_Format_UseBest, this.Video_CaptureDevice_FrameRate, this.dIX9atoQeq);

                            this.ynw9WhMvSK = this.dymMfvlXCK.VideoInWidth;
                            this.Gcd9iIawR8 = this.dymMfvlXCK.VideoInHeight;
                            this.lZI9pNa8JB = this.dymMfvlXCK.VideoInFrameRate;

                            this.dymMfvlXCK.InitVideoOutput(this.fPNMq1sA1s);
                            this.GBFHeKepRv = this.dymMfvlXCK.VideoOutputPin;

                            if (this.Debug_Mode)
                            {
                                this.ay3sxBWpDT?.Debug(Resources.Done);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.ay3sxBWpDT?.Error(ex.Message, ex);
                }
            }

            if (this.Mode == VFVideoCaptureMode.IPPreview || this.Mode == VFVideoCaptureMode.IPCapture)
            {
                if (this.GBFHeKepRv == null)
                {
                    // In IP modes without an output pin, the first free video output pin of the
                    // input filter is used.
                    this.GBFHeKepRv = this.dymMfvlXCK.dsVideoIn.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);
                }
            }

            // The fallback tests only the width. If the width is still 0 here, all three values
            // are re-read from dymMfvlXCK. This covers HDV, DV and Decklink devices and the IP
            // modes.
            if (this.ynw9WhMvSK == 0)
            {
                this.ynw9WhMvSK = this.dymMfvlXCK.VideoInWidth;
                this.Gcd9iIawR8 = this.dymMfvlXCK.VideoInHeight;
                this.lZI9pNa8JB = this.dymMfvlXCK.VideoInFrameRate;
            }

            this.ay3sxBWpDT?.Debug("Add video capture source... Done.");
        }

        /// <summary>
        ///     Add screen capture source to media flow.
        /// </summary>
        private void AddScreenCaptureSource()
        {
            TrackFeature("Screen", "Sources");

            var logger = this.ay3sxBWpDT;
            if (logger != null)
            {
                logger.Debug("Add screen capture source...");
            }

            if (Screen_Capture_Source == null)
            {
                var log = this.ay3sxBWpDT;
                if (log != null)
                {
                    log.Error("Screen_Capture_Source is null! You must fill screen capture properties! Default values will be used!");
                }

                // A null setting is replaced with defaults, and the property itself keeps the new
                // object.
                Screen_Capture_Source = new ScreenCaptureSourceSettings();
            }

            if (Screen_Capture_Source.DisplayIndex < 0 && Screen.AllScreens.Length > 0)
            {
                // The index is the digits after the display device prefix, for example
                // "\\.\DISPLAY2" gives 2. This happens only when no index is set and at least one
                // screen exists.
                Screen_Capture_Source.DisplayIndex = Convert.ToInt32(Screen.AllScreens[0].DeviceName.Replace(@"\\.\DISPLAY", string.Empty), System.Globalization.CultureInfo.InvariantCulture);
            }

            this.vXmM6hfWmU = new DSScreenSource(this.ay3sxBWpDT)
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

            if (this.vXmM6hfWmU.Init(this.fPNMq1sA1s))
            {
                this.vXmM6hfWmU.Update();

                // The old pin is released before GetOut overwrites the field, so its COM reference
                // is not left held.
                if (this.GBFHeKepRv != null)
                {
                    Marshal.ReleaseComObject(this.GBFHeKepRv);
                    this.GBFHeKepRv = null;
                }

                this.vXmM6hfWmU.GetOut(out this.GBFHeKepRv);
                // The size and frame rate come from the media type of the new pin.
                PinHelper.GetPinVideoInfo(this.GBFHeKepRv, out this.ynw9WhMvSK, out this.Gcd9iIawR8, out this.lZI9pNa8JB);
            }
            else
            {
                // On failure, GBFHeKepRv and the size fields keep their earlier values.
                var log = this.ay3sxBWpDT;
                if (log != null)
                {
                    log.Error("Unable to add screen capture source.");
                }
            }

            if (this.ay3sxBWpDT != null)
            {
                this.ay3sxBWpDT.Debug("Add screen capture source... Done.");
            }
        }

        /// <summary>
        ///     Add virtual camera sink.
        /// </summary>
        [Localizable(false)]
        private void AddVirtualCameraSink()
        {
            TrackFeature("AddSink", "VirtualCamera");

            // Audio is sent to the sink only when O7Vac7sjBj is not null.
            this.jMPH2I9tKt = new DSVirtualCameraSink(this.ay3sxBWpDT)
            {
                AudioEnabled = this.O7Vac7sjBj != null
            };

            this.jMPH2I9tKt.LicenseKey = this.Virtual_Camera_Output_LicenseKey;

            // If Init fails, the method returns and the video pin stays with this class. A message
            // box appears only for a custom redist.
            if (!this.jMPH2I9tKt.Init(this.fPNMq1sA1s))
            {
                if (CustomRedist.Enabled)
                {
                    MessageBox.Show("Virtual Camera is not available for NuGet installation or custom redist. Please install standalone SDK or COM-register VisioForge_Virtual_Camera.ax/VisioForge_Virtual_Camera_x64.ax files.");
                }

                return;
            }

            if (!this.jMPH2I9tKt.InitIntf())
            {
                return;
            }

            // A connected pin now belongs to the sink, so the reference is released and cleared.
            // If the connection fails, the pin is kept.
            if (this.jMPH2I9tKt.ConnectVideoIn(this.fPNMq1sA1s, this.GBFHeKepRv) != 0)
            {
                var logger = this.ay3sxBWpDT;
                if (logger != null)
                {
                    logger.Error("Unable to connect virtual camera sink to video output pin.");
                }
            }
            else if (this.GBFHeKepRv != null)
            {
                Marshal.ReleaseComObject(this.GBFHeKepRv);
                this.GBFHeKepRv = null;
            }

            if (!this.jMPH2I9tKt.AudioEnabled)
            {
                return;
            }

            // If the audio connection fails, the method returns and O7Vac7sjBj stays as it is.
            if (this.jMPH2I9tKt.ConnectAudioIn(this.fPNMq1sA1s, this.O7Vac7sjBj) != 0)
            {
                var logger = this.ay3sxBWpDT;
                if (logger != null)
                {
                    logger.Error("Unable to connect virtual audio card sink to audio output pin.");
                }

                return;
            }

            if (this.O7Vac7sjBj != null)
            {
                Marshal.ReleaseComObject(this.O7Vac7sjBj);
                this.O7Vac7sjBj = null;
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
            return Genres.Audio;
        }
    }
}
