namespace VisioForge.MediaFramework.Classes
{
    using VisioForge.Types;

    /// <summary>
    /// Settings the editor's MP4 and M4A outputs set under these names: the first audio stream's switch is
    /// <see cref="AudioEnabled"/>; the others are kept for the muxer as given.
    /// </summary>
    public sealed partial class DSMP4Encoder
    {
        public bool AudioStreamEnabled0
        {
            get => this.AudioEnabled;
            set => this.AudioEnabled = value;
        }

        public bool AudioEnabled_DSAudio
        {
            get => this.AudioEnabled;
            set => this.AudioEnabled = value;
        }

        public bool Audio_UseKeyframes { get; set; }

        public VFEncryptionFormat Encryption_Format { get; set; }

        public bool UseFragmentedMP4 { get; set; }

        public int ProfileMode { get; set; }
    }
}
