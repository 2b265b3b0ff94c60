namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;

    using DirectShowLib;

    using VisioForge.Shared.MFT;
    using VisioForge.Types;

    /// <summary>
    /// Media Foundation encoder and muxer filter (MP4, MKV, MOV, MPEG-TS or HLS): it takes the
    /// video encoder settings, the AAC settings and the muxer through <see cref="IMFMuxConfig"/>.
    /// </summary>
    public partial class DSMFEncoder : DSSimpleBaseFilter, IVFAVEncoder, IDisposable
    {
        // The filter is not on this machine: as in DSFilterInitInfoConsts, its CLSID is made from its
        // name (name-based GUID).
        private static readonly DSFilterInitInfo MFEncoder = new DSFilterInitInfo(new Guid("8f47a27c-5359-35e5-8303-2ca1a52ec4e5"), "VFMFEncoder");

        private bool disposed;

        public DSMFEncoder()
        {
        }

        public DSMFEncoder(Serilog.ILogger logger)
            : base(logger)
        {
        }

        public string Filename { get; set; }

        public bool VideoEnabled { get; set; } = true;

        public bool AudioEnabled { get; set; } = true;

        public VFMFVideoEncoderSettings VideoSettings { get; set; }

        /// <summary>
        /// AAC settings of the audio stream.
        /// </summary>
        public VFM4AOutput AudioSettings { get; set; }

        public VFMFMuxer CustomMuxer { get; set; }

        /// <summary>
        /// The filter's settings interface once <see cref="InitIntf"/> found it.
        /// </summary>
        public IMFMuxConfig Config { get; private set; }

        public bool Init(IFilterGraph2 filterGraph)
        {
            if (!this.InitCLSID(filterGraph, MFEncoder))
            {
                Logger?.Error("MF encoder: Unable to add filter.");
                return false;
            }

            return this.InitIntf();
        }

        public bool InitIntf()
        {
            this.Config = this.Filter as IMFMuxConfig;
            return this.Config != null;
        }

        /// <summary>
        /// Hands the muxer, the encoder settings and the file name to the filter; false when it has
        /// no settings interface or refuses one of them.
        /// </summary>
        public bool Apply()
        {
            if (this.Config == null && !this.InitIntf())
            {
                return false;
            }

            bool res = this.Config.SetMuxer(this.CustomMuxer) == 0;
            if (this.VideoEnabled)
            {
                res &= this.Config.SetVideoEncoderSettings(this.VideoSettings) == 0;
            }

            if (this.AudioEnabled && this.AudioSettings != null)
            {
                var audio = new VFMFAudioEncoderSettings { Encoder = VFMFAudioEncoder.MSAAC, Bitrate = this.AudioSettings.Bitrate, AmplifyLevel = 1 };
                res &= this.Config.SetAudioEncoderSettings(audio) == 0;
            }

            return res & this.ChangeFilename(this.Filename) == 0;
        }

        public int ConnectVideoIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            return this.ConnectInByMediaType(filterGraph, outputPin, MediaType.Video);
        }

        public int ConnectAudioIn(IFilterGraph2 filterGraph, IPin outputPin)
        {
            return this.ConnectInByMediaType(filterGraph, outputPin, MediaType.Audio);
        }

        public int ChangeFilename(string filename)
        {
            this.Filename = filename;
            var sink = this.Filter as IFileSinkFilter;
            return sink == null ? -1 : sink.SetFileName(filename, null);
        }

        public override void Clear(List<IntPtr> dllCache)
        {
            this.Config = null;
            base.Clear(dllCache);
        }

        public new void Dispose()
        {
            if (!this.disposed)
            {
                this.Clear(null);
                this.disposed = true;
            }

            GC.SuppressFinalize(this);
        }
    }
}
