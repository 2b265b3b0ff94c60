namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;

    using DirectShowLib;

    /// <summary>
    /// MPEG-2 program stream output through the Microsoft MPEG-2 encoder: input 1 takes video,
    /// input 2 audio, and its multiplexed output goes to the file writer.
    /// </summary>
    public partial class DSMSMPEGEncoder : DSBaseFilter, IVFAVEncoder
    {
        // The encoder is not registered on this machine: as in DSFilterInitInfoConsts, its CLSID is
        // made from its name (name-based GUID).
        private static readonly DSFilterInitInfo MSMPEG2Encoder = new DSFilterInitInfo(new Guid("f407e27f-a193-3a1a-bc95-287e52be85b1"), "MSMPEG2Encoder");

        private DSFileWriter fileWriter;

        public DSMSMPEGEncoder()
        {
            this.Name = "Microsoft MPEG-2 Encoder";
        }

        public DSMSMPEGEncoder(Serilog.ILogger logger)
            : base(logger)
        {
            this.Name = "Microsoft MPEG-2 Encoder";
        }

        public string Filename { get; set; }

        /// <summary>
        /// Adds the encoder and the file writer.
        /// </summary>
        public bool Init(IFilterGraph2 filterGraph)
        {
            if (!this.InitCLSID(filterGraph, MSMPEG2Encoder))
            {
                Logger?.Error("MPEG-2: Unable to add encoder.");
                return false;
            }

            this.fileWriter = new DSFileWriter(this.Logger);
            if (!this.fileWriter.Init(filterGraph, this.Filename))
            {
                Logger?.Error("MPEG-2: Unable to add file writer: " + this.Filename);
                return false;
            }

            return true;
        }

        public int ConnectVideoIn(IFilterGraph2 filterGraph, IPin outputPin) => this.ConnectInX(filterGraph, 1, outputPin);

        public int ConnectAudioIn(IFilterGraph2 filterGraph, IPin outputPin) => this.ConnectInX(filterGraph, 2, outputPin);

        /// <summary>
        /// Connects the encoder's output to the file writer.
        /// </summary>
        public bool Build(IFilterGraph2 filterGraph)
        {
            if (filterGraph == null || this.Filter == null || this.fileWriter == null)
            {
                return false;
            }

            if (this.fileWriter.ConnectIn(filterGraph, this) != 0)
            {
                Logger?.Error("MPEG-2: Unable to connect encoder to file writer.");
                return false;
            }

            return true;
        }

        public int ChangeFilename(string filename)
        {
            this.Filename = filename;
            return this.fileWriter == null ? -1 : this.fileWriter.ChangeFilename(filename);
        }

        public override void Clear(List<IntPtr> dllCache)
        {
            this.fileWriter?.Clear(dllCache);
            this.fileWriter = null;
            base.Clear(dllCache);
        }
    }
}
