namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;

    using DirectShowLib;

    using VisioForge.MediaFramework.Interfaces;
    using VisioForge.Types;

    /// <summary>
    /// WebM output: the VP8 (or VP9) video encoder, the Vorbis audio encoder, the WebM muxer and the
    /// file writer.
    /// </summary>
    public partial class DSWebMEncoder : DSMostSimpleBaseFilter, IVFAVEncoder, IDisposable
    {
        // The encoder and muxer filters are not on this machine: as in DSFilterInitInfoConsts, each
        // CLSID is made from the filter's name (name-based GUID).
        private static readonly DSFilterInitInfo VP8Encoder = new DSFilterInitInfo(new Guid("ec881542-01eb-3bde-bf5f-485241a13157"), "WebMVP8Encoder");

        private static readonly DSFilterInitInfo VP9Encoder = new DSFilterInitInfo(new Guid("84007bc4-291b-3456-92d5-fed9f183e2db"), "WebMVP9Encoder");

        private static readonly DSFilterInitInfo WebMMuxer = new DSFilterInitInfo(new Guid("847c9595-3287-3f20-ac8f-5b81b005248a"), "WebMMuxer");

        private DSBaseFilter videoEncoder;

        private DSBaseFilter audioEncoder;

        private DSBaseFilter muxer;

        private DSFileWriter fileWriter;

        private IFilterGraph2 graph;

        private bool disposed;

        public DSWebMEncoder()
        {
            this.Name = "WebM encoder";
        }

        public DSWebMEncoder(Serilog.ILogger logger)
            : base(logger)
        {
            this.Name = "WebM encoder";
        }

        public string Filename { get; set; }

        /// <summary>
        /// The same setting as <see cref="Filename"/>.
        /// </summary>
        public string FileName
        {
            get => this.Filename;
            set => this.Filename = value;
        }

        public bool AudioEnabled { get; set; }

        /// <summary>
        /// The same setting as <see cref="AudioEnabled"/>.
        /// </summary>
        public bool RecordAudio
        {
            get => this.AudioEnabled;
            set => this.AudioEnabled = value;
        }

        public VFVorbisMode AudioMode { get; set; }

        public int AudioQuality { get; set; }

        public int AudioAvgBitRate { get; set; }

        public int AudioMinBitRate { get; set; }

        public int AudioMaxBitRate { get; set; }

        public WebMVideoEncoder VideoEncoder { get; set; }

        public VP8QualityMode VideoMode { get; set; }

        public VP8EndUsageMode VideoEndUsage { get; set; }

        public int VideoBitrate { get; set; }

        public int VideoThreadCount { get; set; }

        public int VideoFixedKeyframeInterval { get; set; }

        public bool VideoAutoAltRef { get; set; }

        public int VideoARNRMaxFrames { get; set; }

        public int VideoARNRStrength { get; set; }

        public int VideoLagInFrames { get; set; }

        public int VideoDecoderBufferSize { get; set; }

        public int VideoDecoderBufferInitialSize { get; set; }

        public int VideoDecoderBufferOptimalSize { get; set; }

        public bool VideoSpatialResamplingAllowed { get; set; }

        public int VideoSpatialResamplingUpThreshold { get; set; }

        public bool IntfAvailable { get; private set; }

        /// <summary>
        /// Adds the muxer, the file writer, the video encoder and (with audio) the Vorbis encoder.
        /// </summary>
        public bool Init(IFilterGraph2 filterGraph)
        {
            if (filterGraph == null)
            {
                return false;
            }

            this.graph = filterGraph;
            this.muxer = new DSBaseFilter(this.Logger);
            if (!this.muxer.InitCLSID(filterGraph, WebMMuxer))
            {
                Logger?.Error("WebM: Unable to add muxer.");
                return false;
            }

            this.fileWriter = new DSFileWriter(this.Logger);
            if (!this.fileWriter.Init(filterGraph, this.Filename))
            {
                Logger?.Error("WebM: Unable to add file writer: " + this.Filename);
                return false;
            }

            this.videoEncoder = new DSBaseFilter(this.Logger);
            if (!this.videoEncoder.InitCLSID(filterGraph, this.VideoEncoder == WebMVideoEncoder.VP9 ? VP9Encoder : VP8Encoder))
            {
                Logger?.Error("WebM: Unable to add video encoder.");
                return false;
            }

            if (this.AudioEnabled)
            {
                this.audioEncoder = new DSBaseFilter(this.Logger) { Name = "Vorbis Encoder" };
                if (!this.audioEncoder.InitCLSID(filterGraph, DSFilterInitInfoConsts.VFXiphVorbisEncoder))
                {
                    Logger?.Error("WebM: Unable to add Vorbis encoder.");
                    return false;
                }
            }

            return true;
        }

        public bool InitIntf()
        {
            this.IntfAvailable = this.videoEncoder?.Filter is IVP8EncoderSettings;
            return this.IntfAvailable;
        }

        public int ConnectVideoIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            if (filterGraph == null || this.videoEncoder == null)
            {
                return -1;
            }

            return this.videoEncoder.ConnectIn(filterGraph, outputPin);
        }

        /// <summary>
        /// The same step as <see cref="ConnectVideoIn"/>.
        /// </summary>
        public int Video_RenderPin(IFilterGraph2 filterGraph, IPin outputPin) => this.ConnectVideoIn(filterGraph, outputPin);

        public int ConnectAudioIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            if (filterGraph == null || this.audioEncoder == null)
            {
                return -1;
            }

            return this.audioEncoder.ConnectIn(filterGraph, outputPin);
        }

        /// <summary>
        /// The same step as <see cref="ConnectAudioIn"/>.
        /// </summary>
        public int Audio_RenderPin(IFilterGraph2 filterGraph, IPin outputPin) => this.ConnectAudioIn(filterGraph, outputPin);

        /// <summary>
        /// Hands the settings to the encoders and connects them through the muxer to the file
        /// writer.
        /// </summary>
        public bool Build(IFilterGraph2 filterGraph)
        {
            if (filterGraph == null || this.muxer == null || this.videoEncoder == null)
            {
                return false;
            }

            this.ApplyVideoSettings();
            this.ApplyAudioSettings();

            if (this.muxer.ConnectIn(filterGraph, this.videoEncoder) != 0)
            {
                Logger?.Error("WebM: Unable to connect video encoder to muxer.");
                return false;
            }

            if (this.audioEncoder != null && this.muxer.ConnectIn(filterGraph, this.audioEncoder) != 0)
            {
                Logger?.Error("WebM: Unable to connect Vorbis encoder to muxer.");
            }

            if (this.fileWriter.ConnectIn(filterGraph, this.muxer) != 0)
            {
                Logger?.Error("WebM: Unable to connect muxer to file writer.");
                return false;
            }

            return true;
        }

        public int ChangeFilename(string filename)
        {
            this.Filename = filename;
            return this.fileWriter == null ? -1 : this.fileWriter.ChangeFilename(filename);
        }

        /// <summary>
        /// Takes the encoder's filters out of the graph it was built in.
        /// </summary>
        public void RemoveInstance()
        {
            EncoderGraphHelper.Remove(this.graph, this.videoEncoder);
            EncoderGraphHelper.Remove(this.graph, this.audioEncoder);
            EncoderGraphHelper.Remove(this.graph, this.muxer);
            EncoderGraphHelper.Remove(this.graph, this.fileWriter);
            this.videoEncoder = this.audioEncoder = this.muxer = null;
            this.fileWriter = null;
        }

        public void Clear() => this.Clear(null);

        public override void Clear(List<IntPtr> dllCache)
        {
            this.videoEncoder?.Clear(dllCache);
            this.audioEncoder?.Clear(dllCache);
            this.muxer?.Clear(dllCache);
            this.fileWriter?.Clear(dllCache);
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

        private void ApplyVideoSettings()
        {
            var settings = this.videoEncoder.Filter as IVP8EncoderSettings;
            if (settings == null)
            {
                return;
            }

            // The quality mode's value is the encoder's deadline in microseconds (1 = realtime).
            settings.SetDeadline((int)this.VideoMode);
            settings.SetEndUsage((int)this.VideoEndUsage);
            if (this.VideoBitrate > 0)
            {
                settings.SetTargetBitrate(this.VideoBitrate);
            }

            if (this.VideoThreadCount > 0)
            {
                settings.SetThreadCount(this.VideoThreadCount);
            }

            if (this.VideoFixedKeyframeInterval > 0)
            {
                settings.SetKeyframeMaxInterval(this.VideoFixedKeyframeInterval);
            }

            settings.SetAutoAltRef(this.VideoAutoAltRef ? 1 : 0);
            settings.SetARNRMaxFrames(this.VideoARNRMaxFrames);
            settings.SetARNRStrength(this.VideoARNRStrength);
            settings.SetLagInFrames(this.VideoLagInFrames);
            settings.SetDecoderBufferSize(this.VideoDecoderBufferSize);
            settings.SetDecoderBufferInitialSize(this.VideoDecoderBufferInitialSize);
            settings.SetDecoderBufferOptimalSize(this.VideoDecoderBufferOptimalSize);
            settings.SetResizeAllowed(this.VideoSpatialResamplingAllowed ? 1 : 0);
            settings.SetResizeUpThreshold(this.VideoSpatialResamplingUpThreshold);
        }

        private void ApplyAudioSettings()
        {
            var settings = this.audioEncoder?.Filter as IXiphVorbisEncodeSettings;
            if (settings == null)
            {
                return;
            }

            if (this.AudioMode == VFVorbisMode.Bitrate)
            {
                settings.SetManaged(this.AudioAvgBitRate, this.AudioMinBitRate, this.AudioMaxBitRate);
                settings.SetQuality(-1);
            }
            else
            {
                settings.SetManaged(-1, -1, -1);
                settings.SetQuality(this.AudioQuality);
            }
        }
    }
}
