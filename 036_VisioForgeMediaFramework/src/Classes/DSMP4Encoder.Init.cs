using System.Runtime.InteropServices;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using DirectShowLib;
using VisioForge.MediaFramework.Helpers;
using VisioForge.Shared.Helpers;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.MediaFramework.Classes
{
#if !NETFXCORE
    /// <summary>
    /// Class provides encoded for MP4/M4A output.
    /// </summary>
    public sealed partial class DSMP4Encoder : DSMostSimpleBaseFilter, IVFAVEncoder
    {
        private void InitFilters(IFilterGraph2 sharedFilterGraph)
        {
        }

        /// <summary>
        /// Initialize MP4 output module.
        /// </summary>
        /// <param name="filterGraphMain">Main filter graph.</param>
        /// <param name="videoPin">Video pin</param>
        /// <param name="audioPin">Audio pin</param>
        /// <returns>True if success.</returns>
        public bool Init(IFilterGraph2 filterGraphMain, IPin videoPin, IPin audioPin)
        {
            IFilterGraph2 fg;
            IPin pinAudioW;
            IPin pinVideoW;
            IPin pinFile;
            IPin newRendPin;
            IPin pinFemp;
            int hr;
            VideoInfoHeader vih = null;

            Logger?.Debug("Init MP4/M4A output");

            if (UseBridge)
            {
                if (VideoEnabled)
                {
                    bridgeVideoSink = new DSBaseFilter(Logger);
                    if (bridgeVideoSink.InitCLSID(filterGraphMain, DSFilterInitInfoConsts.VFBridgeVideoSink))
                    {
                        IVFVirtualCamera virtualCam = bridgeVideoSink.Filter as IVFVirtualCamera;
                        if (virtualCam != null)
                        {
                            virtualCam.set_instance('0');
                        }
                    }
                    else
                    {
                        Logger?.Error("MP4: Unable add bridge video sink.");
                    }
                }

                if (AudioEnabled)
                {
                    bridgeAudioSink = new DSBaseFilter(Logger);
                    if (bridgeAudioSink.InitCLSID(filterGraphMain, DSFilterInitInfoConsts.VFBridgeAudioSink))
                    {
                        IVFVirtualCamera virtualCam = bridgeAudioSink.Filter as IVFVirtualCamera;
                        if (virtualCam != null)
                        {
                            virtualCam.set_instance('0');
                        }
                    }
                    else
                    {
                        Logger?.Error("MP4: Unable add bridge audio sink.");
                    }
                }

                bridgeFilterGraph = (IFilterGraph2)new FilterGraph();
                bridgeCaptureGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
                bridgeCaptureGraphBuilder.SetFiltergraph(bridgeFilterGraph);
                bridgeControl = bridgeFilterGraph as IMediaControl;

                fg = bridgeFilterGraph;
            }
            else
            {
                fg = filterGraphMain;
            }

            if (UseBridge)
            {
                InitMuxer(fg);
                InitVideoEncoder(fg);
                InitAudioEncoder(fg);

                // connect main graph to bridge sinks
                if (VideoEnabled)
                {
                    PinHelper.GetPinVideoInfo(videoPin, out vih);

                    if (bridgeVideoSink.ConnectInX(filterGraphMain, 1, videoPin) != 0)
                    {
                        Logger?.Error("MP4: Unable to connect GMF bridge to video output pin.");
                    }
                }

                if (AudioEnabled)
                {
                    if (bridgeAudioSink.ConnectInX(filterGraphMain, 1, audioPin) != 0)
                    {
                        Logger?.Error("MP4: Unable to connect GMF bridge to audio output pin.");
                    }
                }

                // bridge video source
                if (VideoEnabled)
                {
                    bridgeVideoSource = new DSBaseFilter(Logger);
                    if (bridgeVideoSource.InitCLSID(bridgeFilterGraph, DSFilterInitInfoConsts.VFBridgeVideoSource))
                    {
                        IVFVirtualCamera virtualCam = bridgeVideoSource.Filter as IVFVirtualCamera;
                        if (virtualCam != null)
                        {
                            virtualCam.set_instance('0');
                        }
                    }
                    else
                    {
                        Logger?.Error("MP4: Unable add bridge video source.");
                    }

                    pinVideoW = FilterHelper.GetFreePinWithMediaType(bridgeVideoSource.Filter, PinDirection.Output,
                        MediaType.Video, Logger);

                    if (pinVideoW != null && vih != null)
                    {
                        VFEnumMediaType enumTypes = new VFEnumMediaType(pinVideoW);
                        AMMediaType type = enumTypes.Items(0);

                        IAMStreamConfig capStreamConfig = pinVideoW as IAMStreamConfig;

                        vih.BmiHeader.BitCount = 16;
                        vih.BmiHeader.Compression = 844715353;
                        vih.BmiHeader.ImageSize = vih.BmiHeader.Width * vih.BmiHeader.Height * 2;

                        type.sampleSize = vih.BmiHeader.ImageSize;
                        type.subType = MediaSubType.YUY2;
                        Marshal.StructureToPtr(vih, type.formatPtr, true);

                        if (capStreamConfig != null)
                        {
                            hr = capStreamConfig.SetFormat(type);
                            if (hr != 0)
                            {
                                Logger?.Error("MP4 bridge error. Unable to set video format: " + hr.ToString("x8"));
                            }
                        }

                        enumTypes.Dispose();

                        ConnectVideoIn(bridgeFilterGraph, ref pinVideoW);

                        Marshal.ReleaseComObject(pinVideoW);
                    }
                    else
                    {
                        Logger?.Error("MP4: Unable to get video output pin from bridge.");
                    }
                }

                // bridge audio source
                if (AudioEnabled)
                {
                    bridgeAudioSource = new DSBaseFilter(Logger);
                    if (bridgeAudioSource.InitCLSID(bridgeFilterGraph, DSFilterInitInfoConsts.VFBridgeAudioSource))
                    {
                        IVFVirtualCamera virtualCam = bridgeAudioSource.Filter as IVFVirtualCamera;
                        if (virtualCam != null)
                        {
                            virtualCam.set_instance('0');
                        }
                    }
                    else
                    {
                        Logger?.Error("MP4: Unable add bridge audio source.");
                    }

                    pinAudioW = FilterHelper.GetFreePinWithMediaType(bridgeAudioSource.Filter, PinDirection.Output,
                        MediaType.Audio, Logger);

                    if (pinAudioW != null)
                    {
                        ConnectAudioIn(bridgeFilterGraph, pinAudioW);

                        Marshal.ReleaseComObject(pinAudioW);
                    }
                    else
                    {
                        Logger?.Error("MP4: Unable to get video audio pin from bridge.");
                    }
                }
            }
            else
            {
                InitMuxer(fg);

                if (VideoEnabled)
                {
                    ConnectVideoIn(filterGraphMain, ref videoPin);
                }

                if (AudioEnabled)
                {
                    InitAudioEncoder(fg);

                    ConnectAudioIn(filterGraphMain, audioPin);
                }
            }

            Apply();

            // ***
            // *** Connect filters
            // ***

            if (VideoEnabled)
            {
                if (dsMuxer.ConnectIn(fg, videoEncoderFilter, false, null) != 0)
                {
                    Logger?.Error("Unable to connect mux filter to video encoder.");
                }
            }

            if (AudioEnabled)
            {
                if (Audio_Use_LAME)
                {
                    lameEncoderFilter1.GetOut(out newRendPin);
                }
                else
                {
                    aacEncoderFilter1.GetOut(out newRendPin);
                }

                pinFemp = dsMuxer.GetFreePin(PinDirection.Input);

                if (fg.Connect(newRendPin, pinFemp) != 0)
                {
                    Logger?.Error("Unable to connect muxer to audio encoder.");
                }

                if (newRendPin != null)
                {
                    Marshal.ReleaseComObject(newRendPin);
                    newRendPin = null;
                }

                if (pinFemp != null)
                {
                    Marshal.ReleaseComObject(pinFemp);
                    pinFemp = null;
                }
            }

            if ((!NetworkStreaming_Enabled && MP4Mode == VFMP4Mode.StreamFileMode) || Encryption_Enabled)
            {
                dsMuxer.GetOut(out pinFile);

                if (fileWriterFilter.ConnectIn(fg, pinFile, false, false, null) != 0)
                {
                    Logger?.Error("Unable to connect filewriter to muxer.");
                }

                if (pinFile != null)
                {
                    Marshal.ReleaseComObject(pinFile);
                    pinFile = null;
                }
            }

            return true;
        }

        /// <summary>
        /// Change MP4/M4A output filename.
        /// </summary>
        /// <param name="filename">New filename.</param>
        /// <returns>0 on success.</returns>
        public int ChangeFilename(string filename)
        {
            int ret;

            try
            {
                if (MP4Mode == VFMP4Mode.StreamFileMode)
                {
                    if (fileWriterFilter != null)
                    {
                        return fileWriterFilter.ChangeFilename(filename);
                    }

                    return -1;
                }

                if (dsMuxer.Filter != null)
                {
                    IFileSinkFilter2 fw = dsMuxer.Filter as IFileSinkFilter2;
                    if (fw != null)
                    {
                        ret = fw.SetFileName(filename, null);
                    }
                    else
                    {
                        IFileSinkFilter fw2 = dsMuxer.Filter as IFileSinkFilter;

                        if (fw2 == null)
                        {
                            return -1;
                        }

                        ret = fw2.SetFileName(filename, null);
                    }
                }
                else
                {
                    return -1;
                }
            }
            catch
            {
                ret = -1;
            }

            return ret;
        }

        private void ApplyMP4V10Settings(IMP4V10MuxerConfig intf)
        {
            if ((intf == null) || (MP4V10Flags < 0))
            {
                return;
            }

            intf.SetFlags((uint)MP4V10Flags);

            if (!isLive)
            {
                intf.SetLiveDisabled(true);
            }
        }

        private void ApplyH264SettingsV10(IIntelConfigureVideoEncoder intf)
        {
            if (intf == null)
            {
                return;
            }

            IntelVideoEncoderParams newparams;
            intf.GetParams(out newparams);

            newparams.profile_idc = H264.EncoderProfile;
            newparams.level_idc = H264.EncoderLevel;
            newparams.preset = H264.Preset;

            switch (H264.Bitrate_RateControl)
            {
                case VFH264BitrateRateControl.CBR:
                    newparams.rc_control.rc_method = IntelVideoEncoderRCMethod.RC_CBR;
                    break;
                case VFH264BitrateRateControl.VBR:
                    newparams.rc_control.rc_method = IntelVideoEncoderRCMethod.RC_VBR;
                    break;
                case VFH264BitrateRateControl.VBR_Constrained:
                    newparams.rc_control.rc_method = IntelVideoEncoderRCMethod.RC_VBR;
                    break;
                case VFH264BitrateRateControl.CQP:
                    newparams.rc_control.rc_method = IntelVideoEncoderRCMethod.RC_CQP;
                    break;
            }

            if (H264.BitrateAuto == true)
            {
                newparams.rc_control.bitrate = 0;
            }
            else
            {
                newparams.rc_control.bitrate = (uint)H264.Bitrate;
            }

            newparams.target_usage = H264.TargetUsage;
            newparams.ps_control.GopPicSize = (uint)H264.GOP_Size;
            newparams.ps_control.GopRefDist = (uint)H264.P_Period;
            newparams.ps_control.BufferSizeInKB = (uint)H264.VBV_BufferSize;

            switch (H264.PictureType)
            {
                default:
                case VFH264PictureType.UNKNOWN:
                    newparams.pc_control = IntelVideoEncoderPCControl.PC_FRAME;
                    break;
                case VFH264PictureType.FIELD_TFF:
                    newparams.pc_control = IntelVideoEncoderPCControl.PC_FIELD_TFF;
                    break;
                case VFH264PictureType.FIELD_BFF:
                    newparams.pc_control = IntelVideoEncoderPCControl.PC_FIELD_BFF;
                    break;
                case VFH264PictureType.AUTO_PICTURE:
                    newparams.pc_control = IntelVideoEncoderPCControl.PC_FRAME;
                    break;
            }

            intf.SetParams2(newparams);
        }
    }
#endif
}
