namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;

    using DirectShowLib;

    /// <summary>
    /// Audio compressor (ACM codec) chosen by name from the audio compressors category, or the ACM
    /// wrapper alone as a PCM converter; the output pin gets the sample rate, channels and bits the
    /// settings ask for. It can end its own stream in a dump or file writer filter.
    /// </summary>
    public partial class DSACMEncoder : DSBaseFilter
    {
        /// <summary>
        /// CLSID of the DirectShow ACM Wrapper filter.
        /// </summary>
        private static readonly DSFilterInitInfo ACMWrapper = new DSFilterInitInfo(new Guid("6A08CF80-0E18-11CF-A24D-0020AFD79767"), "ACM Wrapper");

        private DSDump dump;

        private DSFileWriter fileWriter;

        private string outFormat;

        public DSACMEncoder()
        {
            this.Name = "ACM encoder";
        }

        public DSACMEncoder(Serilog.ILogger logger)
            : base(logger)
        {
            this.Name = "ACM encoder";
        }

        /// <summary>
        /// Name of the audio compressor; empty adds the ACM wrapper.
        /// </summary>
        public string CodecName { get; set; }

        /// <summary>
        /// The same setting as <see cref="CodecName"/>.
        /// </summary>
        public string EncoderName
        {
            get => this.CodecName;
            set => this.CodecName = value;
        }

        public int BPS { get; set; }

        public int Channels { get; set; }

        public int SampleRate { get; set; }

        /// <summary>
        /// File the dump or file writer writes.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Ends the stream in a dump filter writing <see cref="FileName"/>.
        /// </summary>
        public bool AddDump { get; set; }

        /// <summary>
        /// Ends the stream in a file writer writing <see cref="FileName"/>.
        /// </summary>
        public bool AddFileWriter { get; set; }

        /// <summary>
        /// Sets the output format by name ("PCM" for uncompressed audio).
        /// </summary>
        public void SetOut(string format)
        {
            this.outFormat = format;
        }

        public bool Init(IFilterGraph2 filterGraph)
        {
            if (filterGraph == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(this.CodecName))
            {
                if (!this.InitCLSID(filterGraph, ACMWrapper))
                {
                    return false;
                }
            }
            else
            {
                this.Filter = FilterGraphTools.AddFilterByName(filterGraph, FilterCategory.AudioCompressorCategory, this.CodecName);
                if (this.Filter == null)
                {
                    Logger?.Error("Unable to add audio compressor: " + this.CodecName);
                    return false;
                }
            }

            if (this.AddDump)
            {
                this.dump = new DSDump { Name = this.FileName };
                if (!this.dump.Init(filterGraph))
                {
                    Logger?.Error("Unable to add dump filter: " + this.FileName);
                }
            }
            else if (this.AddFileWriter)
            {
                this.fileWriter = new DSFileWriter(this.Logger);
                if (!this.fileWriter.Init(filterGraph, this.FileName))
                {
                    Logger?.Error("Unable to add file writer: " + this.FileName);
                }
            }

            return true;
        }

        /// <summary>
        /// Gives the output pin the format of the settings, then connects it to the dump or file
        /// writer.
        /// </summary>
        public bool Build(IFilterGraph2 filterGraph)
        {
            if (filterGraph == null || this.Filter == null)
            {
                return false;
            }

            this.ApplyFormat();

            DSSimpleBaseFilter sink = (DSSimpleBaseFilter)this.dump ?? this.fileWriter;
            if (sink?.Filter == null)
            {
                return true;
            }

            if (sink.ConnectIn(filterGraph, this) != 0)
            {
                Logger?.Error("Unable to connect audio compressor to its file: " + this.FileName);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Chooses the output format of the settings (0 leaves a value open); false when the pin
        /// offers none that matches.
        /// </summary>
        public bool ApplyFormat()
        {
            if (!this.GetOut(out IPin pin) || pin == null)
            {
                return false;
            }

            Guid subType = string.Equals(this.outFormat, "PCM", StringComparison.OrdinalIgnoreCase) ? MediaSubType.PCM : Guid.Empty;
            return EncoderGraphHelper.ApplyAudioFormat(pin, subType, this.SampleRate, this.Channels, this.BPS);
        }

        public int ChangeFilename(string filename)
        {
            this.FileName = filename;
            if (this.dump != null)
            {
                this.dump.FileName = filename;
                return this.dump.Intf == null ? -1 : 0;
            }

            return this.fileWriter == null ? -1 : this.fileWriter.ChangeFilename(filename);
        }

        public override void Clear(List<IntPtr> dllCache)
        {
            this.dump?.Clear(dllCache);
            this.fileWriter?.Clear(dllCache);
            this.dump = null;
            this.fileWriter = null;
            base.Clear(dllCache);
        }
    }
}
