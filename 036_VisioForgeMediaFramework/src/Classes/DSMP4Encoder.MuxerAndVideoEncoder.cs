/*
 * Picks and initializes the DirectShow filters for MP4 output in a shared filter graph: a muxer or
 * sink filter, and an H.264 video encoder. The choice depends on the encryption, network streaming
 * and MP4 mode settings, and the filters go into the partial class's dsMuxer, dsFileWriter and
 * dsVideoEncoder fields. The output file name goes either to the MP4 muxer or, under encryption,
 * to a separate file writer. Network streaming without encryption gets no file at all.
 */
using System;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Types;
using Serilog;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// This class implements MP4 encoder.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public sealed partial class DSMP4Encoder : DSMostSimpleBaseFilter, IVFAVEncoder, IDisposable
    {
        /// <summary>
        /// When a muxer filter fails to initialize, the failure is only logged and setup continues,
        /// so the file name steps below still run.
        /// </summary>
        private void InitMuxer(IFilterGraph2 sharedFilterGraph)
        {
            // Encryption takes precedence over network streaming: when both are enabled the
            // encryptor is chosen, and its file writer gets the output file below.
            if (Encryption_Enabled)
            {
                // Any encryption mode other than the enum's default value selects the v9
                // encryptor; the default value falls back to the v8 encryptor.
                if (Encryption_Mode != default(VFEncryptionMode))
                {
                    dsMuxer.Name = "VisioForge Encryptor v9";
                    if (!dsMuxer.InitCLSID(sharedFilterGraph, DSFilterInitInfoConsts.VFVideoEncryptor9))
                    {
                        Logger?.Error("Unable to init " + dsMuxer.Name + ".");
                    }
                }
                else
                {
                    dsMuxer.Name = "VisioForge Encryptor v8";
                    if (!dsMuxer.InitCLSID(sharedFilterGraph, DSFilterInitInfoConsts.VFVideoEncryptor8))
                    {
                        Logger?.Error("Unable to init " + dsMuxer.Name + ".");
                    }
                }
            }
            else if (!NetworkStreaming_Enabled)
            {
                // This plain MP4 file muxer is used only when neither encryption nor network
                // streaming is enabled.
                dsMuxer.Name = "VisioForge MP4 muxer";
                if (!dsMuxer.InitCLSID(sharedFilterGraph, DSFilterInitInfoConsts.VFMP4DestV10))
                {
                    Logger?.Error("Unable to init " + dsMuxer.Name + ".");
                }
            }
            else
            {
                var nm = NetworkStreaming_Format;

                // Only RTSP and Smooth Streaming are handled here; any other format throws
                // ArgumentOutOfRangeException before any file name is set.
                switch (nm)
                {
                    case VFNetworkStreamingFormat.Rtsp:
                        dsMuxer.Name = "VisioForge RTSP Sink";

                        if (!dsMuxer.InitCLSID(sharedFilterGraph, DSFilterInitInfoConsts.VFRTSPSink))
                        {
                            ILogger z = Logger;
                            z?.Error("Unable to init " + dsMuxer.Name + ".");
                        }

                        break;
                    case VFNetworkStreamingFormat.MSFT_Smooth:
                        dsMuxer.Name = "VisioForge Smooth Streaming Sink";

                        if (!dsMuxer.InitCLSID(sharedFilterGraph, DSFilterInitInfoConsts.VFSmoothStreamingSink))
                        {
                            Logger?.Error("Unable to init " + dsMuxer.Name + ".");
                        }

                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Network sinks without encryption write no local file, so no file name is assigned.
            if (NetworkStreaming_Enabled && !Encryption_Enabled)
            {
                return;
            }

            if (!Encryption_Enabled)
            {
                // Without encryption, the MP4 muxer filter itself takes the output file name.
                ChangeFilename(Filename);
            }
            else
            {
                // With encryption, the output file belongs to the separate file writer rather than
                // the encryptor, so the writer is initialized and its interface obtained before
                // Filename is assigned.
                dsFileWriter.Init(sharedFilterGraph, "");
                dsFileWriter.InitIntf();
                dsFileWriter.FileName = Filename;
            }
        }

        private void InitVideoEncoder(IFilterGraph2 sharedFilterGraph)
        {
            // When video is disabled, no encoder is created and dsVideoEncoder is left as it is.
            if (VideoEnabled)
            {
                // Encryption forces the v9 H.264 encoder whatever MP4Mode says, in line with the
                // v8 and v9 encryptors chosen in InitMuxer.
                if (Encryption_Enabled)
                {
                    dsVideoEncoder.Name = "H264 Encoder v9";
                    dsVideoEncoder.InitCLSID(sharedFilterGraph, DSFilterInitInfoConsts.VFH264EncoderV9);
                }
                else
                {
                    // Default selects the v10 software encoder; every other MP4Mode value falls to
                    // the NVENC encoder.
                    switch (MP4Mode)
                    {
                        case VFMP4Mode.Default:
                            dsVideoEncoder.Name = "H264 Encoder v10";
                            dsVideoEncoder.InitCLSID(sharedFilterGraph, DSFilterInitInfoConsts.VFH264EncoderV10);
                            break;
                        default:
                            dsVideoEncoder.Name = "H264 Encoder NVENC";
                            dsVideoEncoder.InitCLSID(sharedFilterGraph, DSFilterInitInfoConsts.VFH264EncoderNVENC);
                            break;
                    }
                }
            }
        }
    }
}
