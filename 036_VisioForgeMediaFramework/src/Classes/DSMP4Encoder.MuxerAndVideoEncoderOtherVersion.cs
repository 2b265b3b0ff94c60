/*
 * Picks and initializes the muxer or streaming sink and the H264 encoder filters for this MP4
 * encoder inside a shared DirectShow filter graph, based on the encryption, network streaming and
 * MP4 mode settings. For the muxer, encryption takes precedence over network streaming, which
 * takes precedence over plain MP4 output. After the muxer, file output is set up either through a
 * separate file writer filter or through ChangeFilename. Network streaming without encryption gets
 * no file output. Dispose runs Clear once, guarded by a flag, and logs exceptions instead of
 * rethrowing them.
 */
namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Windows.Forms;

    using VisioForge.MediaFramework.Classes;
    using DirectShowLib;
    using VisioForge.Types;
    using VisioForge.Types.OutputFormat;

    public sealed partial class DSMP4Encoder : DSMostSimpleBaseFilter, IVFAVEncoder, IDisposable
    {
        /// <summary>
        /// The disposing argument is not read, so every call does the same work. Any exception from
        /// Clear is logged and not propagated.
        /// </summary>
        private void Dispose(bool disposing)
        {
            try
            {
                // The flag is set only after Clear returns. If Clear throws, the flag stays false
                // and a later call retries Clear.
                if (!this.disposeCompleted)
                {
                    this.Clear(null);

                    this.disposeCompleted = true;
                }
            }
            catch (Exception e)
            {
                this.Logger?.Error(e.Message, e);
            }
        }

        private void InitMuxer(IFilterGraph2 sharedFilterGraph)
        {
            // Encryption is checked first, so with both encryption and streaming enabled the
            // encryptor is created and no streaming sink is.
            if (this.Encryption_Enabled)
            {
                // Only the Legacy encryption mode selects the v8 encryptor. Any other mode selects
                // v9.
                if (this.Encryption_Mode == VFEncryptionMode.Legacy)
                {
                    this.dsMuxer.Name = "VisioForge Encryptor v8";
                    // A failed init is only logged, and the file writer setup below still runs.
                    if (!this.dsMuxer.InitCLSID(sharedFilterGraph, DSFilterInitInfoConsts.VFVideoEncryptor8))
                    {
                        this.Logger?.Error("Unable to init " + this.dsMuxer.Name + ".");
                    }
                }
                else
                {
                    this.dsMuxer.Name = "VisioForge Encryptor v9";
                    if (!this.dsMuxer.InitCLSID(sharedFilterGraph, DSFilterInitInfoConsts.VFVideoEncryptor9))
                    {
                        this.Logger?.Error("Unable to init " + this.dsMuxer.Name + ".");
                    }
                }
            }
            else if (this.NetworkStreaming_Enabled)
            {
                var format = this.NetworkStreaming_Format;

                switch (format)
                {
                    case VFNetworkStreamingFormat.MSS:
                        this.dsMuxer.Name = "VisioForge Smooth Streaming Sink";
                        if (!this.dsMuxer.InitCLSID(sharedFilterGraph, DSFilterInitInfoConsts.VFSmoothStreamingSink))
                        {
                            this.Logger?.Error("Unable to init " + this.dsMuxer.Name + ".");
                        }

                        break;
                    case VFNetworkStreamingFormat.RTSP:
                        this.dsMuxer.Name = "VisioForge RTSP Sink";
                        if (!this.dsMuxer.InitCLSID(sharedFilterGraph, DSFilterInitInfoConsts.VFRTSPSink))
                        {
                            this.Logger?.Error("Unable to init " + this.dsMuxer.Name + ".");
                        }

                        break;
                    default:
                        // Any streaming format other than MSS or RTSP stops initialization with an
                        // exception.
                        throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                // Only Legacy gets the legacy muxer. Every other mode, including Automatically,
                // uses the V10 muxer.
                switch (this.MP4Mode)
                {
                    case VFMP4Mode.Legacy:
                        this.dsMuxer.Name = "VisioForge MP4 muxer (Legacy)";
                        if (!this.dsMuxer.InitCLSID(sharedFilterGraph, DSFilterInitInfoConsts.VFMP4DestLegacy))
                        {
                            this.Logger?.Error("Unable to init " + this.dsMuxer.Name + ".");
                        }

                        break;
                    default:
                        this.dsMuxer.Name = "VisioForge MP4 muxer";
                        if (!this.dsMuxer.InitCLSID(sharedFilterGraph, DSFilterInitInfoConsts.VFMP4DestV10))
                        {
                            this.Logger?.Error("Unable to init " + this.dsMuxer.Name + ".");
                        }

                        break;
                }
            }

            // A sink used for streaming without encryption needs no file target, so file setup is
            // skipped. With encryption on, the encryptor still gets a file writer.
            if (this.NetworkStreaming_Enabled && !this.Encryption_Enabled)
            {
                return;
            }

            // The legacy muxer and both encryptors write through a separate file writer filter,
            // which is initialized and then given Filename. Other modes pass Filename to
            // ChangeFilename instead.
            if (this.MP4Mode == VFMP4Mode.Legacy || this.Encryption_Enabled)
            {
                this.fileWriterFilter.Init(sharedFilterGraph, string.Empty);
                this.fileWriterFilter.InitIntf();

                this.fileWriterFilter.FileName = this.Filename;
            }
            else
            {
                this.ChangeFilename(this.Filename);
            }
        }

        private void InitVideoEncoder(IFilterGraph2 sharedFilterGraph)
        {
            // With video disabled, no encoder filter is added to the graph.
            if (!this.VideoEnabled)
            {
                return;
            }

            // Legacy is checked before encryption, so legacy mode uses the legacy encoder even
            // when encryption is enabled.
            if (this.MP4Mode == VFMP4Mode.Legacy)
            {
                this.videoEncoderFilter.Name = "VisioForge H264 Encoder (Legacy)";
                this.videoEncoderFilter.InitCLSID(sharedFilterGraph, DSFilterInitInfoConsts.VFH264EncoderLegacy);
                return;
            }

            if (this.Encryption_Enabled)
            {
                this.videoEncoderFilter.Name = "H264 Encoder v9";
                this.videoEncoderFilter.InitCLSID(sharedFilterGraph, DSFilterInitInfoConsts.VFH264EncoderV9);
                return;
            }

            // Automatically selects the V10 encoder. Any other non-Legacy mode without encryption
            // selects the NVENC encoder.
            switch (this.MP4Mode)
            {
                case VFMP4Mode.Automatically:
                    this.videoEncoderFilter.Name = "H264 Encoder v10";
                    this.videoEncoderFilter.InitCLSID(sharedFilterGraph, DSFilterInitInfoConsts.VFH264EncoderV10);
                    break;
                default:
                    this.videoEncoderFilter.Name = "H264 Encoder NVENC";
                    this.videoEncoderFilter.InitCLSID(sharedFilterGraph, DSFilterInitInfoConsts.VFH264EncoderNVENC);
                    break;
            }
        }
    }
}
