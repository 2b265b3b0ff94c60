namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;

    using DirectShowLib;

    using VisioForge.MediaFramework.Interfaces;
    using VisioForge.Types;

    /// <summary>
    /// DV output in an AVI file: the DV video encoder, for type 1 the DV multiplexer that
    /// interleaves the audio into the DV stream, the AVI multiplexer and the file writer. The video
    /// is PAL (720x576, 25 fps) or NTSC (720x480, 29.97 fps).
    /// </summary>
    public partial class DSDVEncoder : DSMostSimpleBaseFilter, IVFAVEncoder, IDisposable
    {
        private static readonly DSFilterInitInfo DVVideoEncoder = new DSFilterInitInfo(new Guid("B1B77C00-C3E4-11CF-AF79-00AA00B67A42"), "DV Video Encoder");

        private static readonly DSFilterInitInfo DVMuxer = new DSFilterInitInfo(new Guid("129D7E40-C10D-11D0-AFB9-00AA00B67A42"), "DV Muxer");

        private DSBaseFilter videoEncoder;

        private DSBaseFilter dvMux;

        private DSBaseFilter aviMux;

        private DSFileWriter fileWriter;

        private IFilterGraph2 graph;

        private double forcedVideoFrameRate;

        private bool disposed;

        public DSDVEncoder()
        {
            this.Name = "DV encoder";
        }

        public DSDVEncoder(Serilog.ILogger logger)
            : base(logger)
        {
            this.Name = "DV encoder";
        }

        public string Filename { get; set; }

        /// <summary>
        /// Type 2 DV: the audio goes to the AVI file as its own stream instead of into the DV stream.
        /// </summary>
        public bool Type2 { get; set; }

        public VFDVVideoFormat VideoFormat { get; set; }

        public bool AudioEnabled { get; set; }

        public int AudioChannels { get; set; }

        public int AudioSampleRate { get; set; }

        /// <summary>
        /// Asks the video pin for the DV frame size and <see cref="ForcedVideoFrameRate"/>.
        /// </summary>
        public bool ForceVideoFormat { get; set; }

        /// <summary>
        /// The frame rate of the video format unless one was set.
        /// </summary>
        public double ForcedVideoFrameRate
        {
            get => this.forcedVideoFrameRate > 0 ? this.forcedVideoFrameRate : (this.VideoFormat == VFDVVideoFormat.NTSC ? 29.97 : 25);
            set => this.forcedVideoFrameRate = value;
        }

        public int ForcedVideoWidth => 720;

        public int ForcedVideoHeight => this.VideoFormat == VFDVVideoFormat.NTSC ? 480 : 576;

        /// <summary>
        /// Adds the encoder, the multiplexers and the file writer.
        /// </summary>
        public bool Init(IFilterGraph2 filterGraph)
        {
            if (filterGraph == null)
            {
                return false;
            }

            this.graph = filterGraph;
            this.videoEncoder = new DSBaseFilter(this.Logger);
            if (!this.videoEncoder.InitCLSID(filterGraph, DVVideoEncoder))
            {
                Logger?.Error("DV: Unable to add DV video encoder.");
                return false;
            }

            (this.videoEncoder.Filter as IDVEncoderFormat)?.put_IFormatResolution(this.VideoFormat == VFDVVideoFormat.NTSC ? 0 : 1, 0, 0, true);

            if (!this.Type2)
            {
                this.dvMux = new DSBaseFilter(this.Logger);
                if (!this.dvMux.InitCLSID(filterGraph, DVMuxer))
                {
                    Logger?.Error("DV: Unable to add DV multiplexer.");
                    return false;
                }
            }

            this.aviMux = new DSBaseFilter(this.Logger);
            if (!this.aviMux.InitCLSID(filterGraph, new DSFilterInitInfo(EncoderGraphHelper.CLSID_AviMux, "AVI Mux")))
            {
                Logger?.Error("DV: Unable to add AVI multiplexer.");
                return false;
            }

            this.fileWriter = new DSFileWriter(this.Logger);
            if (!this.fileWriter.Init(filterGraph, this.Filename))
            {
                Logger?.Error("DV: Unable to add file writer: " + this.Filename);
                return false;
            }

            return true;
        }

        public int ConnectVideoIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            if (filterGraph == null || outputPin == null || this.videoEncoder == null)
            {
                return -1;
            }

            if (this.ForceVideoFormat)
            {
                EncoderGraphHelper.ForceFrameRate(outputPin, this.ForcedVideoFrameRate);
            }

            return this.videoEncoder.ConnectIn(filterGraph, outputPin);
        }

        /// <summary>
        /// Connects the audio pin with the channel count and sample rate of the settings to the DV
        /// multiplexer (type 1) or the AVI multiplexer (type 2).
        /// </summary>
        public int ConnectAudioIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            var target = this.dvMux ?? this.aviMux;
            if (filterGraph == null || outputPin == null || target == null)
            {
                return -1;
            }

            EncoderGraphHelper.ApplyAudioFormat(outputPin, MediaSubType.PCM, this.AudioSampleRate, this.AudioChannels, 16);
            return target.ConnectInByMediaType(filterGraph, outputPin, MediaType.Audio);
        }

        /// <summary>
        /// Connects the DV stream through the multiplexers to the file writer.
        /// </summary>
        public bool Build(IFilterGraph2 filterGraph)
        {
            if (filterGraph == null || this.videoEncoder == null || this.aviMux == null)
            {
                return false;
            }

            int hr;
            if (this.dvMux != null)
            {
                hr = this.dvMux.ConnectInByMediaType(filterGraph, this.OutPin(this.videoEncoder), MediaType.Video);
                hr = hr == 0 ? this.aviMux.ConnectIn(filterGraph, this.dvMux) : hr;
            }
            else
            {
                hr = this.aviMux.ConnectIn(filterGraph, this.OutPin(this.videoEncoder), true);
            }

            if (hr != 0)
            {
                Logger?.Error("DV: Unable to connect DV stream to multiplexer.");
                return false;
            }

            if (this.fileWriter.ConnectIn(filterGraph, this.aviMux) != 0)
            {
                Logger?.Error("DV: Unable to connect multiplexer to file writer.");
                return false;
            }

            return true;
        }

        public int ChangeFilename(string filename)
        {
            this.Filename = filename;
            return this.fileWriter == null ? -1 : this.fileWriter.ChangeFilename(filename);
        }

        public void Clear() => this.Clear(null);

        public override void Clear(List<IntPtr> dllCache)
        {
            foreach (var filter in new DSSimpleBaseFilter[] { this.videoEncoder, this.dvMux, this.aviMux, this.fileWriter })
            {
                EncoderGraphHelper.Remove(this.graph, filter, dllCache);
            }

            this.videoEncoder = this.dvMux = this.aviMux = null;
            this.fileWriter = null;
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

        private IPin OutPin(DSSimpleBaseFilter filter)
        {
            filter.GetOut(out IPin pin);
            return pin;
        }
    }
}
