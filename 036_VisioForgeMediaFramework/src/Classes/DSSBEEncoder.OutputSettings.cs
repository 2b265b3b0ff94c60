namespace VisioForge.MediaFramework.Classes
{
    using VisioForge.Types;

    /// <summary>
    /// The capture slave's settings of the stream buffer encoder (VideoCaptureSlave.FFMPEGAndSBESteps, .GraphAndTeardownProxies): the recording's file and
    /// the codecs and format it names. This version records with the H.264/AAC encoders its Init adds, so the codec
    /// names and the format are kept as given and not applied.
    /// </summary>
    public partial class DSSBEEncoder
    {
        /// <summary>The file the recording goes to.</summary>
        public string Filename
        {
            get => this.RecordingFilename;
            set => this.RecordingFilename = value;
        }

        public VFSBEOutputFormat OutputFormat { get; set; }

        public string VideoCodec { get; set; }

        public string AudioCodec { get; set; }
    }
}
