namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    using DirectShowLib;

    using VisioForge.MediaFramework.Interfaces;
    using VisioForge.Types;

    /// <summary>
    /// H.264/AAC MP4 output of the capture engine: an H.264 encoder per video input (cropped inputs
    /// for form picture-in-picture), one AAC encoder, and the MP4 muxer with its file writer, the
    /// encryptor when encryption is on, or the streaming sink when streaming.
    /// </summary>
    public partial class DSH264Encoder : DSMostSimpleBaseFilter, IVFAVEncoder, IDisposable
    {
        private readonly List<DSSimpleBaseFilter> videoEncoders = new List<DSSimpleBaseFilter>();

        private readonly List<DSResize> crops = new List<DSResize>();

        private DSBaseFilter audioEncoder;

        private DSBaseFilter muxer;

        private DSFileWriter fileWriter;

        private IFilterGraph2 graph;

        private bool disposed;

        public DSH264Encoder()
        {
            this.Name = "H264 encoder";
        }

        public DSH264Encoder(Serilog.ILogger logger)
            : base(logger)
        {
            this.Name = "H264 encoder";
        }

        public string Filename { get; set; }

        /// <summary>
        /// Uses the legacy H.264 and AAC encoders and MP4 muxer instead of the current ones.
        /// </summary>
        public bool LegacyCodecs { get; set; }

        public bool AudioEnabled { get; set; }

        public bool AudioStreamEnabled1 { get; set; }

        public VFAACVersion Audio_AAC_Version { get; set; }

        public VFAACObject Audio_AAC_Object { get; set; }

        public VFAACOutput Audio_AAC_Output { get; set; }

        /// <summary>
        /// AAC bitrate in kbit/s.
        /// </summary>
        public int Audio_AAC_Bitrate { get; set; }

        public VFH264Profile Video_Profile { get; set; }

        public VFH264Level Video_Level { get; set; }

        public VFH264TargetUsage Video_Target_Usage { get; set; }

        public VFH264RateControl Video_RateControl { get; set; }

        public VFH264MBEncoding Video_MBEncoding { get; set; }

        public VFH264PictureType Video_Picture_Type { get; set; }

        public VFH264TimeType Video_Sequential_Timing { get; set; }

        public bool Video_GOP { get; set; }

        public bool Video_BitrateAuto { get; set; }

        public int Video_Bitrate { get; set; }

        public int Video_MaxBitrate { get; set; }

        public int Video_MinBitrate { get; set; }

        public int Video_IDR_Period { get; set; }

        public int Video_P_Period { get; set; }

        public int Video_VBV_Buffer_Size { get; set; }

        public bool Encryption_Enabled { get; set; }

        public string Encryption_Password { get; set; }

        public bool NetworkStreaming_Enabled { get; set; }

        public string NetworkStreaming_URL { get; set; }

        public VFNetworkStreamingFormat NetworkStreaming_Format { get; set; }

        public bool IntfAvailable { get; private set; }

        /// <summary>
        /// Adds the muxer (encryptor or streaming sink), the file writer, the first H.264 encoder
        /// and, with audio, the AAC encoder.
        /// </summary>
        public bool Init(IFilterGraph2 filterGraph)
        {
            if (filterGraph == null)
            {
                return false;
            }

            this.graph = filterGraph;
            this.muxer = new DSBaseFilter(this.Logger);
            DSFilterInitInfo muxInfo;
            if (this.Encryption_Enabled)
            {
                muxInfo = DSFilterInitInfoConsts.VFVideoEncryptor9;
            }
            else if (this.NetworkStreaming_Enabled)
            {
                muxInfo = this.NetworkStreaming_Format == VFNetworkStreamingFormat.RTSP_H264_AAC_SW ? DSFilterInitInfoConsts.VFRTSPSink : DSFilterInitInfoConsts.VFSmoothStreamingSink;
            }
            else
            {
                muxInfo = this.LegacyCodecs ? DSFilterInitInfoConsts.VFMP4DestLegacy : DSFilterInitInfoConsts.VFMP4DestV10;
            }

            if (!this.muxer.InitCLSID(filterGraph, muxInfo))
            {
                Logger?.Error("H264: Unable to add " + muxInfo.Name + ".");
                return false;
            }

            if (this.NetworkStreaming_Enabled)
            {
                (this.muxer.Filter as IFileSinkFilter)?.SetFileName(this.NetworkStreaming_URL, null);
            }
            else
            {
                this.fileWriter = new DSFileWriter(this.Logger);
                if (!this.fileWriter.Init(filterGraph, this.Filename))
                {
                    Logger?.Error("H264: Unable to add file writer: " + this.Filename);
                    return false;
                }
            }

            if (this.AddVideoEncoder() == null)
            {
                return false;
            }

            if (this.AudioEnabled && this.AudioStreamEnabled1)
            {
                this.audioEncoder = new DSBaseFilter(this.Logger);
                if (!this.audioEncoder.InitCLSID(filterGraph, this.LegacyCodecs ? DSFilterInitInfoConsts.VFAACEncoderLegacy : DSFilterInitInfoConsts.VFAACEncoderV10))
                {
                    Logger?.Error("H264: Unable to add AAC encoder.");
                    this.audioEncoder = null;
                }
            }

            return true;
        }

        public bool InitIntf()
        {
            this.IntfAvailable = this.videoEncoders.Count > 0 && this.videoEncoders[0].Filter is IIntelConfigureVideoEncoder;
            return this.IntfAvailable;
        }

        /// <summary>
        /// Hands the H.264 settings to every video encoder, the AAC settings to the audio encoder
        /// and the password to the encryptor.
        /// </summary>
        public void Apply()
        {
            foreach (var encoder in this.videoEncoders)
            {
                var intf = encoder.Filter as IIntelConfigureVideoEncoder;
                if (intf == null)
                {
                    continue;
                }

                intf.GetParams(out var p);
                p.profile_idc = this.Video_Profile;
                p.level_idc = (int)this.Video_Level;
                p.target_usage = this.Video_Target_Usage;

                // Rate-control methods start at 1 where the setting starts at 0.
                p.rc_control.rc_method = (IntelVideoEncoderRCMethod)((int)this.Video_RateControl + 1);
                p.rc_control.bitrate = this.Video_BitrateAuto ? 0 : (uint)this.Video_Bitrate;
                p.ps_control.GopPicSize = (uint)this.Video_IDR_Period;
                p.ps_control.GopRefDist = (uint)this.Video_P_Period;
                p.ps_control.BufferSizeInKB = (uint)this.Video_VBV_Buffer_Size;
                switch (this.Video_Picture_Type)
                {
                    case VFH264PictureType.Frame:
                        p.pc_control = IntelVideoEncoderPCControl.PC_FRAME;
                        break;
                    case VFH264PictureType.TFF:
                        p.pc_control = IntelVideoEncoderPCControl.PC_FIELD_TFF;
                        break;
                    case VFH264PictureType.BFF:
                        p.pc_control = IntelVideoEncoderPCControl.PC_FIELD_BFF;
                        break;
                    default:
                        p.pc_control = 0;
                        break;
                }

                intf.SetParams2(p);
            }

            var aac = this.audioEncoder?.Filter as IVFAACEncoder;
            if (aac != null)
            {
                aac.SetOutputFormat((uint)this.Audio_AAC_Output);
                aac.SetProfile((uint)this.Audio_AAC_Object);

                // kbit/s to bit/s.
                aac.SetBitRate((uint)(this.Audio_AAC_Bitrate * 1000));
            }

            if (this.Encryption_Enabled)
            {
                var crypto = this.muxer?.Filter as IVFCryptoConfig;
                if (crypto != null)
                {
                    VFCryptoConfigHelper.ApplyKey(crypto, this.Logger, VFEncryptionKeyType.Password, this.Encryption_Password);
                }
                else
                {
                    Logger?.Error("H264: Unable to find encryptor filter interface.");
                }
            }
        }

        public int ConnectVideoIn(IFilterGraph2 filterGraph, ICaptureGraphBuilder2 captureGraph, IPin outputPin)
        {
            return this.ConnectVideoInX(filterGraph, captureGraph, outputPin, 0);
        }

        /// <summary>
        /// Connects the pin to video encoder <paramref name="index"/>, adding encoders up to it.
        /// </summary>
        public int ConnectVideoInX(IFilterGraph2 filterGraph, ICaptureGraphBuilder2 captureGraph, IPin outputPin, int index)
        {
            if (filterGraph == null || outputPin == null || index < 0)
            {
                return -1;
            }

            while (this.videoEncoders.Count <= index)
            {
                if (this.AddVideoEncoder() == null)
                {
                    return -1;
                }
            }

            return this.videoEncoders[index].ConnectIn(filterGraph, outputPin, false, captureGraph != null, captureGraph);
        }

        /// <summary>
        /// Connects the pin, cropped to <paramref name="crop"/>, to a video encoder of its own.
        /// </summary>
        public int ConnectVideoInCustom(IFilterGraph2 filterGraph, ICaptureGraphBuilder2 captureGraph, IPin outputPin, Rectangle crop)
        {
            if (filterGraph == null || outputPin == null)
            {
                return -1;
            }

            var resize = new DSResize(this.Logger) { CropLeft = crop.Left, CropTop = crop.Top, Width = crop.Width, Height = crop.Height };
            if (!resize.Init(filterGraph) || resize.ConnectIn(filterGraph, outputPin) != 0)
            {
                Logger?.Error("H264: Unable to add crop filter.");
                return -1;
            }

            resize.InitIntf();
            resize.Apply();
            this.crops.Add(resize);
            resize.GetOut(out IPin cropped);
            int index = this.videoEncoders.Count > 0 && this.videoEncoders[0].GetIn(out IPin first) && PinHelper.PinConnected(first) ? this.videoEncoders.Count : 0;
            return this.ConnectVideoInX(filterGraph, captureGraph, cropped, index);
        }

        public int ConnectAudioIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            if (filterGraph == null || this.audioEncoder == null)
            {
                return -1;
            }

            return this.audioEncoder.ConnectIn(filterGraph, outputPin);
        }

        /// <summary>
        /// Connects the encoders to the muxer and the muxer to the file writer.
        /// </summary>
        public bool Build(IFilterGraph2 filterGraph)
        {
            if (filterGraph == null || this.muxer == null)
            {
                return false;
            }

            bool res = true;
            foreach (var encoder in this.videoEncoders)
            {
                if (encoder.GetIn(out IPin inPin) && PinHelper.PinConnected(inPin) && this.muxer.ConnectIn(filterGraph, encoder) != 0)
                {
                    Logger?.Error("H264: Unable to connect video encoder to muxer.");
                    res = false;
                }
            }

            if (this.audioEncoder != null && this.muxer.ConnectIn(filterGraph, this.audioEncoder) != 0)
            {
                Logger?.Error("H264: Unable to connect AAC encoder to muxer.");
                res = false;
            }

            if (this.fileWriter != null && this.fileWriter.ConnectIn(filterGraph, this.muxer) != 0)
            {
                Logger?.Error("H264: Unable to connect muxer to file writer.");
                res = false;
            }

            return res;
        }

        public int ChangeFilename(string filename)
        {
            this.Filename = filename;
            return this.fileWriter == null ? -1 : this.fileWriter.ChangeFilename(filename);
        }

        public void Clear() => this.Clear(null);

        public override void Clear(List<IntPtr> dllCache)
        {
            var filters = new List<DSSimpleBaseFilter>(this.videoEncoders);
            filters.AddRange(this.crops);
            filters.AddRange(this.extraAudioEncoders);
            filters.Add(this.audioEncoder);
            filters.Add(this.muxer);
            filters.Add(this.fileWriter);
            foreach (var filter in filters)
            {
                EncoderGraphHelper.Remove(this.graph, filter, dllCache);
            }

            this.videoEncoders.Clear();
            this.crops.Clear();
            this.extraAudioEncoders.Clear();
            this.audioEncoder = this.muxer = null;
            this.fileWriter = null;
            this.IntfAvailable = false;
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                this.Clear(null);
                this.disposed = true;
            }

            GC.SuppressFinalize(this);
        }

        private DSSimpleBaseFilter AddVideoEncoder()
        {
            var encoder = new DSBaseFilter(this.Logger) { Name = "H264 Encoder " + (this.videoEncoders.Count + 1) };
            if (!encoder.InitCLSID(this.graph, this.LegacyCodecs ? DSFilterInitInfoConsts.VFH264EncoderLegacy : DSFilterInitInfoConsts.VFH264EncoderV10))
            {
                Logger?.Error("H264: Unable to add video encoder.");
                return null;
            }

            this.videoEncoders.Add(encoder);
            return encoder;
        }
    }
}
