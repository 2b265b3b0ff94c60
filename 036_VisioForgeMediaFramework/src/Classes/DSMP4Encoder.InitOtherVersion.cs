/*
 * Builds the DirectShow encoding chain for MP4/M4A output, either directly in the caller's graph
 * or, when UseBridge is set, in a second graph fed through bridge sink and source filters. In the
 * bridge path the sinks join the main graph and take the upstream video and audio pins. Matching
 * sources in the second graph then hand the streams to the encoders, with video forced to YUY2 at
 * the upstream frame size. Both paths then call Apply, connect the encoders to the muxer and, only
 * when encryption is on, connect the muxer to a file writer. The remaining methods rename the
 * muxer's output file and copy stored settings into the muxer and Intel H.264 encoder
 * configuration interfaces.
 */
using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// MP4/M4A output with AAC and H.264 encoding.
    /// </summary>
    public sealed partial class DSMP4Encoder : Shared.Classes.DSMostSimpleBaseFilter, Shared.Classes.IVFAVEncoder
    {
        /// <summary>
        /// Initializes filters.
        /// </summary>
        /// <param name="sharedFilterGraph">IFilterGraph</param>
        private void InitFilters(IFilterGraph2 sharedFilterGraph)
        {
        }

        /// <summary>
        /// Initializes the MP4 output.
        /// </summary>
        /// <param name="filterGraphMain">Main graph instance.</param>
        /// <param name="videoPin">Video pin.</param>
        /// <param name="audioPin">Audio pin.</param>
        /// <returns>Returns true if success.</returns>
        public bool Init(IFilterGraph2 filterGraphMain, IPin videoPin, IPin audioPin)
        {
            Logger?.Debug("Init MP4/M4A output");

            // graphBuilderIn is the graph that holds the muxer, encoders and file writer: the
            // private bridge graph when UseBridge is set, otherwise the caller's graph.
            IFilterGraph2 graphBuilderIn;
            if (UseBridge)
            {
                if (VideoEnabled)
                {
                    // Bridge sinks go into the main graph so they can receive the upstream pins; a
                    // failed add is only logged and the rest of Init still runs.
                    GMFVideoEncSink = new DSBaseFilter(Logger);

                    if (!GMFVideoEncSink.InitCLSID(filterGraphMain, DSFilterInitInfoConsts.VFBridgeVideoSink))
                    {
                        if (Logger != null)
                        {
                            Logger.Error("MP4: Unable add bridge video sink.");
                        }
                    }
                    else
                    {
                        var gmfVsink = GMFVideoEncSink.Filter as IVFVirtualCamera;

                        if (gmfVsink != null)
                        {
                            // Every bridge sink and source in this method gets instance '0'
                            // through the same interface, but only if its filter exposes
                            // IVFVirtualCamera.
                            gmfVsink.set_instance('0');
                        }
                    }
                }

                if (AudioEnabled)
                {
                    GMFAudioEncSink = new DSBaseFilter(Logger);

                    if (!GMFAudioEncSink.InitCLSID(filterGraphMain, DSFilterInitInfoConsts.VFBridgeAudioSink))
                    {
                        if (Logger != null)
                        {
                            Logger.Error("MP4: Unable add bridge audio sink.");
                        }
                    }
                    else
                    {
                        var gmfAsink = GMFAudioEncSink.Filter as IVFVirtualCamera;

                        if (gmfAsink != null)
                        {
                            gmfAsink.set_instance('0');
                        }
                    }
                }

                // The second graph gets its own capture graph builder and media control, both kept
                // in fields; neither is used again inside Init.
                GMFGraph = new FilterGraph() as IFilterGraph2;
                GMFCaptureGraphBuilder = new CaptureGraphBuilder2() as ICaptureGraphBuilder2;
                GMFCaptureGraphBuilder.SetFiltergraph(GMFGraph);
                GMFMediaControl = GMFGraph as IMediaControl;

                graphBuilderIn = GMFGraph;
            }
            else
            {
                graphBuilderIn = filterGraphMain;
            }

            // InitVideoEncoder is not called in this branch; ConnectVideoIn receives the upstream
            // pin by reference, while audio has its encoder created before ConnectAudioIn.
            if (!UseBridge)
            {
                InitMuxer(graphBuilderIn);

                if (VideoEnabled)
                {
                    ConnectVideoIn(filterGraphMain, ref videoPin);
                }

                if (AudioEnabled)
                {
                    InitAudioEncoder(graphBuilderIn);
                    ConnectAudioIn(filterGraphMain, audioPin);
                }
            }
            else
            {
                // In bridge mode the muxer and both encoders are created in the second graph up
                // front, even for a disabled stream.
                InitMuxer(graphBuilderIn);
                InitVideoEncoder(graphBuilderIn);
                InitAudioEncoder(graphBuilderIn);

                VideoInfoHeader videoInfoHeader = null;

                if (VideoEnabled)
                {
                    // The upstream video header is read before the sink connects, and its width
                    // and height are reused below to set the bridge source format; if it stays
                    // null, the video source is left unconnected.
                    PinHelper.GetPinVideoInfo(videoPin, out videoInfoHeader);

                    // ConnectInX is given input 1 and the upstream pin; any nonzero result is
                    // logged and setup continues.
                    int hr = GMFVideoEncSink.ConnectInX(filterGraphMain, 1, videoPin);
                    if (hr != 0)
                    {
                        if (Logger != null)
                        {
                            Logger.Error("MP4: Unable to connect GMF bridge to video output pin.");
                        }
                    }
                }

                if (AudioEnabled)
                {
                    int hr = GMFAudioEncSink.ConnectInX(filterGraphMain, 1, audioPin);
                    if (hr != 0)
                    {
                        if (Logger != null)
                        {
                            Logger.Error("MP4: Unable to connect GMF bridge to audio output pin.");
                        }
                    }
                }

                if (VideoEnabled)
                {
                    GMFVideoSource = new DSBaseFilter(Logger);

                    if (!GMFVideoSource.InitCLSID(GMFGraph, DSFilterInitInfoConsts.VFBridgeVideoSource))
                    {
                        if (Logger != null)
                        {
                            Logger.Error("MP4: Unable add bridge video source.");
                        }
                    }
                    else
                    {
                        var GMFSource = GMFVideoSource.Filter as IVFVirtualCamera;

                        if (GMFSource != null)
                        {
                            GMFSource.set_instance('0');
                        }
                    }

                    var videoOutPin = FilterHelper.GetFreePinWithMediaType(GMFVideoSource.Filter, PinDirection.Output, MediaType.Video, Logger);

                    // Either a missing free video output on the bridge source or a missing
                    // upstream header skips format setup and the encoder link for video.
                    if (videoOutPin == null || videoInfoHeader == null)
                    {
                        if (Logger != null)
                        {
                            Logger.Error("MP4: Unable to get video output pin from bridge.");
                        }
                    }
                    else
                    {
                        var enumMediaType = new VFEnumMediaType(videoOutPin);
                        // The first media type the bridge output offers serves as a template; only
                        // its sample size, subtype and format block are changed.
                        var mediaType = enumMediaType.Items(0);
                        var streamConfig = videoOutPin as IAMStreamConfig;

                        videoInfoHeader.BmiHeader.BitCount = 16;
                        videoInfoHeader.BmiHeader.Compression = 844715353u; // YUY2
                        // Two bytes per pixel match the 16-bit count, so a 640x480 frame gives
                        // 614400 bytes.
                        videoInfoHeader.BmiHeader.ImageSize = videoInfoHeader.BmiHeader.Width * videoInfoHeader.BmiHeader.Height * 2;
                        mediaType.sampleSize = videoInfoHeader.BmiHeader.ImageSize;
                        mediaType.subType = MediaSubType.YUY2;
                        // The edited header is written back into the template's existing format
                        // block, which must be at least as large as a VideoInfoHeader.
                        Marshal.StructureToPtr(videoInfoHeader, mediaType.formatPtr, true);

                        if (streamConfig != null)
                        {
                            // SetFormat runs only if the pin exposes IAMStreamConfig; a failure is
                            // logged with the HRESULT in eight-digit hex.
                            int hr = streamConfig.SetFormat(mediaType);
                            if (hr != 0)
                            {
                                if (Logger != null)
                                {
                                    Logger.Error("MP4 bridge error. Unable to set video format: " + hr.ToString("x8"));
                                }
                            }
                        }

                        enumMediaType.Dispose();

                        // The pin is passed by reference, so the release below acts on whatever
                        // reference ConnectVideoIn leaves in videoOutPin.
                        ConnectVideoIn(GMFGraph, ref videoOutPin);

                        Marshal.ReleaseComObject(videoOutPin);
                    }
                }

                if (AudioEnabled)
                {
                    GMFAudioSource = new DSBaseFilter(Logger);

                    if (!GMFAudioSource.InitCLSID(GMFGraph, DSFilterInitInfoConsts.VFBridgeAudioSource))
                    {
                        if (Logger != null)
                        {
                            Logger.Error("MP4: Unable add bridge audio source.");
                        }
                    }
                    else
                    {
                        var GMFaSource = GMFAudioSource.Filter as IVFVirtualCamera;

                        if (GMFaSource != null)
                        {
                            GMFaSource.set_instance('0');
                        }
                    }

                    // Unlike video, the audio source keeps the format its bridge pin offers; no
                    // SetFormat is done for it.
                    var audioOutPin = FilterHelper.GetFreePinWithMediaType(GMFAudioSource.Filter, PinDirection.Output, MediaType.Audio, Logger);

                    if (audioOutPin == null)
                    {
                        if (Logger != null)
                        {
                            Logger.Error("MP4: Unable to get video audio pin from bridge.");
                        }
                    }
                    else
                    {
                        ConnectAudioIn(GMFGraph, audioOutPin);

                        Marshal.ReleaseComObject(audioOutPin);
                    }
                }
            }

            // Apply runs after the filters above are set up and before any muxer connection is
            // made.
            Apply();

            if (VideoEnabled)
            {
                // This connects inside graphBuilderIn, so in bridge mode the encoder and muxer
                // link stays within the second graph.
                if (dsMuxer.ConnectIn(graphBuilderIn, dsVideoEncoder, false, null) != 0)
                {
                    if (Logger != null)
                    {
                        Logger.Error("Unable to connect mux filter to video encoder.");
                    }
                }
            }

            if (AudioEnabled)
            {
                IPin audioEncoderOutPin;
                // Audio_Use_LAME picks which encoder's output feeds the muxer; the other encoder
                // is not linked to it here.
                if (Audio_Use_LAME)
                {
                    dsLAMEEncoder.GetOut(out audioEncoderOutPin);
                }
                else
                {
                    dsAACEncoder.GetOut(out audioEncoderOutPin);
                }

                // The muxer's next free input is taken after the video link, so when both streams
                // are on, audio lands on a later pin.
                var muxerInPin = dsMuxer.GetFreePin(PinDirection.Input);

                if (graphBuilderIn.Connect(audioEncoderOutPin, muxerInPin) != 0)
                {
                    if (Logger != null)
                    {
                        Logger.Error("Unable to connect muxer to audio encoder.");
                    }
                }

                // Both pins are released after the attempt, whether or not Connect succeeded.
                if (audioEncoderOutPin != null)
                {
                    Marshal.ReleaseComObject(audioEncoderOutPin);
                }

                if (muxerInPin != null)
                {
                    Marshal.ReleaseComObject(muxerInPin);
                }
            }

            // A file writer is linked behind the muxer only when encryption is on; otherwise the
            // muxer output stays unconnected in this method.
            if (Encryption_Enabled)
            {
                dsMuxer.GetOut(out IPin muxerOutPin);

                if (dsFileWriter.ConnectIn(graphBuilderIn, muxerOutPin, false, false, null) != 0)
                {
                    if (Logger != null)
                    {
                        Logger.Error("Unable to connect filewriter to muxer.");
                    }
                }

                if (muxerOutPin != null)
                {
                    Marshal.ReleaseComObject(muxerOutPin);
                }
            }

            // Failures above are only logged, so the result is true in every case.
            return true;
        }

        /// <summary>
        /// Sets the output name on the muxer, trying IFileSinkFilter2 before IFileSinkFilter, and
        /// returns that call's HRESULT; a missing muxer filter, neither interface, or an exception
        /// gives -1.
        /// </summary>
        public int ChangeFilename(string filename)
        {
            try
            {
                if (dsMuxer.Filter != null)
                {
                    var interf2 = dsMuxer.Filter as IFileSinkFilter2;
                    if (interf2 != null)
                    {
                        return interf2.SetFileName(filename, null);
                    }

                    var interf = dsMuxer.Filter as IFileSinkFilter;

                    if (interf != null)
                    {
                        return interf.SetFileName(filename, null);
                    }
                    else
                    {
                        return -1;
                    }
                }
            }
            catch
            {
                return -1;
            }
            return -1;
        }

        /// <summary>
        /// Copies stored muxer options into the MP4 V10 muxer interface; a null interface does
        /// nothing.
        /// </summary>
        private void ApplyMP4V10Settings(IMP4V10MuxerConfig intf)
        {
            if (intf != null)
            {
                // A negative MP4V10Flags means the muxer keeps its own flags.
                if (MP4V10Flags >= 0)
                {
                    intf.SetFlags((uint)MP4V10Flags);
                }

                // Live mode is only ever switched off here; when liveEnabled is true no call is
                // made and the muxer's setting stays as it was.
                if (!liveEnabled)
                {
                    intf.SetLiveDisabled(true);
                }
            }
        }

        /// <summary>
        /// Reads the encoder's current parameters, overwrites the fields held in H264 and writes
        /// them back with SetParams2, so fields not set here keep the encoder's values.
        /// </summary>
        private void ApplyH264SettingsV10(IIntelConfigureVideoEncoder intf)
        {
            if (intf != null)
            {
                intf.GetParams(out var opts);

                opts.preset = H264.Preset;
                // The stored rate control index is shifted by one, so a value of 0 maps to encoder
                // method 1.
                opts.rc_control.rc_method = (IntelVideoEncoderRCMethod)H264.RateControl + 1;

                if (H264.BitrateAuto)
                {
                    // A bitrate of 0 is sent whenever BitrateAuto is set, in place of
                    // H264.Bitrate.
                    opts.rc_control.bitrate = 0;
                }
                else
                {
                    opts.rc_control.bitrate = (uint)H264.Bitrate;
                }

                opts.target_usage = H264.TargetUsage;

                opts.ps_control.BufferSizeInKB = (uint)H264.BufferSize;

                var picType = H264.PictureType;

                // Auto uses the enum's zero value; a picture type outside these four cases leaves
                // the value read from the encoder.
                switch (picType)
                {
                    case VFH264PictureType.Auto:
                        opts.pc_control = default(IntelVideoEncoderPCControl);
                        break;

                    case VFH264PictureType.Frame:
                        opts.pc_control = IntelVideoEncoderPCControl.PC_FRAME;
                        break;

                    case VFH264PictureType.TFF:
                        opts.pc_control = IntelVideoEncoderPCControl.PC_FIELD_TFF;
                        break;

                    case VFH264PictureType.BFF:
                        opts.pc_control = IntelVideoEncoderPCControl.PC_FIELD_BFF;
                        break;
                }

                opts.ps_control.GopPicSize = (uint)H264.GOPSize;
                // The B-frame count from H264 is stored as the GOP reference distance.
                opts.ps_control.GopRefDist = (uint)H264.BFrames;
                opts.profile_idc = H264.BaseProfile;
                opts.level_idc = H264.Level;

                intf.SetParams2(opts);
            }
        }
    }
}
