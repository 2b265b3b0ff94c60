namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;

    using DirectShowLib;

    /// <summary>
    /// Custom output: video and audio codecs, a multiplexer and a file writer, all chosen by name
    /// (codecs from the compressor categories, or from the DirectShow filters with VideoDS/AudioDS).
    /// A mux that encodes takes the streams directly; a special file writer replaces the standard one.
    /// </summary>
    public partial class DSCustomEncoder : DSMostSimpleBaseFilter, IVFAVEncoder, IDisposable
    {
        private DSCatFilter videoCodec;

        private DSCatFilter audioCodec;

        private DSCatFilter mux;

        private DSCatFilter specialFileWriter;

        private DSFileWriter fileWriter;

        private IFilterGraph2 graph;

        private bool disposed;

        public DSCustomEncoder()
        {
            this.Name = "Custom encoder";
        }

        public DSCustomEncoder(Serilog.ILogger logger)
            : base(logger)
        {
            this.Name = "Custom encoder";
        }

        public string Filename { get; set; }

        public string VideoCodec { get; set; }

        /// <summary>
        /// Takes the video codec from the DirectShow filters instead of the video compressors.
        /// </summary>
        public bool VideoDS { get; set; }

        public bool AudioEnabled { get; set; }

        public bool AudioUseCompression { get; set; }

        public string AudioCodec { get; set; }

        /// <summary>
        /// Takes the audio codec from the DirectShow filters instead of the audio compressors.
        /// </summary>
        public bool AudioDS { get; set; }

        public int AudioBPS { get; set; }

        public int AudioChannels { get; set; }

        public int AudioSampleRate { get; set; }

        public string MuxFilterName { get; set; }

        /// <summary>
        /// The multiplexer encodes the streams itself, so no codec filters are added.
        /// </summary>
        public bool MuxFilterIsEncoder { get; set; }

        public bool SpecialFileWriterNeeded { get; set; }

        public string SpecialFileWriterFilterName { get; set; }

        /// <summary>
        /// Adds the codecs, the multiplexer and the file writer the settings name.
        /// </summary>
        public bool Init(IFilterGraph2 filterGraph)
        {
            if (filterGraph == null)
            {
                return false;
            }

            this.graph = filterGraph;
            this.mux = this.AddByName(filterGraph, this.MuxFilterName, FilterCategory.LegacyAmFilterCategory);
            if (this.mux == null)
            {
                return false;
            }

            if (!this.MuxFilterIsEncoder)
            {
                if (!string.IsNullOrEmpty(this.VideoCodec))
                {
                    this.videoCodec = this.AddByName(filterGraph, this.VideoCodec, this.VideoDS ? FilterCategory.LegacyAmFilterCategory : FilterCategory.VideoCompressorCategory);
                }

                if (this.AudioEnabled && this.AudioUseCompression && !string.IsNullOrEmpty(this.AudioCodec))
                {
                    this.audioCodec = this.AddByName(filterGraph, this.AudioCodec, this.AudioDS ? FilterCategory.LegacyAmFilterCategory : FilterCategory.AudioCompressorCategory);
                }
            }

            if (this.SpecialFileWriterNeeded)
            {
                this.specialFileWriter = this.AddByName(filterGraph, this.SpecialFileWriterFilterName, FilterCategory.LegacyAmFilterCategory);
                var sink = this.specialFileWriter?.Filter as IFileSinkFilter;
                sink?.SetFileName(this.Filename, null);
            }
            else if (this.mux.Filter is IFileSinkFilter muxSink)
            {
                // A multiplexer that writes its own file takes the file name itself.
                muxSink.SetFileName(this.Filename, null);
            }
            else
            {
                this.fileWriter = new DSFileWriter(this.Logger);
                if (!this.fileWriter.Init(filterGraph, this.Filename))
                {
                    Logger?.Error("Custom output: Unable to add file writer: " + this.Filename);
                    return false;
                }
            }

            return true;
        }

        public int ConnectVideoIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            return this.ConnectVideoIn(filterGraph, outputPin, false, null);
        }

        /// <summary>
        /// Connects the video pin to the codec (or the multiplexer); with
        /// <paramref name="useCaptureGraphBuilder"/> the capture graph builder makes the connection.
        /// </summary>
        public int ConnectVideoIn(IFilterGraph2 filterGraph, IPin outputPin, bool useCaptureGraphBuilder, ICaptureGraphBuilder2 captureGraph)
        {
            var target = (DSSimpleBaseFilter)this.videoCodec ?? this.mux;
            if (filterGraph == null || outputPin == null || target == null)
            {
                return -1;
            }

            return target.ConnectIn(filterGraph, outputPin, true, useCaptureGraphBuilder, captureGraph);
        }

        public int ConnectAudioIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            var target = (DSSimpleBaseFilter)this.audioCodec ?? this.mux;
            if (filterGraph == null || outputPin == null || target == null || !this.AudioEnabled)
            {
                return -1;
            }

            if (this.audioCodec != null && this.audioCodec.ConnectIn(filterGraph, outputPin) == 0)
            {
                // The compressor's output pin gets the sample format of the settings.
                this.audioCodec.GetOut(out IPin codecOut);
                EncoderGraphHelper.ApplyAudioFormat(codecOut, Guid.Empty, this.AudioSampleRate, this.AudioChannels, this.AudioBPS);
                return 0;
            }

            return target.ConnectIn(filterGraph, outputPin, true);
        }

        /// <summary>
        /// Connects the codecs to the multiplexer and renders the multiplexer's output into the file
        /// writer through the capture graph builder.
        /// </summary>
        public bool Build(ICaptureGraphBuilder2 captureGraph)
        {
            if (this.graph == null || this.mux == null)
            {
                return false;
            }

            bool res = true;
            foreach (var codec in new[] { this.videoCodec, this.audioCodec })
            {
                if (codec?.Filter != null && this.mux.ConnectIn(this.graph, codec) != 0)
                {
                    Logger?.Error("Custom output: Unable to connect codec to multiplexer: " + codec.Name);
                    res = false;
                }
            }

            var writer = (DSSimpleBaseFilter)this.specialFileWriter ?? this.fileWriter;
            if (writer?.Filter != null)
            {
                int hr = captureGraph != null
                    ? captureGraph.RenderStream(null, null, this.mux.Filter, null, writer.Filter)
                    : writer.ConnectIn(this.graph, this.mux);
                if (hr != 0)
                {
                    Logger?.Error("Custom output: Unable to connect multiplexer to file writer.");
                    res = false;
                }
            }

            return res;
        }

        public int ChangeFilename(string filename)
        {
            this.Filename = filename;
            if (this.fileWriter != null)
            {
                return this.fileWriter.ChangeFilename(filename);
            }

            var sink = (this.specialFileWriter?.Filter ?? this.mux?.Filter) as IFileSinkFilter;
            return sink == null ? -1 : sink.SetFileName(filename, null);
        }

        public void Clear() => this.Clear(null);

        public override void Clear(List<IntPtr> dllCache)
        {
            foreach (var filter in new DSSimpleBaseFilter[] { this.videoCodec, this.audioCodec, this.mux, this.specialFileWriter, this.fileWriter })
            {
                EncoderGraphHelper.Remove(this.graph, filter, dllCache);
            }

            this.videoCodec = this.audioCodec = this.mux = this.specialFileWriter = null;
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

        private DSCatFilter AddByName(IFilterGraph2 filterGraph, string name, Guid category)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            var filter = new DSCatFilter(this.Logger) { Name = name, FilterCategory = category };
            filter.OnFilterAdded += (sender, e) => this.OnFilterAdded?.Invoke(this, e);
            if (!filter.Init(filterGraph))
            {
                Logger?.Error("Custom output: Unable to add filter: " + name);
                return null;
            }

            return filter;
        }
    }
}
