/*
 * Builds the part of a DirectShow capture graph that carries an HDV camcorder's MPEG-2 stream, and
 * tests an analog decoder for signal lock. BuildCaptureGraphHDV takes a pin of the capture filter
 * and may split it through a tee into a dump filter. It then feeds the stream either to a filter
 * created from a class ID, which ends the build, or to an MPEG demultiplexer. For the
 * demultiplexer, BuildDemuxerOutputsHDV creates or finds video and audio output pins and may chain
 * decoder filters. The fields outputVideoPin and outputAudioPin carry the current end of each
 * branch between these steps, and every filter added subscribes Filter_OnFilterAdded.
 */
#region Usings

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using DirectShowLib;
using DirectShowLib.BDA;
using VisioForge.MediaFramework.Helpers;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Types;

#endregion

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// DSVideoCaptureSource class. Provides basic methods for video capture sources handling.
    /// </summary>
    public partial class DSVideoCaptureSource : IDisposable
    {
        /// <summary>
        /// Build video part of capture graph for HDV camcorder.
        /// </summary>
        /// <param name="fBuilder">Graph builder.</param>
        /// <param name="fBaseControl">Media control interface.</param>
        /// <returns>Returns true if operation succeeded.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool BuildCaptureGraphHDV(IFilterGraph2 fBuilder, IMediaControl fBaseControl)
        {
            // The capture filter is the source of every pin used below; without it nothing can be
            // built, so the method logs and returns false.
            if (this.videoInFilter == null)
            {
                NLog.Logger logger = classLogger;
                if (logger != null)
                {
                    logger.Error("FVideoIn object is null!");
                }

                return false;
            }

            // Releases any pin left from an earlier build before the field is overwritten, so the
            // earlier COM reference is not kept.
            if (this.outputVideoPin != null)
            {
                Marshal.ReleaseComObject(this.outputVideoPin);
                this.outputVideoPin = null;
            }

            // The pin taken here starts the stream. Each later stage replaces outputVideoPin with
            // the output of the filter it connects, so the field names the current end of the
            // chain.
            this.outputVideoPin = (IPin)DirectShowUtils.GetPin(this.videoInFilter.Filter);

            // The tee and dump stage is added only when capture mode, direct capture and the MP2G2
            // direct format all hold, and only for the device types or subtype tested next. Other
            // cases connect the capture pin straight to the next filter.
            if (this.VideoCaptureMode && this.DirectCapture && this.DirectCaptureFormat == VFDirectCaptureFormat.MP2G2)
            {
                if (this.DeviceType == VFDeviceType.QT_DV || this.DeviceType == VFDeviceType.VFIN3_LITE || this.DeviceSubtype == VFDeviceSubtype.FacevisionFR1802)
                {
                    this.videoTee = new DSInfTee();
                    this.videoTee.OnFilterAdded += this.Filter_OnFilterAdded;
                    this.videoTee.Name = "MPEG Inf Tee";

                    // Init with the graph comes before ConnectDirectIn, which links the capture
                    // pin to the tee input. A failed connection is logged and the build goes on.
                    this.videoTee.Init(fBuilder);

                    if (this.videoTee.ConnectDirectIn(fBuilder, this.outputVideoPin) != 0)
                    {
                        NLog.Logger logger = classLogger;
                        if (logger != null)
                        {
                            logger.Error("Unable to connect MPEG Inf Tee to HDV camcorder.");
                        }
                    }

                    // The dump filter is given the capture Filename and is fed from one tee
                    // output, while another tee output continues to the demultiplexer.
                    this.dumpFilter = new DSDump();
                    this.dumpFilter.OnFilterAdded += this.Filter_OnFilterAdded;
                    Win32.SetFilterName(this.dumpFilter, "Dump");
                    this.dumpFilter.Init(fBuilder);
                    this.dumpFilter.Filename = this.Filename;

                    // GetOut yields the tee output wired to the dump filter. Its local reference
                    // is released once the connection attempt is done.
                    this.videoTee.GetOut(out var outpin);

                    if (this.dumpFilter.ConnectDirectIn(fBuilder, outpin) != 0)
                    {
                        NLog.Logger logger = classLogger;
                        if (logger != null)
                        {
                            logger.Error("Unable to connect Dump filter to MPEG Inf Tee.");
                        }
                    }

                    if (outpin != null)
                    {
                        Marshal.ReleaseComObject(outpin);
                    }

                    this.outputVideoPin = null;
                    // Tee output pin 2 becomes the new stream end, so the next filter is fed from
                    // the tee rather than from the capture pin.
                    this.videoTee.GetOutPin(2, out this.outputVideoPin);
                }
            }

            // Ordinal comparison of the upper-cased name: the branch is taken only when the name
            // is equal to "FV TOUCHCAM N1". Other names use the MPEG demultiplexer branch.
            if (string.Compare(this.Name.ToUpper(), "FV TOUCHCAM N1", StringComparison.Ordinal) == 0)
            {
                // for external FaceVision mpeg demuxers
                this.classIdDemuxFilter = new DSBaseFilter();
                this.classIdDemuxFilter.OnFilterAdded += this.Filter_OnFilterAdded;
                Win32.SetFilterName(this.classIdDemuxFilter, "FaceVision MPEG Demuxer (QIC1802 Demux)");

                // The filter is created from a fixed class ID. If it cannot be created the whole
                // build fails, while a failed connection after it is only logged.
                if (!this.classIdDemuxFilter.InitCLSID(fBuilder, new DSFilterInitInfo(new Guid("CD68278E-B5DD-49CC-A9C1-69C5E025D63E"), "FaceVision MPEG Demuxer (QIC1802 Demux)")))
                {
                    NLog.Logger logger = classLogger;
                    if (logger != null)
                    {
                        logger.Error("Unable to init FaceVision MPEG Demuxer (QIC1802 Demux)");
                    }

                    return false;
                }

                // The capture or tee pin is linked to this filter's input. A failure is only
                // logged, and the branch still returns true.
                if (this.classIdDemuxFilter.ConnectDirectIn(fBuilder, this.outputVideoPin) != 0)
                {
                    NLog.Logger logger = classLogger;
                    if (logger != null)
                    {
                        logger.Error("Unable to connect FaceVision MPEG Demuxer (QIC1802 Demux)");
                    }
                }

                // The upstream pin is released once the connection attempt is done, and GetOut
                // then stores this filter's output pin in the same field.
                if (this.outputVideoPin != null)
                {
                    Marshal.ReleaseComObject(this.outputVideoPin);
                    this.outputVideoPin = null;
                }

                this.classIdDemuxFilter.GetOut(out this.outputVideoPin);

                // GetPinVideoInfo fills width, height and frame rate from the output pin's format.
                // The next two lines replace width and height with 1280 by 720, so only the frame
                // rate read here survives.
                PinHelper.GetPinVideoInfo(this.outputVideoPin, out this.videoInputWidth, out this.videoInputHeight, out this.videoInputFrameRate);

                this.videoInputWidth = 1280; // frame size for FaceVision
                this.videoInputHeight = 720; // frame size for FaceVision

                // This branch returns before the demultiplexer code and BuildDemuxerOutputsHDV, so
                // no audio pin is set up here.
                return true;
            }
            else
            {
                // A non-empty MPEGDemuxer selects a specific demultiplexer by that name. Otherwise
                // the name "MPEG Demultiplexer" is set before InitCat.
                this.mpegDemux = new DSMPEGDemux();
                this.mpegDemux.OnFilterAdded += this.Filter_OnFilterAdded;

                if (!string.IsNullOrEmpty(this.MPEGDemuxer))
                {
                    Win32.SetFilterName(this.mpegDemux, this.MPEGDemuxer);

                    if (!this.mpegDemux.InitCat(fBuilder))
                    {
                        NLog.Logger logger = classLogger;
                        if (logger != null)
                        {
                            logger.Error(string.Format("Unable to init {0}.", this.MPEGDemuxer));
                        }

                        return false;
                    }
                }
                else
                {
                    Win32.SetFilterName(this.mpegDemux, "MPEG Demultiplexer");

                    if (!this.mpegDemux.InitCat(fBuilder))
                    {
                        NLog.Logger logger = classLogger;
                        if (logger != null)
                        {
                            logger.Error("Unable to init MPEG-2 Demultiplexor.");
                        }

                        return false;
                    }

                    // Only the default path requires the interface, because BuildDemuxerOutputsHDV
                    // creates its pins through mpegDemux.Intf when no custom name is set. A custom
                    // demultiplexer is searched for existing pins instead.
                    if (!this.mpegDemux.IntfAvailable)
                    {
                        NLog.Logger logger = classLogger;
                        if (logger != null)
                        {
                            logger.Error("Unable to get MPEG-2 Demultiplexor interface.");
                        }

                        return false;
                    }
                }
            }

            // This runs after the MPEG demultiplexer branch. A failed connection is logged only,
            // and the build still goes on to create and map the demultiplexer outputs.
            if (this.mpegDemux.ConnectDirectIn(fBuilder, this.outputVideoPin) != 0)
            {
                NLog.Logger logger = classLogger;
                if (logger != null)
                {
                    logger.Error("Unable to connect MPEG-2 Demultiplexor (HDV).");
                }
            }

            // Once the pin is linked to the demultiplexer input, the field's reference is released
            // and cleared. BuildDemuxerOutputsHDV then fills it with a demultiplexer output.
            if (this.outputVideoPin != null)
            {
                Marshal.ReleaseComObject(this.outputVideoPin);
                this.outputVideoPin = null;
            }

            // The result of this call is not checked; this method returns true once it gets here.
            this.BuildDemuxerOutputsHDV(fBuilder, fBaseControl);

            return true;
        }

        /// <summary>
        /// Sets up the demultiplexer outputs and optional decoders. With the default demultiplexer
        /// it creates one video and one audio output pin with fixed formats and maps one PID to
        /// each. With a custom one it looks up existing output pins by media type. It then connects
        /// decoders where configured and leaves outputVideoPin and outputAudioPin at the furthest
        /// connected point. It returns false only for a null graph, a missing demultiplexer
        /// interface or a video pin without IMPEG2PIDMap; otherwise it returns true, even after a
        /// logged exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool BuildDemuxerOutputsHDV(IFilterGraph2 fBuilder, IMediaControl fBaseControl)
        {
            if (fBuilder == null)
            {
                return false;
            }

            int hr;
            IMPEG2PIDMap mapVideo = null;
            IMPEG2PIDMap mapAudio = null;
            IPin pinOut = null;

            // These structures describe the fixed formats given to the default demultiplexer's
            // output pins. They are filled only on that path.
            MPEG1WaveFormat mpegFormat = new MPEG1WaveFormat();
            AMMediaType audioOutType = new AMMediaType();
            AMMediaType videoOutType = new AMMediaType();

            MPEG2VideoInfo vidInfo;

            // These values replace any frame size set earlier in the build.
            this.videoInputWidth = 1440;
            this.videoInputHeight = 1080;

            // The same test chose the demultiplexer in BuildCaptureGraphHDV, so both methods agree
            // on which path was built.
            bool useCustomDemuxer = !string.IsNullOrEmpty(MPEGDemuxer);

            try
            {
                if (!useCustomDemuxer)
                {
                    if (!this.mpegDemux.IntfAvailable)
                    {
                        return false;
                    }

                    // Both fields are cleared before CreateOutputPin writes new pins into them.
                    this.outputVideoPin = null;
                    this.outputAudioPin = null;

                    mpegFormat.wfx = new WaveFormatEx();

                    mpegFormat.wfx.wFormatTag = 80;
                    mpegFormat.wfx.nChannels = 2;
                    mpegFormat.wfx.nSamplesPerSec = 48000;
                    // The average byte rate follows the header bitrate: 256000 bits per second
                    // divided by 8 gives 32000 bytes per second.
                    mpegFormat.wfx.nAvgBytesPerSec = 32000;
                    mpegFormat.wfx.wBitsPerSample = 0;
                    mpegFormat.wfx.cbSize = 22;
                    mpegFormat.wfx.nBlockAlign = 768;

                    // The header fields describe Layer II stereo at 256000 bits per second,
                    // matching nAvgBytesPerSec above.
                    mpegFormat.fwHeadLayer = AcmMpegHeadLayer.Layer2;
                    mpegFormat.dwHeadBitrate = 256000;
                    mpegFormat.fwHeadMode = AcmMpegHeadMode.Stereo;
                    mpegFormat.fwHeadModeExt = 1;
                    mpegFormat.wHeadEmphasis = 1;
                    mpegFormat.fwHeadFlags = 0;
                    mpegFormat.dwPTSLow = 0;
                    mpegFormat.dwPTSHigh = 0;

                    // The audio media type declares MPEG-1 payload with a WaveEx format block.
                    // formatSize and the allocation both use the size of MPEG1WaveFormat, and
                    // StructureToPtr copies the filled structure into that unmanaged block.
                    audioOutType.majorType = MediaType.Audio;
                    audioOutType.subType = MediaSubType.MPEG1Payload;
                    audioOutType.formatType = FormatType.WaveEx;
                    audioOutType.fixedSizeSamples = true;
                    audioOutType.temporalCompression = false;
                    audioOutType.sampleSize = 0;
                    audioOutType.formatSize = Marshal.SizeOf(typeof(MPEG1WaveFormat));
                    audioOutType.formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(mpegFormat));
                    Marshal.StructureToPtr(mpegFormat, audioOutType.formatPtr, true);

                    videoOutType.majorType = MediaType.Video;
                    videoOutType.subType = MediaSubType.Mpeg2Video;
                    videoOutType.formatType = FormatType.Mpeg2Video;

                    // sizeof(MPEG2VideoInfo) is set and allocated here. The vidInfo write below
                    // fills this same block.
                    int videoHDRSize = Marshal.SizeOf(typeof(MPEG2VideoInfo));
                    videoOutType.formatSize = videoHDRSize;
                    videoOutType.formatPtr = Marshal.AllocCoTaskMem(videoOutType.formatSize);

                    // The source rectangle and bitmap size are both 1440 by 1080, the same as the
                    // width and height set at the top of the method.
                    vidInfo = new MPEG2VideoInfo();
                    DsRect rectSrc = new DsRect();
                    // assume source rect and dest rect are the same

                    rectSrc.Left = 0;
                    rectSrc.Top = 0;
                    rectSrc.Right = 1440;
                    rectSrc.Bottom = 1080;

                    vidInfo.HDR = new VideoInfoHeader2();
                    vidInfo.HDR.SrcRect = rectSrc;
                    vidInfo.HDR.BitRate = 4000000; // def. value
                    // AvgTimePerFrame is in 100-nanosecond units: 10,000,000 / 333667 is about
                    // 29.97 frames per second.
                    vidInfo.HDR.AvgTimePerFrame = 333667; // 29.97 fps
                    vidInfo.HDR.BmiHeader = new BitmapInfoHeader();
                    vidInfo.HDR.BmiHeader.Size = Marshal.SizeOf(typeof(BitmapInfoHeader));
                    vidInfo.HDR.BmiHeader.Width = 1440;
                    vidInfo.HDR.BmiHeader.Height = 1080;
                    // The stored frame is 1440 by 1080, a 4:3 ratio, but the picture aspect ratio
                    // is set to 16:9, so the picture is shown wider than its stored pixel grid.
                    vidInfo.HDR.PictAspectRatioX = 16;
                    vidInfo.HDR.PictAspectRatioY = 9;

                    vidInfo.Level = 2;
                    vidInfo.Profile = 2;
                    vidInfo.SequenceHeaderSize = 1; // 1-byte fake header
                    vidInfo.SequenceHeader = 0;

                    // The structure is written into the block allocated above, and the video media
                    // type is then passed to CreateOutputPin.
                    Marshal.StructureToPtr(vidInfo, videoOutType.formatPtr, true);

                    // A failed pin creation is only logged. If no pin is returned, the cast below
                    // yields null and the method returns false.
                    hr = this.mpegDemux.Intf.CreateOutputPin(videoOutType, "Video", out this.outputVideoPin);
                    if (hr != 0)
                    {
                        NLog.Logger logger = classLogger;
                        if (logger != null)
                        {
                            logger.Error("Unable to create video output pin (HDV).");
                        }
                    }

                    mapVideo = this.outputVideoPin as IMPEG2PIDMap;
                    if (mapVideo == null)
                    {
                        NLog.Logger logger = classLogger;
                        if (logger != null)
                        {
                            logger.Error("Unable to get IMPEG2PIDMap interface (HDV).");
                        }

                        return false;
                    }

                    int[] paintabsVideo = new int[1];
                    paintabsVideo[0] = 2064;

                    // MapPID is given a count of 1, the one-element array above and
                    // ElementaryStream content. A failed map is logged and the build continues.
                    hr = mapVideo.MapPID(1, paintabsVideo, MediaSampleContent.ElementaryStream);
                    if (hr != 0)
                    {
                        NLog.Logger logger = classLogger;
                        if (logger != null)
                        {
                            logger.Error("Unable to map video stream to pin (HDV).");
                        }
                    }

                    // audio
                    hr = this.mpegDemux.Intf.CreateOutputPin(audioOutType, "Audio", out this.outputAudioPin);
                    // Unlike the video path, audio failures never end the method. A missing pin or
                    // missing IMPEG2PIDMap gives hr = -1 below and is only logged.
                    if (hr != 0)
                    {
                        NLog.Logger logger = classLogger;
                        if (logger != null)
                        {
                            logger.Error("Unable to create audio output pin (HDV).");
                        }
                    }

                    int[] paintabsAudio = new int[1];
                    paintabsAudio[0] = 2068;

                    mapAudio = this.outputAudioPin as IMPEG2PIDMap;
                    hr = mapAudio != null ? mapAudio.MapPID(1, paintabsAudio, MediaSampleContent.ElementaryStream) : -1;
                    if (hr != 0)
                    {
                        NLog.Logger logger = classLogger;
                        if (logger != null)
                        {
                            logger.Error("Unable to map audio stream to pin (HDV).");
                        }
                    }
                }
                else
                {
                    // Only for a custom demultiplexer whose name contains this text, the graph is
                    // run for two seconds and then stopped before its output pins are looked up.
                    // Other custom demultiplexers are searched at once.
                    if (this.MPEGDemuxer.Contains("Elecard MPEG Push Demultiplexer"))
                    {
                        NLog.Logger logger = classLogger;
                        if (logger != null)
                        {
                            logger.Debug("Elecard MPEG Push Demultiplexer special mode used.");
                        }

                        // Run and StopWhenReady return HRESULTs that are logged in hex and not
                        // acted on.
                        hr = fBaseControl.Run();

                        logger = classLogger;
                        if (logger != null)
                        {
                            logger.Debug("Elecard MPEG Push Demultiplexer: Run graph:" + hr.ToString("x8"));
                        }

                        Thread.Sleep(2000);

                        hr = fBaseControl.StopWhenReady();

                        logger = classLogger;
                        if (logger != null)
                        {
                            logger.Debug("Elecard MPEG Push Demultiplexer: Stop graph:" + hr.ToString("x8"));
                        }
                    }

                    // The custom path finds pins by media type rather than creating them. A
                    // missing pin is logged and left null for the decoder stage.
                    this.outputVideoPin = this.mpegDemux.GetFreePinByMediaType(PinDirection.Output, MediaType.Video);

                    if (this.outputVideoPin == null)
                    {
                        NLog.Logger logger = classLogger;
                        if (logger != null)
                        {
                            logger.Error("Unable to get video output pin of custom MPEG-2 demuxer.");
                        }
                    }

                    this.outputAudioPin = (IPin)DirectShowUtils.GetPin(this.mpegDemux, PinDirection.Output, MediaType.Audio);
                    if (this.outputAudioPin == null)
                    {
                        NLog.Logger logger = classLogger;
                        if (logger != null)
                        {
                            logger.Error("Unable to get audio output pin of custom MPEG-2 demuxer.");
                        }
                    }
                }

                // connect additional filters for MPEG
                Helpers.DSHelper.GetWin7CodecsStatus(out var useMicrosoftMPEG2Video, out var useMicrosoftAC3Audio);

                // "(Default)" is turned into an empty string, so the IsNullOrEmpty tests below
                // treat it as no decoder chosen.
                if (this.MPEGVideoDecoder != null && this.MPEGVideoDecoder.Equals("(Default)"))
                {
                    this.MPEGVideoDecoder = string.Empty;
                }

                if (this.MPEGAudioDecoder != null && this.MPEGAudioDecoder == "(Default)")
                {
                    this.MPEGAudioDecoder = string.Empty;
                }

                // A video decoder is added when a name is set or when GetWin7CodecsStatus reports
                // the system MPEG-2 video decoder as usable. A named decoder is initialised by
                // name; otherwise the filter is created from a fixed init constant.
                if (!string.IsNullOrEmpty(this.MPEGVideoDecoder) || useMicrosoftMPEG2Video)
                {
                    this.videoDecoderFilter = new DSCatFilter();
                    this.videoDecoderFilter.FilterCategory = FilterCategory.LegacyAmFilterCategory;
                    this.videoDecoderFilter.OnFilterAdded += this.Filter_OnFilterAdded;
                    if (!string.IsNullOrEmpty(this.MPEGVideoDecoder))
                    {
                        this.videoDecoderFilter.Name = this.MPEGVideoDecoder;
                        this.videoDecoderFilter.Init(fBuilder);
                    }
                    else
                    {
                        this.videoDecoderFilter.InitCLSID(fBuilder, DSFilterInitInfoConsts.MSWin7DTVVideoDecoder);
                    }

                    // The input pin is found by video media type first, with input pin 1 as the
                    // fallback.
                    pinOut = (IPin)DirectShowUtils.GetPin(this.videoDecoderFilter, PinDirection.Input, MediaType.Video);
                    if (pinOut == null)
                    {
                        this.videoDecoderFilter.GetInPin(1, out pinOut);
                    }

                    // ConnectDirect tries a link with no intermediate filters; if it fails,
                    // Connect may insert other filters between the pins. Neither result decides
                    // what follows; the connection test below does.
                    hr = fBuilder.ConnectDirect(this.outputVideoPin, pinOut, null);
                    if (hr != 0)
                    {
                        fBuilder.Connect(this.outputVideoPin, pinOut);
                    }

                    // When the demultiplexer pin is connected, its reference is released and the
                    // decoder's video output becomes the stream end. Otherwise the demultiplexer
                    // pin stays as the video output.
                    if (PinHelper.PinConnected(this.outputVideoPin))
                    {
                        if (this.outputVideoPin != null)
                        {
                            Marshal.ReleaseComObject(this.outputVideoPin);
                        }

                        this.outputVideoPin = (IPin)DirectShowUtils.GetPin(this.videoDecoderFilter, PinDirection.Output, MediaType.Video);
                    }
                }

                // An audio decoder is added only when a name is set; no fallback decoder is
                // created for audio.
                if (!string.IsNullOrEmpty(this.MPEGAudioDecoder))
                {
                    this.audioDecoderFilter = new DSCatFilter();
                    this.audioDecoderFilter.FilterCategory = FilterCategory.LegacyAmFilterCategory;
                    this.audioDecoderFilter.OnFilterAdded += this.Filter_OnFilterAdded;
                    Win32.SetFilterName(this.audioDecoderFilter, this.MPEGAudioDecoder);
                    this.audioDecoderFilter.Init(fBuilder);

                    // Same order as video: the input pin is found by audio media type with pin 1
                    // as fallback, then a direct connection is tried with Connect as fallback.
                    pinOut = (IPin)DirectShowUtils.GetPin(this.audioDecoderFilter, PinDirection.Input, MediaType.Audio);
                    if (pinOut == null)
                    {
                        this.audioDecoderFilter.GetInPin(1, out pinOut);
                    }

                    hr = fBuilder.ConnectDirect(this.outputAudioPin, pinOut, null);
                    if (hr != 0)
                    {
                        fBuilder.Connect(this.outputAudioPin, pinOut);
                    }

                    // The audio pin is replaced by the decoder output only when this test shows
                    // the demultiplexer pin as connected. An unconnected pin stays as the audio
                    // output.
                    if (PinHelper.PinConnected(this.outputAudioPin))
                    {
                        this.outputAudioPin = null;
                        this.outputAudioPin = this.audioDecoderFilter.GetFreePinByMediaType(PinDirection.Output, MediaType.Audio);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and the method still returns true, with the pins left as
                // they were when it was thrown.
                NLog.Logger logger = classLogger;
                if (logger != null)
                {
                    logger.Error(ex.ToString(), ex);
                }
            }
            finally
            {
                // pinOut holds the decoder input pin from the last decoder block that ran. It is
                // released here whether or not an exception occurred.
                if (pinOut != null)
                {
                    Marshal.ReleaseComObject(pinOut);
                }
            }

            return true;
        }

        /// <summary>
        /// Check if the signal is present (used only for video digitizers)
        /// </summary>
        /// <returns>True if the horizontal sync is locked.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SignalPresent()
        {
            // Without the capture filter there is nothing to query, so this is reported as no
            // signal.
            if (this.videoInFilter == null)
            {
                NLog.Logger logger = classLogger;
                if (logger != null)
                {
                    logger.Error("FVideoIn object is null!");
                }

                return false;
            }

            try
            {
                // A filter that does not expose IAMAnalogVideoDecoder returns false.
                var decoder = this.videoInFilter.Filter as IAMAnalogVideoDecoder;
                if (decoder == null)
                {
                    return false;
                }

                // The HRESULT from get_HorizontalLocked is not checked; only the locked flag is
                // returned.
                decoder.get_HorizontalLocked(out var hlock);
                return hlock;
            }
            catch
            {
                // Any exception while querying is treated as no signal.
                return false;
            }
        }
    }
}
